/*
 * Holds the effect's settings as public integer fields plus a preview flag, along with the
 * defaults the effect starts from. Clone copies each field through the protected copy constructor,
 * so any new field must be set in both constructors or copies will lose it.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Sharpen_
{
    public class EffectPluginConfigToken
        : EffectConfigToken
    {
		public EffectPluginConfigToken()
        {
            Radius = 1;
            Redvalue = 100;
            Greenvalue = 100;
            Bluevalue = 100;
            Amount = 100;
            Threshold = 0;
            Dark = 100;
            Bright = 100;
            Highlights = 100;
            High_T = 30;
            Shadows = 100;
            Shadows_T = 50;
            checkBox1 = true;
        }

        protected EffectPluginConfigToken(EffectPluginConfigToken copyMe)
            : base(copyMe)
        {
            Radius = copyMe.Radius;
            Redvalue = copyMe.Redvalue;
            Greenvalue = copyMe.Greenvalue;
            Bluevalue = copyMe.Bluevalue;
            Amount = copyMe.Amount;
            Threshold = copyMe.Threshold;
            Dark = copyMe.Dark;
            Bright = copyMe.Bright;
            Highlights = copyMe.Highlights;
            High_T = copyMe.High_T;
            Shadows = copyMe.Shadows;
            Shadows_T = copyMe.Shadows_T;
            checkBox1 = copyMe.checkBox1;

        }

        public override object Clone()
        {
            return new EffectPluginConfigToken(this);
        }
        /// <summary>
        /// Passed as the Gaussian blur's radius.
        /// </summary>
        public int Radius;
        public int Redvalue;
        public int Greenvalue;
        public int Bluevalue;
        public int Amount;
        /// <summary>
        /// Read as tenths of an intensity level, because Render divides it by 10.
        /// </summary>
        public int Threshold;
        public int Dark;
        public int Bright;
        public int Highlights;
        /// <summary>
        /// Distance below 255 at which the full highlight weight begins.
        /// </summary>
        public int High_T;
        public int Shadows;
        /// <summary>
        /// Intensity level below which the full shadow weight applies.
        /// </summary>
        public int Shadows_T;
        /// <summary>
        /// When false, Render copies the source without sharpening.
        /// </summary>
        public bool checkBox1;
    }
}
