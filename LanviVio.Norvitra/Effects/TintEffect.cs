/*
 * Tints an image in two passes. First it writes a desaturated copy of the source into the
 * destination. Then it runs the token's pixel operation over the destination in place.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using LanviVio;
using System.Drawing;
using LanviVio.Norvitra;

namespace LanviVio.Norvitra.Effects
{
    [PluginSupportInfo(typeof(LanviVio.Norvitra.PluginSupportInfo), DisplayName = "Color Tint")]
    [EffectCategory(EffectCategory.Effect)]
    [EffectTypeHint(EffectTypeHint.Normal)]
    public class TintEffect
        : Effect
    {
        UnaryPixelOp desaturate;

        public TintEffect()
        : base("Color Tint", null, "Color", EffectDirectives.None, true)
        {
            desaturate = new UnaryPixelOps.Desaturate();
        }

        public override void Render(EffectConfigToken parameters,
                                     RenderArgs dstArgs,
                                     RenderArgs srcArgs,
                                     Rectangle[] rois,
                                     int startIndex,
                                     int length)
        {
            // This pass must come first, because the next step reads from dstArgs.Surface and
            // needs the grey result already there.
            desaturate.Apply(dstArgs.Surface, srcArgs.Surface, rois, startIndex, length);

            TintEffectConfigToken token = parameters as TintEffectConfigToken;
            // Source and destination are the same surface, so Uop works on the desaturated pixels
            // rather than the originals.
            token.Uop.Apply(dstArgs.Surface, dstArgs.Surface, rois, startIndex, length);
        }

        public override EffectConfigDialog CreateConfigDialog()
        {
            return new TintEffectConfigDialog();
        }
    }
}
