/*
 * Extends CrossProcessing. Each pixel passes through the inherited per-channel curves, then is
 * blended by blendAmount toward a tint colour looked up by its new intensity. The result goes to
 * AdjustLuminosity with the intensity the pixel had before the curves. Alpha is always copied from
 * the input. The three Apply overloads run these same steps on a source-to-destination span, a
 * single colour and a span in place.
 */
using PaintDotNet;

namespace LanviVio.Norvitra.PixelOps
{
	internal class CrossProcessingPreserveLuminosity : CrossProcessing {

		public CrossProcessingPreserveLuminosity() : base() { // Default constructor only
		}

		public CrossProcessingPreserveLuminosity(int highlightShift, int shadowShift, int tintColor, int tintAmount) : base(highlightShift, shadowShift, tintColor, tintAmount) {
		}

		public override unsafe void Apply(ColorBgra* dst, ColorBgra* src, int length) {
			// The pre-decrement runs the body exactly length times; a zero or negative length does
			// nothing.
			while (--length >= 0) {
				// Captured before the curves overwrite the channels, because AdjustLuminosity
				// needs the pre-curve value.
				byte originalIntensity = (*src).GetIntensityByte();

				(*dst).B = CurveB[(*src).B];
				(*dst).G = CurveG[(*src).G];
				(*dst).R = CurveR[(*src).R];

				// The tint entry is chosen by intensity after the curves, not before.
				byte internalIntensity = (*dst).GetIntensityByte();
				(*dst) = ColorBgra.Lerp(*dst, tintTable[internalIntensity], blendAmount);
				(*dst) = AdjustLuminosity(*dst, originalIntensity);
				(*dst).A = (*src).A;

				dst++;
				src++;
			}
		}

		public override ColorBgra Apply(ColorBgra color) {
			byte originalIntensity = color.GetIntensityByte();

			// ColorBgra is a struct, so this is a copy and the input colour stays unchanged for
			// reading below.
			ColorBgra retColor = color;

			retColor.B = CurveB[color.B];
			retColor.G = CurveG[color.G];
			retColor.R = CurveR[color.R];

			byte internalIntensity = retColor.GetIntensityByte();
			retColor = ColorBgra.Lerp(retColor, tintTable[internalIntensity], blendAmount);
			retColor = AdjustLuminosity(retColor, originalIntensity);
			retColor.A = color.A;

			return retColor;
		}

		public override unsafe void Apply(ColorBgra* ptr, int length) {
			while (--length >= 0) {
				byte originalIntensity = (*ptr).GetIntensityByte();
				// Saved because the channels are rewritten in place and Lerp and AdjustLuminosity
				// replace the whole colour.
				byte originalAlpha = (*ptr).A;

				(*ptr).B = CurveB[(*ptr).B];
				(*ptr).G = CurveG[(*ptr).G];
				(*ptr).R = CurveR[(*ptr).R];

				byte newIntensity = (*ptr).GetIntensityByte();
				(*ptr) = ColorBgra.Lerp(*ptr, tintTable[newIntensity], blendAmount);
				(*ptr) = AdjustLuminosity(*ptr, originalIntensity);
				(*ptr).A = originalAlpha;

				ptr++;
			}
		}
	}
}
