/*
 * Reuses the hue/saturation dialog for white balance by relabelling the second slider "Amount",
 * setting the wheel's saturation gamma to 1.8 and creating a white-balance token.
 */
using System;
using System.Windows.Forms;
using PaintDotNet;
using PaintDotNet.Effects;

namespace LanviVio.Norvitra.Effects
{
	class WhiteBalanceEffectConfigDialog:HueSatConfigDialogBase
	{
		override protected void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			this.headerLabel2.Text = "Amount";
			this.SaturationGamma = 1.8;
		}
		protected override void InitialInitToken( )
		{
			theEffectToken = new WhiteBalanceEffectConfigToken( );
		}
	}
}
