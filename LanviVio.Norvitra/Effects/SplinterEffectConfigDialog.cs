using System;
using System.Windows.Forms;

namespace LanviVio.Norvitra.Effects
{
	/// <summary>
	/// Splinter's dialog, in the way of Fragment's: each setting a slider and a spin box bound to
	/// the token, the lines drawn in the preview, and the blend of the lines.
	/// </summary>
	internal partial class SplinterEffectConfigDialog : EdEffectConfigDialog2
	{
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
	}
}
