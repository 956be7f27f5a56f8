/*
 * Implements a Paint.NET configurable effect that replaces each pixel with one channel of its
 * color, drawn from RGB, CMYK, HSV, CIELAB, CIELUV, luminosity, luma or alpha. The property
 * collection offers a channel choice and a grayscale switch, and building the dialog also fills a
 * static table of short channel names. OnSetRenderInfo turns the chosen settings into a
 * UnaryPixelOp held in op and renames the effect. OnRender then applies that op to each region, so
 * OnSetRenderInfo must run before any rendering.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;
using PaintDotNet.IndirectUI;
using LanviVio.Norvitra;
using LanviVio.Norvitra.UI;
using LanviVio.Norvitra.PixelOps;
using LanviVio.Norvitra.Properties;

namespace LanviVio.Norvitra.Effects
{
    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "Extract Channel")]
    [EffectTypeHint(EffectTypeHint.HSV)]
    public sealed class ChannelExtractor : PropertyBasedEffect
    {
        /// <summary>
        /// Pixel operation chosen in OnSetRenderInfo and applied by OnRender; it is null until the
        /// first OnSetRenderInfo call.
        /// </summary>
        UnaryPixelOp op;

        #region Enums
        /// <summary>
        /// Keys that identify the two properties in the collection, the dialog and the config
        /// token.
        /// </summary>
        public enum PropertyName : int
        {
            Channel = 0,
            Monochrome = 1,
        }

        /// <summary>
        /// Choices offered in the dialog. Luma is 0 and the default. Description gives the list
        /// text, and ShortDescription, where present, gives the text used in the effect's name.
        /// </summary>
        public enum Channel
        {
            [Description("Intensity")]
            Luma = 0,

            [Description("Red")]
            Red,

            [Description("Green")]
            Green,

            [Description("Blue")]
            Blue,

            [ShortDescription("Cyan"),Description("CMYK - Cyan")]
            Cyan,

            [ShortDescription("Magenta"), Description("CMYK - Magenta")]
            Magenta,

            [ShortDescription("Yelow"),Description("CMYK - Yellow")]
            Yellow,

            [ShortDescription("CMYK Key"),Description("CMYK - Key")]
            Key,

            [ShortDescription("HSV Hue"),Description("HSV - Hue")]
            Hue,

            [ShortDescription("Saturation"),Description("HSV - Saturation")]
            Saturation,

            [ShortDescription("Value"), Description("HSV - Value")]
            Value,

            [ShortDescription("HSV Chroma"), Description("HSV - Chroma")]
            Chroma,

            [ShortDescription("LAB L*"), Description("CIELAB L*")]
            LabL,

            [ShortDescription("LAB a*"), Description("CIELAB a*")]
            LabA,

            [ShortDescription("LAB b*"), Description("CIELAB b*")]
            LabB,

            [ShortDescription("LAB hue"), Description("CIELAB hue")]
            LabHue,

            [ShortDescription("LAB chroma"), Description("CIELAB chroma")]
            LabChroma,

            [ShortDescription("LUV L*"), Description("CIELUV L*")]
            LuvL,

            [ShortDescription("LUV u*"), Description("CIELUV u*")]
            LuvU,
            
            [ShortDescription("LUV v*"), Description("CIELUV v*")]
            LuvV,

            [ShortDescription("LUV hue"), Description("CIELUV hue")]
            LuvHue,

            [ShortDescription("LUV chroma"), Description("CIELUV chroma")]
            LuvChroma,

            [Description("Luminosity")]
            Luminosity,

            [Description("Alpha")]
            Alpha,
        }

        /// <summary>
        /// Static, so it is shared by every instance. SetEnumDescriptions fills it and
        /// OnSetRenderInfo reads it.
        /// </summary>
        static Dictionary<Channel, string> shortDescriptions = new Dictionary<Channel, string>();

        #endregion

        /// <summary>
        /// Registers the effect under the "Color" submenu with the EdBlank icon; the Configurable
        /// flag makes Paint.NET show the dialog.
        /// </summary>
        public ChannelExtractor()
            : base("Extract Channel", Resources.EdBlank, "Color", EffectFlags.Configurable)
        {
        }

        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();

            // The last argument is the read-only flag, so the list starts editable with Luma
            // selected.
            props.Add(StaticListChoiceProperty.CreateForEnum(typeof(ChannelExtractor.Channel), ChannelExtractor.PropertyName.Channel, ChannelExtractor.Channel.Luma, false));
            // Grayscale output is on by default.
            props.Add(new BooleanProperty(ChannelExtractor.PropertyName.Monochrome, true));

            List<PropertyCollectionRule> rules = new List<PropertyCollectionRule>();
            // Ties the Monochrome switch's read-only state to the Channel value. The inverse flag
            // is set, so the switch is read-only for any channel outside this list. These are the
            // only channels whose op takes a monochrome argument in OnSetRenderInfo.
            rules.Add(new ReadOnlyBoundToValueRule<object, StaticListChoiceProperty>(ChannelExtractor.PropertyName.Monochrome, ChannelExtractor.PropertyName.Channel, new object[] { Channel.Red, Channel.Green, Channel.Blue, Channel.Cyan, Channel.Magenta, Channel.Yellow, Channel.Hue }, true));

            return new PropertyCollection(props, rules);
        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo configUI = PropertyBasedEffect.CreateDefaultConfigUI(props);
            configUI.SetPropertyControlValue(ChannelExtractor.PropertyName.Channel, ControlInfoPropertyNames.DisplayName, "Channel");
            // Labels each list entry and, as a side effect, records the short names that
            // OnSetRenderInfo uses for the effect's name.
            SetEnumDescriptions(configUI, ChannelExtractor.PropertyName.Channel, typeof(Channel));
            // With an empty label, the checkbox's own caption "Grayscale" is the only visible
            // text.
            configUI.SetPropertyControlValue(ChannelExtractor.PropertyName.Monochrome, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(ChannelExtractor.PropertyName.Monochrome, ControlInfoPropertyNames.Description, "Grayscale");
            return configUI;
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            bool monochrome = newToken.GetProperty<BooleanProperty>(ChannelExtractor.PropertyName.Monochrome).Value;
            // Set only for the channels whose op receives the monochrome flag, and only when that
            // flag is on. It decides whether " [grayscale]" is appended to the name.
            bool hsv = false;

            Channel channel = (Channel)newToken.GetProperty<StaticListChoiceProperty>(ChannelExtractor.PropertyName.Channel).Value;

            switch (channel)
            {
                case Channel.Luminosity: op = new ExtractLuminosity(); break;
                case Channel.Red:   op = new ExtractRed(monochrome);    hsv = monochrome;    break;
                case Channel.Green: op = new ExtractGreen(monochrome);  hsv = monochrome;    break;
                case Channel.Blue:  op = new ExtractBlue(monochrome);   hsv = monochrome;    break;
                case Channel.Alpha: op = new ExtractAlpha(); break;
                case Channel.Cyan:  op = new ExtractCyan(monochrome);   hsv = monochrome;    break;
                case Channel.Magenta: op = new ExtractMagenta(monochrome);  hsv = monochrome;break;
                case Channel.Yellow:op = new ExtractYellow(monochrome); hsv = monochrome;    break;
                case Channel.Key:   op = new ExtractKey(); break;
                case Channel.Hue:   op = new ExtractHue(monochrome); hsv = monochrome; break;
                case Channel.Saturation: op = new ExtractSaturation();  break;
                case Channel.Value: op = new ExtractValue(); break;
                case Channel.Chroma:op = new ExtractChroma(); break;
                // LabL and LuvL share one op because CIE L* is defined the same way in both
                // spaces.
                case Channel.LabL: 
                case Channel.LuvL:  op = new ExtractLabL(); break;
                case Channel.LabA:  op = new ExtractLabA(); break;
                case Channel.LabB:  op = new ExtractLabB(); break;
                case Channel.LabChroma: op = new ExtractLabChroma(); break;
                case Channel.LabHue:op = new ExtractLabHue(); break;
                case Channel.LuvU:  op = new ExtractLuvU(); break;
                case Channel.LuvV:  op = new ExtractLuvV(); break;
                case Channel.LuvChroma: op = new ExtractLuvChroma(); break;
                case Channel.LuvHue:op = new ExtractLuvHue(); break;
                case Channel.Luma:  op = new ExtractLuma(); break;
                // Any value outside the enum falls back to luminosity.
                default: op = new ExtractLuminosity(); break;
            }
            
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);

            // update name to display in plugin list
            string name = "Extract Channel - ";
            // Entries come only from SetEnumDescriptions, which runs when the config UI is built;
            // before that (a run without the UI) the channel's own name stands in.
            name += shortDescriptions.TryGetValue(channel, out string shortDescription) ? shortDescription : channel.ToString();
            // Example: Red with grayscale on builds ExtractRed(true) and the name "Extract Channel
            // - Red [grayscale]". Cyan yields "Extract Channel - Cyan" once the UI has run.
            if (hsv)
                name += " [grayscale]";
            // Applied on every settings change, so the name always follows the current channel.
            this.SetName(name);
        }

        private void SetName(string name)
        {
            // Effect's name is set by the constructor with no public setter, so the private
            // instance field "name" is written through reflection. If no such field exists, info
            // is null and SetValue throws.
            FieldInfo info = typeof(Effect).GetField("name", BindingFlags.NonPublic | BindingFlags.Instance);
            info.SetValue(this, name);
        }

        /// <summary>
        /// For each declared enum constant, sets its display text in the dropdown and stores its
        /// short text in shortDescriptions.
        /// </summary>
        private static void SetEnumDescriptions(ControlInfo controlInfo, object propertyName, Type enumType)
        {
            PropertyControlInfo propertyControlInfo = controlInfo.FindControlForPropertyName(propertyName);

            // Flags enums are refused because each constant is labelled as one standalone list
            // value.
            if (enumType.GetCustomAttributes(typeof(FlagsAttribute), true).Length > 0)
                throw new ArgumentOutOfRangeException("Enums with [Flags] are not currently supported");

            // GetFields returns the public constants plus the instance field value__, which
            // carries SpecialName and is skipped here.
            foreach (FieldInfo fi in enumType.GetFields())
            {
                if ((fi.Attributes & FieldAttributes.SpecialName) == 0)
                {
                    // GetRawConstantValue yields the underlying int; Enum.ToObject boxes it as the
                    // enum type so it matches the values held by the choice property.
                    object value = Enum.ToObject(enumType, fi.GetRawConstantValue());

                    string description;
                    // Falls back to the field name when no Description is present.
                    DescriptionAttribute[] descriptionAttr = fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false) as System.ComponentModel.DescriptionAttribute[];
                    if (descriptionAttr.Length > 0)
                        description = descriptionAttr[0].Description;
                    else
                        description = fi.Name;

                    propertyControlInfo.SetValueDisplayName(value, description);

                    // The short text defaults to the full description. Example: Red has no
                    // ShortDescription, so both are "Red"; Cyan gets "CMYK - Cyan" in the list and
                    // "Cyan" in the name.
                    string shortDescription = description;
                    ShortDescriptionAttribute[] shortDescAttr = fi.GetCustomAttributes(typeof(ShortDescriptionAttribute), false) as ShortDescriptionAttribute[];
                    if (shortDescAttr.Length > 0)
                        shortDescription = shortDescAttr[0].Description;

                    // The cast ties this table to Channel. Using the indexer means that rebuilding
                    // the dialog overwrites entries instead of failing on duplicate keys.
                    shortDescriptions[(Channel)value] = shortDescription;
                }
            }
        }

        /// <summary>
        /// Paint.NET may call this for separate slices of renderRects; each call processes
        /// renderRects[startIndex] through renderRects[startIndex + length - 1], reading the source
        /// surface and writing the destination.
        /// </summary>
        protected override void OnRender(Rectangle[] renderRects, int startIndex, int length)
        {
            op.Apply(this.DstArgs.Surface, this.SrcArgs.Surface, renderRects, startIndex, length);
        }
    }
}
