using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;

namespace LanviVio.Norvitra.Effects
{
    /// <summary>
    /// WarpEffectBase2 with InverseTransform in absolute surface coordinates: the warp centre is
    /// the surface origin.
    /// </summary>
    public abstract class WarpEffectBase3 : WarpEffectBase2
    {
        public WarpEffectBase3(string name, Image image, string subMenuName, EffectFlags flags)
            : base(name, image, subMenuName, flags)
        {
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
            xCenterOffset = 0;
            yCenterOffset = 0;
        }
    }
}
