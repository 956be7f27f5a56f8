using System;
using PaintDotNet;
using System.Drawing;
using PaintDotNet.Effects;
using LanviVio.Norvitra.Effects;

namespace LanviVio.Norvitra.DitherOps {
    [Serializable]
    public class Dot4Halftone : DitherOp {
        /// <summary>
        /// 4x4 ordered thresholds in 0..240 step 16; a pixel turns white when its luminosity byte
        /// reaches the threshold, so 0 still whitens the single 0 cell.
        /// </summary>
        private static int[][] s_BayerPattern = new int[][]{
            new int[]{ 64, 128, 192,  96},
            new int[]{240,   0,  32, 176},
            new int[]{160,  48,  16, 224},
            new int[]{112, 208, 144,  80}
        };

        /// <summary>
        /// Renders the specified effects.
        /// </summary>
        /// <param name="environmentParameters">Supplies the primary and secondary colors.</param>
        /// <param name="dstArgs">The destination.</param>
        /// <param name="srcArgs">The source.</param>
        /// <param name="rois">The regions to render.</param>
        /// <param name="startIndex">The first region to render.</param>
        /// <param name="length">The number of regions to render.</param>
        public override unsafe void Render(EffectEnvironmentParameters environmentParameters,
                                           RenderArgs dstArgs, RenderArgs srcArgs,
                                           Rectangle[] rois, int startIndex, int length) {
            // Primary colour is used for dark pixels and secondary for light ones, whatever those
            // colours actually are.
            ColorBgra black = environmentParameters.PrimaryColor;
            ColorBgra white = environmentParameters.SecondaryColor;
            for (int i = startIndex; i < startIndex + length; ++i) {
                Rectangle rect = rois[i];
                for (int y = rect.Top; y < rect.Bottom; ++y) {
                    ColorBgra* srcPixels = srcArgs.Surface.GetPointAddress(rect.Left, y);
                    ColorBgra* destPixels = dstArgs.Surface.GetPointAddress(rect.Left, y);
                    // y & 3 and (rect.Left + x) & 3 tile the pattern from the image's origin, so
                    // neighbouring rectangles meet without a seam.
                    int[] bayerPattern = s_BayerPattern[y & 3];
                    for (int x = 0; x < rect.Width; ++x) {
                        int l = LuminosityCalcs.GetLuminosityByte(*srcPixels);
                        // Source alpha is ignored; the output takes the chosen colour's own alpha.
                        if (l >= bayerPattern[(rect.Left + x) & 3]) {
                            (*destPixels).Bgra = white.Bgra;
                        } else {
                            (*destPixels).Bgra = black.Bgra;
                        }
                            ++srcPixels;
                            ++destPixels;
                        
                      }
                }
            }
        }
    }
}
