/*
 * Tints an image by mapping each pixel's linear luminance onto a precomputed colour ramp. The
 * constructor turns hue and saturation into a mid-tone colour and builds one spline curve per
 * channel through black, that mid-tone and white. Each of the 4096 samples is rescaled so its
 * linear luminance equals its position, and the results are stored as a fixed-point table with
 * slopes. Both Apply overloads then compute luminance, look up an entry and interpolate linearly
 * to the next one. The source hue is discarded and only alpha is kept.
 */
using System;
using PaintDotNet;
using LanviVio.Norvitra.Effects;
using LanviVio.Norvitra.PixelOps;

namespace LanviVio.Norvitra.PixelOps
{
    internal class TintEffectPixelOp : UnaryPixelOp
    {
        public TintEffectPixelOp(double hue, double saturation)
        {
            this.makeCurves(hue, saturation);
        }
        
        /// <summary>
        /// 4096 entries in 8.8 fixed point (byte value times 256), indexed by linear luminance
        /// times 4095; filled once by the constructor and read by both Apply overloads.
        /// </summary>
        private InterpolatingTableEntry[] interpolatingTable;
        
        private struct InterpolatingTableEntry {
            
            public int R;

            /// <summary>
            /// Difference between the next entry's R and this entry's R; GSlope and BSlope work the
            /// same way.
            /// </summary>
            public int RSlope;

            public int G;

            public int GSlope;

            public int B;

            public int BSlope;
        }
        
        private void makeCurves(double hue, double saturation)
        {
            RgbColorF selectedHue = new HsvColorF(hue, saturation * 100.0, 100.0).ToRgbColorF();
            // Pulls each channel toward 0.5 by 0.9375 times saturation. At saturation 0 every
            // channel becomes 0.5; at saturation 1 a channel of 1 becomes 0.96875 and a channel of
            // 0 becomes 0.03125.
            selectedHue.Blue = 0.5 + (0.9375 * (selectedHue.Blue - 0.5) * saturation);
            selectedHue.Green = 0.5 + (0.9375 * (selectedHue.Green - 0.5) * saturation);
            selectedHue.Red = 0.5 + (0.9375 * (selectedHue.Red - 0.5) * saturation);
            
            double[] baseCurveR = CreateCurve(selectedHue.Red);
            double[] baseCurveG = CreateCurve(selectedHue.Green);
            double[] baseCurveB = CreateCurve(selectedHue.Blue);
            
            RgbColorF[] normalisedCurves = GetNormalisedLuminosityCurves(baseCurveR, baseCurveG, baseCurveB);
            BuildInterpolatingtable(normalisedCurves);
        }
        
        private void BuildInterpolatingtable(RgbColorF[] normalisedCurves)
        {
            interpolatingTable = new InterpolatingTableEntry[4096];

            RgbColorF curveData;		
            InterpolatingTableEntry tableEntry;
            // Entries 1 to 4094 come from the curves as the channel level times 255 times 256.
            // Entry 0 stays all zero (black), and entry 4095 is set to full white below.
            for (int i = 1; i < 4095; i++)
            {
                curveData = normalisedCurves[i];
                tableEntry = new InterpolatingTableEntry();
                tableEntry.R = (int)(0.5 + (curveData.Red * 256 * 255));
                tableEntry.G = (int)(0.5 + (curveData.Green * 256 * 255));
                tableEntry.B = (int)(0.5 + (curveData.Blue * 256 * 255));
                interpolatingTable[i] = tableEntry;
            }

            InterpolatingTableEntry topCurveLevel = new InterpolatingTableEntry();
            topCurveLevel.R = 255 * 256;
            topCurveLevel.G = 255 * 256;
            topCurveLevel.B = 255 * 256;
            interpolatingTable[4095] = topCurveLevel;
            
            // Slopes are taken only after every entry is filled; entry 4095 has no successor, so
            // its slopes stay 0.
            for (int i = 1; i < 4096; i++)
            {
                interpolatingTable[i - 1].RSlope = interpolatingTable[i].R - interpolatingTable[i - 1].R;
                interpolatingTable[i - 1].GSlope = interpolatingTable[i].G - interpolatingTable[i - 1].G;
                interpolatingTable[i - 1].BSlope = interpolatingTable[i].B - interpolatingTable[i - 1].B;
            }
        }
        
        private double[] CreateCurve(double midLevel)
        {
            QuadraticSplineInterpolator interpolator = new QuadraticSplineInterpolator();
            // The control points at 0, 0.5 and 1 pass through 0, midLevel and 1. midCurveStrength
            // and topCurveStrength always sum to 2, so fullCurveStrength is always the square root
            // of 2. For midLevel 0.25 the third arguments are 0.5, √2 and 1.5.
            double midCurveStrength = midLevel * 2;
            double topCurveStrength = (1 - midLevel) * 2;
            double fullCurveStrength = Math.Sqrt(midCurveStrength + topCurveStrength);
            interpolator.Add(0, 0, midCurveStrength);
            interpolator.Add(0.5, midLevel, fullCurveStrength);
            interpolator.Add(1, 1, topCurveStrength);
            double[] curve = new Double[4096];
            for (int i = 0; i < 4096; i++)
            {
                // Sample i stands for linear level i/4095 and is converted to a gamma level before
                // the spline is evaluated, so the curve is indexed in linear terms like the table.
                double linearLevel = i / 4095.0;
                double gammaLevel = LuminosityCalcs.Linear2SrgbLevel(linearLevel);
                curve[i] = interpolator.Interpolate(gammaLevel);
            }
            return curve;
        }
        
