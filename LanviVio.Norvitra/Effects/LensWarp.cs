/*
 * Lens distortion warp. InitializeFilter reads amount and quality from a TwoAmountsConfigToken,
 * places a circular lens at the centre of the selection bounds and sizes it to the shorter side.
 * InverseTransform then maps each destination point inside that circle back to a source point
 * displaced by refraction, and returns points outside it unchanged.
 */
using System;
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;

namespace LanviVio.Norvitra.Effects
{
	/// <summary>
	/// Lens distortion warp filter.
	/// </summary>
	[EffectCategory(EffectCategory.Effect)]
	class LensWarp
		: WarpEffectBase
	{
		private double a;
		private double b;
		private double a2;
		private double b2;
		private double centreX = 0.5;
		private double centreY = 0.5;
		private double icentreX;
		private double icentreY;
		private double refractionIndex = 1.5;
		private double rRefraction;

		private readonly double HALF_PI = Math.PI / 2.0;

		public LensWarp()
			: base("Lens", null, SubmenuNames.Distort, EffectDirectives.None, true)
		{
		}

		#region Properties

		/// <summary>
		/// Sets both semi-axes to the same value, so the lens is a circle, and caches their squares
		/// for InverseTransform.
		/// </summary>
		private double Radius
		{
			get
			{
				return a;
			}

			set
			{
				a = value;
				b = value;
				a2 = a * a;
				b2 = b * b;
			}
		}

		#endregion
		public override EffectConfigDialog CreateConfigDialog()
		{
			TwoAmountsConfigDialog dialog = new TwoAmountsConfigDialog();
			dialog.Text = "Lens";
			dialog.Amount1Label = "Amount";
			dialog.Amount1Minimum = 0;
			dialog.Amount1Maximum = 200;
			dialog.Amount1Default = 25;
			dialog.Amount2Label = "Quality";
			dialog.Amount2Minimum = 0;
			dialog.Amount2Maximum = 7;
			dialog.Amount2Default = 1;
			return dialog;
		}

		protected override void InitializeFilter(
			EffectConfigToken parameters,
			RenderArgs dstArgs,
			RenderArgs srcArgs,
			Rectangle[] rois,
			int startIndex,
			int length
			)
		{
			TwoAmountsConfigToken token = (TwoAmountsConfigToken) parameters;
			// Amount runs from 0 to 200 and maps to a refraction index of 1 to 5; the default 25
			// gives 25/50 + 1 = 1.5.
			this.refractionIndex = token.Amount1 / 50d;
			this.refractionIndex++;
			this.rRefraction = 1.0 / this.refractionIndex;

			Rectangle r = EnvironmentParameters.GetSelection(srcArgs.Surface.Bounds).GetBoundsInt();
			this.icentreX = (r.Width * centreX) + r.Left;
			this.icentreY = (r.Height * centreY) + r.Top;

			// Integer division halves the shorter side, so a selection one pixel wide gives 0; the
			// radius is then forced to 1, which keeps a2 from being zero in InverseTransform.
			this.Radius = Math.Min(r.Width, r.Height) / 2;
			if (this.Radius == 0)
			{
				this.Radius = 1;
			}

			// The quality amount, 0 to 7, goes to the base class aaLevel.
			this.aaLevel = token.Amount2;
		}

		protected override double[] InverseTransform(double x, double y)
		{
			double u, v;
			u = x - icentreX;
			v = y - icentreY;
			double us, vs;
			us = u * u;
			vs = v * v;
			double p, q;
			double[] result;
			// Same as us/a2 + vs/b2 < 1: only points strictly inside the lens are displaced.
			if (vs < (b2 - ((b2 * us) / a2))) 
			{
				p = Math.Sqrt((1.0 - (us / a2) - (vs / b2)) * (a * b));
				q = p * p;
				result = new double[2];
				double at1 = Math.Acos(u / Math.Sqrt(us + (q)));
				double at2 = this.HALF_PI - at1;
				// Snell's law: the angle is reduced by asin(sin(angle) / refractionIndex).
				double at3 = at2 - Math.Asin(Math.Sin(at2) * this.rRefraction);
				result[0] = x - (Math.Tan(at3) * p);
				at1 = Math.Acos(v / Math.Sqrt(vs + (q)));
				at2 = this.HALF_PI - at1;
				at3 = at2 - Math.Asin(Math.Sin(at2) * this.rRefraction);
				result[1] = y - (Math.Tan(at3) * p);
				return result;
			}
			result = new double[2];
			result[0] = x;
			result[1] = y;
			return result;
		}
	}
}
