using System;
using System.Drawing;
using System.Windows.Forms;
using PaintDotNet.Effects;

namespace Sharpen_
{
    /// <summary>
    /// Settings of Sharpen+: each value of the token is a slider with a spin box beside it, as in
    /// the Shadow / Highlight Recovery dialog; the Preview box turns the sharpening on.
    /// </summary>
    public class EffectPluginConfigDialog : EffectConfigDialog
    {
        private TrackBar Radius, Amount, Threshold, Dark, Bright, Highlights, High_T, Shadows, Shadows_T, Redvalue, Greenvalue, Bluevalue;
        private NumericUpDown RadiusUpDown, AmountUpDown, ThresholdUpDown, DarkUpDown, BrightUpDown, HighlightsUpDown, High_TUpDown,
            ShadowsUpDown, Shadows_TUpDown, RedUpDown, GreenUpDown, BlueUpDown;
        private CheckBox checkBox1;
        private Button buttonOK, buttonCancel;

        public EffectPluginConfigDialog()
        {
            InitializeComponent();
        }

        protected override void InitialInitToken()
        {
            theEffectToken = new EffectPluginConfigToken();
        }

        protected override void InitTokenFromDialog()
        {
            EffectPluginConfigToken token = (EffectPluginConfigToken)EffectToken;
            token.Radius = (Int32)this.RadiusUpDown.Value;
            token.Amount = (Int32)this.AmountUpDown.Value;
            token.Threshold = (Int32)this.ThresholdUpDown.Value;
            token.Dark = (Int32)this.DarkUpDown.Value;
            token.Bright = (Int32)this.BrightUpDown.Value;
            token.Highlights = (Int32)this.HighlightsUpDown.Value;
            token.High_T = (Int32)this.High_TUpDown.Value;
            token.Shadows = (Int32)this.ShadowsUpDown.Value;
            token.Shadows_T = (Int32)this.Shadows_TUpDown.Value;
            token.Redvalue = (Int32)this.RedUpDown.Value;
            token.Greenvalue = (Int32)this.GreenUpDown.Value;
            token.Bluevalue = (Int32)this.BlueUpDown.Value;
            token.checkBox1 = this.checkBox1.Checked;
        }

        protected override void InitDialogFromToken(EffectConfigToken effectToken)
        {
            EffectPluginConfigToken token = (EffectPluginConfigToken)effectToken;
            this.RadiusUpDown.Value = token.Radius;
            this.AmountUpDown.Value = token.Amount;
            this.ThresholdUpDown.Value = token.Threshold;
            this.DarkUpDown.Value = token.Dark;
            this.BrightUpDown.Value = token.Bright;
            this.HighlightsUpDown.Value = token.Highlights;
            this.High_TUpDown.Value = token.High_T;
            this.ShadowsUpDown.Value = token.Shadows;
            this.Shadows_TUpDown.Value = token.Shadows_T;
            this.RedUpDown.Value = token.Redvalue;
            this.GreenUpDown.Value = token.Greenvalue;
            this.BlueUpDown.Value = token.Bluevalue;
            this.checkBox1.Checked = token.checkBox1;
        }

        private void InitializeComponent()
        {
            int row = 0;
            // One labelled slider and spin box per value; moving either moves the other.
            void Add(string label, int minimum, int maximum, out TrackBar slider, out NumericUpDown upDown)
            {
                int top = 8 + row++ * 32;
                TrackBar bar = new TrackBar { AutoSize = false, Minimum = minimum, Maximum = maximum, TickStyle = TickStyle.None, Location = new Point(130, top), Size = new Size(200, 24) };
                NumericUpDown spin = new NumericUpDown { Minimum = minimum, Maximum = maximum, Location = new Point(336, top + 2), Size = new Size(56, 20) };
                bar.Scroll += (s, e) => { if (spin.Value != bar.Value) { spin.Value = bar.Value; FinishTokenUpdate(); } };
                spin.ValueChanged += (s, e) => { if (bar.Value != (Int32)spin.Value) bar.Value = (Int32)spin.Value; FinishTokenUpdate(); };
                this.Controls.Add(new Label { Text = label, Location = new Point(8, top + 4), AutoSize = true });
                this.Controls.Add(bar);
                this.Controls.Add(spin);
                slider = bar;
                upDown = spin;
            }

            this.SuspendLayout();
            Add("Radius", 1, 100, out this.Radius, out this.RadiusUpDown);
            Add("Amount", 0, 500, out this.Amount, out this.AmountUpDown);
            Add("Threshold", 0, 1000, out this.Threshold, out this.ThresholdUpDown);
            Add("Dark Strength", 0, 200, out this.Dark, out this.DarkUpDown);
            Add("Bright Strength", 0, 200, out this.Bright, out this.BrightUpDown);
            Add("Highlights", 0, 200, out this.Highlights, out this.HighlightsUpDown);
            Add("Highlight Edge", 0, 100, out this.High_T, out this.High_TUpDown);
            Add("Shadows", 0, 200, out this.Shadows, out this.ShadowsUpDown);
            Add("Shadow Edge", 0, 100, out this.Shadows_T, out this.Shadows_TUpDown);
            Add("Red", 0, 200, out this.Redvalue, out this.RedUpDown);
            Add("Green", 0, 200, out this.Greenvalue, out this.GreenUpDown);
            Add("Blue", 0, 200, out this.Bluevalue, out this.BlueUpDown);

            int bottom = 8 + row * 32;
            this.checkBox1 = new CheckBox { Text = "Preview", Checked = true, Location = new Point(8, bottom + 4), AutoSize = true };
            this.checkBox1.CheckedChanged += (s, e) => FinishTokenUpdate();
            this.buttonOK = new Button { Text = "OK", Location = new Point(236, bottom), Size = new Size(75, 23) };
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel = new Button { Text = "Cancel", Location = new Point(317, bottom), Size = new Size(75, 23) };
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(400, bottom + 32);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "Sharpen+";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            FinishTokenUpdate();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
