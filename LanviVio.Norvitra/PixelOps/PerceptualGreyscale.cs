using PaintDotNet;
using System;

namespace LanviVio.Norvitra.PixelOps
{
	/// <summary>
	/// Perceptual Greyscale PixelOp implementation.
	/// </summary>
	internal class PerceptualGreyscale : UnaryPixelOpEx
	{
		/// <summary>
		/// Goes through linear light and XYZ, then lifts saturated colours by hue so they keep
		/// their apparent brightness. Output alpha is always 255.
		/// </summary>
		public override ColorBgra Apply(ColorBgra color)
		{
			double linearR = LuminosityCalcs.GetLinearIntensity(color.R);
			double linearG = LuminosityCalcs.GetLinearIntensity(color.G);
			double linearB = LuminosityCalcs.GetLinearIntensity(color.B);

			double X = 0.4124564 * linearR + 0.3575761 * linearG + 0.1804375 * linearB;
			double Y = 0.2126729 * linearR + 0.7151522 * linearG + 0.0721750 * linearB;
			double Z = 0.0193339 * linearR + 0.1191920 * linearG + 0.9503041 * linearB;

			// For black the u/v denominator below is zero, so the input colour is returned
			// unchanged, alpha included.
			if (Y == 0) return color;

			double u = 4.0 * X / (X + 15.0 * Y + 3.0 * Z);
			double v = 9.0 * Y / (X + 15.0 * Y + 3.0 * Z);
			// Centres u and v on a reference point, so uv is the distance from it, i.e. the
			// saturation.
			u -= 0.197839809378814;
			v -= 0.468336313209557;

			double uv = 13.0 * Math.Sqrt(u * u + v * v);
			double h = Math.Atan2(v, u);
			double q = -0.01585 - 0.03017 * Math.Cos(h) - 0.04556 * Math.Cos(h * 2) - 0.02667 * Math.Cos(h * 3) - 0.00295 * Math.Cos(h * 4) + 0.14592 * Math.Sin(h) + 0.05084 * Math.Sin(h * 2) - 0.01900 * Math.Sin(h * 3) - 0.00764 * Math.Sin(h * 4);

			// With b fixed at 0, f is always 0.2717 * 6.469 / 6.469 = 0.2717.
			double b = 0;
			double f = 0.2717 * ((6.4690 + 6.3620 * Math.Pow(b, 0.4495)) / (6.4690 + Math.Pow(b,   0.4495)  ));
			double gf = 1 + (-0.1340 * q + 0.0872 * f) * uv;

			// Determine L* for our target colour, by using the luminescence
			// on the Y axis of the CIE-UCS plot.
			// By calculating L* and then generating a new X,Y we remove the 
			// chromaticity values that we'll colour with later.

			// If we just use X,Y directly the colour regions become too distinct.
			// we use the inverse of the XYZ to Lab conversion calc.

			const double ep = 0.00885645167903563081717167575546;         // According to CIE standards
			double yd = (Y > ep) ? ((116.0 * Math.Pow(Y, 1.0 / 3.0)) - 16.0) : ((903.2962962962962963 * Y)); // inverse of Y!(ep) conversion. 
			double ngf = yd * gf;

			// Inverse of the L* formula. At 8.0 both branches meet, since 116 * ep^(1/3) - 16 is
			// about 8.
			double fxyz2 = (ngf > 8.0) ? Math.Pow((ngf + 16.0) / 116.0, 3.0) : (ngf * 27.0 / 24389.0);

			double sc = LuminosityCalcs.Linear2SrgbLevelClamped(fxyz2);
			// Rounds to nearest; FromBgraClamped keeps the value in 0..255.
			int pc = (int)(0.5 + 255.0 * sc);

			return ColorBgra.FromBgraClamped(pc, pc, pc, 255);
		}
	}
}
