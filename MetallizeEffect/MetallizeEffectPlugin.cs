/*
 * Metallize maps each pixel's brightness through a sine wave to give a banded metallic look. The
 * four settings get their defaults and ranges from OnCreatePropertyCollection and their labels
 * from OnCreateConfigUI. OnSetRenderInfo copies the chosen values into the fields, and OnRender
 * then passes each rectangle to Render, which reads only those fields. Depending on the grayscale
 * flag and the list choice, Render either replaces a pixel's luma with the wave, replaces the luma
 * while keeping the pixel's colour differences, or applies the wave to R, G and B separately.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Reflection;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;
using PaintDotNet.IndirectUI;

namespace MetallizeEffect
{
    [PluginSupportInfo(typeof(PluginSupportInfo),
                       DisplayName="Metallize")]
    public class MetallizeEffectPlugin : PropertyBasedEffect
    {
        /// <summary>
        /// Keys shared by the property collection, the config UI and OnSetRenderInfo, so each name
        /// must match in all three.
        /// </summary>
        public enum PropertyNames
        {

            Amount1,Amount2,Amount3,Amount4,
    }
        /// <summary>
        /// Start angle in degrees (0 to 360), filled in by OnSetRenderInfo before any Render call.
        /// </summary>
        int Amount1 = 0;
        /// <summary>
        /// Option order matters: OnSetRenderInfo casts the choice to its index, so Option1 is 0 and
        /// Option2 is 1, the values Render tests in Amount4.
        /// </summary>
        public enum Amount4Options
        {
            Amount4Option1,Amount4Option2,Amount4Option3
    }
        public static string StaticName
        {
            get
            {
                return "Metallize";
            }
        }

        public static Image StaticIcon
        {
            get
            {
                // Reads the icon from a resource embedded in this assembly, looked up relative to
                // this type.
                return new Bitmap(typeof(MetallizeEffectPlugin), "sin.png");
            }
        }

        public MetallizeEffectPlugin()
            : base(StaticName, StaticIcon, SubmenuNames.Photo, EffectFlags.Configurable) 
        {

        }

        #region Properties
        /// <summary>
        /// These defaults match the property defaults, and all three are overwritten in
        /// OnSetRenderInfo.
        /// </summary>
        int Amount2 = 2;
        bool Amount3 = true;
        byte Amount4 = 1;
        


        #endregion

        protected override PropertyCollection OnCreatePropertyCollection()
        {
        // Amount2 selects one of four wave frequencies in Render, so its 0 to 3 range must track
        // the branches there.
        List<Property> props = new List<Property> { 
            new Int32Property(PropertyNames.Amount1      ,0    , 0,360),
            new Int32Property(PropertyNames.Amount2      ,2    , 0,3),
            new BooleanProperty(PropertyNames.Amount3    ,true),         //グレースケールの有無
             StaticListChoiceProperty.CreateForEnum<Amount4Options>(
         PropertyNames.Amount4, Amount4Options.Amount4Option1, false),          
        };
        return new PropertyCollection(props);
        }
        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
             ControlInfo configUI = CreateDefaultConfigUI(props);
             configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.DisplayName,"Angle of start");
             configUI.SetPropertyControlValue(PropertyNames.Amount2, ControlInfoPropertyNames.DisplayName,"Type");
             configUI.SetPropertyControlValue(PropertyNames.Amount3 , ControlInfoPropertyNames.DisplayName, string.Empty);
             configUI.SetPropertyControlValue(PropertyNames.Amount3 , ControlInfoPropertyNames.Description, "Gray Scale");
             configUI.SetPropertyControlValue
                           (PropertyNames.Amount4, ControlInfoPropertyNames.DisplayName, "");
             PropertyControlInfo amount4Control
                  = configUI.FindControlForPropertyName(PropertyNames.Amount4);
             amount4Control.SetValueDisplayName(Amount4Options.Amount4Option1, "Luminosity");
             amount4Control.SetValueDisplayName(Amount4Options.Amount4Option2, "RGB");
             amount4Control.SetValueDisplayName(Amount4Options.Amount4Option3, "");
            return configUI;
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken,
            RenderArgs dstArgs, RenderArgs srcArgs)
        {
            Amount1 = newToken.GetProperty<Int32Property>(PropertyNames.Amount1).Value;
            Amount2 = newToken.GetProperty<Int32Property>(PropertyNames.Amount2).Value;
            Amount3 = newToken.GetProperty<BooleanProperty>(PropertyNames.Amount3).Value;
            // The enum choice becomes its index, and 0 or 1 selects Render's luma-shift or
            // per-channel mode.
            Amount4 = Utility.ClampToByte((int)newToken.GetProperty<StaticListChoiceProperty>(PropertyNames.Amount4).Value);
        
                              
           
             base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }
        protected override void OnRender(Rectangle[] rois, int startIndex, int length)
        {

               if (length == 0) return;
                
          
             // Only rectangles startIndex through startIndex + length - 1 of rois belong to this
             // call.
             for (int i = startIndex; i < startIndex + length; ++i)
                     {
                       Render(this.DstArgs.Surface, this.SrcArgs.Surface, rois[i]);
                     }
        }
          

        private void Render(Surface   dst,
                            Surface   src,
                            Rectangle rect)
        {
         Rectangle selection = EnvironmentParameters.GetSelection(src.Bounds).GetBoundsInt();
                      {
                         for (int y = rect.Top; y < rect.Bottom; ++y)
                       {
                         for (int x = rect.Left; x < rect.Right; ++x)
                        {
                          // src_pixel is a copy, so edits here do not touch the source surface.
                          ColorBgra src_pixel = src[x, y];

             double Freq = 0;  // 色相の数（ループの数)
               // Freq sets how many half-waves span the 0 to 255 brightness range: pi/Freq*255
               // gives pi, 3pi, 5pi and 6pi for Amount2 0 to 3.
               if (Amount2==0) {Freq = 255.0;}
               if (Amount2==1) {Freq = 85.0;}
               if (Amount2==2) {Freq = 51.0;}
               if (Amount2==3) {Freq = 42.5;}


  // 計算式の基本形，y=sinx　xに明度を代入し、yの値でRGBを生成。

               if (Amount3) {

              // The weights sum to 1000, so Ymono stays within 0 to 255; white gives
              // (299+587+114)*255/1000 = 255.
              int SRed       = 299 * src_pixel.R;
              int SGreen     = 587 * src_pixel.G;
              int SBlue      = 114 * src_pixel.B;
              int Ymono      = (SRed + SGreen + SBlue) / 1000 ;
              src_pixel.R    = (byte)Ymono;
              src_pixel.G    = (byte)Ymono;
              src_pixel.B    = (byte)Ymono;

              // The minus pi/2 starts the wave at its trough: with Amount1 0, Ymono 0 gives
              // sin(-pi/2) = -1 and output 0, and with Freq 255, Ymono 255 gives sin(pi/2) = 1 and
              // output 254.
              double z1      = (Math.PI / Freq * Ymono + Math.PI * (Amount1)/ 180)-Math.PI / 2;
                             // sinの周期波として、色相を調整（デフォは90度ずらし）
              double fd      = Math.Sin(z1);
              src_pixel.R    = (byte)(127 * fd + 127);
              src_pixel.G    = (byte)(127 * fd + 127);
              src_pixel.B    = (byte)(127 * fd + 127);                              
                            // src_pixel.Valueに入力するときにはbyteの0-255の型になっていないとダメなのでキャスト（型変換）で変換。決められた型で作らないとダメ。
                }

// グレースケールが入っている場合はここまで。入っていない場合は0のRGB同量のグレーに当該値を加算。

            if (!Amount3 & (Amount4 == 0)) {

              int SRed_s    = 299 * src_pixel.R;
              int SGreen_s  = 587 * src_pixel.G;
              int SBlue_s   = 114 * src_pixel.B;
              int Ymono_s   = (SRed_s + SGreen_s + SBlue_s) / 1000 ;

              double z1     = (Math.PI / Freq * Ymono_s + Math.PI * (Amount1)/ 180)-Math.PI / 2;
              double fd     = Math.Sin(z1);
              // 255/2 is integer division, so the target is 127*fd+127; Sd is the gap between that
              // and the pixel's luma, added equally to each channel to keep its colour offsets.
              double Sd     = (255/2 * fd + 255/2 - Ymono_s); // 色差情報を追加し

              int Red_s     = (int)(src_pixel.R + Sd);        // キャストしてRGBに出力
              int Green_s   = (int)(src_pixel.G + Sd);
              int Blue_s    = (int)(src_pixel.B + Sd);
          // Adding Sd can push a channel outside 0 to 255, so each channel is clamped before the
          // byte cast.
          if (Red_s   > 255) {Red_s   = 255;}
          if (Red_s   < 0)   {Red_s   = 0;}
          if (Green_s > 255) {Green_s = 255;}
          if (Green_s < 0)   {Green_s = 0;}
          if (Blue_s  > 255) {Blue_s  = 255;}
          if (Blue_s  < 0)   {Blue_s  = 0;}

              src_pixel.R  = (byte)Red_s;
              src_pixel.G  = (byte)Green_s;
              src_pixel.B  = (byte)Blue_s;

             }

// グレースケールが0且つRGB成分毎計算有りの時
              if (!Amount3 & (Amount4 == 1)) {

              // Each channel gets its own phase from its own value, so channels can land on
              // different points of the wave and colours shift.
              double z1     = (Math.PI / Freq * src_pixel.R + Math.PI * (Amount1)  / 180) - Math.PI / 2;
              double fd     = Math.Sin(z1);
              double z2     = (Math.PI / Freq * src_pixel.G + Math.PI * (Amount1)  / 180) - Math.PI / 2;
              double fd1    = Math.Sin(z2);
              double z3     = (Math.PI / Freq * src_pixel.B + Math.PI * (Amount1)  / 180) - Math.PI / 2;
              double fd2    = Math.Sin(z3);
                            
              src_pixel.R   = (byte)(127 * fd + 127);
              src_pixel.G   = (byte)(127 * fd1 + 127);
              src_pixel.B   = (byte)(127 * fd2 + 127);
             }
                   // When Amount3 is false and Amount4 is neither 0 nor 1, the pixel reaches dst
                   // unchanged.
                   dst[x, y] = src_pixel; // レンダリング終了
                     } 
                        }
                             }
                                }
    }
}
