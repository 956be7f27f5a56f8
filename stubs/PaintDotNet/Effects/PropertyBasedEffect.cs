// Stand-in for the host's plug-in API: an effect whose settings are a property collection; the
// host turns the collection into a token, hands it to OnSetRenderInfo, then calls OnRender.
using System;
using System.Drawing;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;

namespace PaintDotNet.Effects
{
    public class PropertyBasedEffectConfigToken : EffectConfigToken
    {
        /// <summary>A token holds its own copy of the settings: later changes to props do not reach it.</summary>
        public PropertyBasedEffectConfigToken(PropertyCollection props)
        {
            Properties = props.Clone();
        }

        protected PropertyBasedEffectConfigToken(PropertyBasedEffectConfigToken copyMe)
            : base(copyMe)
        {
            Properties = copyMe.Properties.Clone();
        }

        public PropertyCollection Properties { get; }

        public Property GetProperty(object propertyName) => Properties[propertyName];

        public T GetProperty<T>(object propertyName) where T : Property => (T)Properties[propertyName];

        public void SetPropertyValue(object propertyName, object newValue) => Properties[propertyName].Value = newValue;

        public override object Clone() => new PropertyBasedEffectConfigToken(this);
    }

    public abstract class PropertyBasedEffect : Effect
    {
        protected PropertyBasedEffect(string name, Image image, string subMenuName, EffectFlags flags)
            : base(name, image, subMenuName, flags)
        {
        }

        public RenderArgs DstArgs { get; private set; }
        public RenderArgs SrcArgs { get; private set; }

        /// <summary>The stand-in host renders to the end once started.</summary>
        protected bool IsCancelRequested => false;

        public PropertyCollection CreatePropertyCollection() => OnCreatePropertyCollection();

        protected abstract PropertyCollection OnCreatePropertyCollection();

        /// <summary>What the host reads to build the settings dialog for props.</summary>
        public ControlInfo CreateConfigUI(PropertyCollection props) => OnCreateConfigUI(props);

        protected virtual ControlInfo OnCreateConfigUI(PropertyCollection props) => CreateDefaultConfigUI(props);

        public static ControlInfo CreateDefaultConfigUI(PropertyCollection props) => new ControlInfo(props);

        /// <summary>The dialog window's own settings (WindowTitle), as the effect customises them.</summary>
        public PropertyCollection CreateConfigUIWindowProperties()
        {
            var props = new PropertyCollection(new Property[] { new StringProperty(ControlInfoPropertyNames.WindowTitle, Name, 256) });
            OnCustomizeConfigUIWindowProperties(props);
            return props;
        }

        protected virtual void OnCustomizeConfigUIWindowProperties(PropertyCollection props)
        {
        }

        protected sealed override void OnSetRenderInfo(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            OnSetRenderInfo((PropertyBasedEffectConfigToken)parameters, dstArgs, srcArgs);
        }

        protected virtual void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            DstArgs = dstArgs;
            SrcArgs = srcArgs;
        }

        public sealed override void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            Render(rois, startIndex, length);
        }

        public void Render(Rectangle[] rois, int startIndex, int length) => OnRender(rois, startIndex, length);

        protected abstract void OnRender(Rectangle[] rois, int startIndex, int length);
    }
}
