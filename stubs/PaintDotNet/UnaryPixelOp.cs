// Stand-in for the host's plug-in API: an operation that maps each pixel on its own, applied to a
// pixel, a span of pixels or a surface's rectangles.
using System.Drawing;

namespace PaintDotNet
{
    public abstract class UnaryPixelOp
    {
        public abstract ColorBgra Apply(ColorBgra color);

        public virtual unsafe void Apply(ColorBgra* ptr, int length)
        {
            for (int i = 0; i < length; ++i) ptr[i] = Apply(ptr[i]);
        }

        public virtual unsafe void Apply(ColorBgra* dst, ColorBgra* src, int length)
        {
            for (int i = 0; i < length; ++i) dst[i] = Apply(src[i]);
        }

        public unsafe void Apply(Surface surface, Rectangle roi)
        {
            roi.Intersect(surface.Bounds);
            for (int y = roi.Top; y < roi.Bottom; ++y)
                Apply(surface.GetPointAddressUnchecked(roi.Left, y), roi.Width);
        }

        public unsafe void Apply(Surface dst, Surface src, Rectangle roi)
        {
            roi.Intersect(dst.Bounds);
            roi.Intersect(src.Bounds);
            for (int y = roi.Top; y < roi.Bottom; ++y)
                Apply(dst.GetPointAddressUnchecked(roi.Left, y), src.GetPointAddressUnchecked(roi.Left, y), roi.Width);
        }

        public void Apply(Surface dst, Surface src, Rectangle[] rois, int startIndex, int length)
        {
            for (int i = startIndex; i < startIndex + length; ++i) Apply(dst, src, rois[i]);
        }
    }

    /// <summary>The host's ready-made pixel ops.</summary>
    public class UnaryPixelOps
    {
        /// <summary>Leaves every pixel as it is.</summary>
        public class Identity : UnaryPixelOp
        {
            public override ColorBgra Apply(ColorBgra color) => color;
        }

        /// <summary>Sets red, green and blue to the pixel's intensity; alpha is kept.</summary>
        public class Desaturate : UnaryPixelOp
        {
            public override ColorBgra Apply(ColorBgra color)
            {
                byte i = color.GetIntensityByte();
                return ColorBgra.FromBgra(i, i, i, color.A);
            }
        }

        /// <summary>
        /// Turns the hue by hueDelta degrees, scales the saturation by saturation percent (100 keeps
        /// it, 0 is gray) and moves the lightness toward white (positive, up to 100) or black
        /// (negative, down to -100).
        /// </summary>
        public class HueSaturationLightness : UnaryPixelOp
        {
            private readonly int hueDelta;
            private readonly int satFactor;
            private readonly int lightness;

            public HueSaturationLightness(int hueDelta, int satDelta, int lightness)
            {
                this.hueDelta = hueDelta;
                this.satFactor = satDelta;
                this.lightness = lightness;
            }

            public override ColorBgra Apply(ColorBgra color)
            {
                ColorBgra c = color;
                if (hueDelta != 0)
                {
                    HsvColor hsv = HsvColor.FromColor(c.ToColor());
                    hsv.Hue = ((hsv.Hue + hueDelta) % 360 + 360) % 360;
                    c = ColorBgra.FromColor(hsv.ToColor()).NewAlpha(color.A);
                }
                int i = c.GetIntensityByte();
                c = ColorBgra.FromBgra(
                    Utility.ClampToByte(i + (c.B - i) * satFactor / 100),
                    Utility.ClampToByte(i + (c.G - i) * satFactor / 100),
                    Utility.ClampToByte(i + (c.R - i) * satFactor / 100),
                    color.A);
                if (lightness > 0) c = ColorBgra.Lerp(c, ColorBgra.White.NewAlpha(color.A), lightness / 100.0);
                else if (lightness < 0) c = ColorBgra.Lerp(c, ColorBgra.Black.NewAlpha(color.A), -lightness / 100.0);
                return c;
            }
        }
    }
}
