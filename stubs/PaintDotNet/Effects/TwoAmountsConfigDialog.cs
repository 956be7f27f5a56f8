// Stand-in for the host's plug-in API: the host's ready-made dialog for two whole-number amounts,
// each a labelled slider and spin box with the minimum, maximum and default the effect sets.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PaintDotNet.Effects
{
    public class TwoAmountsConfigToken : EffectConfigToken
    {
        public TwoAmountsConfigToken(int amount1, int amount2)
        {
            Amount1 = amount1;
            Amount2 = amount2;
        }

        protected TwoAmountsConfigToken(TwoAmountsConfigToken copyMe)
            : base(copyMe)
        {
            Amount1 = copyMe.Amount1;
            Amount2 = copyMe.Amount2;
        }

        public int Amount1 { get; set; }
        public int Amount2 { get; set; }

        public override object Clone() => new TwoAmountsConfigToken(this);
    }

    public class TwoAmountsConfigDialog : EffectConfigDialog
    {
        private readonly Label label1 = new Label { Location = new Point(8, 8), AutoSize = true };
        private readonly TrackBar slider1 = new TrackBar { Location = new Point(8, 28), Width = 220, TickStyle = TickStyle.None };
        private readonly NumericUpDown spin1 = new NumericUpDown { Location = new Point(236, 30), Width = 64 };
        private readonly Label label2 = new Label { Location = new Point(8, 68), AutoSize = true };
        private readonly TrackBar slider2 = new TrackBar { Location = new Point(8, 88), Width = 220, TickStyle = TickStyle.None };
        private readonly NumericUpDown spin2 = new NumericUpDown { Location = new Point(236, 90), Width = 64 };

        public TwoAmountsConfigDialog()
        {
            var ok = new Button { Text = "OK", Location = new Point(144, 132), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Location = new Point(226, 132), DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => FinishTokenUpdate();
            Tie(slider1, spin1);
            Tie(slider2, spin2);
            Controls.AddRange(new Control[] { label1, slider1, spin1, label2, slider2, spin2, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(310, 166);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
        }

        private static void Tie(TrackBar slider, NumericUpDown spin)
        {
            slider.ValueChanged += (s, e) => spin.Value = slider.Value;
            spin.ValueChanged += (s, e) => slider.Value = (int)spin.Value;
        }

        private TwoAmountsConfigToken Token => (TwoAmountsConfigToken)theEffectToken;

        public string Amount1Label { get { return label1.Text; } set { label1.Text = value; } }
        public string Amount2Label { get { return label2.Text; } set { label2.Text = value; } }
        public int Amount1Minimum { get { return slider1.Minimum; } set { slider1.Minimum = value; spin1.Minimum = value; } }
        public int Amount1Maximum { get { return slider1.Maximum; } set { slider1.Maximum = value; spin1.Maximum = value; } }
        public int Amount2Minimum { get { return slider2.Minimum; } set { slider2.Minimum = value; spin2.Minimum = value; } }
        public int Amount2Maximum { get { return slider2.Maximum; } set { slider2.Maximum = value; spin2.Maximum = value; } }

        /// <summary>The amount the dialog (and its first token) starts with.</summary>
        public int Amount1Default { get { return Token.Amount1; } set { Token.Amount1 = value; spin1.Value = value; } }
        public int Amount2Default { get { return Token.Amount2; } set { Token.Amount2 = value; spin2.Value = value; } }

        protected override void InitialInitToken()
        {
            theEffectToken = new TwoAmountsConfigToken(0, 0);
        }

        protected override void InitDialogFromToken(EffectConfigToken effectToken)
        {
            var token = (TwoAmountsConfigToken)effectToken;
            spin1.Value = Math.Max(spin1.Minimum, Math.Min(spin1.Maximum, token.Amount1));
            spin2.Value = Math.Max(spin2.Minimum, Math.Min(spin2.Maximum, token.Amount2));
        }

        protected override void InitTokenFromDialog()
        {
            Token.Amount1 = (int)spin1.Value;
            Token.Amount2 = (int)spin2.Value;
        }
    }
}
