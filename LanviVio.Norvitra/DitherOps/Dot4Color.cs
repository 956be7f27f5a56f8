/*
 * Applies the same ordered dithering with a 4x4 threshold table: each color channel becomes 255
 * when it reaches the threshold at the pixel's position, and 0 otherwise. Alpha is copied
 * unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PaintDotNet;
using PaintDotNet.Effects;
using LanviVio.Norvitra.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;


namespace LanviVio.Norvitra.DitherOps
{
    [System.Serializable]
    public class Dot4Color : DitherOp
    {
        /// <summary>
        /// The sixteen thresholds are distinct multiples of 16 from 0 to 240. A channel value v
        /// turns on floor(v/16)+1 cells, so 0 lights one cell and 255 lights all.
        /// </summary>
        private static int[][] s_BayerPattern = new int[][]{
                new int[] { 64, 128, 192, 96 },
                new int[] { 240, 0, 32, 176 },
                new int[] { 160, 48, 16, 224 },
                new int[] { 112, 208, 144, 80 },
            };

        public override unsafe void Render(EffectEnvironmentParameters environmentParameters,
            RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Rectangle rect = rois[i];
                for (int y = rect.Top; y < rect.Bottom; ++y)
                {
                    ColorBgra* psrc = srcArgs.Surface.GetPointAddress(rect.Left, y);
                    ColorBgra* pdst = dstArgs.Surface.GetPointAddress(rect.Left, y);
                    for (int x = 0; x < rect.Width; ++x)
                    {
                        ColorBgra newval = new ColorBgra();
                        for (int band = 0; band < 3; ++band)
                        {
                            int val = (*psrc)[band];

                            // Both indices use image coordinates, so the pattern lines up across
                            // rectangles. x stays relative to rect.Left, while the pointers
                            // advance one pixel per step.
                            if (val >= s_BayerPattern[y & 3][(rect.Left + x) & 3])
                            {
                                newval[band] = 255;
                            }
                            else
                            {
                                newval[band] = 0;
                            }
                        }
                        newval.A = (*psrc).A;
                        (*pdst).Bgra = newval.Bgra;
                        psrc++;
                        pdst++;
                    }
                }
            }
        }
    }
}
