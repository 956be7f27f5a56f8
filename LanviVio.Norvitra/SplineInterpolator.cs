/*
 * Evaluates a cubic spline with zero second derivative at both ends, through points kept sorted by
 * x. Add stores or replaces a point and discards the cached second derivatives. Interpolate lazily
 * rebuilds them through PreCompute. It then binary-searches for the bracketing pair of keys and
 * evaluates the cubic. At least two distinct keys are needed.
 */
using System.Collections.Generic;


namespace LanviVio.Norvitra
{ 
	public sealed class SplineInterpolator
	{
		private SortedList<double, double>	points = new SortedList<double, double>();
		private double[]					y2;


		public SplineInterpolator()
		{
		}

		public int Count { get { return points.Count; } }


		public void Add(double x, double y)
		{
			// A duplicate x overwrites the earlier y.
			points[x] = y;
			y2 = null;
		}


		public void Clear()
		{
			points.Clear();
		}

		public double Interpolate(double x)
		{
			if (y2 == null) {
				PreCompute();
			}

			// get Keys and Values just once per call and don't rely on the properties
			IList<double> keys = points.Keys;
			IList<double> values = points.Values;

			// cache count
			int n = values.Count;

			int lo = 0;
			int hi = n - 1;

			// Narrows lo and hi until they are adjacent; x outside the key range uses the first or
			// last interval, so the cubic extrapolates.
			while (hi - lo > 1) {
				int k = (hi + lo) >> 1;
				if (keys[k] > x) {
					hi = k;
				}
				else {
					lo = k;
				}
			}

			// calculate h and inverse h to avoid too many divisions
			double h = keys[hi] - keys[lo];
			// Linear weights of the two end values; at the interval midpoint both are 0.5, and
			// they always sum to 1.
			double inverseH = (keys[hi] - x) / h;
			double inverseHm1 = (x - keys[lo]) / h;

			double hSquared = h * h;

			return
				(inverseH) * values[lo] +
				(inverseHm1) * values[hi] +
				(((((inverseH) * (inverseH) * (inverseH)) - inverseH) * y2[lo]) +
					((((inverseHm1) * (inverseHm1) * (inverseHm1)) - inverseHm1) * y2[hi])) * hSquared / 6.0;
		}

		private void PreCompute()
		{
			int n = points.Count;
			double[] u = new double[n];

			IList<double> keys = points.Keys;
			IList<double> values = points.Values;

			y2 = new double[n];

			u[0] = 0;
			y2[0] = 0;

			// Forward sweep of the tridiagonal system for the second derivatives; y2 briefly holds
			// elimination factors here.
			for (int i = 1; i < n - 1; ++i) {
				double h = keys[i + 1] - keys[i - 1];
				double z = (keys[i] - keys[i - 1]) / h;
				double y = z * y2[i - 1] + 2.0;

				y2[i] = (z - 1) / y;
				double yntemp = (values[i + 1] - values[i]) / (keys[i + 1] - keys[i]) - (values[i] - values[i - 1]) / (keys[i] - keys[i - 1]);

				u[i] = (6.0 * yntemp / h - z * u[i - 1]) / y;
			}

			y2[n - 1] = 0;

			// Back-substitution from the fixed zero end turns those factors into the second
			// derivatives used by Interpolate.
			for (int i = n - 2; i >= 0; --i) {
				y2[i] = y2[i] * y2[i + 1] + u[i];
			}
		}
	}
}
