/*
 * Per-pixel operation that sends each color channel through LuminosityCalcs.GetLinearIntensity and
 * back through Linear2SrgbLevelClamped, rescaled to 0..255 and rounded half away from zero, with
 * alpha copied unchanged.
 */
using System;
using PaintDotNet;

namespace LanviVio.Norvitra
{
	public class CBGreenNone : UnaryPixelOp
	{
		// Class constructor
		public CBGreenNone ()
		{
		}

		public override ColorBgra Apply (ColorBgra color)
		{
			// Channels are never mixed: each output channel depends only on the same input
			// channel.
			double r_pre = LuminosityCalcs.GetLinearIntensity (color.R);
			double g_pre = LuminosityCalcs.GetLinearIntensity (color.G);
			double b_pre = LuminosityCalcs.GetLinearIntensity (color.B);
			
			// Return the color
			return ColorBgra.FromBgra (
				       (byte)System.Math.Round (LuminosityCalcs.Linear2SrgbLevelClamped (b_pre) * 255.0, MidpointRounding.AwayFromZero),
				       (byte)System.Math.Round (LuminosityCalcs.Linear2SrgbLevelClamped (g_pre) * 255.0, MidpointRounding.AwayFromZero),
				       (byte)System.Math.Round (LuminosityCalcs.Linear2SrgbLevelClamped (r_pre) * 255.0, MidpointRounding.AwayFromZero),
				       color.A);
		}
	}
}
