// Stand-in for the host's plug-in API: a colour as hue (0-360), saturation and value (0-100).
using System;
using System.Drawing;

namespace PaintDotNet
{
    public struct HsvColor
    {
        public int Hue;
        public int Saturation;
        public int Value;

        public HsvColor(int hue, int saturation, int value)
        {
            Hue = hue;
            Saturation = saturation;
            Value = value;
        }

        public static HsvColor FromColor(Color c)
        {
            int max = Math.Max(c.R, Math.Max(c.G, c.B)), min = Math.Min(c.R, Math.Min(c.G, c.B));
            double delta = max - min, h = 0;
            if (delta > 0)
            {
                if (max == c.R) h = (c.G - c.B) / delta;
                else if (max == c.G) h = 2 + (c.B - c.R) / delta;
                else h = 4 + (c.R - c.G) / delta;
                h *= 60;
                if (h < 0) h += 360;
            }
            return new HsvColor((int)Math.Round(h) % 360, max == 0 ? 0 : (int)Math.Round(100 * delta / max), (int)Math.Round(100 * max / 255.0));
        }

        public Color ToColor()
        {
            RgbColorF c = new HsvColorF(Hue, Saturation, Value).ToRgbColorF();
            return Color.FromArgb((int)Math.Round(c.Red * 255), (int)Math.Round(c.Green * 255), (int)Math.Round(c.Blue * 255));
        }
    }
}

namespace PaintDotNet
{
    /// <summary>A colour as red, green and blue levels 0-255.</summary>
    public struct RgbColor
    {
        public int Red;
        public int Green;
        public int Blue;

        public RgbColor(int red, int green, int blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }
    }
}

namespace PaintDotNet
{
    /// <summary>A colour as red, green and blue, each 0..1.</summary>
    public struct RgbColorF
    {
        public double Red;
        public double Green;
        public double Blue;

        public RgbColorF(double red, double green, double blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }
    }

    /// <summary>A colour as hue (degrees 0-360), saturation and value (0-100), in doubles.</summary>
    public struct HsvColorF
    {
        public double Hue;
        public double Saturation;
        public double Value;

        public HsvColorF(double hue, double saturation, double value)
        {
            Hue = hue;
            Saturation = saturation;
            Value = value;
        }

        public RgbColorF ToRgbColorF()
        {
            double s = Saturation / 100, v = Value / 100, h = ((Hue % 360) + 360) % 360 / 60;
            int i = (int)Math.Floor(h);
            double f = h - i, p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
            switch (i)
            {
                case 0: return new RgbColorF(v, t, p);
                case 1: return new RgbColorF(q, v, p);
                case 2: return new RgbColorF(p, v, t);
                case 3: return new RgbColorF(p, q, v);
                case 4: return new RgbColorF(t, p, v);
                default: return new RgbColorF(v, p, q);
            }
        }
    }
}
