/*
 * Two Paint.NET effects that rewrite pixels inside the requested rectangles. ThresholdEffect gets
 * its settings from a dialog and hands the work to the pixel op stored in its config token.
 * SolarizeEffect needs no settings and runs a fixed lookup table over the blue, green and red
 * channels, keeping alpha.
 */
using System;
using PaintDotNet;
using PaintDotNet.Effects;
using System.Drawing;
using ResourceShortcuts = LanviVio.Norvitra.Properties.Resources;
using PaintDotNet.PropertySystem;
using LanviVio.Norvitra.PixelOps;

namespace LanviVio.Norvitra.Effects
{
    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "Threshold")]
    [EffectCategory(EffectCategory.Effect)]
    [EffectTypeHint(EffectTypeHint.Level)]
    public class ThresholdEffect : PaintDotNet.Effects.Effect
    {
        public ThresholdEffect()
            : base("Threshold", ResourceShortcuts.ThresholdEffect_Bitmap, "Color", EffectDirectives.None, true)
        {
        }

        public override EffectConfigDialog CreateConfigDialog()
        {
            return new ThresholdEffectConfigDialog();
        }

        public override void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            ThresholdEffectConfigToken token = parameters as ThresholdEffectConfigToken;
            // The token's pixel op decides the threshold rule. The effect only passes the surfaces
            // and the slice of rectangles this call owns.
            token.Uop.Apply(dstArgs.Surface, srcArgs.Surface, rois, startIndex, length);
        }
    }


    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "Solorize")]
    public class SolarizeEffect : Effect
    {
        public SolarizeEffect()
            : base("Solarize", null, "Color", EffectDirectives.None, false)
        {
        }

        /// <summary>
        /// There is one table-driven op per effect instance. Render only reads its table, so
        /// concurrent calls can share it.
        /// </summary>
        SolarizeCurve uop = new SolarizeCurve();

        public override void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            uop.Apply(dstArgs.Surface, srcArgs.Surface, rois, startIndex, length);
        }

        [Serializable]
        public class SolarizeCurve : UnaryPixelOp
        {
            public SolarizeCurve()
            {
                // Values rise by 2 up to the midpoint and then fall: 127 maps to 254, 128 to 255
                // and 255 to 1, so bright tones are folded back toward dark.
                for (int i = 0; i < 256; ++i)
                {
                    if (i < 128)
                    {
                        curve[i] = (byte)(i * 2);
                    }
                    else
                    {
                        curve[i] = (byte)((255 - i) * 2 + 1);
                    }
                }
            }

            /// <summary>
            /// The field initializer runs before the constructor body, so the array exists when the
            /// loop fills it.
            /// </summary>
            private byte[] curve = new byte[256];

            public override unsafe ColorBgra Apply(ColorBgra color)
            {
                return ColorBgra.FromBgra(
                    curve[color.B],
                    curve[color.G],
                    curve[color.R],
                    color.A);
            }

            public override unsafe void Apply(ColorBgra* dst, ColorBgra* src, int length)
            {
                while (length > 0)
                {
                    dst->B = curve[src->B];
                    dst->G = curve[src->G];
                    dst->R = curve[src->R];
                    // Alpha is copied unchanged; only the color channels pass through the curve.
                    dst->A = src->A;

                    ++dst;
                    ++src;
                    --length;
                }
            }
        }
    }
}
