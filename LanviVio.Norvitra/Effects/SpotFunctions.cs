/*
 * Keeps the halftone spot functions as public nested classes and finds them by reflection:
 * GetSpotFunctions returns the concrete SpotFunction subclasses, and GetSpotFunctionNames creates
 * each one through CreateSpotFunction only to read its Name. Most functions first fold x and y
 * into a period-2 cell from -1 to 1, centred at odd input values, and then shape a threshold that
 * mostly lies between 0 and 1.
 */
using System;
using System.Collections.Generic;

using System.Drawing.Design;

using PaintDotNet;

namespace LanviVio.Norvitra.Effects
{
    public class SpotFunctions
    {
        public static Type[] GetSpotFunctions()
        {
            // GetNestedTypes without flags returns only public nested types, so a private or
            // internal spot function is not listed.
            Type[] types = typeof(SpotFunctions).GetNestedTypes();

            List<Type> methods = new List<Type>(types.Length);
            foreach (Type t in types)
            {
                if (t.IsSubclassOf(typeof(SpotFunction)) && !t.IsAbstract)
                {
                    methods.Add(t);
                }
            }
            return methods.ToArray();
        }

        public static IEnumerable<string> GetSpotFunctionNames()
        {
            Type[] types = typeof(SpotFunctions).GetNestedTypes();

            List<string> methodNames = new List<string>(types.Length);

            SpotFunction so;

            foreach (Type t in types)
            {
                if (t.IsSubclassOf(typeof(SpotFunction)) && !t.IsAbstract)
                {
                    // A throwaway instance is needed per type because the name is set only through
                    // the constructor.
                    so = CreateSpotFunction(t);
                    methodNames.Add(so.Name);
                }
            }
            return methodNames;
        }

        internal static SpotFunction CreateSpotFunction(Type opType)
        {
            // Requires a public parameterless constructor; otherwise GetConstructor returns null
            // and the call throws NullReferenceException.
            return (SpotFunction)opType.GetConstructor(Type.EmptyTypes).Invoke(null);
        }

        /// <summary>
        /// Double Dot half-toning
        /// 
        /// </summary>
        public class DoubleDot : SpotFunction
        {
            public DoubleDot()
                : base("Dot")
            { }

            protected override double Function(double x, double y)
            {
                // Needs no folding because cosine already repeats every 2 units; x = y = 0 gives
                // 1.
                return 0.5 + 0.25 * (Math.Cos(Math.PI * x) + Math.Cos(Math.PI * y));
            }
        }

        /// <summary>
        /// Round half-toning
        /// 
        /// </summary>
        public class Round : SpotFunction
        {
            public Round()
                : base("Round")
            { }

            protected override double Function(double x, double y)
            {
                // Folds x into a period-2 range: 0.5 and -1.5 both give -0.5, and 1 gives 0.
                x = (x < 0) ? 1 - (-x % 2) : (x % 2) - 1;
                y = (y < 0) ? 1 - (-y % 2) : (y % 2) - 1;

                double d = 0;

                // Inside the diamond |x| + |y| <= 1 the value falls with squared distance from the
                // centre; outside it rises with squared distance to the nearest corner, so the
                // centre gives 1 and corner (1, 1) gives 0.
                if (Math.Abs(x) + Math.Abs(y) <= 1)
                {
                    d = 1 - ((x * x) + (y * y));
                }
                else
                {
                    double x2 = Math.Abs(x) - 1;
                    double y2 = Math.Abs(y) - 1;

                    d = (x2 * x2) + (y2 * y2) - 1;
                }

                return 0.5 + 0.5 * d;
            }
        }

        /// <summary>
        /// Spot half-toning
        /// 
        /// </summary>
        public class Spot : SpotFunction
        {
            public Spot()
                : base("Spot")
            { }

            protected override double Function(double x, double y)
            {
                x = (x < 0) ? 1 - (-x % 2) : (x % 2) - 1;
                y = (y < 0) ? 1 - (-y % 2) : (y % 2) - 1;

                // r is the fraction of the 2 by 2 cell covered by a disk of radius c, clipped to
                // the square once c passes 1. At the corner, c = sqrt 2 and d = 2: 1 + pi/2 - 2 *
                // pi/4 = 1, so the result is 0.
                double d = x * x + y * y;
                double c = Math.Sqrt(d);
                double r = 0;

                if (c <= 1)
                    r = Math.PI * d * 0.25;
                else
                    r = Math.Sqrt(d - 1) + Math.PI * d * 0.25 - d * Math.Acos(1 / c);

                r = 1 - r;
                
                return r;
            }
        }

        public class SpotDiamond : SpotFunction
        {
            public SpotDiamond()
                : base("Spot Diamond")
            { }

            protected override double Function(double x, double y)
            {
                x = (x < 0) ? 1 - (-x % 2) : (x % 2) - 1;
                y = (y < 0) ? 1 - (-y % 2) : (y % 2) - 1;

                // Same coverage idea with a diamond of radius d: area 2d squared over cell area 4,
                // minus the clipped corners past d = 1; d = 2 covers the cell and returns 0.
                double d = Math.Abs(x) + Math.Abs(y);
                double r = 0;

                if (d <= 1)
                    r = 2 * d * d / 4;
                else
                {
                    double x2 = d - 1;

                    r = (2 * d * d - 4 * x2 * x2) / 4;
                }

                r = 1 - r;

                return r;
            }
        }

