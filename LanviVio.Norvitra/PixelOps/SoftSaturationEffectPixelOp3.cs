/*
 * Boosts colour saturation per pixel while keeping each pixel's linear luminance, and passes grey
 * pixels through unchanged. A static constructor builds two shared lookup tables: one from an sRGB
 * byte to a 12-bit linear level, and one from a 12-bit linear level back to an sRGB byte. Only the
 * span overload of Apply uses these tables; the single-colour overload works in doubles and calls
 * LuminosityCalcs instead. Both overloads first push the channels apart from the minimum channel.
 * They then rescale the linear values to the original luminance and scale them down uniformly if a
 * channel would pass full intensity.
 */
using PaintDotNet;
using System;

namespace LanviVio.Norvitra.PixelOps
{
    [Serializable]    
    public class SoftSaturationEffectPixelOp3 : UnaryPixelOp
    {
        /// <summary>
        /// Strength as a fraction: the constructor argument divided by 255, so an argument of 255
        /// gives 1.0.
        /// </summary>
        private double shift;
        /// <summary>
        /// Indexed by an sRGB byte 0..255 and holds the linear level scaled to 0..4095, so 255
        /// gives 4095 and 0 gives 0.
        /// </summary>
        private static int[] linearIntensity;
        /// <summary>
        /// Inverse of linearIntensity: 4096 entries indexed by a 12-bit linear level, each holding
        /// the rounded sRGB byte, so index 4095 gives 255.
        /// </summary>
        private static byte[] gammaIntensity;

        static SoftSaturationEffectPixelOp3()
        {
            linearIntensity = new int[256];
            for (int i = 0; i <= 255; i++)
            {
                double level = i / 255.0;
                double linearLevel;
                // The split follows the sRGB transfer curve: a straight segment near black and a
                // 2.4 power above it.
                if (level <= 0.04045)
                {
                    linearLevel = level / 12.92;
                }
                else
                {
                    linearLevel = Math.Pow((level + 0.055) / 1.055, 2.4);
                }
                linearIntensity[i] = (int)(0.5 + 4095 * linearLevel);
            }

            gammaIntensity = new byte[4096];
            for (int i = 0; i < 4096; i++)
            {
                double linearLevel = i / 4095.0;
                double gammaLevel;
                if (linearLevel <= 0.0031308)
                {
                    gammaLevel = 12.92 * linearLevel;
                }
                else
                {
                    gammaLevel = 1.055 * Math.Pow(linearLevel, 1 / 2.4) - 0.055;
                }
                gammaIntensity[i] = (byte)(0.5 + 255 * gammaLevel);
            }
        }

        public SoftSaturationEffectPixelOp3(int shift)
        {
            this.shift = shift / 255.0;
        }
        
        public override ColorBgra Apply(ColorBgra color)
        {
            byte red = color.R;
            byte green = color.G;
            byte blue = color.B;

            // Besides leaving greys alone, this return keeps chroma above zero further down, where
            // invChroma divides by it.
            if (red == green && red == blue)
            {
             	// color is grey, no modification required
                return color;
            }
            // byte -> double            
             
            double r = red * (1 / 255.0);
            double g = green * (1 / 255.0);
            double b = blue * (1 / 255.0);
            double max = 1.0;
            double min = 0.0;
            if (r > g)
            {
                max = r;
                min = g;
            }
            else
            {
                max = g;
                min = r;
            }
            if (max < b)
            {
                max = b;
            }
            else if (min > b)
            {
                min = b;
            }

            // Example with r=0.75, g=0.5, b=0.25 and shift 1: chroma is 0.5 and the portions are
            // 1, 0.5 and 0. sModification is 0.75, so the results are 0.9375, 0.5 and 0.0625, each
            // channel moved three quarters of the way toward its portion.
            double chroma = max - min;
            double invChroma = 1 / chroma;
            double rPortion = (r - min) * invChroma;
            double gPortion = (g - min) * invChroma;
            double bPortion = (b - min) * invChroma;
            // sModification equals 1-(1-chroma)^2, which is 0 at chroma 0 and 1 at chroma 1, so
            // strongly coloured pixels receive most of the shift.
            double sModification = 1 - chroma;
            sModification *= sModification;
            sModification = 1 - sModification;
            double effect = sModification * shift;
            double rNew = r + (effect * (rPortion - r));
            double gNew = g + (effect * (gPortion - g));
            double bNew = b + (effect * (bPortion - b));
            
            // The new channels are rounded to bytes and converted to linear. They are then scaled
            // so their sum, weighted with the sRGB luminance weights, equals the original pixel's
            // linear luminance.
            double originalLinearLuminosity = LuminosityCalcs.GetLinearLuminosity(color);
            double normalPreLinearR = LuminosityCalcs.GetLinearIntensity((byte)(0.5 + 255 * rNew));
            double normalPreLinearG = LuminosityCalcs.GetLinearIntensity((byte)(0.5 + 255 * gNew));
            double normalPreLinearB = LuminosityCalcs.GetLinearIntensity((byte)(0.5 + 255 * bNew));
           
            double normalCalculatedLuminosity = 0.072186 * normalPreLinearB + 0.715158 * normalPreLinearG + 0.212656 * normalPreLinearR;
        
            double normalLuminosityDifference = originalLinearLuminosity / normalCalculatedLuminosity;
            normalPreLinearR *= normalLuminosityDifference;
            normalPreLinearG *= normalLuminosityDifference;
            normalPreLinearB *= normalLuminosityDifference; 
            double tooBright;
            tooBright = normalPreLinearR > normalPreLinearG ? normalPreLinearR : normalPreLinearG;
            if (normalPreLinearB > tooBright)
            {
                tooBright = normalPreLinearB;
            }
            // If a channel exceeds 1, all three are divided by the largest, which keeps their
            // ratios but brings the luminance below the original.
            if (tooBright > 1)
            {
                // one of the intensities is over 1...
                double reflect = 1 / tooBright;
                normalPreLinearR *= reflect;
                normalPreLinearG *= reflect;
                normalPreLinearB *= reflect;
            }
            int outR = (int)(255 * LuminosityCalcs.Linear2SrgbLevelClamped(normalPreLinearR) + 0.5);
            int outG = (int)(255 * LuminosityCalcs.Linear2SrgbLevelClamped(normalPreLinearG) + 0.5);
            int outB = (int)(255 * LuminosityCalcs.Linear2SrgbLevelClamped(normalPreLinearB) + 0.5);

            // FromBgraClamped keeps each output within byte range, and alpha is carried over from
            // the source.
            return ColorBgra.FromBgraClamped(outB, outG, outR, color.A);
        }
        
