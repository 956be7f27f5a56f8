/*
 * Holds no settings of its own. Clone copies the token through the protected constructor, which
 * passes everything to the EffectConfigToken base.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;

namespace BlackAndWhiteConverter
{
    public class EffectPluginConfigToken
        : EffectConfigToken
    {
        public EffectPluginConfigToken()
            : base()
        {
        }

        protected EffectPluginConfigToken(EffectPluginConfigToken copyMe)
            : base(copyMe)
        {
        }

        public override object Clone()
        {
            return new EffectPluginConfigToken(this);
        }
    }
}
