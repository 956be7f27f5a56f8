/*
 * Paint.NET effect that isolates one CMYK separation from the image. For each selected pixel it
 * converts the source RGB to CMYK and writes a flat cyan, magenta, yellow or black colour whose
 * alpha carries the strength of the chosen channel. The public Render copies both dialog amounts
 * into the Amount1 and Amount2 fields before calling the per-rectangle Render, which reads those
 * fields, so they must be set first.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace PaintDotNet.Effects
{
    public partial class UserScript : Effect
    {
        public override void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            TwoAmountsConfigToken amounts = (TwoAmountsConfigToken)(parameters);

            Amount1 = amounts.Amount1;
            Amount2 = amounts.Amount2;

            // Handles only the rois entries from startIndex to startIndex + length - 1, one
            // rectangle per call of the private Render.
            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Render(dstArgs.Surface, srcArgs.Surface, rois[i]);
            }
        }

        public override EffectConfigDialog CreateConfigDialog()
        {
            TwoAmountsConfigDialog dlg = new TwoAmountsConfigDialog();
            dlg.Text = "RGB to CMYK";
            dlg.Amount1Label = "Cyan   Magenta  Yellow    blacK";
            // Values 0, 1, 2 and 3 choose cyan, magenta, yellow and black in the switch of the
            // private Render.
            dlg.Amount1Minimum = 0;
            dlg.Amount1Maximum = 3;
            dlg.Amount1Default = 0;
            dlg.Amount2Label = "CMY Intensity";
            dlg.Amount2Minimum = 0;
            // Amount2 scales the cyan, magenta and yellow alphas, so 255 gives full opacity to a
            // channel at full strength, while the default of 75 caps alpha at 75.
            dlg.Amount2Maximum = 255;
            dlg.Amount2Default = 75;
            return dlg;
        }
              
        void Render(Surface dst, Surface src, Rectangle rect)
        {
           
            // Pixels in rect that lie outside the selection are skipped, so dst is not written
            // there.
            PdnRegion roi = EnvironmentParameters.GetSelection(src.Bounds);

            float r;
            float g;
            float b;

            float cyan;
            float magenta;
            float yellow;
            float blackK;

            byte alpha = 0;

            for (int y = rect.Top; y < rect.Bottom; ++y)
            {
                for (int x = rect.Left; x < rect.Right; ++x)
                {
                    if (roi.IsVisible(x, y))
                    {
                        ColorBgra p1 = src[x, y];

                        // normalise RGB to 0..1
                        r = (float)p1.R / 255.0f;
                        g = (float)p1.G / 255.0f;
                        b = (float)p1.B / 255.0f;

                        // derive CMY from RGB values
                        magenta = 1.0f - g;
                        yellow = 1.0f - b;
                        cyan = 1.0f - r;

                        // The exact float test is true only when R, G and B are all 0, which is
                        // the one case where the division below would have 1 - blackK equal to 0.
                        if ((cyan == 1.0f) && (magenta == 1.0f) && (yellow == 1.0f))
                        {
                            // pure black: force to zero to avoid divide by zero
                            cyan = magenta = yellow = 0.0f;
                            blackK = 1.0f;

                        }
                        else
                        {
                            // include K in CMY vallues
                            blackK = cyan;
                            // blackK becomes the smallest of the three CMY values. For example,
                            // RGB (255,128,0) gives cyan 0, magenta about 0.498 and yellow 1, so
                            // blackK is 0.
                            if (blackK > magenta) blackK = magenta;
                            if (blackK > yellow) blackK = yellow;
                    
                            // Each channel is rescaled to the part left over after black. For RGB
                            // (64,64,64), all three values are about 0.749 and so is blackK, so
                            // each becomes 0 and only black remains.
                            cyan = (cyan - blackK) / (1.0f - blackK);
                            magenta = (magenta - blackK) / (1.0f - blackK);
                            yellow = (yellow - blackK) / (1.0f - blackK);
                        }
                        
                        // Amount1 is limited to 0..3 by the dialog; any other value would leave
                        // alpha, r, g and b from the previous pixel or from the normalised source.
                        switch (Amount1)
                        {

                            case 0: //CYAN
                            
                            // colourise CMY
                            alpha = (byte)(cyan * Amount2);                 // Amount is CMY simulated intensity
                            r = 0.0f;                    // let K change darkness
                            g = 255.0f;
                            b = 255.0f;                  

                            break;

                            case 1: //MAGENTA
                    
                            // colourise CMY
                            alpha = (byte)(magenta * Amount2); // Amount is CMY simulated intensity
                            r = 255.0f;                    // let K change darkness
                            g = 0.0f;            
                            b = 255.0f;

                            break;

                            case 2: //YELLOW
                    
                            // colourise CMY
                            alpha = (byte)(yellow * Amount2); // Amount is CMY simulated intensity
                            r = 255.0f;                    // let K change darkness
                            g = 255.0f;                    
                            b = 0.0f;                            

                            break;

                            case 3: //blacK
                        
                            // Black ignores Amount2 and always scales by 255, so RGB (64,64,64)
                            // gives alpha (byte)(0.749 * 255) = 191.
                            alpha = (byte)(blackK * 255.0f); // black only
                            r = 0.0f;                    
                            g = 0.0f;                    
                            b = 0.0f;

                          break;
                        }
                       
                        // set destination surface
                        dst[x, y] = ColorBgra.FromBgra(
                                            Utility.ClampToByte(b),
                                            Utility.ClampToByte(g),
                                            Utility.ClampToByte(r),
                                            Utility.ClampToByte(alpha)
                                        );
                    }
                }
            }
        }
  
    }
}
