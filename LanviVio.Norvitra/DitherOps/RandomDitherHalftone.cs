/*
 * Turns each pixel of the given rectangles into either the secondary or the primary color by
 * comparing its luminosity with a fresh random threshold, which gives a two-color noise halftone.
 * Render reads source rows and writes destination rows through matching pointers. GetRandom draws
 * from the per-thread generator that Render creates first, so it may only be called after that
 * setup.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using System;
using LanviVio.Norvitra.Effects;
using System.Drawing;
using System.Threading;

namespace LanviVio.Norvitra.DitherOps
{
    [Serializable]
    public class RandomDitherHalftone : DitherOp
    {
        /// <summary>
        /// This starts null on each thread, so Render creates it lazily and each rendering thread
        /// gets its own generator instead of sharing one.
        /// </summary>
        [ThreadStatic]
        private static Random threadRand;

        public unsafe override void Render(
            EffectEnvironmentParameters environmentParameters,
            RenderArgs dstArgs,
            RenderArgs srcArgs,
            Rectangle[] rois,
            int startIndex,
            int length)
        {
            uint primColor = environmentParameters.PrimaryColor.Bgra;
            uint secColor = environmentParameters.SecondaryColor.Bgra;

            // Mixing the thread's hash with the clock ticks gives threads that start at the same
            // tick different seeds.
            if (threadRand == null)
                threadRand = new Random(System.Threading.Thread.CurrentThread.GetHashCode() ^ unchecked((int)DateTime.Now.Ticks));

            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Rectangle rect = rois[i];
                for (int y = rect.Top; y < rect.Bottom; ++y)
                {
                    ColorBgra* ptr = srcArgs.Surface.GetPointAddress(rect.Left, y);
                    ColorBgra* dstPtr = dstArgs.Surface.GetPointAddress(rect.Left, y);
                    for (int x = 0; x < rect.Width; ++x)
                    {
                        double lum = LuminosityCalcs.GetLuminosity(*ptr);
                        // Brighter pixels beat the threshold more often, so they become the
                        // secondary color more often.
                        if (lum >= this.GetRandom())
                            dstPtr->Bgra = secColor;
                        else
                            dstPtr->Bgra = primColor;

                        ++ptr;
                        ++dstPtr;
                    }
                }
            }
        }


        private double GetRandom()
        {
            double r1 = threadRand.NextDouble();
            double r2 = threadRand.NextDouble();
            // r1 - r2 lies in (-1, 1) with a triangular spread that peaks at 0, so the result lies
            // in (0, 1) and clusters near 0.5. For example, r1 = 0.9 and r2 = 0.1 gives 0.9.
            return 0.5 + (r1 - r2) * 0.5;
        }
    }
}
