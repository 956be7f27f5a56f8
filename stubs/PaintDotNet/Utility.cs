// Stand-in for the host's plug-in API: clamps, interpolation and small geometry helpers.
using System;
using System.Drawing;

namespace PaintDotNet
{
    public static class Utility
    {
        public static byte ClampToByte(int x) => x > 255 ? (byte)255 : x < 0 ? (byte)0 : (byte)x;

        public static byte ClampToByte(float x) => ClampToByte((double)x);

        /// <summary>Clamps to 0..255 and truncates; NaN gives 0.</summary>
        public static byte ClampToByte(double x) => double.IsNaN(x) ? (byte)0 : x > 255 ? (byte)255 : x < 0 ? (byte)0 : (byte)x;

        public static float Lerp(float from, float to, float frac) => from + frac * (to - from);

        public static double Lerp(double from, double to, double frac) => from + frac * (to - from);

        public static Rectangle GetRegionBounds(PdnRegion region) => region.GetBoundsInt();

        /// <summary>The size that fits original within a square of maxEdgeLength, keeping its aspect.</summary>
        public static Size ComputeThumbnailSize(Size original, int maxEdgeLength)
        {
            if (original.Width <= maxEdgeLength && original.Height <= maxEdgeLength) return original;
            double scale = (double)maxEdgeLength / Math.Max(original.Width, original.Height);
            return new Size(Math.Max(1, (int)(original.Width * scale)), Math.Max(1, (int)(original.Height * scale)));
        }
    }
}

namespace PaintDotNet
{
    public static class DoubleUtil
    {
        public static double Clamp(this double x, double min, double max) => x < min ? min : x > max ? max : x;
    }

    public static class Int32Util
    {
        public static int Clamp(this int x, int min, int max) => x < min ? min : x > max ? max : x;

        public static byte ClampToByte(this int x) => Utility.ClampToByte(x);
    }
}
