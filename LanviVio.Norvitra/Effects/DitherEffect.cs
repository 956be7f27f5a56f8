/*
 * Registers a configurable Dither effect whose dialog produces a DitherEffectConfigToken.
 * Rendering is handed straight to the DitherOp held in that token, so the chosen algorithm lives
 * in the token and not in the effect.
 */
using System;
using System.Drawing;

using PaintDotNet;
using PaintDotNet.AppModel;
using PaintDotNet.Effects;

using LanviVio.Norvitra.DitherOps;

namespace LanviVio.Norvitra.Effects
{
    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "Dither")]
    [EffectCategory(EffectCategory.Effect)]
    [EffectTypeHint(EffectTypeHint.Posterize)]
    internal sealed class DitherEffect : Effect
    {
        public DitherEffect()
            : base("Dither", null, "Render", EffectDirectives.None, true)
        {

        }

        public override EffectConfigDialog CreateConfigDialog()
        {
            return new DitherEffectConfigDialog();
        }

        public override void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, Int32 startIndex, Int32 length)
        {
            // The cast throws if the host passes a token of another type; the op receives the same
            // slice of rectangles the host asked this call to render.
            DitherOp ditherOp = ((DitherEffectConfigToken)parameters).DitherOp;
            ditherOp.Render(this.EnvironmentParameters, dstArgs, srcArgs, rois, startIndex, length);
        }
    }
}
