/*
 * Marks pixels by one CIELAB component each. A pixel is converted with ColorLab.FromColorBgra and
 * becomes white when its L, a or b lies in the inclusive range fixed at construction, and black
 * otherwise, with alpha kept. Each class scales its 0-255 levels into that component's units once,
 * in the constructor, so the per-pixel test is a plain comparison. Every class offers the same
 * three Apply overloads: one color, in place over a run, and from a source run into a destination
 * run.
 */
using PaintDotNet;

namespace LanviVio.Norvitra.PixelOps
{
    public class ThresholdLabL : UnaryPixelOp
    {
        /// <summary>
        /// Example: level 255 becomes 100 and level 128 about 50.2, since the factor is 100 / 255.
        /// </summary>
        public ThresholdLabL(int startLevel, int endLevel)
        {
            this.startLevel = startLevel * factor;
            this.endLevel = endLevel * factor;
        }


        private const double factor = (1 / 255.0) * 100;

        double startLevel;
        double endLevel;

        public override ColorBgra Apply(ColorBgra color)
        {
            byte value = 0;
            ColorLab lab = ColorLab.FromColorBgra(color);
            double L = lab.L;
            // Both ends are inclusive; with startLevel above endLevel, nothing matches.
            if (L >= startLevel && L <= endLevel)
                value = 255;

            return ColorBgra.FromBgra(value, value, value, color.A);
        }

        public override unsafe void Apply(ColorBgra* ptr, int length)
        {
            while (length > 0)
            {
                byte value = 0;
                // Each pixel is converted in full even though only L is read.
                ColorLab lab = ColorLab.FromColorBgra(*ptr);
                double L = lab.L;
                if (L >= startLevel && L <= endLevel)
                    value = 255;

                // The in-place overload leaves alpha untouched.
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
                ColorLab lab = ColorLab.FromColorBgra(*src);
                double L = lab.L;
                if (L >= startLevel && L <= endLevel)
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

    public class ThresholdLabA : UnaryPixelOp
    {
        public ThresholdLabA(int startLevel, int endLevel)
        {
            // Levels are centred on 128 first, so 128 maps to 0, 0 maps to -100 and 255 to about
            // 99.2.
            this.startLevel = (startLevel - 128) * factor;
            this.endLevel = (endLevel - 128) * factor;
        }


        /// <summary>
        /// The factor is 200 / 256 = 0.78125, so each step of the 0-255 level moves the bound by
        /// 0.78125 units of a.
        /// </summary>
        private const double factor = (1 / 256.0) * 200;

        double startLevel;
        double endLevel;

        public override ColorBgra Apply(ColorBgra color)
        {
            byte value = 0;
            ColorLab lab = ColorLab.FromColorBgra(color);
            double a = lab.a;
            // A range that lies wholly below level 128 gives negative bounds, so a pixel with a =
            // 0 passes only if the range spans level 128.
            if (a >= startLevel && a <= endLevel)
                value = 255;

            return ColorBgra.FromBgra(value, value, value, color.A);
        }

        public override unsafe void Apply(ColorBgra* ptr, int length)
        {
            while (length > 0)
            {
                byte value = 0;
                ColorLab lab = ColorLab.FromColorBgra(*ptr);
                double a = lab.a;
                if (a >= startLevel && a <= endLevel)
                    value = 255;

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
                ColorLab lab = ColorLab.FromColorBgra(*src);
                double a = lab.a;
                if (a >= startLevel && a <= endLevel)
                    value = 255;

                dst->B = value;
                dst->G = value;
                dst->R = value;
                dst->A = src->A;
                ++dst;
                ++src;
                --length;
            }
        }
    }

    public class ThresholdLabB : UnaryPixelOp
    {
        public ThresholdLabB(int startLevel, int endLevel)
        {
            // This uses the same centring and factor as ThresholdLabA, applied to the b component:
            // level 64 gives (64 - 128) * 0.78125 = -50.
            this.startLevel = (startLevel - 128) * factor;
            this.endLevel = (endLevel - 128) * factor;
        }


        private const double factor = (1 / 256.0) * 200;

        double startLevel;
        double endLevel;

        public override ColorBgra Apply(ColorBgra color)
        {
            byte value = 0;
            ColorLab lab = ColorLab.FromColorBgra(color);
            double b = lab.b;
            // Pixels with b exactly on either bound are included.
            if (b >= startLevel && b <= endLevel)
                value = 255;

            return ColorBgra.FromBgra(value, value, value, color.A);
        }

        public override unsafe void Apply(ColorBgra* ptr, int length)
        {
            while (length > 0)
            {
                byte value = 0;
                ColorLab lab = ColorLab.FromColorBgra(*ptr);
                double b = lab.b;
                if (b >= startLevel && b <= endLevel)
                    value = 255;

                ptr->R = value;
                ptr->G = value;
                ptr->B = value;
                ++ptr;
                --length;
            }
        }

        /// <summary>
        /// This is the same source-to-destination pass as in the other classes, testing b and
        /// copying alpha.
        /// </summary>
        public override unsafe void Apply(ColorBgra* dst, ColorBgra* src, int length)
        {
            while (length > 0)
            {
                byte value = 0;
                ColorLab lab = ColorLab.FromColorBgra(*src);
                double b = lab.b;
                if (b >= startLevel && b <= endLevel)
                    value = 255;

                dst->B = value;
                dst->G = value;
                dst->R = value;
                dst->A = src->A;
                ++dst;
                ++src;
                --length;
            }
        }
    }
}
