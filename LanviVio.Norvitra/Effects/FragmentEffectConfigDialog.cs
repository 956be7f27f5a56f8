/*
 * Configuration dialog for the fragment effect. BindControls ties each slider, spin box and the
 * preview display to the same token property, so controls that share a property show one value.
 */
using System;
using System.Windows.Forms;

namespace LanviVio.Norvitra.Effects
{
	internal partial class FragmentEffectConfigDialog : EdEffectConfigDialog2
	{
		public FragmentEffectConfigDialog()
		{
			InitializeComponent();
		}

		protected override void BindControls()
		{
			this.BindControl(this.trackBarPoints,		"Value",	"PointCount");
			this.BindControl(this.nudPoints,			"Value",	"PointCount");
			this.BindControl(this.fragmentConfigDisplay1,  "PointCount","PointCount");
			

			this.BindControl(this.trackBarOffset, "Value", "PointAngleOffset");
			this.BindControl(this.nudOffset, "Value", "PointAngleOffset");
			this.BindControl(this.fragmentConfigDisplay1, "PointAngleOffset", "PointAngleOffset");

			
			this.BindControl(trackBarDistance,	"Value",	"Distance");
			this.BindControl(nudDistance, "Value", "Distance");
		}

		protected override void InitialInitToken()
		{
			this.theEffectToken = new FragmentEffectConfigToken();
		}
		
		/// <summary>
		/// Resets the token to its defaults, then refreshes the bindings with ResetBindings(false),
		/// which signals changed values rather than a changed schema, so the controls show the
		/// defaults before FinishTokenUpdate runs.
		/// </summary>
		private void btnReset_Click(object sender, EventArgs e)
		{
			FragmentEffectConfigToken token = (FragmentEffectConfigToken)this.theEffectToken;
			token.Reset();

			this.dialogBindingSource.ResetBindings(false);
			this.FinishTokenUpdate();
		}
	}
}
