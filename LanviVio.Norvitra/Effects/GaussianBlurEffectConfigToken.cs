/*
 * Effect token holding a single blur radius; Clone goes through the protected copy constructor,
 * which also hands the base token state to the base class.
 */
using PaintDotNet;
using PaintDotNet.Effects;

namespace LanviVio.Norvitra.Effects
{
	internal class GaussianBlurEffectConfigToken
		: EffectConfigToken
	{
		private double radius;

		public double Radius
		{
			get
			{
				return this.radius;
			}

			set
			{
				this.radius = value;
			}
		}

		public override object Clone()
		{
			return new GaussianBlurEffectConfigToken(this);
		}

		public GaussianBlurEffectConfigToken(double radius)
		{
			this.radius = radius;
		}

		/// <summary>
		/// Copies the radius and passes copyMe on to the base copy constructor.
		/// </summary>
		protected GaussianBlurEffectConfigToken(GaussianBlurEffectConfigToken copyMe)
			: base(copyMe)
		{
			this.radius = copyMe.radius;
		}
	}
}
