/*
 * Holds a color as hue, saturation and value doubles and converts it to and from 8-bit RGB. ToHsv
 * scales 0-255 channels to 0-1, derives the components and builds the struct through the
 * range-checking constructor. ToRgbLevels reverses this sextant by sextant and rounds back to
 * 0-255, and ToColor wraps that result.
 */
using System;
using System.Drawing;


namespace LanviVio.Norvitra
{
    public struct HiResHsvColor3
    {
        public static readonly double MinHue = 0;
        public static readonly double MinSaturation = 0;
        public static readonly double MinValue = 0;

        /// <summary>
        /// Hue is measured in sextants, one unit per sixth of the color wheel, so 6 is a full turn
        /// and ToRgbLevels treats it as 0.
        /// </summary>
        public static readonly double MaxHue = 6;
        public static readonly double MaxSaturation = 1;
        public static readonly double MaxValue = 1;

        public double Hue;
        public double Saturation;
        public double Value;

        #region object overloads
        public static bool operator ==(HiResHsvColor3 lhs, HiResHsvColor3 rhs)
        {
            // Components are compared exactly, so values that differ only by rounding are unequal.
            if ((lhs.Hue == rhs.Hue) && (lhs.Saturation == rhs.Saturation) && (lhs.Value == rhs.Value))
            {
                return true;
            }
            return false;
        }

        public static bool operator !=(HiResHsvColor3 lhs, HiResHsvColor3 rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object obj)
        {
            return obj is HiResHsvColor3 && this == (HiResHsvColor3)obj;
        }

        public override int GetHashCode()
        {
            // Summing the components keeps the hash consistent with ==, though distinct colors
            // with equal sums collide.
            return (Hue + Saturation + Value).GetHashCode();
        }
        #endregion

        public HiResHsvColor3(double hue, double saturation, double value)
        {
            // All bounds are inclusive, so a hue of exactly 6 is accepted here.
            if (hue < MinHue || hue > MaxHue)
                throw new ArgumentOutOfRangeException("hue", "must be in the range [0, 1536]");
            
            if (saturation < MinSaturation || saturation > MaxSaturation)
                throw new ArgumentOutOfRangeException("saturation", "must be in the range [0, 255]");

            if (value < MinValue || value > MaxValue)
                throw new ArgumentOutOfRangeException("value", "must be in the range [0, 255]");

            Hue = hue;
            Saturation = saturation;
            Value = value;
        }

        public static HiResHsvColor3 ToHsv(int Red, int Green, int Blue)
        {
            double min, max, C;
            double red, green, blue, hue;

            // The channels are not checked: a level above 255 gives a value above 1, and the
            // constructor then throws.
            red = Red/255.0;
            green = Green/255.0;
            blue = Blue/255.0;

            min = Math.Min(Math.Min(red, green), blue);
            max = Math.Max(Math.Max(red, green), blue);
            double value = max;
            C = max - min;

            double saturation;

            #region hue calc

            // Black (max 0) and greys (C 0) have no hue, so both get hue 0 and saturation 0.
            if (max == 0 || C == 0)
            {
                saturation = 0;
                hue = 0;  // undefined
            }
            else
            {
                saturation = C / (max);

                // Red wins ties because it is tested first. Example: 255, 128, 0 gives C = 1 and
                // hue 0.502, with saturation 1 and value 1.
                if (red == max)
                {
                    hue = ((green - blue) / C);
                }
                else if (green == max)
                {
                    hue = 2 + ((blue - red) / C);
                }
                else
                {
                    hue = 4 + ((red - green) / C);
                }
            }

            #endregion

            #region adjust hue to be positive


            // Only the red branch can go negative, which happens when blue exceeds green: 255, 0,
            // 128 gives -0.502, which is lifted to 5.498.
            if (hue < 0)
                hue += 6;

            #endregion

            return new HiResHsvColor3(hue, saturation, value);
        }

        public int[] ToRgbLevels()
        {
            double LocalR = 0, LocalG = 0, LocalB = 0;

            // C# % keeps the sign of a negative operand, so the loop is needed to bring hue into
            // [0, 6).
            double hue = Hue % 6;
            while (hue < 0) hue += 6;
            double saturation = Saturation;
            double value = Value;

            if (saturation == 0)
            {
                // If Saturation is zero there is no color, just shades of grey
                LocalR = LocalG = LocalB = value;
            }
            else
            {


                double F;       // fractional part of Hue
                int I;          // integer portion of Hex
                double P, Q, T; 


                double locHex = hue;


                // get closest integer hue between 0 and 5
                I = (int)Math.Floor(locHex);
                F = locHex - I;
                // P is the lowest channel, while Q falls and T rises across the sextant as F goes
                // from 0 to 1.
                P = value * (1 - saturation);
                Q = value * (1 - saturation * F);
                T = value * (1 - saturation * (1 - F));


                // Example: hue 0.502 with saturation and value 1 gives I = 0, F = 0.502, P = 0 and
                // T = 0.502, so red is 1, green 0.502 and blue 0.
                switch (I)
                {
                    case 0:
                        LocalR = value;
                        LocalG = T;
                        LocalB = P;
                        break;
                    case 1:
                        LocalR = Q;
                        LocalG = value;
                        LocalB = P;
                        break;
                    case 2:
                        LocalR = P;
                        LocalG = value;
                        LocalB = T;
                        break;
                    case 3:
                        LocalR = P;
                        LocalG = Q;
                        LocalB = value;
                        break;
                    case 4:
                        LocalR = T;
                        LocalG = P;
                        LocalB = value;
                        break;
                    case 5:
                        LocalR = value;
                        LocalG = P;
                        LocalB = Q;
                        break;
                }
            }

            // Adding 0.5 before truncating rounds to nearest for these non-negative values, so
            // 0.502 * 255 becomes 128 and the example above returns 255, 128, 0.
            return new int[] { 
                (int)(LocalR * 255 + 0.5), 
                (int)(LocalG * 255 + 0.5), 
                (int)(LocalB * 255 + 0.5) 
            };
        }

        public Color ToColor()
        {
            int[] rgbLevels = this.ToRgbLevels();
            // The three-argument FromArgb gives a fully opaque color.
            return Color.FromArgb(rgbLevels[0], rgbLevels[1], rgbLevels[2]);
        }

        #region ToString
        /// <summary>
        /// Returns the HiResHsvColor3 as a string in the format (Hue, Saturation, Value).
        /// </summary>
        /// <returns>A string containing the hue, saturation and value components.</returns>
        public override string ToString()
        {
            return String.Format("({0}, {1}, {2})", Hue, Saturation, Value);
        }
        #endregion
    }
}
