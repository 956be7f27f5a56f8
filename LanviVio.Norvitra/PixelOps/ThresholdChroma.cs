/*
 * Marks pixels by chroma, the spread between the largest and smallest of red, green and blue.
 * Pixels whose chroma falls in the inclusive range given at construction become white, and all
 * others become black. The three Apply overloads run the same test on one color, in place over a
 * run of pixels, and from a source run into a destination run.
 */
using PaintDotNet;
using System;

namespace LanviVio.Norvitra.PixelOps
{
    [Serializable]
    public class ThresholdChroma : UnaryPixelOp
    {
        /// <summary>
        /// The levels share chroma's 0-255 scale. If startLevel is above endLevel, no pixel matches
        /// and the result is all black.
        /// </summary>
        public ThresholdChroma(int startLevel, int endLevel)
        {
            this.startLevel = startLevel;
            this.endLevel = endLevel;
        }

        int startLevel;
        int endLevel;

        public override ColorBgra Apply(ColorBgra color)
        {
            byte value = 0;
            int max = color.R > color.G ? color.R : color.G;
            if (max < color.B)
            {
                max = color.B;
            }
            int min = color.R < color.G ? color.R : color.G;
            if (min > color.B)
            {
                min = color.B;
            }
            // Example: 200, 50, 100 gives max 200, min 50 and chroma 150; any grey gives 0.
            int chroma = max - min;
            if (chroma >= startLevel && chroma <= endLevel)
                value = 255;

           return ColorBgra.FromBgra(value, value, value, color.A);
        }

        public override unsafe void Apply(ColorBgra* ptr, int length)
        {
            while (length > 0)
            {
                byte value = 0;
                int max = ptr->R > ptr->G ? ptr->R : ptr->G;
                if (max < ptr->B)
                {
                    max = ptr->B;
                }
                int min = ptr->R < ptr->G ? ptr->R : ptr->G;
                if (min > ptr->B)
                {
                    min = ptr->B;
                }
                int chroma = max - min;
                if (chroma >= startLevel && chroma <= endLevel)
                    value = 255;

                // Alpha is not written, so each pixel keeps its own.
                ptr->R = value;
                ptr->G = value;
                ptr->B = value;
                ++ptr;
                --length;
            }
        }

        public override unsafe void Apply(ColorBgra* dst, ColorBgra* src, int length)
        {
            while (length > 0)
            {
                byte value = 0;
                int max = src->R > src->G ? src->R : src->G;
                if (max < src->B)
                {
                    max = src->B;
                }
                int min = src->R < src->G ? src->R : src->G;
                if (min > src->B)
                {
                    min = src->B;
                }
                int chroma = max - min;
                if (chroma >= startLevel && chroma <= endLevel)
                    value = 255;

                dst->B = value;
                dst->G = value;
                dst->R = value;
                // This overload writes every channel, so alpha has to be copied from the source
                // explicitly.
                dst->A = src->A;
                ++dst;
                ++src;
                --length;
            }
        }
    }
}
