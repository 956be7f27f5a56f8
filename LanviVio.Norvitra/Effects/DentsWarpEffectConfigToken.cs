/*
 * Holds nine numeric settings for the dents warp, each a plain field behind a get/set property
 * with no range checks. Every default is written in three places: the field initialisers, the
 * DefaultValue attributes and Reset. All three agree now, so a changed default must be changed in
 * each place. Clone goes through the copy constructor, so a new setting also needs a line there,
 * or clones will silently carry its default instead of the current value.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;
using System.ComponentModel;

namespace LanviVio.Norvitra.Effects
{
    public class DentsWarpEffectConfigToken : EffectConfigToken
    {
        private double scale = 25;

        /// <summary>
        /// The setter accepts any value; no range is checked on this or any other property here.
        /// </summary>
        [DefaultValue(25)]
        public double Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        private double amount = 50;

        [DefaultValue(50)]
        public double Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        private int quality = 2;

        [DefaultValue(2)]
        public int Quality
        {
            get { return quality; }
            set { quality = value; }
        }

        private double detail = 10;

        [DefaultValue(10)]
        public double Detail
        {
            get { return detail; }
            set { detail = value; }
        }

        private double roughness = 50;

        [DefaultValue(50)]
        public double Roughness
        {
            get { return roughness; }
            set { roughness = value; }
        }

        private double turbulence = 10;

        [DefaultValue(10)]
        public double Turbulence
        {
            get { return turbulence; }
            set { turbulence = value; }
        }

        private double stretch = 1;

        [DefaultValue(1)]
        public double Stretch
        {
            get { return stretch; }
            set { stretch = value; }
        }

        private double angle = 0;

        [DefaultValue(0)]
        public double Angle
        {
            get { return angle; }
            set { angle = value; }
        }

        private int edgeBehaviour = 2;

        [DefaultValue(2)]
        public int EdgeBehaviour
        {
            get { return edgeBehaviour; }
            set { edgeBehaviour = value; }
        }

        public DentsWarpEffectConfigToken()
        {
            // Reset writes the same values the initialisers already gave, so a new token starts at
            // the defaults either way.
            Reset();
        }

        public DentsWarpEffectConfigToken(DentsWarpEffectConfigToken token)
        {
            // Copies fields directly, bypassing the setters; every field must appear here for
            // Clone to yield an equal token.
            scale = token.scale;
            stretch = token.stretch;
            angle = token.angle;
            turbulence = token.turbulence;
            amount = token.amount;
            quality = token.quality;
            edgeBehaviour = token.edgeBehaviour;
            roughness = token.roughness;
            detail = token.detail;
        }

        public override object Clone()
        {
            return new DentsWarpEffectConfigToken(this);
        }

        /// <summary>
        /// Restores all nine fields to defaults; these literals must stay in step with the
        /// initialisers and the DefaultValue attributes above.
        /// </summary>
        public void Reset()
        {
            scale = 25;
            amount = 50;
            quality = 2;
            detail = 10;
            roughness = 50;
            turbulence = 10;
            stretch = 1;
            angle = 0;
            edgeBehaviour = 2;
        }

    }
}
