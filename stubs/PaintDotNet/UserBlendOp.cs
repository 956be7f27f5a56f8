// Stand-in for the host's plug-in API: layer blend modes. Each mode mixes the top (rhs) colour over
// the bottom (lhs) one by its formula, then composites by the two alphas ("source over").
using System;
using System.Drawing;

namespace PaintDotNet
{
    public abstract class UserBlendOp
    {
        public abstract ColorBgra Apply(ColorBgra lhs, ColorBgra rhs);

        public unsafe virtual void Apply(ColorBgra* dst, ColorBgra* lhs, ColorBgra* rhs, int length)
        {
            for (int i = 0; i < length; ++i) dst[i] = Apply(lhs[i], rhs[i]);
        }

        /// <summary>Blends src over dst, in place, over the given rectangles.</summary>
        public unsafe void Apply(Surface dst, Surface src, Rectangle[] rois, int startIndex, int length)
        {
            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Rectangle r = Rectangle.Intersect(Rectangle.Intersect(rois[i], dst.Bounds), src.Bounds);
                for (int y = r.Top; y < r.Bottom; ++y)
                    Apply(dst.GetPointAddressUnchecked(r.Left, y), dst.GetPointAddressUnchecked(r.Left, y), src.GetPointAddressUnchecked(r.Left, y), r.Width);
            }
        }
    }

    public class UserBlendOps
    {
        private static readonly Type[] blendOps =
        {
            typeof(NormalBlendOp), typeof(MultiplyBlendOp), typeof(ColorDodgeBlendOp), typeof(OverlayBlendOp), typeof(DifferenceBlendOp),
        };

        public static Type[] GetBlendOps() => (Type[])blendOps.Clone();

        /// <summary>The mode's name as a menu shows it: "ColorDodgeBlendOp" gives "Color Dodge".</summary>
        public static string GetBlendOpFriendlyName(Type opType) =>
            System.Text.RegularExpressions.Regex.Replace(opType.Name.Replace("BlendOp", ""), "(?<=[a-z])(?=[A-Z])", " ");

        public static UserBlendOp CreateBlendOp(Type opType) => (UserBlendOp)Activator.CreateInstance(opType);

        public static UserBlendOp CreateDefaultBlendOp() => new NormalBlendOp();

        /// <summary>A mode given by its per-channel formula f(bottom, top), both 0..255.</summary>
        public abstract class ChannelBlendOp : UserBlendOp
        {
            protected abstract int Blend(int lhs, int rhs);

            public override ColorBgra Apply(ColorBgra lhs, ColorBgra rhs)
            {
                int aOut = rhs.A + lhs.A * (255 - rhs.A) / 255;
                if (aOut == 0) return ColorBgra.FromBgra(0, 0, 0, 0);
                byte Ch(int i)
                {
                    int a = lhs[i], b = rhs[i];
                    int mixed = Blend(a, b);
                    // Top alone, both (the formula), bottom alone; weighted by coverage.
                    int sum = rhs.A * (255 - lhs.A) * b + rhs.A * lhs.A * mixed + (255 - rhs.A) * lhs.A * a;
                    return Utility.ClampToByte((sum + aOut * 255 / 2) / (aOut * 255));
                }
                return ColorBgra.FromBgra(Ch(0), Ch(1), Ch(2), (byte)aOut);
            }
        }

        public class NormalBlendOp : ChannelBlendOp
        {
            protected override int Blend(int lhs, int rhs) => rhs;
        }

        public class MultiplyBlendOp : ChannelBlendOp
        {
            protected override int Blend(int lhs, int rhs) => (lhs * rhs + 127) / 255;
        }

        public class ColorDodgeBlendOp : ChannelBlendOp
        {
            protected override int Blend(int lhs, int rhs) => rhs == 255 ? 255 : Math.Min(255, lhs * 255 / (255 - rhs));
        }

        public class OverlayBlendOp : ChannelBlendOp
        {
            protected override int Blend(int lhs, int rhs) =>
                lhs < 128 ? 2 * lhs * rhs / 255 : 255 - 2 * (255 - lhs) * (255 - rhs) / 255;
        }

        public class DifferenceBlendOp : ChannelBlendOp
        {
            protected override int Blend(int lhs, int rhs) => Math.Abs(lhs - rhs);
        }
    }
}
