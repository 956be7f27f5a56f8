using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;
using System;
using System.Drawing;
using System.Reflection;
using System.Collections.Generic;
using static PaintDotNet.UnaryPixelOps;
using static PaintDotNet.UserBlendOps;

namespace PhotoAdjustmentsEffect
{
    public class PluginSupportInfo : IPluginSupportInfo
    {
        public string Author
        {
            get
            {
                return "ElvoZa";
            }
        }
        public string Copyright
        {
            get
            {
                // Takes element zero of the AssemblyCopyrightAttribute array, so the assembly must
                // carry that attribute or the indexing throws.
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
                return new Uri("http://www.ElvoZa.example/pdn");
            }
        }
    }

    /// <summary>
    /// Ties the metadata class above to this effect.
    /// </summary>
    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "PhotoAdjustments")]
    public class PhotoAdjustmentsEffectPlugin : PropertyBasedEffect
    {
        public static string StaticName
        {
            get
            {
                return "Combined Adjustments";
            }
        }

        public static Image StaticIcon
        {
            get
            {
                // The resource name is resolved relative to this type's namespace, and a new
                // Bitmap is built on every read.
                return new Bitmap(typeof(PhotoAdjustmentsEffectPlugin), "PhotoAdjustments.png");
            }
        }

        /// <summary>
        /// Working copies of the six settings, overwritten by OnSetRenderInfo; the initial values
        /// equal the property defaults declared below.
        /// </summary>
        double Amount1 = 0.2;
        int Amount2 = -10;
        int Amount3 = 10;
        int Amount4 = 1;
        int Amount5 = 5;
        int Amount6 = 30;
        /// <summary>
        /// Rebuilt at the start of each Render call from Amount5; the multiply op below has no
        /// settings and is reused for every pixel.
        /// </summary>
        HueSaturationLightness saturationOp;
        MultiplyBlendOp multiplyOp = new MultiplyBlendOp();

        public PhotoAdjustmentsEffectPlugin()
            : base(StaticName, StaticIcon, SubmenuNames.Photo, EffectFlags.Configurable)
        {
        }
        
        /// <summary>
        /// Keys that link each property, its dialog control and the token value read back in
        /// OnSetRenderInfo.
        /// </summary>
        public enum PropertyNames
        {
            Amount1,
            Amount2,
            Amount3,
            Amount4,
            Amount5,
            Amount6
        }

        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();

            // Noise strength runs from 0 to 1; the integer ranges bound brightness, contrast,
            // colour shift, saturation offset and blend percentage.
            props.Add(new DoubleProperty(PropertyNames.Amount1, 0.2, 0, 1));
            props.Add(new Int32Property(PropertyNames.Amount2, -10, -100, 100));
            props.Add(new Int32Property(PropertyNames.Amount3, 10, -100, 100));
            props.Add(new Int32Property(PropertyNames.Amount4, 1, -10, 10));
            props.Add(new Int32Property(PropertyNames.Amount5, 5, -100, 100));
            props.Add(new Int32Property(PropertyNames.Amount6, 30, 0, 100));

            return new PropertyCollection(props);
        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo info = CreateDefaultConfigUI(props);

            info.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.DisplayName, "Noise Reduction");
            // Tick labels for the noise slider, replacing the default numeric ones.
            info.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.UpperLabel, 0.25);
            info.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.MiddleLabel, 0.05);
            info.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.LowerLabel, 0.01);
            info.SetPropertyControlValue(PropertyNames.Amount2, ControlInfoPropertyNames.DisplayName, "Brightness");
            info.SetPropertyControlValue(PropertyNames.Amount3, ControlInfoPropertyNames.DisplayName, "Contrast");
            // In Render, positive values raise blue and lower red and green, while negative values
            // do the reverse and push toward yellow.
            info.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.DisplayName, "Yellow                                                      Blue");
            info.SetPropertyControlValue(PropertyNames.Amount5, ControlInfoPropertyNames.DisplayName, "Saturation");
            info.SetPropertyControlValue(PropertyNames.Amount6, ControlInfoPropertyNames.DisplayName, "Final Multiply Adjustment");
            return info;
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            // Field values persist between renders until the next token arrives.
            Amount1 = newToken.GetProperty<DoubleProperty>(PropertyNames.Amount1).Value;
            Amount2 = newToken.GetProperty<Int32Property>(PropertyNames.Amount2).Value;
            Amount3 = newToken.GetProperty<Int32Property>(PropertyNames.Amount3).Value;
            Amount4 = newToken.GetProperty<Int32Property>(PropertyNames.Amount4).Value;
            Amount5 = newToken.GetProperty<Int32Property>(PropertyNames.Amount5).Value;
            Amount6 = newToken.GetProperty<Int32Property>(PropertyNames.Amount6).Value;
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        protected override void OnCustomizeConfigUIWindowProperties(PropertyCollection props)
        {

            // Change the effect's window title
            props[ControlInfoPropertyNames.WindowTitle].Value = "ElvoZa's Photo Adjustments v1.1";
            base.OnCustomizeConfigUIWindowProperties(props);
        }

        protected override void OnRender(Rectangle[] rois, int startIndex, int length)
        {
            // Nothing to render for an empty batch.
            if (length == 0) return;
            for (int i = startIndex; i < startIndex + length; ++i)
            {
                // Each rectangle runs the whole adjustment chain on its own.
                Render(DstArgs.Surface, SrcArgs.Surface, rois[i]);
            }
        }

        /// <summary>
        /// Keeps shifted channels in byte range, for example 260 becomes 255 and -3 becomes 0.
        /// </summary>
        private byte Clamp2Byte(int iValue)
        {
            if (iValue < 0) return 0;
            else if (iValue > 255) return 255;
            else return (byte)iValue;
        }

        unsafe private void Render(Surface dst, Surface src, Rectangle rect)
        {
            Rectangle selection = base.EnvironmentParameters.GetSelection(src.Bounds).GetBoundsInt();
            // Saturation is centred on 100, so the default Amount5 of 5 gives 105 and the minimum
            // of -100 gives 0.
            saturationOp = new PaintDotNet.UnaryPixelOps.HueSaturationLightness(0, 100 + Amount5, 0);
            ReduceNoiseEffect reduceNoiseEffect = new ReduceNoiseEffect();
            PropertyCollection pc = reduceNoiseEffect.CreatePropertyCollection();
            PropertyBasedEffectConfigToken token = new PropertyBasedEffectConfigToken(pc);
            // Radius is fixed at 10; only strength follows the dialog.
            token.SetPropertyValue(ReduceNoiseEffect.PropertyNames.Radius, 10);
            token.SetPropertyValue(ReduceNoiseEffect.PropertyNames.Strength, Amount1);
            reduceNoiseEffect.SetRenderInfo(token, new RenderArgs(dst), new RenderArgs(src));
            // Reads src and writes dst for this rect, so every later step works from the
            // noise-reduced result.
            reduceNoiseEffect.Render(new Rectangle[] { rect }, 0, 1);

            BrightnessAndContrastAdjustment bacAdjustment = new BrightnessAndContrastAdjustment();
            pc = bacAdjustment.CreatePropertyCollection();
            token = new PropertyBasedEffectConfigToken(pc);
            token.SetPropertyValue(BrightnessAndContrastAdjustment.PropertyNames.Brightness, Amount2);
            token.SetPropertyValue(BrightnessAndContrastAdjustment.PropertyNames.Contrast, Amount3);
            // Both arguments are dst, so brightness and contrast apply to the noise-reduced pixels
            // rather than to the original.
            bacAdjustment.SetRenderInfo(token, new RenderArgs(dst), new RenderArgs(dst));
            bacAdjustment.Render(new Rectangle[] { rect }, 0, 1);

            // GetPointAddressUnchecked does no bounds check, so rect must lie inside both
            // surfaces.
            for (int y = rect.Top; y < rect.Bottom; ++y)
            {
                ColorBgra* pSrc = src.GetPointAddressUnchecked(rect.Left, y);
                ColorBgra* pDst = dst.GetPointAddressUnchecked(rect.Left, y);

                for (int x = rect.Left; x < rect.Right; ++x)
                {
                    *pDst = saturationOp.Apply(*pDst);
                    ColorBgra dstPixel = *pDst;
                    // Integer division halves the red and green shift: Amount4 of 1 gives 0, so
                    // only blue rises by 1; Amount4 of -10 raises red and green by 5 and lowers
                    // blue by 10.
                    dstPixel.R = Clamp2Byte(dstPixel.R - Amount4/2);
                    dstPixel.G = Clamp2Byte(dstPixel.G - Amount4/2);
                    dstPixel.B = Clamp2Byte(dstPixel.B + Amount4);
                    *pDst = dstPixel;

                    // The pixel is blended over itself in multiply mode, which darkens it, with
                    // the copy's alpha setting how strongly.
                    ColorBgra blendPixel = *pDst;
                    // Maps the percentage to alpha: the default 30 gives 30 * 255 / 100 = 76, and
                    // 100 gives 255.
                    blendPixel.A = (byte)(Amount6 * 255 / 100);
                    *pDst = multiplyOp.Apply(*pDst, blendPixel);

                    pSrc++;
                    pDst++;
                }
            }
        }
    }
}
