/*
 * Registers a Posterize effect under the Color submenu whose settings come from
 * PosterizeEffectConfigDialog. Rendering hands each requested slice of regions to the Uop carried
 * by the config token, which maps source pixels into the destination surface.
 */
using System.Drawing;
using System.Windows.Forms;
using PaintDotNet.Effects;
using PaintDotNet;
using LanviVio.Norvitra.Properties;

namespace LanviVio.Norvitra.Effects
{
    [EffectCategory(EffectCategory.Effect)]
    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "Posterize")]
    [EffectTypeHint(EffectTypeHint.fourway)]
    public sealed class PosterizeEffect : Effect
    {
        public PosterizeEffect() : 
            /* Your effect name */
            base("Posterize", Resources.PosterizeEffext_Bitmap, /* Your effect subMenu name */ "Color", EffectDirectives.None, true)
        {
        }

        public override EffectConfigDialog CreateConfigDialog()
        {
            return new PosterizeEffectConfigDialog();
        }

        public override void Render(EffectConfigToken parameters, RenderArgs dstArgs,
                                    RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            PosterizeEffectConfigToken token = parameters as PosterizeEffectConfigToken;
            // Only the rois entries from startIndex through startIndex + length - 1 are processed,
            // so separate calls can each render a different slice.
            token.Uop.Apply(dstArgs.Surface, srcArgs.Surface, rois, startIndex, length);
       }

        /// <summary>
        /// Adds nothing beyond the base behavior; the token's Uop supplies all render state.
        /// </summary>
        protected override void OnSetRenderInfo(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            base.OnSetRenderInfo(parameters, dstArgs, srcArgs);
        }
    }

}
