// Stand-in for the host's plug-in API: the description of a host-built settings dialog. It only
// records what an effect tells it; the stand-in host builds no dialog from it.
using System;
using System.Collections.Generic;
using System.Linq;
using PaintDotNet.PropertySystem;

namespace PaintDotNet.IndirectUI
{
    public enum ControlInfoPropertyNames
    {
        DisplayName,
        Description,
        WindowTitle,
        CheckBoxText,
        ButtonText,
        Multiline,
        SliderSmallChange,
        SliderSmallChangeX,
        SliderSmallChangeY,
        SliderLargeChange,
        SliderLargeChangeX,
        SliderLargeChangeY,
        UpDownIncrement,
        UpDownIncrementX,
        UpDownIncrementY,
        DecimalPlaces,
        StaticImageUnderlay,
        UpperLabel,
        MiddleLabel,
        LowerLabel,
        Increment,
    }

    public enum PropertyControlType
    {
        Default,
        TextBox,
        ColorWheel,
        AngleChooser,
        IncrementButton,
        RadioButton,
        Slider,
        CheckBox,
        DropDown,
        PanAndSlider,
    }

    /// <summary>A value that can be read and set, as the host's control settings are.</summary>
    public sealed class ControlInfoValue<T>
    {
        public T Value { get; set; }
    }

    public class ControlInfo
    {
        private readonly List<PropertyControlInfo> controls = new List<PropertyControlInfo>();

        public ControlInfo(IEnumerable<Property> properties)
        {
            foreach (Property p in properties) controls.Add(new PropertyControlInfo(p));
        }

        public PropertyControlInfo FindControlForPropertyName(object propertyName) =>
            controls.FirstOrDefault(c => c.Property.Name == propertyName.ToString());

        public void SetPropertyControlValue(object propertyName, object controlPropertyName, object value) =>
            FindControlForPropertyName(propertyName).ControlProperties[controlPropertyName.ToString()] = value;

        public void SetPropertyControlType(object propertyName, PropertyControlType type) =>
            FindControlForPropertyName(propertyName).ControlType.Value = type;
    }

    public sealed class PropertyControlInfo
    {
        private readonly Dictionary<object, string> valueDisplayNames = new Dictionary<object, string>();

        public PropertyControlInfo(Property property)
        {
            Property = property;
        }

        public Property Property { get; }
        public ControlInfoValue<PropertyControlType> ControlType { get; } = new ControlInfoValue<PropertyControlType>();
        public Dictionary<string, object> ControlProperties { get; } = new Dictionary<string, object>();

        /// <summary>The label the settings dialog gives the property, or its name when none is set.</summary>
        public string DisplayName =>
            ControlProperties.TryGetValue(nameof(ControlInfoPropertyNames.DisplayName), out object v) && v != null ? v.ToString() : Property.Name;

        public void SetValueDisplayName(object value, string displayName) => valueDisplayNames[value] = displayName;

        public string GetValueDisplayName(object value) =>
            valueDisplayNames.TryGetValue(value, out string s) ? s : value.ToString();
    }
}