        private RgbColorF[] GetNormalisedLuminosityCurves(double[] targetCurveR, double[] targetCurveG, double[] targetCurveB)
        {
            RgbColorF[] newCurves = new RgbColorF[4096];            
            for (int i = 0; i < 4096; i++)
            {
                double targetLuminosity = i/4095.0;
                newCurves[i] = adjustLuminosity(targetLuminosity, targetCurveR[i], targetCurveG[i], targetCurveB[i]);
            }
            return newCurves;
        }
        
        /// <summary>
        /// Scales the linear channels so their weighted sum equals targetLuminosity. A target of 0
        /// returns a default (zero) colour, which also skips the division there. If the scale is
        /// above 1 and a channel passes 1, all channels are divided by the largest so their ratios
        /// are kept.
        /// </summary>
        private RgbColorF adjustLuminosity(double targetLuminosity, double r, double g, double b)
        {
            if (targetLuminosity == 0)
            {
                return new RgbColorF();
            }
                     
            double linearIntensityB = LuminosityCalcs.GetLinearIntensity(b);
            double linearIntensityG = LuminosityCalcs.GetLinearIntensity(g);
            double linearIntensityR = LuminosityCalcs.GetLinearIntensity(r);
            double calculatedLuminosity = 0.072186 * linearIntensityB +
                                          0.715158 * linearIntensityG +
                                          0.212656 * linearIntensityR;
            
            // ratio of target to the 'best match' calculated value
            double ratioLum = targetLuminosity / calculatedLuminosity;
            
            linearIntensityB *= ratioLum;
            linearIntensityG *= ratioLum;
            linearIntensityR *= ratioLum;
            if (ratioLum > 1)
            {
                // find the brightest and mirror the colour 'down' to be to the maximum 'white'
                double tooBright = linearIntensityR > linearIntensityG ? linearIntensityR : linearIntensityG;
                if (linearIntensityB > tooBright)
                {
                    tooBright = linearIntensityB;
                }
                if (tooBright > 1)
                {
                    // one of the intensities is over 1...
                    double reflect = 1 / tooBright;
                    linearIntensityB *= reflect;
                    linearIntensityG *= reflect;
                    linearIntensityR *= reflect;
                }
            }
            return new RgbColorF(LuminosityCalcs.Linear2SrgbLevel(linearIntensityR), LuminosityCalcs.Linear2SrgbLevel(linearIntensityG), LuminosityCalcs.Linear2SrgbLevel(linearIntensityB));
        }
        
        public override ColorBgra Apply(ColorBgra color)
        {
            double curveHeight = LuminosityCalcs.GetLinearLuminosity(color);
            double fh = curveHeight * 4095.0;
            // Example: luminance 0.02448 gives fh near 100.25, so i is 100 and frac is 64. With
            // entry.R 25600 and RSlope 256, red is (25600 + 64 + 128) >> 8 = 100; the added 128
            // rounds to the nearest byte. The index stays within the table only for luminance in
            // 0..1, and exactly 1 lands on entry 4095 with frac 0.
            int i = (int)fh;
            int frac = (int)(256 * (fh - i));

            InterpolatingTableEntry entry = interpolatingTable[i];
            // Starting from a copy of color carries its alpha into the result.
            ColorBgra result = color;
            result.B = (byte)(((entry.B + ((entry.BSlope * frac) >> 8) + 128) >> 8));
            result.G = (byte)(((entry.G + ((entry.GSlope * frac) >> 8) + 128) >> 8));
            result.R = (byte)(((entry.R + ((entry.RSlope * frac) >> 8) + 128) >> 8));
            return result;
        }
        
        public override unsafe void Apply(ColorBgra* dst, ColorBgra* src, int length) {
            
            // Same lookup and interpolation per pixel; alpha is copied explicitly and both
            // pointers advance together.
            for (; length > 0; --length)
            {                
                double curveHeight = LuminosityCalcs.GetLinearLuminosity(*src);
                double fh = curveHeight * 4095.0;
                int i = (int)fh;
                int frac = (int)(256 * (fh - i));
                
                InterpolatingTableEntry entry = interpolatingTable[i];
                (*dst).B = (byte)(((entry.B + ((entry.BSlope * frac) >> 8) + 128) >> 8));
                (*dst).G = (byte)(((entry.G + ((entry.GSlope * frac) >> 8) + 128) >> 8));
                (*dst).R = (byte)(((entry.R + ((entry.RSlope * frac) >> 8) + 128) >> 8));
                
                (*dst).A = (*src).A;
                
                ++dst;
                ++src;
            }
        }
    }
}
