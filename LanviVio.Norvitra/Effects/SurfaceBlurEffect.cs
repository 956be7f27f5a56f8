using System;
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;

namespace LanviVio.Norvitra.Effects
{
    /// <summary>
    /// Smooths surfaces but keeps edges: each pixel becomes the average of the pixels within
    /// Radius of it, each weighted by ThresholdFactors of its intensity difference from the
    /// centre pixel (and by its alpha for the colour).
    /// </summary>
    [EffectCategory(EffectCategory.Effect)]
    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "Surface Blur")]
    public sealed class SurfaceBlurEffect : Effect
    {
        public SurfaceBlurEffect()
            : base("Surface Blur", null, SubmenuNames.Blurs, EffectDirectives.None, true)
        {
        }

        public override EffectConfigDialog CreateConfigDialog()
        {
            return new SurfaceBlurConfigDialog();
        }

        public override void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            SurfaceBlurEffectConfigToken token = (SurfaceBlurEffectConfigToken)parameters;
            int radius = token.Radius;
            int[] factors = token.ThresholdFactors;
            Surface src = srcArgs.Surface;
            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Rectangle rect = rois[i];
                for (int y = rect.Top; y < rect.Bottom; ++y)
                {
                    for (int x = rect.Left; x < rect.Right; ++x)
                    {
                        int centre = src.GetPointUnchecked(x, y).GetIntensityByte();
                        long b = 0, g = 0, r = 0, a = 0, weights = 0;
                        for (int v = Math.Max(0, y - radius); v <= Math.Min(src.Height - 1, y + radius); ++v)
                        {
                            for (int u = Math.Max(0, x - radius); u <= Math.Min(src.Width - 1, x + radius); ++u)
                            {
                                if ((u - x) * (u - x) + (v - y) * (v - y) > radius * radius) continue;
                                ColorBgra c = src.GetPointUnchecked(u, v);
                                int w = factors[Math.Abs(c.GetIntensityByte() - centre)];
                                b += w * c.A * c.B;
                                g += w * c.A * c.G;
                                r += w * c.A * c.R;
                                a += w * c.A;
                                weights += w;
                            }
                        }
                        // The dialog keeps Radius at 0 or more and Threshold at 2 or more, so the
                        // centre pixel is counted with weight 255 and weights is not 0.
                        dstArgs.Surface[x, y] = a == 0
                            ? ColorBgra.FromBgra(0, 0, 0, 0)
                            : ColorBgra.FromBgra((byte)(b / a), (byte)(g / a), (byte)(r / a), (byte)(a / weights));
                    }
                }
            }
        }
    }
}
