/*
 * Warp effect with no settings that turns a disc inside out: InverseTransform maps each
 * destination offset to a source offset in the same direction but measured from the rim rather
 * than the centre.
 */
using System;
using PaintDotNet;
using PaintDotNet.Effects;
using LanviVio.Norvitra.Properties;

namespace LanviVio.Norvitra.Effects
{
    [PaintDotNet.PluginSupportInfo(typeof(LanviVio.Norvitra.PluginSupportInfo), DisplayName = "InsideOut")]
    public sealed class InsideOutWarpEffect
        : WarpEffectBase2
    {
        public InsideOutWarpEffect()
            : base("InsideOut",
                   Resources.EdBlank,
                   SubmenuNames.Distort,
                   EffectFlags.None)
        {
            this.offset = new Pair<double, double>(0, 0);
            this.edgeBehaviour = WarpEdgeBehaviour.Transparent;
        }

        protected override PaintDotNet.PropertySystem.PropertyCollection OnCreatePropertyCollection()
        {
            return null;
        }

        protected override TransformResults InverseTransform(double x, double y)
        {
            double dstX = x;
            double dstY = y;
            double d1 = dstX * dstX;
            double d2 = dstY * dstY;
            double dh = d1 + d2;

            TransformResults results = new TransformResults(double.MaxValue, double.MaxValue);

            // baseRadius2 is compared with the squared distance, so no square root is needed to
            // test for inside. Inside, distance r maps to baseRadius - r: with baseRadius 100, (6,
            // 8) at r 10 reads from (54, 72). Points outside keep double.MaxValue.
            if (baseRadius2 >= dh)
            {
                double dl = baseRadius - Math.Sqrt(dh);
                double circleTheta = Math.Atan2(dstY, dstX);
                results.X = Math.Cos(circleTheta) * dl;
                results.Y = Math.Sin(circleTheta) * dl;
            }
            return results;
        }
    }
}
