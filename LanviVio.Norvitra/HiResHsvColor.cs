/*
 * Stores an HSV color with an integer hue in 1536 steps and saturation and value in 0..255, and
 * converts it to and from RGB. ToHsv maps 0..255 RGB into this form with the usual six-sector
 * formula, and ToRgbLevels maps it back. ToRgb clamps those levels, and ToColor and ToColorBgra
 * wrap the clamped result. Equality compares all three fields.
 */
using System;
using System.Drawing;
using System.Linq;
using PaintDotNet;

namespace LanviVio.Norvitra
{
    /// <summary>
    /// Three color channels, with 1536 Hue states total
    /// </summary>
    public struct HiResHsvColor
    {
        #region Constants

        /// <summary>
        /// 1536 is six hue sectors of 256 steps each; it is also an accepted hue, which ToRgbLevels
        /// wraps to 0.
        /// </summary>
        public static readonly int MaxHue = 1536;
        public static readonly int MaxSaturation = 255;
        public static readonly int MaxValue = 255;

        public static readonly int MinHue = 0;
        public static readonly int MinSaturation = 0;
        public static readonly int MinValue = 0;

        #endregion

        #region Fields

        /// <summary>
        /// Hue, in the range [0, 1536]
        /// </summary>
        public int Hue;

        /// <summary>
        /// Saturation, where full saturation is 255
        /// </summary>
        public int Saturation;

        /// <summary>
        /// Value, where a value of 255 normally represents white
        /// </summary>
        public int Value;

        #endregion

        #region Operators

