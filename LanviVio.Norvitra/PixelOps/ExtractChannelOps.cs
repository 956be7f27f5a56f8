using System;
using PaintDotNet;

namespace LanviVio.Norvitra.PixelOps
{
    /// <summary>
    /// The channel ops of Extract Channel. Each shows one channel of the pixel: as a gray level
    /// (light where the channel is high; for the CMYK inks, dark where there is ink), or in
    /// colour for the ops with a monochrome switch. Alpha is kept, except by ExtractAlpha.
    /// </summary>
    public abstract class ExtractChannel : UnaryPixelOp
    {
        protected static ColorBgra Gray(double level, byte alpha)
        {
            byte v = Utility.ClampToByte(level + 0.5);
            return ColorBgra.FromBgra(v, v, v, alpha);
        }

        /// <summary>
        /// An angle in degrees (-180..180) as a gray level 0..255.
        /// </summary>
        protected static double AngleLevel(double y, double x)
        {
            return (Math.Atan2(y, x) * 180 / Math.PI + 360) % 360 * 255 / 360;
        }
    }

    /// <summary>
    /// One of red, green or blue: gray, or that channel alone.
    /// </summary>
    public abstract class ExtractRgbChannel : ExtractChannel
    {
        private readonly bool monochrome;
        private readonly int channel;

        protected ExtractRgbChannel(bool monochrome, int channel)
        {
            this.monochrome = monochrome;
            this.channel = channel;
        }

        public override ColorBgra Apply(ColorBgra color)
        {
            if (monochrome)
                return Gray(color[channel], color.A);

            ColorBgra c = ColorBgra.FromBgra(0, 0, 0, color.A);
            c[channel] = color[channel];
            return c;
        }
    }

    public class ExtractRed : ExtractRgbChannel
    {
        public ExtractRed(bool monochrome)
            : base(monochrome, 2)
        {
        }
    }

    public class ExtractGreen : ExtractRgbChannel
    {
        public ExtractGreen(bool monochrome)
            : base(monochrome, 1)
        {
        }
    }

    public class ExtractBlue : ExtractRgbChannel
    {
        public ExtractBlue(bool monochrome)
            : base(monochrome, 0)
        {
        }
    }

    /// <summary>
    /// One CMYK ink: dark gray where there is ink, or the ink's colour on white.
    /// </summary>
    public abstract class ExtractInk : ExtractChannel
    {
        private readonly bool monochrome;
        private readonly int ink;

        protected ExtractInk(bool monochrome, int ink)
        {
            this.monochrome = monochrome;
            this.ink = ink;
        }

        public override ColorBgra Apply(ColorBgra color)
        {
            int amount = ChannelLevels.Cmyk(color)[ink];
            if (monochrome)
                return Gray(255 - amount, color.A);

            // Cyan ink takes away red, magenta green, yellow blue.
            ColorBgra c = ColorBgra.FromBgra(255, 255, 255, color.A);
            c[2 - ink] = (byte)(255 - amount);
            return c;
        }
    }

    public class ExtractCyan : ExtractInk
    {
        public ExtractCyan(bool monochrome)
            : base(monochrome, 0)
        {
        }
    }

    public class ExtractMagenta : ExtractInk
    {
        public ExtractMagenta(bool monochrome)
            : base(monochrome, 1)
        {
        }
    }

    public class ExtractYellow : ExtractInk
    {
        public ExtractYellow(bool monochrome)
            : base(monochrome, 2)
        {
        }
    }

    public class ExtractKey : ExtractChannel
    {
        public override ColorBgra Apply(ColorBgra color)
        {
            return Gray(255 - ChannelLevels.Cmyk(color)[3], color.A);
        }
    }

    /// <summary>
    /// The hue: as a gray level round the colour circle, or as the pure colour.
    /// </summary>
    public class ExtractHue : ExtractChannel
    {
        private readonly bool monochrome;

        public ExtractHue(bool monochrome)
        {
            this.monochrome = monochrome;
        }

        public override ColorBgra Apply(ColorBgra color)
        {
            HiResHsvColor hsv = HiResHsvColor.ToHsv(color);
            if (monochrome)
                return Gray(255.0 * hsv.Hue / HiResHsvColor.MaxHue, color.A);

            return new HiResHsvColor(hsv.Hue, HiResHsvColor.MaxSaturation, HiResHsvColor.MaxValue).ToColorBgra().NewAlpha(color.A);
        }
    }

