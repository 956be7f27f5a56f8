/*
 * Supplies the filtered black-and-white effect's settings dialog by reusing the hue/saturation
 * dialog base with a relabeled slider.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using LanviVio.Norvitra.Properties;

namespace LanviVio.Norvitra.Effects
{
	#region UI Code

	internal class FilteredBlackAndWhiteEffectConfigDialog : HueSatConfigDialogBase
	{
		public FilteredBlackAndWhiteEffectConfigDialog()
		{
			SaturationLabel = "Filter Density";
		}

		protected override void InitialInitToken()
		{
			// The dialog starts from a fresh token of this effect's own type.
			theEffectToken = new FilteredBlackAndWhiteEffectConfigToken();
		}
	}

	#endregion
}
