/*
 * Interpolates y at x from control points that each carry a slope, using a rational quadratic
 * curve between the two points that bracket x. Points and slopes sit in two sorted lists keyed by
 * the same x values and updated together by Add and Clear, so Interpolate can read both by one
 * index.
 */
using System.Collections.Generic;

namespace LanviVio.Norvitra.Effects
{
    public class QuadraticSplineInterpolator
    {
        private SortedList<double, double> points = null;
        private SortedList<double, double> slopes = null;

        public QuadraticSplineInterpolator()
        {
            points = new SortedList<double, double>();
            slopes = new SortedList<double, double>();
        }

        public QuadraticSplineInterpolator(int initialCapacity)
        {
            points = new SortedList<double, double>(initialCapacity);
            slopes = new SortedList<double, double>(initialCapacity);
        }

        public int Count
        {
            get { return points.Count; }
        }

        public void Add(double x, double y, double d)
        {
            // An existing x is overwritten, not duplicated.
            points[x] = y;
            slopes[x] = d;
        }

        public void Add(double x, double y)
        {
            Add(x, y, 1.0);
        }

        public void Clear()
        {
            points.Clear();
            slopes.Clear();
        }

        public double Interpolate(double x)
        {
            IList<double> xPoints = points.Keys;
            IList<double> yPoints = points.Values;
            IList<double> slopeList = slopes.Values;

            int count = xPoints.Count;

            int p0 = 0;
            int p1 = count - 1;

            int splitIndex;

            // Narrows p0 and p1 to adjacent bracketing indices; with no points p1 stays -1 and the
            // key lookup below throws.
            while (p1 - p0 > 1)
            {
                splitIndex = (p1 + p0) >> 1;
                if (xPoints[splitIndex] > x)
                    p1 = splitIndex;
                else
                    p0 = splitIndex;
            }

            double x1 = xPoints[p1];
            double x0 = xPoints[p0];
            double y1 = yPoints[p1];
            double y0 = yPoints[p0];
            double s1 = slopeList[p1];
            double s0 = slopeList[p0];

            double t = (x - x0) / (x1 - x0);
            double t2 = t * (1 - t);
            double m = (y1 - y0) / (x1 - x0);
            double dy = (m * t * t + t2 * s0) * (y1 - y0);
            double dx = m + t2 * (s0 + s1 - m - m);

            // Only a rising segment moves off y0; falling or flat segments and a single point
            // return y0. Example: points (0,0) and (1,1), slopes 1, x = 0.5: t = 0.5, t2 = 0.25, m
            // = 1, dy = 0.5, dx = 1, result 0.5.
            double y2 = y0;

            if (y1 > y0)
            {
                if (dy > 0 && dx > 0)
                    y2 += dy / dx;
            }

            return y2;


        }
    }
}
