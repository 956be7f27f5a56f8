/*
 * Shifts colours by a chromatic adaptation built once in the constructor from the chosen filter
 * colour. White and the filter colour are each converted to XYZ, scaled to Y = 1 and moved into
 * cone space with MA. The per-channel ratio of filter over white becomes a diagonal scale, and
 * adaptMatrix is MA times that scale times MA1. Apply then takes each pixel from sRGB to XYZ,
 * multiplies it by adaptMatrix, converts it back to linear RGB, clamps it to 0..1 and re-encodes
 * it to bytes.
 */
using System;
using System.Drawing;

using PaintDotNet;

namespace LanviVio.Norvitra.PixelOps {
	/// <summary>
	/// White balance a pixel.
	/// </summary>
	public class WhiteBalance : UnaryPixelOp {
		/// <summary>
		/// Applied to a row vector of XYZ values, so it maps them through MA, the scale and MA1 in
		/// that order.
		/// </summary>
		double[][] adaptMatrix;

		public WhiteBalance(Color filterColor) {
			double[] srcWP = this.srgb2xyz(ColorBgra.White);
			double[] srcWPn = this.NormalizeWP(srcWP);
			double[] srcCone = this.xyz2cone(srcWPn);
			double[] dstWP = this.srgb2xyz(ColorBgra.FromColor(filterColor));
			double[] dstWPn = this.NormalizeWP(dstWP);
			double[] dstCone = this.xyz2cone(dstWPn);
			double[] factors = this.CalcShiftFactors(srcCone, dstCone);
			// Example: a white filter colour gives factors of 1, 1, 1, and adaptMatrix is just MA
			// times MA1.
			this.adaptMatrix = this.CalcAdaptMatrix(factors);
		}

		/// <summary>
		/// Calculate the adaption matrix.
		/// </summary>
		private double[][] CalcAdaptMatrix(double[] factors) {
			double[][] scaleMatrix = new double[][]{
				new double[]{factors[0], 0, 0},
				new double[]{0, factors[1], 0},
				new double[]{0, 0, factors[2]}
			};
			double[][] tmpMatrix = this.MatrixMult(MA, scaleMatrix);
			return this.MatrixMult(tmpMatrix, MA1);
		}

		/// <summary>
		/// Multiply two matrices.
		/// </summary>
		private double[][] MatrixMult(double[][] m1, double[][] m2) {
			double[][] result = new double[][] { new double[3], new double[3], new double[3] };
			for (int i = 0; i < m1.Length; i++)
				for (int j = 0; j < result[i].Length; j++) {
					// Starts from a fresh zeroed array, so sum begins at 0.
					double sum = result[i][j];
					for (int k = 0; k < m2.Length; k++)
						sum += m1[i][k] * m2[k][j];
					result[i][j] = sum;
				}
			return result;
		}
		/// <summary>
		/// Multiply a matrix by a vector
		/// </summary>
		private double[] MatrixMult(double[][] m1, double[] m2) {
			double[] m = new double[3];
			for (int i = 0; i < m1.Length; i++)
				for (int j = 0; j < m2.Length; j++)
					m[i] += m1[j][i] * m2[j];
			return m;
		}


		/// <summary>
		/// Calculate the shift factors. used for constructing the adaption matrix
		/// </summary>
		private double[] CalcShiftFactors(double[] src, double[] dst) {
			double[] factors = new double[3];
			// Each factor takes white's cone response to the filter colour's: white's cone value
			// times the factor gives the filter's.
			factors[0] = dst[0] / src[0];
			factors[1] = dst[1] / src[1];
			factors[2] = dst[2] / src[2];
			return factors;
		}

		/// <summary>
		/// Convert from xyz to cone response.
		/// </summary>
		private double[] xyz2cone(double[] xyz) {
			double[] cr = new double[3];
		
			// Row vector times MA: each output sums one column of MA.
			cr[0] = xyz[0] * MA[0][0] + xyz[1] * MA[1][0] + xyz[2] * MA[2][0];
			cr[1] = xyz[0] * MA[0][1] + xyz[1] * MA[1][1] + xyz[2] * MA[2][1];
			cr[2] = xyz[0] * MA[0][2] + xyz[1] * MA[1][2] + xyz[2] * MA[2][2];

			return cr;
		}

		/// <summary>
		/// Normalize the whitepoint.
		/// </summary>
		private double[] NormalizeWP(double[] xyz) {
			double[] n = new double[3];
			// Dividing by Y makes colours of the same chromaticity but different brightness equal;
			// a Y of zero, as for black, makes invY infinite.
			double invY = 1.0 / xyz[1];
			n[0] = xyz[0] * invY;
			n[1] = xyz[1] * invY;
			n[2] = xyz[2] * invY;
			return n;
		}

