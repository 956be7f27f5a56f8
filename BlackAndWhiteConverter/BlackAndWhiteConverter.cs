/*
 * Converts each pixel to one gray level, a weighted mix of its red, green and blue set by the
 * channel mixer color. It then shifts the black and white levels, reshapes tone and contrast, and
 * can map the gray onto a tint color. The settings are declared as properties and laid out in the
 * dialog, then OnSetRenderInfo copies them into fields that Render reads. OnRender calls Render
 * once per rectangle. Render first builds lookup tables indexed by gray times ten, using only the
 * settings, then walks the pixels and keeps each pixel's alpha.
 */
using System;
using System.Collections.Generic;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;
using System.Drawing;
using System.Windows.Forms;

namespace BlackAndWhiteConverter
{
    public class BlackAndWhiteConverter
        : PropertyBasedEffect
    {
        public static string StaticName
        {
            get
            {
                return "Black and White Converter";
            }
        }

        public static Bitmap StaticImage
        {
            get
            {
                return new Bitmap(typeof(BlackAndWhiteConverter), "EffectPluginIcon.png");
            }
        }
        public enum PropertyNames
        {
            Amount1,             // Channel Mixer
            Amount3,             // White Intensity          
            Amount4,             // Black Intensity
            Amount5,             // Tone
            Amount6,             // Contrast
            Amount7,             // Tint
            Amount8,
            Amount9
        }
        public BlackAndWhiteConverter()
            : base(BlackAndWhiteConverter.StaticName, BlackAndWhiteConverter.StaticImage, SubmenuNames.Photo, EffectFlags.Configurable)
        {
        }

        
        /// <summary>
        /// These fields are overwritten from the token in OnSetRenderInfo before rendering, so
        /// Render sees the token's values rather than these initializers.
        /// </summary>
        int Amount3 = 0; // Slider control for White Level (-100,100)
        int Amount4 = 0; // Slider control for Black Level (-100,100)
        int Amount5 = 0; // Slider control for Tone (Dark / Bright) (-90,90)
        int Amount6 = 0; // Slider control for Contrast (-90,90)

        ColorBgra Amount1 = ColorBgra.FromBgr(0, 0, 0); // Black and White Channel Selections 
        ColorBgra Amount7 = ColorBgra.FromBgr(0, 0, 0); // Tint

        bool Amount8 = false; //Use Tint - checkbox to turn on and off.
        bool Amount9 = true; //Sample Hue and Saturation Only - checkbox to turn on and off - default == on (true)

        protected override PropertyCollection OnCreatePropertyCollection()
        {

            List<Property> props = new List<Property>();

            // Colors are stored as opaque 24-bit integers, hence the 0 to 0xffffff range. The
            // default weights R76, G150 and B29 sum to 255 and are about 255 times the 0.299,
            // 0.587 and 0.114 luma factors used later, so the default mix gives standard
            // luminance.
            props.Add(new Int32Property(PropertyNames.Amount1, ColorBgra.ToOpaqueInt32(ColorBgra.FromBgra(29, 150, 76, 255)), 0x000000, 0xffffff));
            props.Add(new Int32Property(PropertyNames.Amount3, 0, -100, 100));
            props.Add(new Int32Property(PropertyNames.Amount4, 0, -100, 100));
            // Tone and contrast stop at plus or minus 90 because Render divides by 1 minus the
            // value over 100. At 90 the divisor is 0.1 and the exponent reaches 10, while 100
            // would divide by zero.
            props.Add(new Int32Property(PropertyNames.Amount5, 0, -90, 90));
            props.Add(new Int32Property(PropertyNames.Amount6, 0, -90, 90));
            props.Add(new Int32Property(PropertyNames.Amount7, ColorBgra.ToOpaqueInt32(ColorBgra.FromBgra(
                    EnvironmentParameters.PrimaryColor.B,
                    EnvironmentParameters.PrimaryColor.G,
                    EnvironmentParameters.PrimaryColor.R,
                    255
                    )), 0x000000, 0xffffff));
            props.Add(new BooleanProperty(PropertyNames.Amount8, false));
            props.Add(new BooleanProperty(PropertyNames.Amount9, true )); // Sample Saturation Only enabled by default.
            return new PropertyCollection(props);
        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo configUI = CreateDefaultConfigUI(props);
            configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.DisplayName, "Channel Mixer");
            configUI.SetPropertyControlType(PropertyNames.Amount1, PropertyControlType.ColorWheel);
            configUI.SetPropertyControlValue(PropertyNames.Amount3, ControlInfoPropertyNames.DisplayName, "White Level");
            configUI.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.DisplayName, "Black Level");
            configUI.SetPropertyControlValue(PropertyNames.Amount5, ControlInfoPropertyNames.DisplayName, "Tone (Dark / Bright)");
            configUI.SetPropertyControlValue(PropertyNames.Amount6, ControlInfoPropertyNames.DisplayName, "Contrast");
            configUI.SetPropertyControlValue(PropertyNames.Amount7, ControlInfoPropertyNames.DisplayName, "Tint");
            configUI.SetPropertyControlType(PropertyNames.Amount7, PropertyControlType.ColorWheel);
            configUI.SetPropertyControlValue(PropertyNames.Amount8, ControlInfoPropertyNames.DisplayName, string.Empty); //Use Tint - checkbox to turn on and off.
            configUI.SetPropertyControlValue(PropertyNames.Amount8, ControlInfoPropertyNames.Description, "Enable"); //Use Tint

