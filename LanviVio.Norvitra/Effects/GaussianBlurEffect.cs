/*
 * Gaussian blur marked DoNotDisplay, named by StaticName. CreateGaussianBlurRow builds an integer
 * kernel whose weights sum to about 2^20. Render applies it in two passes, first across into a
 * per-rectangle buffer that also covers the extra rows the vertical pass needs, then down into the
 * destination.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PaintDotNet;
using PaintDotNet.Effects;

namespace LanviVio.Norvitra.Effects {
	[EffectCategory(EffectCategory.DoNotDisplay)]
	public sealed class GaussianBlurEffect : Effect {
		public static string StaticName {
			get {
				return "True Gaussian Blur";
			}
		}
		
		public GaussianBlurEffect()
			: base(StaticName, null, SubmenuNames.Blurs, EffectDirectives.None, true) {
		}
		
		public override EffectConfigDialog CreateConfigDialog() {
			return new GaussianBlurEffectConfigDialog();
		}
		
		/// <summary>
		/// Blurs with the kernel row of the token's radius, across then down (the rows a
		/// rectangle needs are blurred across first). Colours are weighted by alpha; taps that
		/// fall off the surface are left out.
		/// </summary>
		public override unsafe void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length) {
			int[] w = CreateGaussianBlurRow(((GaussianBlurEffectConfigToken)parameters).Radius);
			// r is the half-width of the kernel, whose length is always odd at 2r + 1.
			int r = w.Length / 2;
			Surface src = srcArgs.Surface;
			for (int i = startIndex; i < startIndex + length; ++i) {
				Rectangle rect = rois[i];
				// The buffer spans rows within r of the rectangle, clipped to the surface. For
				// rectangle rows 10 to 19 with r = 4, it holds rows 6 to 23.
				int top = Math.Max(0, rect.Top - r), bottom = Math.Min(src.Height, rect.Bottom + r);
				// Per row and column: alpha-weighted blue, green, red, then alpha and weight.
				long[,,] across = new long[bottom - top, rect.Width, 5];
				for (int y = top; y < bottom; ++y) {
					for (int x = rect.Left; x < rect.Right; ++x) {
						for (int k = -r; k <= r; ++k) {
							// Taps off the surface add neither colour nor weight, so edge pixels
							// are averaged over fewer samples.
							if (x + k < 0 || x + k >= src.Width) continue;
							ColorBgra c = src.GetPointUnchecked(x + k, y);
							// Colours are weighted by tap weight times alpha, so transparent
							// pixels add no colour. Long is used because about 2^20 × 255 × 255
							// exceeds the int range.
							long wa = (long)w[k + r] * c.A;
							across[y - top, x - rect.Left, 0] += wa * c.B;
							across[y - top, x - rect.Left, 1] += wa * c.G;
							across[y - top, x - rect.Left, 2] += wa * c.R;
							across[y - top, x - rect.Left, 3] += wa;
							across[y - top, x - rect.Left, 4] += w[k + r];
						}
					}
				}
				for (int y = rect.Top; y < rect.Bottom; ++y) {
					ColorBgra* dst = dstArgs.Surface.GetPointAddressUnchecked(rect.Left, y);
					for (int x = rect.Left; x < rect.Right; ++x) {
						// Rows outside the clipped buffer are skipped like off-surface taps.
						// Colour is divided by the summed alpha weight and alpha by the summed tap
						// weight, with +0.5 rounding. A pixel whose taps all have alpha 0 becomes
						// transparent black.
						double b = 0, g = 0, red = 0, a = 0, sum = 0;
						for (int k = -r; k <= r; ++k) {
							if (y + k < top || y + k >= bottom) continue;
							b += (double)w[k + r] * across[y + k - top, x - rect.Left, 0];
							g += (double)w[k + r] * across[y + k - top, x - rect.Left, 1];
							red += (double)w[k + r] * across[y + k - top, x - rect.Left, 2];
							a += (double)w[k + r] * across[y + k - top, x - rect.Left, 3];
							sum += (double)w[k + r] * across[y + k - top, x - rect.Left, 4];
						}
						*dst++ = a <= 0 ? ColorBgra.FromBgra(0, 0, 0, 0) : ColorBgra.FromBgra(
							Utility.ClampToByte(b / a + 0.5), Utility.ClampToByte(g / a + 0.5), Utility.ClampToByte(red / a + 0.5), Utility.ClampToByte(a / sum + 0.5));
					}
				}
			}
		}

		public static int[] CreateGaussianBlurRow(double amount) {
			// The kernel reaches 3.5 × amount, rounded, so amount 2 gives radius 7 and 15 taps.
			int radiusInt = (int) (amount * 3.5 + 0.5);
			
			int outputLength = radiusInt + radiusInt + 1;
			int[] output = new int[outputLength];
			
			double[] values = new double[outputLength];
			// Each weight is exp(−d² / (2.2 × amount²)), where d is the distance from the centre
			// tap.
			double dividend = -1.0 / (amount * amount * 2.2);
			
			for(int i = 0; i <= radiusInt; ++i) {
				double distance = radiusInt - i;
				distance *= distance;
				
				double weight = Math.Exp(distance * dividend);
				values[i] = weight;
				values[output.Length - i - 1] = weight;
			}
			
			double sum = 0.0;
			for(int i = 0; i < outputLength; i++) {
				sum += values[i];
			}
			
			// The scale makes the weights sum to about 1048576 (2^20); each weight is then
			// rounded, so the integer sum can differ slightly.
			int scale = (int) (1048576.0 / sum);
			
			for(int i = 0; i <= radiusInt; i++) {
				output[i] = (int) (values[i] * scale + 0.5);
				// The kernel is symmetric, so each left weight is mirrored to the right.
				output[output.Length - i - 1] = output[i];
			}
			
			return output;
		}
	}
}