		public override ColorBgra Apply(ColorBgra color) {
			double[] src_xyz = this.srgb2xyz(color);
		
			double[] tmp_result = this.MatrixMult(adaptMatrix, src_xyz);
			
			double[] output = this.xyz2srgb(tmp_result);

			// Clamping happens in linear light before the transfer curve, so out-of-gamut results
			// become 0 or 1 rather than wrapping when cast to byte.
			output = this.FixupGamut(output);

			// Alpha is the source's, so transparency is kept.
			return ColorBgra.FromBgra(
						(byte)(Math.Round(LuminosityCalcs.Linear2SrgbLevel(output[2]) * 255, MidpointRounding.AwayFromZero)),
						(byte)(Math.Round(LuminosityCalcs.Linear2SrgbLevel(output[1]) * 255, MidpointRounding.AwayFromZero)),
						(byte)(Math.Round(LuminosityCalcs.Linear2SrgbLevel(output[0]) * 255, MidpointRounding.AwayFromZero)),
						color.A);
		}

		/// <summary>
		/// Ensure that the rgb values are within bounds.
		/// </summary>
		private double[] FixupGamut(double[] rgb) {

			rgb[0] = rgb[0] < 0.0d ? 0.0d : rgb[0];
			rgb[1] = rgb[1] < 0.0d ? 0.0d : rgb[1];
			rgb[2] = rgb[2] < 0.0d ? 0.0d : rgb[2];

			rgb[0] = rgb[0] > 1.0d ? 1.0d : rgb[0];
			rgb[1] = rgb[1] > 1.0d ? 1.0d : rgb[1];
			rgb[2] = rgb[2] > 1.0d ? 1.0d : rgb[2];

			return rgb;
		}

		private double[] srgb2xyz(ColorBgra color) {
			double[] tmp = new double[3];
			double[] xyz = new double[3];

			double ri, gi, bi;

			ri = LuminosityCalcs.GetLinearIntensity(color.R);
			gi = LuminosityCalcs.GetLinearIntensity(color.G);
			bi = LuminosityCalcs.GetLinearIntensity(color.B);

			tmp[0] = ri;
			tmp[1] = gi;
			tmp[2] = bi;

			// Linear sRGB to XYZ with the standard D65 sRGB coefficients; the middle row is
			// relative luminance.
			xyz[0] = (tmp[0] * 0.412424) + (tmp[1] * 0.357579) + (tmp[2] * 0.180464);
			xyz[1] = (tmp[0] * 0.212656) + (tmp[1] * 0.715158) + (tmp[2] * 0.0721856);
			xyz[2] = (tmp[0] * 0.0193324) + (tmp[1] * 0.119193) + (tmp[2] * 0.950444);

			return xyz;
		}
	
		private double[] xyz2srgb(double[] xyz) {
			double[] tmp = new double[3];
			double[] rgb = new double[3];

			// Coefficients of the inverse sRGB matrix, giving linear RGB that may fall outside
			// 0..1 until FixupGamut clamps it.
			tmp[0] = (xyz[0] * 3.24071) + (xyz[1] * -1.53726) + (xyz[2] * -0.498571);
			tmp[1] = (xyz[0] * -0.969258) + (xyz[1] * 1.87599) + (xyz[2] * 0.0415557);
			tmp[2] = (xyz[0] * 0.0556352) + (xyz[1] * -0.203996) + (xyz[2] * 1.05707);

			rgb[0] = tmp[0];
			rgb[1] = tmp[1];
			rgb[2] = tmp[2];

			return rgb;
		}

		static double[][] MA = new double[][]{
			new double[]{ 0.8951,  -0.7502,  0.0389},
			new double[]{ 0.2664, 1.7135, -0.0685},
			new double[]{ -0.1614,  0.0367, 1.0296}
		};

		static double[][] MA1 = new double[][]{
			new double[]{ 0.986993,  0.432305, -0.008529},
			new double[]{ -0.147054, 0.518360, 0.040043},
			new double[]{ 0.159963,  0.049291, 0.968487}
		};
		
		static double[][] coneResponse = new double[][]{
			new double[]{ 0.8951,  -0.7502,  0.0389},
			new double[]{ 0.2664, 1.7135, -0.0685},
			new double[]{ -0.1614,  0.0367, 1.0296}
		};
	}
}
