/*
 * Renders a two-colour textile pattern straight into the destination and never reads the source
 * pixels. Each pixel's blend weight comes from two sine waves, one driven by the column and one by
 * the row. Both waves are shifted by the same Perlin noise sample. The weight then picks a colour
 * between the primary and secondary colours.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;

namespace LanviVio.Norvitra.Effects
{
    [PluginSupportInfo(typeof(LanviVio.Norvitra.PluginSupportInfo), DisplayName = "Textile")]
    [EffectCategory(EffectCategory.Effect)]
    [EffectTypeHint(EffectTypeHint.Texture)]
    public sealed class TextileTextureEffect
        : Effect
    {
        public TextileTextureEffect()
            : base("Textile", null, "Render", EffectDirectives.None, false)
        {
        }

        public override unsafe void Render(EffectConfigToken parameters,
                                     RenderArgs dstArgs,
                                     RenderArgs srcArgs,
                                     Rectangle[] rois,
                                     int startIndex,
                                     int length)
        {
            // Noise is sampled at the pixel coordinates times 0.0625 (1/16), so pixel (32, 16)
            // reads the noise at (2, 1).
            double scale = 0.0625;
            ColorBgra primary = EnvironmentParameters.PrimaryColor;
            ColorBgra secondary = EnvironmentParameters.SecondaryColor;

            for (int roiIndex = startIndex; roiIndex < (startIndex + length); ++roiIndex)
            {
                Rectangle rect = rois[roiIndex];

                for (int i = rect.Top; i < rect.Bottom; i++)
                {
                    ColorBgra* p = dstArgs.Surface.GetPointAddress(rect.Left, i);   // cur pixel pointer

                    for (int j = rect.Left; j < rect.Right; j++)
                    {
                        // The two sines sum to a value in [-2, 2], which is clamped to [-1, 1] and
                        // mapped to [0, 1]. A sum of 1.5 clamps to 1 and gives weight 1.0, and a
                        // sum of -0.4 gives 0.3. j is the absolute column, while p starts at
                        // rect.Left.
                        double noise = Math.Max(-1, Math.Min(1, Math.Sin(j + PerlinNoise2D.GetNoise(j * scale, i * scale, 0.5, 3)) + Math.Sin(i + PerlinNoise2D.GetNoise(j * scale, i * scale, 0.5, 3)))) * 0.5 + 0.5;

                        // Weight 0 gives the primary colour and weight 1 gives the secondary
                        // colour.
                        ColorBgra c = ColorBgra.Lerp(primary, secondary, noise);
                        p->Bgra = c.Bgra;
                        p++;
                    }
                }
            }
        }
    }
}
