using System;
using System.ComponentModel;
using PaintDotNet;
using PaintDotNet.Effects;

namespace LanviVio.Norvitra
{
	/// <summary>
	/// The token behind HueSatConfigDialogBase: a hue and a saturation, bindable as whole degrees
	/// (Hue, 0..359) and levels (Saturation, 0..255), and as HueDouble (0..6, wrapping round) and
	/// SaturationDouble (0..1). Uop is the effect's pixel op, made by MakeUop and made again after
	/// a value changes.
	/// </summary>
	public class HueSatConfigTokenBase : EffectConfigToken
	{
		private double hue;
		private double saturation;
		private UnaryPixelOp uop;

		public HueSatConfigTokenBase()
		{
			Reset();
		}

		protected HueSatConfigTokenBase(HueSatConfigTokenBase copyMe)
			: base(copyMe)
		{
			this.hue = copyMe.hue;
			this.saturation = copyMe.saturation;
		}

		public override object Clone()
		{
			return new HueSatConfigTokenBase(this);
		}

		[DefaultValue(0)]
		public int Hue
		{
			get { return (int)Math.Round(this.hue * 60) % 360; }
			set { HueDouble = value / 60.0; }
		}

		[DefaultValue(0)]
		public int Saturation
		{
			get { return (int)Math.Round(this.saturation * 255); }
			set { SaturationDouble = value / 255.0; }
		}

		public double HueDouble
		{
			get { return this.hue; }
			set
			{
				this.hue = ((value % 6) + 6) % 6;
				this.uop = null;
			}
		}

		public double SaturationDouble
		{
			get { return this.saturation; }
			set
			{
				this.saturation = Math.Max(0, Math.Min(1, value));
				this.uop = null;
			}
		}

		/// <summary>
		/// Made on first use and kept until a value changes.
		/// </summary>
		public UnaryPixelOp Uop
		{
			get
			{
				if (this.uop == null)
				{
					this.uop = this.MakeUop();
				}

				return this.uop;
			}
		}

		protected virtual UnaryPixelOp MakeUop()
		{
			return new UnaryPixelOps.Identity();
		}

		public void Reset()
		{
			Hue = 0;
			Saturation = 0;
		}
	}
}
