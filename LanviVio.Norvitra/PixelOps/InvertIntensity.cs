using PaintDotNet;

namespace LanviVio.Norvitra.PixelOps
{
    /// <summary>
    /// Turns light into dark and dark into light while keeping the colour: every channel moves by
    /// the same amount, so the intensity I becomes 255 - I (within the 0..255 range).
    /// </summary>
    public class InvertIntensity : UnaryPixelOp
    {
        public override ColorBgra Apply(ColorBgra color)
        {
            int shift = 255 - 2 * color.GetIntensityByte();
            return ColorBgra.FromBgra(
                Utility.ClampToByte(color.B + shift),
                Utility.ClampToByte(color.G + shift),
                Utility.ClampToByte(color.R + shift),
                color.A);
        }
    }
}
