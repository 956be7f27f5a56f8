using PaintDotNet;

namespace LanviVio.Norvitra.PixelOps
{
    /// <summary>
    /// Reduces each colour channel to a number of evenly spaced levels; alpha is kept.
    /// </summary>
    public class Posterize : UnaryPixelOp
    {
        private readonly byte[] table = new byte[256];

        public Posterize(int levels)
        {
            for (int i = 0; i < 256; ++i)
            {
                int step = (i * (levels - 1) + 127) / 255;
                table[i] = (byte)((step * 255 + (levels - 1) / 2) / (levels - 1));
            }
        }

        public override ColorBgra Apply(ColorBgra color)
        {
            return ColorBgra.FromBgra(table[color.B], table[color.G], table[color.R], color.A);
        }
    }
}
