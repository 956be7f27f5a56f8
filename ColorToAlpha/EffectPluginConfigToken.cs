/*
 * Holds the effect's settings: inclusive hue, saturation and brightness ranges, each with a check
 * that switches it on, a tolerance for the fade band, feather radius, base alpha, and flags for
 * inversion, ignoring source alpha and passing the source through. Clone copies every field
 * through the protected copy constructor, so each new setting needs a line there as well as a
 * default in the public constructor.
 */
namespace ColorToAlpha
{
    using PaintDotNet.Effects;

    public class EffectPluginConfigToken : EffectConfigToken
    {
        /// <summary>
        /// Hue bounds in degrees; huefrom above hueto makes the range wrap through 0, and
        /// EffectPlugin caps hueto at 359.
        /// </summary>
        public int huefrom;
        public int hueto;
        public int satfrom;
        public int satto;
        public int bnessfrom;
        public int bnessto;
        /// <summary>
        /// Width of the fade band past each bound, in 0..255 units for all three channels.
        /// </summary>
        public int Tolerance;
        public int Feather;
        public int BaseAlpha;
        public bool Invert;
        public bool Ovrride;
        public bool Huebox;
        public bool Satbox;
        public bool Bnessbox;
        public bool Loaded;
        /// <summary>
        /// When false, EffectPlugin copies the source through unchanged.
        /// </summary>
        public bool checkreview;
        public EffectPluginConfigToken()
        {
            this.huefrom = 0;
            this.hueto = 60;
            this.satfrom = 40;
            this.satto = 80;
            this.bnessfrom = 0;
            this.bnessto = 200;
            this.Tolerance = 0;
            this.Feather = 0;
            this.BaseAlpha = 0;
            this.Invert = false;
            this.Ovrride = false;
            this.Huebox = true;
            this.Satbox = true;
            this.Bnessbox = true;
            this.Loaded = false;
            this.checkreview = true;
            
        }

        protected EffectPluginConfigToken(EffectPluginConfigToken copyMe) : base(copyMe)
        {
            this.huefrom = copyMe.huefrom;
            this.hueto = copyMe.hueto;
            this.satfrom = copyMe.satfrom;
            this.satto = copyMe.satto;
            this.bnessfrom = copyMe.bnessfrom;
            this.bnessto = copyMe.bnessto;
            this.Tolerance = copyMe.Tolerance;
            this.Feather = copyMe.Feather;
            this.BaseAlpha = copyMe.BaseAlpha;
            this.Invert = copyMe.Invert;
            this.Ovrride = copyMe.Ovrride;
            this.Huebox = copyMe.Huebox;
            this.Satbox = copyMe.Satbox;
            this.Bnessbox = copyMe.Bnessbox;
            this.Loaded = copyMe.Loaded;
            this.checkreview = copyMe.checkreview;
        }

        public override object Clone()
        {
            return new EffectPluginConfigToken(this);
        }
    }
}
