// Stand-in for the host's plug-in API: the host's own effects that parts render through. Each does
// its named operation in its simplest correct form; colours are averaged weighted by alpha.
using System;
using System.Collections.Generic;
using System.Drawing;
using PaintDotNet.PropertySystem;

namespace PaintDotNet.Effects
{
    /// <summary>A built-in effect that maps each destination pixel of a rectangle on its own.</summary>
    public abstract class BuiltInEffect : PropertyBasedEffect
    {
        protected BuiltInEffect(string name, string subMenu) : base(name, null, subMenu, EffectFlags.Configurable)
        {
        }

        protected abstract ColorBgra RenderPixel(Surface src, int x, int y);

        protected override void OnRender(Rectangle[] rois, int startIndex, int length)
        {
            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Rectangle r = Rectangle.Intersect(rois[i], DstArgs.Bounds);
                for (int y = r.Top; y < r.Bottom; ++y)
                    for (int x = r.Left; x < r.Right; ++x)
                        DstArgs.Surface[x, y] = RenderPixel(SrcArgs.Surface, x, y);
            }
        }

        /// <summary>Alpha-weighted average of samples taken at count points from (x0, y0) to (x1, y1).</summary>
        protected static ColorBgra AverageAlong(Surface src, double x0, double y0, double x1, double y1, int count)
        {
            var samples = new ColorBgra[count];
            for (int i = 0; i < count; ++i)
            {
                double t = count == 1 ? 0 : (double)i / (count - 1);
                samples[i] = src.GetBilinearSampleClamped((float)(x0 + (x1 - x0) * t), (float)(y0 + (y1 - y0) * t));
            }
            var weights = new double[count];
            for (int i = 0; i < count; ++i) weights[i] = 1;
            return ColorBgra.BlendColorsWFP(samples, weights);
        }
    }

    public sealed class GaussianBlurEffect : PropertyBasedEffect
    {
        public enum PropertyNames { Radius }

        private int radius;
        private double[] weights;

        public GaussianBlurEffect() : base("Gaussian Blur", null, SubmenuNames.Blurs, EffectFlags.Configurable)
        {
        }

        protected override PropertyCollection OnCreatePropertyCollection() =>
            new PropertyCollection(new Property[] { new Int32Property(PropertyNames.Radius, 2, 0, 200) });

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            radius = newToken.GetProperty<Int32Property>(PropertyNames.Radius).Value;
            // The kernel reaches out to three standard deviations at the radius.
            double sigma = Math.Max(radius / 3.0, 0.5);
            weights = new double[2 * radius + 1];
            for (int k = -radius; k <= radius; ++k) weights[k + radius] = Math.Exp(-k * k / (2 * sigma * sigma));
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        /// <summary>Two passes per rectangle: across the rows it needs, then down each column.</summary>
        protected override void OnRender(Rectangle[] rois, int startIndex, int length)
        {
            Surface src = SrcArgs.Surface, dst = DstArgs.Surface;
            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Rectangle r = Rectangle.Intersect(rois[i], dst.Bounds);
                if (r.IsEmpty) continue;
                int top = Math.Max(0, r.Top - radius), bottom = Math.Min(src.Height, r.Bottom + radius);
                // Per row and column of r: premultiplied b, g, r, alpha and the weight that fell inside.
                var rows = new double[bottom - top, r.Width, 5];
                for (int y = top; y < bottom; ++y)
                    for (int x = r.Left; x < r.Right; ++x)
                        for (int k = -radius; k <= radius; ++k)
                        {
                            int sx = x + k;
                            if (sx < 0 || sx >= src.Width) continue;
                            ColorBgra c = src[sx, y];
                            double w = weights[k + radius];
                            rows[y - top, x - r.Left, 0] += w * c.B * c.A;
                            rows[y - top, x - r.Left, 1] += w * c.G * c.A;
                            rows[y - top, x - r.Left, 2] += w * c.R * c.A;
                            rows[y - top, x - r.Left, 3] += w * c.A;
                            rows[y - top, x - r.Left, 4] += w;
                        }
                for (int y = r.Top; y < r.Bottom; ++y)
                    for (int x = r.Left; x < r.Right; ++x)
                    {
                        var sum = new double[5];
                        for (int k = -radius; k <= radius; ++k)
                        {
                            int sy = y + k;
                            if (sy < top || sy >= bottom) continue;
                            for (int c = 0; c < 5; ++c) sum[c] += weights[k + radius] * rows[sy - top, x - r.Left, c];
                        }
                        dst[x, y] = sum[3] <= 0
                            ? ColorBgra.FromBgra(0, 0, 0, 0)
                            : ColorBgra.FromBgra(Utility.ClampToByte(sum[0] / sum[3] + 0.5), Utility.ClampToByte(sum[1] / sum[3] + 0.5),
                                Utility.ClampToByte(sum[2] / sum[3] + 0.5), Utility.ClampToByte(sum[3] / sum[4] + 0.5));
                    }
            }
        }
    }

    /// <summary>Averages each pixel along a line at Angle (degrees, counter-clockwise), Distance long,
    /// either centred on the pixel or trailing behind it.</summary>
    public sealed class MotionBlurEffect : BuiltInEffect
    {
        public enum PropertyNames { Angle, Centered, Distance }

        private double dx, dy;
        private bool centered;
        private int distance;

        public MotionBlurEffect() : base("Motion Blur", SubmenuNames.Blurs)
        {
        }

        protected override PropertyCollection OnCreatePropertyCollection() => new PropertyCollection(new Property[]
        {
            new DoubleProperty(PropertyNames.Angle, 25, -180, 180),
            new BooleanProperty(PropertyNames.Centered, true),
            new Int32Property(PropertyNames.Distance, 10, 1, 200),
        });

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            double angle = newToken.GetProperty<DoubleProperty>(PropertyNames.Angle).Value * Math.PI / 180;
            dx = Math.Cos(angle);
            dy = -Math.Sin(angle);
            centered = newToken.GetProperty<BooleanProperty>(PropertyNames.Centered).Value;
            distance = newToken.GetProperty<Int32Property>(PropertyNames.Distance).Value;
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        protected override ColorBgra RenderPixel(Surface src, int x, int y)
        {
            double from = centered ? -distance / 2.0 : -distance, to = centered ? distance / 2.0 : 0;
            return AverageAlong(src, x + dx * from, y + dy * from, x + dx * to, y + dy * to, distance + 1);
        }
    }

    /// <summary>Averages each pixel along the line toward the centre (the image's centre moved by
    /// Offset, in half-sizes), over Amount percent of the way.</summary>
    public sealed class ZoomBlurEffect : BuiltInEffect
    {
        public enum PropertyNames { Amount, Offset }

        private double amount, cx, cy;

        public ZoomBlurEffect() : base("Zoom Blur", SubmenuNames.Blurs)
        {
        }

        protected override PropertyCollection OnCreatePropertyCollection() => new PropertyCollection(new Property[]
        {
            new Int32Property(PropertyNames.Amount, 10, 0, 100),
            new DoubleVectorProperty(PropertyNames.Offset, Pair.Create(0.0, 0.0), Pair.Create(-2.0, -2.0), Pair.Create(2.0, 2.0)),
        });

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            amount = newToken.GetProperty<Int32Property>(PropertyNames.Amount).Value / 100.0;
            Pair<double, double> offset = newToken.GetProperty<DoubleVectorProperty>(PropertyNames.Offset).Value;
            cx = srcArgs.Surface.Width / 2.0 * (1 + offset.First);
            cy = srcArgs.Surface.Height / 2.0 * (1 + offset.Second);
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        protected override ColorBgra RenderPixel(Surface src, int x, int y)
        {
            double ex = x + (cx - x) * amount, ey = y + (cy - y) * amount;
            int count = 1 + Math.Min(64, (int)Math.Sqrt((ex - x) * (ex - x) + (ey - y) * (ey - y)));
            return AverageAlong(src, x, y, ex, ey, count);
        }
    }

    /// <summary>Adds random noise: gray noise of Intensity, made colourful by Saturation (percent).</summary>
    public sealed class AddNoiseEffect : BuiltInEffect
    {
        /// <summary>
        /// The host's own Add Noise also has a Coverage setting, the share of pixels that get
        /// noise; this stub has no Coverage, so every pixel gets noise, and setting Coverage by
        /// name finds no property here.
        /// </summary>
        public enum PropertyNames { Intensity, Saturation }

        private static int renders;
        private int seed;
        private double amplitude, saturation;

        public AddNoiseEffect() : base("Add Noise", "Noise")
        {
        }

        protected override PropertyCollection OnCreatePropertyCollection() => new PropertyCollection(new Property[]
        {
            new Int32Property(PropertyNames.Intensity, 64, 0, 100),
            new Int32Property(PropertyNames.Saturation, 100, 0, 400),
        });

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            amplitude = newToken.GetProperty<Int32Property>(PropertyNames.Intensity).Value * 1.28;
            saturation = newToken.GetProperty<Int32Property>(PropertyNames.Saturation).Value / 100.0;
            // Each new token draws new noise; within one render the noise is fixed per pixel.
            seed = System.Threading.Interlocked.Increment(ref renders);
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        /// <summary>A repeatable value in -1..1 for a pixel and channel.</summary>
        private double Noise(int x, int y, int channel)
        {
            unchecked
            {
                uint h = (uint)(x * 73856093 ^ y * 19349663 ^ channel * 83492791 ^ seed * 2654435761u);
                h ^= h >> 13; h *= 0x5bd1e995; h ^= h >> 15;
                return (h & 0xffff) / 32767.5 - 1;
            }
        }

        protected override ColorBgra RenderPixel(Surface src, int x, int y)
        {
            ColorBgra c = src[x, y];
            double gray = Noise(x, y, 3);
            byte Ch(int i) => Utility.ClampToByte(c[i] + amplitude * (gray + saturation * (Noise(x, y, i) - gray)) + 0.5);
            return ColorBgra.FromBgra(Ch(0), Ch(1), Ch(2), c.A);
        }
    }

    /// <summary>Adds Brightness (levels), then scales each channel about the middle by
    /// (100 + Contrast) percent: 0 is flat gray, 200 twice the contrast.</summary>
    public sealed class BrightnessAndContrastAdjustment : BuiltInEffect
    {
        public enum PropertyNames { Brightness, Contrast }

        private double brightness, factor;

        public BrightnessAndContrastAdjustment() : base("Brightness / Contrast", null)
        {
        }

        protected override PropertyCollection OnCreatePropertyCollection() => new PropertyCollection(new Property[]
        {
            new Int32Property(PropertyNames.Brightness, 0, -100, 100),
            new Int32Property(PropertyNames.Contrast, 0, -100, 100),
        });

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            brightness = newToken.GetProperty<Int32Property>(PropertyNames.Brightness).Value;
            factor = (100 + newToken.GetProperty<Int32Property>(PropertyNames.Contrast).Value) / 100.0;
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        protected override ColorBgra RenderPixel(Surface src, int x, int y)
        {
            ColorBgra c = src[x, y];
            byte Ch(int i) => Utility.ClampToByte((c[i] + brightness - 127.5) * factor + 127.5 + 0.5);
            return ColorBgra.FromBgra(Ch(0), Ch(1), Ch(2), c.A);
        }
    }

    /// <summary>Moves each channel toward the median of its neighbourhood within Radius, by Strength (0..1).</summary>
    public sealed class ReduceNoiseEffect : BuiltInEffect
    {
        public enum PropertyNames { Radius, Strength }

        private int radius;
        private double strength;

        public ReduceNoiseEffect() : base("Reduce Noise", "Noise")
        {
        }

        protected override PropertyCollection OnCreatePropertyCollection() => new PropertyCollection(new Property[]
        {
            new Int32Property(PropertyNames.Radius, 6, 0, 200),
            new DoubleProperty(PropertyNames.Strength, 0.4, 0, 1),
        });

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            radius = newToken.GetProperty<Int32Property>(PropertyNames.Radius).Value;
            strength = newToken.GetProperty<DoubleProperty>(PropertyNames.Strength).Value;
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        protected override ColorBgra RenderPixel(Surface src, int x, int y)
        {
            Rectangle box = Rectangle.Intersect(new Rectangle(x - radius, y - radius, 2 * radius + 1, 2 * radius + 1), src.Bounds);
            var counts = new int[3, 256];
            for (int v = box.Top; v < box.Bottom; ++v)
                for (int u = box.Left; u < box.Right; ++u)
                {
                    ColorBgra n = src[u, v];
                    counts[0, n.B]++; counts[1, n.G]++; counts[2, n.R]++;
                }
            int half = box.Width * box.Height / 2;
            ColorBgra c = src[x, y];
            byte Ch(int i)
            {
                int seen = 0, median = 0;
                while ((seen += counts[i, median]) <= half) ++median;
                return Utility.ClampToByte(c[i] + (median - c[i]) * strength + 0.5);
            }
            return ColorBgra.FromBgra(Ch(0), Ch(1), Ch(2), c.A);
        }
    }
}
