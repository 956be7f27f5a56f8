/*
 * Gives the shared hue and saturation dialog a tint token to edit.
 */
using System;

namespace LanviVio.Norvitra.Effects
{
	class TintEffectConfigDialog : HueSatConfigDialogBase
	{
		protected override void InitialInitToken()
		{
			theEffectToken = new TintEffectConfigToken();
		}
	}
}
