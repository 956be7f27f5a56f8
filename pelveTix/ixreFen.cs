/*
 * Adds a color-balance adjustment to Paint.NET. Three sliders from -100 to 100 push pixels toward
 * one color of each opposing pair, a radio choice targets highlights, midtones or shadows, and a
 * checkbox switches between independent per-channel curves and curves set relative to the other
 * sliders. Paint.NET builds the properties and dialog first. OnSetRenderInfo then copies the
 * chosen values into private fields, and OnRender sends each assigned rectangle through Render.
 * Render rewrites R, G and B of every source pixel, keeps its alpha, and writes it to the same
 * position in the destination.
 */
using System;
using System.Collections.Generic;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;
using PaintDotNet.IndirectUI;
using System.Drawing;

namespace pelveTix
{
    public class PluginSupportInfo : IPluginSupportInfo
    {
        public string Author
        {
            get
            {
                return "tallaria";
            }
        }

        public string Copyright
        {
            get
            {
                // Requires the assembly to carry an AssemblyCopyrightAttribute, because element
                // [0] of the lookup is read directly; Product below has the same requirement.
                return ((System.Reflection.AssemblyCopyrightAttribute)GetType().Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false)[0]).Copyright;
            }
        }

        public string DisplayName
        {
            get
            {
                return ((System.Reflection.AssemblyProductAttribute)GetType().Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false)[0]).Product;
            }
        }

        public Version Version
        {
            get
            {
                return GetType().Assembly.GetName().Version;
            }
        }

        public Uri WebsiteUri
        {
            get
            {
                return new Uri("http://plugins.example/");
            }
        }
    }

    /// <summary>
    /// Links the support-info class to the effect and files the effect under the Adjustments
    /// category.
    /// </summary>
    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "ixreFen")]
    [EffectCategory(EffectCategory.Adjustment)]
    public class pelveTixPlugin : PropertyBasedEffect
    {
        public static string StaticName
        {
            get
            {
                return "IxroVan+";
            }
        }

        public static Image StaticIcon
        {
            get
            {
                // Loads the embedded resource colorb.png, found through the namespace of
                // pelveTixPlugin; each access builds a new Bitmap.
                return new Bitmap(typeof(pelveTixPlugin), "colorb.png");
            }
        }

        /// <summary>
        /// Passes the name and icon, no submenu, and Configurable so that a settings dialog is
        /// offered for the effect.
        /// </summary>
        public pelveTixPlugin() : base(StaticName, StaticIcon, null, EffectFlags.Configurable) { }

        /// <summary>
        /// These member names are the property keys shared by OnCreatePropertyCollection,
        /// OnCreateConfigUI and OnSetRenderInfo, so a rename must be matched in all three.
        /// </summary>
        public enum PropertyNames
        {
            Amount1,
            Amount2,
            Amount3,
            Amount4,
            Amount5
        }

        /// <summary>
        /// Declaration order gives the ordinals 0, 1 and 2, which Render's switch treats as
        /// highlights, midtones and shadows.
        /// </summary>
        public enum Amount4Options
        {
            Amount4Option1,
            Amount4Option2,
            Amount4Option3,
        }

        /// <summary>
        /// Working copies of the dialog values, overwritten by OnSetRenderInfo before rendering;
        /// Render reads only these fields.
        /// </summary>
        private int Amount1 = 0;
        private int Amount2 = 0;
        private int Amount3 = 0;
        private byte Amount4 = 0;
        private bool Amount5 = true;

        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();

            // With all three sliders at their default of 0, every formula in Render reduces to the
            // identity curve.
            props.Add(new Int32Property(PropertyNames.Amount1, 0, -100, 100));
            props.Add(new Int32Property(PropertyNames.Amount2, 0, -100, 100));
            props.Add(new Int32Property(PropertyNames.Amount3, 0, -100, 100));
            // Radio list over Amount4Options, defaulting to the first option (highlights).
            props.Add(StaticListChoiceProperty.CreateForEnum<Amount4Options>(PropertyNames.Amount4, Amount4Options.Amount4Option1, false));
            props.Add(new BooleanProperty(PropertyNames.Amount5, true));

            return new PropertyCollection(props);
        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo control_info = CreateDefaultConfigUI(props);

            // The padding spreads the two color names toward opposite ends of the slider; negative
            // values lower the right-hand channel and positive values raise it, as traced in
            // Render.
            control_info.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.DisplayName, "Cyan                                             Red");
            control_info.SetPropertyControlValue(PropertyNames.Amount2, ControlInfoPropertyNames.DisplayName, "Magenta                                         Green");
            control_info.SetPropertyControlValue(PropertyNames.Amount3, ControlInfoPropertyNames.DisplayName, "Yellow                                           Blue");

            control_info.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.DisplayName, "Tone Balance");
            control_info.SetPropertyControlType(PropertyNames.Amount4, PropertyControlType.RadioButton);

            PropertyControlInfo Amount4Control = control_info.FindControlForPropertyName(PropertyNames.Amount4);

            // Labels follow the enum order, so they line up with cases 0, 1 and 2 in Render.
            Amount4Control.SetValueDisplayName(Amount4Options.Amount4Option1, "Highlights");
            Amount4Control.SetValueDisplayName(Amount4Options.Amount4Option2, "Midtones");
            Amount4Control.SetValueDisplayName(Amount4Options.Amount4Option3, "Shadows");

            // The display name is blanked, so the checkbox carries only the description text.
            control_info.SetPropertyControlValue(PropertyNames.Amount5, ControlInfoPropertyNames.DisplayName, "");
            control_info.SetPropertyControlValue(PropertyNames.Amount5, ControlInfoPropertyNames.Description, "Preserve Luminosity");

            return control_info;
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            Amount1 = newToken.GetProperty<Int32Property>(PropertyNames.Amount1).Value;
            Amount2 = newToken.GetProperty<Int32Property>(PropertyNames.Amount2).Value;
            Amount3 = newToken.GetProperty<Int32Property>(PropertyNames.Amount3).Value;
            // The enum value becomes its ordinal, 0 to 2, and ClampToByte keeps it within byte
            // range for Render's switch.
            Amount4 = Utility.ClampToByte((int)(newToken.GetProperty<StaticListChoiceProperty>(PropertyNames.Amount4).Value));
            Amount5 = newToken.GetProperty<BooleanProperty>(PropertyNames.Amount5).Value;

            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        protected override void OnRender(Rectangle[] rois, int startIndex, int length)
        {
            if (length == 0) return;

            // Handles only rois[startIndex] through rois[startIndex + length - 1].
            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Render(DstArgs.Surface, SrcArgs.Surface, rois[i]);
            }
        }

        /// <summary>
        /// For each pixel in rect, picks the formula by tone index and checkbox, recomputes R, G
        /// and B in double precision, and stores the pixel.
        /// </summary>
        private void Render(Surface dst, Surface src, Rectangle rect)
        {
            unsafe
            {
                double r, g, b;
                double base_r, base_g, base_b;
                double amount_r, amount_g, amount_b;
                double param_r, param_g, param_b;
                double exp_r, exp_g, exp_b;
                ColorBgra px;

                for (int y = rect.Top; y < rect.Bottom; ++y)
                {
                    for (int x = rect.Left; x < rect.Right; ++x)
                    {

                        // px starts as the source pixel, so alpha passes through unchanged.
                        px = src[x, y];
                        base_r = src[x, y].R;
                        base_g = src[x, y].G;
                        base_b = src[x, y].B;

                        // Holding the amounts as doubles makes the /100 and 255/(...) divisions
                        // below floating point.
                        amount_r = Amount1;
                        amount_g = Amount2;
                        amount_b = Amount3;

                        // An index outside 0 to 2 matches no case, and the pixel is copied
                        // unchanged.
                        switch (Amount4)
                        {
                            case 0://Hi
                                if (Amount5 != true)
                                {
                                    // Exponent 0.7^(amount/100) is 0.7 at +100 (brighter) and
                                    // about 1.43 at -100 (darker).
                                    exp_r = Math.Pow(0.7, amount_r / 100);
                                    exp_g = Math.Pow(0.7, amount_g / 100);
                                    exp_b = Math.Pow(0.7, amount_b / 100);
                                    // Negatives are zeroed only after the exponent is taken, so a
                                    // negative slider only darkens through the exponent. A
                                    // positive one also shrinks the divisor: at +100, red 128
                                    // gives 255*(128/155)^0.7 ≈ 223; at -100, 255*(128/255)^1.43 ≈
                                    // 95.
                                    if (amount_r < 0) amount_r = 0;
                                    if (amount_g < 0) amount_g = 0;
                                    if (amount_b < 0) amount_b = 0;
                                    base_r = 255 * (Math.Pow((base_r / (255 - amount_r)), exp_r));
                                    base_g = 255 * (Math.Pow((base_g / (255 - amount_g)), exp_g));
                                    base_b = 255 * (Math.Pow((base_b / (255 - amount_b)), exp_b));
                                    // The cap is needed because base/(255 - amount) exceeds 1 once
                                    // base passes 255 - amount, for example base 200 at amount
                                    // 100.
                                    if (base_r > 255) base_r = 255;
                                    if (base_g > 255) base_g = 255;
                                    if (base_b > 255) base_b = 255;
                                }
                                else
                                {
                                    // The lowest slider is the reference and its channel stays as
                                    // is. The other two are scaled by 255/(255 - own + min), which
                                    // lies between 1 and 255/55. Ties go to red, then green, so
                                    // exactly one branch runs. Example: r = 0, g = 100, b = 0
                                    // makes green 100 into 164, with blue scaled by 1.
                                    if (amount_r <= amount_g && amount_r <= amount_b)
                                    {
                                        base_g = (255 / (255 - amount_g + amount_r)) * base_g;
                                        base_b = (255 / (255 - amount_b + amount_r)) * base_b;
                                    }
                                    if (amount_g < amount_r && amount_g <= amount_b)
                                    {
                                        base_r = (255 / (255 - amount_r + amount_g)) * base_r;
                                        base_b = (255 / (255 - amount_b + amount_g)) * base_b;
                                    }
                                    if (amount_b < amount_r && amount_b < amount_g)
                                    {
                                        base_r = (255 / (255 - amount_r + amount_b)) * base_r;
                                        base_g = (255 / (255 - amount_g + amount_b)) * base_g;
                                    }
                                    if (base_r > 255) base_r = 255;
                                    if (base_g > 255) base_g = 255;
                                    if (base_b > 255) base_b = 255;
                                }
                                // The byte cast truncates toward zero; the caps keep every value
                                // within 0 to 255.
                                px.R = (byte)base_r;
                                px.G = (byte)base_g;
                                px.B = (byte)base_b;
                                break;
                            case 1://Mid
                                // Scales the amounts to -1..1 for use as exponents.
                                amount_r = amount_r / 100;
                                amount_g = amount_g / 100;
                                amount_b = amount_b / 100;
                                if (Amount5 != true)
                                {
                                    // Gamma 0.5^amount: at +1 the exponent is 0.5, so red 128
                                    // becomes 255*sqrt(128/255) ≈ 180; at -1 it is 2, giving about
                                    // 64. Because base/255 stays in 0..1 and the exponent is
                                    // positive, no clamping is needed.
                                    r = Math.Pow(0.5, amount_r);
                                    g = Math.Pow(0.5, amount_g);
                                    b = Math.Pow(0.5, amount_b);
                                    base_r = 255 * Math.Pow((base_r / 255), r);
                                    base_g = 255 * Math.Pow((base_g / 255), g);
                                    base_b = 255 * Math.Pow((base_b / 255), b);
                                }
                                else
                                {
                                    // Each nonzero slider runs its own pass in the order red,
                                    // green, blue. The slider's channel gets exponent 0.6^a, and
                                    // the other two get 0.6^(-a/2), moving them the opposite way.
                                    // Later passes work on the output of earlier ones, so the
                                    // effects compound. At a = 1 the exponents are 0.6 and about
                                    // 1.29.
                                    if (amount_r != 0)
                                    {
                                        r = Math.Pow(0.6, amount_r);
                                        g = Math.Pow(0.6, (-1 * amount_r / 2));
                                        b = Math.Pow(0.6, (-1 * amount_r / 2));
                                        base_r = 255 * Math.Pow((base_r / 255), r);
                                        base_g = 255 * Math.Pow((base_g / 255), g);
                                        base_b = 255 * Math.Pow((base_b / 255), b);
                                    }
                                    if (amount_g != 0)
                                    {
                                        r = Math.Pow(0.6, (-1 * amount_g / 2));
                                        g = Math.Pow(0.6, amount_g);
                                        b = Math.Pow(0.6, (-1 * amount_g / 2));
                                        base_r = 255 * (Math.Pow((base_r / 255), r));
                                        base_g = 255 * (Math.Pow((base_g / 255), g));
                                        base_b = 255 * (Math.Pow((base_b / 255), b));
                                    }
                                    if (amount_b != 0)
                                    {
                                        r = Math.Pow(0.6, (-1 * amount_b / 2));
                                        g = Math.Pow(0.6, (-1 * amount_b / 2));
                                        b = Math.Pow(0.6, amount_b);
                                        base_r = 255 * (Math.Pow((base_r / 255), r));
                                        base_g = 255 * (Math.Pow((base_g / 255), g));
                                        base_b = 255 * (Math.Pow((base_b / 255), b));
                                    }
                                }
                                px.R = (byte)base_r;
                                px.G = (byte)base_g;
                                px.B = (byte)base_b;
                                break;
                            case 2://Low
                                if (Amount5 != true)
                                {
                                    // A positive slider uses base 0.7, a brightening exponent
                                    // below 1; a negative one uses base 3, so after the sign is
                                    // dropped the exponent exceeds 1.
                                    param_r = (amount_r >= 0) ? 0.7 : 3;
                                    param_g = (amount_g >= 0) ? 0.7 : 3;
                                    param_b = (amount_b >= 0) ? 0.7 : 3;
                                    if (amount_r < 0) amount_r = -amount_r;
                                    if (amount_g < 0) amount_g = -amount_g;
                                    if (amount_b < 0) amount_b = -amount_b;
                                    // At -100, red 128 gives 255*(128/255)^3 ≈ 32; at +100 it
                                    // gives 255*(128/255)^0.7 ≈ 157.
                                    exp_r = Math.Pow(param_r, amount_r / 100);
                                    exp_g = Math.Pow(param_g, amount_g / 100);
                                    exp_b = Math.Pow(param_b, amount_b / 100);
                                    base_r = 255 * Math.Pow((base_r / 255), exp_r);
                                    base_g = 255 * Math.Pow((base_g / 255), exp_g);
                                    base_b = 255 * Math.Pow((base_b / 255), exp_b);
                                }
                                else
                                {
                                    // Shadows with luminosity is the mirror case: the largest
                                    // slider value is the reference. Each other channel is shifted
                                    // down by (max - own) and then stretched back to the 0..255
                                    // range. For example, with amount_r = 100 and amount_g = 0, green
                                    // 100 becomes 0 and green 255 stays 255. The tie rules again
                                    // select exactly one branch.
                                    if (amount_r >= amount_g & amount_r >= amount_b)
                                    {
                                        base_g = (255 / (255 - amount_r + amount_g)) * (base_g - amount_r + amount_g);
                                        base_b = (255 / (255 - amount_r + amount_b)) * (base_b - amount_r + amount_b);
                                    }
                                    // On ties red is the reference before green, and green before
                                    // blue.
                                    if (amount_g > amount_r & amount_g >= amount_b)
                                    {
                                        base_r = (255 / (255 - amount_g + amount_r)) * (base_r - amount_g + amount_r);
                                        base_b = (255 / (255 - amount_g + amount_b)) * (base_b - amount_g + amount_b);
                                    }
                                    if (amount_b > amount_r & amount_b > amount_g)
                                    {
                                        base_r = (255 / (255 - amount_b + amount_r)) * (base_r - amount_b + amount_r);
                                        base_g = (255 / (255 - amount_b + amount_g)) * (base_g - amount_b + amount_g);
                                    }
                                    // Only the lower bound is clamped: at base 255 the shifted
                                    // value is exactly 255 - (max - own), which the factor
                                    // restores to 255, so results cannot exceed 255.
                                    if (base_r < 0) base_r = 0;
                                    if (base_g < 0) base_g = 0;
                                    if (base_b < 0) base_b = 0;
                                }
                                px.R = (byte)base_r;
                                px.G = (byte)base_g;
                                px.B = (byte)base_b;
                                break;
                        }
                        // Every pixel in rect is written, including those from an unmatched switch
                        // value.
                        dst[x, y] = px;
                    }
                }
            }
        }
    }
}
