/*
 * Turns each pixel black or white by testing one channel level against an inclusive range, keeping
 * alpha. Subclasses only supply Level, giving a level on 0..255 from a raw channel, luminosity, a
 * CMYK ink or an HSV component. ThresholdChannel's three Apply overloads all route through Test,
 * so a new channel needs only a Level override.
 */
using System;
using PaintDotNet;

namespace LanviVio.Norvitra.PixelOps
{
    /// <summary>
    /// As ThresholdHue and ThresholdLab: white where the pixel's channel level (0..255) lies in
    /// startLevel..endLevel (inclusive), black elsewhere; alpha is kept. Levels of the CMYK inks
    /// come from ChannelLevels.Cmyk, as the histogram's do.
    /// </summary>
    public abstract class ThresholdChannel : UnaryPixelOp
    {
        /// <summary>
        /// Both bounds are inclusive and stored unchecked: if startLevel exceeds endLevel no level
        /// passes and every pixel turns black, while 0..255 passes every pixel.
        /// </summary>
        private readonly int startLevel;
        private readonly int endLevel;

        protected ThresholdChannel(int startLevel, int endLevel)
        {
            this.startLevel = startLevel;
            this.endLevel = endLevel;
        }

        protected abstract int Level(ColorBgra color);

        private byte Test(ColorBgra color)
        {
            byte value = 0;
            int level = Level(color);
            // With startLevel 100 and endLevel 200, a level of 150 gives white (255), and 99 or
            // 201 gives black.
            if (level >= startLevel && level <= endLevel)
                value = 255;

            return value;
        }

        public override ColorBgra Apply(ColorBgra color)
        {
            byte value = Test(color);
            return ColorBgra.FromBgra(value, value, value, color.A);
        }

        /// <summary>
        /// Works in place: only R, G and B are written, so each pixel keeps its own alpha; a length
        /// of zero or less writes nothing.
        /// </summary>
        public override unsafe void Apply(ColorBgra* ptr, int length)
        {
            while (length > 0)
            {
                byte value = Test(*ptr);
                ptr->R = value;
                ptr->G = value;
                ptr->B = value;
                ++ptr;
                --length;
            }
        }

        /// <summary>
        /// Writes all four channels of dst and copies alpha from the tested source pixel, so dst
        /// needs no prior contents.
        /// </summary>
        public override unsafe void Apply(ColorBgra* dst, ColorBgra* src, int length)
        {
            while (length > 0)
            {
                byte value = Test(*src);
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

    public class ThresholdRed : ThresholdChannel
    {
        public ThresholdRed(int startLevel, int endLevel)
            : base(startLevel, endLevel)
        {
        }

        protected override int Level(ColorBgra color)
        {
            return color.R;
        }
    }

    public class ThresholdGreen : ThresholdChannel
    {
        public ThresholdGreen(int startLevel, int endLevel)
            : base(startLevel, endLevel)
        {
        }

        protected override int Level(ColorBgra color)
        {
            return color.G;
        }
    }

    public class ThresholdBlue : ThresholdChannel
    {
        public ThresholdBlue(int startLevel, int endLevel)
            : base(startLevel, endLevel)
        {
        }

        protected override int Level(ColorBgra color)
        {
            return color.B;
        }
    }

    public class ThresholdAlpha : ThresholdChannel
    {
        public ThresholdAlpha(int startLevel, int endLevel)
            : base(startLevel, endLevel)
        {
        }

        protected override int Level(ColorBgra color)
        {
            // Only the colour channels take the mask; the output alpha is still the tested alpha,
            // so a fully transparent pixel that passes stays transparent.
            return color.A;
        }
    }

    public class ThresholdLuminosity : ThresholdChannel
    {
        public ThresholdLuminosity(int startLevel, int endLevel)
            : base(startLevel, endLevel)
        {
        }

        protected override int Level(ColorBgra color)
        {
            // The luminosity is sRGB-encoded, so any gray keeps its own level: (128, 128, 128)
            // tests as 128.
            return LuminosityCalcs.GetLuminosityByte(color);
        }
    }

    public class ThresholdCyan : ThresholdChannel
    {
        public ThresholdCyan(int startLevel, int endLevel)
            : base(startLevel, endLevel)
        {
        }

        protected override int Level(ColorBgra color)
        {
            // The inks have the key taken out: pure red (255, 0, 0) gives cyan 0, magenta 255 and
            // yellow 255, and every gray gives 0 for all three.
            return ChannelLevels.Cmyk(color)[0];
        }
    }

    public class ThresholdMagenta : ThresholdChannel
    {
        public ThresholdMagenta(int startLevel, int endLevel)
            : base(startLevel, endLevel)
        {
        }

        protected override int Level(ColorBgra color)
        {
            return ChannelLevels.Cmyk(color)[1];
        }
    }

    public class ThresholdYellow : ThresholdChannel
    {
        public ThresholdYellow(int startLevel, int endLevel)
            : base(startLevel, endLevel)
        {
        }

        protected override int Level(ColorBgra color)
        {
            return ChannelLevels.Cmyk(color)[2];
        }
    }

    public class ThresholdKey : ThresholdChannel
    {
        public ThresholdKey(int startLevel, int endLevel)
            : base(startLevel, endLevel)
        {
        }

        protected override int Level(ColorBgra color)
        {
            // Key is 255 less the highest of R, G and B: (200, 100, 50) gives 55, black gives 255
            // and white gives 0.
            return ChannelLevels.Cmyk(color)[3];
        }
    }

    public class ThresholdSaturation : ThresholdChannel
    {
        public ThresholdSaturation(int startLevel, int endLevel)
            : base(startLevel, endLevel)
        {
        }

        protected override int Level(ColorBgra color)
        {
            // HSV saturation times 255, rounded to the nearest level.
            return ChannelLevels.Saturation(color);
        }
    }

    public class ThresholdValue : ThresholdChannel
    {
        public ThresholdValue(int startLevel, int endLevel)
            : base(startLevel, endLevel)
        {
        }

        protected override int Level(ColorBgra color)
        {
            // HSV value scaled the same way, times 255 and rounded.
            return ChannelLevels.Value(color);
        }
    }
}
