/*
 * Warp effect that shifts each sampled point by a fixed-length offset whose direction comes from
 * Perlin noise. InitializeFilter turns the token into fields: reciprocal scales, displacement
 * size, turbulence angle, a rotation matrix, quality, edge behaviour, and noise roughness and
 * detail. InverseTransform reads those fields for every point, so they must be set before it runs.
 * It rotates and scales the point into noise space, samples the noise, and returns the displaced
 * source coordinates.
 */
using System;
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;
using System.Windows.Forms;
using LanviVio.Norvitra;

namespace LanviVio.Norvitra.Effects
{
    [EffectCategory(EffectCategory.Effect)]
    internal class DentsWarpEffect : WarpEffectBase
    {
        #region Private variables

        private double xScaleR;
        private double yScaleR;
        private double amtScale;

        private double theta;
        private double angle;

        private double roughness;
        private double detail;

        // Rotation matrix
        private double rot_11, rot_12, rot_21, rot_22;

        #endregion // Private variables

        #region Constructors

        public DentsWarpEffect()
            : base("Dents", null, SubmenuNames.Distort, EffectDirectives.None, true)
        { }

        #endregion // Constructors

        #region Methods

        public override EffectConfigDialog CreateConfigDialog()
        {
            return new DentsWarpEffectConfigDialog();
        }

        protected override void InitializeFilter(EffectConfigToken parameters,
            RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            Rectangle bounds = srcArgs.Bounds;
            
            // The pattern scales with the shorter image side: a 1600×1200 image gives 1200 / 800 =
            // 1.5.
            double minDim = Math.Min(bounds.Width, bounds.Height) / 800.0;

            DentsWarpEffectConfigToken warpParameters = parameters as DentsWarpEffectConfigToken;

            // Stretch widens only the x scale. For example, minDim 1.5, Scale 2 and Stretch 3 give
            // xScale 9 and yScale 3.
            double xScale = minDim * warpParameters.Scale * warpParameters.Stretch;
            double yScale = minDim * warpParameters.Scale;

            this.xScaleR = 1.0 / xScale; // Reciprocal scale. We use mult where possible for speed.
            this.yScaleR = 1.0 / yScale; // Reciprocal scale. We use mult where possible for speed.

            // The displacement in pixels is amount × yScale, so Amount 50 with yScale 3 gives
            // amtScale 1.5.
            double amount = warpParameters.Amount / 100.0;

            this.amtScale = amount * yScale;

            double turbulence = warpParameters.Turbulence / 10.0;

            // Noise times theta becomes the offset direction, so Turbulence 10 maps a noise value
            // of 1 to a full turn of 2π.
            this.theta = 2 * Math.PI * turbulence;

            this.aaLevel = warpParameters.Quality;

            // Rotation angle:
            this.angle = Math.PI * (warpParameters.Angle / 180.0);

            // This is a standard 2D rotation by Angle, applied before scaling so the noise pattern
            // turns with the setting.
            this.rot_11 = Math.Cos(angle);
            this.rot_12 = -Math.Sin(angle);
            this.rot_21 = Math.Sin(angle);
            this.rot_22 = Math.Cos(angle);

            this.edgeBehaviour = (WarpEdgeBehaviour)warpParameters.EdgeBehaviour;

            this.roughness = warpParameters.Roughness / 100.0;
            // Detail 0 gives 1 and Detail 10 gives 2; roughness and detail go straight to
            // PerlinNoise2D.
            this.detail = 1 + warpParameters.Detail / 10.0;
        }

        protected override double[] InverseTransform(double x, double y)
        {
            // Rotate the point and transform to unit space:
            double rotX = (x * rot_11 + y * rot_12) * xScaleR;
            double rotY = (x * rot_21 + y * rot_22) * yScaleR;

            // The offset (sin(-n), cos(n)) always has length 1, since sin²+cos² = 1, so every
            // point moves exactly amtScale and only the direction varies.
            double noise = GetNoise(rotX, rotY) * theta;

            return new double[] { 
                x + amtScale * Math.Sin(-noise),
                y + amtScale * Math.Cos(noise) 
            };
        }

        private double GetNoise(double x, double y)
        {
            return PerlinNoise2D.GetNoise(x, y, roughness, detail);
        }
        #endregion // Methods
    }
}
