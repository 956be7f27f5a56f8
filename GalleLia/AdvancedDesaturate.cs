/*
 * Converts the source image to gray using user-set weights for the red, green and blue channels.
 * OnCreatePropertyCollection defines the three weights in -1..1, each defaulting to the intensity
 * of its pure primary, and OnCreateConfigUI sets their slider and up-down steps. OnSetRenderInfo
 * normalizes the weights and stores them as fixed-point integers in the red, green and blue
 * fields. OnRender relies on those fields for every pixel and writes gray values that keep the
 * source alpha.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

namespace GalleLia
{
    [EffectCategory(EffectCategory.Adjustment)]
    public class AdvancedDesaturate : PropertyBasedEffect
    {
        /// <summary>
        /// Per-channel weights in fixed point with a scale of 32768, scaled so that together they
        /// sum to about 32768.
        /// </summary>
        private int red;
        private int green;
        private int blue;

        public AdvancedDesaturate()
            : base(StaticName, StaticImage, null, EffectFlags.Configurable)
        {
        }

        public static string StaticName
        {
            get { return "Advanced Desaturate"; }
        }

        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> list = new List<Property>();
            list.Add(new DoubleProperty(PropertyName.Red, ColorBgra.FromBgr(0, 0, 255).GetIntensity(), -1, 1));
            list.Add(new DoubleProperty(PropertyName.Green, ColorBgra.FromBgr(0, 255, 0).GetIntensity(), -1, 1));
            list.Add(new DoubleProperty(PropertyName.Blue, ColorBgra.FromBgr(255, 0, 0).GetIntensity(), -1, 1));
            return new PropertyCollection(list);
        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo configUI = CreateDefaultConfigUI(props);
            foreach (PropertyName prop in new PropertyName[] { PropertyName.Red, PropertyName.Green, PropertyName.Blue })
            {
                configUI.SetPropertyControlValue(prop, ControlInfoPropertyNames.UpDownIncrement, 0.1);
                configUI.SetPropertyControlValue(prop, ControlInfoPropertyNames.SliderSmallChange, 0.01);
                configUI.SetPropertyControlValue(prop, ControlInfoPropertyNames.SliderLargeChange, 0.1);
            }
            return configUI;
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            double red = (double)newToken.Properties[PropertyName.Red].Value;
            double green = (double)newToken.Properties[PropertyName.Green].Value;
            double blue = (double)newToken.Properties[PropertyName.Blue].Value;
            double sum = red + green + blue;
            // If the weights nearly cancel (the absolute sum is below 0.01), the divisor becomes
            // 0.01 to avoid dividing by zero, so the scaled weights can grow large and the output
            // will mostly clamp.
            if (sum * sum < 0.0001)
            {
                sum = 0.01;
            }

            // Scale factor that normalizes the weights to sum to 1 in fixed point. For weights of
            // 1, 1 and 1, sum is 3 and the factor is about 10922.67.
            sum = (256.0 * 128.0) / sum;

            // Adding 0.5 before truncating rounds positive values. In the example, each weight
            // becomes 10923.
            this.red = (int)(red * sum + 0.5);
            this.green = (int)(green * sum + 0.5);
            this.blue = (int)(blue * sum + 0.5);

            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        protected unsafe override void OnRender(Rectangle[] renderRects, int startIndex, int length)
        {
            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Rectangle rect = renderRects[i];
                for (int y = rect.Top; y < rect.Bottom; y++)
                {
                    ColorBgra* src = SrcArgs.Surface.GetPointAddressUnchecked(rect.Left, y);
                    ColorBgra* dst = DstArgs.Surface.GetPointAddressUnchecked(rect.Left, y);
                    for (int x = rect.Left; x < rect.Right; x++)
                    {
                        // Weighted channel sum, still at 32768 scale. A white pixel with 10923 per
                        // channel gives 255 * 32769 = 8356095.
                        int sum = src->R * red + src->G * green + src->B * blue;
                        // Dividing removes the fixed-point scale (8356095 / 32768 = 255). The
                        // clamp limits negative or oversized sums to 0..255.
                        byte val = Utility.ClampToByte(sum / (256 * 128));
                        // Packs the gray value into the blue, green and red bytes and copies the
                        // source alpha into the top byte.
                        dst->Bgra = val + val * 256u + val * 256u * 256u + src->A * 256u * 256u * 256u;

                        ++dst;
                        ++src;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the effect icon from an embedded PNG resource. It is passed to the base
        /// constructor.
        /// </summary>
        private static Image StaticImage = Image.FromStream(Assembly.GetAssembly(typeof(AdvancedDesaturate)).GetManifestResourceStream("GalleLia.Icons.AdvancedDesaturateEffect.png"));

        private enum PropertyName
        {
            Red,
            Green,
            Blue
        }
    }
}
