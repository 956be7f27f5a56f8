using System;
using PaintDotNet;

namespace LanviVio.Norvitra
{
    /// <summary>
    /// Conversions between sRGB levels and linear light (the sRGB transfer curve), and the
    /// luminosity of a colour (Rec. 709 weights on linear light).
    /// </summary>
    public static class LuminosityCalcs
    {
        private static readonly double[] linearOfByte = new double[256];

        static LuminosityCalcs()
        {
            for (int i = 0; i < 256; ++i)
            {
                linearOfByte[i] = GetLinearIntensity(i / 255.0);
            }
        }

        /// <summary>
        /// Linear light 0..1 of an sRGB level 0..255.
        /// </summary>
        public static double GetLinearIntensity(byte level)
        {
            return linearOfByte[level];
        }

        /// <summary>
        /// Linear light of an sRGB level 0..1.
        /// </summary>
        public static double GetLinearIntensity(double level)
        {
            return level <= 0.04045 ? level / 12.92 : Math.Pow((level + 0.055) / 1.055, 2.4);
        }

        /// <summary>
        /// The sRGB level 0..1 of linear light.
        /// </summary>
        public static double Linear2SrgbLevel(double linear)
        {
            return linear <= 0.0031308 ? linear * 12.92 : 1.055 * Math.Pow(linear, 1 / 2.4) - 0.055;
        }

        /// <summary>
        /// As Linear2SrgbLevel, kept within 0..1.
        /// </summary>
        public static double Linear2SrgbLevelClamped(double linear)
        {
            return Math.Max(0, Math.Min(1, Linear2SrgbLevel(linear)));
        }

        /// <summary>
        /// Luminosity in linear light, at most 1.
        /// </summary>
        public static double GetLinearLuminosity(ColorBgra color)
        {
            return Math.Min(1.0, 0.2126 * linearOfByte[color.R] + 0.7152 * linearOfByte[color.G] + 0.0722 * linearOfByte[color.B]);
        }

        /// <summary>
        /// Luminosity as an sRGB level, 0..1.
        /// </summary>
        public static double GetLuminosity(ColorBgra color)
        {
            return Linear2SrgbLevelClamped(GetLinearLuminosity(color));
        }

        /// <summary>
        /// Luminosity as an sRGB level, 0..255.
        /// </summary>
        public static byte GetLuminosityByte(ColorBgra color)
        {
            return (byte)(255 * GetLuminosity(color) + 0.5);
        }
    }
}
