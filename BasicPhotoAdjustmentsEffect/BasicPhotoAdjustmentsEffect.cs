/*
 * A photo-adjustment effect plugin for Paint.NET: it declares eleven user settings, caches them
 * when rendering starts, and rewrites each pixel of every requested rectangle. The pixel pipeline
 * runs in a fixed order: color balance, black level, brightness, tone and contrast, then
 * saturation. The result is rounded and clamped to bytes, and alpha is kept. OnSetRenderInfo must
 * run before OnRender, because Render reads only the cached fields. AmplifiedColor and HSVSaturate
 * are static helpers that take a channel triple and return the adjusted triple through out
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;

namespace BasicPhotoAdjustmentsEffect
{
    /// <summary>
    /// Supplies the plugin's metadata to the host; most values are read from attributes and the
    /// version of this assembly.
    /// </summary>
    public class PluginSupportInfo
    : IPluginSupportInfo
    {
        public string Author
        {
            get
            {
                return "Alex Example";
            }
        }

        public string Copyright
        {
            get
            {
                // Indexing [0] requires the assembly to carry an AssemblyCopyrightAttribute;
                // without one this getter throws instead of returning null.
                return ((AssemblyCopyrightAttribute)this.GetType().Assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0]).Copyright;
            }
        }

        public string DisplayName
        {
            get
            {
                return ((AssemblyProductAttribute)this.GetType().Assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product;
            }
        }

        public Version Version
        {
            get
            {
                return this.GetType().Assembly.GetName().Version;
            }
        }

        public Uri WebsiteUri
        {
            get
            {
                return new Uri("http://www.getpaint.net/redirect/plugins.html");
            }
        }
    }

    /// <summary>
    /// The attribute ties this effect to the metadata class above; the constructor places it in the
    /// Photo submenu and marks it as having a dialog.
    /// </summary>
    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "BasicPhotoAdjustments")]
    public class BasicPhotoAdjustmentsEffectPlugin
    : PropertyBasedEffect
    {
        public static string StaticName
        {
            get
            {
                return "Basic Adjustments";
            }
        }

        public static System.Drawing.Image StaticIcon
        {
            get
            {
                return new Bitmap(typeof(BasicPhotoAdjustmentsEffectPlugin), "logo31.png");
            }
        }

        /// <summary>
        /// The order of these members is the order in which OnCreatePropertyCollection adds the
        /// properties, which fixes the layout of the generated dialog.
        /// </summary>
        public enum PropertyNames
        {
            Amount1,
            Amount2,
            Amount3,
            Amount4,
            Amount5,
            Amount6,
            Amount7,
            Amount8,
            Amount9,
            Amount10,
            Amount11
        }

        /// <summary>
        /// Cached copies of the token values, written by OnSetRenderInfo and read by Render; no
        /// rendering code writes them.
        /// </summary>
        private bool Amount2;
        private bool Amount3;
        private bool Amount4;
        private int Amount5;
        private int Amount6;
        private int Amount7;
        private int Amount8;
        private bool Amount10;
        private bool Amount11;


        /// <summary>
        /// The color is kept unpacked as ColorBgra, while the property stores it as a packed opaque
        /// int in the range 0 to 0xffffff.
        /// </summary>
        ColorBgra Amount1 = ColorBgra.FromBgr(0, 0, 0);
        int Amount9 = 100;
        /// <summary>
        /// Used only when the Review box is ticked, to copy the source to the destination
        /// unchanged.
        /// </summary>
        private UnaryPixelOps.Identity Nop = new UnaryPixelOps.Identity();


        public BasicPhotoAdjustmentsEffectPlugin()
        : base(StaticName, StaticIcon, SubmenuNames.Photo, EffectFlags.Configurable)
        {
        }


        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();
            // The default color is the current primary color forced to full alpha, packed so it
            // fits the 0 to 0xffffff range.
            props.Add(new Int32Property(PropertyNames.Amount1, ColorBgra.ToOpaqueInt32(ColorBgra.FromBgra(base.EnvironmentParameters.PrimaryColor.B, base.EnvironmentParameters.PrimaryColor.G, base.EnvironmentParameters.PrimaryColor.R, 255)), 0, 0xffffff));
            props.Add(new BooleanProperty(PropertyNames.Amount2, false));
            props.Add(new BooleanProperty(PropertyNames.Amount3, false));
            props.Add(new BooleanProperty(PropertyNames.Amount4, false));
            props.Add(new Int32Property(PropertyNames.Amount5, 0, -100, 100));
            props.Add(new Int32Property(PropertyNames.Amount6, 0, -100, 100));
            props.Add(new Int32Property(PropertyNames.Amount7, 0, -90, 90));
            props.Add(new Int32Property(PropertyNames.Amount8, 0, -90, 90));
            props.Add(new Int32Property(PropertyNames.Amount9, 100, 0, 200));
            props.Add(new BooleanProperty(PropertyNames.Amount10, false));
            props.Add(new BooleanProperty(PropertyNames.Amount11, false));
            return new PropertyCollection(props);
        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo configUI = CreateDefaultConfigUI(props);

            configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.DisplayName, "Color Balance");
            // Shows the packed int as a color wheel instead of a numeric slider.
            configUI.SetPropertyControlType(PropertyNames.Amount1, PropertyControlType.ColorWheel);

            // An empty display name with a Description renders each boolean as a bare checkbox
            // whose label is the description text.
            configUI.SetPropertyControlValue(PropertyNames.Amount2, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount2, ControlInfoPropertyNames.Description, "Enable");

            configUI.SetPropertyControlValue(PropertyNames.Amount3, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount3, ControlInfoPropertyNames.Description, "Color as Gray Target");

            configUI.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.Description, "Preserve Highlights");

            configUI.SetPropertyControlValue(PropertyNames.Amount5, ControlInfoPropertyNames.DisplayName, "Brightness");
            configUI.SetPropertyControlValue(PropertyNames.Amount6, ControlInfoPropertyNames.DisplayName, "Black Level");
            configUI.SetPropertyControlValue(PropertyNames.Amount7, ControlInfoPropertyNames.DisplayName, "Tone (Dark / Bright)");
            configUI.SetPropertyControlValue(PropertyNames.Amount8, ControlInfoPropertyNames.DisplayName, "Contrast");
            configUI.SetPropertyControlValue(PropertyNames.Amount9, ControlInfoPropertyNames.DisplayName, "Saturation");
            configUI.SetPropertyControlValue(PropertyNames.Amount10, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount10, ControlInfoPropertyNames.Description, "HSV Saturation");
            configUI.SetPropertyControlValue(PropertyNames.Amount11, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount11, ControlInfoPropertyNames.Description, "Review");
            return configUI;
        }

        /// <summary>
        /// Copies every token value into a field before the base call, so that all rendering passes
        /// see one consistent set of settings.
        /// </summary>
        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            Amount1 = ColorBgra.FromOpaqueInt32(((Int32Property)newToken.GetProperty(PropertyNames.Amount1)).Value);
            Amount2 = ((BooleanProperty)newToken.GetProperty(PropertyNames.Amount2)).Value;
            Amount3 = ((BooleanProperty)newToken.GetProperty(PropertyNames.Amount3)).Value;
            Amount4 = ((BooleanProperty)newToken.GetProperty(PropertyNames.Amount4)).Value;
            Amount5 = ((Int32Property)newToken.GetProperty(PropertyNames.Amount5)).Value;
            Amount6 = ((Int32Property)newToken.GetProperty(PropertyNames.Amount6)).Value;
            Amount7 = ((Int32Property)newToken.GetProperty(PropertyNames.Amount7)).Value;
            Amount8 = ((Int32Property)newToken.GetProperty(PropertyNames.Amount8)).Value;
            Amount9 = ((Int32Property)newToken.GetProperty(PropertyNames.Amount9)).Value;
            Amount10 = ((BooleanProperty)newToken.GetProperty(PropertyNames.Amount10)).Value;
            Amount11 = ((BooleanProperty)newToken.GetProperty(PropertyNames.Amount11)).Value;

            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        /// <summary>
        /// The host can split the selection into rectangles; each rectangle from startIndex up to
        /// startIndex + length is rendered on its own.
        /// </summary>
        protected override void OnRender(Rectangle[] rois, int startIndex, int length)
        {
            for (int i = startIndex; i < (startIndex + length); i++)
            {
                Render(DstArgs.Surface, SrcArgs.Surface, rois[i]);
            }
        }

        private void Render(Surface dst, Surface src, Rectangle rect)
        {
            // Review mode skips all adjustments and copies the source pixels through the identity
            // op.
            if (Amount11)
            {
                Nop.Apply(dst, src, rect);
                return;
            }

            ColorBgra Lum = new ColorBgra();
            // The locals below shadow the fields as doubles, so the later arithmetic avoids
            // integer division.
            ColorBgra Col = Amount1;

            // Boolean Values
            bool Balance = Amount2;
            bool Gray = Amount3;
            bool Precise = Amount4;

            double Amount5 = this.Amount5;
            double Amount6 = this.Amount6;
            double Amount7 = this.Amount7;
            double Amount8 = this.Amount8;
            double Amount9 = this.Amount9;

            // Above 100 the slider is tripled: 150 becomes 250 and then a factor of 2.5, while 50
            // becomes 0.5 and 100 becomes 1.0, which skips saturation.
            if (Amount9 > 100)
            {
                Amount9 = (Amount9 - 100) * 3 + 100;
            }
            Amount9 = Amount9 / 100;

            // Built from the raw field, not the rescaled local: 150 gives 0.5 and then 1.5 after
            // tripling, and 50 gives -0.5.
            double HsvSaturation = (double)this.Amount9 / 100 - 1;
            if (HsvSaturation > 0)
                HsvSaturation *= 3;

            bool UseHsv = Amount10;

            // Maps -100..100 to a factor of 0..2; for example 20 gives 1.2.
            double Brightness = Amount5;
            Brightness += 100.0;
            Brightness /= 100.0;

            // color balance 

            byte lr = Col.R;
            byte lg = Col.G;
            byte lb = Col.B;
            // The 0.001 offset keeps the average and the ratios finite when the chosen color is
            // black or lacks a channel.
            double lr2 = lr + 0.001;
            double lg2 = lg + 0.001;
            double lb2 = lb + 0.001;
            // Each channel's ratio to the mean of the color: for (R200,G100,B0), rr is about 2.0,
            // gg is 1.0 and bb is near zero.
            double lavg = (lr2 + lg2 + lb2) / 3.0;
            double rr = (lr2 / lavg);
            double gg = (lg2 / lavg);
            double bb = (lb2 / lavg);

            // Contrast Table -------------------------------------

            int[] Contrast = new int[2551];

            // A 2551-entry lookup indexed by the pixel's channel average times ten, rebuilt on
            // each Render call from the current tone and contrast.
            for (int i = 0; i < 2551; i++)
            {
                // Tone
                double BalancePower = 1.0 - Amount7 / 100.0;
                // Positive tone gives an exponent below 1 and lifts values; at 50 the exponent is
                // 0.5, so 255 maps to 2550·0.1^0.5 ≈ 806. At -50 the exponent is 2 and 255 maps to
                // 25.5.
                if (Amount7 < 0.0)
                    BalancePower = (1.0 / (1.0 - (-Amount7) / 100.0));

                double Val = i;
                if (Amount7 != 0)
                    Val = 2550 * Math.Pow((Val / 2550), BalancePower);

                // Contrast
                double SplitPower = 1.0 / (1.0 - Amount8 / 100.0);
                if (Amount8 < 0.0)
                    SplitPower = 1.0 - (-Amount8) / 100;

                // Applies an S-curve around the midpoint 1275. At contrast 50 the exponent is 2,
                // so 255 becomes 1275·0.2² = 51, and the upper half is mirrored so values are
                // pushed apart; negative contrast pulls them together.
                if (Amount8 != 0.0)
                {
                    if (Val < 1275.0)
                    {
                        Val = 1275.0 * Math.Pow(Val / 1275.0, SplitPower);
                    }
                    else
                    {
                        Val = 2550.0 - 1275.0 * Math.Pow((2550 - Val) / 1275, SplitPower);
                    }
                }
                // Truncated to int, so table values are whole tenths of a channel level.
                Contrast[i] = (int)Val;
            }

            for (int y = rect.Top; y < rect.Bottom; y++)
            {
                for (int x = rect.Left; x < rect.Right; x++)
                {
                    Lum = src[x, y];

                    // The 0.1 offset keeps the averages used as divisors below from being zero on
                    // black pixels.
                    double LumR = Lum.R + 0.1;
                    double LumG = Lum.G + 0.1;
                    double LumB = Lum.B + 0.1;
                    byte LumA = Lum.A;

                    // The unbalanced channels are kept for the highlight-preserving blend.
                    double res1 = LumR;
                    double res2 = LumG;
                    double res3 = LumB;

                    if (Balance)
                    {
                        double avg = (LumR + LumG + LumB) / 3.0;
                        // Multiplying tints the pixel toward the chosen color; dividing (gray
                        // target) removes that cast, treating the color as what should become
                        // neutral.
                        if (!Gray)
                        {
                            LumR *= rr;
                            LumG *= gg;
                            LumB *= bb;
                        }
                        else
                        {
                            LumR /= rr;
                            LumG /= gg;
                            LumB /= bb;
                        }

                        // Above an average of 155 the result is blended back toward the original,
                        // reaching about the original value at an average of 255, so highlights
                        // keep their tint.
                        if (Precise && avg > 155)
                        {
                            double avg_percent = (avg - 155) / 100.0;
                            LumR = Utility.Lerp(LumR, res1, avg_percent);
                            LumG = Utility.Lerp(LumG, res2, avg_percent);
                            LumB = Utility.Lerp(LumB, res3, avg_percent);
                        }

                        // Division by a near-zero ratio in gray-target mode can produce huge
                        // values, so the balanced channels are clamped to 0..255 here.
                        if (LumR < 0)
                            LumR = 0;
                        if (LumG < 0)
                            LumG = 0;
                        if (LumB < 0)
                            LumB = 0;

                        if (LumR > 255)
                            LumR = 255;
                        if (LumG > 255)
                            LumG = 255;
                        if (LumB > 255)
                            LumB = 255;
                    }

                    // Black Level
                    if (Amount6 != 0)
                    {
                        // Lowers the average by amt·Amount6, where amt shrinks to zero at white:
                        // with Amount6 50 and an average of 100, amt is 155/205 ≈ 0.756 and the
                        // average becomes about 62.2. White stays fixed, and negative values lift
                        // the darks.
                        double avg = (LumB + LumG + LumR) / 3.0;
                        double amt = (255.0 - avg) / (255.0 - Amount6);

                        double newavg = avg - amt * Amount6;

                        // Scales each channel by its share of the average so the hue ratios
                        // survive the shift.
                        double rper = (LumR / avg);
                        double gper = (LumG / avg);
                        double bper = (LumB / avg);
                        LumR = newavg * rper;
                        LumG = newavg * gper;
                        LumB = newavg * bper;

                        // A negative target average would give negative channels, so the pixel
                        // becomes black instead.
                        if (newavg < 0)
                        {
                            LumR = 0;
                            LumG = 0;
                            LumB = 0;
                        }
                    }

                    // Brightness
                    if (Amount5 != 0)
                    {
                        // Values above 1 go through the highlight roll-off in AmplifiedColor
                        // rather than a plain multiply.
                        AmplifiedColor(LumR, LumG, LumB, Brightness, out LumR, out LumG, out LumB);
                    }

                    // Tone (Dark / Bright) and Contrast
                    if (Amount7 != 0 || Amount8 != 0)
                    {
                        // Channel average times ten, clamped to the table range 0..2550.
                        double avg = (LumB + LumG + LumR) * 10.0 / 3.0;
                        if (avg < 0)
                        {
                            avg = 0;
                        }
                        if (avg > 2550)
                        {
                            avg = 2550;
                        }
                        // The ratio of the mapped average to the current average becomes one gain
                        // that is applied to all three channels.
                        double Con = Contrast[(int)avg] / avg;
                        AmplifiedColor(LumR, LumG, LumB, Con, out LumR, out LumG, out LumB);
                    }

                    // Saturation + HSV Saturation
                    if (Amount9 != 1)
                    {
                        // HSV mode uses the raw-field HsvSaturation amount; the other branch
                        // scales each channel's distance from BT.601 luma by Amount9.
                        if (UseHsv)
                        {
                            HSVSaturate(LumR, LumG, LumB, HsvSaturation, out LumR, out LumG, out LumB);
                        }
                        else
                        {
                            // YCbCr / YUV
                            double gray = 0.114 * LumB + 0.587 * LumG + 0.299 * LumR;
                            LumR = gray + (LumR - gray) * Amount9;
                            LumG = gray + (LumG - gray) * Amount9;
                            LumB = gray + (LumB - gray) * Amount9;
                        }
                    }

                    // All stages work in unclamped doubles; clamping happens only here, and the
                    // source alpha is restored.
                    Lum.R = Utility.ClampToByte(Math.Round(LumR, 0));
                    Lum.G = Utility.ClampToByte(Math.Round(LumG, 0));
                    Lum.B = Utility.ClampToByte(Math.Round(LumB, 0));
                    Lum.A = LumA;

                    dst[x, y] = Lum;
                }
            }
        }

        /// <summary>
        /// Multiplies by Amount. If that would push the brightest channel past 255, it first scales
        /// so the brightest channel is exactly 255, then applies the remaining gain to each
        /// channel's headroom toward 255.
        /// </summary>
        public static void AmplifiedColor(double r, double g, double b, double Amount, out double r1, out double g1, out double b1)
        {

            r1 = r * Amount;
            g1 = g * Amount;
            b1 = b * Amount;

            // Gains of 1 or less are only multiplied; a zero maximum gives an infinite ratio, so
            // this branch is skipped.
            if (Amount > 1.0)
            {
                double max = Math.Max(r, Math.Max(g, b));
                double ratio = 255.0 / max;
                // Worked example: (200,100,50) at 1.5. The ratio is 1.275 and a1 ≈ 1.176, giving
                // (255,127.5,63.75) first. Adding the headroom gain of 0.176 yields about
                // (255,150,97.5).
                if (Amount > ratio)
                {
                    double a1 = Amount / ratio;
                    r1 = r * ratio;
                    g1 = g * ratio;
                    b1 = b * ratio;

                    double dr = 255.0 - r1;
                    double dg = 255.0 - g1;
                    double db = 255.0 - b1;

                    double rp = dr * a1 - dr;
                    double gp = dg * a1 - dg;
                    double bp = db * a1 - db;

                    r1 = r1 + rp;
                    g1 = g1 + gp;
                    b1 = b1 + bp;

                }
            }
        }

        /// <summary>
        /// Keeps the largest channel fixed and moves the smallest and middle channels away from or
        /// toward it. Amount is the relative change in saturation, so 0.5 means 50 percent more.
        /// </summary>
        public static void HSVSaturate(double r, double g, double b, double Amount, out double r1, out double g1, out double b1)
        {
            r1 = r;
            g1 = g;
            b1 = b;

            double max = Math.Max(Math.Max(r, g), b);
            double min = Math.Min(Math.Min(r, g), b);
            // max2 is the middle channel: the larger of the two channels that are not the maximum,
            // with the blue-is-max case covered by the default.
            double max2 = Math.Max(r, g);
            if (r == max)
                max2 = Math.Max(g, b);
            if (g == max)
                max2 = Math.Max(r, b);

            double d = max - min;
            double sat = 0;
            if (max > 0) sat = d / max;
            // Example (200,100,50) with Amount 0.5: sat goes from 0.75 to 1.125, which is clamped
            // below.
            sat = sat + (sat * Amount);

            if (min == 0 && Amount > 0)
                sat = 1.0;

            // On clamping, Amount is reset to the gain that exactly reaches full saturation
            // (200/150 - 1 ≈ 0.333), so the middle channel moves in proportion.
            if (sat > 1.0)
            {
                sat = 1.0;
                Amount = ((max / (max - min)) - 1);
            }

            // Recomputes for the middle channel: in the example, its sat of 0.5 becomes 0.667,
            // giving about 66.7 against a new minimum of 0.
            double new_min = max - (max * sat);
            d = max - max2;
            sat = 0;
            if (max > 0) sat = d / max;
            sat = sat + (sat * Amount);

            if (max2 == 0 && Amount > 0)
                sat = 1.0;

            double new_max2 = max - (max * sat);

            // Channels are matched by value; when one channel equals both max2 and min, the later
            // min assignment wins.
            r1 = max;
            if (r == max2) r1 = new_max2;
            if (r == min) r1 = new_min;

            g1 = max;
            if (g == max2) g1 = new_max2;
            if (g == min) g1 = new_min;

            b1 = max;
            if (b == max2) b1 = new_max2;
            if (b == min) b1 = new_min;

        }

    }
}
