/*
 * A Paint.NET effect dialog that gathers a hue, saturation and brightness range, plus feather,
 * tolerance, base opacity and several flags, and copies them to and from an
 * EffectPluginConfigToken. Each gradient strip is paired with a numeric box, and paired handlers
 * keep the two in step. The strips work on 0..255, while the boxes show hue in degrees 0..360,
 * saturation in 0..100 and brightness in 0..255. Every user change ends in FinishTokenUpdate. The
 * ranges start out centred on the primary color, unless the hidden Loaded flag says OK was pressed
 * before.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using System;
using System.Drawing;
using System.Windows.Forms;
namespace ColorToAlpha
{
  public class ColorToAlpha : EffectConfigDialog
  {
    private Button buttonOK;
    private Button buttonCancel;
    private ColorGradientControl huefrom;
    private ColorGradientControl hueto;
    private ColorGradientControl satfrom;
    private NumericUpDown huefromUpDown;
    private NumericUpDown huetoUpDown;
    private GroupBox groupBox1;
    private Label label1;
    private ColorGradientControl satto;
    private Label label3;
    private Label label4;
    private NumericUpDown sattoUpDown;
    private NumericUpDown satfromUpDown;
    private GroupBox groupBox2;
    private GroupBox groupBox3;
    private NumericUpDown bnesstoUpDown;
    private NumericUpDown bnessfromUpDown;
    private Label label5;
    private Label label6;
    private ColorGradientControl bnessto;
    private ColorGradientControl bnessfrom;
    private TrackBar Feather;
    private NumericUpDown FeatherUpDown;
    private Label label7;
    private Label label8;
    private NumericUpDown ToleranceUpDown;
    private TrackBar Tolerance;
    private Label label9;
    private NumericUpDown BaseAlphaUpDown;
    private TrackBar BaseAlpha;
    private CheckBox Invert;
    private CheckBox Huebox;
    private CheckBox Satbox;
    private CheckBox Bnessbox;
    private Button buttonReset;
    /// <summary>
    /// Hidden flag, set by OK and stored in the token; while it is checked, huefrom_Load does not
    /// overwrite the ranges with ones taken from the primary color.
    /// </summary>
    private CheckBox Loaded;
    private CheckBox Ovrride;
    private Button buttonReview;
    /// <summary>
    /// Hidden flag that starts checked and is stored in the token; the Review button clears it
    /// while pressed and sets it again on mouse release.
    /// </summary>
    private CheckBox checkBoxReview;
    private Label label2;
    public ColorToAlpha() : base()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }
    protected override void InitialInitToken()
    {
      theEffectToken = new EffectPluginConfigToken();
    }
    /// <summary>
    /// Reads the numeric boxes rather than the strips, so the token gets hue in degrees and
    /// saturation in 0..100. It also carries the hidden Loaded and review flags.
    /// </summary>
    protected override void InitTokenFromDialog()
    {
      EffectPluginConfigToken token = (EffectPluginConfigToken)this.EffectToken;
      token.huefrom = (int)this.huefromUpDown.Value;
      token.hueto = (int)this.huetoUpDown.Value;
      token.satfrom = (int)this.satfromUpDown.Value;
      token.satto = (int)this.sattoUpDown.Value;
      token.bnessfrom = (int)this.bnessfromUpDown.Value;
      token.bnessto = (int)this.bnesstoUpDown.Value;
      token.Feather = (int)this.FeatherUpDown.Value;
      token.Tolerance = (int)this.ToleranceUpDown.Value;
      token.BaseAlpha = (int)this.BaseAlphaUpDown.Value;
      token.Invert = this.Invert.Checked;
      token.Ovrride = this.Ovrride.Checked;
      token.Huebox = this.Huebox.Checked;
      token.Satbox = this.Satbox.Checked;
      token.Bnessbox = this.Bnessbox.Checked;
      token.Loaded = this.Loaded.Checked;
      token.checkreview = this.checkBoxReview.Checked;
    }

    /// <summary>
    /// Each Value assignment raises that box's ValueChanged handler, which moves the matching
    /// strip. A token value outside a box's Minimum..Maximum makes NumericUpDown throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    protected override void InitDialogFromToken(EffectConfigToken effectToken)
    {
      EffectPluginConfigToken token = (EffectPluginConfigToken)effectToken;
      this.huefromUpDown.Value = token.huefrom;
      this.huetoUpDown.Value = token.hueto;
      this.satfromUpDown.Value = token.satfrom;
      this.sattoUpDown.Value = token.satto;
      this.bnessfromUpDown.Value = token.bnessfrom;
      this.bnesstoUpDown.Value = token.bnessto;
      this.FeatherUpDown.Value = token.Feather;
      this.ToleranceUpDown.Value = token.Tolerance;
      this.BaseAlphaUpDown.Value = token.BaseAlpha;
      this.Invert.Checked = token.Invert;
      this.Ovrride.Checked = token.Ovrride;
      this.Huebox.Checked = token.Huebox;
      this.Satbox.Checked = token.Satbox;
      this.Bnessbox.Checked = token.Bnessbox;
      this.Loaded.Checked = token.Loaded;
      this.checkBoxReview.Checked = token.checkreview;
    }
    /// <summary>
    /// The box Maximum values limit input: hue 360, brightness and base opacity 255, tolerance 254.
    /// The saturation and feather boxes keep the NumericUpDown default of 100, which matches the
    /// feather trackbar's Maximum.
    /// </summary>
    private void InitializeComponent()
    {
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonOK = new System.Windows.Forms.Button();
      this.huefrom = new ColorGradientControl();
      this.hueto = new ColorGradientControl();
      this.satfrom = new ColorGradientControl();
      this.huefromUpDown = new System.Windows.Forms.NumericUpDown();
      this.huetoUpDown = new System.Windows.Forms.NumericUpDown();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.Huebox = new System.Windows.Forms.CheckBox();
      this.satto = new ColorGradientControl();
      this.label3 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.sattoUpDown = new System.Windows.Forms.NumericUpDown();
      this.satfromUpDown = new System.Windows.Forms.NumericUpDown();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.Satbox = new System.Windows.Forms.CheckBox();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.bnesstoUpDown = new System.Windows.Forms.NumericUpDown();
      this.bnessfromUpDown = new System.Windows.Forms.NumericUpDown();
      this.Bnessbox = new System.Windows.Forms.CheckBox();
      this.label5 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.bnessto = new ColorGradientControl();
      this.bnessfrom = new ColorGradientControl();
      this.Feather = new System.Windows.Forms.TrackBar();
      this.FeatherUpDown = new System.Windows.Forms.NumericUpDown();
      this.label7 = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.ToleranceUpDown = new System.Windows.Forms.NumericUpDown();
      this.Tolerance = new System.Windows.Forms.TrackBar();
      this.label9 = new System.Windows.Forms.Label();
      this.BaseAlphaUpDown = new System.Windows.Forms.NumericUpDown();
      this.BaseAlpha = new System.Windows.Forms.TrackBar();
      this.Invert = new System.Windows.Forms.CheckBox();
      this.buttonReset = new System.Windows.Forms.Button();
      this.Loaded = new System.Windows.Forms.CheckBox();
      this.Ovrride = new System.Windows.Forms.CheckBox();
      this.buttonReview = new System.Windows.Forms.Button();
      this.checkBoxReview = new System.Windows.Forms.CheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.huefromUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.huetoUpDown)).BeginInit();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.sattoUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.satfromUpDown)).BeginInit();
      this.groupBox2.SuspendLayout();
      this.groupBox3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.bnesstoUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bnessfromUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.Feather)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.FeatherUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ToleranceUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.Tolerance)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.BaseAlphaUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.BaseAlpha)).BeginInit();
      this.SuspendLayout();
      // 
      // buttonCancel
      // 
      this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(267, 482);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 1;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // buttonOK
      // 
      this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonOK.Location = new System.Drawing.Point(186, 482);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(75, 23);
      this.buttonOK.TabIndex = 2;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // huefrom
      // 
      this.huefrom.Count = 1;
      this.huefrom.CustomGradient = new System.Drawing.Color[] {
        System.Drawing.Color.Red,
        System.Drawing.Color.Yellow,
        System.Drawing.Color.Lime,
        System.Drawing.Color.Cyan,
        System.Drawing.Color.Blue,
        System.Drawing.Color.Fuchsia,
        System.Drawing.Color.Red};
      this.huefrom.DrawFarNub = false;
      this.huefrom.DrawNearNub = true;
      this.huefrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.huefrom.Location = new System.Drawing.Point(47, 19);
      this.huefrom.MaxColor = System.Drawing.Color.White;
      this.huefrom.MinColor = System.Drawing.Color.Black;
      this.huefrom.Name = "huefrom";
      this.huefrom.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.huefrom.Size = new System.Drawing.Size(207, 24);
      this.huefrom.TabIndex = 34;
      this.huefrom.TabStop = false;
      this.huefrom.Value = 0;
      this.huefrom.Load += new System.EventHandler(this.huefrom_Load);
      this.huefrom.ValueChanged += new PaintDotNet.IndexEventHandler(this.HsvGradientControl_ValueChanged);
      // 
      // hueto
      // 
      this.hueto.Count = 1;
      this.hueto.CustomGradient = new System.Drawing.Color[] {
        System.Drawing.Color.Red,
        System.Drawing.Color.Yellow,
        System.Drawing.Color.Lime,
        System.Drawing.Color.Cyan,
        System.Drawing.Color.Blue,
        System.Drawing.Color.Fuchsia,
        System.Drawing.Color.Red};
      this.hueto.DrawFarNub = true;
      this.hueto.DrawNearNub = false;
      this.hueto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.hueto.Location = new System.Drawing.Point(47, 43);
      this.hueto.MaxColor = System.Drawing.Color.Empty;
      this.hueto.MinColor = System.Drawing.Color.Empty;
      this.hueto.Name = "hueto";
      this.hueto.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.hueto.Size = new System.Drawing.Size(207, 24);
      this.hueto.TabIndex = 35;
      this.hueto.TabStop = false;
      this.hueto.Value = 0;
      this.hueto.Load += new System.EventHandler(this.hueto_Load);
      this.hueto.ValueChanged += new PaintDotNet.IndexEventHandler(this.HsvGradientControl_ValueChanged);
      // 
      // satfrom
      // 
      this.satfrom.Count = 1;
      this.satfrom.CustomGradient = null;
      this.satfrom.DrawFarNub = false;
      this.satfrom.DrawNearNub = true;
      this.satfrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.satfrom.Location = new System.Drawing.Point(47, 19);
      this.satfrom.MaxColor = System.Drawing.Color.Red;
      this.satfrom.MinColor = System.Drawing.Color.Silver;
      this.satfrom.Name = "satfrom";
      this.satfrom.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.satfrom.Size = new System.Drawing.Size(207, 24);
      this.satfrom.TabIndex = 36;
      this.satfrom.TabStop = false;
      this.satfrom.Value = 0;
      this.satfrom.Load += new System.EventHandler(this.satfrom_Load);
      this.satfrom.ValueChanged += new PaintDotNet.IndexEventHandler(this.HsvGradientControl_ValueChanged);
      // 
      // huefromUpDown
      // 
      this.huefromUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.huefromUpDown.Location = new System.Drawing.Point(259, 21);
      this.huefromUpDown.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
      this.huefromUpDown.Name = "huefromUpDown";
      this.huefromUpDown.Size = new System.Drawing.Size(56, 20);
      this.huefromUpDown.TabIndex = 37;
      this.huefromUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.huefromUpDown.ValueChanged += new System.EventHandler(this.huefromUpDown_ValueChanged);
      this.huefromUpDown.Enter += new System.EventHandler(this.huefromUpDown_Enter);
      // 
      // huetoUpDown
      // 
      this.huetoUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.huetoUpDown.Location = new System.Drawing.Point(259, 45);
      this.huetoUpDown.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
      this.huetoUpDown.Name = "huetoUpDown";
      this.huetoUpDown.Size = new System.Drawing.Size(56, 20);
      this.huetoUpDown.TabIndex = 38;
      this.huetoUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.huetoUpDown.ValueChanged += new System.EventHandler(this.huetoUpDown_ValueChanged);
      this.huetoUpDown.Enter += new System.EventHandler(this.huetoUpDown_Enter);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.huetoUpDown);
      this.groupBox1.Controls.Add(this.huefromUpDown);
      this.groupBox1.Controls.Add(this.Huebox);
      this.groupBox1.Controls.Add(this.hueto);
      this.groupBox1.Controls.Add(this.huefrom);
      this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.groupBox1.Location = new System.Drawing.Point(12, 12);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(330, 77);
      this.groupBox1.TabIndex = 39;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "     Hue";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label2.Location = new System.Drawing.Point(10, 47);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(23, 13);
      this.label2.TabIndex = 40;
      this.label2.Text = "To:";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.Location = new System.Drawing.Point(10, 23);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(33, 13);
      this.label1.TabIndex = 39;
      this.label1.Text = "From:";
      // 
      // Huebox
      // 
      this.Huebox.AutoSize = true;
      this.Huebox.Checked = true;
      this.Huebox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.Huebox.Location = new System.Drawing.Point(12, 0);
      this.Huebox.Name = "Huebox";
      this.Huebox.Size = new System.Drawing.Size(15, 14);
      this.Huebox.TabIndex = 55;
      this.Huebox.TabStop = false;
      this.Huebox.UseVisualStyleBackColor = true;
      this.Huebox.CheckedChanged += new System.EventHandler(this.Huebox_CheckedChanged);
      // 
      // satto
      // 
      this.satto.Count = 1;
      this.satto.CustomGradient = null;
      this.satto.DrawFarNub = true;
      this.satto.DrawNearNub = false;
      this.satto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.satto.Location = new System.Drawing.Point(47, 43);
      this.satto.MaxColor = System.Drawing.Color.Red;
      this.satto.MinColor = System.Drawing.Color.Silver;
      this.satto.Name = "satto";
      this.satto.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.satto.Size = new System.Drawing.Size(207, 24);
      this.satto.TabIndex = 40;
      this.satto.TabStop = false;
      this.satto.Value = 0;
      this.satto.Load += new System.EventHandler(this.satto_Load);
      this.satto.ValueChanged += new PaintDotNet.IndexEventHandler(this.HsvGradientControl_ValueChanged);
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label3.Location = new System.Drawing.Point(11, 48);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(23, 13);
      this.label3.TabIndex = 42;
      this.label3.Text = "To:";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label4.Location = new System.Drawing.Point(11, 24);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(33, 13);
      this.label4.TabIndex = 41;
      this.label4.Text = "From:";
      // 
      // sattoUpDown
      // 
      this.sattoUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.sattoUpDown.Location = new System.Drawing.Point(259, 45);
      this.sattoUpDown.Name = "sattoUpDown";
      this.sattoUpDown.Size = new System.Drawing.Size(56, 20);
      this.sattoUpDown.TabIndex = 42;
      this.sattoUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.sattoUpDown.ValueChanged += new System.EventHandler(this.sattoUpDown_ValueChanged);
      this.sattoUpDown.Enter += new System.EventHandler(this.sattoUpDown_Enter);
      // 
      // satfromUpDown
      // 
      this.satfromUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.satfromUpDown.Location = new System.Drawing.Point(259, 21);
      this.satfromUpDown.Name = "satfromUpDown";
      this.satfromUpDown.Size = new System.Drawing.Size(56, 20);
      this.satfromUpDown.TabIndex = 41;
      this.satfromUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.satfromUpDown.ValueChanged += new System.EventHandler(this.satfromUpDown_ValueChanged);
      this.satfromUpDown.Enter += new System.EventHandler(this.satfromUpDown_Enter);
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.sattoUpDown);
      this.groupBox2.Controls.Add(this.satfromUpDown);
      this.groupBox2.Controls.Add(this.label3);
      this.groupBox2.Controls.Add(this.Satbox);
      this.groupBox2.Controls.Add(this.label4);
      this.groupBox2.Controls.Add(this.satto);
      this.groupBox2.Controls.Add(this.satfrom);
      this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.groupBox2.Location = new System.Drawing.Point(12, 97);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(330, 77);
      this.groupBox2.TabIndex = 43;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "     Saturation";
      // 
      // Satbox
      // 
      this.Satbox.AutoSize = true;
      this.Satbox.Checked = true;
      this.Satbox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.Satbox.Location = new System.Drawing.Point(12, 0);
      this.Satbox.Name = "Satbox";
      this.Satbox.Size = new System.Drawing.Size(15, 14);
      this.Satbox.TabIndex = 56;
      this.Satbox.TabStop = false;
      this.Satbox.UseVisualStyleBackColor = true;
      this.Satbox.CheckedChanged += new System.EventHandler(this.Satbox_CheckedChanged);
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.bnesstoUpDown);
      this.groupBox3.Controls.Add(this.bnessfromUpDown);
      this.groupBox3.Controls.Add(this.Bnessbox);
      this.groupBox3.Controls.Add(this.label5);
      this.groupBox3.Controls.Add(this.label6);
      this.groupBox3.Controls.Add(this.bnessto);
      this.groupBox3.Controls.Add(this.bnessfrom);
      this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.groupBox3.Location = new System.Drawing.Point(12, 182);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(330, 77);
      this.groupBox3.TabIndex = 44;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "     Brightness";
      // 
      // bnesstoUpDown
      // 
      this.bnesstoUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.bnesstoUpDown.Location = new System.Drawing.Point(259, 45);
      this.bnesstoUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
      this.bnesstoUpDown.Name = "bnesstoUpDown";
      this.bnesstoUpDown.Size = new System.Drawing.Size(56, 20);
      this.bnesstoUpDown.TabIndex = 44;
      this.bnesstoUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.bnesstoUpDown.ValueChanged += new System.EventHandler(this.bnesstoUpDown_ValueChanged);
      this.bnesstoUpDown.Enter += new System.EventHandler(this.bnesstoUpDown_Enter);
      // 
      // bnessfromUpDown
      // 
      this.bnessfromUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.bnessfromUpDown.Location = new System.Drawing.Point(259, 21);
      this.bnessfromUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
      this.bnessfromUpDown.Name = "bnessfromUpDown";
      this.bnessfromUpDown.Size = new System.Drawing.Size(56, 20);
      this.bnessfromUpDown.TabIndex = 43;
      this.bnessfromUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.bnessfromUpDown.ValueChanged += new System.EventHandler(this.bnessfromUpDown_ValueChanged);
      this.bnessfromUpDown.Enter += new System.EventHandler(this.bnessfromUpDown_Enter);
      // 
      // Bnessbox
      // 
      this.Bnessbox.AutoSize = true;
      this.Bnessbox.Checked = true;
      this.Bnessbox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.Bnessbox.Location = new System.Drawing.Point(12, 0);
      this.Bnessbox.Name = "Bnessbox";
      this.Bnessbox.Size = new System.Drawing.Size(15, 14);
      this.Bnessbox.TabIndex = 57;
      this.Bnessbox.TabStop = false;
      this.Bnessbox.UseVisualStyleBackColor = true;
      this.Bnessbox.CheckedChanged += new System.EventHandler(this.Bnessbox_CheckedChanged);
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label5.Location = new System.Drawing.Point(11, 48);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(23, 13);
      this.label5.TabIndex = 42;
      this.label5.Text = "To:";
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label6.Location = new System.Drawing.Point(11, 24);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(33, 13);
      this.label6.TabIndex = 41;
      this.label6.Text = "From:";
      // 
      // bnessto
      // 
      this.bnessto.Count = 1;
      this.bnessto.CustomGradient = null;
      this.bnessto.DrawFarNub = true;
      this.bnessto.DrawNearNub = false;
      this.bnessto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.bnessto.Location = new System.Drawing.Point(47, 43);
      this.bnessto.MaxColor = System.Drawing.Color.White;
      this.bnessto.MinColor = System.Drawing.Color.Black;
      this.bnessto.Name = "bnessto";
      this.bnessto.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.bnessto.Size = new System.Drawing.Size(207, 24);
      this.bnessto.TabIndex = 40;
      this.bnessto.TabStop = false;
      this.bnessto.Value = 0;
      this.bnessto.Load += new System.EventHandler(this.bnessto_Load);
      this.bnessto.ValueChanged += new PaintDotNet.IndexEventHandler(this.HsvGradientControl_ValueChanged);
      // 
      // bnessfrom
      // 
      this.bnessfrom.Count = 1;
      this.bnessfrom.CustomGradient = null;
      this.bnessfrom.DrawFarNub = false;
      this.bnessfrom.DrawNearNub = true;
      this.bnessfrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.bnessfrom.Location = new System.Drawing.Point(47, 19);
      this.bnessfrom.MaxColor = System.Drawing.Color.White;
      this.bnessfrom.MinColor = System.Drawing.Color.Black;
      this.bnessfrom.Name = "bnessfrom";
      this.bnessfrom.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.bnessfrom.Size = new System.Drawing.Size(207, 24);
      this.bnessfrom.TabIndex = 36;
      this.bnessfrom.TabStop = false;
      this.bnessfrom.Value = 0;
      this.bnessfrom.Load += new System.EventHandler(this.bnessfrom_Load);
      this.bnessfrom.ValueChanged += new PaintDotNet.IndexEventHandler(this.HsvGradientControl_ValueChanged);
      // 
      // Feather
      // 
      this.Feather.Location = new System.Drawing.Point(29, 350);
      this.Feather.Maximum = 100;
      this.Feather.Name = "Feather";
      this.Feather.Size = new System.Drawing.Size(227, 42);
      this.Feather.TabIndex = 45;
      this.Feather.TabStop = false;
      this.Feather.TickFrequency = 10;
      this.Feather.Scroll += new System.EventHandler(this.Feather_Scroll);
      // 
      // FeatherUpDown
      // 
      this.FeatherUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.FeatherUpDown.Location = new System.Drawing.Point(271, 350);
      this.FeatherUpDown.Name = "FeatherUpDown";
      this.FeatherUpDown.Size = new System.Drawing.Size(56, 20);
      this.FeatherUpDown.TabIndex = 49;
      this.FeatherUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.FeatherUpDown.ValueChanged += new System.EventHandler(this.FeatherUpDown_ValueChanged);
      this.FeatherUpDown.Enter += new System.EventHandler(this.FeatherUpDown_Enter);
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label7.Location = new System.Drawing.Point(34, 335);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(43, 13);
      this.label7.TabIndex = 47;
      this.label7.Text = "Feather";
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label8.Location = new System.Drawing.Point(34, 275);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(55, 13);
      this.label8.TabIndex = 50;
      this.label8.Text = "Tolerance";
      // 
      // ToleranceUpDown
      // 
      this.ToleranceUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ToleranceUpDown.Location = new System.Drawing.Point(271, 290);
      this.ToleranceUpDown.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
      this.ToleranceUpDown.Name = "ToleranceUpDown";
      this.ToleranceUpDown.Size = new System.Drawing.Size(56, 20);
      this.ToleranceUpDown.TabIndex = 46;
      this.ToleranceUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ToleranceUpDown.ValueChanged += new System.EventHandler(this.ToleranceUpDown_ValueChanged);
      this.ToleranceUpDown.Enter += new System.EventHandler(this.ToleranceUpDown_Enter);
      // 
      // Tolerance
      // 
      this.Tolerance.LargeChange = 10;
      this.Tolerance.Location = new System.Drawing.Point(29, 290);
      this.Tolerance.Maximum = 254;
      this.Tolerance.Name = "Tolerance";
      this.Tolerance.Size = new System.Drawing.Size(227, 42);
      this.Tolerance.TabIndex = 48;
      this.Tolerance.TabStop = false;
      this.Tolerance.TickFrequency = 20;
      this.Tolerance.Scroll += new System.EventHandler(this.Tolerance_Scroll);
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label9.Location = new System.Drawing.Point(34, 395);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(70, 13);
      this.label9.TabIndex = 53;
      this.label9.Text = "Base Opacity";
      // 
      // BaseAlphaUpDown
      // 
      this.BaseAlphaUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.BaseAlphaUpDown.Location = new System.Drawing.Point(271, 410);
      this.BaseAlphaUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
      this.BaseAlphaUpDown.Name = "BaseAlphaUpDown";
      this.BaseAlphaUpDown.Size = new System.Drawing.Size(56, 20);
      this.BaseAlphaUpDown.TabIndex = 52;
      this.BaseAlphaUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.BaseAlphaUpDown.ValueChanged += new System.EventHandler(this.BaseAlphaUpDown_ValueChanged);
      this.BaseAlphaUpDown.Enter += new System.EventHandler(this.BaseAlphaUpDown_Enter);
      // 
      // BaseAlpha
      // 
      this.BaseAlpha.LargeChange = 10;
      this.BaseAlpha.Location = new System.Drawing.Point(29, 410);
      this.BaseAlpha.Maximum = 255;
      this.BaseAlpha.Name = "BaseAlpha";
      this.BaseAlpha.Size = new System.Drawing.Size(227, 42);
      this.BaseAlpha.TabIndex = 51;
      this.BaseAlpha.TabStop = false;
      this.BaseAlpha.TickFrequency = 20;
      this.BaseAlpha.Scroll += new System.EventHandler(this.BaseAlpha_Scroll);
      // 
      // Invert
      // 
      this.Invert.AutoSize = true;
      this.Invert.Location = new System.Drawing.Point(37, 453);
      this.Invert.Name = "Invert";
      this.Invert.Size = new System.Drawing.Size(83, 17);
      this.Invert.TabIndex = 54;
      this.Invert.TabStop = false;
      this.Invert.Text = "Invert Alpha";
      this.Invert.UseVisualStyleBackColor = true;
      this.Invert.CheckedChanged += new System.EventHandler(this.Invert_CheckedChanged);
      // 
      // buttonReset
      // 
      this.buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonReset.Location = new System.Drawing.Point(12, 482);
      this.buttonReset.Name = "buttonReset";
      this.buttonReset.Size = new System.Drawing.Size(75, 23);
      this.buttonReset.TabIndex = 58;
      this.buttonReset.Text = "Reset";
      this.buttonReset.UseVisualStyleBackColor = true;
      this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
      // 
      // Loaded
      // 
      this.Loaded.AutoSize = true;
      this.Loaded.Location = new System.Drawing.Point(280, 436);
      this.Loaded.Name = "Loaded";
      this.Loaded.Size = new System.Drawing.Size(62, 17);
      this.Loaded.TabIndex = 59;
      this.Loaded.Text = "Loaded";
      this.Loaded.UseVisualStyleBackColor = true;
      this.Loaded.Visible = false;
      this.Loaded.CheckedChanged += new System.EventHandler(this.Loaded_CheckedChanged);
      // 
      // Ovrride
      // 
      this.Ovrride.AutoSize = true;
      this.Ovrride.Location = new System.Drawing.Point(193, 453);
      this.Ovrride.Name = "Ovrride";
      this.Ovrride.Size = new System.Drawing.Size(134, 17);
      this.Ovrride.TabIndex = 60;
      this.Ovrride.TabStop = false;
      this.Ovrride.Text = "Override Original Alpha";
      this.Ovrride.UseVisualStyleBackColor = true;
      this.Ovrride.CheckedChanged += new System.EventHandler(this.Ovrride_CheckedChanged);
      // 
      // buttonReview
      // 
      this.buttonReview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonReview.Location = new System.Drawing.Point(93, 482);
      this.buttonReview.Name = "buttonReview";
      this.buttonReview.Size = new System.Drawing.Size(75, 23);
      this.buttonReview.TabIndex = 61;
      this.buttonReview.TabStop = false;
      this.buttonReview.Text = "Review";
      this.buttonReview.UseVisualStyleBackColor = true;
      this.buttonReview.Click += new System.EventHandler(this.buttonReview_Click);
      this.buttonReview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonReview_Click);
      this.buttonReview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonReview_MouseUp);
      // 
      // checkBoxReview
      // 
      this.checkBoxReview.AutoSize = true;
      this.checkBoxReview.Checked = true;
      this.checkBoxReview.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxReview.Location = new System.Drawing.Point(37, 476);
      this.checkBoxReview.Name = "checkBoxReview";
      this.checkBoxReview.Size = new System.Drawing.Size(90, 17);
      this.checkBoxReview.TabIndex = 62;
      this.checkBoxReview.TabStop = false;
      this.checkBoxReview.Text = "check review";
      this.checkBoxReview.UseVisualStyleBackColor = true;
      this.checkBoxReview.Visible = false;
      // 
      // ColorToAlpha
      // 
      this.AcceptButton = this.buttonOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(354, 517);
      this.Controls.Add(this.checkBoxReview);
      this.Controls.Add(this.buttonReview);
      this.Controls.Add(this.Ovrride);
      this.Controls.Add(this.Loaded);
      this.Controls.Add(this.buttonReset);
      this.Controls.Add(this.Invert);
      this.Controls.Add(this.label9);
      this.Controls.Add(this.BaseAlphaUpDown);
      this.Controls.Add(this.BaseAlpha);
      this.Controls.Add(this.label8);
      this.Controls.Add(this.ToleranceUpDown);
      this.Controls.Add(this.Tolerance);
      this.Controls.Add(this.label7);
      this.Controls.Add(this.FeatherUpDown);
      this.Controls.Add(this.Feather);
      this.Controls.Add(this.groupBox3);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancel);
      this.Name = "ColorToAlpha";
      this.Text = "Color to Alpha";
      this.Controls.SetChildIndex(this.buttonCancel, 0);
      this.Controls.SetChildIndex(this.buttonOK, 0);
      this.Controls.SetChildIndex(this.groupBox1, 0);
      this.Controls.SetChildIndex(this.groupBox2, 0);
      this.Controls.SetChildIndex(this.groupBox3, 0);
      this.Controls.SetChildIndex(this.Feather, 0);
      this.Controls.SetChildIndex(this.FeatherUpDown, 0);
      this.Controls.SetChildIndex(this.label7, 0);
      this.Controls.SetChildIndex(this.Tolerance, 0);
      this.Controls.SetChildIndex(this.ToleranceUpDown, 0);
      this.Controls.SetChildIndex(this.label8, 0);
      this.Controls.SetChildIndex(this.BaseAlpha, 0);
      this.Controls.SetChildIndex(this.BaseAlphaUpDown, 0);
      this.Controls.SetChildIndex(this.label9, 0);
      this.Controls.SetChildIndex(this.Invert, 0);
      this.Controls.SetChildIndex(this.buttonReset, 0);
      this.Controls.SetChildIndex(this.Loaded, 0);
      this.Controls.SetChildIndex(this.Ovrride, 0);
      this.Controls.SetChildIndex(this.buttonReview, 0);
      this.Controls.SetChildIndex(this.checkBoxReview, 0);
      ((System.ComponentModel.ISupportInitialize)(this.huefromUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.huetoUpDown)).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.sattoUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.satfromUpDown)).EndInit();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.groupBox3.ResumeLayout(false);
      this.groupBox3.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.bnesstoUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bnessfromUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.Feather)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.FeatherUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ToleranceUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.Tolerance)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.BaseAlphaUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.BaseAlpha)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    /// <summary>
    /// Puts focus in the hue From box and selects its text, so the first typed number replaces it.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      huefromUpDown.Select();
      huefromUpDown.Select(0, huefromUpDown.Text.Length);
      base.OnLoad(e);
    }
    private void buttonOK_Click(object sender, EventArgs e)
    {
      // Set before closing, so the flag is true when the dialog's values reach the token and a
      // later opening keeps them.
      this.Loaded.Checked = true;
      this.DialogResult = DialogResult.OK;
      this.Close();
    }
    /// <summary>
    /// The designer already gives this button DialogResult.Cancel, so only Close is needed here.
    /// </summary>
    private void buttonCancel_Click(object sender, EventArgs e)
    {
      this.Close();
    }
    private void huefrom_Load(object sender, EventArgs e) 
    {
      if (Loaded.Checked == false)
      {
        // Read on each run of this handler, so the ranges follow whatever the primary color is at
        // that moment.
        ColorBgra P = Effect.EnvironmentParameters.PrimaryColor;
        SyncHsvFromRgb(P);
      }
    }
    private void hueto_Load(object sender, EventArgs e) 
    {
    }
    /// <summary>
    /// Shared by all six strips; sender picks the branch. Hue goes to degrees by integer math, e.g.
    /// strip 128 gives 46080 / 255 = 180. Saturation goes to 0..100, e.g. 128 gives 50. Each write
    /// is guarded by an inequality test, so when the box's own handler runs back, it finds the
    /// values equal and stops. Without the guards, the two handlers would keep updating each other.
    /// </summary>
    private void HsvGradientControl_ValueChanged(object sender, IndexEventArgs e) 
    {
      if ((sender == huefrom) && (huefrom.Value * 360 / 255 != huefromUpDown.Value))
      {
        huefromUpDown.Value = huefrom.Value * 360 / 255;
        FinishTokenUpdate();
      }
      if ((sender == hueto) && (hueto.Value * 360 / 255 != huetoUpDown.Value))
      {
        huetoUpDown.Value = hueto.Value * 360 / 255;
        FinishTokenUpdate();
      }
      if (sender == satfrom)
      {
        if (satfrom.Value * 100 / 255 != satfromUpDown.Value)
        {
          satfromUpDown.Value = satfrom.Value * 100 / 255;
          FinishTokenUpdate();
        }
        // Keeps From no greater than To by dragging the other nub along. That write raises this
        // handler again for satto, which updates its box. Hue is not clamped this way, because a
        // hue range may wrap past 0.
        if (satfrom.Value > satto.Value)
        {
          satto.Value = satfrom.Value;
          FinishTokenUpdate();
        }
      }
      if (sender == satto)
      {
        if (satto.Value * 100 / 255 != sattoUpDown.Value)
        {
          sattoUpDown.Value = satto.Value * 100 / 255;
          FinishTokenUpdate();
        }
        if (satto.Value < satfrom.Value)
        {
          satfrom.Value = satto.Value;
          FinishTokenUpdate();
        }
      }
      // Brightness needs no conversion, since strip and box share the 0..255 scale.
      if (sender == bnessfrom)
      {
        if (bnessfrom.Value != bnessfromUpDown.Value)
        {
          bnessfromUpDown.Value = bnessfrom.Value;
          FinishTokenUpdate();
        }
        if (bnessfrom.Value > bnessto.Value)
        {
          bnessto.Value = bnessfrom.Value;
          FinishTokenUpdate();
        }
      }
      if (sender == bnessto)
      {
        if (bnessto.Value != bnesstoUpDown.Value)
        {
          bnesstoUpDown.Value = bnessto.Value;
          FinishTokenUpdate();
        }
        if (bnessto.Value < bnessfrom.Value)
        {
          bnessfrom.Value = bnessto.Value;
          FinishTokenUpdate();
        }
      }
    }
    private void huefromUpDown_ValueChanged(object sender, EventArgs e) 
    {
      if (huefrom.Value * 360 / 255 != huefromUpDown.Value)
      {
        // The cast to int comes before the division, so the result truncates, e.g. 360 gives 91800
        // / 360 = 255.
        huefrom.Value = (int)(255 * huefromUpDown.Value) / 360;
        FinishTokenUpdate();
      }
    }
    private void huetoUpDown_ValueChanged(object sender, EventArgs e) 
    {
      if (hueto.Value * 360 / 255 != huetoUpDown.Value)
      {
        hueto.Value = (int)(255 * huetoUpDown.Value) / 360;
        FinishTokenUpdate();
      }
    }
    private void satfrom_Load(object sender, EventArgs e) 
    {
    }
    private void satto_Load(object sender, EventArgs e) 
    {
    }
    private void satfromUpDown_ValueChanged(object sender, EventArgs e) 
    {
      if (satfrom.Value * 100 / 255 != satfromUpDown.Value)
      {
        // Rounded up, so the gradient handler's truncating 100 / 255 gives the typed value
        // back: 1 becomes 3, shown as 1 (truncated, 2 would show as 0).
        satfrom.Value = (int)Math.Ceiling(255 * satfromUpDown.Value / 100);
        FinishTokenUpdate();
      }
    }
    private void sattoUpDown_ValueChanged(object sender, EventArgs e) 
    {
      if (satto.Value * 100 / 255 != sattoUpDown.Value)
      {
        // Same ceiling rounding as the From box, e.g. 50 gives 127.5, rounded to 128, which reads
        // back as 128 * 100 / 255 = 50.
        satto.Value = (int)Math.Ceiling(255 * sattoUpDown.Value / 100);
        FinishTokenUpdate();
      }
    }
    private void bnessfrom_Load(object sender, EventArgs e) 
    {
    }
    private void bnessto_Load(object sender, EventArgs e) 
    {
    }
    private void bnessfromUpDown_ValueChanged(object sender, EventArgs e) 
    {
      if (bnessfrom.Value != bnessfromUpDown.Value)
      {
        bnessfrom.Value = (int)bnessfromUpDown.Value;
        FinishTokenUpdate();
      }
    }
    private void bnesstoUpDown_ValueChanged(object sender, EventArgs e) 
    {
      if (bnessto.Value != bnesstoUpDown.Value)
      {
        bnessto.Value = (int)bnesstoUpDown.Value;
        FinishTokenUpdate();
      }
    }
    /// <summary>
    /// Hue and saturation come from HsvColor, but brightness is the pixel's intensity byte rather
    /// than the HSV value.
    /// </summary>
    private void SyncHsvFromRgb(ColorBgra P)
    {
      HsvColor hsv = HsvColor.FromColor(P.ToColor());

      int b = P.GetIntensityByte();

      SetColorGradientValuesHsb(hsv.Hue, hsv.Saturation, b);
    }
    /// <summary>
    /// Builds a window around the color: hue ±30 degrees, saturation ±20, brightness ±50. Hue wraps
    /// around 360. For h = 10, From becomes 255 * 340 / 360 = 240 and To becomes 255 * 40 / 360 =
    /// 28, so a From above To marks a range that crosses red.
    /// </summary>
    private void SetColorGradientValuesHsb(int h, int s, int b)
    {
      if (huefrom.Value * 360 / 255 != h - 30)
      {
        if (h < 30)
        {
          huefrom.Value = 255 * (h + 360 - 30) / 360;
        }
        else
        {
          huefrom.Value = 255 * (h - 30) / 360;
        }
      }
      if (hueto.Value * 360 / 255 != h + 30)
      {
        // Above 330 degrees the upper bound wraps, e.g. h = 350 gives 255 * 20 / 360 = 14.
        if (h > 330)
        {
          hueto.Value = 255 * (h - 360 + 30) / 360;
        }
        else
        {
          hueto.Value = 255 * (h + 30) / 360;
        }
      }
      if (satfrom.Value * 100 / 255 != s - 20)
      {
        satfrom.Value = 255 * (s - 20) / 100;
      }
      if (satto.Value * 100 / 255 != s + 20)
      {
        satto.Value = 255 * (s + 20) / 100;
      }
      if (bnessfrom.Value != b - 50)
      {
        bnessfrom.Value = b - 50;
      }
      if (bnessto.Value != b + 50)
      {
        bnessto.Value = b + 50;
      }
    }
    /// <summary>
    /// Scroll fires only for user moves. Setting the box raises FeatherUpDown_ValueChanged, which
    /// finds the trackbar already equal, so FinishTokenUpdate runs once.
    /// </summary>
    private void Feather_Scroll(object sender, EventArgs e)
    {
      if (Feather.Value != FeatherUpDown.Value)
      {
        FeatherUpDown.Value = Feather.Value;
        FinishTokenUpdate();
      }
    }
    private void FeatherUpDown_ValueChanged(object sender, EventArgs e)
    {
      if (Feather.Value != (int)FeatherUpDown.Value)
      {
        Feather.Value = (int)FeatherUpDown.Value;
        FinishTokenUpdate();
      }
    }
    /// <summary>
    /// The same two-way sync as Feather, over 0..254 on both controls.
    /// </summary>
    private void Tolerance_Scroll(object sender, EventArgs e)
    {
      if (Tolerance.Value != ToleranceUpDown.Value)
      {
        ToleranceUpDown.Value = Tolerance.Value;
        FinishTokenUpdate();
      }
    }
    private void ToleranceUpDown_ValueChanged(object sender, EventArgs e)
    {
      if (Tolerance.Value != (int)ToleranceUpDown.Value)
      {
        Tolerance.Value = (int)ToleranceUpDown.Value;
        FinishTokenUpdate();
      }
    }
    /// <summary>
    /// The same two-way sync over 0..255.
    /// </summary>
    private void BaseAlpha_Scroll(object sender, EventArgs e)
    {
      if (BaseAlpha.Value != BaseAlphaUpDown.Value)
      {
        BaseAlphaUpDown.Value = BaseAlpha.Value;
        FinishTokenUpdate();
      }
    }
    private void BaseAlphaUpDown_ValueChanged(object sender, EventArgs e)
    {
      if (BaseAlpha.Value != (int)BaseAlphaUpDown.Value)
      {
        BaseAlpha.Value = (int)BaseAlphaUpDown.Value;
        FinishTokenUpdate();
      }
    }
    /// <summary>
    /// Each flag checkbox just pushes its new state through FinishTokenUpdate; the value itself is
    /// read in InitTokenFromDialog.
    /// </summary>
    private void Invert_CheckedChanged(object sender, EventArgs e)
    {
      FinishTokenUpdate();
    }
    private void Ovrride_CheckedChanged(object sender, EventArgs e)
    {
      FinishTokenUpdate();
    }
    private void Huebox_CheckedChanged(object sender, EventArgs e)
    {
      FinishTokenUpdate();
    }
    private void Satbox_CheckedChanged(object sender, EventArgs e)
    {
      FinishTokenUpdate();
    }
    private void Bnessbox_CheckedChanged(object sender, EventArgs e)
    {
      FinishTokenUpdate();
    }
    /// <summary>
    /// Restores the defaults and reseeds the ranges from the current primary color, whatever the
    /// state of Loaded. Loaded itself is left as it is.
    /// </summary>
    private void buttonReset_Click(object sender, EventArgs e)
    {

      FeatherUpDown.Value = 0;
      ColorBgra P = Effect.EnvironmentParameters.PrimaryColor;
      SyncHsvFromRgb(P);
      Huebox.Checked = true;
      Satbox.Checked = true;
      Bnessbox.Checked = true;
      Invert.Checked = false;
      Ovrride.Checked = false;
      BaseAlphaUpDown.Value = 0;
      ToleranceUpDown.Value = 0;
    }
    private void Loaded_CheckedChanged(object sender, EventArgs e)
    {
      FinishTokenUpdate();
    }
    /// <summary>
    /// Selects the whole text on entry, so typing replaces the number instead of adding to it. The
    /// other Enter handlers below do the same for their boxes.
    /// </summary>
    private void huefromUpDown_Enter(object sender, EventArgs e)
    {
      huefromUpDown.Select(0, huefromUpDown.Text.Length);
    }
    private void huetoUpDown_Enter(object sender, EventArgs e)
    {
      huetoUpDown.Select(0, huetoUpDown.Text.Length);
    }
    private void satfromUpDown_Enter(object sender, EventArgs e)
    {
      satfromUpDown.Select(0, satfromUpDown.Text.Length);
    }
    private void sattoUpDown_Enter(object sender, EventArgs e)
    {
      sattoUpDown.Select(0, sattoUpDown.Text.Length);
    }
    private void bnessfromUpDown_Enter(object sender, EventArgs e)
    {
      bnessfromUpDown.Select(0, bnessfromUpDown.Text.Length);
    }
    private void bnesstoUpDown_Enter(object sender, EventArgs e)
    {
      bnesstoUpDown.Select(0, bnesstoUpDown.Text.Length);
    }
    private void FeatherUpDown_Enter(object sender, EventArgs e)
    {
      FeatherUpDown.Select(0, FeatherUpDown.Text.Length);
    }
    private void ToleranceUpDown_Enter(object sender, EventArgs e)
    {
      ToleranceUpDown.Select(0, ToleranceUpDown.Text.Length);
    }
    private void BaseAlphaUpDown_Enter(object sender, EventArgs e)
    {
      BaseAlphaUpDown.Select(0, BaseAlphaUpDown.Text.Length);
    }

    /// <summary>
    /// Wired to both Click and MouseDown, so checkBoxReview is cleared as soon as the button is
    /// pressed.
    /// </summary>
    private void buttonReview_Click(object sender, EventArgs e)
    {
      checkBoxReview.Checked = false;
      FinishTokenUpdate();
    }

    private void buttonReview_MouseUp(object sender, EventArgs e)
    {
      // Restores the flag on release and moves focus to OK.
      checkBoxReview.Checked = true;
      buttonOK.Focus();
      FinishTokenUpdate();
    }
  }
}
