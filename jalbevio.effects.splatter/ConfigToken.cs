/*
 * Holds the splatter effect's settings as a Paint.NET effect config token, with defaults set by
 * the parameterless constructor. Clone goes through the copy constructor, which copies all six
 * fields.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PaintDotNet;
using PaintDotNet.Effects;

namespace jalbevio.effects.splatter
{
    internal class ConfigToken : EffectConfigToken {
        /// <summary>
        /// Not set by the default constructor, so it starts as null.
        /// </summary>
        public Surface splatOverlay;
        public bool Smoothing;
        public bool Antialias;
        public double MidPointPush;
        public int MaxLineWidth;
        public int MaxSplatSize;

        public ConfigToken() {
            Smoothing     = true;
            Antialias     = true;
            MidPointPush  = 0.5;
            MaxLineWidth  = 75;
            MaxSplatSize  = 15;
        }

        public ConfigToken( ConfigToken toCopy ) {
            // Only the reference is copied, so the clone and the original share one overlay
            // surface.
            this.splatOverlay     = toCopy.splatOverlay;
            this.Smoothing        = toCopy.Smoothing;
            this.Antialias        = toCopy.Antialias;
            this.MidPointPush     = toCopy.MidPointPush;
            this.MaxLineWidth     = toCopy.MaxLineWidth;
            this.MaxSplatSize     = toCopy.MaxSplatSize;
        }

        public override object Clone() {
            return new ConfigToken( this );
        }
    }
}
