using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanviVio.Norvitra.Effects
{
    /// <summary>Splinter's dialog, in the way of Fragment's: each setting a slider and a spin box
    /// bound to the token, the lines drawn in the preview, and the blend of the lines.</summary>
    internal class SplinterEffectConfigDialog : EdEffectConfigDialog2
    {
        private Button btnOK;
        private Button btnCancel;
        private Button btnReset;
        private TrackBar trackBarPoints;
        private TrackBar trackBarOffset;
        private TrackBar trackBarDistance;
        private LanviVio.UI.NumericSpin nudPoints;
        private LanviVio.UI.NumericSpin nudOffset;
        private LanviVio.UI.NumericSpin nudDistance;
        private ComboBox cboBlendMode;
        private UI.SplinterConfigDisplay splinterConfigDisplay1;

        public SplinterEffectConfigDialog()
        {
            InitializeComponent();
        }

        protected override void BindControls()
        {
            this.BindControl(this.trackBarPoints, "Value", "PointCount");
            this.BindControl(this.nudPoints, "Value", "PointCount");
            this.BindControl(this.splinterConfigDisplay1, "PointCount", "PointCount");
            this.BindControl(this.trackBarOffset, "Value", "PointAngleOffset");
            this.BindControl(this.nudOffset, "Value", "PointAngleOffset");
            this.BindControl(this.splinterConfigDisplay1, "PointAngleOffset", "PointAngleOffset");
            this.BindControl(this.trackBarDistance, "Value", "Distance");
            this.BindControl(this.nudDistance, "Value", "Distance");
            LanviVio.Norvitra.UI.EnumerationBinding.BindComboBox<SplinterEffectConfigToken.EffectBlendMode>(this.cboBlendMode);
            this.BindControl(this.cboBlendMode, "SelectedValue", "BlendMode");
        }

        protected override void InitialInitToken()
        {
            this.theEffectToken = new SplinterEffectConfigToken();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            ((SplinterEffectConfigToken)this.theEffectToken).Reset();
            this.dialogBindingSource.ResetBindings(false);
            this.FinishTokenUpdate();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            int top = 8;
            // A heading, then a slider with its spin box, for each setting.
            void AddRow(string heading, int minimum, int maximum, out TrackBar slider, out LanviVio.UI.NumericSpin spin)
            {
                this.Controls.Add(new PaintDotNet.HeaderLabel { Text = heading, Location = new Point(8, top), Size = new Size(200, 14) });
                slider = new TrackBar { Minimum = minimum, Maximum = maximum, AutoSize = false, TickStyle = TickStyle.None, Location = new Point(4, top + 18), Size = new Size(140, 24) };
                spin = new LanviVio.UI.NumericSpin { Minimum = minimum, Maximum = maximum, Location = new Point(148, top + 20), Size = new Size(60, 20) };
                this.Controls.Add(slider);
                this.Controls.Add(spin);
                top += 48;
            }
            AddRow("Number of Splinters", 2, 32, out this.trackBarPoints, out this.nudPoints);
            AddRow("Rotation", 0, 100, out this.trackBarOffset, out this.nudOffset);
            AddRow("Distance", 0, 100, out this.trackBarDistance, out this.nudDistance);
            this.Controls.Add(new PaintDotNet.HeaderLabel { Text = "Blend", Location = new Point(8, top), Size = new Size(200, 14) });
            this.cboBlendMode = new ComboBox { Location = new Point(8, top + 18), Size = new Size(200, 21) };
            this.Controls.Add(this.cboBlendMode);
            this.splinterConfigDisplay1 = new UI.SplinterConfigDisplay { Location = new Point(216, 8), Size = new Size(120, 120), TabStop = false };
            this.Controls.Add(this.splinterConfigDisplay1);
            int buttons = top + 52;
            this.btnReset = new Button { Text = "Reset", Location = new Point(8, buttons), Size = new Size(75, 23) };
            this.btnReset.Click += new EventHandler(this.btnReset_Click);
            this.btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(180, buttons), Size = new Size(75, 23) };
            this.btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(261, buttons), Size = new Size(75, 23) };
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(344, buttons + 31);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "Splinter";
            this.ResumeLayout(false);
        }
    }
}
