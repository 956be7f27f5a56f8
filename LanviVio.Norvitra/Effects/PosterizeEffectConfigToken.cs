/*
 * Holds the level count and makes the Posterize op lazily. Uop builds it on its first read and
 * keeps it. Setting Levels drops it, so the next read builds it again with the new count.
 */
using PaintDotNet;
using LanviVio.Norvitra.PixelOps;

namespace LanviVio.Norvitra.Effects
{
    /// <summary>
    /// Posterize's settings: the number of levels per channel, and the op they give.
    /// </summary>
    internal class PosterizeEffectConfigToken : PaintDotNet.Effects.EffectConfigToken
    {
        private int levels = 16;
        private UnaryPixelOp uop;

        public PosterizeEffectConfigToken()
        {
        }

        protected PosterizeEffectConfigToken(PosterizeEffectConfigToken copyMe)
            : base(copyMe)
        {
            // Only the count is copied. The copy makes its own op on its first Uop read.
            levels = copyMe.levels;
        }

        public override object Clone()
        {
            return new PosterizeEffectConfigToken(this);
        }

        /// <summary>
        /// Levels per channel, 2 to 64.
        /// </summary>
        public int Levels
        {
            get { return levels; }
            // Any value is accepted here. The 2 to 64 range comes from the dialog's controls.
            set { levels = value; uop = null; }
        }

        public UnaryPixelOp Uop
        {
            get
            {
                if (uop == null)
                {
                    uop = new Posterize(levels);
                }

                return uop;
            }
        }
    }
}
