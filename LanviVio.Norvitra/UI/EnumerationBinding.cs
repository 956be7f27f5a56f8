using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LanviVio.Norvitra.UI
{
    internal static class EnumerationBinding
    {
        /// <summary>
        /// Fills the combo box with the members of T: each shows its description
        /// (EnumDescriptionConverter) and SelectedValue is the member itself.
        /// </summary>
        public static void BindComboBox<T>(ComboBox comboBox) where T : struct
        {
            var items = new List<KeyValuePair<T, string>>();
            foreach (T value in Enum.GetValues(typeof(T)))
            {
                items.Add(new KeyValuePair<T, string>(value, EnumDescriptionConverter.GetEnumDescription((Enum)(object)value)));
            }
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.DisplayMember = "Value";
            comboBox.ValueMember = "Key";
            comboBox.DataSource = items;
        }
    }
}
