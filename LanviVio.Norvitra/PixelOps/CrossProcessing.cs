/*
 * Cross-processing colour operation applied pixel by pixel. The constructor builds a 256-entry
 * spline curve for each of blue, green and red from the highlight and shadow shifts, a 256-entry
 * table of one tint hue at each luminosity, and a blend amount. Each Apply overload maps B, G and
 * R through the curves, takes the intensity of the result, lerps toward the tint entry for that
 * intensity by blendAmount, and restores the original alpha. The tables are only written in the
 * constructor and only read afterwards.
 */
using PaintDotNet;

namespace LanviVio.Norvitra.PixelOps {
internal class CrossProcessing : UnaryPixelOp {

    public CrossProcessing()
        : this(50, 50, 50, 50) {
    }

    public CrossProcessing(
            int highlightShift, int shadowShift, int tintColor, int tintAmount) {
        this.BuildCurveTables(highlightShift, shadowShift);
        this.BuildTintTable(tintColor);
        // E.g. tintAmount 50 gives a blend of 0.125, and 100 gives 0.25.
        this.blendAmount = tintAmount * 0.0025;
    }
    
    private void BuildCurveTables(int highlightShift, int shadowShift) {
        double hlShift = highlightShift * 0.01;
        double sShift = shadowShift * 0.01;

        SplineInterpolator inter = new SplineInterpolator();
        
        // Two-point blue curve: with both shifts at 50, input 0 maps to 32 and 255 maps to 223,
        // lifting blacks and lowering whites.
        inter.Add(0.0, 64.0 * sShift);
        inter.Add(255.0, 255.0 - 64.0 * hlShift);
        for (int i = 0; i < 256; ++i) {
            double d = inter.Interpolate(i);
            // Rounds by adding 0.5 before truncating, then clamps to 0..255; the red curve
            // truncates without rounding.
            this.CurveB[i] = Int32Util.ClampToByte((int)(0.5 + d));
        }
        
        inter.Clear();
        inter.Add(0.0, 0.0);
        inter.Add(64.0, 64.0);
        inter.Add(255.0, 255.0);
        // Green is the identity at 0, 64 and 255 but is raised by up to 40 at 192.
        inter.Add(192.0, 192.0 + hlShift * 40.0);
        for (int j = 0; j < 256; ++j) {
            double d = inter.Interpolate(j);
            this.CurveG[j] = Int32Util.ClampToByte((int)(0.5 + d));
        }

        inter.Clear();
        inter.Add(0.0, 0.0);
        inter.Add(255.0, 255.0);
        // With both shifts at 50, red drops 96 to 48 while 176 reaches 192 and 223 already reaches
        // 255, steepening the upper range.
        inter.Add(96.0, 96.0 - sShift * 96.0);
        inter.Add(192.0 - hlShift * 32.0, 192.0);
        inter.Add(255.0 - hlShift * 64.0, 255.0);
        for (int k = 0; k < 256; ++k) {
            double d = inter.Interpolate(k);
            this.CurveR[k] = Int32Util.ClampToByte((int)d);
        }
    }

    private void BuildTintTable(int tintColor) {
        // Maps the 0..100 setting to a hue: 50 gives 67, 100 gives 117, 0 gives -53, which wraps
        // to 307.
        if (tintColor >= 50) {
            tintColor = 67 + (tintColor - 50);
        }
        else {
            tintColor = (int)(67.0 - (50 - tintColor) * 2.4);
            if (tintColor < 0) {
                tintColor += 360;
            }
        }

        HsvColor hsv_tint = new HsvColor();
        hsv_tint.Saturation = 100;
        hsv_tint.Value = 100;
        hsv_tint.Hue = tintColor;
        // The tint is the chosen hue at full saturation and value.
        ColorBgra tint = ColorBgra.FromColor(hsv_tint.ToColor());

        for (int i = 0; i < 256; ++i) {
            tintTable[i] = this.AdjustLuminosity(tint, i);
        }
    }

