/*
 * Implements a Paint.NET adjustment effect that turns each pixel's brightness into transparency
 * and then paints every pixel one chosen colour. The user sets three 0–255 colour sliders and an
 * invert checkbox. OnSetRenderInfo copies these settings into fields, and OnRender passes each
 * rectangle to Render. Render computes a weighted luma per pixel and stores it, or its complement,
 * as alpha. It then overwrites R, G and B with the slider values before writing the pixel to the
 * destination surface.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

namespace BlackandAlphaEffect
{
    public class PluginSupportInfo : IPluginSupportInfo
    {
        public string Author
        {
            get
            {
                return "jdoe";
            }
        }

        public string Copyright
        {
            get
            {
                // Takes the first AssemblyCopyrightAttribute on the plugin assembly, so the
                // assembly must declare one for this getter to return.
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
                return new Uri("http://plugins.example/");
            }
        }
    }

    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "BlackandAlpha+")]
    [EffectCategory(EffectCategory.Adjustment)]

    public class BlackandAlphaEffectPlugin : PropertyBasedEffect
    {
        public static string StaticName
        {
            get
            {
                return "Black and Alpha+ v1.1";
            }
        }

        public static Image StaticIcon
        {
            get
            {
                {
                    // Loads the icon from an embedded resource named blackalpha.png, looked up
                    // relative to this type's namespace.
                    return new Bitmap(typeof(BlackandAlphaEffectPlugin), "blackalpha.png");
                }
            }
        }




        public BlackandAlphaEffectPlugin()
            : base(StaticName, StaticIcon, null, EffectFlags.Configurable)
        {
        }



        /// <summary>
        /// These keys tie together the property collection, the config UI labels and the values
        /// read back in OnSetRenderInfo.
        /// </summary>
        public enum PropertyNames
        {
            Amount1,
            Amount2,
            Amount3,
            Amount4,       
        }
     

        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> list = new List<Property>();

            // The first three sliders each default to 0 and become the output R, G and B of every
            // pixel.
            list.Add(new Int32Property(PropertyNames.Amount1, 0, 0, 255));
            list.Add(new Int32Property(PropertyNames.Amount2, 0, 0, 255));
            list.Add(new Int32Property(PropertyNames.Amount3, 0, 0, 255));
            // False makes darker pixels more opaque; true makes lighter pixels more opaque.
            list.Add(new BooleanProperty(PropertyNames.Amount4, false));


            return new PropertyCollection(list);

        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo configUI = CreateDefaultConfigUI(props);

            configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.DisplayName, "R");
            configUI.SetPropertyControlValue(PropertyNames.Amount2, ControlInfoPropertyNames.DisplayName, "G");
            configUI.SetPropertyControlValue(PropertyNames.Amount3, ControlInfoPropertyNames.DisplayName, "B");

            // The empty display name leaves the checkbox labelled only by its "invert"
            // description.
            configUI.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.Description, "invert");




            return configUI;
        }

        /// <summary>
        /// Cached settings, filled by OnSetRenderInfo before any OnRender call and read for every
        /// pixel in Render.
        /// </summary>
        int Amount1;
        int Amount2;
        int Amount3;
        bool Amount4;


        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {

            Amount1 = ((Int32Property)newToken.GetProperty(PropertyNames.Amount1)).Value;
            Amount2 = ((Int32Property)newToken.GetProperty(PropertyNames.Amount2)).Value;
            Amount3 = ((Int32Property)newToken.GetProperty(PropertyNames.Amount3)).Value;

            Amount4 = ((BooleanProperty)newToken.GetProperty(PropertyNames.Amount4)).Value;
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        protected override void OnCustomizeConfigUIWindowProperties(PropertyCollection props)
        {
            // フォーム タイトルの変更
            props[ControlInfoPropertyNames.WindowTitle].Value = "Black and Alpha+ v1.1";

            base.OnCustomizeConfigUIWindowProperties(props);
        }

        protected override void OnRender(Rectangle[] rois, int startIndex, int length)
        {
            if (length == 0) return;
          

            for (int i = startIndex; i < startIndex + length; ++i)
            {

                // Each rectangle is processed independently from source to destination, so the
                // slices need no shared state beyond the cached settings.
                Render(DstArgs.Surface, SrcArgs.Surface, rois[i]);

            }
        }

   
        void Render(Surface dst, Surface src, Rectangle rect)
        {
            var roi = base.EnvironmentParameters.GetSelection(src.Bounds);
            for (int y = rect.Top; y < rect.Bottom; ++y)
            {
              
                for (int x = rect.Left; x < rect.Right; ++x)

                {
           
                    ColorBgra currentPixel = src[x, y];

         
                    // In invert mode the luma becomes alpha, so white turns fully opaque. Pure
                    // white pixels skip this block and keep their original alpha.
                    if (Amount4 == true && (currentPixel.R != 255 || currentPixel.G != 255 || currentPixel.B != 255))
                    {
   
                        
                        int R = 299 * currentPixel.R;
                        int G = 587 * currentPixel.G;
                        int B = 114 * currentPixel.B;
                        // The weights sum to 1000, so the result stays within 0–255 and fits the
                        // byte cast. For example, (100,150,50) gives 29900+88050+5700=123650,
                        // which becomes 123.
                        int sum = (R + G + B) / 1000;

                        currentPixel.A = (byte)sum;

       
      
                        currentPixel.R = 255;
                        currentPixel.G = 255;
                        currentPixel.B = 255;
                       
                       
       

                    }


                    // Only one of the two blocks can run for a pixel, because each one checks the
                    // opposite value of Amount4. Pure black pixels skip this block and keep their
                    // original alpha.
                    if (Amount4 == false && (currentPixel.R != 0 || currentPixel.G != 0 || currentPixel.B != 0))
                    {

                      
                        int R = 299 * currentPixel.R;
                        int G = 587 * currentPixel.G;
                        int B = 114 * currentPixel.B;
                        int sum = (R + G + B) / 1000;

                        // The luma is inverted so dark pixels become opaque. For (100,150,50) the
                        // alpha is 255−123=132, and pure white gets alpha 0.
                        currentPixel.A = (byte)(255 - sum);

                        currentPixel.R = 0;
                        currentPixel.G = 0;
                        currentPixel.B = 0;
                    
               
                       
                    }


                    // These assignments replace whatever colour either branch set, so the output
                    // colour always comes from the sliders and only the alpha depends on the
                    // source pixel.
                    currentPixel.R = (byte)(Amount1);
                    currentPixel.G = (byte)(Amount2);
                    currentPixel.B = (byte)(Amount3);

                    dst[x, y] = currentPixel;

                }

            }
        }
    }
}
