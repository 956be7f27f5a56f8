/*
 * White balance settings built on the hue/saturation token. MakeUop turns the chosen hue and
 * saturation, at full value, into a colour and builds a WhiteBalance pixel operation from that
 * colour.
 */
using System.Drawing;
using PaintDotNet.Effects;
using LanviVio.Norvitra;
using LanviVio.Norvitra.PixelOps;

namespace LanviVio.Norvitra
{
	internal class WhiteBalanceEffectConfigToken : HueSatConfigTokenBase
	{
		public WhiteBalanceEffectConfigToken()
			: base()
		{
		}

		/// <summary>
		/// Copies state through the base token, since this class adds no fields.
		/// </summary>
		protected WhiteBalanceEffectConfigToken(WhiteBalanceEffectConfigToken copyMe)
			: base(copyMe)
		{
		}

		public override object Clone()
		{
			return new WhiteBalanceEffectConfigToken(this);
		}

		override protected PaintDotNet.UnaryPixelOp MakeUop()
		{
			HiResHsvColor3 hsvColor = new HiResHsvColor3(this.HueDouble, this.SaturationDouble, 1);
			Color color = hsvColor.ToColor();

			return new WhiteBalance(color);
		}
	}
}
