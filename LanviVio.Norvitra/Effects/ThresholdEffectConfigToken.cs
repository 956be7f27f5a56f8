/*
 * Holds threshold settings, a channel plus a start and end level, and builds from them, on demand,
 * the threshold pixel operation for that channel. The built operation is cached in uop. Every
 * setter clears the cache, so the next read of Uop rebuilds the operation with the current values.
 */
using System;

using PaintDotNet.Effects;
using PaintDotNet;
using LanviVio.Norvitra.PixelOps;

namespace LanviVio.Norvitra.Effects
{
    class ThresholdEffectConfigToken : EffectConfigToken
    {
        private Int32 startLevel;
        private Int32 endLevel;
        private EffectChannel effectChannel;
        /// <summary>
        /// Cached operation; null means it has to be built again from the current settings.
        /// </summary>
        protected UnaryPixelOp uop = null;

        public ThresholdEffectConfigToken()
        {

        }

        /// <summary>
        /// The cached uop is not copied, so a clone builds its own operation instead of sharing the
        /// original's.
        /// </summary>
        protected ThresholdEffectConfigToken(ThresholdEffectConfigToken copyMe)
            : base(copyMe)
        {
            this.effectChannel = copyMe.effectChannel;
            this.startLevel = copyMe.startLevel;
            this.endLevel = copyMe.endLevel;
        }

        public Int32 StartLevel
        {
            get
            {
                return this.startLevel;
            }

            set
            {
                // Clearing the cache keeps Uop from handing back an operation built with the old
                // start level; the other setters do the same for their fields.
                this.uop = null;
                this.startLevel = value;
            }
        }

        public Int32 EndLevel
        {
            get
            {
                return this.endLevel;
            }

            set
            {
                this.uop = null;
                this.endLevel = value;
            }
        }

        public EffectChannel EffectChannel
        {
            get
            {
                return this.effectChannel;
            }

            set
            {
                this.uop = null;
                this.effectChannel = value;
            }
        }

        public override object Clone()
        {
            return new ThresholdEffectConfigToken(this);
        }

        public UnaryPixelOp Uop
        {
            get
            {
                // Built lazily: only the first read after a change pays for construction, and
                // later reads reuse the same object.
                if (this.uop == null)
                {
                    this.uop = this.MakeUop();
                }

                return this.uop;
            }
        }

        protected UnaryPixelOp MakeUop()
        {
            UnaryPixelOp result = null;

            // Each channel maps to its own threshold class, and every class gets the same start
            // and end levels; a channel value with no case falls to PaintDotNet's Identity op.
            switch (this.effectChannel)
            {
                case EffectChannel.Red:
                    result = new ThresholdRed(this.startLevel, this.endLevel);
                    break;
                case EffectChannel.Green:
                    result = new ThresholdGreen(this.startLevel, this.endLevel);
                    break;
                case EffectChannel.Blue:
                    result = new ThresholdBlue(this.startLevel, this.endLevel);
                    break;
                case EffectChannel.Alpha:
                    result = new ThresholdAlpha(this.startLevel, this.endLevel);
                    break;
                case EffectChannel.Luminosity:
                    result = new ThresholdLuminosity(this.startLevel, this.endLevel);
                    break;
                case EffectChannel.Cyan:
                    result = new ThresholdCyan(this.startLevel, this.endLevel);
                    break;
                case EffectChannel.Magenta:
                    result = new ThresholdMagenta(this.startLevel, this.endLevel);
                    break;
                case EffectChannel.Yellow:
                    result = new ThresholdYellow(this.startLevel, this.endLevel);
                    break;
                case EffectChannel.Key:
                    result = new ThresholdKey(this.startLevel, this.endLevel);
                    break;
                case EffectChannel.Hue:
                    result = new ThresholdHue(this.startLevel, this.endLevel);
                    break;
                case EffectChannel.Saturation:
                    result = new ThresholdSaturation(this.startLevel, this.endLevel);
                    break;
                case EffectChannel.Value:
                    result = new ThresholdValue(this.startLevel, this.endLevel);
                    break;
                case EffectChannel.LabL:
                    result = new ThresholdLabL(this.startLevel, this.endLevel);
                    break;
                case EffectChannel.LabA:
                    result = new ThresholdLabA(this.startLevel, this.endLevel);
                    break;
                case EffectChannel.LabB:
                    result = new ThresholdLabB(this.startLevel, this.endLevel);
                    break;
                default:
                    result = new PaintDotNet.UnaryPixelOps.Identity();
                    break;
            }

            return result;
        }
    }
}
