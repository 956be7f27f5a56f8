using PaintDotNet;

namespace LanviVio.Norvitra.PixelOps
{
    /// <summary>
    /// Rearranges the colour channels: output channel i (red, green, blue) takes source channel
    /// map[i], inverted when invert[map[i]] is set. Alpha is kept.
    /// </summary>
    public class ColorFlipRotate : UnaryPixelOp
    {
        private readonly int[] map;
        private readonly bool[] invert;

        public ColorFlipRotate(int[] map, bool[] invert)
        {
            this.map = map;
            this.invert = invert;
        }

        public override ColorBgra Apply(ColorBgra color)
        {
            return ColorBgra.FromBgra(GetChannel(color, 2), GetChannel(color, 1), GetChannel(color, 0), color.A);
        }

        private byte GetChannel(ColorBgra color, int i)
        {
            // Red, green and blue by index 0, 1, 2 (ColorBgra's own indexing is blue first).
            byte v = color[2 - map[i]];
            return invert[map[i]] ? (byte)(255 - v) : v;
        }
    }
}
