/*
 * Builds VisualStyleRenderer objects for arbitrary part and state numbers by writing the
 * renderer's private part and state fields through reflection, looked up once in the static
 * constructor. GetRenderer starts from the text-box normal element, and ChangeState alters the
 * given renderer in place and returns the same instance.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace LanviVio.UI.VisualStyles
{
    internal static class TextBoxRenderer
    {
        private static FieldInfo partField;
        private static FieldInfo stateField;

        static TextBoxRenderer()
        {
            Type type = typeof(VisualStyleRenderer);

            partField = type.GetField("part", BindingFlags.NonPublic | BindingFlags.Instance);
            stateField = type.GetField("state", BindingFlags.NonPublic | BindingFlags.Instance);
        }

        public static VisualStyleRenderer GetRenderer(Int32 part, Int32 state)
        {
            VisualStyleRenderer vsr = new VisualStyleRenderer(VisualStyleElement.TextBox.TextEdit.Normal);

            partField.SetValue(vsr, part);
            stateField.SetValue(vsr, state);

            return vsr;
        }

        public static VisualStyleRenderer ChangeState(VisualStyleRenderer renderer, Int32 state)
        {
            stateField.SetValue(renderer, state);

            return renderer;
        }
    }
}
