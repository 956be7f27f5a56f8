/*
 * A user control that shows one radio button per constant of an enum type and keeps an integer
 * Value in step with the checked button. Assigning ListEnumeration rebuilds the buttons from the
 * enum's fields by reflection, and UpdateChecks then checks the button whose tag equals Value.
 * Checking a button passes its tag to the Value setter, which raises ValueChanged only when the
 * number differs. A private placeholder enum with four sample items supplies the list until
 * another type is assigned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LanviVio.UI
{
    internal class RadioButtonList : UserControl
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Name = "RadioButtonList";
            this.ResumeLayout(false);
        }

        private enum DummyDesignerEnum
        {
            [Description("First Item")]
            Primary = 0,
            [Description("Second Item")]
            Secondary = 1,
            [Description("Third Item")]
            Trinary = 2,
            [Description("Last Item")]
            Last = 3
        }

        private Type listEnumeration = typeof(DummyDesignerEnum);

        public RadioButtonList() : base()
        {
            InitializeComponent();

            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint, true);
            this.DoubleBuffered = true;

            InitRadioButtons();
            UpdateChecks();
        }

        public Type ListEnumeration
        {
            get
            {
                return this.listEnumeration;
            }
            set
            {
                this.listEnumeration = value;
                InitRadioButtons();
                UpdateChecks();
            }
        }

        /// <summary>
        /// The designer finds this method by its name; returning false for the placeholder type
        /// keeps it out of generated code.
        /// </summary>
        private bool ShouldSerializeListEnumeration()
        {
            return this.listEnumeration != typeof(DummyDesignerEnum);
        }

        private int value = 0;

        public int Value
        {
            get
            {
                return this.value;
            }
            set
            {
                // When UpdateChecks checks a different button, that button's handler sets Value to
                // the number it already holds, so this test stops a second ValueChanged.
                if (!this.value.Equals(value))
                {
                    this.value = value;
                    UpdateChecks();
                    OnValueChanged(EventArgs.Empty);
                }
            }
        }

        private void UpdateChecks()
        {
            foreach (RadioButton button in Controls)
            {
                // A Value that matches no tag leaves every button unchecked, for example 7 against
                // the placeholder's 0 to 3.
                button.Checked = value.Equals((int)button.Tag);
            }
            Refresh();
        }

        public event EventHandler ValueChanged;

        public virtual void OnValueChanged(EventArgs args)
        {
            if (ValueChanged != null)
                ValueChanged(this, args);
        }

        private void InitRadioButtons()
        {
            // Clear only removes the old buttons; they are disposed here so their handles go too.
            Control[] oldButtons = new Control[Controls.Count];
            Controls.CopyTo(oldButtons, 0);
            Controls.Clear();
            foreach (Control oldButton in oldButtons)
            {
                oldButton.Dispose();
            }
            FieldInfo[] fieldList = this.listEnumeration.GetFields();
            int y = 0;
            foreach (FieldInfo field in fieldList)
            {
                // An enum's special-name field is its backing value field, not a constant, so it
                // gets no button.
                if (!field.IsSpecialName)
                {
                    RadioButton button = new RadioButton();
                    button.Width = ClientRectangle.Width;
                    button.Location = new Point(0, y);
                    // The unboxing cast needs the enum's underlying type to be int.
                    button.Tag = (int)field.GetRawConstantValue();
                    object[] descriptionList = field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                    if (descriptionList != null && descriptionList.Length > 0)
                    {
                        button.Text = ((DescriptionAttribute)descriptionList[0]).Description;
                    }
                    else
                    {
                        button.Text = field.Name;
                    }
                    // Buttons stack top to bottom, each one starting where the previous one's
                    // height ends.
                    y += button.Height;
                    Controls.Add(button);
                    button.CheckedChanged += new EventHandler(button_CheckedChanged);
                }
            }
        }

        void button_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = sender as RadioButton;
            // The button being unchecked also raises this event and is ignored here.
            if (button.Checked)
            {
                int value = (int)button.Tag;
                this.Value = value;
            }
        }
    }
}
