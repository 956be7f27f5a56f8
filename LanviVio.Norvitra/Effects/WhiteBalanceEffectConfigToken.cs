/*
 * Reuses the hue and saturation settings of its base token to choose a reference white, and
 * supplies a WhiteBalance pixel operation built from that color.
 */
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;
using LanviVio.Norvitra.PixelOps;

namespace LanviVio.Norvitra.Effects
{
    class WhiteBalanceEffectConfigToken : HueSatConfigTokenBase
    {
        #region Constructors

        public WhiteBalanceEffectConfigToken()
            : base()
        {

        }

        protected WhiteBalanceEffectConfigToken(WhiteBalanceEffectConfigToken copyMe)
            : base(copyMe)
        {

        }

        public override object Clone()
        {
            return new WhiteBalanceEffectConfigToken(this);
        }

        #endregion

        #region Protected Instance Methods

        protected override UnaryPixelOp MakeUop()
        {
            // Value is fixed at 1.0, so only hue and saturation decide the tint of the reference
            // white.
            var baseColor = new HiResHsvColor3(HueDouble, SaturationDouble, 1.0);

            Color white = baseColor.ToColor();
            return new WhiteBalance(white);
        }

        #endregion
    }
}
