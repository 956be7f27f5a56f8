/*
 * Turns each pixel into a per-channel two-level color by comparing each color channel with a
 * threshold taken from Perlin noise. The on/off pattern therefore follows smooth noise rather than
 * a fixed matrix. Render walks the rectangles from startIndex for length entries, row by row, with
 * raw pointers into source and destination, and keeps the source alpha.
 */
using PaintDotNet;
using LanviVio.Norvitra.Effects;
using System;
using System.Drawing;

namespace LanviVio.Norvitra.DitherOps
{
    [Serializable]
    public class RandomPerlin4DitherColor : DitherOp
    {
        #region Public Static / Instance Methods

        public override unsafe void Render(PaintDotNet.Effects.EffectEnvironmentParameters environmentParameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            // Pixel coordinates are multiplied by this before sampling, so neighboring pixels get
            // nearby, smoothly varying noise values.
            double scale = 0.24390243902439027;

            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Rectangle rect = rois[i];

                for (int y = rect.Top; y < rect.Bottom; ++y)
                {
                    ColorBgra* src = srcArgs.Surface.GetPointAddress(rect.Left, y);
                    ColorBgra* dst = dstArgs.Surface.GetPointAddress(rect.Left, y);

                    for (int x = 0; x < rect.Width; ++x)
                    {
                        var color = new ColorBgra();
                        // Noise is sampled at the absolute column and row, so rectangles side by
                        // side continue one pattern.
                        double noiseX = rect.Left + x;
                        double noiseY = y;

                        for (int channel = 0; channel < 3; ++channel)
                        {
                            int value = (*src)[channel];
                            // The threshold is centered on 127 and swings by the noise result
                            // times 122; a noise result of 0.5 gives 188, so a channel at 200
                            // becomes 255 and one at 150 becomes 0.
                            double threshold = 127.0 + PerlinNoise2D.GetNoise(noiseX * scale, noiseY * scale, 1.0, 2.0) * 122.0;
                            if (value >= threshold)
                            {
                                color[channel] = 255;
                            }
                            else
                            {
                                color[channel] = 0;
                            }

                            // Moving the sample point between channels gives each channel its own
                            // noise field, so the three channels don't flip at the same places.
                            noiseX += 379.0;
                            noiseY += 397.0;
                        }

                        // Only the three color channels are dithered; alpha passes through
                        // unchanged.
                        color.A = (*src).A;
                        (*dst).Bgra = color.Bgra;

                        ++src;
                        ++dst;
                    }
                }
            }
        }


        #endregion

    }
}