    /// <summary>
    /// Shifts all channels by the same amount so the intensity matches the target; if a channel
    /// leaves [0, 1], channels are pulled toward their common intensity until the lowest reaches 0
    /// or the highest reaches 1, keeping that intensity.
    /// </summary>
    protected ColorBgra AdjustLuminosity(
            ColorBgra tint, int targetLuminosity) {
        double targetLum = targetLuminosity * 0.00392156862745098;
        double currentLum = tint.GetIntensity();
        double d = targetLum - currentLum;
        
        double r = tint.R * 0.00392156862745098 + d;
        double g = tint.G * 0.00392156862745098 + d;
        double b = tint.B * 0.00392156862745098 + d;
        
        if (d < 0.0) {
            double minimum = (r < g) ? r : g;
            if (b < minimum) {
                minimum = b;
            }
            if (minimum < 0.0) {
                double intensity = 0.114 * b + 0.587 * g + 0.299 * r;
                double spread = intensity - minimum;
                if (spread > 0.0) {
                    double scale = intensity / spread;
                    r = intensity + (r - intensity) * scale;
                    g = intensity + (g - intensity) * scale;
                    b = intensity + (b - intensity) * scale;
                }
                else {
                    // No spread means every channel equals the negative intensity, so black is
                    // used.
                    r = 0.0;
                    g = 0.0;
                    b = 0.0;
                }
            }
        }
        else if (d > 0.0) {
            double maximum = (r > g) ? r : g;
            if (b > maximum) {
                maximum = b;
            }
            if (maximum > 1.0) {
                double intensity = 0.114 * b + 0.587 * g + 0.299 * r;
                double scale = (1.0 - intensity) / (maximum - intensity);
                r = intensity + (r - intensity) * scale;
                g = intensity + (g - intensity) * scale;
                b = intensity + (b - intensity) * scale;
            }
        }
        return ColorBgra.FromBgr(
                (byte)(0.5 + 255.0 * b), 
                (byte)(0.5 + 255.0 * g), 
                (byte)(0.5 + 255.0 * r)
               );
    }

    public override unsafe void Apply(
            ColorBgra* dst, ColorBgra* src, int length) {
        // The pre-decrement test runs the loop exactly length times.
        while (--length >= 0) {

            dst->B = this.CurveB[src->B];
            dst->G = this.CurveG[src->G];
            dst->R = this.CurveR[src->R];
            // Intensity is taken after the curves, so the tint follows the curved pixel's
            // brightness.
            byte intensity = dst->GetIntensityByte();
            
            *dst = ColorBgra.Lerp(
                *dst, this.tintTable[intensity], this.blendAmount);
            
            // Alpha is restored because the curves and lerp are only meant to change colour.
            dst->A = src->A;
            ++dst;
            ++src;
        }
    }

    public override ColorBgra Apply(ColorBgra color) {
        ColorBgra c = color;
        c.B = this.CurveB[color.B];
        c.G = this.CurveG[color.G];
        c.R = this.CurveR[color.R];
        byte intensity = c.GetIntensityByte();
        
        c = ColorBgra.Lerp(
            c, this.tintTable[intensity], this.blendAmount);
        
        c.A = color.A;
        return c;
    }

    public override unsafe void Apply(ColorBgra* ptr, int length) {
        // Alpha is saved before the pixel is overwritten in place, since the lerp also changes A.
        byte alpha = 0;
        while (--length >= 0) {
            alpha = ptr->A;

            ptr->B = this.CurveB[ptr->B];
            ptr->G = this.CurveG[ptr->G];
            ptr->R = this.CurveR[ptr->R];
            byte intensity = ptr->GetIntensityByte();
            
            *ptr = ColorBgra.Lerp(
                *ptr, this.tintTable[intensity], this.blendAmount);
            
            ptr->A = alpha;
            ++ptr;
        }
    }

    protected byte[] CurveB = new byte[256];
    protected byte[] CurveG = new byte[256];
    protected byte[] CurveR = new byte[256];
    protected ColorBgra[] tintTable = new ColorBgra[256];
    protected double blendAmount;
}

}
