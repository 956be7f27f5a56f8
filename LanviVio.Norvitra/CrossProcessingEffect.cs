/*
 * Sets up and runs a cross-processing photo adjustment as a Paint.NET property-based effect.
 * OnCreatePropertyCollection defines four 0–100 sliders and two checkboxes, with a rule that ties
 * the highlight and shadow sliders together. OnCreateConfigUI only relabels the default controls.
 * OnSetRenderInfo reads the chosen values from the token, builds one UnaryPixelOp and stores it in
 * a field. OnRender then applies that stored op to each requested rectangle, reading the source
 * surface and writing the destination, so it depends on OnSetRenderInfo having run first.
 */
using System.Collections.Generic;
using System.Drawing;
using LanviVio.Norvitra.PixelOps;
using LanviVio.Norvitra;
using LanviVio.Norvitra.Properties;
using LanviVio.UI.Design;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;

namespace LanviVio.Norvitra
{
    /// <summary>
    /// Cross Processing Effect - uses PixelOps.
    /// </summary>
    public class CrossProcessingEffect : PropertyBasedEffect
    {
        /// <summary>
        /// Assigned in OnSetRenderInfo and read by every OnRender call; it is null until the first
        /// render setup.
        /// </summary>
        private UnaryPixelOp op;
        /// <summary>
        /// These keys are shared by the property collection, the config UI and the token lookups,
        /// so a new property needs an entry in all three places.
        /// </summary>
        public enum PropertyName
        {
            HighlightShift,
            ShadowShift,
            LinkHighlightAndShadow,
            TintColor,
            TintAmount,
            PreserveLuminosity
        }
        public CrossProcessingEffect() : base("Cross Processing", Resources.CrossProcessing_bitmap, SubmenuNames.Photo, EffectFlags.Configurable)
        {
        }

        protected override PropertyCollection OnCreatePropertyCollection()
        {
            // Each slider accepts 0 to 100 and starts at 50; linking starts on and luminosity
            // preservation starts off.
            List<Property> properties = new List<Property>();
            properties.Add(new Int32Property(PropertyName.HighlightShift, 50, 0, 100));
            properties.Add(new Int32Property(PropertyName.ShadowShift, 50, 0, 100));
            properties.Add(new BooleanProperty(PropertyName.LinkHighlightAndShadow, true));
            properties.Add(new Int32Property(PropertyName.TintColor, 50, 0, 100));
            properties.Add(new Int32Property(PropertyName.TintAmount, 50, 0, 100));
            properties.Add(new BooleanProperty(PropertyName.PreserveLuminosity, false));
            List<PropertyCollectionRule> rules = new List<PropertyCollectionRule>();
            // Links HighlightShift and ShadowShift according to the LinkHighlightAndShadow
            // checkbox, so moving one slider can move the other.
            rules.Add(new LinkValuesBasedOnBooleanRule<int, Int32Property>(new object[] { PropertyName.HighlightShift, PropertyName.ShadowShift }, PropertyName.LinkHighlightAndShadow, false));
            return new PropertyCollection(properties, rules);
        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo configUI = CreateDefaultConfigUI(props);
            configUI.SetPropertyControlValue(PropertyName.HighlightShift, ControlInfoPropertyNames.DisplayName, "Highlight");
            configUI.SetPropertyControlValue(PropertyName.ShadowShift, ControlInfoPropertyNames.DisplayName, "Shadow");
            // An empty display name leaves this checkbox labelled only by its description text.
            configUI.SetPropertyControlValue(PropertyName.LinkHighlightAndShadow, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyName.LinkHighlightAndShadow, ControlInfoPropertyNames.Description, "Link Highlight and Shadow values");
            configUI.SetPropertyControlValue(PropertyName.TintColor, ControlInfoPropertyNames.DisplayName, "Tint Color");
            configUI.SetPropertyControlValue(PropertyName.TintAmount, ControlInfoPropertyNames.DisplayName, "Tint Amount");
            configUI.SetPropertyControlValue(PropertyName.PreserveLuminosity, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyName.PreserveLuminosity, ControlInfoPropertyNames.Description, "Preserve original luminosity");
            return configUI;
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            // LinkHighlightAndShadow is never read here; it acts only through the rule, so the two
            // shift values already arrive in their linked state.
            int highlightShift = newToken.GetProperty<Int32Property>(PropertyName.HighlightShift).Value;
            int shadowShift = newToken.GetProperty<Int32Property>(PropertyName.ShadowShift).Value;
            int tintColor = newToken.GetProperty<Int32Property>(PropertyName.TintColor).Value;
            int tintAmount = newToken.GetProperty<Int32Property>(PropertyName.TintAmount).Value;
            bool preserveLuminosity = newToken.GetProperty<BooleanProperty>(PropertyName.PreserveLuminosity).Value;
            // Example: with the box ticked and all defaults, op becomes
            // CrossProcessingPreserveLuminosity(50, 50, 50, 50); unticked, it becomes
            // CrossProcessing with the same four arguments.
            if (preserveLuminosity)
            {
                op = new CrossProcessingPreserveLuminosity(highlightShift, shadowShift, tintColor, tintAmount);
            }
            else
            {
                op = new CrossProcessing(highlightShift, shadowShift, tintColor, tintAmount);
            }
            // Runs after op is assigned so the base class can store the new token and render
            // arguments that OnRender later reads through DstArgs and SrcArgs.
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }
        protected override void OnRender(Rectangle[] renderRects, int startIndex, int length)
        {
            // Covers only renderRects[startIndex] through renderRects[startIndex + length - 1];
            // for example, startIndex 4 and length 3 covers entries 4, 5 and 6.
            op.Apply(base.DstArgs.Surface, base.SrcArgs.Surface, renderRects, startIndex, length);
        }
    }
}
