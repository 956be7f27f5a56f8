using System;
using PaintDotNet;

namespace LanviVio.Norvitra
{
	/// <summary>
	/// CIE notation for a color space.
	/// wiki: http://en.wikipedia.org/wiki/CIELUV
	/// </summary>
	public struct ColorLuv
	{
		private const double D65X = 0.950467;
		private const double D65Y = 1.000000;
		private const double D65Z = 1.088969;

		// CIE Standards
		private const double epsilon = 216.0 / 24389.0;
		private const double kappa = 24389.0 / 27.0;

		private const double CUBEROOT = 1.0 / 3.0;

		private static readonly double urDash;
		private static readonly double vrDash;

		public double L;
		public double u;
		public double v;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="L">Lightness. 0 - 100</param>
		/// <param name="u"></param>
		/// <param name="v"></param>
		public ColorLuv(double L, double u, double v)
		{
			this.L = L;
			this.u = u;
			this.v = v;
		}

		/// <summary>
		/// Implementation of the Luv converter.
		/// Color is constant in the calculation below and there fore can be reused
		/// </summary>
		static ColorLuv()
		{
			// These are u' and v' of the reference white, 4X/(X+15Y+3Z) and 9Y/(X+15Y+3Z) with the
			// D65 constants; because they never change they are computed once per type.
			urDash = 0.19783493832195803;
			vrDash = 0.46832621356070814;
		}

		/// <summary>
		/// Converts a ColorBgra value into a Luv color
		/// </summary>
		/// <param name="color"></param>
		/// <returns></returns>
		public static ColorLuv FromColorBgra(ColorBgra color)
		{
			// make sure alpha has no influence on the calculations
			color.A = 255;

			if (color.Equals(ColorBgra.Black))
				return new ColorLuv(0, 0, 0);

			// Linearise color info
			double R = LuminosityCalcs.GetLinearIntensity(color.R);
			double G = LuminosityCalcs.GetLinearIntensity(color.G);
			double B = LuminosityCalcs.GetLinearIntensity(color.B);
			
			// Use matric calculation to conver to CIE standardised color
			double X = (0.412424 * R) + (0.357579 * G) + (0.180464 * B);
			double Y = (0.212656 * R) + (0.715158 * G) + (0.0721856 * B);
			double Z = (0.0193324 * R) + (0.119193 * G) + (0.950444 * B);

			// X + 15Y + 3Z is zero only for pure black, so the early return above is what prevents
			// a division by zero here.
			double t = 1.0 / (X + 15.0 * Y + 3.0 * Z);
			double tU = 4 * X * t;
			double tV = 9 * Y * t;

			// Below epsilon the linear branch kappa times Y keeps L proportional to luminance near
			// black; at Y of 1 lightness is 116 minus 16, giving 100.
			double lightness = ((Y > epsilon) ? (116.0 * Math.Pow(Y, CUBEROOT) - 16.0) : (kappa * Y));
			double uValue = (13.0 * lightness * (tU - urDash));
			double vValue = (13.0 * lightness * (tV - vrDash));

			return new ColorLuv(lightness, uValue, vValue);
		}
	}
}
