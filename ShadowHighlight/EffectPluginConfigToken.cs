/*
 * Holds, as public fields, the settings the dialog produces and Render reads. The parameterless
 * constructor sets the defaults, and Clone goes through the protected copy constructor so a copy
 * can change without touching the original.
 */
using PaintDotNet.Effects;

namespace ShadowHighlight
{
    public class EffectPluginConfigToken
        : PaintDotNet.Effects.EffectConfigToken
    {
        /// <summary>
        /// Blur radius passed to the Gaussian blur; the default is 12.
        /// </summary>
        public int Radius;
        /// <summary>
        /// Red, green and blue weights in percent; at 100 each, slum1 is exactly 1.
        /// </summary>
        public int Redvalue;
        public int Greenvalue;
        public int Bluevalue;
        public int Highlights;
        /// <summary>
        /// High_T and Shadows_T are tonal widths: larger values lower shalomul, which widens the
        /// range of pixels affected.
        /// </summary>
        public int High_T;
        public int Shadows;
        public int Shadows_T;
        public int Slevels;
        public int Hsaturation;
        public int Ssaturation;
        public int Deepshadow;
        public int Bshadows;
        public int Bhighlights;
        public int Bsmoothing;
        public bool checkBox1;
        /// <summary>
        /// Turns the whole adjustment on; the default is true.
        /// </summary>
        public bool checkBox2;

        public EffectPluginConfigToken()
        {
            this.Radius = 12;
            this.Redvalue = 100;
            this.Greenvalue = 100;
            this.Bluevalue = 100;
            this.Highlights = 0;
            this.High_T = 20;
            this.Shadows = 100;
            this.Shadows_T = 100;
            this.Slevels = 75;
            this.Hsaturation = 0;
            this.Ssaturation = 90;
            this.Deepshadow = 50;
            this.Bshadows = 100;
            this.Bhighlights = 0;
            this.Bsmoothing = 50;
            this.checkBox1 = false;
            this.checkBox2 = true;

        }

        /// <summary>
        /// Copies every field by value; a field left out here would take its type's default in each
        /// clone.
        /// </summary>
        protected EffectPluginConfigToken(EffectPluginConfigToken copyMe)
            : base(copyMe)
        {
            this.Radius = copyMe.Radius;
            this.Redvalue = copyMe.Redvalue;
            this.Greenvalue = copyMe.Greenvalue;
            this.Bluevalue = copyMe.Bluevalue;
            this.Highlights = copyMe.Highlights;
            this.High_T = copyMe.High_T;
            this.Shadows = copyMe.Shadows;
            this.Shadows_T = copyMe.Shadows_T;
            this.Slevels = copyMe.Slevels;
            this.Hsaturation = copyMe.Hsaturation;
            this.Ssaturation = copyMe.Ssaturation;
            this.Deepshadow = copyMe.Deepshadow;
            this.Bshadows = copyMe.Bshadows;
            this.Bhighlights = copyMe.Bhighlights;
            this.Bsmoothing = copyMe.Bsmoothing;
            this.checkBox1 = copyMe.checkBox1;
            this.checkBox2 = copyMe.checkBox2;
        }

        public override object Clone()
        {
            return new EffectPluginConfigToken(this);
        }
    }
}