            configUI.SetPropertyControlValue(PropertyNames.Amount9, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount9, ControlInfoPropertyNames.Description, "Pick hue and saturation only");

           return configUI;
        }

        /// <summary>
        /// The casts must match the property types created in OnCreatePropertyCollection, and the
        /// colors are unpacked back from their opaque integers.
        /// </summary>
        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            Amount1 = ColorBgra.FromOpaqueInt32(((Int32Property)newToken.GetProperty(PropertyNames.Amount1)).Value);
            Amount3 = ((Int32Property)newToken.GetProperty(PropertyNames.Amount3)).Value;
            Amount4 = ((Int32Property)newToken.GetProperty(PropertyNames.Amount4)).Value;
            Amount5 = ((Int32Property)newToken.GetProperty(PropertyNames.Amount5)).Value;
            Amount6 = ((Int32Property)newToken.GetProperty(PropertyNames.Amount6)).Value;
            Amount7 = ColorBgra.FromOpaqueInt32(((Int32Property)newToken.GetProperty(PropertyNames.Amount7)).Value);
            Amount8 = ((BooleanProperty)newToken.GetProperty(PropertyNames.Amount8)).Value;
            Amount9 = ((BooleanProperty)newToken.GetProperty(PropertyNames.Amount9)).Value;
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        /// <summary>
        /// Handles only rois[startIndex] through rois[startIndex + length - 1], each rectangle on
        /// its own.
        /// </summary>
        protected override void OnRender(Rectangle[] rois, int startIndex, int length)
        {
            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Render(DstArgs.Surface, SrcArgs.Surface, rois[i]);
            }
        }

        void Render(Surface dst, Surface src, Rectangle rect)
        {
            byte r, g, b, a;
            
            double red, green, blue;

            double redIn, greenIn, blueIn;
            double redOut, greenOut, blueOut;

            double brightness;
            double toneExponent;
            double percentage;
            double contrastExponent;
            double p;

            ColorBgra Q;

            bool useTint = Amount8;

            bool hueSatOnly = Amount9;

            double white = Amount3;
            double black = Amount4;
            double tone = Amount5;
            double contrast = Amount6;

            // ---- Contrast/Brightness Function ---- 

            double cbMult = white + 100;
            // White level becomes a gain from 0 to 2. At -100 everything turns black, and at 100
            // the gray is doubled before it is clamped to 255.
            cbMult /= 100;

            // ---- End Contrast/Brightness Function ----

            // ---- Channel Mixer Function ----

            ColorBgra color = Amount1;
            redIn = color.R;
            greenIn = color.G;
            blueIn = color.B;
            // An all-black mixer would make the weight sum zero, and the per-pixel normalization
            // would divide by it, so it falls back to equal weights.
            if ((redIn + greenIn + blueIn) == 0)
            {
                redIn = 1;
                greenIn = 1;
                blueIn = 1;
            }

            ColorBgra tcolor = Amount7;
            redOut = tcolor.R;
            greenOut = tcolor.G;
            blueOut = tcolor.B;
            if ((redOut + greenOut + blueOut) == 0)
            {
                redOut = 1;
                greenOut = 1;
                blueOut = 1;
            }

            if (redOut == greenOut && greenOut == blueOut) { useTint = false; } // no tint possible set it to off
            if (useTint)
            {
                if (hueSatOnly)
                {
                    // Keeps only the tint's hue and saturation by scaling its brightest channel to
                    // 100. For example, (200, 100, 50) becomes (100, 50, 25).
                    double maxValue = Math.Max(redOut, Math.Max(greenOut, blueOut));
                    double maxOut = 100;
                    double mult = maxOut / maxValue;
                    redOut *= mult;
                    greenOut *= mult;
                    blueOut *= mult;
                }
            }
            if (redOut == greenOut && greenOut == blueOut) { useTint = false; } // no tint possible set it to off

            // Grayscale Intencity Coefficient
            double grayScale = (0.114 * blueOut + 0.587 * greenOut + 0.299 * redOut);

            // grayScale is the tint's own luma; for (100, 50, 25) it is 29.9 + 29.35 + 2.85 =
            // 62.1. Below that gray level each channel rises linearly from 0 to the tint channel,
            // so red's slope here is 100 / 62.1, about 1.61.
            double grayMultiplierR = redOut / grayScale;
            double grayMultiplierG = greenOut / grayScale;
            double grayMultiplierB = blueOut / grayScale;

            // Above the tint's luma each channel runs linearly from the tint channel to 255. Red's
            // slope is (255 - 100) / (255 - 62.1), about 0.80, so black and white stay fixed and
            // the tint's luma lands exactly on the tint.
            double highLightMultiplierR = (255f - redOut) / (255f - grayScale);
            double highLightMultiplierG = (255f - greenOut) / (255f - grayScale);
            double highLightMultiplierB = (255f - blueOut) / (255f - grayScale);
            // ---- End Channel Mixer ----

            int[] adjustments = new int[2551];
            // Index z is gray in tenths, from 0 to 2550. Each entry applies the tone curve and
            // then the contrast curve, and the truncated result can index the tint tables.
            for (int z = 0; z < 2551; z++)
            {
                // Tone 50 gives exponent 0.5, which lifts the midtones, and tone -50 gives
                // exponent 2, which darkens them. The ends 0 and 2550 stay fixed.
                toneExponent = 1 - (tone / 100);
                if (tone < 0) { toneExponent = 1 / (1 - ((-tone) / 100)); }
                percentage = z;
                if (tone != 0) { percentage = 2550 * Math.Pow(percentage / 2550, toneExponent); }
                // Contrast bends each half around the midpoint 1275, with the upper half mirrored.
                // Contrast 50 gives exponent 2, so z = 637 maps to about 1275 * 0.4996^2 = 318.
                // Negative contrast gives an exponent below 1 and flattens the curve instead.
                contrastExponent = 1 / (1 - (contrast / 100));
                if (contrast < 0) { contrastExponent = 1 - ((-contrast) / 100); }
                if (contrast != 0)
                {
                    if (percentage < 1275)
                    {
                        percentage = 1275 * Math.Pow(percentage / 1275, contrastExponent);
                    }
                    else
                    {
                        percentage = 2550 - (1275 * Math.Pow((2550 - percentage) / 1275, contrastExponent));
                    }
                }
                adjustments[z] = (int)percentage;
            }

            int[] grayValsR = new int[2551];
            // These per-channel tables apply the two linear segments above. The green and blue
            // loops repeat this with their own multipliers.
            for (int x = 0; x < 2551; x++)
            {
                double gval = x;
                gval /= 10;
                if (gval <= grayScale)
                {
                    gval *= grayMultiplierR;
                }
                else
                {
                    gval = (gval - grayScale) * highLightMultiplierR + redOut;
                }
                grayValsR[x] = (int)Math.Round(gval, 0);
            }

            int[] grayValsG = new int[2551];
            for (int x = 0; x < 2551; x++)
            {
                double gval = x;
                gval /= 10;
                if (gval <= grayScale)
                {
                    gval *= grayMultiplierG;
                }
                else
                {
                    gval = (gval - grayScale) * highLightMultiplierG + greenOut;
                }
                grayValsG[x] = (int)Math.Round(gval, 0);
            }

            int[] grayValsB = new int[2551];
            for (int x = 0; x < 2551; x++)
            {
                double gval = x;
                gval /= 10;
                if (gval <= grayScale)
                {
                    gval *= grayMultiplierB;
                }
                else
                {
                    gval = (gval - grayScale) * highLightMultiplierB + blueOut;
                }
                grayValsB[x] = (int)Math.Round(gval, 0);
            }

            for (int y = rect.Top; y < rect.Bottom; y++)
            {
                for (int x = rect.Left; x < rect.Right; x++)
                {
                    Q = src[x, y];
                    r = Q.R;
                    g = Q.G;
                    b = Q.B;
                    a = Q.A;

                    red = redIn / 255f;
                    green = greenIn / 255f;
                    blue = blueIn / 255f;

                    red *= r;
                    green *= g;
                    blue *= b;

                    // Dividing by the weight sum over 765 makes the weights act as fractions. With
                    // the default sum of 255, brightness is 1/3 and the result is (76r + 150g +
                    // 29b) / 255, which is 255 for white.
                    brightness = (redIn + greenIn + blueIn);

                    brightness /= 765;

                    percentage = (red + green + blue) / 3;

                    double blackFactor;
                    percentage /= brightness;

                    // The amount removed falls to zero at 255, so white is untouched. Black 50
                    // takes about 62 off pure black, which is then clamped to 0, while black -50
                    // raises pure black to about 42.
                    if (black != 0)
                    {
                        blackFactor = (255 - percentage) / (255 - black);
                        percentage -= blackFactor * black;
                        if (percentage < 0) percentage = 0;
                    }

                    if (white != 0)
                    {
                        percentage *= cbMult;
                        if (percentage > 255)
                        {
                            percentage = 255;
                        }
                    }

                    // percentage stays within 0 to 255 here, so p from 0 to 2550 fits the table
                    // indexes.
                    p = percentage * 10;

                    if (tone != 0 || contrast != 0)
                    {
                        // With tone and contrast both zero the table is the identity, so skipping
                        // it keeps p's fractional tenths.
                        p = adjustments[(int)p];
                    }

                    if (useTint)
                    {
                        // The Out variables are reused as this pixel's output, because the tint is
                        // already baked into the tables.
                        redOut = grayValsR[(int)p];
                        greenOut = grayValsG[(int)p];
                        blueOut = grayValsB[(int)p];
                    }

                    else
                    {
                        // Without tint, all three channels get the same gray, rounded from tenths
                        // back to a level from 0 to 255.
                        percentage = Math.Round(p / 10, 0);
                        redOut = percentage;
                        greenOut = percentage;
                        blueOut = percentage;
                    }

                    Q = ColorBgra.FromBgra(Utility.ClampToByte(blueOut), Utility.ClampToByte(greenOut), Utility.ClampToByte(redOut), a);
                    dst[x, y] = Q;
                }
            }
        }
    }
}
