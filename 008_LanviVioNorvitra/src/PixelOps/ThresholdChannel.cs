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
            int level = Level(color);
            return level >= startLevel && level <= endLevel ? (byte)255 : (byte)0;
        }

        public override ColorBgra Apply(ColorBgra color)
        {
            byte value = Test(color);
            return ColorBgra.FromBgra(value, value, value, color.A);
        }

        public override unsafe void Apply(ColorBgra* ptr, int length)
        {
            for (; length > 0; --length, ++ptr)
            {
                byte value = Test(*ptr);
                ptr->R = value;
                ptr->G = value;
                ptr->B = value;
            }
        }

        public override unsafe void Apply(ColorBgra* dst, ColorBgra* src, int length)
        {
            for (; length > 0; --length, ++dst, ++src)
            {
                *dst = Apply(*src);
            }
        }
    }

    /// <summary>Channel levels 0..255 shared by the threshold ops and the histogram.</summary>
    public static class ChannelLevels
    {
        /// <summary>The cyan, magenta, yellow and key inks of a colour.</summary>
        public static int[] Cmyk(ColorBgra c)
        {
            int cyan = 255 - c.R, magenta = 255 - c.G, yellow = 255 - c.B;
            int key = Math.Min(cyan, Math.Min(magenta, yellow));
            int rest = 255 - key;
            return rest == 0
                ? new[] { 0, 0, 0, 255 }
                : new[] { 255 * (cyan - key) / rest, 255 * (magenta - key) / rest, 255 * (yellow - key) / rest, key };
        }

        public static int Saturation(ColorBgra c) => (int)Math.Round(HiResHsvColor3.ToHsv(c.R, c.G, c.B).Saturation * 255);

        public static int Value(ColorBgra c) => (int)Math.Round(HiResHsvColor3.ToHsv(c.R, c.G, c.B).Value * 255);
    }

    public class ThresholdRed : ThresholdChannel
    {
        public ThresholdRed(int startLevel, int endLevel) : base(startLevel, endLevel) { }
        protected override int Level(ColorBgra color) => color.R;
    }

    public class ThresholdGreen : ThresholdChannel
    {
        public ThresholdGreen(int startLevel, int endLevel) : base(startLevel, endLevel) { }
        protected override int Level(ColorBgra color) => color.G;
    }

    public class ThresholdBlue : ThresholdChannel
    {
        public ThresholdBlue(int startLevel, int endLevel) : base(startLevel, endLevel) { }
        protected override int Level(ColorBgra color) => color.B;
    }

    public class ThresholdAlpha : ThresholdChannel
    {
        public ThresholdAlpha(int startLevel, int endLevel) : base(startLevel, endLevel) { }
        protected override int Level(ColorBgra color) => color.A;
    }

    public class ThresholdLuminosity : ThresholdChannel
    {
        public ThresholdLuminosity(int startLevel, int endLevel) : base(startLevel, endLevel) { }
        protected override int Level(ColorBgra color) => LuminosityCalcs.GetLuminosityByte(color);
    }

    public class ThresholdCyan : ThresholdChannel
    {
        public ThresholdCyan(int startLevel, int endLevel) : base(startLevel, endLevel) { }
        protected override int Level(ColorBgra color) => ChannelLevels.Cmyk(color)[0];
    }

    public class ThresholdMagenta : ThresholdChannel
    {
        public ThresholdMagenta(int startLevel, int endLevel) : base(startLevel, endLevel) { }
        protected override int Level(ColorBgra color) => ChannelLevels.Cmyk(color)[1];
    }

    public class ThresholdYellow : ThresholdChannel
    {
        public ThresholdYellow(int startLevel, int endLevel) : base(startLevel, endLevel) { }
        protected override int Level(ColorBgra color) => ChannelLevels.Cmyk(color)[2];
    }

    public class ThresholdKey : ThresholdChannel
    {
        public ThresholdKey(int startLevel, int endLevel) : base(startLevel, endLevel) { }
        protected override int Level(ColorBgra color) => ChannelLevels.Cmyk(color)[3];
    }

    public class ThresholdSaturation : ThresholdChannel
    {
        public ThresholdSaturation(int startLevel, int endLevel) : base(startLevel, endLevel) { }
        protected override int Level(ColorBgra color) => ChannelLevels.Saturation(color);
    }

    public class ThresholdValue : ThresholdChannel
    {
        public ThresholdValue(int startLevel, int endLevel) : base(startLevel, endLevel) { }
        protected override int Level(ColorBgra color) => ChannelLevels.Value(color);
    }
}
