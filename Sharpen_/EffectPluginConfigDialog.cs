/*
 * Builds the Sharpen+ settings window for a Paint.NET effect and moves its values between the
 * controls and an EffectPluginConfigToken. Each of the twelve settings is a TrackBar paired with a
 * NumericUpDown over the same range. The spin boxes are what InitTokenFromDialog reads and what
 * InitDialogFromToken writes, and their ValueChanged handlers move the sliders along with them.
 * Every user change ends in FinishTokenUpdate, so the token follows the controls while the dialog
 * is open. OK runs that update once more and closes with DialogResult.OK, while Cancel only
 * closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PaintDotNet.Effects;

namespace Sharpen_
{
    /// <summary>
    /// Settings of Sharpen+: each value of the token is a slider with a spin box beside it, as in
    /// the Shadow / Highlight Recovery dialog. checkBox1 is the token's render switch; it stays
    /// hidden and is cleared only while the Review button is held, so OK always sharpens.
    /// </summary>
    public class EffectPluginConfigDialog
        : EffectConfigDialog
    {
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Radius slider; it and RadiusUpDown both run from 1 to 100, the only pair whose minimum
        /// is not 0.
        /// </summary>
        private System.Windows.Forms.TrackBar Radius;
        private System.Windows.Forms.NumericUpDown RadiusUpDown;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Amount pair runs from 0 to 500.
        /// </summary>
        private System.Windows.Forms.TrackBar Amount;
        private System.Windows.Forms.NumericUpDown AmountUpDown;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Threshold pair runs from 0 to 1000, the widest range in the dialog.
        /// </summary>
        private System.Windows.Forms.TrackBar Threshold;
        private System.Windows.Forms.NumericUpDown ThresholdUpDown;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Dark, Bright, Highlights, Shadows and the three colour pairs all run from 0 to 200.
        /// </summary>
        private System.Windows.Forms.TrackBar Dark;
        private System.Windows.Forms.NumericUpDown DarkUpDown;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TrackBar Bright;
        private System.Windows.Forms.NumericUpDown BrightUpDown;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TrackBar Highlights;
        private System.Windows.Forms.NumericUpDown HighlightsUpDown;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// High_T and Shadows_T pairs run from 0 to 100.
        /// </summary>
        private System.Windows.Forms.TrackBar High_T;
        private System.Windows.Forms.NumericUpDown High_TUpDown;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TrackBar Shadows;
        private System.Windows.Forms.NumericUpDown ShadowsUpDown;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TrackBar Shadows_T;
        private System.Windows.Forms.NumericUpDown Shadows_TUpDown;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TrackBar Redvalue;
        private System.Windows.Forms.NumericUpDown RedUpDown;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TrackBar Greenvalue;
        private System.Windows.Forms.NumericUpDown GreenUpDown;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TrackBar Bluevalue;
        private System.Windows.Forms.NumericUpDown BlueUpDown;
        /// <summary>
        /// Starts Checked, is not Visible and has TabStop false, so its state changes only through
        /// the Review handlers or InitDialogFromToken.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox1;
        /// <summary>
        /// Has TabStop false and no Click handler; it acts only on mouse press and release.
        /// </summary>
        private System.Windows.Forms.Button Buttonreview;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        public EffectPluginConfigDialog()
        {
            // Creates every control; the token methods below dereference these fields, so they can
            // only run after this call.
            this.InitializeComponent();
        }

        protected override void InitialInitToken()
        {
            // Fresh token whose starting values come from EffectPluginConfigToken's own
            // constructor, not from the controls.
            this.theEffectToken = new EffectPluginConfigToken();
        }

        protected override void InitTokenFromDialog()
        {
            // The cast throws InvalidCastException if the base class holds a token of any other
            // type.
            EffectPluginConfigToken token = (EffectPluginConfigToken)EffectToken;
            // Values come from the spin boxes, not the sliders, and the handlers keep the two
            // equal. The (Int32) cast drops any fraction of the decimal, so 2.7 would become 2.
            token.Radius = (Int32)this.RadiusUpDown.Value;
            token.Amount = (Int32)this.AmountUpDown.Value;
            token.Threshold = (Int32)this.ThresholdUpDown.Value;
            token.Dark = (Int32)this.DarkUpDown.Value;
            token.Bright = (Int32)this.BrightUpDown.Value;
            token.Highlights = (Int32)this.HighlightsUpDown.Value;
            token.High_T = (Int32)this.High_TUpDown.Value;
            token.Shadows = (Int32)this.ShadowsUpDown.Value;
            token.Shadows_T = (Int32)this.Shadows_TUpDown.Value;
            token.Redvalue = (Int32)this.RedUpDown.Value;
            token.Greenvalue = (Int32)this.GreenUpDown.Value;
            token.Bluevalue = (Int32)this.BlueUpDown.Value;
            // Copies the hidden switch, which Review clears only while it is held down.
            token.checkBox1 = this.checkBox1.Checked;
        }

        protected override void InitDialogFromToken(EffectConfigToken effectToken)
        {
            // Same cast rule as in InitTokenFromDialog: a token of any other type throws here.
            EffectPluginConfigToken token = (EffectPluginConfigToken)effectToken;
            // Each assignment raises ValueChanged when the value differs, which moves the matching
            // slider and calls FinishTokenUpdate. NumericUpDown throws ArgumentOutOfRangeException
            // outside Minimum and Maximum, so every token field must lie in its pair's range; a
            // Radius of 0 would fail here.
            this.RadiusUpDown.Value = token.Radius;
            this.AmountUpDown.Value = token.Amount;
            this.ThresholdUpDown.Value = token.Threshold;
            this.DarkUpDown.Value = token.Dark;
            this.BrightUpDown.Value = token.Bright;
            this.HighlightsUpDown.Value = token.Highlights;
            this.High_TUpDown.Value = token.High_T;
            this.ShadowsUpDown.Value = token.Shadows;
            this.Shadows_TUpDown.Value = token.Shadows_T;
            this.RedUpDown.Value = token.Redvalue;
            this.GreenUpDown.Value = token.Greenvalue;
            this.BlueUpDown.Value = token.Bluevalue;
            // Nothing on screen shows this box, so its state is seen only through what it does to
            // the token.
            this.checkBox1.Checked = token.checkBox1;
        }

        /// <summary>
        /// Lays the rows out 32 pixels apart, with the label at x 8, the slider at x 130 and the
        /// spin box at x 336. BeginInit/EndInit and SuspendLayout wrap the settings so ranges and
        /// values take effect together. Radius alone starts at 1 because its minimum is 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.Radius = new System.Windows.Forms.TrackBar();
            this.RadiusUpDown = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.Amount = new System.Windows.Forms.TrackBar();
            this.AmountUpDown = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.Threshold = new System.Windows.Forms.TrackBar();
            this.ThresholdUpDown = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.Dark = new System.Windows.Forms.TrackBar();
            this.DarkUpDown = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.Bright = new System.Windows.Forms.TrackBar();
            this.BrightUpDown = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.Highlights = new System.Windows.Forms.TrackBar();
            this.HighlightsUpDown = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.High_T = new System.Windows.Forms.TrackBar();
            this.High_TUpDown = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.Shadows = new System.Windows.Forms.TrackBar();
            this.ShadowsUpDown = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.Shadows_T = new System.Windows.Forms.TrackBar();
            this.Shadows_TUpDown = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.Redvalue = new System.Windows.Forms.TrackBar();
            this.RedUpDown = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.Greenvalue = new System.Windows.Forms.TrackBar();
            this.GreenUpDown = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.Bluevalue = new System.Windows.Forms.TrackBar();
            this.BlueUpDown = new System.Windows.Forms.NumericUpDown();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.Buttonreview = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.Radius)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RadiusUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Amount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AmountUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Threshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ThresholdUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Dark)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DarkUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Bright)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BrightUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Highlights)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HighlightsUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.High_T)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.High_TUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Shadows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShadowsUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Shadows_T)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Shadows_TUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Redvalue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RedUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Greenvalue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GreenUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Bluevalue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BlueUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Radius";
            // 
            // Radius
            // 
            this.Radius.AutoSize = false;
            this.Radius.Location = new System.Drawing.Point(130, 8);
            this.Radius.Maximum = 100;
            this.Radius.Minimum = 1;
            this.Radius.Name = "Radius";
            this.Radius.Size = new System.Drawing.Size(200, 24);
            this.Radius.TabIndex = 1;
            this.Radius.TickStyle = System.Windows.Forms.TickStyle.None;
            this.Radius.Value = 1;
            this.Radius.Scroll += new System.EventHandler(this.Radius_Scroll);
            // 
            // RadiusUpDown
            // 
            this.RadiusUpDown.Location = new System.Drawing.Point(336, 10);
            this.RadiusUpDown.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.RadiusUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.RadiusUpDown.Name = "RadiusUpDown";
            this.RadiusUpDown.Size = new System.Drawing.Size(56, 20);
            this.RadiusUpDown.TabIndex = 2;
            this.RadiusUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.RadiusUpDown.ValueChanged += new System.EventHandler(this.RadiusUpDown_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Amount";
            // 
            // Amount
            // 
            this.Amount.AutoSize = false;
            this.Amount.Location = new System.Drawing.Point(130, 40);
            this.Amount.Maximum = 500;
            this.Amount.Name = "Amount";
            this.Amount.Size = new System.Drawing.Size(200, 24);
            this.Amount.TabIndex = 4;
            this.Amount.TickStyle = System.Windows.Forms.TickStyle.None;
            this.Amount.Scroll += new System.EventHandler(this.Amount_Scroll);
            // 
            // AmountUpDown
            // 
            this.AmountUpDown.Location = new System.Drawing.Point(336, 42);
            this.AmountUpDown.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.AmountUpDown.Name = "AmountUpDown";
            this.AmountUpDown.Size = new System.Drawing.Size(56, 20);
            this.AmountUpDown.TabIndex = 5;
            this.AmountUpDown.ValueChanged += new System.EventHandler(this.AmountUpDown_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Threshold";
            // 
            // Threshold
            // 
            this.Threshold.AutoSize = false;
            this.Threshold.Location = new System.Drawing.Point(130, 72);
            this.Threshold.Maximum = 1000;
            this.Threshold.Name = "Threshold";
            this.Threshold.Size = new System.Drawing.Size(200, 24);
            this.Threshold.TabIndex = 7;
            this.Threshold.TickStyle = System.Windows.Forms.TickStyle.None;
            this.Threshold.Scroll += new System.EventHandler(this.Threshold_Scroll);
            // 
            // ThresholdUpDown
            // 
            this.ThresholdUpDown.Location = new System.Drawing.Point(336, 74);
            this.ThresholdUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.ThresholdUpDown.Name = "ThresholdUpDown";
            this.ThresholdUpDown.Size = new System.Drawing.Size(56, 20);
            this.ThresholdUpDown.TabIndex = 8;
            this.ThresholdUpDown.ValueChanged += new System.EventHandler(this.ThresholdUpDown_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Dark Strength";
            // 
            // Dark
            // 
            this.Dark.AutoSize = false;
            this.Dark.Location = new System.Drawing.Point(130, 104);
            this.Dark.Maximum = 200;
            this.Dark.Name = "Dark";
            this.Dark.Size = new System.Drawing.Size(200, 24);
            this.Dark.TabIndex = 10;
            this.Dark.TickStyle = System.Windows.Forms.TickStyle.None;
            this.Dark.Scroll += new System.EventHandler(this.Dark_Scroll);
            // 
            // DarkUpDown
            // 
            this.DarkUpDown.Location = new System.Drawing.Point(336, 106);
            this.DarkUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.DarkUpDown.Name = "DarkUpDown";
            this.DarkUpDown.Size = new System.Drawing.Size(56, 20);
            this.DarkUpDown.TabIndex = 11;
            this.DarkUpDown.ValueChanged += new System.EventHandler(this.DarkUpDown_ValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 140);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(79, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Bright Strength";
            // 
            // Bright
            // 
            this.Bright.AutoSize = false;
            this.Bright.Location = new System.Drawing.Point(130, 136);
            this.Bright.Maximum = 200;
            this.Bright.Name = "Bright";
            this.Bright.Size = new System.Drawing.Size(200, 24);
            this.Bright.TabIndex = 13;
            this.Bright.TickStyle = System.Windows.Forms.TickStyle.None;
            this.Bright.Scroll += new System.EventHandler(this.Bright_Scroll);
            // 
            // BrightUpDown
            // 
            this.BrightUpDown.Location = new System.Drawing.Point(336, 138);
            this.BrightUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.BrightUpDown.Name = "BrightUpDown";
            this.BrightUpDown.Size = new System.Drawing.Size(56, 20);
            this.BrightUpDown.TabIndex = 14;
            this.BrightUpDown.ValueChanged += new System.EventHandler(this.BrightUpDown_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 172);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "Highlights";
            // 
            // Highlights
            // 
            this.Highlights.AutoSize = false;
            this.Highlights.Location = new System.Drawing.Point(130, 168);
            this.Highlights.Maximum = 200;
            this.Highlights.Name = "Highlights";
            this.Highlights.Size = new System.Drawing.Size(200, 24);
            this.Highlights.TabIndex = 16;
            this.Highlights.TickStyle = System.Windows.Forms.TickStyle.None;
            this.Highlights.Scroll += new System.EventHandler(this.Highlights_Scroll);
            // 
            // HighlightsUpDown
            // 
            this.HighlightsUpDown.Location = new System.Drawing.Point(336, 170);
            this.HighlightsUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.HighlightsUpDown.Name = "HighlightsUpDown";
            this.HighlightsUpDown.Size = new System.Drawing.Size(56, 20);
            this.HighlightsUpDown.TabIndex = 17;
            this.HighlightsUpDown.ValueChanged += new System.EventHandler(this.HighlightsUpDown_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 204);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(78, 13);
            this.label7.TabIndex = 18;
            this.label7.Text = "Highlight Edge";
            // 
            // High_T
            // 
            this.High_T.AutoSize = false;
            this.High_T.Location = new System.Drawing.Point(130, 200);
            this.High_T.Maximum = 100;
            this.High_T.Name = "High_T";
            this.High_T.Size = new System.Drawing.Size(200, 24);
            this.High_T.TabIndex = 19;
            this.High_T.TickStyle = System.Windows.Forms.TickStyle.None;
            this.High_T.Scroll += new System.EventHandler(this.High_T_Scroll);
            // 
            // High_TUpDown
            // 
            this.High_TUpDown.Location = new System.Drawing.Point(336, 202);
            this.High_TUpDown.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.High_TUpDown.Name = "High_TUpDown";
            this.High_TUpDown.Size = new System.Drawing.Size(56, 20);
            this.High_TUpDown.TabIndex = 20;
            this.High_TUpDown.ValueChanged += new System.EventHandler(this.High_TUpDown_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 236);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(46, 13);
            this.label8.TabIndex = 21;
            this.label8.Text = "Shadows";
            // 
            // Shadows
            // 
            this.Shadows.AutoSize = false;
            this.Shadows.Location = new System.Drawing.Point(130, 232);
            this.Shadows.Maximum = 200;
            this.Shadows.Name = "Shadows";
            this.Shadows.Size = new System.Drawing.Size(200, 24);
            this.Shadows.TabIndex = 22;
            this.Shadows.TickStyle = System.Windows.Forms.TickStyle.None;
            this.Shadows.Scroll += new System.EventHandler(this.Shadows_Scroll);
            // 
            // ShadowsUpDown
            // 
            this.ShadowsUpDown.Location = new System.Drawing.Point(336, 234);
            this.ShadowsUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.ShadowsUpDown.Name = "ShadowsUpDown";
            this.ShadowsUpDown.Size = new System.Drawing.Size(56, 20);
            this.ShadowsUpDown.TabIndex = 23;
            this.ShadowsUpDown.ValueChanged += new System.EventHandler(this.ShadowsUpDown_ValueChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 268);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(68, 13);
            this.label9.TabIndex = 24;
            this.label9.Text = "Shadow Edge";
            // 
            // Shadows_T
            // 
            this.Shadows_T.AutoSize = false;
            this.Shadows_T.Location = new System.Drawing.Point(130, 264);
            this.Shadows_T.Maximum = 100;
            this.Shadows_T.Name = "Shadows_T";
            this.Shadows_T.Size = new System.Drawing.Size(200, 24);
            this.Shadows_T.TabIndex = 25;
            this.Shadows_T.TickStyle = System.Windows.Forms.TickStyle.None;
            this.Shadows_T.Scroll += new System.EventHandler(this.Shadows_T_Scroll);
            // 
            // Shadows_TUpDown
            // 
            this.Shadows_TUpDown.Location = new System.Drawing.Point(336, 266);
            this.Shadows_TUpDown.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.Shadows_TUpDown.Name = "Shadows_TUpDown";
            this.Shadows_TUpDown.Size = new System.Drawing.Size(56, 20);
            this.Shadows_TUpDown.TabIndex = 26;
            this.Shadows_TUpDown.ValueChanged += new System.EventHandler(this.Shadows_TUpDown_ValueChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 300);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(27, 13);
            this.label10.TabIndex = 27;
            this.label10.Text = "Red";
            // 
            // Redvalue
            // 
            this.Redvalue.AutoSize = false;
            this.Redvalue.Location = new System.Drawing.Point(130, 296);
            this.Redvalue.Maximum = 200;
            this.Redvalue.Name = "Redvalue";
            this.Redvalue.Size = new System.Drawing.Size(200, 24);
            this.Redvalue.TabIndex = 28;
            this.Redvalue.TickStyle = System.Windows.Forms.TickStyle.None;
            this.Redvalue.Scroll += new System.EventHandler(this.Redvalue_Scroll);
            // 
            // RedUpDown
            // 
            this.RedUpDown.Location = new System.Drawing.Point(336, 298);
            this.RedUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.RedUpDown.Name = "RedUpDown";
            this.RedUpDown.Size = new System.Drawing.Size(56, 20);
            this.RedUpDown.TabIndex = 29;
            this.RedUpDown.ValueChanged += new System.EventHandler(this.RedUpDown_ValueChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(8, 332);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(36, 13);
            this.label11.TabIndex = 30;
            this.label11.Text = "Green";
            // 
            // Greenvalue
            // 
            this.Greenvalue.AutoSize = false;
            this.Greenvalue.Location = new System.Drawing.Point(130, 328);
            this.Greenvalue.Maximum = 200;
            this.Greenvalue.Name = "Greenvalue";
            this.Greenvalue.Size = new System.Drawing.Size(200, 24);
            this.Greenvalue.TabIndex = 31;
            this.Greenvalue.TickStyle = System.Windows.Forms.TickStyle.None;
            this.Greenvalue.Scroll += new System.EventHandler(this.Greenvalue_Scroll);
            // 
            // GreenUpDown
            // 
            this.GreenUpDown.Location = new System.Drawing.Point(336, 330);
            this.GreenUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.GreenUpDown.Name = "GreenUpDown";
            this.GreenUpDown.Size = new System.Drawing.Size(56, 20);
            this.GreenUpDown.TabIndex = 32;
            this.GreenUpDown.ValueChanged += new System.EventHandler(this.GreenUpDown_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 364);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(28, 13);
            this.label12.TabIndex = 33;
            this.label12.Text = "Blue";
            // 
            // Bluevalue
            // 
            this.Bluevalue.AutoSize = false;
            this.Bluevalue.Location = new System.Drawing.Point(130, 360);
            this.Bluevalue.Maximum = 200;
            this.Bluevalue.Name = "Bluevalue";
            this.Bluevalue.Size = new System.Drawing.Size(200, 24);
            this.Bluevalue.TabIndex = 34;
            this.Bluevalue.TickStyle = System.Windows.Forms.TickStyle.None;
            this.Bluevalue.Scroll += new System.EventHandler(this.Bluevalue_Scroll);
            // 
            // BlueUpDown
            // 
            this.BlueUpDown.Location = new System.Drawing.Point(336, 362);
            this.BlueUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.BlueUpDown.Name = "BlueUpDown";
            this.BlueUpDown.Size = new System.Drawing.Size(56, 20);
            this.BlueUpDown.TabIndex = 35;
            this.BlueUpDown.ValueChanged += new System.EventHandler(this.BlueUpDown_ValueChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(8, 396);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(80, 17);
            this.checkBox1.TabIndex = 39;
            this.checkBox1.TabStop = false;
            this.checkBox1.Text = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            // 
            // Buttonreview
            // 
            this.Buttonreview.Location = new System.Drawing.Point(155, 392);
            this.Buttonreview.Name = "Buttonreview";
            this.Buttonreview.Size = new System.Drawing.Size(75, 23);
            this.Buttonreview.TabIndex = 36;
            this.Buttonreview.TabStop = false;
            this.Buttonreview.Text = "Review";
            this.Buttonreview.UseVisualStyleBackColor = true;
            this.Buttonreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Buttonreview_MouseDown);
            this.Buttonreview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Buttonreview_MouseUp);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(236, 392);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 37;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(317, 392);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 38;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // EffectPluginConfigDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(400, 424);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Radius);
            this.Controls.Add(this.RadiusUpDown);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Amount);
            this.Controls.Add(this.AmountUpDown);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.Threshold);
            this.Controls.Add(this.ThresholdUpDown);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.Dark);
            this.Controls.Add(this.DarkUpDown);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.Bright);
            this.Controls.Add(this.BrightUpDown);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.Highlights);
            this.Controls.Add(this.HighlightsUpDown);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.High_T);
            this.Controls.Add(this.High_TUpDown);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.Shadows);
            this.Controls.Add(this.ShadowsUpDown);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.Shadows_T);
            this.Controls.Add(this.Shadows_TUpDown);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.Redvalue);
            this.Controls.Add(this.RedUpDown);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.Greenvalue);
            this.Controls.Add(this.GreenUpDown);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.Bluevalue);
            this.Controls.Add(this.BlueUpDown);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.Buttonreview);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EffectPluginConfigDialog";
            this.Text = "Sharpen+";
            ((System.ComponentModel.ISupportInitialize)(this.Radius)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RadiusUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Amount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AmountUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Threshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ThresholdUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Dark)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DarkUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Bright)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BrightUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Highlights)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HighlightsUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.High_T)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.High_TUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Shadows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShadowsUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Shadows_T)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Shadows_TUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Redvalue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RedUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Greenvalue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GreenUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Bluevalue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BlueUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Runs the same base-class token update as every slider move, so the token matches the
            // controls when the dialog closes.
            FinishTokenUpdate();
            // Enter also reaches this handler, because the form's AcceptButton is buttonOK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Sets no DialogResult and makes no token update here; Escape also lands here because
            // the form's CancelButton is buttonCancel.
            this.Close();
        }

        /// <summary>
        /// Slider and spin box mirror each other. The inequality checks stop the Scroll and
        /// ValueChanged handlers from re-entering each other endlessly; each pair shares one range.
        /// </summary>
        private void Radius_Scroll(object sender, EventArgs e)
        {
            // Trace: dragging Radius from 4 to 9 sets RadiusUpDown to 9. Its ValueChanged finds
            // the slider already at 9, skips the write and calls FinishTokenUpdate, and then
            // FinishTokenUpdate runs a second time back here. When both already match, nothing
            // happens.
            if ((Decimal)this.Radius.Value != this.RadiusUpDown.Value)
            {
                this.RadiusUpDown.Value = this.Radius.Value;
                FinishTokenUpdate();
            }
        }

        private void RadiusUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Typing or arrowing in the spin box lands here. Writing TrackBar.Value from code
            // raises no Scroll, so the slider side does not call back. FinishTokenUpdate runs even
            // when no slider write is needed, as on the Scroll path.
            if (this.Radius.Value != (Int32)this.RadiusUpDown.Value)
            {
                this.Radius.Value = (Int32)this.RadiusUpDown.Value;
            }
            FinishTokenUpdate();
        }

        private void Amount_Scroll(object sender, EventArgs e)
        {
            // Same mirror as Radius, over 0 to 500; a slider at 250 puts 250 in AmountUpDown.
            if ((Decimal)this.Amount.Value != this.AmountUpDown.Value)
            {
                this.AmountUpDown.Value = this.Amount.Value;
                FinishTokenUpdate();
            }
        }

        private void AmountUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Setting the slider from the spin box never goes past 500, because both controls
            // share that Maximum.
            if (this.Amount.Value != (Int32)this.AmountUpDown.Value)
            {
                this.Amount.Value = (Int32)this.AmountUpDown.Value;
            }
            FinishTokenUpdate();
        }

        private void Threshold_Scroll(object sender, EventArgs e)
        {
            if ((Decimal)this.Threshold.Value != this.ThresholdUpDown.Value)
            {
                this.ThresholdUpDown.Value = this.Threshold.Value;
                FinishTokenUpdate();
            }
        }

        private void ThresholdUpDown_ValueChanged(object sender, EventArgs e)
        {
            // A typed 1000 passes straight to the slider, since both Threshold controls stop at
            // 1000.
            if (this.Threshold.Value != (Int32)this.ThresholdUpDown.Value)
            {
                this.Threshold.Value = (Int32)this.ThresholdUpDown.Value;
            }
            FinishTokenUpdate();
        }

        private void Dark_Scroll(object sender, EventArgs e)
        {
            if ((Decimal)this.Dark.Value != this.DarkUpDown.Value)
            {
                this.DarkUpDown.Value = this.Dark.Value;
                FinishTokenUpdate();
            }
        }

        private void DarkUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Dark mirrors the spin box the same way, within 0 to 200.
            if (this.Dark.Value != (Int32)this.DarkUpDown.Value)
            {
                this.Dark.Value = (Int32)this.DarkUpDown.Value;
            }
            FinishTokenUpdate();
        }

        private void Bright_Scroll(object sender, EventArgs e)
        {
            if ((Decimal)this.Bright.Value != this.BrightUpDown.Value)
            {
                this.BrightUpDown.Value = this.Bright.Value;
                FinishTokenUpdate();
            }
        }

        private void BrightUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (this.Bright.Value != (Int32)this.BrightUpDown.Value)
            {
                this.Bright.Value = (Int32)this.BrightUpDown.Value;
            }
            FinishTokenUpdate();
        }

        private void Highlights_Scroll(object sender, EventArgs e)
        {
            if ((Decimal)this.Highlights.Value != this.HighlightsUpDown.Value)
            {
                this.HighlightsUpDown.Value = this.Highlights.Value;
                FinishTokenUpdate();
            }
        }

        private void HighlightsUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (this.Highlights.Value != (Int32)this.HighlightsUpDown.Value)
            {
                this.Highlights.Value = (Int32)this.HighlightsUpDown.Value;
            }
            FinishTokenUpdate();
        }

        private void High_T_Scroll(object sender, EventArgs e)
        {
            // Highlight Edge slider is limited to 0 to 100, half the span of the strength sliders
            // next to it.
            if ((Decimal)this.High_T.Value != this.High_TUpDown.Value)
            {
                this.High_TUpDown.Value = this.High_T.Value;
                FinishTokenUpdate();
            }
        }

        private void High_TUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (this.High_T.Value != (Int32)this.High_TUpDown.Value)
            {
                this.High_T.Value = (Int32)this.High_TUpDown.Value;
            }
            FinishTokenUpdate();
        }

        private void Shadows_Scroll(object sender, EventArgs e)
        {
            if ((Decimal)this.Shadows.Value != this.ShadowsUpDown.Value)
            {
                this.ShadowsUpDown.Value = this.Shadows.Value;
                FinishTokenUpdate();
            }
        }

        private void ShadowsUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (this.Shadows.Value != (Int32)this.ShadowsUpDown.Value)
            {
                this.Shadows.Value = (Int32)this.ShadowsUpDown.Value;
            }
            FinishTokenUpdate();
        }

        private void Shadows_T_Scroll(object sender, EventArgs e)
        {
            if ((Decimal)this.Shadows_T.Value != this.Shadows_TUpDown.Value)
            {
                // Shadow Edge follows the same 0 to 100 limit as Highlight Edge.
                this.Shadows_TUpDown.Value = this.Shadows_T.Value;
                FinishTokenUpdate();
            }
        }

        private void Shadows_TUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (this.Shadows_T.Value != (Int32)this.Shadows_TUpDown.Value)
            {
                this.Shadows_T.Value = (Int32)this.Shadows_TUpDown.Value;
            }
            FinishTokenUpdate();
        }

        private void Redvalue_Scroll(object sender, EventArgs e)
        {
            if ((Decimal)this.Redvalue.Value != this.RedUpDown.Value)
            {
                // The colour pairs work like the others; each channel is set on its own within 0
                // to 200.
                this.RedUpDown.Value = this.Redvalue.Value;
                FinishTokenUpdate();
            }
        }

        private void RedUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (this.Redvalue.Value != (Int32)this.RedUpDown.Value)
            {
                this.Redvalue.Value = (Int32)this.RedUpDown.Value;
            }
            FinishTokenUpdate();
        }

        private void Greenvalue_Scroll(object sender, EventArgs e)
        {
            if ((Decimal)this.Greenvalue.Value != this.GreenUpDown.Value)
            {
                this.GreenUpDown.Value = this.Greenvalue.Value;
                FinishTokenUpdate();
            }
        }

        private void GreenUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (this.Greenvalue.Value != (Int32)this.GreenUpDown.Value)
            {
                this.Greenvalue.Value = (Int32)this.GreenUpDown.Value;
            }
            FinishTokenUpdate();
        }

        private void Bluevalue_Scroll(object sender, EventArgs e)
        {
            // Blue is the last pair; its slider value goes into BlueUpDown, which then raises its
            // own ValueChanged.
            if ((Decimal)this.Bluevalue.Value != this.BlueUpDown.Value)
            {
                this.BlueUpDown.Value = this.Bluevalue.Value;
                FinishTokenUpdate();
            }
        }

        private void BlueUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Ends with FinishTokenUpdate, so the blue value reaches the token even when the
            // slider already matched.
            if (this.Bluevalue.Value != (Int32)this.BlueUpDown.Value)
            {
                this.Bluevalue.Value = (Int32)this.BlueUpDown.Value;
            }
            FinishTokenUpdate();
        }

        /// <summary>
        /// Wired to MouseDown. Clearing checkBox1 while the button is held shows the picture
        /// unsharpened, for comparison; MouseUp sets it again.
        /// </summary>
        private void Buttonreview_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse button triggers this, because e.Button is not checked. Keyboard presses do
            // not, because only the mouse events are wired.
            this.checkBox1.Checked = false;
            // Sends the cleared flag out through the same token update the sliders use.
            FinishTokenUpdate();
        }

        /// <summary>
        /// MouseUp restores checkBox1 and moves focus to OK so the Review button does not keep
        /// focus.
        /// </summary>
        private void Buttonreview_MouseUp(object sender, MouseEventArgs e)
        {
            // The flag is set back before the update, so the token does not stay cleared after
            // release.
            this.checkBox1.Checked = true;
            this.buttonOK.Focus();
            // This is the last update from Review, so the token again carries the flag set to
            // true.
            FinishTokenUpdate();
        }
    }
}
