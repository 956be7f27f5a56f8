// Stand-in for the host's plug-in API: a 32-bit BGRA pixel, laid out as the host's pixel memory.
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PaintDotNet
{
    [Serializable]
    [StructLayout(LayoutKind.Explicit)]
    public struct ColorBgra
    {
        [FieldOffset(0)] public byte B;
        [FieldOffset(1)] public byte G;
        [FieldOffset(2)] public byte R;
        [FieldOffset(3)] public byte A;
        [FieldOffset(0)] public uint Bgra;

        public static readonly ColorBgra Black = FromBgra(0, 0, 0, 255);
        public static readonly ColorBgra White = FromBgra(255, 255, 255, 255);
        public static readonly ColorBgra Red = FromBgra(0, 0, 255, 255);
        public static readonly ColorBgra Transparent = FromBgra(255, 255, 255, 0);

        /// <summary>Channel by index: 0 blue, 1 green, 2 red, 3 alpha.</summary>
        public byte this[int index]
        {
            // Neither accessor checks the index. The shift count wraps at 32, so index 4 reads
            // blue again and -1 reads alpha. Paint.NET's indexer throws for any index outside
            // 0..3.
            get { return (byte)(Bgra >> (8 * index)); }
            set { Bgra = (Bgra & ~(0xffu << (8 * index))) | ((uint)value << (8 * index)); }
        }

        public static ColorBgra FromBgra(byte b, byte g, byte r, byte a)
        {
            ColorBgra c = new ColorBgra();
            c.B = b; c.G = g; c.R = r; c.A = a;
            return c;
        }

        public static ColorBgra FromBgr(byte b, byte g, byte r) => FromBgra(b, g, r, 255);

        public static ColorBgra FromBgraClamped(int b, int g, int r, int a) =>
            FromBgra(Utility.ClampToByte(b), Utility.ClampToByte(g), Utility.ClampToByte(r), Utility.ClampToByte(a));


        public static ColorBgra FromColor(Color c) => FromBgra(c.B, c.G, c.R, c.A);

        public Color ToColor() => Color.FromArgb(A, R, G, B);

        /// <summary>0xRRGGBB with alpha 255.</summary>
        public static ColorBgra FromOpaqueInt32(int rgb) => new ColorBgra { Bgra = (uint)rgb | 0xff000000u };

        public static int ToOpaqueInt32(ColorBgra c) => (int)(c.Bgra & 0xffffff);

        public ColorBgra NewAlpha(byte a) => FromBgra(B, G, R, a);

        /// <summary>Luma 0..1 with weights 0.114, 0.587, 0.299.</summary>
        public double GetIntensity() => ((0.114 * B) + (0.587 * G) + (0.299 * R)) / 255.0;

        public byte GetIntensityByte() => (byte)((7471 * B + 38470 * G + 19595 * R) >> 16);

        public static ColorBgra Lerp(ColorBgra from, ColorBgra to, float frac) => Lerp(from, to, (double)frac);

        public static ColorBgra Lerp(ColorBgra from, ColorBgra to, double frac) => FromBgra(
            Utility.ClampToByte(Utility.Lerp(from.B, to.B, frac)),
            Utility.ClampToByte(Utility.Lerp(from.G, to.G, frac)),
            Utility.ClampToByte(Utility.Lerp(from.R, to.R, frac)),
            Utility.ClampToByte(Utility.Lerp(from.A, to.A, frac)));

        /// <summary>Alpha-weighted average of count pixels.</summary>
        public static unsafe ColorBgra Blend(ColorBgra* colors, int count)
        {
            if (count <= 0) return Transparent;
            long a = 0, b = 0, g = 0, r = 0;
            for (int i = 0; i < count; ++i)
            {
                a += colors[i].A;
                b += colors[i].B * colors[i].A;
                g += colors[i].G * colors[i].A;
                r += colors[i].R * colors[i].A;
            }
            if (a == 0) return Transparent;
            return FromBgra((byte)(b / a), (byte)(g / a), (byte)(r / a), (byte)(a / count));
        }

        /// <summary>Weighted, alpha-premultiplied blend; the weights are normalised by their sum.</summary>
        public static ColorBgra BlendColorsWFP(ColorBgra[] colors, double[] weights)
        {
            double a = 0, b = 0, g = 0, r = 0, w = 0;
            for (int i = 0; i < colors.Length; ++i)
            {
                double wa = weights[i] * colors[i].A;
                w += weights[i];
                a += wa;
                b += colors[i].B * wa;
                g += colors[i].G * wa;
                r += colors[i].R * wa;
            }
            if (a <= 0 || w <= 0) return Transparent;
            return FromBgra(Utility.ClampToByte(b / a + 0.5), Utility.ClampToByte(g / a + 0.5), Utility.ClampToByte(r / a + 0.5), Utility.ClampToByte(a / w + 0.5));
        }

        /// <summary>Blend of four colours whose 16-bit fixed-point weights add up to 65536.</summary>
        public static ColorBgra BlendColors4W16IP(ColorBgra c1, uint w1, ColorBgra c2, uint w2, ColorBgra c3, uint w3, ColorBgra c4, uint w4)
        {
            ulong a = (ulong)c1.A * w1 + (ulong)c2.A * w2 + (ulong)c3.A * w3 + (ulong)c4.A * w4;
            if (a == 0) return Transparent;
            ulong Ch(int i) => (ulong)c1[i] * c1.A * w1 + (ulong)c2[i] * c2.A * w2 + (ulong)c3[i] * c3.A * w3 + (ulong)c4[i] * c4.A * w4;
            return FromBgra((byte)((Ch(0) + a / 2) / a), (byte)((Ch(1) + a / 2) / a), (byte)((Ch(2) + a / 2) / a), (byte)((a + 32768) >> 16));
        }

        public override bool Equals(object obj) => obj is ColorBgra c && c.Bgra == Bgra;
        public override int GetHashCode() => (int)Bgra;
        public static bool operator ==(ColorBgra a, ColorBgra b) => a.Bgra == b.Bgra;
        public static bool operator !=(ColorBgra a, ColorBgra b) => a.Bgra != b.Bgra;
        public override string ToString() => $"B:{B} G:{G} R:{R} A:{A}";
    }
}
