using System;
using PaintDotNet;

namespace LanviVio.Norvitra.PixelOps
{
    /// <summary>
    /// Channel levels 0..255 shared by the threshold ops and the histogram.
    /// </summary>
    public static class ChannelLevels
    {
        /// <summary>
        /// The cyan, magenta, yellow and key inks of a colour.
        /// </summary>
        public static int[] Cmyk(ColorBgra c)
        {
            int cyan = 255 - c.R;
            int magenta = 255 - c.G;
            int yellow = 255 - c.B;
            int key = Math.Min(cyan, Math.Min(magenta, yellow));
            int rest = 255 - key;
            if (rest == 0)
            {
                return new int[] { 0, 0, 0, 255 };
            }
            return new int[] { 255 * (cyan - key) / rest, 255 * (magenta - key) / rest, 255 * (yellow - key) / rest, key };
        }

        public static int Saturation(ColorBgra c)
        {
            return (int)Math.Round(HiResHsvColor3.ToHsv(c.R, c.G, c.B).Saturation * 255);
        }

        public static int Value(ColorBgra c)
        {
            return (int)Math.Round(HiResHsvColor3.ToHsv(c.R, c.G, c.B).Value * 255);
        }
    }
}
