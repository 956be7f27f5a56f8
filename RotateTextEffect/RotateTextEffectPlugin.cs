/*
 * Draws up to four lines of text in the primary color, rotated about a point placed inside the
 * selection, as a Paint.NET effect. OnCreatePropertyCollection declares each setting with its
 * range, OnCreateConfigUI labels the settings and puts the source image under the centre picker,
 * and OnSetRenderInfo copies the chosen values into fields. OnRender hands each rectangle to
 * Render, which copies the source pixels and then draws the text clipped to that rectangle, so the
 * tiles together form one picture. The font family field is shared by Render calls and is checked
 * under fontLock.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;

namespace RotateTextEffect
{
    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "RotateText")]
    public class RotateTextEffectPlugin : PropertyBasedEffect
    {
        public static string StaticName
        {
            get
            {
                return "RotateText v1.0";
            }
        }

        public static Image StaticIcon
        {
            get
            {   //メニューに表示されるアイコン
                // Loads the menu icon from a resource embedded beside this type; each read of the
                // property builds a new Bitmap.
                return new Bitmap(typeof(RotateTextEffectPlugin), "Rotate Text.png");
            }
        }

        /// <summary>
        /// Amount1, Amount3, Amount5 and Amount7 hold the four text lines, each followed by that
        /// line's horizontal offset; Amount9 to Amount15 hold font family, size, extra line
        /// spacing, bold, italic, centre point and angle.
        /// </summary>
        public enum PropertyNames  //＊＊＊加工項目＊＊＊
        {
            Amount1,    //数値、文字、真偽値
            Amount2,    //数値、文字、真偽値
            Amount3,    //数値、文字、真偽値
            Amount4,    //数値、文字、真偽値
            Amount5,    //数値、文字、真偽値
            Amount6,    //数値、文字、真偽値
            Amount7,    //数値、文字、真偽値
            Amount8,    //数値、文字、真偽値
            Amount9,    //数値、文字、真偽値
            Amount10,   //数値、文字、真偽値
            Amount11,   //数値、文字、真偽値
            Amount12,   //数値、文字、真偽値
            Amount13,   //数値、文字、真偽値
            Amount14,   //数値、文字、真偽値
            Amount15,   //数値、文字、真偽値

        }
        /// <summary>
        /// These fields are overwritten from the token in OnSetRenderInfo and then read by Render;
        /// the initializers matter only before the first token arrives.
        /// </summary>
        private string Amount1 = "";  //デフォルト
        private int Amount2 = 0;      //値は、configUI デフォ指定。範囲は、createProperties などあり。
        private string Amount3 = "";
        private int Amount4 = 0;
        private string Amount5 = "";
        private int Amount6 = 0;
        private string Amount7 = "";
        private int Amount8 = 0;      //デフォルトと、移動量
        private FontFamily Amount9 = new FontFamily("Arial");   //フォント
        private int Amount10 = 20;    //字の大きさ
        private int Amount11 = 0;
        private bool Amount12 = false;
        private bool Amount13 = false;
        /// <summary>
        /// Each coordinate lies in -1 to 1; Render maps -1 to the selection's left or top edge and
        /// 1 to its right or bottom edge.
        /// </summary>
        private Pair<double, double> Amount14 = Pair.Create(0.0, 0.0); //font位置
        private double Amount15 = 45.0;
        /// <summary>
        /// Serialises the check and possible replacement of Amount9 between Render calls on
        /// different threads.
        /// </summary>
        private object fontLock = new object();

        /// <summary>
        /// Registers the menu name, icon and the "Text Formations" submenu; Configurable makes
        /// Paint.NET show the settings dialog.
        /// </summary>
        public RotateTextEffectPlugin()
            : base(StaticName, StaticIcon, "Text Formations", EffectFlags.Configurable)
        {
            //コンストラクタ
        }

        protected override PropertyCollection OnCreatePropertyCollection()
        {//初期化　＊＊＊メイン＊＊＊

            List<Property> props = new List<Property>();

            // Text lines take up to 255 characters, and each offset is a pixel distance from -500
            // to 500 along the rotated x axis.
            props.Add(new StringProperty(PropertyNames.Amount1, "", 255));
            props.Add(new Int32Property(PropertyNames.Amount2, 0, -500, 500));
            props.Add(new StringProperty(PropertyNames.Amount3, "", 255));
            props.Add(new Int32Property(PropertyNames.Amount4, 0, -500, 500));
            props.Add(new StringProperty(PropertyNames.Amount5, "", 255));
            props.Add(new Int32Property(PropertyNames.Amount6, 0, -500, 500));
            props.Add(new StringProperty(PropertyNames.Amount7, "", 255));
            props.Add(new Int32Property(PropertyNames.Amount8, 0, -500, 500));
            // Index 0 of the installed families is the default choice, so the starting font is
            // whichever family the system lists first, not the Arial of the field initializer.
            InstalledFontCollection installedFonts = new System.Drawing.Text.InstalledFontCollection();
            FontFamily[] fontFamilies = installedFonts.Families;
            installedFonts.Dispose();
            props.Add(new StaticListChoiceProperty(PropertyNames.Amount9, fontFamilies , 0, false));
            // Size 8 to 288 becomes the Font em size in points, and Amount11 adds 0 to 288 to it
            // to space the lines apart.
            props.Add(new Int32Property(PropertyNames.Amount10, 20, 8, 288));
            props.Add(new Int32Property(PropertyNames.Amount11, 0, 0, 288));
            props.Add(new BooleanProperty(PropertyNames.Amount12, false));
            props.Add(new BooleanProperty(PropertyNames.Amount13, false));
            props.Add(new DoubleVectorProperty(PropertyNames.Amount14, Pair.Create(0.0, 0.0), Pair.Create(-1.0, -1.0), Pair.Create(1.0, 1.0)));
            props.Add(new DoubleProperty(PropertyNames.Amount15, 45.0, -180.0, 180.0));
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
            configUI.SetPropertyControlValue(PropertyNames.Amount7, ControlInfoPropertyNames.DisplayName, "4th");
            configUI.SetPropertyControlValue(PropertyNames.Amount8, ControlInfoPropertyNames.DisplayName, "move");
            configUI.SetPropertyControlValue(PropertyNames.Amount9, ControlInfoPropertyNames.DisplayName, "Font");
            // Each family in the drop-down is labelled with its plain Name instead of the object's
            // default text.
            PropertyControlInfo fontControl = configUI.FindControlForPropertyName(PropertyNames.Amount9);
            InstalledFontCollection installedFonts = new System.Drawing.Text.InstalledFontCollection();
            FontFamily[] fontFamilies = installedFonts.Families;
            installedFonts.Dispose();

            foreach (FontFamily fontFamily in fontFamilies)
            {
                fontControl.SetValueDisplayName(fontFamily, fontFamily.Name);
            }

            configUI.SetPropertyControlValue(PropertyNames.Amount10, ControlInfoPropertyNames.DisplayName, "Size");
            configUI.SetPropertyControlValue(PropertyNames.Amount11, ControlInfoPropertyNames.DisplayName, "Pitch");
            configUI.SetPropertyControlValue(PropertyNames.Amount12, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount12, ControlInfoPropertyNames.CheckBoxText, "Bold");
            configUI.SetPropertyControlValue(PropertyNames.Amount13, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount13, ControlInfoPropertyNames.CheckBoxText, "Italic");
            configUI.SetPropertyControlValue(PropertyNames.Amount14, ControlInfoPropertyNames.DisplayName, "center");
            // Steps are in the -1 to 1 centre units, so a small slider step of 0.05 moves the
            // point by 2.5% of the selection width or height and a large step of 0.25 by 12.5%.
            configUI.SetPropertyControlValue(PropertyNames.Amount14, ControlInfoPropertyNames.SliderSmallChangeX, .05);
            configUI.SetPropertyControlValue(PropertyNames.Amount14, ControlInfoPropertyNames.SliderLargeChangeX, .25);
            configUI.SetPropertyControlValue(PropertyNames.Amount14, ControlInfoPropertyNames.UpDownIncrementX, .01);
            configUI.SetPropertyControlValue(PropertyNames.Amount14, ControlInfoPropertyNames.SliderSmallChangeY, .05);
            configUI.SetPropertyControlValue(PropertyNames.Amount14, ControlInfoPropertyNames.SliderLargeChangeY, .25);
            configUI.SetPropertyControlValue(PropertyNames.Amount14, ControlInfoPropertyNames.UpDownIncrementY, .01);
            // The current source image is placed beneath the centre picker so the point can be set
            // against the picture.
            Surface previewSurface = this.EnvironmentParameters.SourceSurface;
            Bitmap previewImage = previewSurface.CreateAliasedBitmap();
            ImageResource staticImage = ImageResource.FromImage(previewImage);
            configUI.SetPropertyControlValue(PropertyNames.Amount14, ControlInfoPropertyNames.StaticImageUnderlay, staticImage);
            configUI.SetPropertyControlValue(PropertyNames.Amount15, ControlInfoPropertyNames.DisplayName, "Angle");
            configUI.SetPropertyControlType(PropertyNames.Amount15, PropertyControlType.AngleChooser);
            return configUI;
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            Amount1 = newToken.GetProperty<StringProperty>(PropertyNames.Amount1).Value;
            Amount2 = newToken.GetProperty<Int32Property>(PropertyNames.Amount2).Value;
            Amount3 = newToken.GetProperty<StringProperty>(PropertyNames.Amount3).Value;
            Amount4 = newToken.GetProperty<Int32Property>(PropertyNames.Amount4).Value;
            Amount5 = newToken.GetProperty<StringProperty>(PropertyNames.Amount5).Value;
            Amount6 = newToken.GetProperty<Int32Property>(PropertyNames.Amount6).Value;
            Amount7 = newToken.GetProperty<StringProperty>(PropertyNames.Amount7).Value;
            Amount8 = newToken.GetProperty<Int32Property>(PropertyNames.Amount8).Value;
            // The chosen family is re-created by name into a new FontFamily object, which Render
            // may swap for Arial.
            FontFamily propertyFontFamily = (FontFamily)newToken.GetProperty<StaticListChoiceProperty>(PropertyNames.Amount9).Value;
            Amount9 = new FontFamily(propertyFontFamily.Name);
            Amount10 = newToken.GetProperty<Int32Property>(PropertyNames.Amount10).Value;
            Amount11 = newToken.GetProperty<Int32Property>(PropertyNames.Amount11).Value;
            Amount12 = newToken.GetProperty<BooleanProperty>(PropertyNames.Amount12).Value;
            Amount13 = newToken.GetProperty<BooleanProperty>(PropertyNames.Amount13).Value;
            Amount14 = newToken.GetProperty<DoubleVectorProperty>(PropertyNames.Amount14).Value;
            Amount15 = newToken.GetProperty<DoubleProperty>(PropertyNames.Amount15).Value;
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        protected override void OnRender(Rectangle[] rois, int startIndex, int length)
        {//エフェクトのコアルーチン（＊＊＊レンダリング＊＊＊）＜取扱単位rois、startIndex_開始位置値、length_処理数＞
            // Renders rois[startIndex] through rois[startIndex + length - 1], one rectangle at a
            // time; with length 0 nothing is touched.
            if (length == 0) return;

            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Render(DstArgs.Surface, SrcArgs.Surface, rois[i]);
            }
        }

        //サーフェスをDst処理しレイヤを更新、Gr描画しレイヤに記載
        private void Render(Surface dst, Surface src, Rectangle rect)
        {
            // The centre comes from the selection bounds rather than from rect, so every tile
            // computes the same x0 and y0 and the text lines up across tile edges.
            Rectangle selection = this.EnvironmentParameters.GetSelection(src.Bounds).GetBoundsInt();

            ColorBgra col = this.EnvironmentParameters.PrimaryColor;
            // The brush keeps the primary color's alpha, so a translucent primary color draws
            // translucent text.
            SolidBrush brush = new SolidBrush(Color.FromArgb(col.A, col.R, col.G, col.B));

            int width = selection.Right - selection.Left;
            int height = selection.Bottom - selection.Top;
            // The -1 to 1 centre becomes a 0 to 1 fraction: with selection Left 100, width 400 and
            // First 0.5, percent1_X is 0.75 and x0 is 100 + 300 = 400.
            double percent1_X = (Amount14.First + 1.0) / 2.0;
            double percent1_Y = (Amount14.Second + 1.0) / 2.0;
            int x0 = selection.Left + (int)Math.Round(percent1_X * width);
            int y0 = selection.Top + (int)Math.Round(percent1_Y * height);

            RenderArgs args = new RenderArgs(dst);
            Graphics g = args.Graphics;//（描画用にinfomationを定義）
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // Clipping to rect keeps this call from drawing outside its own tile; the whole text
            // is drawn each time and only the part inside the tile is kept.
            Region clip = new Region(rect);
            g.Clip = clip;
            // The origin moves to the centre point before rotating, so text coordinates are
            // rotated about that point.
            g.TranslateTransform(x0, y0);
            string fontCaptioinLead = " You can not use Font-";
            string fontCaptioinFail = " . \n It does not support FontStyle-Regular.\n Changes Font-Arial";
            // new Font(family, size) with no style asks for the Regular style, and GDI+ throws
            // when a family lacks it, so such a family is replaced by Arial first. Tiles check it
            // one at a time, so only the first tile of a render shows the message and replaces it.
            lock (fontLock)
            {
                if (Amount9.IsStyleAvailable(FontStyle.Regular) == false)
                {
                    MessageBox.Show(fontCaptioinLead + Amount9.Name + fontCaptioinFail , "Font Error");
                    Amount9 = new FontFamily("Arial");
                }
            }

            // Source pixels are copied into the tile before any text is drawn, so pixels the text
            // does not cover keep the original image and the copy cannot overwrite the text.
            for (int y = rect.Top ; y < rect.Bottom ; ++y)
            {
                for (int x = rect.Left ; x < rect.Right ; ++x)
                {
                    dst[x,y] = src[x,y];
                }
            }
            float angle = 360;
            // The angle is negated because GDI+ turns positive angles clockwise on a y-down
            // surface; an Angle of 45 becomes -45 and tilts the text counter-clockwise.
            angle = (float)-Amount15;
            g.RotateTransform(angle);

            //描画命令
            Font font = new Font(Amount9, Amount10);
            // Text starts in the family's Regular style at Amount10 points; the three checks below
            // are mutually exclusive, so when bold or italic is set exactly one replaces the font
            // after disposing the previous one.
            if (!(Amount12) && Amount13)
            {
                font.Dispose();
                font = new Font(Amount9, Amount10, FontStyle.Italic);
            }
            if (Amount12 && !(Amount13))
            {
                font.Dispose();
                font = new Font(Amount9, Amount10, FontStyle.Bold);
            }
            if (Amount12 && Amount13)
            {
                font.Dispose();
                font = new Font(Amount9, Amount10, FontStyle.Bold | FontStyle.Italic);
            }
            // Line pitch is size plus extra spacing: with size 20 and Pitch 10 the four lines
            // start at y 0, 30, 60 and 90 from the centre, in the rotated frame.
            int line_h = Amount10 + Amount11;

            // These coordinates are in the translated and rotated frame, measured from the centre
            // point. An empty string draws nothing, but its line still keeps its slot.
            g.DrawString(Amount1, font, brush, Amount2, 0);
            // Each line uses its own offset as x, so lines can slide along the rotated baseline
            // independently.
            g.DrawString(Amount3, font, brush, Amount4, line_h);
            g.DrawString(Amount5, font, brush, Amount6, 2 * line_h);
            g.DrawString(Amount7, font, brush, Amount8, 3 * line_h);
            // Font, brush, clip region and RenderArgs are created for each tile, so each call
            // releases them before returning.
            font.Dispose();
            brush.Dispose();
            clip.Dispose();
            args.Dispose();
        }
    }
}
