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
            double s = Saturation / 100.0, v = Value / 100.0 * 255, h = ((Hue % 360) + 360) % 360 / 60.0;
            int i = (int)Math.Floor(h);
            double f = h - i, p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
            double r, g, b;
            switch (i)
            {
                case 0: r = v; g = t; b = p; break;
                case 1: r = q; g = v; b = p; break;
                case 2: r = p; g = v; b = t; break;
                case 3: r = p; g = q; b = v; break;
                case 4: r = t; g = p; b = v; break;
                default: r = v; g = p; b = q; break;
            }
            return Color.FromArgb((int)Math.Round(r), (int)Math.Round(g), (int)Math.Round(b));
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
