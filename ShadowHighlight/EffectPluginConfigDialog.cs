/*
 * Builds the settings window for a shadow/highlight effect and keeps an EffectPluginConfigToken in
 * step with its controls. The base dialog calls InitialInitToken to create a token,
 * InitDialogFromToken to load a token into the controls, and InitTokenFromDialog to read the
 * controls back. Most settings are shown twice, as a slider and a number box, and paired handlers
 * copy a value across only when the two differ, then call the base class's FinishTokenUpdate. The
 * Basic page drives the Advanced page: changing one of its three values recomputes several
 * advanced settings, unless the hidden checkBox1 says the advanced values were edited by hand. The
 * hidden checkBox2 is cleared while the Review button is held down.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;

namespace ShadowHighlight
{
    /// <summary>
    /// The controls are the working copy of the settings, and the token is refilled from them. Each
    /// slider/box pair shares one range, and the number box is the value InitTokenFromDialog keeps
    /// for every pair except Radius, where the slider is kept.
    /// </summary>
    public class EffectPluginConfigDialog
        : EffectConfigDialog
    {
        private System.Windows.Forms.Button buttonOK;
        /// <summary>
        /// Red mask slider, 0 to 200 with default 100; RedUpDown is its partner, and their two
        /// handlers keep them equal.
        /// </summary>
        private System.Windows.Forms.TrackBar Redvalue;
        private System.Windows.Forms.TrackBar Greenvalue;
        private System.Windows.Forms.TrackBar Bluevalue;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown RedUpDown;
        private System.Windows.Forms.NumericUpDown GreenUpDown;
        private System.Windows.Forms.NumericUpDown BlueUpDown;
        /// <summary>
        /// Advanced highlight amount box, 0 to 200; no Value is set in the designer, so it starts
        /// at 0, the same value Reset and the Basic highlights default use.
        /// </summary>
        private System.Windows.Forms.NumericUpDown HighlightsUpDown;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TrackBar Highlights;
        private System.Windows.Forms.NumericUpDown High_TUpDown;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TrackBar High_T;
        private System.Windows.Forms.NumericUpDown Shadows_TUpDown;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TrackBar Shadows_T;
        private System.Windows.Forms.NumericUpDown ShadowsUpDown;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TrackBar Shadows;
        /// <summary>
        /// Inner tab set (Shadows, Highlights, Smoothing, Color Mask, Help) placed inside the
        /// Advanced page of tabControl2.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown RadiusUpDown;
        private System.Windows.Forms.TrackBar Radius;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown SlevelsUpDown;
        private System.Windows.Forms.TrackBar Slevels;
        private System.Windows.Forms.NumericUpDown HsaturationUpDown;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TrackBar Hsaturation;
        private System.Windows.Forms.NumericUpDown SsaturationUpDown;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TrackBar Ssaturation;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TrackBar Deepshadow;
        private System.Windows.Forms.NumericUpDown DeepshadowUpDown;
        /// <summary>
        /// Outer Basic/Advanced switch drawn as buttons; every number box handler reads its
        /// SelectedIndex (0 Basic, 1 Advanced) to decide whether an edit counts as basic or
        /// advanced.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.TabPage tabPage7;
        /// <summary>
        /// Basic smoothing, 0 to 100 (the NumericUpDown default range), default 50; its handler
        /// derives Slevels, Deepshadow, Shadows_T and High_T from it.
        /// </summary>
        private System.Windows.Forms.NumericUpDown BsmoothingUpDown;
        private System.Windows.Forms.TrackBar Bshadows;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TrackBar Bhighlights;
        private System.Windows.Forms.TrackBar Bsmoothing;
        /// <summary>
        /// Basic shadows, 0 to 200, default 100; its handler copies the value into the advanced
        /// shadow amount and derives shadow saturation from it.
        /// </summary>
        private System.Windows.Forms.NumericUpDown BshadowsUpDown;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        /// <summary>
        /// Basic highlights, 0 to 200, default 0; its handler copies the value into the advanced
        /// highlight amount and derives highlight saturation from it.
        /// </summary>
        private System.Windows.Forms.NumericUpDown BhighlightsUpDown;
        /// <summary>
        /// Hidden mode flag saved in the token: true means the advanced values were edited on the
        /// Advanced page and the Basic handlers must leave them alone; toggling it moves
        /// tabControl2 to the matching page.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Button Buttonreview;
        /// <summary>
        /// Hidden flag saved in the token, checked by default and cleared only while the Review
        /// button is held down.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Button buttonCancel;

        /// <summary>
        /// Creates every control with its designer defaults; the values from a token are applied
        /// later by InitDialogFromToken.
        /// </summary>
        public EffectPluginConfigDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Supplies the token the base dialog starts with; the fresh token's field values are set
        /// by EffectPluginConfigToken itself, not by this form.
        /// </summary>
        protected override void InitialInitToken()
        {
            this.theEffectToken = new EffectPluginConfigToken();
        }

        /// <summary>
        /// Copies every control into the token. Each value is written twice, slider then number
        /// box, so the box is the one kept; Radius is written in the opposite order, so its slider
        /// wins. The sync handlers keep each pair equal, so both writes normally agree. checkBox1
        /// and checkBox2 are stored as plain booleans.
        /// </summary>
        protected override void InitTokenFromDialog()
        {
            ((EffectPluginConfigToken)EffectToken).Radius = (Int32)this.RadiusUpDown.Value;
            ((EffectPluginConfigToken)EffectToken).Radius = this.Radius.Value;
            ((EffectPluginConfigToken)EffectToken).Redvalue = this.Redvalue.Value;
            ((EffectPluginConfigToken)EffectToken).Redvalue = (Int32)this.RedUpDown.Value;
            ((EffectPluginConfigToken)EffectToken).Greenvalue = this.Greenvalue.Value;
            ((EffectPluginConfigToken)EffectToken).Greenvalue = (Int32)this.GreenUpDown.Value;
            ((EffectPluginConfigToken)EffectToken).Bluevalue = this.Bluevalue.Value;
            ((EffectPluginConfigToken)EffectToken).Bluevalue = (Int32)this.BlueUpDown.Value;
            ((EffectPluginConfigToken)EffectToken).Highlights = this.Highlights.Value;
            ((EffectPluginConfigToken)EffectToken).Highlights = (Int32)this.HighlightsUpDown.Value;
            ((EffectPluginConfigToken)EffectToken).High_T = this.High_T.Value;
            ((EffectPluginConfigToken)EffectToken).High_T = (Int32)this.High_TUpDown.Value;
            ((EffectPluginConfigToken)EffectToken).Shadows = this.Shadows.Value;
            ((EffectPluginConfigToken)EffectToken).Shadows = (Int32)this.ShadowsUpDown.Value;
            ((EffectPluginConfigToken)EffectToken).Shadows_T = this.Shadows_T.Value;
            ((EffectPluginConfigToken)EffectToken).Shadows_T = (Int32)this.Shadows_TUpDown.Value;
            ((EffectPluginConfigToken)EffectToken).Slevels = this.Slevels.Value;
            ((EffectPluginConfigToken)EffectToken).Slevels = (Int32)this.SlevelsUpDown.Value;
            ((EffectPluginConfigToken)EffectToken).Hsaturation = this.Hsaturation.Value;
            ((EffectPluginConfigToken)EffectToken).Hsaturation = (Int32)this.HsaturationUpDown.Value;
            ((EffectPluginConfigToken)EffectToken).Ssaturation = this.Ssaturation.Value;
            ((EffectPluginConfigToken)EffectToken).Ssaturation = (Int32)this.SsaturationUpDown.Value;
            ((EffectPluginConfigToken)EffectToken).Deepshadow = this.Deepshadow.Value;
            ((EffectPluginConfigToken)EffectToken).Deepshadow = (Int32)this.DeepshadowUpDown.Value;
            ((EffectPluginConfigToken)EffectToken).checkBox1 = this.checkBox1.Checked;
            ((EffectPluginConfigToken)EffectToken).checkBox2 = this.checkBox2.Checked;
            ((EffectPluginConfigToken)EffectToken).Bshadows = this.Bshadows.Value;
            ((EffectPluginConfigToken)EffectToken).Bshadows = (Int32)this.BshadowsUpDown.Value;
            ((EffectPluginConfigToken)EffectToken).Bhighlights = this.Bhighlights.Value;
            ((EffectPluginConfigToken)EffectToken).Bhighlights = (Int32)this.BhighlightsUpDown.Value;
            ((EffectPluginConfigToken)EffectToken).Bsmoothing = this.Bsmoothing.Value;
            ((EffectPluginConfigToken)EffectToken).Bsmoothing = (Int32)this.BsmoothingUpDown.Value;
        }

        /// <summary>
        /// Loads a saved token by setting only the number boxes; each box's ValueChanged handler
        /// then moves its slider. NumericUpDown throws ArgumentOutOfRangeException for a value
        /// outside its Minimum/Maximum, so token values must lie within the ranges set in
        /// InitializeComponent (0 to 200, or 0 to 100 for boxes left at the default range).
        /// </summary>
        protected override void InitDialogFromToken(EffectConfigToken effectToken)
        {
            // The cast assumes the token came from InitialInitToken; any other EffectConfigToken
            // type throws InvalidCastException.
            EffectPluginConfigToken token = (EffectPluginConfigToken)effectToken;
            // Basic values are restored first: their ValueChanged handlers drive the advanced
            // controls, which are then set from the token below.
            this.BshadowsUpDown.Value = token.Bshadows;
            this.BhighlightsUpDown.Value = token.Bhighlights;
            this.BsmoothingUpDown.Value = token.Bsmoothing;
            // While tabControl2 is still on Basic, the advanced handlers don't touch checkBox1, so
            // these values land as saved and overwrite whatever the Basic cascade derived above.
            this.RadiusUpDown.Value = token.Radius;
            this.RedUpDown.Value = token.Redvalue;
            this.GreenUpDown.Value = token.Greenvalue;
            this.BlueUpDown.Value = token.Bluevalue;
            this.HighlightsUpDown.Value = token.Highlights;
            this.High_TUpDown.Value = token.High_T;
            this.ShadowsUpDown.Value = token.Shadows;
            this.Shadows_TUpDown.Value = token.Shadows_T;
            this.SlevelsUpDown.Value = token.Slevels;
            this.HsaturationUpDown.Value = token.Hsaturation;
            this.SsaturationUpDown.Value = token.Ssaturation;
            this.DeepshadowUpDown.Value = token.Deepshadow;
            // Restored last: if true, its CheckedChanged handler switches tabControl2 to Advanced,
            // and from then on the Basic handlers stop overwriting the advanced values just
            // loaded.
            this.checkBox1.Checked = token.checkBox1;
            // checkBox2 has no change handler, so restoring it only sets the flag.
            this.checkBox2.Checked = token.checkBox2;
        }

        /// <summary>
        /// Designer layout. Sliders with Maximum 200 pair with boxes given Maximum 200; boxes with
        /// no Maximum keep the NumericUpDown default of 0 to 100, matching sliders of Maximum 100.
        /// The designer defaults equal the Reset values. Bshadows and Bhighlights wire both Scroll
        /// and ValueChanged to their scroll handler, so setting those sliders in code also moves
        /// their boxes; other sliders react only to user scrolling. OK is the AcceptButton, and
        /// Cancel is the CancelButton with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EffectPluginConfigDialog));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.Redvalue = new System.Windows.Forms.TrackBar();
            this.Greenvalue = new System.Windows.Forms.TrackBar();
            this.Bluevalue = new System.Windows.Forms.TrackBar();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.RedUpDown = new System.Windows.Forms.NumericUpDown();
            this.GreenUpDown = new System.Windows.Forms.NumericUpDown();
            this.BlueUpDown = new System.Windows.Forms.NumericUpDown();
            this.HighlightsUpDown = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.Highlights = new System.Windows.Forms.TrackBar();
            this.High_TUpDown = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.High_T = new System.Windows.Forms.TrackBar();
            this.Shadows_TUpDown = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.Shadows_T = new System.Windows.Forms.TrackBar();
            this.ShadowsUpDown = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.Shadows = new System.Windows.Forms.TrackBar();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.SsaturationUpDown = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.Ssaturation = new System.Windows.Forms.TrackBar();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.HsaturationUpDown = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.Hsaturation = new System.Windows.Forms.TrackBar();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label8 = new System.Windows.Forms.Label();
            this.Deepshadow = new System.Windows.Forms.TrackBar();
            this.DeepshadowUpDown = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.SlevelsUpDown = new System.Windows.Forms.NumericUpDown();
            this.Slevels = new System.Windows.Forms.TrackBar();
            this.label1 = new System.Windows.Forms.Label();
            this.RadiusUpDown = new System.Windows.Forms.NumericUpDown();
            this.Radius = new System.Windows.Forms.TrackBar();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.buttonReset = new System.Windows.Forms.Button();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.BsmoothingUpDown = new System.Windows.Forms.NumericUpDown();
            this.Bshadows = new System.Windows.Forms.TrackBar();
            this.label9 = new System.Windows.Forms.Label();
            this.Bhighlights = new System.Windows.Forms.TrackBar();
            this.Bsmoothing = new System.Windows.Forms.TrackBar();
            this.BshadowsUpDown = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.BhighlightsUpDown = new System.Windows.Forms.NumericUpDown();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.Buttonreview = new System.Windows.Forms.Button();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.Redvalue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Greenvalue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Bluevalue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RedUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GreenUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BlueUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HighlightsUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Highlights)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.High_TUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.High_T)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Shadows_TUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Shadows_T)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShadowsUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Shadows)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SsaturationUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Ssaturation)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HsaturationUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Hsaturation)).BeginInit();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Deepshadow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DeepshadowUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SlevelsUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Slevels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RadiusUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Radius)).BeginInit();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BsmoothingUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Bshadows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Bhighlights)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Bsmoothing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BshadowsUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BhighlightsUpDown)).BeginInit();
            this.tabPage7.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(261, 302);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(180, 302);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // Redvalue
            // 
            this.Redvalue.LargeChange = 10;
            this.Redvalue.Location = new System.Drawing.Point(12, 36);
            this.Redvalue.Maximum = 200;
            this.Redvalue.Name = "Redvalue";
            this.Redvalue.Size = new System.Drawing.Size(227, 42);
            this.Redvalue.TabIndex = 13;
            this.Redvalue.TickFrequency = 10;
            this.Redvalue.Value = 100;
            this.Redvalue.Scroll += new System.EventHandler(this.Redvalue_Scroll);
            // 
            // Greenvalue
            // 
            this.Greenvalue.LargeChange = 10;
            this.Greenvalue.Location = new System.Drawing.Point(12, 96);
            this.Greenvalue.Maximum = 200;
            this.Greenvalue.Name = "Greenvalue";
            this.Greenvalue.Size = new System.Drawing.Size(227, 42);
            this.Greenvalue.TabIndex = 14;
            this.Greenvalue.TickFrequency = 10;
            this.Greenvalue.Value = 100;
            this.Greenvalue.Scroll += new System.EventHandler(this.Greenvalue_Scroll);
            // 
            // Bluevalue
            // 
            this.Bluevalue.LargeChange = 10;
            this.Bluevalue.Location = new System.Drawing.Point(12, 156);
            this.Bluevalue.Maximum = 200;
            this.Bluevalue.Name = "Bluevalue";
            this.Bluevalue.Size = new System.Drawing.Size(227, 42);
            this.Bluevalue.TabIndex = 15;
            this.Bluevalue.TickFrequency = 10;
            this.Bluevalue.Value = 100;
            this.Bluevalue.Scroll += new System.EventHandler(this.Bluevalue_Scroll);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Red";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Green";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 140);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(28, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Blue";
            // 
            // RedUpDown
            // 
            this.RedUpDown.Location = new System.Drawing.Point(245, 36);
            this.RedUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.RedUpDown.Name = "RedUpDown";
            this.RedUpDown.Size = new System.Drawing.Size(48, 20);
            this.RedUpDown.TabIndex = 18;
            this.RedUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.RedUpDown.ValueChanged += new System.EventHandler(this.RedUpDown_ValueChanged);
            this.RedUpDown.Enter += new System.EventHandler(this.RedUpDown_Enter);
            // 
            // GreenUpDown
            // 
            this.GreenUpDown.Location = new System.Drawing.Point(245, 96);
            this.GreenUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.GreenUpDown.Name = "GreenUpDown";
            this.GreenUpDown.Size = new System.Drawing.Size(48, 20);
            this.GreenUpDown.TabIndex = 19;
            this.GreenUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.GreenUpDown.ValueChanged += new System.EventHandler(this.GreenUpDown_ValueChanged);
            this.GreenUpDown.Enter += new System.EventHandler(this.GreenUpDown_Enter);
            // 
            // BlueUpDown
            // 
            this.BlueUpDown.Location = new System.Drawing.Point(245, 156);
            this.BlueUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.BlueUpDown.Name = "BlueUpDown";
            this.BlueUpDown.Size = new System.Drawing.Size(48, 20);
            this.BlueUpDown.TabIndex = 20;
            this.BlueUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.BlueUpDown.ValueChanged += new System.EventHandler(this.BlueUpDown_ValueChanged);
            this.BlueUpDown.Enter += new System.EventHandler(this.BlueUpDown_Enter);
            // 
            // HighlightsUpDown
            // 
            this.HighlightsUpDown.Location = new System.Drawing.Point(245, 36);
            this.HighlightsUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.HighlightsUpDown.Name = "HighlightsUpDown";
            this.HighlightsUpDown.Size = new System.Drawing.Size(48, 20);
            this.HighlightsUpDown.TabIndex = 32;
            this.HighlightsUpDown.ValueChanged += new System.EventHandler(this.HighlightsUpDown_ValueChanged);
            this.HighlightsUpDown.Enter += new System.EventHandler(this.HighlightsUpDown_Enter);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(16, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(43, 13);
            this.label10.TabIndex = 31;
            this.label10.Text = "Amount";
            // 
            // Highlights
            // 
            this.Highlights.LargeChange = 10;
            this.Highlights.Location = new System.Drawing.Point(12, 36);
            this.Highlights.Maximum = 200;
            this.Highlights.Name = "Highlights";
            this.Highlights.Size = new System.Drawing.Size(227, 42);
            this.Highlights.TabIndex = 7;
            this.Highlights.TickFrequency = 10;
            this.Highlights.Scroll += new System.EventHandler(this.Highlights_Scroll);
            // 
            // High_TUpDown
            // 
            this.High_TUpDown.Location = new System.Drawing.Point(245, 96);
            this.High_TUpDown.Name = "High_TUpDown";
            this.High_TUpDown.Size = new System.Drawing.Size(48, 20);
            this.High_TUpDown.TabIndex = 35;
            this.High_TUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.High_TUpDown.ValueChanged += new System.EventHandler(this.High_TUpDown_ValueChanged);
            this.High_TUpDown.Enter += new System.EventHandler(this.High_TUpDown_Enter);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(16, 80);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(69, 13);
            this.label11.TabIndex = 34;
            this.label11.Text = "Tonal Range";
            // 
            // High_T
            // 
            this.High_T.LargeChange = 10;
            this.High_T.Location = new System.Drawing.Point(12, 96);
            this.High_T.Maximum = 100;
            this.High_T.Name = "High_T";
            this.High_T.Size = new System.Drawing.Size(227, 42);
            this.High_T.TabIndex = 8;
            this.High_T.TickFrequency = 10;
            this.High_T.Value = 20;
            this.High_T.Scroll += new System.EventHandler(this.High_T_Scroll);
            // 
            // Shadows_TUpDown
            // 
            this.Shadows_TUpDown.Location = new System.Drawing.Point(245, 96);
            this.Shadows_TUpDown.Name = "Shadows_TUpDown";
            this.Shadows_TUpDown.Size = new System.Drawing.Size(48, 20);
            this.Shadows_TUpDown.TabIndex = 41;
            this.Shadows_TUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.Shadows_TUpDown.ValueChanged += new System.EventHandler(this.Shadows_TUpDown_ValueChanged);
            this.Shadows_TUpDown.Enter += new System.EventHandler(this.Shadows_TUpDown_Enter);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(16, 80);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(69, 13);
            this.label12.TabIndex = 40;
            this.label12.Text = "Tonal Range";
            // 
            // Shadows_T
            // 
            this.Shadows_T.LargeChange = 10;
            this.Shadows_T.Location = new System.Drawing.Point(12, 96);
            this.Shadows_T.Maximum = 100;
            this.Shadows_T.Name = "Shadows_T";
            this.Shadows_T.Size = new System.Drawing.Size(227, 42);
            this.Shadows_T.TabIndex = 5;
            this.Shadows_T.TickFrequency = 10;
            this.Shadows_T.Value = 100;
            this.Shadows_T.Scroll += new System.EventHandler(this.Shadows_T_Scroll);
            // 
            // ShadowsUpDown
            // 
            this.ShadowsUpDown.Location = new System.Drawing.Point(245, 36);
            this.ShadowsUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.ShadowsUpDown.Name = "ShadowsUpDown";
            this.ShadowsUpDown.Size = new System.Drawing.Size(48, 20);
            this.ShadowsUpDown.TabIndex = 38;
            this.ShadowsUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.ShadowsUpDown.ValueChanged += new System.EventHandler(this.ShadowsUpDown_ValueChanged);
            this.ShadowsUpDown.Enter += new System.EventHandler(this.ShadowsUpDown_Enter);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(16, 20);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(43, 13);
            this.label13.TabIndex = 37;
            this.label13.Text = "Amount";
            // 
            // Shadows
            // 
            this.Shadows.LargeChange = 10;
            this.Shadows.Location = new System.Drawing.Point(12, 36);
            this.Shadows.Maximum = 200;
            this.Shadows.Name = "Shadows";
            this.Shadows.Size = new System.Drawing.Size(227, 42);
            this.Shadows.TabIndex = 4;
            this.Shadows.TickFrequency = 10;
            this.Shadows.Value = 100;
            this.Shadows.Scroll += new System.EventHandler(this.Shadows_Scroll);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Location = new System.Drawing.Point(0, 9);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(322, 243);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.SsaturationUpDown);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.Ssaturation);
            this.tabPage2.Controls.Add(this.label13);
            this.tabPage2.Controls.Add(this.Shadows_TUpDown);
            this.tabPage2.Controls.Add(this.Shadows);
            this.tabPage2.Controls.Add(this.label12);
            this.tabPage2.Controls.Add(this.ShadowsUpDown);
            this.tabPage2.Controls.Add(this.Shadows_T);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(314, 217);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Shadows";
            // 
            // SsaturationUpDown
            // 
            this.SsaturationUpDown.Location = new System.Drawing.Point(245, 156);
            this.SsaturationUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.SsaturationUpDown.Name = "SsaturationUpDown";
            this.SsaturationUpDown.Size = new System.Drawing.Size(48, 20);
            this.SsaturationUpDown.TabIndex = 44;
            this.SsaturationUpDown.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.SsaturationUpDown.ValueChanged += new System.EventHandler(this.SsaturationUpDown_ValueChanged);
            this.SsaturationUpDown.Enter += new System.EventHandler(this.SsaturationUpDown_Enter);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(16, 140);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(55, 13);
            this.label7.TabIndex = 43;
            this.label7.Text = "Saturation";
            // 
            // Ssaturation
            // 
            this.Ssaturation.LargeChange = 10;
            this.Ssaturation.Location = new System.Drawing.Point(12, 156);
            this.Ssaturation.Maximum = 200;
            this.Ssaturation.Name = "Ssaturation";
            this.Ssaturation.Size = new System.Drawing.Size(227, 42);
            this.Ssaturation.TabIndex = 6;
            this.Ssaturation.TickFrequency = 10;
            this.Ssaturation.Value = 90;
            this.Ssaturation.Scroll += new System.EventHandler(this.Ssaturation_Scroll);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage3.Controls.Add(this.HsaturationUpDown);
            this.tabPage3.Controls.Add(this.label6);
            this.tabPage3.Controls.Add(this.Hsaturation);
            this.tabPage3.Controls.Add(this.label10);
            this.tabPage3.Controls.Add(this.High_TUpDown);
            this.tabPage3.Controls.Add(this.Highlights);
            this.tabPage3.Controls.Add(this.label11);
            this.tabPage3.Controls.Add(this.HighlightsUpDown);
            this.tabPage3.Controls.Add(this.High_T);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(314, 217);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Highlights";
            // 
            // HsaturationUpDown
            // 
            this.HsaturationUpDown.Location = new System.Drawing.Point(245, 156);
            this.HsaturationUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.HsaturationUpDown.Name = "HsaturationUpDown";
            this.HsaturationUpDown.Size = new System.Drawing.Size(48, 20);
            this.HsaturationUpDown.TabIndex = 38;
            this.HsaturationUpDown.ValueChanged += new System.EventHandler(this.HsaturationUpDown_ValueChanged);
            this.HsaturationUpDown.Enter += new System.EventHandler(this.HsaturationUpDown_Enter);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 140);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(55, 13);
            this.label6.TabIndex = 37;
            this.label6.Text = "Saturation";
            // 
            // Hsaturation
            // 
            this.Hsaturation.LargeChange = 10;
            this.Hsaturation.Location = new System.Drawing.Point(12, 156);
            this.Hsaturation.Maximum = 200;
            this.Hsaturation.Name = "Hsaturation";
            this.Hsaturation.Size = new System.Drawing.Size(227, 42);
            this.Hsaturation.TabIndex = 9;
            this.Hsaturation.TickFrequency = 10;
            this.Hsaturation.Scroll += new System.EventHandler(this.Hsaturation_Scroll);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.Deepshadow);
            this.tabPage1.Controls.Add(this.DeepshadowUpDown);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.SlevelsUpDown);
            this.tabPage1.Controls.Add(this.Slevels);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.RadiusUpDown);
            this.tabPage1.Controls.Add(this.Radius);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(314, 217);
            this.tabPage1.TabIndex = 5;
            this.tabPage1.Text = "Smoothing";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 140);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(67, 13);
            this.label8.TabIndex = 40;
            this.label8.Text = "Compression";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Deepshadow
            // 
            this.Deepshadow.LargeChange = 10;
            this.Deepshadow.Location = new System.Drawing.Point(12, 156);
            this.Deepshadow.Maximum = 100;
            this.Deepshadow.Name = "Deepshadow";
            this.Deepshadow.Size = new System.Drawing.Size(227, 42);
            this.Deepshadow.TabIndex = 12;
            this.Deepshadow.TickFrequency = 10;
            this.Deepshadow.Value = 50;
            this.Deepshadow.Scroll += new System.EventHandler(this.Deepshadow_Scroll);
            // 
            // DeepshadowUpDown
            // 
            this.DeepshadowUpDown.Location = new System.Drawing.Point(245, 156);
            this.DeepshadowUpDown.Name = "DeepshadowUpDown";
            this.DeepshadowUpDown.Size = new System.Drawing.Size(48, 20);
            this.DeepshadowUpDown.TabIndex = 41;
            this.DeepshadowUpDown.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.DeepshadowUpDown.ValueChanged += new System.EventHandler(this.DeepshadowUpDown_ValueChanged);
            this.DeepshadowUpDown.Enter += new System.EventHandler(this.DeepshadowUpDown_Enter);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(117, 13);
            this.label5.TabIndex = 14;
            this.label5.Text = "Local Contrast Intensity";
            // 
            // SlevelsUpDown
            // 
            this.SlevelsUpDown.Location = new System.Drawing.Point(245, 96);
            this.SlevelsUpDown.Name = "SlevelsUpDown";
            this.SlevelsUpDown.Size = new System.Drawing.Size(48, 20);
            this.SlevelsUpDown.TabIndex = 40;
            this.SlevelsUpDown.Value = new decimal(new int[] {
            75,
            0,
            0,
            0});
            this.SlevelsUpDown.ValueChanged += new System.EventHandler(this.SlevelsUpDown_ValueChanged);
            this.SlevelsUpDown.Enter += new System.EventHandler(this.SlevelsUpDown_Enter);
            // 
            // Slevels
            // 
            this.Slevels.LargeChange = 10;
            this.Slevels.Location = new System.Drawing.Point(12, 96);
            this.Slevels.Maximum = 100;
            this.Slevels.Name = "Slevels";
            this.Slevels.Size = new System.Drawing.Size(227, 42);
            this.Slevels.TabIndex = 11;
            this.Slevels.TickFrequency = 10;
            this.Slevels.Value = 75;
            this.Slevels.Scroll += new System.EventHandler(this.Slevels_Scroll);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Local Contrast Radius";
            // 
            // RadiusUpDown
            // 
            this.RadiusUpDown.Location = new System.Drawing.Point(245, 36);
            this.RadiusUpDown.Name = "RadiusUpDown";
            this.RadiusUpDown.Size = new System.Drawing.Size(48, 20);
            this.RadiusUpDown.TabIndex = 39;
            this.RadiusUpDown.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.RadiusUpDown.ValueChanged += new System.EventHandler(this.RadiusUpDown_ValueChanged);
            this.RadiusUpDown.Enter += new System.EventHandler(this.RadiusUpDown_Enter);
            // 
            // Radius
            // 
            this.Radius.LargeChange = 10;
            this.Radius.Location = new System.Drawing.Point(12, 36);
            this.Radius.Maximum = 100;
            this.Radius.Name = "Radius";
            this.Radius.Size = new System.Drawing.Size(227, 42);
            this.Radius.TabIndex = 10;
            this.Radius.TickFrequency = 10;
            this.Radius.Value = 12;
            this.Radius.Scroll += new System.EventHandler(this.Radius_Scroll);
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage4.Controls.Add(this.label2);
            this.tabPage4.Controls.Add(this.BlueUpDown);
            this.tabPage4.Controls.Add(this.Redvalue);
            this.tabPage4.Controls.Add(this.GreenUpDown);
            this.tabPage4.Controls.Add(this.Greenvalue);
            this.tabPage4.Controls.Add(this.RedUpDown);
            this.tabPage4.Controls.Add(this.Bluevalue);
            this.tabPage4.Controls.Add(this.label3);
            this.tabPage4.Controls.Add(this.label4);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(314, 217);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Color Mask";
            // 
            // tabPage5
            // 
            this.tabPage5.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage5.Controls.Add(this.richTextBox1);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(314, 217);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Help";
            // 
            // richTextBox1
            // 
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.richTextBox1.Location = new System.Drawing.Point(6, 6);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(302, 205);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.TabStop = false;
            this.richTextBox1.Text = resources.GetString("richTextBox1.Text");
            // 
            // buttonReset
            // 
            this.buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReset.Location = new System.Drawing.Point(14, 302);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 23);
            this.buttonReset.TabIndex = 16;
            this.buttonReset.TabStop = false;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // tabControl2
            // 
            this.tabControl2.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabControl2.Controls.Add(this.tabPage6);
            this.tabControl2.Controls.Add(this.tabPage7);
            this.tabControl2.ItemSize = new System.Drawing.Size(160, 21);
            this.tabControl2.Location = new System.Drawing.Point(10, 12);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(336, 290);
            this.tabControl2.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl2.TabIndex = 16;
            this.tabControl2.SelectedIndexChanged += new System.EventHandler(this.tabControl2_SelectedIndexChanged);
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.BsmoothingUpDown);
            this.tabPage6.Controls.Add(this.Bshadows);
            this.tabPage6.Controls.Add(this.label9);
            this.tabPage6.Controls.Add(this.Bhighlights);
            this.tabPage6.Controls.Add(this.Bsmoothing);
            this.tabPage6.Controls.Add(this.BshadowsUpDown);
            this.tabPage6.Controls.Add(this.label14);
            this.tabPage6.Controls.Add(this.label15);
            this.tabPage6.Controls.Add(this.BhighlightsUpDown);
            this.tabPage6.Location = new System.Drawing.Point(4, 25);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(328, 261);
            this.tabPage6.TabIndex = 0;
            this.tabPage6.Text = "Basic";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // BsmoothingUpDown
            // 
            this.BsmoothingUpDown.Location = new System.Drawing.Point(249, 187);
            this.BsmoothingUpDown.Name = "BsmoothingUpDown";
            this.BsmoothingUpDown.Size = new System.Drawing.Size(48, 20);
            this.BsmoothingUpDown.TabIndex = 53;
            this.BsmoothingUpDown.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.BsmoothingUpDown.ValueChanged += new System.EventHandler(this.BsmoothingUpDown_ValueChanged);
            this.BsmoothingUpDown.Enter += new System.EventHandler(this.BsmoothingUpDown_Enter);
            // 
            // Bshadows
            // 
            this.Bshadows.LargeChange = 10;
            this.Bshadows.Location = new System.Drawing.Point(16, 67);
            this.Bshadows.Maximum = 200;
            this.Bshadows.Name = "Bshadows";
            this.Bshadows.Size = new System.Drawing.Size(227, 42);
            this.Bshadows.TabIndex = 45;
            this.Bshadows.TickFrequency = 10;
            this.Bshadows.Value = 100;
            this.Bshadows.ValueChanged += new System.EventHandler(this.Bshadows_Scroll);
            this.Bshadows.Scroll += new System.EventHandler(this.Bshadows_Scroll);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(20, 171);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(57, 13);
            this.label9.TabIndex = 52;
            this.label9.Text = "Smoothing";
            // 
            // Bhighlights
            // 
            this.Bhighlights.LargeChange = 10;
            this.Bhighlights.Location = new System.Drawing.Point(16, 127);
            this.Bhighlights.Maximum = 200;
            this.Bhighlights.Name = "Bhighlights";
            this.Bhighlights.Size = new System.Drawing.Size(227, 42);
            this.Bhighlights.TabIndex = 46;
            this.Bhighlights.TickFrequency = 10;
            this.Bhighlights.ValueChanged += new System.EventHandler(this.Bhighlights_Scroll);
            this.Bhighlights.Scroll += new System.EventHandler(this.Bhighlights_Scroll);
            // 
            // Bsmoothing
            // 
            this.Bsmoothing.LargeChange = 10;
            this.Bsmoothing.Location = new System.Drawing.Point(16, 187);
            this.Bsmoothing.Maximum = 100;
            this.Bsmoothing.Name = "Bsmoothing";
            this.Bsmoothing.Size = new System.Drawing.Size(227, 42);
            this.Bsmoothing.TabIndex = 47;
            this.Bsmoothing.TickFrequency = 5;
            this.Bsmoothing.Value = 50;
            this.Bsmoothing.Scroll += new System.EventHandler(this.Bsmoothing_Scroll);
            // 
            // BshadowsUpDown
            // 
            this.BshadowsUpDown.Location = new System.Drawing.Point(249, 67);
            this.BshadowsUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.BshadowsUpDown.Name = "BshadowsUpDown";
            this.BshadowsUpDown.Size = new System.Drawing.Size(48, 20);
            this.BshadowsUpDown.TabIndex = 49;
            this.BshadowsUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.BshadowsUpDown.ValueChanged += new System.EventHandler(this.BshadowsUpDown_ValueChanged);
            this.BshadowsUpDown.Enter += new System.EventHandler(this.BshadowsUpDown_Enter);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(20, 51);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(51, 13);
            this.label14.TabIndex = 48;
            this.label14.Text = "Shadows";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(20, 111);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(53, 13);
            this.label15.TabIndex = 50;
            this.label15.Text = "Highlights";
            // 
            // BhighlightsUpDown
            // 
            this.BhighlightsUpDown.Location = new System.Drawing.Point(249, 127);
            this.BhighlightsUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.BhighlightsUpDown.Name = "BhighlightsUpDown";
            this.BhighlightsUpDown.Size = new System.Drawing.Size(48, 20);
            this.BhighlightsUpDown.TabIndex = 51;
            this.BhighlightsUpDown.ValueChanged += new System.EventHandler(this.BhighlightsUpDown_ValueChanged);
            this.BhighlightsUpDown.Enter += new System.EventHandler(this.BhighlightsUpDown_Enter);
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.tabControl1);
            this.tabPage7.Location = new System.Drawing.Point(4, 25);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.tabPage7.Size = new System.Drawing.Size(328, 261);
            this.tabPage7.TabIndex = 1;
            this.tabPage7.Text = "Advanced";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(5, 272);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(80, 17);
            this.checkBox1.TabIndex = 17;
            this.checkBox1.TabStop = false;
            this.checkBox1.Text = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // Buttonreview
            // 
            this.Buttonreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Buttonreview.Location = new System.Drawing.Point(95, 302);
            this.Buttonreview.Name = "Buttonreview";
            this.Buttonreview.Size = new System.Drawing.Size(75, 23);
            this.Buttonreview.TabIndex = 18;
            this.Buttonreview.TabStop = false;
            this.Buttonreview.Text = "Review";
            this.Buttonreview.UseVisualStyleBackColor = true;
            this.Buttonreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Buttonreview_MouseDown);
            this.Buttonreview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Buttonreview_MouseUp);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Checked = true;
            this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox2.Location = new System.Drawing.Point(5, 248);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(80, 17);
            this.checkBox2.TabIndex = 19;
            this.checkBox2.TabStop = false;
            this.checkBox2.Text = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.Visible = false;
            // 
            // EffectPluginConfigDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(348, 337);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.Buttonreview);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.tabControl2);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "EffectPluginConfigDialog";
            this.Text = "Shadow / Highlight Recovery";
            this.Load += new System.EventHandler(this.EffectPluginConfigDialog_Load);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonReset, 0);
            this.Controls.SetChildIndex(this.tabControl2, 0);
            this.Controls.SetChildIndex(this.checkBox1, 0);
            this.Controls.SetChildIndex(this.Buttonreview, 0);
            this.Controls.SetChildIndex(this.checkBox2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.Redvalue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Greenvalue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Bluevalue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RedUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GreenUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BlueUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HighlightsUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Highlights)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.High_TUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.High_T)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Shadows_TUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Shadows_T)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShadowsUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Shadows)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SsaturationUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Ssaturation)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HsaturationUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Hsaturation)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Deepshadow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DeepshadowUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SlevelsUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Slevels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RadiusUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Radius)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BsmoothingUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Bshadows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Bhighlights)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Bsmoothing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BshadowsUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BhighlightsUpDown)).EndInit();
            this.tabPage7.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Sets DialogResult to OK before closing so the caller sees the settings were accepted;
        /// Cancel gets its result from the designer instead.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Closing leaves DialogResult as Cancel, the value set on this button in
        /// InitializeComponent.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Focuses the Basic shadows box and selects its whole text before the base load runs, so
        /// the first keystrokes replace the value instead of adding to it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.BshadowsUpDown.Select();
            this.BshadowsUpDown.Select(0, this.BshadowsUpDown.Text.Length);
            base.OnLoad(e);
        }

        /// <summary>
        /// Selecting all the text on entry lets typing replace the value; each number box's Enter
        /// handler below follows the same pattern.
        /// </summary>
        private void BshadowsUpDown_Enter(object sender, EventArgs e)
        {
            this.BshadowsUpDown.Select(0, this.BshadowsUpDown.Text.Length);
        }

        private void BhighlightsUpDown_Enter(object sender, EventArgs e)
        {
            this.BhighlightsUpDown.Select(0, this.BhighlightsUpDown.Text.Length);
        }

        private void BsmoothingUpDown_Enter(object sender, EventArgs e)
        {
            this.BsmoothingUpDown.Select(0, this.BsmoothingUpDown.Text.Length);
        }

        private void ShadowsUpDown_Enter(object sender, EventArgs e)
        {
            this.ShadowsUpDown.Select(0, this.ShadowsUpDown.Text.Length);
        }

        private void Shadows_TUpDown_Enter(object sender, EventArgs e)
        {
            this.Shadows_TUpDown.Select(0, this.Shadows_TUpDown.Text.Length);
        }

        private void SsaturationUpDown_Enter(object sender, EventArgs e)
        {
            this.SsaturationUpDown.Select(0, this.SsaturationUpDown.Text.Length);
        }

        private void HighlightsUpDown_Enter(object sender, EventArgs e)
        {
            this.HighlightsUpDown.Select(0, this.HighlightsUpDown.Text.Length);
        }

        private void High_TUpDown_Enter(object sender, EventArgs e)
        {
            this.High_TUpDown.Select(0, this.High_TUpDown.Text.Length);
        }

        private void HsaturationUpDown_Enter(object sender, EventArgs e)
        {
            this.HsaturationUpDown.Select(0, this.HsaturationUpDown.Text.Length);
        }

        private void RedUpDown_Enter(object sender, EventArgs e)
        {
            this.RedUpDown.Select(0, this.RedUpDown.Text.Length);
        }

        private void GreenUpDown_Enter(object sender, EventArgs e)
        {
            this.GreenUpDown.Select(0, this.GreenUpDown.Text.Length);
        }

        private void BlueUpDown_Enter(object sender, EventArgs e)
        {
            this.BlueUpDown.Select(0, this.BlueUpDown.Text.Length);
        }

        private void RadiusUpDown_Enter(object sender, EventArgs e)
        {
            this.RadiusUpDown.Select(0, this.RadiusUpDown.Text.Length);
        }

        private void SlevelsUpDown_Enter(object sender, EventArgs e)
        {
            this.SlevelsUpDown.Select(0, this.SlevelsUpDown.Text.Length);
        }

        private void DeepshadowUpDown_Enter(object sender, EventArgs e)
        {
            this.DeepshadowUpDown.Select(0, this.DeepshadowUpDown.Text.Length);
        }

        /// <summary>
        /// Slider-to-box sync, the pattern every _Scroll handler uses: copy only when the two
        /// differ. Setting the box fires its ValueChanged handler, which finds the pair equal and
        /// does not write back, so the two never loop. This handler is wired only to Scroll, so
        /// code that sets Radius directly does not move the box.
        /// </summary>
        private void Radius_Scroll(Object sender, EventArgs e)
        {
            if ((Decimal)this.Radius.Value != this.RadiusUpDown.Value)
            {
                this.RadiusUpDown.Value = this.Radius.Value;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// Both red controls run 0 to 200, so the copied slider value always fits the box's
        /// Maximum.
        /// </summary>
        private void Redvalue_Scroll(Object sender, EventArgs e)
        {
            if ((Decimal)this.Redvalue.Value != this.RedUpDown.Value)
            {
                this.RedUpDown.Value = this.Redvalue.Value;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// Box-to-slider sync, the pattern every advanced number box uses. After syncing, any
        /// change made while Advanced is shown sets checkBox1, marking the advanced values as
        /// hand-edited so later Basic changes stop overwriting them. Changes that arrive while
        /// Basic is shown, such as those from the Basic cascade or from InitDialogFromToken, leave
        /// the flag alone.
        /// </summary>
        private void RedUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (this.Redvalue.Value != (Int32)this.RedUpDown.Value)
            {
                this.Redvalue.Value = (Int32)this.RedUpDown.Value;
                FinishTokenUpdate();
            }
            if (this.tabControl2.SelectedIndex == 1)
            {
                // Setting an already checked box raises no CheckedChanged, so repeated edits do
                // not re-run the tab switch.
                this.checkBox1.Checked = true;
                FinishTokenUpdate();
            }
        }

        private void Bluevalue_Scroll(Object sender, EventArgs e)
        {
            if ((Decimal)this.Bluevalue.Value != this.BlueUpDown.Value)
            {
                this.BlueUpDown.Value = this.Bluevalue.Value;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// Same sync and Advanced flag rule as RedUpDown_ValueChanged; a Basic edit with a nonzero
        /// amount resets this box to 100.
        /// </summary>
        private void BlueUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (this.Bluevalue.Value != (Int32)this.BlueUpDown.Value)
            {
                this.Bluevalue.Value = (Int32)this.BlueUpDown.Value;
                FinishTokenUpdate();
            }
            if (this.tabControl2.SelectedIndex == 1)
            {
                this.checkBox1.Checked = true;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// Green mask slider sync, the same as Redvalue_Scroll.
        /// </summary>
        private void Greenvalue_Scroll(Object sender, EventArgs e)
        {
            if ((Decimal)this.Greenvalue.Value != this.GreenUpDown.Value)
            {
                this.GreenUpDown.Value = this.Greenvalue.Value;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// Same as BlueUpDown_ValueChanged, for the green mask channel.
        /// </summary>
        private void GreenUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (this.Greenvalue.Value != (Int32)this.GreenUpDown.Value)
            {
                this.Greenvalue.Value = (Int32)this.GreenUpDown.Value;
                FinishTokenUpdate();
            }
            if (this.tabControl2.SelectedIndex == 1)
            {
                this.checkBox1.Checked = true;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// Also runs when the Basic handlers set RadiusUpDown to 12 or 0; those writes happen while
        /// Basic is shown, so the flag check below does not fire for them.
        /// </summary>
        private void RadiusUpDown_ValueChanged(object sender, EventArgs e)
        {
            if ((Decimal)this.Radius.Value != this.RadiusUpDown.Value)
            {
                this.Radius.Value = (Int32)this.RadiusUpDown.Value;
                FinishTokenUpdate();
            }
            if (this.tabControl2.SelectedIndex == 1)
            {
                this.checkBox1.Checked = true;
                FinishTokenUpdate();
            }
        }

        private void Highlights_Scroll(Object sender, EventArgs e)
        {
            if ((Decimal)this.Highlights.Value != this.HighlightsUpDown.Value)
            {
                this.HighlightsUpDown.Value = this.Highlights.Value;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// The box and the slider both run 0 to 200, so the Int32 cast always fits the slider's
        /// Maximum.
        /// </summary>
        private void HighlightsUpDown_ValueChanged(object sender, EventArgs e)
        {
            if ((Decimal)this.Highlights.Value != this.HighlightsUpDown.Value)
            {
                this.Highlights.Value = (Int32)this.HighlightsUpDown.Value;
                FinishTokenUpdate();
            }
            if (this.tabControl2.SelectedIndex == 1)
            {
                this.checkBox1.Checked = true;
                FinishTokenUpdate();
            }
        }

        private void High_T_Scroll(Object sender, EventArgs e)
        {
            if ((Decimal)this.High_T.Value != this.High_TUpDown.Value)
            {
                this.High_TUpDown.Value = this.High_T.Value;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// High_T and its box both run 0 to 100; with smoothing up to 50, the Bsmoothing handler
        /// writes 20 + smoothing here, which gives 20 to 70.
        /// </summary>
        private void High_TUpDown_ValueChanged(object sender, EventArgs e)
        {
            if ((Decimal)this.High_T.Value != this.High_TUpDown.Value)
            {
                this.High_T.Value = (Int32)this.High_TUpDown.Value;
                FinishTokenUpdate();
            }
            if (this.tabControl2.SelectedIndex == 1)
            {
                this.checkBox1.Checked = true;
                FinishTokenUpdate();
            }
        }

        private void Shadows_Scroll(Object sender, EventArgs e)
        {
            if ((Decimal)this.Shadows.Value != this.ShadowsUpDown.Value)
            {
                this.ShadowsUpDown.Value = this.Shadows.Value;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// BshadowsUpDown_ValueChanged sets the Shadows slider before this box, so when this
        /// handler runs for that write the pair already matches and only the flag check is left.
        /// </summary>
        private void ShadowsUpDown_ValueChanged(object sender, EventArgs e)
        {
            if ((Decimal)this.Shadows.Value != this.ShadowsUpDown.Value)
            {
                this.Shadows.Value = (Int32)this.ShadowsUpDown.Value;
                FinishTokenUpdate();
            }
            if (this.tabControl2.SelectedIndex == 1)
            {
                this.checkBox1.Checked = true;
                FinishTokenUpdate();
            }
        }

        private void Shadows_T_Scroll(Object sender, EventArgs e)
        {
            if ((Decimal)this.Shadows_T.Value != this.Shadows_TUpDown.Value)
            {
                this.Shadows_TUpDown.Value = this.Shadows_T.Value;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// Receives 50 + smoothing (50 to 100), or 100, from the Bsmoothing handler.
        /// </summary>
        private void Shadows_TUpDown_ValueChanged(object sender, EventArgs e)
        {
            if ((Decimal)this.Shadows_T.Value != this.Shadows_TUpDown.Value)
            {
                this.Shadows_T.Value = (Int32)this.Shadows_TUpDown.Value;
                FinishTokenUpdate();
            }
            if (this.tabControl2.SelectedIndex == 1)
            {
                this.checkBox1.Checked = true;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// Returns every control to its designer default. Each box assignment fires its
        /// ValueChanged handler, so the Basic cascade can run as well, and because the Basic boxes
        /// are set last, that cascade may overwrite some of the advanced values set just above.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            this.RadiusUpDown.Value = 12;
            this.HighlightsUpDown.Value = 0;
            this.High_TUpDown.Value = 20;
            this.ShadowsUpDown.Value = 100;
            this.Shadows_TUpDown.Value = 100;
            this.RedUpDown.Value = 100;
            this.GreenUpDown.Value = 100;
            this.BlueUpDown.Value = 100;
            this.SlevelsUpDown.Value = 75;
            this.HsaturationUpDown.Value = 0;
            this.SsaturationUpDown.Value = 90;
            this.DeepshadowUpDown.Value = 50;
            this.BshadowsUpDown.Value = 100;
            this.BhighlightsUpDown.Value = 0;
            this.BsmoothingUpDown.Value = 50;
            // Set directly because, when checkBox1 is true, the Basic box handlers return without
            // touching their sliders; Bshadows and Bhighlights also fire their ValueChanged sync
            // here.
            this.Bshadows.Value = 100;
            this.Bhighlights.Value = 0;
            this.Bsmoothing.Value = 50;
            ((EffectPluginConfigToken)EffectToken).Radius = 12;
            ((EffectPluginConfigToken)EffectToken).Redvalue = 100;
            ((EffectPluginConfigToken)EffectToken).Greenvalue = 100;
            ((EffectPluginConfigToken)EffectToken).Bluevalue = 100;
            ((EffectPluginConfigToken)EffectToken).Highlights = 0;
            ((EffectPluginConfigToken)EffectToken).High_T = 20;
            ((EffectPluginConfigToken)EffectToken).Shadows = 100;
            ((EffectPluginConfigToken)EffectToken).Shadows_T = 100;
            ((EffectPluginConfigToken)EffectToken).Slevels = 75;
            ((EffectPluginConfigToken)EffectToken).Hsaturation = 0;
            ((EffectPluginConfigToken)EffectToken).Ssaturation = 90;
            ((EffectPluginConfigToken)EffectToken).Deepshadow = 50;
            // The direct token writes above leave out Bshadows, Bhighlights, Bsmoothing and the
            // two flags.
            FinishTokenUpdate();
        }

        private void EffectPluginConfigDialog_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Slevels runs 0 to 100; the Bsmoothing handler feeds it 100 - smoothing / 2, so values
        /// set from Basic stay between 50 and 100.
        /// </summary>
        private void Slevels_Scroll(Object sender, EventArgs e)
        {
            if ((Decimal)this.Slevels.Value != this.SlevelsUpDown.Value)
            {
                this.SlevelsUpDown.Value = this.Slevels.Value;
                FinishTokenUpdate();
            }
        }

        private void SlevelsUpDown_ValueChanged(object sender, EventArgs e)
        {
            if ((Decimal)this.Slevels.Value != this.SlevelsUpDown.Value)
            {
                this.Slevels.Value = (Int32)this.SlevelsUpDown.Value;
                FinishTokenUpdate();
            }
            if (this.tabControl2.SelectedIndex == 1)
            {
                this.checkBox1.Checked = true;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// Basic highlights set this to highlights * 50 / 100, which covers 0 to 100 of its 0 to
        /// 200 range.
        /// </summary>
        private void Hsaturation_Scroll(Object sender, EventArgs e)
        {
            if ((Decimal)this.Hsaturation.Value != this.HsaturationUpDown.Value)
            {
                this.HsaturationUpDown.Value = this.Hsaturation.Value;
                FinishTokenUpdate();
            }
        }

        private void HsaturationUpDown_ValueChanged(object sender, EventArgs e)
        {
            if ((Decimal)this.Hsaturation.Value != this.HsaturationUpDown.Value)
            {
                this.Hsaturation.Value = (Int32)this.HsaturationUpDown.Value;
                FinishTokenUpdate();
            }
            if (this.tabControl2.SelectedIndex == 1)
            {
                this.checkBox1.Checked = true;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// Basic shadows set this to shadows * 90 / 100, or to 100 once shadows passes 111.
        /// </summary>
        private void Ssaturation_Scroll(Object sender, EventArgs e)
        {
            if ((Decimal)this.Ssaturation.Value != this.SsaturationUpDown.Value)
            {
                this.SsaturationUpDown.Value = this.Ssaturation.Value;
                FinishTokenUpdate();
            }
        }

        private void SsaturationUpDown_ValueChanged(object sender, EventArgs e)
        {
            if ((Decimal)this.Ssaturation.Value != this.SsaturationUpDown.Value)
            {
                this.Ssaturation.Value = (Int32)this.SsaturationUpDown.Value;
                FinishTokenUpdate();
            }
            if (this.tabControl2.SelectedIndex == 1)
            {
                this.checkBox1.Checked = true;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// Set to 100 - smoothing by the Basic smoothing handler, or to 100 when both Basic amounts
        /// are 0.
        /// </summary>
        private void Deepshadow_Scroll(Object sender, EventArgs e)
        {
            if ((Decimal)this.Deepshadow.Value != this.DeepshadowUpDown.Value)
            {
                this.DeepshadowUpDown.Value = this.Deepshadow.Value;
                FinishTokenUpdate();
            }
        }

        private void DeepshadowUpDown_ValueChanged(object sender, EventArgs e)
        {
            if ((Decimal)this.Deepshadow.Value != this.DeepshadowUpDown.Value)
            {
                this.Deepshadow.Value = (Int32)this.DeepshadowUpDown.Value;
                FinishTokenUpdate();
            }
            if (this.tabControl2.SelectedIndex == 1)
            {
                this.checkBox1.Checked = true;
                FinishTokenUpdate();
            }
        }

        private void tabControl2_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wired to both Scroll and ValueChanged, so it also runs when Reset or the box handler
        /// sets the slider in code; the inequality check stops that from looping back.
        /// </summary>
        private void Bshadows_Scroll(Object sender, EventArgs e)
        {
            if ((Decimal)this.Bshadows.Value != this.BshadowsUpDown.Value)
            {
                this.BshadowsUpDown.Value = this.Bshadows.Value;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// Basic shadows cascade. With Basic shown, an edit first clears checkBox1, which also
        /// selects Basic. With Advanced shown, the flag is left as it is, and if it is set the
        /// whole body is skipped so that hand-edited advanced values survive. Otherwise the value B
        /// is copied to its slider and to the advanced shadow amount, and the other advanced
        /// settings are derived from it below.
        /// </summary>
        private void BshadowsUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (this.tabControl2.SelectedIndex == 0)
            {
                this.checkBox1.Checked = false;
            }
            if (this.checkBox1.Checked == false)
            {
                if ((Decimal)this.Bshadows.Value != this.BshadowsUpDown.Value)
                {
                    this.Bshadows.Value = (Int32)this.BshadowsUpDown.Value;
                    FinishTokenUpdate();
                }
                if ((Decimal)this.Shadows.Value != this.BshadowsUpDown.Value)
                {
                    this.Shadows.Value = (Int32)this.BshadowsUpDown.Value;
                    this.ShadowsUpDown.Value = (Int32)this.BshadowsUpDown.Value;
                    FinishTokenUpdate();
                }
                // Shadow saturation follows B * 90 / 100 with integer division: B = 100 gives 90,
                // B = 111 gives 99, and any B above 111 is pinned at 100.
                if (this.BshadowsUpDown.Value > 111)
                {
                    this.SsaturationUpDown.Value = 100;
                    FinishTokenUpdate();
                }
                else
                {
                    if ((Decimal)this.Ssaturation.Value != ((Int32)this.BshadowsUpDown.Value * 90) / 100)
                    {
                        this.SsaturationUpDown.Value = ((Int32)this.BshadowsUpDown.Value * 90) / 100;
                        FinishTokenUpdate();
                    }
                }
                // Any nonzero B puts the radius back to 12 and the colour mask to 100/100/100;
                // with B = 0, those are left as they are.
                if (this.BshadowsUpDown.Value > 0)
                {
                    this.RadiusUpDown.Value = 12;
                    this.RedUpDown.Value = 100;
                    this.GreenUpDown.Value = 100;
                    this.BlueUpDown.Value = 100;
                    FinishTokenUpdate();
                }
                // When both Basic amounts are 0, the radius becomes 0 and deep shadow becomes 100,
                // the Deepshadow slider's maximum.
                if (this.BshadowsUpDown.Value + this.BhighlightsUpDown.Value == 0)
                {
                    this.Radius.Value = 0;
                    this.RadiusUpDown.Value = 0;
                    this.Deepshadow.Value = 100;
                    this.DeepshadowUpDown.Value = 100;
                    FinishTokenUpdate();
                }
            }
        }

        /// <summary>
        /// Same dual wiring and loop guard as Bshadows_Scroll.
        /// </summary>
        private void Bhighlights_Scroll(Object sender, EventArgs e)
        {
            if ((Decimal)this.Bhighlights.Value != this.BhighlightsUpDown.Value)
            {
                this.BhighlightsUpDown.Value = this.Bhighlights.Value;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// Highlights counterpart of BshadowsUpDown_ValueChanged, with the same checkBox1 gate; the
        /// value H goes to the Bhighlights slider and to the advanced highlight amount.
        /// </summary>
        private void BhighlightsUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (this.tabControl2.SelectedIndex == 0)
            {
                this.checkBox1.Checked = false;
            }
            if (this.checkBox1.Checked == false)
            {
                if ((Decimal)this.Bhighlights.Value != this.BhighlightsUpDown.Value)
                {
                    this.Bhighlights.Value = (Int32)this.BhighlightsUpDown.Value;
                    FinishTokenUpdate();
                }
                if ((Decimal)this.Highlights.Value != this.BhighlightsUpDown.Value)
                {
                    this.Highlights.Value = (Int32)this.BhighlightsUpDown.Value;
                    this.HighlightsUpDown.Value = (Int32)this.BhighlightsUpDown.Value;
                    FinishTokenUpdate();
                }
                // Highlight saturation is H * 50 / 100, truncated when stored: H = 37 gives 18,
                // and H = 200 gives 100.
                if ((Decimal)this.Hsaturation.Value != ((this.BhighlightsUpDown.Value * 50) / 100))
                {
                    this.HsaturationUpDown.Value = ((Int32)this.BhighlightsUpDown.Value * 50) / 100;
                    FinishTokenUpdate();
                }
                // For any nonzero H, applies the same radius and colour-mask reset as the shadows
                // handler.
                if (this.BhighlightsUpDown.Value > 0)
                {
                    this.RadiusUpDown.Value = 12;
                    this.RedUpDown.Value = 100;
                    this.GreenUpDown.Value = 100;
                    this.BlueUpDown.Value = 100;
                    FinishTokenUpdate();
                }
                // Same zero case as the shadows handler; here only the radius box is set, and its
                // ValueChanged handler moves the slider.
                if (this.BhighlightsUpDown.Value + this.BshadowsUpDown.Value == 0)
                {
                    this.RadiusUpDown.Value = 0;
                    this.Deepshadow.Value = 100;
                    this.DeepshadowUpDown.Value = 100;
                    FinishTokenUpdate();
                }
            }
        }

        /// <summary>
        /// Wired only to Scroll, unlike the other two Basic sliders, so setting Bsmoothing in code
        /// does not move its box.
        /// </summary>
        private void Bsmoothing_Scroll(Object sender, EventArgs e)
        {
            if ((Decimal)this.Bsmoothing.Value != this.BsmoothingUpDown.Value)
            {
                this.BsmoothingUpDown.Value = this.Bsmoothing.Value;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// Basic smoothing cascade, gated by checkBox1 like the other Basic handlers. From
        /// smoothing S (0 to 100), it derives Slevels = 100 - S / 2 with integer division and
        /// Deepshadow = 100 - S: S = 50 gives 75 and 50, the designer defaults, and S = 0 gives 100
        /// and 100.
        /// </summary>
        private void BsmoothingUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (this.tabControl2.SelectedIndex == 0)
            {
                this.checkBox1.Checked = false;
            }
            if (this.checkBox1.Checked == false)
            {
                if ((Decimal)this.Bsmoothing.Value != this.BsmoothingUpDown.Value)
                {
                    this.Bsmoothing.Value = (Int32)this.BsmoothingUpDown.Value;
                    FinishTokenUpdate();
                }
                if ((Decimal)this.Slevels.Value != (100 - (this.BsmoothingUpDown.Value / 2)))
                {
                    this.SlevelsUpDown.Value = 100 - ((Int32)this.BsmoothingUpDown.Value / 2);
                    FinishTokenUpdate();
                }
                if ((Decimal)this.Deepshadow.Value != (100 - this.BsmoothingUpDown.Value))
                {
                    this.Deepshadow.Value = 100 - (Int32)this.BsmoothingUpDown.Value;
                    this.DeepshadowUpDown.Value = 100 - (Int32)this.BsmoothingUpDown.Value;
                    FinishTokenUpdate();
                }
                // Tonal ranges: up to S = 50 they are Shadows_T = 50 + S and High_T = 20 + S (S =
                // 0 gives 50 and 20, S = 50 gives 100 and 70); above 50 they stay at 100 and 70,
                // so Shadows_T never passes its maximum of 100. The test reads the slider, which
                // the first step has just made equal to the box.
                if (this.Bsmoothing.Value > 50)
                {
                    this.Shadows_TUpDown.Value = 100;
                    this.High_T.Value = 70;
                    this.High_TUpDown.Value = 70;
                    FinishTokenUpdate();
                }
                else
                {
                    if ((Decimal)this.Shadows_T.Value != (50 + this.BsmoothingUpDown.Value))
                    {
                        this.Shadows_TUpDown.Value = 50 + (Int32)this.BsmoothingUpDown.Value;
                        FinishTokenUpdate();
                    }
                    if ((Decimal)this.High_T.Value != (20 + this.BsmoothingUpDown.Value))
                    {
                        this.High_TUpDown.Value = 20 + (Int32)this.BsmoothingUpDown.Value;
                        FinishTokenUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the outer tab in step with the mode flag: false shows Basic and true shows
        /// Advanced. Clicking the Advanced tab alone does not set the flag; it becomes true when an
        /// advanced box changes while Advanced is shown, or when a restored token sets it.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBox1.Checked == false)
            {
                this.tabControl2.SelectedIndex = 0;
                FinishTokenUpdate();
            }
            else
            {
                this.tabControl2.SelectedIndex = 1;
                FinishTokenUpdate();
            }
        }

        /// <summary>
        /// Clears checkBox2 while the Review button is held and passes the change through
        /// FinishTokenUpdate, so the token picks it up at once.
        /// </summary>
        private void Buttonreview_MouseDown(Object sender, MouseEventArgs e)
        {
            this.checkBox2.Checked = false;
            FinishTokenUpdate();
        }

        /// <summary>
        /// Restores checkBox2 on release and moves focus to OK, so the Review button, which has
        /// TabStop false, does not keep the focus after the click.
        /// </summary>
        private void Buttonreview_MouseUp(Object sender, MouseEventArgs e)
        {
            this.checkBox2.Checked = true;
            this.buttonOK.Focus();
            FinishTokenUpdate();
        }
    }
}
