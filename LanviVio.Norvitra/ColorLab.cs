using System;
using System.Linq;
using PaintDotNet;

namespace LanviVio.Norvitra
{
	/// <summary>
	/// The CIEL*a*b* color space decsribes 3D color space that is close to the visual perception of colors by humans.
	/// The L value stands for lightness (distinct from lightness as defined by HSL and HSV.
	/// The third "b" value can be defined as yellow at +127 and blue at -128 (vice versa is of-coarse also true).
	/// The "a" value has the same range as b and has the color green at -128 while magenta is +127.
	/// </summary>
	public struct ColorLab
	{
		/// <summary>
		/// Multiplying by these divisors equals dividing X and Z by the reference white, so a white
		/// input gives xr, yr and zr near 1 and L near 100 with a and b near 0.
		/// </summary>
		private const double refWhiteDivisorX = 1.0521143816671175;
		private const double refWhiteDivisorZ = 0.9182997863116397;

		// CIE Standards
		private const double epsilon = 216.0 / 24389.0;
		/// <summary>
		/// Epsilon and kappa meet where the cube root and the linear branch agree, so f stays
		/// continuous for very dark colours instead of jumping at the threshold.
		/// </summary>
		private const double kappa = 24389.0 / 27.0;

		/// <summary>
		/// Math.Pow with 1/3 gives NaN for negative inputs; the shown inputs come from non-negative
		/// channel bytes.
		/// </summary>
		private const double CUBEROOT = 1.0 / 3.0;

		public double L;
		public double a;
		public double b;

		public ColorLab(double L, double a, double b)
		{
			this.L = L;
			this.a = a;
			this.b = b;
		}

		public static ColorLab FromColorBgra(ColorBgra color)
		{
			// http://en.wikipedia.org/wiki/CIE_1931_color_space
			// http://en.wikipedia.org/wiki/CIE_1976_Lab*_color_space

			// Linearise Colour
			double lR = LuminosityCalcs.GetLinearIntensity(color.R);
			double lG = LuminosityCalcs.GetLinearIntensity(color.G);
			double lB = LuminosityCalcs.GetLinearIntensity(color.B);

			// Transform RGB into XYZ
			double X = (0.412424 * lR) + (0.357579 * lG) + (0.180464 * lB);
			double Y = (0.212656 * lR) + (0.715158 * lG) + (0.0721856 * lB);
			double Z = (0.0193324 * lR) + (0.119193 * lG) + (0.950444 * lB);

			// Transform XYZ to LAB
			double xr = X * refWhiteDivisorX; // D65
			double yr = Y;
			double zr = Z * refWhiteDivisorZ; // D65

			double fx = (xr > epsilon) ? Math.Pow(xr, CUBEROOT) : (kappa * xr + 16.0) / 116.0;
			double fy = (yr > epsilon) ? Math.Pow(yr, CUBEROOT) : (kappa * yr + 16.0) / 116.0;
			double fz = (zr > epsilon) ? Math.Pow(zr, CUBEROOT) : (kappa * zr + 16.0) / 116.0;

			// And we have our Lab
			double L = 116 * fy - 16;
			double a = 500 * (fx - fy);
			double b = 200 * (fy - fz);

			return new ColorLab(L, a, b);
		}
	}
}
