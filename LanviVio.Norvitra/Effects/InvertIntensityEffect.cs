/*
 * Adjustment that applies the InvertIntensity pixel op to the requested rectangles, reading the
 * source surface and writing the destination.
 */
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;
using LanviVio.Norvitra.Properties;
using LanviVio.Norvitra.PixelOps;
using LanviVio.Norvitra;

namespace LanviVio.Norvitra.Effects
{
    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "Invert Intensity")]
    [EffectTypeHint(EffectTypeHint.Adjustment)]
    [EffectCategory(EffectCategory.Effect)]
    public class InvertIntensityEffect : Effect
    {
        public InvertIntensityEffect()
            : base("Invert Intensity", null, "Color", EffectDirectives.None, false)
        { }

        public override void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            // Every Render call creates its own op; it shifts the three colour channels by 255 - 2
            // × intensity, clamped to bytes, and keeps alpha.
            UnaryPixelOp op = new InvertIntensity();
            op.Apply(dstArgs.Surface, srcArgs.Surface, rois, startIndex, length);
        }
    }
}