        public static bool operator ==(HiResHsvColor lhs, HiResHsvColor rhs)
        {
            if (lhs.Hue == rhs.Hue &&
                lhs.Saturation == rhs.Saturation &&
                lhs.Value == rhs.Value)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool operator !=(HiResHsvColor lhs, HiResHsvColor rhs)
        {
            return !(lhs == rhs);
        }
        #endregion

        #region Object Overrides

        public override bool Equals(object obj)
        {
            // A null or an object of any other type is not equal.
            return (obj is HiResHsvColor) && (this == (HiResHsvColor)obj);
        }

        public override int GetHashCode()
        {
            // Packs the fields with shifts before hashing, so colors that compare equal with ==
            // always give the same hash.
            int result =
                (Hue) +
                (Saturation << 8) +
                (Value << 16);

            return result.GetHashCode();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Hue and value are range-checked here but saturation is not, and the public fields can be
        /// set to anything later.
        /// </summary>
        public HiResHsvColor(int hue, int saturation, int value)
        {
            if (hue < MinHue || hue > MaxHue)
            {
                throw new ArgumentOutOfRangeException("hue", "must be in the range [0, 1536]");
            }

            if (value < MinValue || value > MaxValue)
            {
                throw new ArgumentOutOfRangeException("value", "must be in the range [0, 255]");
            }

            this.Hue = hue;
            this.Saturation = saturation;
            this.Value = value;
        }

        #endregion

        #region Public Static Methods
        public static HiResHsvColor FromColor(Color color)
        {
            // Alpha of the incoming Color is dropped; only R, G and B are used.
            RgbColor actual = new RgbColor(color.R, color.G, color.B);
            return HiResHsvColor.ToHsv(actual);
        }
        #endregion

        #region Public Instance Methods

        public Color ToColor()
        {
            RgbColor rgb = this.ToRgb();
            // The three-argument FromArgb makes the color fully opaque.
            return Color.FromArgb(rgb.Red, rgb.Green, rgb.Blue);
        }

        public ColorBgra ToColorBgra()
        {
            RgbColor rgb = this.ToRgb();
            return ColorBgra.FromBgr((byte)rgb.Blue, (byte)rgb.Green, (byte)rgb.Red);
        }

        public static HiResHsvColor ToHsv(RgbColor rgb)
        {
            return ToHsv(rgb.Red, rgb.Green, rgb.Blue);
        }

        public static HiResHsvColor ToHsv(ColorBgra bgra)
        {
            return ToHsv(bgra.R, bgra.G, bgra.B);
        }

        public static HiResHsvColor ToHsv(int Red, int Green, int Blue)
        {
            double Rp, Gp, Bp, mn, mx, d;

            //first convert from 0-255 to 0 - 100%
            Rp = ((double)Red) / 255;
            Gp = ((double)Green) / 255;
            Bp = ((double)Blue) / 255;

            mn = Math.Min(Math.Min(Rp, Gp), Bp);
            mx = Math.Max(Math.Max(Rp, Gp), Bp);

            double Hue, Saturation;

            double Value = mx;
            d = mx - mn;
            // Black (max 0) and grays (d 0) have no defined hue, so both hue and saturation are
            // set to 0.
            if (mx == 0 || d == 0)
            {
                Saturation = 0;
                Hue = 0;
            }
            else
            {
                Saturation = d / mx;
                // Hue comes out in sector units, -1..5: red-dominant colors give -1..1,
                // green-dominant colors 1..3 and blue-dominant colors 3..5.
                if (Rp == mx)
                {
                    Hue = (Gp - Bp) / d;
                }
                else if (Gp == mx)
                {
                    Hue = 2 + (Bp - Rp) / d;
                }
                else
                {
                    Hue = 4 + (Rp - Gp) / d;
                }
            }

            // Hues are in X.XXX format, so 360 degrees is written as 6 (ie. 6 * 256 = 1536). We convert to 1536 hue states here.
            // With a predefined Hue granularity of 1536, we avoid floating point arithmetic.

            Hue *= 256;
            // Negative hues wrap up by a full circle. Magenta (255, 0, 255) gives -1, times 256 is
            // -256, plus 1536 is 1280. A value just below 0 can round to 1536, which the
            // constructor accepts.
            if (Hue < 0)
            {
                Hue += MaxHue;
            }

            return new HiResHsvColor((int)Math.Round(Hue), (int)Math.Round(Saturation * 255), (int)Math.Round(Value * 255));
        }

        public RgbColor ToRgb()
        {
            int[] rgb = this.ToRgbLevels();

            // ToRgbLevels does not clamp: a saturation above 255, for example, makes p negative.
            // So each level is pinned to 0..255 here.
            for (int i = 0; i < 3; i++)
            {
                if (rgb[i] < 0)
                {
                    rgb[i] = 0;
                }
                else if (rgb[i] > 255)
                {
                    rgb[i] = 255;
                }
            }

            return new RgbColor(rgb[0], rgb[1], rgb[2]);
        }

        public int[] ToRgbLevels()
        {
            double r = 0, g = 0, b = 0;
            // The modulo folds a hue of 1536 back to 0, which keeps the sector index below 6.
            double effectiveHue = this.Hue % MaxHue;
            double Saturation = ((double)this.Saturation) / 255;
            double Value = ((double)this.Value) / 255;

            if (Saturation == 0)
            {
                r = Value;
                g = Value;
                b = Value;
            }
            else
            {
                // The whole part picks one of six 256-step sectors and f places the hue inside it.
                // Hue 384 at full saturation and value gives h 1, f 0.5 and q 0.5, so r, g, b are
                // 0.5, 1, 0, which becomes (128, 255, 0) after rounding.
                double hf = effectiveHue / 256.0;
                int h = (int)Math.Floor(hf);
                double f = hf - h;

                double p = Value * (1.0 - Saturation);
                double q = Value * (1.0 - Saturation * f);
                double t = Value * (1.0 - Saturation * (1.0 - f));

                // A negative Hue field gives a sector that matches no case, so r, g and b stay at
                // 0.
                switch (h)
                {
                    case 0:
                        r = Value;
                        g = t;
                        b = p;
                        break;
                    case 1:
                        r = q;
                        g = Value;
                        b = p;
                        break;
                    case 2:
                        r = p;
                        g = Value;
                        b = t;
                        break;
                    case 3:
                        r = p;
                        g = q;
                        b = Value;
                        break;
                    case 4:
                        r = t;
                        g = p;
                        b = Value;
                        break;
                    case 5:
                        r = Value;
                        g = p;
                        b = q;
                        break;
                }
            }

            return new int[] { (int)Math.Round(r * 255), (int)Math.Round(g * 255), (int)Math.Round(b * 255) };
        }

        #endregion


        public override string ToString()
        {
            return String.Format("({0}, {1}, {2})", Hue, Saturation, Value);
        }
    }
}
