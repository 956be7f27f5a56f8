using System.ComponentModel;
using LanviVio.Norvitra.DitherOps;

namespace LanviVio.Norvitra.Effects
{
    /// <summary>
    /// The arrangement of the dither thresholds.
    /// </summary>
    public enum DitherPattern
    {
        [Description("Clustered dots")]
        Cluster,
        [Description("Ordered dots")]
        Dot,
        [Description("Magic square")]
        Magic,
        [Description("Random")]
        Random,
    }

    /// <summary>
    /// Whether each channel is dithered (colour) or the luminosity (black and white).
    /// </summary>
    public enum DitherType
    {
        [Description("Color")]
        Color,
        [Description("Halftone (black and white)")]
        Halftone,
    }

    /// <summary>
    /// Dither's settings: the pattern and mode chosen, and the op they give.
    /// </summary>
    internal class DitherEffectConfigToken : PaintDotNet.Effects.EffectConfigToken
    {
        public DitherEffectConfigToken()
        {
            Pattern = DitherPattern.Dot;
            Mode = DitherType.Color;
        }

        protected DitherEffectConfigToken(DitherEffectConfigToken copyMe)
            : base(copyMe)
        {
            Pattern = copyMe.Pattern;
            Mode = copyMe.Mode;
        }

        public override object Clone()
        {
            return new DitherEffectConfigToken(this);
        }

        public DitherPattern Pattern { get; set; }

        public DitherType Mode { get; set; }

        /// <summary>
        /// The op for the pattern and mode. There is no clustered halftone op, so a
        /// clustered halftone uses the ordered one.
        /// </summary>
        public DitherOp DitherOp
        {
            get
            {
                bool halftone = Mode == DitherType.Halftone;
                switch (Pattern)
                {
                    case DitherPattern.Cluster: return halftone ? (DitherOp)new Dot4Halftone() : new Cluster4Color();
                    case DitherPattern.Magic: return halftone ? (DitherOp)new Magic4Halftone() : new Magic4Color();
                    case DitherPattern.Random: return halftone ? (DitherOp)new RandomDitherHalftone() : new RandomPerlin4DitherColor();
                    default: return halftone ? (DitherOp)new Dot4Halftone() : new Dot4Color();
                }
            }
        }
    }
}
