using System;

namespace LanviVio.Norvitra
{
	/// <summary>
	/// Fractal gradient (Perlin) noise in two dimensions: detail octaves, each at twice the
	/// frequency of the last and roughness times its amplitude, summed and kept within -1..1.
	/// </summary>
	public static class PerlinNoise2D
	{
		private static readonly int[] permutation = MakePermutation();

		private static int[] MakePermutation()
		{
			Random random = new Random(1234);
			int[] p = new int[512];
			for (int i = 0; i < 256; ++i)
			{
				p[i] = i;
			}
			for (int i = 255; i > 0; --i)
			{
				int j = random.Next(i + 1);
				int t = p[i];
				p[i] = p[j];
				p[j] = t;
			}
			for (int i = 0; i < 256; ++i)
			{
				p[256 + i] = p[i];
			}
			return p;
		}

		public static double GetNoise(double x, double y, double roughness, double detail)
		{
			int octaves = Math.Max(1, (int)Math.Round(detail));
			double sum = 0, amplitude = 1, total = 0, frequency = 1;
			for (int i = 0; i < octaves; ++i)
			{
				sum += Noise(x * frequency, y * frequency) * amplitude;
				total += amplitude;
				amplitude *= roughness;
				frequency *= 2;
			}
			return Math.Max(-1, Math.Min(1, sum / total));
		}

		/// <summary>
		/// Gradient noise of one octave, about -1..1 (scaled from the 2D range of ±0.707).
		/// </summary>
		private static double Noise(double x, double y)
		{
			int xi = (int)Math.Floor(x), yi = (int)Math.Floor(y);
			double xf = x - xi, yf = y - yi;
			xi &= 255;
			yi &= 255;
			double u = Fade(xf), v = Fade(yf);
			int aa = permutation[permutation[xi] + yi], ab = permutation[permutation[xi] + yi + 1];
			int ba = permutation[permutation[xi + 1] + yi], bb = permutation[permutation[xi + 1] + yi + 1];
			double top = Lerp(Grad(aa, xf, yf), Grad(ba, xf - 1, yf), u);
			double bottom = Lerp(Grad(ab, xf, yf - 1), Grad(bb, xf - 1, yf - 1), u);
			return Lerp(top, bottom, v) * Math.Sqrt(2);
		}

		private static double Fade(double t)
		{
			return t * t * t * (t * (t * 6 - 15) + 10);
		}

		private static double Lerp(double a, double b, double t)
		{
			return a + t * (b - a);
		}

		/// <summary>
		/// Dot product with one of eight unit gradients picked by the hash.
		/// </summary>
		private static double Grad(int hash, double x, double y)
		{
			const double d = 0.70710678118654752;
			switch (hash & 7)
			{
				case 0: return x;
				case 1: return -x;
				case 2: return y;
				case 3: return -y;
				case 4: return (x + y) * d;
				case 5: return (x - y) * d;
				case 6: return (-x + y) * d;
				default: return (-x - y) * d;
			}
		}
	}
}
