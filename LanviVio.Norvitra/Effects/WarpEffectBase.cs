/*
 * Base for warps set through a configuration dialog. On each Render call it first lets the
 * subclass read the token through InitializeFilter. Then, for every pixel in the given rectangles,
 * it maps several sub-pixel points back through InverseTransform. It samples the source at each of
 * those points and writes the plain average to the destination.
 */
using System;
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;

namespace LanviVio.Norvitra.Effects
{
    /// <summary>
    /// Base of the dialog-configured warps: InitializeFilter reads the token, InverseTransform maps
    /// each output point (absolute coordinates) to the source point it shows, and Render samples
    /// aaLevel x aaLevel points per pixel with WarpEffectBase2's sampling and edge behaviours.
    /// </summary>
    public abstract class WarpEffectBase : Effect
    {
        /// <summary>
        /// The anti-aliasing level and edge behaviour start at these defaults, and a subclass can
        /// change them in InitializeFilter before sampling starts.
        /// </summary>
        protected int aaLevel = 2;
        protected WarpEdgeBehaviour edgeBehaviour = WarpEdgeBehaviour.Clamp;

        protected WarpEffectBase(string name, Image image, string subMenuName, EffectDirectives effectDirectives, bool isConfigurable)
            : base(name, image, subMenuName, effectDirectives, isConfigurable)
        {
        }

        protected virtual void InitializeFilter(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
        }

        protected abstract double[] InverseTransform(double x, double y);

        public override unsafe void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            // Must run before anything below, because aaLevel and edgeBehaviour are read right
            // after it.
            InitializeFilter(parameters, dstArgs, srcArgs, rois, startIndex, length);
            Surface src = srcArgs.Surface;
            // Read once per call and passed to Sample for the edge behaviours that fill with the
            // primary or secondary colour.
            ColorBgra primaryColor = EnvironmentParameters.PrimaryColor;
            ColorBgra secondaryColor = EnvironmentParameters.SecondaryColor;
            // A level below 1 (Lens allows a quality of 0) samples once per pixel.
            var aaPoints = WarpEffectBase2.GetAAPoints(Math.Max(1, aaLevel));
            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Rectangle rect = rois[i];
                for (int y = rect.Top; y < rect.Bottom; ++y)
                {
                    // The destination row is contiguous from rect.Left, so the pointer moves one
                    // pixel for each x.
                    ColorBgra* dstPtr = dstArgs.Surface.GetPointAddressUnchecked(rect.Left, y);
                    for (int x = rect.Left; x < rect.Right; ++x)
                    {
                        int b = 0, g = 0, r = 0, a = 0;
                        foreach (PointF point in aaPoints)
                        {
                            // The sub-pixel Y offset is subtracted while X is added, and tr[0] and
                            // tr[1] are the source x and y.
                            double[] tr = InverseTransform(x + point.X, y - point.Y);
                            // The output pixel's own coordinates go along as well as the mapped
                            // source point.
                            ColorBgra c = WarpEffectBase2.Sample(src, tr[0], tr[1], x, y, edgeBehaviour, primaryColor, secondaryColor);
                            b += c.B;
                            g += c.G;
                            r += c.R;
                            a += c.A;
                        }
                        // Each channel is a truncated mean, so four samples with B of 10, 11, 11
                        // and 11 sum to 43 and give 43 / 4 = 10.
                        int n = aaPoints.Count;
                        *dstPtr++ = ColorBgra.FromBgra((byte)(b / n), (byte)(g / n), (byte)(r / n), (byte)(a / n));
                    }
                }
            }
        }
    }
}
