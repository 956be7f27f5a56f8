using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace LanviVio.Norvitra.UI
{
    /// <summary>
    /// Shows enum members in a property grid by their DescriptionAttribute text and converts that
    /// text back. It falls back to member names when a member has no description.
    /// </summary>
    internal class EnumDescriptionConverter : EnumConverter
    {
        private Type enumType;

        // This static method is used to fetch the user friendly enum names for the  
        // radio button names in the property grid.
        // It gets a type member's description.  If not decription found (or based on the 
        // DescriptionAttribute) it takes the enum name member as the description.        
        public static string GetEnumDescription(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }

        /// <summary>
        /// This overload takes a member name rather than a value, for when the grid passes a
        /// string.
        /// </summary>
        public static string GetEnumDescription(Type enumType, string name)
        {
            FieldInfo fi = enumType.GetField(name);
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes.Length > 0)
                return attributes[0].Description;
            else
                return name;
        }

        /// <summary>
        /// For each field, a description match is tried before a name match. If nothing matches,
        /// the input string itself is returned rather than an enum value.
        /// </summary>
        public static object GetEnumValue(Type enumType, string description)
        {
            FieldInfo[] fields = enumType.GetFields();

            foreach (FieldInfo fi in fields)
            {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

                if ((attributes.Length > 0) && (attributes[0].Description == description))
                    return fi.GetValue(fi.Name);
                else if (fi.Name == description)
                    return fi.GetValue(fi.Name);
            }

            return description;
        }

        public EnumDescriptionConverter(Type type) : base(type)
        {
            enumType = type;
        }

        // This method is called by the property grid to display a string for an enum item.
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // A string is treated as a member name and shown as that member's description.
                if (value is Enum)
                    return GetEnumDescription((Enum)value);
                else if (value is string)
                    return GetEnumDescription(enumType, (string)value);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        // Conversely, the property grid calls this method to convert from the value string back to the enum value. 
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
                return GetEnumValue(enumType, (string)value);
            else if (value is Enum)
                return GetEnumDescription((Enum)value);
            else
                return base.ConvertFrom(context, culture, value);
        }
    }
}
