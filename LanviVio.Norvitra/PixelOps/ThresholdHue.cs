/*
 * Marks pixels by hue. Each pixel goes through HiResHsvColor3.ToHsv and becomes white when its hue
 * lies in the inclusive range set at construction, and black otherwise, keeping alpha. The three
 * Apply overloads work on one color, in place over a run, and from a source run into a destination
 * run.
 */
using PaintDotNet;
using System;

namespace LanviVio.Norvitra.PixelOps
{
    [Serializable]
    public class ThresholdHue : UnaryPixelOp
    {
        public ThresholdHue(int startLevel, int endLevel)
        {
            // Levels on a 0-255 scale become hue sextants: 255 maps to 6 and 128 to about 3.01.
            this.startLevel = startLevel * hueFactor;
            this.endLevel = endLevel * hueFactor;
        }

        private const double hueFactor = (1 / 255.0) * 6;

        double startLevel;
        double endLevel;

        public override ColorBgra Apply(ColorBgra color)
        {
            byte value = 0;
            HiResHsvColor3 hsv = HiResHsvColor3.ToHsv(color.R, color.G, color.B);
            double hue = hsv.Hue;
            // Grey and black pixels get hue 0, so they pass only when startLevel is 0.
            if (hue >= startLevel && hue <= endLevel)
                value = 255;

            return ColorBgra.FromBgra(value, value, value, color.A);
        }

        public override unsafe void Apply(ColorBgra* ptr, int length)
        {
            while (length > 0)
            {
                byte value = 0;
                HiResHsvColor3 hsv = HiResHsvColor3.ToHsv(ptr->R, ptr->G, ptr->B);
                double hue = hsv.Hue;
                if (hue >= startLevel && hue <= endLevel)
                    value = 255;

                // Alpha is left as it was.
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
                HiResHsvColor3 hsv = HiResHsvColor3.ToHsv(src->R, src->G, src->B);
                double hue = hsv.Hue;
                if (hue >= startLevel && hue <= endLevel)
                    value = 255;

                dst->B = value;
                dst->G = value;
                dst->R = value;
                // Alpha is copied because this overload writes every channel of dst.
                dst->A = src->A;
                ++dst;
                ++src;
                --length;
            }
        }
    }
}
