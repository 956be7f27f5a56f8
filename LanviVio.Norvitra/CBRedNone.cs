using System;
using PaintDotNet;

namespace LanviVio.Norvitra
	{
    /// <summary>
    /// This op converts each pixel to LMS, rebuilds L from M and S, and converts back, simulating
    /// protanopia.
    /// </summary>
    [Serializable]
	public class CBRedNone : UnaryPixelOp
	{
        // Class members
        private double a2;
        private double b2;
        private double c2;

        // Class constructor
        public CBRedNone()
        {
            // These are the coefficients of the plane a2*L + b2*M + c2*S = 0 on which the
            // simulated colours lie.
            a2 = -0.496296957500000 ;
            b2 = 0.558413837800000 ;
            c2 = -0.062116880300000 ;
        }

        public override ColorBgra Apply(ColorBgra color)
        {
            // Declare pre and post transformation RGB pixels
            double r_pre;
            double g_pre;
            double b_pre;
            double x;
            double y;
            double z;
            double L;
            double M;
            double S;

            // Channels are linearized first because the matrices below operate on linear light,
            // not gamma-encoded values.
            r_pre = LuminosityCalcs.GetLinearIntensity(color.R);
            g_pre = LuminosityCalcs.GetLinearIntensity(color.G);
            b_pre = LuminosityCalcs.GetLinearIntensity(color.B);

            // Convert to the XYZ color space
            x = 0.41242400000 * r_pre + 0.357579 * g_pre + 0.180464 * b_pre;
            y = 0.212656000000 * r_pre + 0.715158 * g_pre + 0.0721856 * b_pre;
            z = 0.019332400000 * r_pre + 0.119193 * g_pre + 0.950444 * b_pre;

            // Convert to LMS color space
            L = x * 0.4002 + y * 0.7076 + z * -0.0808;
            M = x * -0.2263 + y * 1.1653 + z * 0.0457;
            S = x * 0 + y * 0 + z * 0.9182 ;

            // Both branches are identical, so L is always solved from the plane: L = -(b2*M +
            // c2*S)/a2. For black, M = S = 0 gives L = 0.
            if (( S / M ) < 1) // Illuminant/observer ratio
                 L = -(b2 * M + c2 * S) / a2;
            else
                 L = -(b2 * M + c2 * S) / a2;

            // Convert back to the XYZ color space
            x = L * 1.86007 + M * -1.12948 + S * 0.2199;
            y = L * 0.36122 + M * 0.6388 + S * -0.00001;
            z = L * 0 + M * 0 + S * 1.08909;

            // Convert back to sRGB color space
            r_pre = x * 3.24071 + y * -1.53726 + z * -0.498571;
            g_pre = x * -0.969258 + y * 1.87599 + z * 0.0415557;
            b_pre = x * 0.0556352 + y * -0.203996 + z * 1.05707;

            // ColorBgra.FromBgra takes blue first; each channel is clamped to 0..1, scaled by 255
            // and rounded half away from zero, for example 0.5 gives 127.5, which becomes 128.
            // Alpha passes through unchanged.
            // Return the color
            return ColorBgra.FromBgra(
            (byte)System.Math.Round(LuminosityCalcs.Linear2SrgbLevelClamped(b_pre) * 255.0, MidpointRounding.AwayFromZero),
            (byte)System.Math.Round(LuminosityCalcs.Linear2SrgbLevelClamped(g_pre) * 255.0, MidpointRounding.AwayFromZero),
            (byte)System.Math.Round(LuminosityCalcs.Linear2SrgbLevelClamped(r_pre) * 255.0, MidpointRounding.AwayFromZero),
            color.A);
        }
	}
}
