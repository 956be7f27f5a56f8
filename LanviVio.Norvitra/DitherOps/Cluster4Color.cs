/*
 * Reduces each pixel's red, green and blue to fully on or fully off by ordered dithering, keeping
 * alpha unchanged. Each channel is compared with a threshold that an 8x8 table gives for the
 * pixel's image position. Render walks the requested rectangles row by row, using pointers into
 * the source and destination surfaces.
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
    public class Cluster4Color : DitherOp
    {
        /// <summary>
        /// Thresholds are indexed [row][column]. Rows 4 to 7 repeat rows 0 to 3 with their two
        /// four-column halves swapped. Threshold 0 turns every channel on.
        /// </summary>
        private static int[][] s_BayerPattern = new int[][]{
                new int[] { 144, 160, 152, 128, 104, 88, 96, 120 },
                new int[] { 216, 224, 232, 176, 32, 24, 16, 72 },
                new int[] { 208, 248, 240, 168, 40, 0, 8, 80 },
                new int[] { 184, 200, 192, 136, 64, 48, 56, 112 },
                new int[] { 104, 88, 96, 120, 144, 160, 152, 128 },
                new int[] { 32, 24, 16, 72, 216, 224, 232, 176 },
                new int[] { 40, 0, 8, 80, 208, 248, 240, 168 },
                new int[] { 64, 48, 56, 112, 184, 200, 192, 136 },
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

                            // Masking absolute coordinates with 7 ties the pattern to the image
                            // rather than to the rectangle, so neighboring rectangles tile
                            // seamlessly. For example, a channel of 100 becomes 255 under
                            // threshold 96 but 0 under 104.
                            if (val >= s_BayerPattern[y & 7][(rect.Left + x) & 7])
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
