/*
 * Builds and runs a tabbed settings dialog for a dents warp effect, binding each effect setting to
 * a pair of controls: a track bar and a numeric spin, or the angle chooser and a spin for Angle.
 * InitialInitToken supplies the token object, and BindControls ties every control to one of its
 * property names through the shared binding source. The reset handlers change the token directly,
 * then call ResetCurrentItem so all bound controls reread its values.
 */
using LanviVio.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LanviVio.Norvitra.Effects
{
	internal class DentsWarpEffectConfigDialog : EdEffectConfigDialog2
	{
		public DentsWarpEffectConfigDialog()
		{
			InitializeComponent();
		}

		protected override void BindControls()
		{
			base.BindControls();	// if called, this call must be first

			// Each property is bound to two controls, so both always show the same token value;
			// the designer gives the matching pairs the same range, e.g. Scale 1 to 200 and
			// Quality 1 to 5.
			this.BindControl(this.trkScale, "Value", "Scale");
			this.BindControl(this.spinScale, "Value", "Scale");
			this.BindControl(this.trkAmount, "Value", "Amount");
			this.BindControl(this.spinAmount, "Value", "Amount");
			this.BindControl(this.trkTurbulence, "Value", "Turbulence");
			this.BindControl(this.spinTurbulence, "Value", "Turbulence");
			this.BindControl(this.trkQuality, "Value", "Quality");
			this.BindControl(this.spinQuality, "Value", "Quality");

			this.BindControl(this.trkStretchAmount, "Value", "Stretch");
			this.BindControl(this.spinStretchAmount, "Value", "Stretch");
			// The angle chooser and its spin share Angle; the spin accepts -360 to 360.
			this.BindControl(this.angleStretchAngle, "Value", "Angle");
			this.BindControl(this.spinStretchAngle, "Value", "Angle");

			// The radio list builds its options from the WarpEdgeBehaviour enum set in
			// InitializeComponent, and its Value is bound to EdgeBehaviour.
			this.BindControl(this.edgeBehaviourRadioButtonList, "Value", "EdgeBehaviour");

			this.BindControl(this.trkRoughness, "Value", "Roughness");
			this.BindControl(this.spinRoughness, "Value", "Roughness");
			this.BindControl(this.trkDetail, "Value", "Detail");
			this.BindControl(this.spinDetail, "Value", "Detail");
		}


		protected override void InitialInitToken()
		{
			// btnReset_Click casts theEffectToken to this type, so the token created here must
			// stay a DentsWarpEffectConfigToken.
			theEffectToken = new DentsWarpEffectConfigToken();
		}

		private void btnReset_Click(object sender, EventArgs e)
		{
			// Reset changes every value on the token at once; without the ResetCurrentItem call
			// that follows, the controls would keep showing the old values.
			DentsWarpEffectConfigToken token = (DentsWarpEffectConfigToken)theEffectToken;
			// reset the token
			token.Reset();

			// reflect changes
			this.dialogBindingSource.ResetCurrentItem();
		}

		private void btnGenericReset_Click(object sender, EventArgs e)
		{
			Button btn = sender as Button;
			string propName = null;
			// The button's Tag names the token property to reset and must match it exactly, e.g.
			// "Stretch" for the stretch amount button. A button without a string Tag skips the
			// reset but still refreshes the controls.
			if ((propName = btn.Tag as string) != null) {
				PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(theEffectToken);
				PropertyDescriptor prop = descriptors[propName];

				prop.ResetValue(this.EffectToken);
			}

			// reflect changes
			this.dialogBindingSource.ResetCurrentItem();
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// components owns imageList1 and toolTip1, so disposing it here releases both before the
		/// base form is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DentsWarpEffectConfigDialog));
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnReset = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tableLayout_1 = new System.Windows.Forms.TableLayoutPanel();
			this.btnResetQuality = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.btnResetAmount = new System.Windows.Forms.Button();
			this.btnResetScale = new System.Windows.Forms.Button();
			this.lbl_1_Scale = new System.Windows.Forms.Label();
			this.spinScale = new LanviVio.UI.NumericSpin();
			this.trkScale = new LanviVio.UI.TrackBar();
			this.lbl_1_Amount = new System.Windows.Forms.Label();
			this.trkAmount = new LanviVio.UI.TrackBar();
			this.spinAmount = new LanviVio.UI.NumericSpin();
			this.lbl_1_Quality = new System.Windows.Forms.Label();
			this.trkQuality = new LanviVio.UI.TrackBar();
			this.spinQuality = new LanviVio.UI.NumericSpin();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.btnResetTurbulence = new System.Windows.Forms.Button();
			this.btnResetRoughness = new System.Windows.Forms.Button();
			this.btnResetDetail = new System.Windows.Forms.Button();
			this.lblDetail = new System.Windows.Forms.Label();
			this.trkDetail = new LanviVio.UI.TrackBar();
			this.spinDetail = new LanviVio.UI.NumericSpin();
			this.lblRoughness = new System.Windows.Forms.Label();
			this.spinRoughness = new LanviVio.UI.NumericSpin();
			this.trkRoughness = new LanviVio.UI.TrackBar();
			this.lbl_1_Turbulence = new System.Windows.Forms.Label();
			this.trkTurbulence = new LanviVio.UI.TrackBar();
			this.spinTurbulence = new LanviVio.UI.NumericSpin();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tableLayout_2 = new System.Windows.Forms.TableLayoutPanel();
			this.btnResetStretchAngle = new System.Windows.Forms.Button();
			this.btnResetStretchAmount = new System.Windows.Forms.Button();
			this.lbl_2_Amount = new System.Windows.Forms.Label();
			this.lbl_2_Angle = new System.Windows.Forms.Label();
			this.angleStretchAngle = new LanviVio.UI.AngleChooserControl();
			this.spinStretchAngle = new LanviVio.UI.NumericSpin();
			this.trkStretchAmount = new LanviVio.UI.TrackBar();
			this.spinStretchAmount = new LanviVio.UI.NumericSpin();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.btnResetEdgeBehaviour = new System.Windows.Forms.Button();
			this.edgeBehaviourRadioButtonList = new LanviVio.UI.RadioButtonList();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tableLayout_1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinScale)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trkScale)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trkAmount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinAmount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trkQuality)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinQuality)).BeginInit();
			this.tabPage4.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trkDetail)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinDetail)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinRoughness)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trkRoughness)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trkTurbulence)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinTurbulence)).BeginInit();
			this.tabPage2.SuspendLayout();
			this.tableLayout_2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinStretchAngle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trkStretchAmount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinStretchAmount)).BeginInit();
			this.tabPage3.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(229, 228);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(310, 228);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnReset
			// 
			this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnReset.Location = new System.Drawing.Point(12, 228);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(75, 23);
			this.btnReset.TabIndex = 3;
			this.btnReset.Text = "Reset";
			this.btnReset.UseVisualStyleBackColor = true;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.HotTrack = true;
			this.tabControl1.Location = new System.Drawing.Point(12, 12);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(373, 210);
			this.tabControl1.TabIndex = 4;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.tableLayout_1);
			this.tabPage1.Location = new System.Drawing.Point(4, 24);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(365, 182);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "General";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// tableLayout_1
			// 
			this.tableLayout_1.ColumnCount = 4;
			this.tableLayout_1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.tableLayout_1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayout_1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayout_1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayout_1.Controls.Add(this.btnResetQuality, 3, 2);
			this.tableLayout_1.Controls.Add(this.btnResetAmount, 3, 1);
			this.tableLayout_1.Controls.Add(this.btnResetScale, 3, 0);
			this.tableLayout_1.Controls.Add(this.lbl_1_Scale, 0, 0);
			this.tableLayout_1.Controls.Add(this.spinScale, 2, 0);
			this.tableLayout_1.Controls.Add(this.trkScale, 1, 0);
			this.tableLayout_1.Controls.Add(this.lbl_1_Amount, 0, 1);
			this.tableLayout_1.Controls.Add(this.trkAmount, 1, 1);
			this.tableLayout_1.Controls.Add(this.spinAmount, 2, 1);
			this.tableLayout_1.Controls.Add(this.lbl_1_Quality, 0, 2);
			this.tableLayout_1.Controls.Add(this.trkQuality, 1, 2);
			this.tableLayout_1.Controls.Add(this.spinQuality, 2, 2);
			this.tableLayout_1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayout_1.Location = new System.Drawing.Point(3, 3);
			this.tableLayout_1.Name = "tableLayout_1";
			this.tableLayout_1.RowCount = 4;
			this.tableLayout_1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayout_1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayout_1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayout_1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayout_1.Size = new System.Drawing.Size(359, 176);
			this.tableLayout_1.TabIndex = 0;
			// 
			// btnResetQuality
			// 
			this.btnResetQuality.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnResetQuality.ImageIndex = 0;
			this.btnResetQuality.ImageList = this.imageList1;
			this.btnResetQuality.Location = new System.Drawing.Point(336, 100);
			this.btnResetQuality.Margin = new System.Windows.Forms.Padding(0, 12, 0, 0);
			this.btnResetQuality.Name = "btnResetQuality";
			this.btnResetQuality.Size = new System.Drawing.Size(23, 23);
			this.btnResetQuality.TabIndex = 14;
			this.btnResetQuality.Tag = "Quality";
			this.toolTip1.SetToolTip(this.btnResetQuality, "Reset Quality");
			this.btnResetQuality.UseVisualStyleBackColor = true;
			this.btnResetQuality.Click += new System.EventHandler(this.btnGenericReset_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
			this.imageList1.Images.SetKeyName(0, "Restart.bmp");
			// 
			// btnResetAmount
			// 
			this.btnResetAmount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnResetAmount.ImageIndex = 0;
			this.btnResetAmount.ImageList = this.imageList1;
			this.btnResetAmount.Location = new System.Drawing.Point(336, 56);
			this.btnResetAmount.Margin = new System.Windows.Forms.Padding(0, 12, 0, 0);
			this.btnResetAmount.Name = "btnResetAmount";
			this.btnResetAmount.Size = new System.Drawing.Size(23, 23);
			this.btnResetAmount.TabIndex = 13;
			this.btnResetAmount.Tag = "Amount";
			this.toolTip1.SetToolTip(this.btnResetAmount, "Reset Amount");
			this.btnResetAmount.UseVisualStyleBackColor = true;
			this.btnResetAmount.Click += new System.EventHandler(this.btnGenericReset_Click);
			// 
			// btnResetScale
			// 
			this.btnResetScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnResetScale.ImageIndex = 0;
			this.btnResetScale.ImageList = this.imageList1;
			this.btnResetScale.Location = new System.Drawing.Point(336, 12);
			this.btnResetScale.Margin = new System.Windows.Forms.Padding(0, 12, 0, 0);
			this.btnResetScale.Name = "btnResetScale";
			this.btnResetScale.Size = new System.Drawing.Size(23, 23);
			this.btnResetScale.TabIndex = 12;
			this.btnResetScale.Tag = "Scale";
			this.toolTip1.SetToolTip(this.btnResetScale, "Reset Scale");
			this.btnResetScale.UseVisualStyleBackColor = true;
			this.btnResetScale.Click += new System.EventHandler(this.btnGenericReset_Click);
			// 
			// lbl_1_Scale
			// 
			this.lbl_1_Scale.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_1_Scale.Location = new System.Drawing.Point(3, 0);
			this.lbl_1_Scale.Name = "lbl_1_Scale";
			this.lbl_1_Scale.Size = new System.Drawing.Size(74, 44);
			this.lbl_1_Scale.TabIndex = 0;
			this.lbl_1_Scale.Text = "Scale";
			this.lbl_1_Scale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// spinScale
			// 
			this.spinScale.Location = new System.Drawing.Point(277, 12);
			this.spinScale.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
			this.spinScale.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
			this.spinScale.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinScale.MinimumSize = new System.Drawing.Size(0, 22);
			this.spinScale.Name = "spinScale";
			this.spinScale.Size = new System.Drawing.Size(54, 25);
			this.spinScale.TabIndex = 2;
			this.spinScale.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// trkScale
			// 
			this.trkScale.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trkScale.Location = new System.Drawing.Point(83, 3);
			this.trkScale.Maximum = 200;
			this.trkScale.Minimum = 1;
			this.trkScale.Name = "trkScale";
			this.trkScale.Size = new System.Drawing.Size(188, 38);
			this.trkScale.TabIndex = 1;
			this.trkScale.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trkScale.Value = 1;
			// 
			// lbl_1_Amount
			// 
			this.lbl_1_Amount.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_1_Amount.Location = new System.Drawing.Point(3, 44);
			this.lbl_1_Amount.Name = "lbl_1_Amount";
			this.lbl_1_Amount.Size = new System.Drawing.Size(74, 44);
			this.lbl_1_Amount.TabIndex = 3;
			this.lbl_1_Amount.Text = "Amount";
			this.lbl_1_Amount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// trkAmount
			// 
			this.trkAmount.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trkAmount.Location = new System.Drawing.Point(83, 47);
			this.trkAmount.Maximum = 100;
			this.trkAmount.Name = "trkAmount";
			this.trkAmount.Size = new System.Drawing.Size(188, 38);
			this.trkAmount.TabIndex = 4;
			this.trkAmount.TickFrequency = 10;
			this.trkAmount.TickStyle = System.Windows.Forms.TickStyle.None;
			// 
			// spinAmount
			// 
			this.spinAmount.Location = new System.Drawing.Point(277, 56);
			this.spinAmount.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
			this.spinAmount.MinimumSize = new System.Drawing.Size(0, 22);
			this.spinAmount.Name = "spinAmount";
			this.spinAmount.Size = new System.Drawing.Size(54, 25);
			this.spinAmount.TabIndex = 5;
			// 
			// lbl_1_Quality
			// 
			this.lbl_1_Quality.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_1_Quality.Location = new System.Drawing.Point(3, 88);
			this.lbl_1_Quality.Name = "lbl_1_Quality";
			this.lbl_1_Quality.Size = new System.Drawing.Size(74, 44);
			this.lbl_1_Quality.TabIndex = 9;
			this.lbl_1_Quality.Text = "Quality";
			this.lbl_1_Quality.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// trkQuality
			// 
			this.trkQuality.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trkQuality.Location = new System.Drawing.Point(83, 91);
			this.trkQuality.Maximum = 5;
			this.trkQuality.Minimum = 1;
			this.trkQuality.Name = "trkQuality";
			this.trkQuality.Size = new System.Drawing.Size(188, 38);
			this.trkQuality.TabIndex = 10;
			this.trkQuality.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trkQuality.Value = 1;
			// 
			// spinQuality
			// 
			this.spinQuality.Location = new System.Drawing.Point(277, 100);
			this.spinQuality.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
			this.spinQuality.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.spinQuality.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinQuality.MinimumSize = new System.Drawing.Size(0, 22);
			this.spinQuality.Name = "spinQuality";
			this.spinQuality.Size = new System.Drawing.Size(54, 25);
			this.spinQuality.TabIndex = 11;
			this.spinQuality.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.tableLayoutPanel1);
			this.tabPage4.Location = new System.Drawing.Point(4, 24);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage4.Size = new System.Drawing.Size(365, 182);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "Detail";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 4;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel1.Controls.Add(this.btnResetTurbulence, 3, 2);
			this.tableLayoutPanel1.Controls.Add(this.btnResetRoughness, 3, 1);
			this.tableLayoutPanel1.Controls.Add(this.btnResetDetail, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.lblDetail, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.trkDetail, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.spinDetail, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.lblRoughness, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.spinRoughness, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.trkRoughness, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.lbl_1_Turbulence, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.trkTurbulence, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.spinTurbulence, 2, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(359, 176);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// btnResetTurbulence
			// 
			this.btnResetTurbulence.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnResetTurbulence.ImageIndex = 0;
			this.btnResetTurbulence.ImageList = this.imageList1;
			this.btnResetTurbulence.Location = new System.Drawing.Point(336, 100);
			this.btnResetTurbulence.Margin = new System.Windows.Forms.Padding(0, 12, 0, 0);
			this.btnResetTurbulence.Name = "btnResetTurbulence";
			this.btnResetTurbulence.Size = new System.Drawing.Size(23, 23);
			this.btnResetTurbulence.TabIndex = 15;
			this.btnResetTurbulence.Tag = "Turbulence";
			this.toolTip1.SetToolTip(this.btnResetTurbulence, "Reset Turbulence");
			this.btnResetTurbulence.UseVisualStyleBackColor = true;
			this.btnResetTurbulence.Click += new System.EventHandler(this.btnGenericReset_Click);
			// 
			// btnResetRoughness
			// 
			this.btnResetRoughness.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnResetRoughness.ImageIndex = 0;
			this.btnResetRoughness.ImageList = this.imageList1;
			this.btnResetRoughness.Location = new System.Drawing.Point(336, 56);
			this.btnResetRoughness.Margin = new System.Windows.Forms.Padding(0, 12, 0, 0);
			this.btnResetRoughness.Name = "btnResetRoughness";
			this.btnResetRoughness.Size = new System.Drawing.Size(23, 23);
			this.btnResetRoughness.TabIndex = 14;
			this.btnResetRoughness.Tag = "Roughness";
			this.toolTip1.SetToolTip(this.btnResetRoughness, "Reset Roughness");
			this.btnResetRoughness.UseVisualStyleBackColor = true;
			this.btnResetRoughness.Click += new System.EventHandler(this.btnGenericReset_Click);
			// 
			// btnResetDetail
			// 
			this.btnResetDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnResetDetail.ImageIndex = 0;
			this.btnResetDetail.ImageList = this.imageList1;
			this.btnResetDetail.Location = new System.Drawing.Point(336, 12);
			this.btnResetDetail.Margin = new System.Windows.Forms.Padding(0, 12, 0, 0);
			this.btnResetDetail.Name = "btnResetDetail";
			this.btnResetDetail.Size = new System.Drawing.Size(23, 23);
			this.btnResetDetail.TabIndex = 13;
			this.btnResetDetail.Tag = "Detail";
			this.toolTip1.SetToolTip(this.btnResetDetail, "Reset Detail");
			this.btnResetDetail.UseVisualStyleBackColor = true;
			this.btnResetDetail.Click += new System.EventHandler(this.btnGenericReset_Click);
			// 
			// lblDetail
			// 
			this.lblDetail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblDetail.Location = new System.Drawing.Point(3, 0);
			this.lblDetail.Name = "lblDetail";
			this.lblDetail.Size = new System.Drawing.Size(74, 44);
			this.lblDetail.TabIndex = 3;
			this.lblDetail.Text = "Detail";
			this.lblDetail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// trkDetail
			// 
			this.trkDetail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trkDetail.Location = new System.Drawing.Point(78, 3);
			this.trkDetail.Maximum = 100;
			this.trkDetail.Name = "trkDetail";
			this.trkDetail.Size = new System.Drawing.Size(193, 38);
			this.trkDetail.TabIndex = 4;
			this.trkDetail.TickFrequency = 10;
			this.trkDetail.TickStyle = System.Windows.Forms.TickStyle.None;
			// 
			// spinDetail
			// 
			this.spinDetail.Location = new System.Drawing.Point(277, 12);
			this.spinDetail.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
			this.spinDetail.MinimumSize = new System.Drawing.Size(0, 22);
			this.spinDetail.Name = "spinDetail";
			this.spinDetail.Size = new System.Drawing.Size(54, 25);
			this.spinDetail.TabIndex = 5;
			// 
			// lblRoughness
			// 
			this.lblRoughness.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblRoughness.Location = new System.Drawing.Point(3, 44);
			this.lblRoughness.Name = "lblRoughness";
			this.lblRoughness.Size = new System.Drawing.Size(74, 44);
			this.lblRoughness.TabIndex = 0;
			this.lblRoughness.Text = "Roughness";
			this.lblRoughness.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// spinRoughness
			// 
			this.spinRoughness.Location = new System.Drawing.Point(277, 56);
			this.spinRoughness.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
			this.spinRoughness.MinimumSize = new System.Drawing.Size(0, 22);
			this.spinRoughness.Name = "spinRoughness";
			this.spinRoughness.Size = new System.Drawing.Size(54, 25);
			this.spinRoughness.TabIndex = 2;
			// 
			// trkRoughness
			// 
			this.trkRoughness.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trkRoughness.Location = new System.Drawing.Point(78, 47);
			this.trkRoughness.Maximum = 100;
			this.trkRoughness.Name = "trkRoughness";
			this.trkRoughness.Size = new System.Drawing.Size(193, 38);
			this.trkRoughness.TabIndex = 1;
			this.trkRoughness.TickStyle = System.Windows.Forms.TickStyle.None;
			// 
			// lbl_1_Turbulence
			// 
			this.lbl_1_Turbulence.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_1_Turbulence.Location = new System.Drawing.Point(3, 88);
			this.lbl_1_Turbulence.Name = "lbl_1_Turbulence";
			this.lbl_1_Turbulence.Size = new System.Drawing.Size(74, 44);
			this.lbl_1_Turbulence.TabIndex = 9;
			this.lbl_1_Turbulence.Text = "Turbulence";
			this.lbl_1_Turbulence.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// trkTurbulence
			// 
			this.trkTurbulence.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trkTurbulence.Location = new System.Drawing.Point(78, 91);
			this.trkTurbulence.Maximum = 100;
			this.trkTurbulence.Name = "trkTurbulence";
			this.trkTurbulence.Size = new System.Drawing.Size(193, 38);
			this.trkTurbulence.TabIndex = 7;
			this.trkTurbulence.TickStyle = System.Windows.Forms.TickStyle.None;
			// 
			// spinTurbulence
			// 
			this.spinTurbulence.Location = new System.Drawing.Point(277, 100);
			this.spinTurbulence.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
			this.spinTurbulence.MinimumSize = new System.Drawing.Size(0, 22);
			this.spinTurbulence.Name = "spinTurbulence";
			this.spinTurbulence.Size = new System.Drawing.Size(54, 25);
			this.spinTurbulence.TabIndex = 10;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.tableLayout_2);
			this.tabPage2.Location = new System.Drawing.Point(4, 24);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(365, 182);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Stretch";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// tableLayout_2
			// 
			this.tableLayout_2.ColumnCount = 4;
			this.tableLayout_2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.tableLayout_2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayout_2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayout_2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayout_2.Controls.Add(this.btnResetStretchAngle, 3, 1);
			this.tableLayout_2.Controls.Add(this.btnResetStretchAmount, 3, 0);
			this.tableLayout_2.Controls.Add(this.lbl_2_Amount, 0, 0);
			this.tableLayout_2.Controls.Add(this.lbl_2_Angle, 0, 1);
			this.tableLayout_2.Controls.Add(this.angleStretchAngle, 1, 1);
			this.tableLayout_2.Controls.Add(this.spinStretchAngle, 2, 1);
			this.tableLayout_2.Controls.Add(this.trkStretchAmount, 1, 0);
			this.tableLayout_2.Controls.Add(this.spinStretchAmount, 2, 0);
			this.tableLayout_2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayout_2.Location = new System.Drawing.Point(3, 3);
			this.tableLayout_2.Name = "tableLayout_2";
			this.tableLayout_2.RowCount = 2;
			this.tableLayout_2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayout_2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayout_2.Size = new System.Drawing.Size(359, 176);
			this.tableLayout_2.TabIndex = 0;
			// 
			// btnResetStretchAngle
			// 
			this.btnResetStretchAngle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnResetStretchAngle.ImageIndex = 0;
			this.btnResetStretchAngle.ImageList = this.imageList1;
			this.btnResetStretchAngle.Location = new System.Drawing.Point(336, 101);
			this.btnResetStretchAngle.Margin = new System.Windows.Forms.Padding(0, 50, 0, 0);
			this.btnResetStretchAngle.Name = "btnResetStretchAngle";
			this.btnResetStretchAngle.Size = new System.Drawing.Size(23, 23);
			this.btnResetStretchAngle.TabIndex = 14;
			this.btnResetStretchAngle.Tag = "Angle";
			this.toolTip1.SetToolTip(this.btnResetStretchAngle, "Reset Stretch Angle");
			this.btnResetStretchAngle.UseVisualStyleBackColor = true;
			this.btnResetStretchAngle.Click += new System.EventHandler(this.btnGenericReset_Click);
			// 
			// btnResetStretchAmount
			// 
			this.btnResetStretchAmount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnResetStretchAmount.ImageIndex = 0;
			this.btnResetStretchAmount.ImageList = this.imageList1;
			this.btnResetStretchAmount.Location = new System.Drawing.Point(336, 12);
			this.btnResetStretchAmount.Margin = new System.Windows.Forms.Padding(0, 12, 0, 0);
			this.btnResetStretchAmount.Name = "btnResetStretchAmount";
			this.btnResetStretchAmount.Size = new System.Drawing.Size(23, 23);
			this.btnResetStretchAmount.TabIndex = 13;
			this.btnResetStretchAmount.Tag = "Stretch";
			this.toolTip1.SetToolTip(this.btnResetStretchAmount, "Reset Stretch Amount");
			this.btnResetStretchAmount.UseVisualStyleBackColor = true;
			this.btnResetStretchAmount.Click += new System.EventHandler(this.btnGenericReset_Click);
			// 
			// lbl_2_Amount
			// 
			this.lbl_2_Amount.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_2_Amount.Location = new System.Drawing.Point(3, 0);
			this.lbl_2_Amount.Name = "lbl_2_Amount";
			this.lbl_2_Amount.Size = new System.Drawing.Size(74, 51);
			this.lbl_2_Amount.TabIndex = 0;
			this.lbl_2_Amount.Text = "Amount";
			this.lbl_2_Amount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbl_2_Angle
			// 
			this.lbl_2_Angle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_2_Angle.Location = new System.Drawing.Point(3, 51);
			this.lbl_2_Angle.Name = "lbl_2_Angle";
			this.lbl_2_Angle.Size = new System.Drawing.Size(74, 127);
			this.lbl_2_Angle.TabIndex = 3;
			this.lbl_2_Angle.Text = "Angle";
			this.lbl_2_Angle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// angleStretchAngle
			// 
			this.angleStretchAngle.BackColor = System.Drawing.Color.Transparent;
			this.angleStretchAngle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.angleStretchAngle.Location = new System.Drawing.Point(83, 54);
			this.angleStretchAngle.Name = "angleStretchAngle";
			this.angleStretchAngle.Size = new System.Drawing.Size(188, 121);
			this.angleStretchAngle.TabIndex = 4;
			this.angleStretchAngle.TabStop = false;
			// 
			// spinStretchAngle
			// 
			this.spinStretchAngle.Location = new System.Drawing.Point(277, 101);
			this.spinStretchAngle.Margin = new System.Windows.Forms.Padding(3, 50, 3, 3);
			this.spinStretchAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
			this.spinStretchAngle.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
			this.spinStretchAngle.MinimumSize = new System.Drawing.Size(0, 22);
			this.spinStretchAngle.Name = "spinStretchAngle";
			this.spinStretchAngle.Size = new System.Drawing.Size(54, 25);
			this.spinStretchAngle.TabIndex = 5;
			// 
			// trkStretchAmount
			// 
			this.trkStretchAmount.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trkStretchAmount.Location = new System.Drawing.Point(73, 3);
			this.trkStretchAmount.Maximum = 100;
			this.trkStretchAmount.Minimum = 1;
			this.trkStretchAmount.Name = "trkStretchAmount";
			this.trkStretchAmount.Size = new System.Drawing.Size(198, 45);
			this.trkStretchAmount.TabIndex = 1;
			this.trkStretchAmount.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trkStretchAmount.Value = 1;
			// 
			// spinStretchAmount
			// 
			this.spinStretchAmount.Location = new System.Drawing.Point(277, 12);
			this.spinStretchAmount.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
			this.spinStretchAmount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinStretchAmount.MinimumSize = new System.Drawing.Size(0, 22);
			this.spinStretchAmount.Name = "spinStretchAmount";
			this.spinStretchAmount.Size = new System.Drawing.Size(54, 25);
			this.spinStretchAmount.TabIndex = 2;
			this.spinStretchAmount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.btnResetEdgeBehaviour);
			this.tabPage3.Controls.Add(this.edgeBehaviourRadioButtonList);
			this.tabPage3.Location = new System.Drawing.Point(4, 24);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(365, 182);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Edge Behaviour";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// btnResetEdgeBehaviour
			// 
			this.btnResetEdgeBehaviour.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnResetEdgeBehaviour.ImageIndex = 0;
			this.btnResetEdgeBehaviour.ImageList = this.imageList1;
			this.btnResetEdgeBehaviour.Location = new System.Drawing.Point(339, 64);
			this.btnResetEdgeBehaviour.Margin = new System.Windows.Forms.Padding(0, 12, 0, 0);
			this.btnResetEdgeBehaviour.Name = "btnResetEdgeBehaviour";
			this.btnResetEdgeBehaviour.Size = new System.Drawing.Size(23, 23);
			this.btnResetEdgeBehaviour.TabIndex = 13;
			this.btnResetEdgeBehaviour.Tag = "EdgeBehaviour";
			this.toolTip1.SetToolTip(this.btnResetEdgeBehaviour, "Reset Edge Behaviour");
			this.btnResetEdgeBehaviour.UseVisualStyleBackColor = true;
			this.btnResetEdgeBehaviour.Click += new System.EventHandler(this.btnGenericReset_Click);
			// 
			// edgeBehaviourRadioButtonList
			// 
			this.edgeBehaviourRadioButtonList.ListEnumeration = typeof(LanviVio.Norvitra.Effects.WarpEdgeBehaviour);
			this.edgeBehaviourRadioButtonList.Location = new System.Drawing.Point(16, 6);
			this.edgeBehaviourRadioButtonList.Name = "edgeBehaviourRadioButtonList";
			this.edgeBehaviourRadioButtonList.Size = new System.Drawing.Size(150, 170);
			this.edgeBehaviourRadioButtonList.TabIndex = 0;
			this.edgeBehaviourRadioButtonList.Value = 0;
			// 
			// DentsWarpEffectConfigDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(397, 263);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btnReset);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Name = "DentsWarpEffectConfigDialog";
			this.Text = "DentsWarpEffectConfigDialog";
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnReset, 0);
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tableLayout_1.ResumeLayout(false);
			this.tableLayout_1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinScale)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trkScale)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trkAmount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinAmount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trkQuality)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinQuality)).EndInit();
			this.tabPage4.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trkDetail)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinDetail)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinRoughness)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trkRoughness)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trkTurbulence)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinTurbulence)).EndInit();
			this.tabPage2.ResumeLayout(false);
			this.tableLayout_2.ResumeLayout(false);
			this.tableLayout_2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinStretchAngle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trkStretchAmount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinStretchAmount)).EndInit();
			this.tabPage3.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Created first in InitializeComponent so the image list and tooltip can be added to it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnReset;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TableLayoutPanel tableLayout_1;
		private System.Windows.Forms.Label lbl_1_Scale;
		private System.Windows.Forms.Label lbl_1_Amount;
		private System.Windows.Forms.Label lbl_1_Quality;
		private NumericSpin spinScale; // UI
		private NumericSpin spinAmount; // UI
		private NumericSpin spinQuality; // UI
		private LanviVio.UI.TrackBar trkScale; // UI
		private LanviVio.UI.TrackBar trkAmount; // UI
		private LanviVio.UI.TrackBar trkQuality; // UI
		private System.Windows.Forms.TableLayoutPanel tableLayout_2;
		private System.Windows.Forms.Label lbl_2_Angle;
		private System.Windows.Forms.Label lbl_2_Amount;
		private LanviVio.UI.TrackBar trkStretchAmount; // UI
		private AngleChooserControl angleStretchAngle; // UI
		private NumericSpin spinStretchAmount; // UI
		private NumericSpin spinStretchAngle; // UI
		private System.Windows.Forms.TabPage tabPage3;
		private RadioButtonList edgeBehaviourRadioButtonList; // UI
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label lblRoughness;
		private NumericSpin spinRoughness; // UI
		private LanviVio.UI.TrackBar trkRoughness; // UI
		private System.Windows.Forms.Label lblDetail;
		private LanviVio.UI.TrackBar trkDetail; // UI
		private NumericSpin spinDetail; // UI
		private System.Windows.Forms.Label lbl_1_Turbulence;
		private NumericSpin spinTurbulence; // UI
		private LanviVio.UI.TrackBar trkTurbulence; // UI
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Button btnResetQuality;
		private System.Windows.Forms.Button btnResetAmount;
		private System.Windows.Forms.Button btnResetScale;
		private System.Windows.Forms.Button btnResetTurbulence;
		private System.Windows.Forms.Button btnResetRoughness;
		private System.Windows.Forms.Button btnResetDetail;
		private System.Windows.Forms.Button btnResetStretchAngle;
		private System.Windows.Forms.Button btnResetStretchAmount;
		private System.Windows.Forms.Button btnResetEdgeBehaviour;
		private System.Windows.Forms.ToolTip toolTip1;
	}
}
