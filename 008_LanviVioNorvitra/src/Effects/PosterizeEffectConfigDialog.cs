using System.Drawing;
using System.Windows.Forms;

namespace LanviVio.Norvitra.Effects
{
    /// <summary>Posterize's dialog: the levels as a slider and a spin box bound to the token.</summary>
    internal class PosterizeEffectConfigDialog : EdEffectConfigDialog2
    {
        private TrackBar trackBarLevels;
        private LanviVio.UI.NumericSpin nudLevels;

        public PosterizeEffectConfigDialog()
        {
            InitializeComponent();
        }

        protected override void InitialInitToken()
        {
            this.theEffectToken = new PosterizeEffectConfigToken();
        }

        protected override void BindControls()
        {
            this.BindControl(this.trackBarLevels, "Value", "Levels");
            this.BindControl(this.nudLevels, "Value", "Levels");
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Controls.Add(new PaintDotNet.HeaderLabel { Text = "Levels", Location = new Point(8, 8), Size = new Size(200, 14) });
            this.trackBarLevels = new TrackBar { Minimum = 2, Maximum = 64, Value = 16, AutoSize = false, TickStyle = TickStyle.None, Location = new Point(4, 26), Size = new Size(140, 24) };
            this.nudLevels = new LanviVio.UI.NumericSpin { Minimum = 2, Maximum = 64, Value = 16, Location = new Point(148, 28), Size = new Size(60, 20) };
            var btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(52, 60), Size = new Size(75, 23) };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(133, 60), Size = new Size(75, 23) };
            this.Controls.AddRange(new Control[] { this.trackBarLevels, this.nudLevels, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(216, 91);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "Posterize";
            this.ResumeLayout(false);
        }
    }
}
