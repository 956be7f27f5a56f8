/*
 * A configurable colour effect that hands all of its per-pixel work to the unary pixel op on its
 * token. That op is applied from source to destination over the rectangles from startIndex for
 * length.
 */
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;

namespace LanviVio.Norvitra.Effects
{
    [PluginSupportInfo(typeof(LanviVio.Norvitra.PluginSupportInfo), DisplayName = "White Balance")]
    [EffectCategory(EffectCategory.Effect)]
    public class WhiteBalanceEffect : Effect
    {
        public WhiteBalanceEffect()
            : base("White Balance", null, "Color", EffectDirectives.None, true)
        {
        }

        public override EffectConfigDialog CreateConfigDialog()
        {
            return new WhiteBalanceEffectConfigDialog();
        }

        public override void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            WhiteBalanceEffectConfigToken token = parameters as WhiteBalanceEffectConfigToken;
            // The token's op does the whole conversion, and this effect itself keeps no state
            // between calls.
            token.Uop.Apply(dstArgs.Surface, srcArgs.Surface, rois, startIndex, length);
        }
    }
}
