/*
 * Tint settings: the hue and saturation held by HueSatConfigTokenBase, which turns them into a
 * TintEffectPixelOp when the effect first asks for its op.
 */
using PaintDotNet;
using LanviVio.Norvitra.PixelOps;

namespace LanviVio.Norvitra.Effects
{
    class TintEffectConfigToken : HueSatConfigTokenBase
    {
        public TintEffectConfigToken()
            : base()
        {
        }

        protected TintEffectConfigToken(TintEffectConfigToken copyMe)
            : base(copyMe)
        {
        }

        /// <summary>
        /// The base copy constructor copies hue and saturation but not the cached op, so a clone
        /// builds its own op.
        /// </summary>
        public override object Clone()
        {
            return new TintEffectConfigToken(this);
        }

        /// <summary>
        /// The tint of the chosen hue (degrees) at the chosen strength (0..1).
        /// </summary>
        protected override UnaryPixelOp MakeUop()
        {
            return new TintEffectPixelOp(Hue, SaturationDouble);
        }
    }
}