        /// <summary>
        /// Processes length pixels from src into dst, advancing both pointers once per pixel; grey
        /// pixels are copied whole.
        /// </summary>
        public override unsafe void Apply(ColorBgra* dst, ColorBgra* src, int length)
        {
            for (; 0 < length; --length)
            {
                if ((*src).R == (*src).G && (*src).R == (*src).B)
                {
                    *dst = *src;
                }
                else
                {
                    int b = (*src).B;
                    int g = (*src).G;
                    int r = (*src).R;
                    
                    int max, min;
                    if (r > g)
                    {
                        max = r;
                        min = g;
                    }
                    else
                    {
                        max = g;
                        min = r;
                    }
                    if (max < b)
                    {
                        max = b;
                    }
                    else if (min > b)
                    {
                        min = b;
                    }

                    // Here chroma is in 0..1 while r, g, b and min stay in 0..255, so b_1 to r_1
                    // are byte-scale values. Each channel becomes c*p_0 - modifier*min, which
                    // leaves the minimum at min*(1 - modifier*chroma). Example with r=200, g=100,
                    // b=50 and shift 1: modifier is 1.412 and p_0 is 1.581, giving 245.7, 87.5 and
                    // 8.5, which round to 246, 88 and 8.
                    double chroma = (max - min) * (1 / 255.0);
                    
                    double modifier = shift * (2 - chroma);
                    double signedChroma = modifier * min;
                    
                    double p_0 = modifier * (1 - chroma) + 1; 
                    
                    double b_1 = b * p_0 - signedChroma;
                    double g_1 = g * p_0 - signedChroma;
                    double r_1 = r * p_0 - signedChroma;
                    
                    // 0.5 + byte to avoid flooring operation
                    int intB = (int)(0.5 + b_1);
                    int intG = (int)(0.5 + g_1);
                    int intR = (int)(0.5 + r_1);

                    // The integer weights sum to 65535, and currLum uses the same weights, so the
                    // ratio diff does not depend on that scale.
                    int originalLinearLum = 3951 * linearIntensity[(*src).B] + 47002 * linearIntensity[(*src).G] + 14582 * linearIntensity[(*src).R];
                    
                    double fb = linearIntensity[intB];
					double fg = linearIntensity[intG];
					double fr = linearIntensity[intR];
			
					double currLum = 3951.0 * fb + 47002.0 * fg + 14582.0 * fr;
					
					double diff = originalLinearLum / currLum;
					fb *= diff;
					fg *= diff;
					fr *= diff;
					// The clamp to 4095 runs only when diff brightened the pixel; in that case it
					// keeps the gammaIntensity index inside the table's 4096 entries.
					if (diff > 1)
					{
						// under correction suspected
						double tooBright = fr > fg ? fr : fg;
						if (fb > tooBright)
						{
							tooBright = fb;
						}
						if (tooBright > 4095.0)
						{
							// over correction after under correction. Fall back to linear-corrected rgb
							double correct = 4095.0 / tooBright;
							fb *= correct;
							fg *= correct;
							fr *= correct;
						}
					}
					
					(*dst).B = gammaIntensity[(int)(0.5 + fb)];
					(*dst).G = gammaIntensity[(int)(0.5 + fg)];
					(*dst).R = gammaIntensity[(int)(0.5 + fr)];
                    
                    (*dst).A = (*src).A;
                }
                
				++dst;
				++src;
            }
        }
    }
}
