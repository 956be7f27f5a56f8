/*
 * Holds an effect's channel choice as two small indices, one into a table of channel orders and
 * one into a table of which channels to negate, and turns them into a ColorFlipRotate pixel op on
 * demand. The op is built lazily by Uop and cached. Setting Mapping or Invert to a new value drops
 * the cache, so the next read rebuilds it. ToString gives a short label of the same choice for
 * display.
 */
using PaintDotNet;
using PaintDotNet.Effects;

namespace LanviVio.Norvitra.Effects
{
    internal class ColorFlipRotateEffectConfigToken : EffectConfigToken
    {
        public ColorFlipRotateEffectConfigToken()
            : base()
        {
        }
        /// <summary>
        /// Copies both indices through the setters but not the cached op, so a clone builds its own
        /// op on its first Uop read.
        /// </summary>
        public ColorFlipRotateEffectConfigToken(ColorFlipRotateEffectConfigToken token)
            : base(token)
        {
            this.Mapping = token.Mapping;
            this.Invert = token.Invert;
        }

        public override object Clone()
        {
            return new ColorFlipRotateEffectConfigToken(this);
        }

        private readonly string[] rgbLabels = { "R", "G", "B" };

        private int mappingIndex = 0;

        public int Mapping
        {
            get
            {
                return mappingIndex;
            }
            set
            {
                // Comparing first keeps the cached op when an unchanged value is written back.
                if (mappingIndex != value)
                {
                    mappingIndex = value;
                    uop = null;
                }
            }
        }

        private int invertIndex = 0;
        public int Invert
        {
            get
            {
                return invertIndex;
            }
            set
            {
                if (invertIndex != value)
                {
                    invertIndex = value;
                    uop = null;
                }
            }
        }

        protected UnaryPixelOp uop = null;
        public UnaryPixelOp Uop
        {
            get
            {
                if (uop == null)
                {
                    uop = MakeUop();
                }

                return uop;
            }
        }

        /// <summary>
        /// Neither setter checks its range, so Mapping must be 0 to 5 and Invert 0 to 7, or the
        /// table lookup here throws IndexOutOfRangeException.
        /// </summary>
        protected UnaryPixelOp MakeUop()
        {
            return new Norvitra.PixelOps.ColorFlipRotate(mappings[mappingIndex], inverts[invertIndex]);
        }

        // used to look up only 3 letters
        private static int[][] mappings = new int[][]{
            new int[3]{0,1,2},  // RGB
            new int[3]{1,2,0},  // RGB - shift rgb 1
            new int[3]{2,0,1},  // RGB - shift rgb 2
            new int[3]{1,0,2},  // RGB - swap rg
            new int[3]{0,2,1},  // RGB - swap gb
            new int[3]{2,1,0}   // RGB - reverse rgb
        };

        // to denote negation status
        private static bool[][] inverts = new bool[][]{
            new bool[]{false,false,false},  // 0
            new bool[]{true,true,false},    // 1
            new bool[]{true,false,false},   // 2
            new bool[]{true,false,true},    // 3
            new bool[]{false,false,true},   // 4
            new bool[]{false,true,true},    // 5
            new bool[]{false,true,false},   // 6
            new bool[]{true,true,true}      // 7
        };

        // string methods
        // -----------------------------------------------------
        public override string ToString()
        {
            return GetLabel();
        }
        private string GetLabel()
        {
            bool[] invert = inverts[this.invertIndex];
            int[] map = mappings[this.mappingIndex];
            string output = string.Empty;
            // The negation flag is read by source channel, not by position. Mapping 3 gives map
            // {1,0,2} and Invert 2 gives {true,false,false}, so the loop yields "G+ R− B+ " with a
            // trailing space.
            for (int index = 0; index < 3; index++)
            {
                int to = map[index];
                output += rgbLabels[to] + GetInvertLabel(invert[to]) + ' ';
            }
            return output;
        }
        private string GetInvertLabel(bool IsChecked)
        {
            return IsChecked ? "−" : "+";
        }
    }
}