    public class ExtractSaturation : ExtractChannel
    {
        public override ColorBgra Apply(ColorBgra color)
        {
            return Gray(HiResHsvColor.ToHsv(color).Saturation, color.A);
        }
    }

    public class ExtractValue : ExtractChannel
    {
        public override ColorBgra Apply(ColorBgra color)
        {
            return Gray(HiResHsvColor.ToHsv(color).Value, color.A);
        }
    }

    /// <summary>
    /// Highest channel less lowest.
    /// </summary>
    public class ExtractChroma : ExtractChannel
    {
        public override ColorBgra Apply(ColorBgra color)
        {
            return Gray(Math.Max(color.R, Math.Max(color.G, color.B)) - Math.Min(color.R, Math.Min(color.G, color.B)), color.A);
        }
    }

    public class ExtractLuminosity : ExtractChannel
    {
        public override ColorBgra Apply(ColorBgra color)
        {
            return Gray(LuminosityCalcs.GetLuminosityByte(color), color.A);
        }
    }

    /// <summary>
    /// Intensity (luma) as the host weighs it.
    /// </summary>
    public class ExtractLuma : ExtractChannel
    {
        public override ColorBgra Apply(ColorBgra color)
        {
            return Gray(color.GetIntensityByte(), color.A);
        }
    }

    /// <summary>
    /// Alpha as an opaque gray level.
    /// </summary>
    public class ExtractAlpha : ExtractChannel
    {
        public override ColorBgra Apply(ColorBgra color)
        {
            return Gray(color.A, 255);
        }
    }

    /// <summary>
    /// CIELAB lightness, 0..100 shown as 0..255.
    /// </summary>
    public class ExtractLabL : ExtractChannel
    {
        public override ColorBgra Apply(ColorBgra color)
        {
            return Gray(ColorLab.FromColorBgra(color).L * 2.55, color.A);
        }
    }

    /// <summary>
    /// CIELAB a (green to magenta), about -128..127 shown with 0 at 128.
    /// </summary>
    public class ExtractLabA : ExtractChannel
    {
        public override ColorBgra Apply(ColorBgra color)
        {
            return Gray(ColorLab.FromColorBgra(color).a + 128, color.A);
        }
    }

    /// <summary>
    /// CIELAB b (blue to yellow), shown with 0 at 128.
    /// </summary>
    public class ExtractLabB : ExtractChannel
    {
        public override ColorBgra Apply(ColorBgra color)
        {
            return Gray(ColorLab.FromColorBgra(color).b + 128, color.A);
        }
    }

    /// <summary>
    /// CIELAB chroma, the distance from gray in the a-b plane.
    /// </summary>
    public class ExtractLabChroma : ExtractChannel
    {
        public override ColorBgra Apply(ColorBgra color)
        {
            ColorLab lab = ColorLab.FromColorBgra(color);
            return Gray(Math.Sqrt(lab.a * lab.a + lab.b * lab.b) * 255 / 134, color.A);
        }
    }

    /// <summary>
    /// CIELAB hue angle round the a-b plane.
    /// </summary>
    public class ExtractLabHue : ExtractChannel
    {
        public override ColorBgra Apply(ColorBgra color)
        {
            ColorLab lab = ColorLab.FromColorBgra(color);
            return Gray(AngleLevel(lab.b, lab.a), color.A);
        }
    }

    /// <summary>
    /// CIELUV u, about -83..175 shown with 0 at 128.
    /// </summary>
    public class ExtractLuvU : ExtractChannel
    {
        public override ColorBgra Apply(ColorBgra color)
        {
            return Gray(ColorLuv.FromColorBgra(color).u + 128, color.A);
        }
    }

    /// <summary>
    /// CIELUV v, about -134..107 shown with 0 at 128.
    /// </summary>
    public class ExtractLuvV : ExtractChannel
    {
        public override ColorBgra Apply(ColorBgra color)
        {
            return Gray(ColorLuv.FromColorBgra(color).v + 128, color.A);
        }
    }

    public class ExtractLuvChroma : ExtractChannel
    {
        public override ColorBgra Apply(ColorBgra color)
        {
            ColorLuv luv = ColorLuv.FromColorBgra(color);
            return Gray(Math.Sqrt(luv.u * luv.u + luv.v * luv.v) * 255 / 180, color.A);
        }
    }

    public class ExtractLuvHue : ExtractChannel
    {
        public override ColorBgra Apply(ColorBgra color)
        {
            ColorLuv luv = ColorLuv.FromColorBgra(color);
            return Gray(AngleLevel(luv.v, luv.u), color.A);
        }
    }
}