        public class Saddle : SpotFunction
        {
            public Saddle()
                : base("Saddle")
            { }

            protected override double Function(double x, double y)
            {
                x = (x < 0) ? 1 - (-x % 2) : (x % 2) - 1;
                y = (y < 0) ? 1 - (-y % 2) : (y % 2) - 1;

                double d = 0;

                // The signed square root keeps the sign, so folded (1, 0) gives 1 and (0, 1) gives
                // 0.
                d = x * x - y * y;
                d = Math.Sign(d) * Math.Sqrt(Math.Abs(d));
                return 0.5 + 0.5 * d;
            }
        }

        /// <summary>
        /// Rhomboid half-toning
        /// 
        /// </summary>
        public class Rhomboid : SpotFunction
        {
            public Rhomboid()
                : base("Rhomboid")
            { }

            protected override double Function(double x, double y)
            {
                x = (x < 0) ? 1 - (-x % 2) : (x % 2) - 1;
                y = (y < 0) ? 1 - (-y % 2) : (y % 2) - 1;

                // Grows outward, unlike most others: 0 at the centre and 0.95 at the corner, with
                // x weighted 0.9.
                return (0.9 * Math.Abs(x) + Math.Abs(y)) * 0.5;
            }
        }

        /// <summary>
        /// SquareDot half-toning
        /// 
        /// </summary>
        public class SquareDot : SpotFunction
        {
            public SquareDot()
                : base("Square Dot")
            { }

            protected override double Function(double x, double y)
            {
                // Halving first doubles the period to 4 input units.
                x = 0.5 * x;
                x = (x < 0) ? 1 - (-x % 2) : (x % 2) - 1;

                y = 0.5 * y;
                y = (y < 0) ? 1 - (-y % 2) : (y % 2) - 1;

                double d = 0;

                // xT and yT are 0 where the folded value is ±0.5; the sign product makes adjacent
                // squares opposite, so (0.5, 0.5) gives 1 and (-0.5, 0.5) gives 0.
                double xT = 2 * Math.Abs(0.5 - Math.Abs(x));
                double yT = 2 * Math.Abs(0.5 - Math.Abs(y));

                d = (1 - Math.Max(xT, yT)) * Math.Sign(x) * Math.Sign(y);

                d = 0.5 + 0.5 * d;

                return d;
            }
        }

        /// <summary>
        /// Cross half-toning
        /// 
        /// </summary>
        public class Cross : SpotFunction
        {
            public Cross()
                : base("Cross Cut")
            { }

            protected override double Function(double x, double y)
            {
                x = (x < 0) ? 1 - (-x % 2) : (x % 2) - 1;
                y = (y < 0) ? 1 - (-y % 2) : (y % 2) - 1;

                double d = 0;

                // Gives 1 along either folded axis; x = 0.5, y = 1 gives 0.25.
                d = 1 - Math.Min(Math.Abs(x), Math.Abs(y));
                return d * d;
            }
        }

        /// <summary>
        /// Line half-toning
        /// 
        /// </summary>
        public class Line : SpotFunction
        {
            public Line()
                : base("Line")
            { }

            protected override double Function(double x, double y)
            {
                // Only y is folded and x is ignored, giving a ramp from 0 to 1 across each period
                // of y.
                y = (y < 0) ? 1 - (-y % 2) : (y % 2) - 1;

                return (1 + y) * 0.5;
            }
        }

        /// <summary>
        /// Line half-toning
        /// 
        /// </summary>
        public class LineC : SpotFunction
        {
            public LineC()
                : base("Line Centered")
            { }

            protected override double Function(double x, double y)
            {
                y = (y < 0) ? 1 - (-y % 2) : (y % 2) - 1;

                return Math.Abs(y);
            }
        }

         /// <summary>
        /// Line half-toning
        /// 
        /// </summary>
        public class Handkerchief : SpotFunction
        {
            public Handkerchief()
                : base("Line Scalloped")
            { }

            protected override double Function(double x, double y)
            {
                x = (x < 0) ? 1 - (-x % 2) : (x % 2) - 1;
                y = (y < 0) ? 1 - (-y % 2) : (y % 2) - 1;

                double x2 = x * x;
                double y2 = y * y;
                // At folded y = 1 and x = ±1 the sum is 4/3, which the 0.75 factor maps to 1, so
                // the result spans 0 to 1.
                double d = (y2 * y) / 3 + y * x2;

                d *= 0.75;

                d = Math.Sign(d) * Math.Sqrt(Math.Abs(d));

                return 0.5 * (1 + d);
            }
        }

        public class CellNoise : SpotFunction
        {
            public CellNoise()
                : base("Random Dots")
            { }

            protected override double Function(double x, double y)
            {
                // A new CellData is built on every call, and every call passes the same seed.
                LanviVio.Norvitra.Effects.CellNoise.CellData data = new LanviVio.Norvitra.Effects.CellNoise.CellData();

                data.testX = x;
                data.testY = y;
                data.seed = 58853;
                
                LanviVio.Norvitra.Effects.CellNoise.CalculateCellData(data);

                // Example: distance 0.5 scales to 0.55, giving 0.45, which cubes to about 0.091;
                // any distance from about 0.91 up gives 0.
                double d = 1 - DoubleUtil.Clamp(data.distance * 1.1, 0, 1);

                d = d * d * d;

                return d;
            }
        }
    }
}
