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
    }
}
