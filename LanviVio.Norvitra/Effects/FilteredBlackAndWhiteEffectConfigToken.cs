using PaintDotNet;
using LanviVio.Norvitra.PixelOps;

namespace LanviVio.Norvitra.Effects
{
    class FilteredBlackAndWhiteEffectConfigToken : HueSatConfigTokenBase
    {
        public FilteredBlackAndWhiteEffectConfigToken()
            : base()
        {
        }

        protected FilteredBlackAndWhiteEffectConfigToken(FilteredBlackAndWhiteEffectConfigToken copyMe)
            : base(copyMe)
        {
        }

        public override object Clone()
        {
            return new FilteredBlackAndWhiteEffectConfigToken(this);
        }

        /// <summary>
        /// Black and white through a colour filter of the chosen hue and density.
        /// </summary>
        protected override UnaryPixelOp MakeUop()
        {
            return new FilteredBlackAndWhite(HueDouble, SaturationDouble);
        }
    }
}
