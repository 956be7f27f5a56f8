using System;
using System.Drawing;
using PaintDotNet;

namespace LanviVio.Norvitra.PixelOps {
    /// <summary>
    /// Calculates the color of a pixel by adjusting the saturation to zero and applying a tint.
    /// </summary>
    public class FilteredBlackAndWhite : UnaryPixelOp {
        /// <summary>
        /// Our filter factors.
        /// </summary>
        double filterFactorRed;
        /// <summary>
        /// Our filter factors.
        /// </summary>
        double filterFactorGreen;
        /// <summary>
        /// Our filter factors.
        /// </summary>
        double filterFactorBlue;

        /// <summary>
        /// Initializes a new instance of the <see cref="FilteredBlackAndWhite"/> class.
        /// </summary>
        /// <param name="hue">The hue.</param>
        /// <param name="density">The density.</param>
        public FilteredBlackAndWhite(double hue, double density) {
            HiResHsvColor3 hsv = new HiResHsvColor3(hue, density, 1);
            Color filterColor = hsv.ToColor();
            filterFactorRed = LuminosityCalcs.GetLinearIntensity(filterColor.R);
            filterFactorGreen = LuminosityCalcs.GetLinearIntensity(filterColor.G);
            filterFactorBlue = LuminosityCalcs.GetLinearIntensity(filterColor.B);
            filterFactorRed *= 0.212656;
            filterFactorGreen *= 0.715158;
            filterFactorBlue *= 0.072186;
            // Weights the linear filter colour by Rec. 709 luminance and normalises so the three
            // factors sum to 1; a white filter then gives plain luminance. Density 0 yields white.
            double normaliser = 1 / (filterFactorRed + filterFactorGreen + filterFactorBlue);
            filterFactorRed *= normaliser;
            filterFactorGreen *= normaliser;
            filterFactorBlue *= normaliser;
        }

        /// <summary>
        /// Applies this operation to the given color value and returns the result.
        /// </summary>
        public override ColorBgra Apply(ColorBgra color) {
            double redValue = LuminosityCalcs.GetLinearIntensity(color.R) * filterFactorRed;
            double greenValue = LuminosityCalcs.GetLinearIntensity(color.G) * filterFactorGreen;
            double blueValue = LuminosityCalcs.GetLinearIntensity(color.B) * filterFactorBlue;
            double sum = redValue + greenValue + blueValue;
            // Sum is linear light in 0..1; converted back to an sRGB level before scaling to a
            // byte.
            double srgbLevel = LuminosityCalcs.Linear2SrgbLevelClamped(sum);
            byte byteValue = ToByte(255 * srgbLevel);
            // Output is grey; only alpha is carried over from the source.
            return ColorBgra.FromBgra(byteValue, byteValue, byteValue, color.A);
        }

    
    /// <summary>
    /// Pointer batch version; must stay numerically the same as the single-pixel Apply.
    /// </summary>
    public override unsafe void Apply(ColorBgra *dst, ColorBgra *src, int length)
    {
        for (; length > 0; length--)
        {
			double redValue = LuminosityCalcs.GetLinearIntensity(src->R) * filterFactorRed;
			double greenValue = LuminosityCalcs.GetLinearIntensity(src->G) * filterFactorGreen;
			double blueValue = LuminosityCalcs.GetLinearIntensity(src->B) * filterFactorBlue;
			double sum = redValue + greenValue + blueValue;
			double srgbLevel = LuminosityCalcs.Linear2SrgbLevelClamped(sum);
            byte byteValue = ToByte(255 * srgbLevel);
            dst->R = byteValue;
            dst->G = byteValue;
            dst->B = byteValue;
            dst->A = src->A;
            ++dst;
            ++src;
        }
    }
        /// <summary>
        /// Converts to byte.
        /// </summary>
        /// <param name="value">The value.</param>
        private byte ToByte(double value) {
            return (byte)Math.Round(value, MidpointRounding.AwayFromZero);
        }
    }
}
