using System;
using PaintDotNet;

namespace jalbevio.effects.common
{
    /// <summary>
    /// Blends two colours in linear light: each channel is taken from sRGB (gamma 2.2) to linear,
    /// mixed by the weight, and taken back, so a mid blend of black and white is lighter than the
    /// plain average of the stored values. Alpha is mixed as it is.
    /// </summary>
    public static class ColorBgraBlender
    {
        private const double Gamma = 2.2;

        public static ColorBgra Blend(ColorBgra a, ColorBgra b, float t)
        {
            return ColorBgra.FromBgra(
                Channel(a.B, b.B, t),
                Channel(a.G, b.G, t),
                Channel(a.R, b.R, t),
                Utility.ClampToByte(Utility.Lerp(a.A, b.A, t) + 0.5));
        }

        private static byte Channel(byte a, byte b, float t)
        {
            double la = Math.Pow(a / 255.0, Gamma);
            double lb = Math.Pow(b / 255.0, Gamma);
            return Utility.ClampToByte(255.0 * Math.Pow(Utility.Lerp(la, lb, t), 1 / Gamma) + 0.5);
        }
    }
}
