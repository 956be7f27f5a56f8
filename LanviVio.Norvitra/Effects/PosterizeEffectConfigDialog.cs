/*
 * Builds Posterize's fixed-size dialog in code: one heading, then a slider and a spin box, both 2
 * to 64 and starting at 16, then OK and Cancel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LanviVio.Norvitra.Effects
{
	/// <summary>
	/// Posterize's dialog: the levels as a slider and a spin box bound to the token.
	/// </summary>
	internal class PosterizeEffectConfigDialog : EdEffectConfigDialog2
	{
		private PaintDotNet.HeaderLabel headerLabel1;
		private TrackBar trackBarLevels;
		private LanviVio.UI.NumericSpin nudLevels;
		private Button btnOK;
		private Button btnCancel;

		public PosterizeEffectConfigDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The new token starts at 16 levels.
		/// </summary>
		protected override void InitialInitToken()
		{
			this.theEffectToken = new PosterizeEffectConfigToken();
		}

		protected override void BindControls()
		{
			// Both controls are bound to the same Levels property of the token.
			this.BindControl(this.trackBarLevels, "Value", "Levels");
			this.BindControl(this.nudLevels, "Value", "Levels");
		}

		private void InitializeComponent()
		{
			this.headerLabel1 = new PaintDotNet.HeaderLabel();
			this.trackBarLevels = new TrackBar();
			this.nudLevels = new LanviVio.UI.NumericSpin();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// headerLabel1
			// 
			this.headerLabel1.Text = "Levels";
			this.headerLabel1.Location = new Point(8, 8);
			this.headerLabel1.Size = new Size(200, 14);
			this.headerLabel1.Name = "headerLabel1";
			// 
			// trackBarLevels
			// 
			this.trackBarLevels.Minimum = 2;
			this.trackBarLevels.Maximum = 64;
			this.trackBarLevels.Value = 16;
			this.trackBarLevels.AutoSize = false;
			this.trackBarLevels.TickStyle = TickStyle.None;
			this.trackBarLevels.Location = new Point(4, 26);
			this.trackBarLevels.Size = new Size(140, 24);
			this.trackBarLevels.Name = "trackBarLevels";
			// 
			// nudLevels
			// 
			this.nudLevels.Minimum = 2;
			this.nudLevels.Maximum = 64;
			this.nudLevels.Value = 16;
			this.nudLevels.Location = new Point(148, 28);
			this.nudLevels.Size = new Size(60, 20);
			this.nudLevels.Name = "nudLevels";
			// 
			// btnOK
			// 
			this.btnOK.Text = "OK";
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(52, 60);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Name = "btnOK";
			// 
			// btnCancel
			// 
			this.btnCancel.Text = "Cancel";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(133, 60);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Name = "btnCancel";
			// 
			// PosterizeEffectConfigDialog
			// 
			this.Controls.Add(this.headerLabel1);
			this.Controls.Add(this.trackBarLevels);
			this.Controls.Add(this.nudLevels);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(216, 91);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PosterizeEffectConfigDialog";
			this.Text = "Posterize";
			this.ResumeLayout(false);
		}
	}
}
