/*
 * Surface blur settings: a radius, an intensity threshold, and a 256-entry factor table derived
 * from the threshold. The table is built lazily under a lock and dropped whenever Threshold is set
 * to a different value.
 */
using System;
using System.ComponentModel;

using PaintDotNet;
using PaintDotNet.Effects;

namespace LanviVio.Norvitra.Effects
{
	internal class SurfaceBlurEffectConfigToken
		: EffectConfigToken
	{
		private int radius;
		private int threshold;
		private int[] intensityThresholdFactors;
		private object lockObject = new object();

		public SurfaceBlurEffectConfigToken()
			: this(6, 15)
		{ }

		public SurfaceBlurEffectConfigToken(
			int radius,
			int threshold)
		{
			this.radius = radius;
			this.threshold = threshold;
		}

		/// <summary>
		/// Copies only radius and threshold, so the clone builds its own factor table on first use.
		/// </summary>
		protected SurfaceBlurEffectConfigToken(SurfaceBlurEffectConfigToken copyMe)
			: this(copyMe.radius, copyMe.threshold)
		{
		}

		public override object Clone()
		{
			return new SurfaceBlurEffectConfigToken(this);
		}

		#region Properties

		[DefaultValue(6)]
		public int Radius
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

		[DefaultValue(15)]
		public int Threshold
		{
			get
			{
				return this.threshold;
			}

			set
			{
				if (this.threshold != value)
				{
					this.threshold = value;
					this.intensityThresholdFactors = null;
				}
			}
		}

		public int[] ThresholdFactors
		{
			get
			{
				lock (this.lockObject)
				{
					if (this.intensityThresholdFactors == null)
					{
						this.CalculateThresholdFactors();
					}
				}
				return this.intensityThresholdFactors;
			}
		}

		#endregion

		private void CalculateThresholdFactors()
		{
			this.intensityThresholdFactors = new int[256];
			// Each intensity step lowers the factor by 96/threshold. With the default 15 the step
			// is 6.4, so factor 39 is 255 - 249.6 = 5.4, rounded to 5, and from 40 on the factor
			// is clamped to 0.
			double step = 96.0 / this.threshold;
			for (int i = 0; i < 256; i++)
			{
				int factor = (int)Math.Round(255 - (i * step), MidpointRounding.AwayFromZero);
				if (factor < 0)
				{
					factor = 0;
				}
				this.intensityThresholdFactors[i] = factor;
			}
		}

		/// <summary>
		/// Goes through the setters, so a changed threshold also clears the cached table.
		/// </summary>
		internal void Reset()
		{
			this.Radius = 6;
			this.Threshold = 15;
		}
	}
}
