/*
 * Makes Filtered Black and White a configurable effect in the Color submenu, with its own dialog.
 * Render gets the op from the token, which builds it from the hue and saturation the dialog set.
 */
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;

namespace LanviVio.Norvitra.Effects
{
    [PluginSupportInfo(typeof(LanviVio.Norvitra.PluginSupportInfo), DisplayName = "Filtered Black and White")]
    [EffectCategory(EffectCategory.Effect)]
    public class FilteredBlackAndWhiteEffect : Effect
    {
        public FilteredBlackAndWhiteEffect()
            : base("Filtered Black and White", null, "Color", EffectDirectives.None, true)
        {
        }

        public override EffectConfigDialog CreateConfigDialog()
        {
            return new FilteredBlackAndWhiteEffectConfigDialog();
        }

        public override void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            FilteredBlackAndWhiteEffectConfigToken token = parameters as FilteredBlackAndWhiteEffectConfigToken;
            // The op reads srcArgs and writes dstArgs for just these rectangles.
            token.Uop.Apply(dstArgs.Surface, srcArgs.Surface, rois, startIndex, length);
        }
    }
}
