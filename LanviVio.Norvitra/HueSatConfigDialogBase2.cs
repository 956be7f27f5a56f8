/*
 * Provides a hue and saturation settings dialog for Paint.NET effects. BindControls ties the color
 * wheel, the track bars and the numeric spins to the token's Hue and Saturation properties, so
 * moving any one of them moves the others. Every token update rebuilds the saturation track bar
 * gradient for the current hue. Clicking a color swatch loads that color's hue and saturation into
 * the token, and each reset button resets the property named in its Tag. OnLayout shows or hides
 * the wheel and resizes the form to fit; that expanded state is kept through the abstract
 * PersistantExpanded and can be toggled with F4.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;
using PaintDotNet.SystemLayer;
using LanviVio.UI;
using CoreUI = PaintDotNet.SystemLayer.UI;

namespace LanviVio.Norvitra
{
    internal abstract class HueSatConfigDialogBase2
        : EdEffectConfigDialog3
    {
        private System.ComponentModel.IContainer components;
        protected LanviVio.UI.ColorWheel2 colorWheel1;
        private LanviVio.UI.NumericSpin hueNumericSpin;
        private LanviVio.UI.NumericSpin saturationNumericSpin;
        protected LanviVio.UI.HeaderLabel headerLabel1;
        protected LanviVio.UI.HeaderLabel headerLabel2;
        protected LanviVio.UI.ColorRectangleControl primaryColorRectangle;
        protected LanviVio.UI.ColorRectangleControl secondaryColorRectangle;
        private System.Windows.Forms.Button btnResetHue;
        private System.Windows.Forms.Button btnResetSaturation;
        protected System.Windows.Forms.ToolTip toolTip1;
        private LanviVio.UI.TrackBar hueTrackBar;
        private LanviVio.UI.TrackBar saturationTrackBar;
        protected LanviVio.Norvitra.UI2.ExpandoButton expandoButton;
        /// <summary>
        /// The base constructor reads this property. A derived override therefore sees its own
        /// field initializers but nothing assigned in the derived constructor body.
        /// </summary>
        protected abstract bool PersistantExpanded { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.colorWheel1 = new LanviVio.UI.ColorWheel2();
            this.headerLabel1 = new LanviVio.UI.HeaderLabel();
            this.hueNumericSpin = new LanviVio.UI.NumericSpin();
            this.headerLabel2 = new LanviVio.UI.HeaderLabel();
            this.saturationNumericSpin = new LanviVio.UI.NumericSpin();
            this.primaryColorRectangle = new LanviVio.UI.ColorRectangleControl();
            this.secondaryColorRectangle = new LanviVio.UI.ColorRectangleControl();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnResetHue = new System.Windows.Forms.Button();
            this.btnResetSaturation = new System.Windows.Forms.Button();
            this.hueTrackBar = new LanviVio.UI.TrackBar();
            this.saturationTrackBar = new LanviVio.UI.TrackBar();
            this.expandoButton = new LanviVio.Norvitra.UI2.ExpandoButton();
            this.SuspendLayout();
            // 
            // separatorLine
            // 
            this.separatorLine.Location = new System.Drawing.Point(8, 383);
            this.separatorLine.Size = new System.Drawing.Size(266, 2);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(106, 393);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(194, 393);
            // 
            // colorWheel1
            // 
            this.colorWheel1.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.colorWheel1.BackColor = System.Drawing.Color.Transparent;
            this.colorWheel1.CausesValidation = false;
            this.colorWheel1.Location = new System.Drawing.Point(4, 103);
            this.colorWheel1.Name = "colorWheel1";
            this.colorWheel1.Size = new System.Drawing.Size(268, 278);
            this.colorWheel1.TabIndex = 0;
            this.colorWheel1.TabStop = false;
            // 
            // headerLabel1
            // 
            this.headerLabel1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.headerLabel1.Location = new System.Drawing.Point(7, 6);
            this.headerLabel1.Name = "headerLabel1";
            this.headerLabel1.Size = new System.Drawing.Size(264, 16);
            this.headerLabel1.Text = "Hue";
            // 
            // hueNumericSpin
            // 
            this.hueNumericSpin.Location = new System.Drawing.Point(198, 24);
            this.hueNumericSpin.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.hueNumericSpin.Maximum = 359;
            this.hueNumericSpin.Name = "hueNumericSpin";
            this.hueNumericSpin.RangeWraps = true;
            this.hueNumericSpin.Size = new System.Drawing.Size(42, 23);
            this.hueNumericSpin.TabIndex = 1;
            this.hueNumericSpin.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // headerLabel2
            // 
            this.headerLabel2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.headerLabel2.Location = new System.Drawing.Point(7, 54);
            this.headerLabel2.Name = "headerLabel2";
            this.headerLabel2.Size = new System.Drawing.Size(264, 16);
            this.headerLabel2.Text = "Saturation";
            // 
            // saturationNumericSpin
            // 
            this.saturationNumericSpin.Location = new System.Drawing.Point(198, 72);
            this.saturationNumericSpin.Margin = new System.Windows.Forms.Padding(0);
            this.saturationNumericSpin.Maximum = 255;
            this.saturationNumericSpin.MinimumSize = new System.Drawing.Size(0, 25);
            this.saturationNumericSpin.Name = "saturationNumericSpin";
            this.saturationNumericSpin.Size = new System.Drawing.Size(42, 25);
            this.saturationNumericSpin.TabIndex = 3;
            this.saturationNumericSpin.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // primaryColorRectangle
            // 
            this.primaryColorRectangle.Location = new System.Drawing.Point(8, 338);
            this.primaryColorRectangle.Name = "primaryColorRectangle";
            this.primaryColorRectangle.Size = new System.Drawing.Size(28, 28);
            this.primaryColorRectangle.TabIndex = 9;
            this.primaryColorRectangle.TabStop = false;
            this.toolTip1.SetToolTip(this.primaryColorRectangle, "Primary Color");
            this.primaryColorRectangle.MouseClick += new System.Windows.Forms.MouseEventHandler(this.primaryColorRectangle_Click);
            // 
            // secondaryColorRectangle
            // 
            this.secondaryColorRectangle.Location = new System.Drawing.Point(241, 338);
            this.secondaryColorRectangle.Name = "secondaryColorRectangle";
            this.secondaryColorRectangle.Size = new System.Drawing.Size(28, 28);
            this.secondaryColorRectangle.TabIndex = 10;
            this.secondaryColorRectangle.TabStop = false;
            this.toolTip1.SetToolTip(this.secondaryColorRectangle, "Secondary Color");
            this.secondaryColorRectangle.MouseClick += new System.Windows.Forms.MouseEventHandler(this.secondaryColorRectangle_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 1000;
            this.toolTip1.ReshowDelay = 100;
            // 
            // btnResetHue
            // 
            this.btnResetHue.Image = global::LanviVio.Norvitra.Properties.Resources.Reset_Bitmap;
            this.btnResetHue.Location = new System.Drawing.Point(244, 24);
            this.btnResetHue.Margin = new System.Windows.Forms.Padding(0, -1, 0, 0);
            this.btnResetHue.Name = "btnResetHue";
            this.btnResetHue.Size = new System.Drawing.Size(23, 23);
            this.btnResetHue.TabIndex = 2;
            this.btnResetHue.Tag = "Hue";
            this.toolTip1.SetToolTip(this.btnResetHue, "Reset Hue");
            this.btnResetHue.UseVisualStyleBackColor = true;
            this.btnResetHue.Click += new EventHandler(btnResetProperty_Click);
            // 
            // btnResetSaturation
            // 
            this.btnResetSaturation.Image = global::LanviVio.Norvitra.Properties.Resources.Reset_Bitmap;
            this.btnResetSaturation.Location = new System.Drawing.Point(244, 72);
            this.btnResetSaturation.Margin = new System.Windows.Forms.Padding(0);
            this.btnResetSaturation.Name = "btnResetSaturation";
            this.btnResetSaturation.Size = new System.Drawing.Size(23, 23);
            this.btnResetSaturation.TabIndex = 4;
            this.btnResetSaturation.Tag = "Saturation";
            this.toolTip1.SetToolTip(this.btnResetSaturation, "Reset Saturation");
            this.btnResetSaturation.UseVisualStyleBackColor = true;
            this.btnResetSaturation.Click += new EventHandler(btnResetProperty_Click);
            // 
            // hueTrackBar
            // 
            this.hueTrackBar.BackColor = System.Drawing.Color.Transparent;
            this.hueTrackBar.Colors = null;
            this.hueTrackBar.Location = new System.Drawing.Point(3, 24);
            this.hueTrackBar.Maximum = 359;
            this.hueTrackBar.Name = "hueTrackBar";
            this.hueTrackBar.Size = new System.Drawing.Size(195, 25);
            this.hueTrackBar.TabIndex = 11;
            this.hueTrackBar.TickFrequency = 0;
            // 
            // saturationTrackBar
            // 
            this.saturationTrackBar.BackColor = System.Drawing.Color.Transparent;
            this.saturationTrackBar.Colors = null;
            this.saturationTrackBar.Location = new System.Drawing.Point(3, 72);
            this.saturationTrackBar.Maximum = 255;
            this.saturationTrackBar.Name = "saturationTrackBar";
            this.saturationTrackBar.Size = new System.Drawing.Size(195, 25);
            this.saturationTrackBar.TabIndex = 12;
            this.saturationTrackBar.TickFrequency = 0;
            // 
            // expandoButton
            // 
            this.expandoButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.expandoButton.BackColor = System.Drawing.Color.Transparent;
            this.expandoButton.Expanded = false;
            this.expandoButton.FlatAppearance.BorderSize = 0;
            this.expandoButton.Location = new System.Drawing.Point(3, 553);
            this.expandoButton.Name = "expandoButton";
            this.expandoButton.Size = new System.Drawing.Size(23, 23);
            this.expandoButton.TabIndex = 13;
            this.expandoButton.TabStop = false;
            this.expandoButton.UseVisualStyleBackColor = false;
            this.expandoButton.ExpandedChanged += new System.EventHandler(this.expandoButton_ExpandedChanged);
            // 
            // HueSatConfigDialogBase2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(282, 424);
            this.Controls.Add(this.expandoButton);
            this.Controls.Add(this.saturationTrackBar);
            this.Controls.Add(this.hueTrackBar);
            this.Controls.Add(this.btnResetSaturation);
            this.Controls.Add(this.btnResetHue);
            this.Controls.Add(this.primaryColorRectangle);
            this.Controls.Add(this.secondaryColorRectangle);
            this.Controls.Add(this.saturationNumericSpin);
            this.Controls.Add(this.headerLabel2);
            this.Controls.Add(this.hueNumericSpin);
            this.Controls.Add(this.headerLabel1);
            this.Controls.Add(this.colorWheel1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "HueSatConfigDialogBase2";
            this.Text = "HueSatConfigDialogBase";
            this.Controls.SetChildIndex(this.colorWheel1, 0);
            this.Controls.SetChildIndex(this.headerLabel1, 0);
            this.Controls.SetChildIndex(this.hueNumericSpin, 0);
            this.Controls.SetChildIndex(this.headerLabel2, 0);
            this.Controls.SetChildIndex(this.saturationNumericSpin, 0);
            this.Controls.SetChildIndex(this.secondaryColorRectangle, 0);
            this.Controls.SetChildIndex(this.primaryColorRectangle, 0);
            this.Controls.SetChildIndex(this.btnResetHue, 0);
            this.Controls.SetChildIndex(this.btnResetSaturation, 0);
            this.Controls.SetChildIndex(this.hueTrackBar, 0);
            this.Controls.SetChildIndex(this.saturationTrackBar, 0);
            this.Controls.SetChildIndex(this.expandoButton, 0);
            this.Controls.SetChildIndex(this.separatorLine, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public HueSatConfigDialogBase2()
            : base()
        {
            InitializeComponent();
            // The hue gradient does not depend on any token value, so it is built once here.
            SetHueGradientColors();
            if( PersistantExpanded )
            {
                expandoButton.Expanded = true;
            }
            else
            {
                expandoButton.Expanded = false;
            }
            toolTip1.SetToolTip(expandoButton, "Show/Hide Color Wheel (F4)");
            // Lets the form see key presses before its child controls do.
            this.KeyPreview = true;
        }

        private void SetHueGradientColors()
        {
            // There are 361 samples, 0 through 360 inclusive, so the gradient covers both ends of
            // the hue range at full saturation and value.
            Color[] colors = new Color[361];
            for (int i = 0; i <= 360; ++i)
            {
                HsvColor hsv = new HsvColor(i, 100, 100);
                colors[i] = hsv.ToColor();
            }

            hueTrackBar.Colors = colors;
        }

        private void SetSaturationGradientColors(int hue)
        {
            // There are 101 samples of saturation 0 to 100 at the given hue and full value. This
            // runs from white at saturation 0 to the pure hue at 100.
            Color[] colors = new Color[101];
            for (int i = 0; i <= 100; ++i)
            {
                HsvColor hsv = new HsvColor(hue, i, 100);
                colors[i] = hsv.ToColor();
            }

            saturationTrackBar.Colors = colors;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // In the designer there is no effect to read, so fixed placeholder colors are shown
            // and the method returns before touching this.Effect.
            if (this.DesignMode)
            {
                primaryColorRectangle.RectangleColor = Color.Red;
                secondaryColorRectangle.RectangleColor = Color.Green;
                return;
            }

            this.primaryColorRectangle.RectangleColor = this.Effect.EnvironmentParameters.PrimaryColor.ToColor();
            this.secondaryColorRectangle.RectangleColor = this.Effect.EnvironmentParameters.SecondaryColor.ToColor();

            // Set window title
            this.Text = this.Effect.Name;
        }

        protected string SaturationLabel
        {
            get { return headerLabel2.Text; }
            // Keeps the reset button's tooltip worded the same as the header.
            set
            {
                headerLabel2.Text = value;
                toolTip1.SetToolTip(btnResetSaturation, "Reset " + value);
            }
        }

        protected override void BindControls()
        {
            // Both Hue and Saturation are each bound to three controls through the same binding
            // source.
            base.BindControls();
            BindControl(colorWheel1, "Hue", "Hue");
            BindControl(colorWheel1, "Saturation", "Saturation");
            BindControl(hueTrackBar, "Value", "Hue");
            BindControl(hueNumericSpin, "Value", "Hue");
            BindControl(saturationTrackBar, "Value", "Saturation");
            BindControl(saturationNumericSpin, "Value", "Saturation");
        }

        protected override void InitialInitToken()
        {
            theEffectToken = new HueSatConfigTokenBase();
        }

        protected override void InitDialogFromToken(EffectConfigToken effectTokenCopy)
        {
            // The hue is read from theEffectToken, not from the copy passed in, and only once the
            // binding source exists.
            if (this.dialogBindingSource != null)
            {
                SetSaturationGradientColors(((HueSatConfigTokenBase)theEffectToken).Hue);
            }
        }

        protected override void TokenUpdate(EffectConfigToken token)
        {
            // Runs on each token change, so the saturation bar always shows the gradient for the
            // hue currently selected.
            SetSaturationGradientColors(((HueSatConfigTokenBase)theEffectToken).Hue);
        }

        #region Event Handlers

        private void primaryColorRectangle_Click(object sender, MouseEventArgs e)
        {
            // A left click takes the swatch's own hue, and a right click takes the shifted hue
            // added in SetHsvFromColor.
            SetHsvFromColor(primaryColorRectangle.RectangleColor, e.Button == MouseButtons.Right);
        }

        private void secondaryColorRectangle_Click(object sender, MouseEventArgs e)
        {
            SetHsvFromColor(secondaryColorRectangle.RectangleColor, e.Button == MouseButtons.Right);
        }

        private void SetHsvFromColor(Color col, bool complementaryColor)
        {
            HiResHsvColor3 hsv = HiResHsvColor3.ToHsv( col.R, col.G, col.B );

            HueSatConfigTokenBase token = theEffectToken as HueSatConfigTokenBase;
            // Saturation is always copied. Hue is copied only above the 0.004 threshold, so a gray
            // or near-gray color keeps the current hue instead of forcing one in.
            token.SaturationDouble = hsv.Saturation;
            if (hsv.Saturation > 0.004)
            {
                token.HueDouble = hsv.Hue;
                // A right click adds 3 to the hue taken from the color.
                if (complementaryColor) token.HueDouble += 3;
            }

            // Makes every bound control re-read the token, since the token was changed directly.
            this.dialogBindingSource.ResetCurrentItem();
        }

        protected void btnResetProperty_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null)
                return;

            // The Tag holds the token property name, "Hue" or "Saturation". A sender that is not a
            // Button, or has no string Tag, is ignored.
            string propertyName = btn.Tag as string;
            if (propertyName == null)
                return;

            ResetProperty(propertyName);
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            ResetToken();
        }

        protected void ResetProperty(string propertyName)
        {
            // Finds the property by name through TypeDescriptor, so the name must match a property
            // of the token. ResetValue then restores that property's default.
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this.theEffectToken);
            PropertyDescriptor pd = pdc[propertyName];
            pd.ResetValue(this.EffectToken);
            this.dialogBindingSource.ResetCurrentItem();
        }

        protected void ResetToken()
        {
            HueSatConfigTokenBase token = theEffectToken as HueSatConfigTokenBase;
            // Resets the whole token and then refreshes all the bound controls.
            token.Reset();
            this.dialogBindingSource.ResetCurrentItem();
        }

        protected double SaturationGamma
        {
            get { return colorWheel1.SaturationGamma; }
            set { colorWheel1.SaturationGamma = value; }
        }

        private void expandoButton_ExpandedChanged(object sender, EventArgs e)
        {
            // Saves the new state and lays the dialog out again, so the wheel appears or
            // disappears at once.
            PersistantExpanded = expandoButton.Expanded;
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            int padding = PaintDotNet.SystemLayer.UI.ScaleWidth(8);
            int iBottomPadding = PaintDotNet.SystemLayer.UI.ScaleHeight(8);
            int iLeftPadding = padding;
            int iRightPadding = padding;
            int ueBottomPadding;
            ueBottomPadding = iBottomPadding;

            int ueBottomPadding2;
            // Removes the bottom part of the extended frame from the padding, with a floor of 0,
            // so the button stays the same visual distance from the window edge.
            ueBottomPadding2 = Math.Max(0, ueBottomPadding - base.ExtendedFramePadding.Bottom);

            int ueLeftPadding;

            if (base.IsGlassEffectivelyEnabled)
            {
                ueLeftPadding = -1;
            }
            else
            {
                ueLeftPadding = iLeftPadding;
            }

            // The expando button sits at the bottom-left. With glass enabled it moves to x = -1.
            expandoButton.Location = new Point(ueLeftPadding, this.ClientSize.Height - ueBottomPadding2 - expandoButton.Height);

            colorWheel1.Left = PaintDotNet.SystemLayer.UI.ScaleWidth(4);

            // The wheel is square, as wide as the client area minus 8 scaled pixels. At 96 DPI
            // with the 282 client width this gives a 274 by 274 wheel at left 4.
            int colorWheelEdge = ClientSize.Width - PaintDotNet.SystemLayer.UI.ScaleWidth(8);

            colorWheel1.Size = new Size(colorWheelEdge, colorWheelEdge);
            colorWheel1.Visible = expandoButton.Expanded;

            Control lowestTrackBar = GetLowestTrackBar();

            int layoutBottom = separatorLine.Top;
            if (expandoButton.Expanded)
            {

                int padding2 =  lowestTrackBar.Bottom + PaintDotNet.SystemLayer.UI.ScaleHeight(4);
                colorWheel1.Top = padding2;
                // The swatches sit inside the wheel's lower corners, inset 8 scaled pixels from
                // its edges.
                primaryColorRectangle.Location = new Point(
                colorWheel1.Left + PaintDotNet.SystemLayer.UI.ScaleWidth(8), 
                    colorWheel1.Bottom - primaryColorRectangle.Height - PaintDotNet.SystemLayer.UI.ScaleHeight(8));
            secondaryColorRectangle.Location = new Point(
                colorWheel1.Right - secondaryColorRectangle.Width - PaintDotNet.SystemLayer.UI.ScaleWidth(8),
                colorWheel1.Bottom - secondaryColorRectangle.Height - PaintDotNet.SystemLayer.UI.ScaleWidth(8));
                layoutBottom = colorWheel1.Bottom + PaintDotNet.SystemLayer.UI.ScaleHeight(4);
            }
            else
            {
                // When collapsed, content ends 12 scaled pixels below the lowest track bar. Take a
                // track bar ending at 97 at 96 DPI: layoutBottom becomes 109, and a separator at
                // 383 gives a diff of -274.
                layoutBottom = lowestTrackBar.Bottom + PaintDotNet.SystemLayer.UI.ScaleHeight(12);
            }

            if (layoutBottom != separatorLine.Top)
            {
                int diff = layoutBottom - separatorLine.Top;
                // The form grows or shrinks by the gap between the intended content bottom and the
                // separator line's current top.
                Height = Height + diff;
            }

            base.OnLayout(levent);
        }

        protected virtual Control GetLowestTrackBar()
        {
            // Subclasses that place more controls below saturation can return the lowest one, so
            // the wheel and the form bottom are placed under it.
            return saturationTrackBar;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.F4:
                    // Returning true marks F4 as handled, so it is not processed further.
                    expandoButton.Expanded = !expandoButton.Expanded;
                    return true;
                default:
                    return base.ProcessDialogKey(keyData);
            }
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        #endregion
    }
}
