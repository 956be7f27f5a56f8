/*
 * Draws up to three lines of text in the primary color onto a copy of the source image, rotated
 * about a pivot point that the user places within the selection. OnCreatePropertyCollection
 * defines the settings, and OnCreateConfigUI labels them and shows the image behind the pivot
 * control. OnSetRenderInfo copies the token's values into the Amount fields. OnRender then passes
 * each region of interest to Render, which reads only those fields. Render copies source pixels
 * into the region and draws the text clipped to it. fontLock guards the one place where Render
 * writes a field.
 */
using System;
using System.Collections.Generic;
using PaintDotNet;
using PaintDotNet.Effects;
using System.Drawing;
using System.Reflection;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;
using System.Drawing.Text;

namespace RotateTextSUIEffect
{
    public class PluginSupportInfo : IPluginSupportInfo
    {
        public string Author
        {
            get
            {
                return "ExampleAuthor";
            }
        }

        public string Copyright
        {
            get
            {
                return ((AssemblyCopyrightAttribute)this.GetType().Assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0]).Copyright;
            }
        }

        public string DisplayName
        {
            get
            {
                return ((AssemblyProductAttribute)this.GetType().Assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product;
            }
        }

        public Version Version
        {
            get
            {
                // The version shown is the assembly's own version.
                return this.GetType().Assembly.GetName().Version;
            }
        }

        public Uri WebsiteUri
        {
            get
            {
                return new Uri("http://plugins.example/");
            }
        }

    }

    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "RotateTextSUI")]
    public class RotateTextSUIEffectPlugin : PropertyBasedEffect
    {
        public static string StaticName
        {
            get
            {
                return "RotateTextSUI";
            }
        }

        public static Image StaticIcon
        {
            get
            {
                // Loads a manifest resource scoped to this type's namespace and builds a new
                // Bitmap on each access.
                return new Bitmap(typeof(RotateTextSUIEffectPlugin), "Rotate Text.png");
            }
        }

        /// <summary>
        /// Default values match the property defaults; OnSetRenderInfo overwrites all of them
        /// before rendering. Render draws Amount1, Amount3 and Amount5 as the three lines and uses
        /// Amount2, Amount4 and Amount6 as their horizontal offsets.
        /// </summary>
        private string Amount1 = "";
        private int Amount2 = 0;
        private string Amount3 = "";
        private int Amount4 = 0;
        private string Amount5 = "";
        private int Amount6 = 0;
        private FontFamily Amount7 = new FontFamily("Arial");
        private int Amount8 = 20;
        private int Amount9 = 0;
        private bool Amount10 = false;
        private bool Amount11 = false;
        private Pair<double, double> Amount12 = Pair.Create(0.0, 0.0);
        private double Amount13 = 30.0;
        /// <summary>
        /// Lets only one Render call at a time check Amount7 and replace it.
        /// </summary>
        private object fontLock = new object();

        /// <summary>
        /// Registers the effect under the "Text Formations" submenu; Configurable makes the host
        /// open the dialog built below.
        /// </summary>
        public RotateTextSUIEffectPlugin()
            : base(StaticName, StaticIcon, "Text Formations", EffectFlags.Configurable)
        {
        }

        /// <summary>
        /// The same keys define the properties, label their controls and read them back from the
        /// token, so each entry must stay in step across those three methods.
        /// </summary>
        public enum PropertyNames
        {
            Amount1,
            Amount2,
            Amount3,
            Amount4,
            Amount5,
            Amount6,
            Amount7,
            Amount8,
            Amount9,
            Amount10,
            Amount11,
            Amount12,
            Amount13
        }

        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();

            // Each text line is limited to 255 characters, and each move is an integer from -500
            // to 500.
            props.Add(new StringProperty(PropertyNames.Amount1, "", 255));
            props.Add(new Int32Property(PropertyNames.Amount2, 0, -500, 500));
            props.Add(new StringProperty(PropertyNames.Amount3, "", 255));
            props.Add(new Int32Property(PropertyNames.Amount4, 0, -500, 500));
            props.Add(new StringProperty(PropertyNames.Amount5, "", 255));
            props.Add(new Int32Property(PropertyNames.Amount6, 0, -500, 500));
            // The font choices are the installed families in the order the collection returns
            // them, and index 0, the first of these, is the default.
            InstalledFontCollection installedFont = new InstalledFontCollection();
            FontFamily[] families = installedFont.Families;
            installedFont.Dispose();
            props.Add(new StaticListChoiceProperty(PropertyNames.Amount7, families, 0, false));
            // Size runs from 8 to 288 with a default of 20, and Amount9 runs from 0 to 288. Render
            // adds the two together to get the line spacing.
            props.Add(new Int32Property(PropertyNames.Amount8, 20, 8, 288));
            props.Add(new Int32Property(PropertyNames.Amount9, 0, 0, 288));
            props.Add(new BooleanProperty(PropertyNames.Amount10, false));
            props.Add(new BooleanProperty(PropertyNames.Amount11, false));
            // Each axis of the pivot runs from -1 to 1, with the default at the selection's
            // centre.
            props.Add(new DoubleVectorProperty(PropertyNames.Amount12, Pair.Create(0.0, 0.0), Pair.Create(-1.0, -1.0), Pair.Create(1.0, 1.0)));
            // The angle is in degrees, from -180 to 180.
            props.Add(new DoubleProperty(PropertyNames.Amount13, 30.0, -180.0, 180.0));

            return new PropertyCollection(props);
        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo configUI = CreateDefaultConfigUI(props);

            configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.DisplayName, "1st");
            configUI.SetPropertyControlValue(PropertyNames.Amount2, ControlInfoPropertyNames.DisplayName, "move");
            configUI.SetPropertyControlValue(PropertyNames.Amount3, ControlInfoPropertyNames.DisplayName, "2nd");
            configUI.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.DisplayName, "move");
            configUI.SetPropertyControlValue(PropertyNames.Amount5, ControlInfoPropertyNames.DisplayName, "3rd");
            configUI.SetPropertyControlValue(PropertyNames.Amount6, ControlInfoPropertyNames.DisplayName, "move");
            configUI.SetPropertyControlValue(PropertyNames.Amount7, ControlInfoPropertyNames.DisplayName, "Font");
            // Gives each font choice its family name as the text shown in the list.
            PropertyControlInfo fontControl = configUI.FindControlForPropertyName(PropertyNames.Amount7);
            InstalledFontCollection installedFonts = new InstalledFontCollection();
            FontFamily[] families = installedFonts.Families;
            installedFonts.Dispose();
            foreach(FontFamily family in families)
            {
                fontControl.SetValueDisplayName(family, family.Name);
            }
            configUI.SetPropertyControlValue(PropertyNames.Amount8, ControlInfoPropertyNames.DisplayName, "Size");
            configUI.SetPropertyControlValue(PropertyNames.Amount9, ControlInfoPropertyNames.DisplayName, "Pitch");
            // With an empty display name, the checkbox takes its label from the Description value.
            configUI.SetPropertyControlValue(PropertyNames.Amount10, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount10, ControlInfoPropertyNames.Description, "Bold");
            configUI.SetPropertyControlValue(PropertyNames.Amount11, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount11, ControlInfoPropertyNames.Description, "Italic");
            configUI.SetPropertyControlValue(PropertyNames.Amount12, ControlInfoPropertyNames.DisplayName, "center");
            configUI.SetPropertyControlValue(PropertyNames.Amount12, ControlInfoPropertyNames.SliderSmallChangeX, 0.05);
            configUI.SetPropertyControlValue(PropertyNames.Amount12, ControlInfoPropertyNames.SliderLargeChangeX, 0.25);
            configUI.SetPropertyControlValue(PropertyNames.Amount12, ControlInfoPropertyNames.UpDownIncrementX, 0.01);
            configUI.SetPropertyControlValue(PropertyNames.Amount12, ControlInfoPropertyNames.SliderSmallChangeY, 0.05);
            configUI.SetPropertyControlValue(PropertyNames.Amount12, ControlInfoPropertyNames.SliderLargeChangeY, 0.25);
            configUI.SetPropertyControlValue(PropertyNames.Amount12, ControlInfoPropertyNames.UpDownIncrementY, 0.01);
            // Shows the source image behind the pivot control, so the pivot can be placed by eye
            // over the picture.
            Surface surface = this.EnvironmentParameters.SourceSurface;
            Bitmap bitmap = surface.CreateAliasedBitmap();
            ImageResource imageResource = ImageResource.FromImage(bitmap);
            configUI.SetPropertyControlValue(PropertyNames.Amount12, ControlInfoPropertyNames.StaticImageUnderlay, imageResource);

            configUI.SetPropertyControlValue(PropertyNames.Amount13, ControlInfoPropertyNames.DisplayName, "Angle");
            configUI.SetPropertyControlValue(PropertyNames.Amount13, ControlInfoPropertyNames.SliderLargeChange, 0.25);
            configUI.SetPropertyControlValue(PropertyNames.Amount13, ControlInfoPropertyNames.SliderSmallChange, 0.05);
            configUI.SetPropertyControlValue(PropertyNames.Amount13, ControlInfoPropertyNames.UpDownIncrement, 0.01);


            return configUI;
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            // Render reads only these fields, so every setting must be copied here before OnRender
            // runs.
            Amount1 = newToken.GetProperty<StringProperty>(PropertyNames.Amount1).Value;
            Amount2 = newToken.GetProperty<Int32Property>(PropertyNames.Amount2).Value;
            Amount3 = newToken.GetProperty<StringProperty>(PropertyNames.Amount3).Value;
            Amount4 = newToken.GetProperty<Int32Property>(PropertyNames.Amount4).Value;
            Amount5 = newToken.GetProperty<StringProperty>(PropertyNames.Amount5).Value;
            Amount6 = newToken.GetProperty<Int32Property>(PropertyNames.Amount6).Value;
            FontFamily font = (FontFamily)newToken.GetProperty<StaticListChoiceProperty>(PropertyNames.Amount7).Value;
            // Builds a new FontFamily from the chosen family's name, so the field holds its own
            // instance.
            Amount7 = new FontFamily(font.Name);
            Amount8 = newToken.GetProperty<Int32Property>(PropertyNames.Amount8).Value;
            Amount9 = newToken.GetProperty<Int32Property>(PropertyNames.Amount9).Value;
            Amount10 = newToken.GetProperty<BooleanProperty>(PropertyNames.Amount10).Value;
            Amount11 = newToken.GetProperty<BooleanProperty>(PropertyNames.Amount11).Value;
            Amount12 = newToken.GetProperty<DoubleVectorProperty>(PropertyNames.Amount12).Value;
            Amount13 = newToken.GetProperty<DoubleProperty>(PropertyNames.Amount13).Value;

            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        protected override void OnCustomizeConfigUIWindowProperties(PropertyCollection props)
        {
            // Change the effect's window title
            props[ControlInfoPropertyNames.WindowTitle].Value = StaticName;

            base.OnCustomizeConfigUIWindowProperties(props);
        }

        protected override void OnRender(Rectangle[] rois, int startIndex, int length)
        {
            // An empty batch draws nothing.
            if (length == 0) return;
            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Render(DstArgs.Surface, SrcArgs.Surface, rois[i]);
            }
        }

        void Render(Surface dst, Surface src, Rectangle rect)
        {
            // The pivot depends on the bounds of the whole selection, not on the current region,
            // so every region computes the same pivot.
            Rectangle selected = EnvironmentParameters.GetSelection(src.Bounds).GetBoundsInt();
            ColorBgra PrimaryColor = EnvironmentParameters.PrimaryColor;
            SolidBrush brush = new SolidBrush(Color.FromArgb(PrimaryColor.A, PrimaryColor.R, PrimaryColor.G, PrimaryColor.B));

            int width = selected.Right - selected.Left;
            int height = selected.Bottom - selected.Top;
            // Maps each pivot axis from -1..1 onto 0..1. For example, First = 0.5 gives 0.75, and
            // with a selection left edge of 10 and a width of 200 the pivot's x becomes 10 + 150 =
            // 160.
            double calcWidth = (Amount12.First + 1) / 2;
            double calcHeight = (Amount12.Second + 1) / 2;
            // The offset is relative to the selection's size and measured from its corner.
            int offsetFromLeft = selected.Left + (int)Math.Round(calcWidth * width);
            int offsetFromTop = selected.Top + (int)Math.Round(calcHeight * height);

            // Wraps the destination surface, so drawing through g writes straight into dst.
            RenderArgs args = new RenderArgs(dst);
            Graphics g = args.Graphics;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            // Limits drawing to this region. Text that crosses several regions is drawn in pieces,
            // one piece for each call.
            Region clip = new Region(rect);
            g.Clip = clip;
            // The translation is applied before the rotation added below, so the rotation happens
            // about the pivot, not the canvas origin.
            g.TranslateTransform(offsetFromLeft, offsetFromTop);

            string Message = " You can not use Font-";
            string Message2 = " . \n It does not support FontStyle-Regular.\n Changes Font-Arial";
            
            // The check runs on every Render call, one call at a time: the first call of a render
            // that finds no regular style shows the message and replaces Amount7, so later calls
            // pass.
            lock (fontLock)
            {
                if(!(Amount7.IsStyleAvailable(FontStyle.Regular)))
                {
                  System.Windows.Forms.MessageBox.Show(Message + Amount7.Name + Message2, "Font Error");
                  Amount7 = new FontFamily("Arial");
                }
            }

            // Restores the source pixels in this region before the text is drawn, so the text
            // lands on the original image and not on earlier output.
            for (int y = rect.Top; y < rect.Bottom; ++y)
            {
                for (int x = rect.Left; x < rect.Right; x++)
                {
                    dst[x, y] = src[x, y];
                }
            }

            float angle = 360;
            // GDI+ treats positive angles as clockwise because y points down. Negating the value
            // makes Amount13 = 30 turn the text 30 degrees counter-clockwise on screen.
            angle = (float)-Amount13;
            g.RotateTransform(angle); 

            // The style starts as the regular face; each of the three checks below replaces the
            // font only when Amount10 or Amount11 is set.
            Font font = new Font(Amount7, Amount8);
            if (Amount10 == false && Amount11 == true)
            {
                font.Dispose();
                font = new Font(Amount7, Amount8, FontStyle.Italic);
            }
            if (Amount10 == true && Amount11 == false)
            {
                font.Dispose();
                font = new Font(Amount7, Amount8, FontStyle.Bold);
            }
            if (Amount10 == true && Amount11 == true)
            {
                font.Dispose();
                font = new Font(Amount7, Amount8, FontStyle.Bold | FontStyle.Italic);                
            }
            
            int interval;
            // Successive lines start this far apart along the rotated y axis. For example, size 20
            // with Amount9 = 10 puts the lines at y = 0, 30 and 60.
            interval = Amount8 + Amount9;

            // Text positions are in the rotated and translated space, so each line's move is
            // measured from the pivot, not from the canvas.
            g.DrawString(Amount1, font, brush, Amount2, 0);
            g.DrawString(Amount3, font, brush, Amount4, interval);
            g.DrawString(Amount5, font, brush, Amount6, (2 * interval));
            // The font, brush, clip and render args are created again on every call, so each one
            // is disposed here before the call returns.
            font.Dispose();
            brush.Dispose();
            clip.Dispose();
            args.Dispose();

        }

    }

    }
