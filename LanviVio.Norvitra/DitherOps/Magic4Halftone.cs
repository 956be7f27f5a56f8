using System;
using System.Drawing;
using PaintDotNet;
using LanviVio.Norvitra.Effects;

namespace LanviVio.Norvitra.DitherOps
{
    /// <summary>
    /// Magic 4 dithering.
    /// </summary>
    [Serializable]
    public class Magic4Halftone
        : DitherOp
    {
        /// <summary>
        /// Two-color ordered dither: each pixel's luminosity is compared with one entry of a 4×4
        /// threshold tile.
        /// </summary>
        public override unsafe void Render(PaintDotNet.Effects.EffectEnvironmentParameters environmentParameters, PaintDotNet.RenderArgs dstArgs, PaintDotNet.RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            uint primaryColor = environmentParameters.PrimaryColor.Bgra;
            uint secondaryColor = environmentParameters.SecondaryColor.Bgra;

            for (int roiIndex = startIndex; roiIndex < (startIndex + length); ++roiIndex)
            {
                Rectangle rect = rois[roiIndex];

                for (int i = rect.Top; i < rect.Bottom; ++i)
                {
                    ColorBgra* srcPtr = srcArgs.Surface.GetPointAddress(rect.Left, i);   // cur pixel pointer
                    ColorBgra* dstPtr = dstArgs.Surface.GetPointAddress(rect.Left, i);   // cur pixel pointer

                    for (int j = 0; j < rect.Width; ++j)
                    {
                        int lum = LuminosityCalcs.GetLuminosityByte(*srcPtr);

                        // i & 3 and (rect.Left + j) & 3 wrap the image coordinates onto the 4×4
                        // tile. Luminosity at or above the threshold gives the secondary color, and
                        // below it gives the primary color.
                        if (lum >= s_BayerPattern[i & 3][(rect.Left + j) & 3])
                        {
                            dstPtr->Bgra = secondaryColor;
                        }
                        else
                        {
                            dstPtr->Bgra = primaryColor;
                        }
                        srcPtr++;
                        dstPtr++;
                    }
                }
            }
        }

        /// <summary>
        /// Rows are picked by i &amp; 3 and columns by (rect.Left + j) &amp; 3, so the table must
        /// stay 4×4.
        /// </summary>
        private static int[][] s_BayerPattern = new int[][]{ 
            new int[] {   0, 224,  48, 208},
            new int[] { 176,  80, 128,  96},
            new int[] { 192,  32, 240,  16},
            new int[] { 112, 144,  64, 160}
        };
    }
}
