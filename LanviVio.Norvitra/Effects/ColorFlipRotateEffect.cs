/*
 * Makes Color Flip/Rotate a configurable effect in the Color submenu, with its own dialog. Render
 * passes the rectangles from startIndex, length of them, to the op held by the token, with
 * destination and source surfaces.
 */
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;

namespace LanviVio.Norvitra.Effects
{
    [EffectCategory(EffectCategory.Effect)]
    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "Color Flip/Rotate")]
    public sealed class ColorFlipRotateEffect : Effect
    {
        public ColorFlipRotateEffect()
            : base("Color Flip/Rotate", null, "Color", EffectDirectives.None, true)
        {
        }

        public override EffectConfigDialog CreateConfigDialog()
        {
            // The dialog supplies the token whose op Render uses.
            return new ColorFlipRotateEffectConfigDialog();
        }

        public override void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            ColorFlipRotateEffectConfigToken token = parameters as ColorFlipRotateEffectConfigToken;
            token.Uop.Apply(dstArgs.Surface, srcArgs.Surface, rois, startIndex, length);
        }
    }
}
