using System;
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
		
		public static int[] CreateGaussianBlurRow(double amount) {
			// The kernel spans 3.5 times amount on each side: amount 2 gives radius 7 and 15 taps.
			int radiusInt = (int) (amount * 3.5 + 0.5);
			
			int outputLength = radiusInt + radiusInt + 1;
			int[] output = new int[outputLength];
			
			double[] values = new double[outputLength];
			double dividend = -1.0 / (amount * amount * 2.2);
			
			// Fills both halves symmetrically. The center tap is at i == radiusInt with weight 1.
			for(int i = 0; i <= radiusInt; ++i) {
				double num52 = radiusInt - i;
				num52 *= num52;
				
				double num53 = Math.Exp(num52 * dividend);
				values[i] = num53;
				values[output.Length - i - 1] = num53;
			}
			
			double num55 = 0.0;
			for(int i = 0; i < outputLength; i++) {
				num55 += values[i];
			}
			
			// Fixed-point weights are scaled so the taps sum to about 2^20. Truncation and
			// rounding make the total inexact.
			int num56 = (int) (1048576.0 / num55);
			
			for(int i = 0; i <= radiusInt; i++) {
				output[i] = (int) (values[i] * num56 + 0.5);
				output[output.Length - i - 1] = output[i];
			}
			
			return output;
		}
	}
}
