namespace LanviVio.Norvitra
{
	partial class HueSatConfigDialogBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose( );
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent( )
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HueSatConfigDialogBase));
			this.colorWheel1 = new LanviVio.UI.ColorWheel();
			this.hueGradientControl = new LanviVio.UI.ColorGradientControl();
			this.headerLabel1 = new LanviVio.UI.HeaderLabel();
			this.hueNumericSpin = new LanviVio.UI.NumericSpin();
			this.headerLabel2 = new PaintDotNet.HeaderLabel();
			this.saturationGradientControl = new LanviVio.UI.ColorGradientControl();
			this.saturationNumericSpin = new LanviVio.UI.NumericSpin();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.primaryColorRectangle = new LanviVio.UI.ColorRectangleControl();
			this.secondaryColorRectangle = new LanviVio.UI.ColorRectangleControl();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnResetHue = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.btnResetSaturation = new System.Windows.Forms.Button();
			this.btnReset = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.hueNumericSpin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.saturationNumericSpin)).BeginInit();
			this.SuspendLayout();
			// 
			// colorWheel1
			// 
			this.colorWheel1.BackColor = System.Drawing.Color.Transparent;
			this.colorWheel1.Location = new System.Drawing.Point(14, 14);
			this.colorWheel1.Name = "colorWheel1";
			this.colorWheel1.Size = new System.Drawing.Size(196, 196);
			this.colorWheel1.TabIndex = 0;
			this.colorWheel1.TabStop = false;
			// 
			// hueGradientControl
			// 
			this.hueGradientControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.hueGradientControl.Count = 1;
			this.hueGradientControl.DrawNearNub = false;
			this.hueGradientControl.Location = new System.Drawing.Point(233, 34);
			this.hueGradientControl.MaxColor = System.Drawing.Color.Green;
			this.hueGradientControl.MaxValue = 359;
			this.hueGradientControl.MinColor = System.Drawing.Color.Red;
			this.hueGradientControl.Name = "hueGradientControl";
			this.hueGradientControl.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.hueGradientControl.Size = new System.Drawing.Size(161, 23);
			this.hueGradientControl.TabIndex = 2;
			this.hueGradientControl.TabStop = false;
			this.hueGradientControl.Value = 0;
			// 
			// headerLabel1
			// 
			this.headerLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.headerLabel1.Location = new System.Drawing.Point(233, 12);
			this.headerLabel1.Name = "headerLabel1";
			this.headerLabel1.Size = new System.Drawing.Size(255, 16);
			this.headerLabel1.TabIndex = 1;
			this.headerLabel1.TabStop = false;
			this.headerLabel1.Text = "Hue";
			// 
			// hueNumericSpin
			// 
			this.hueNumericSpin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.hueNumericSpin.Location = new System.Drawing.Point(400, 34);
			this.hueNumericSpin.Maximum = new decimal(new int[] {
            359,
            0,
            0,
            0});
			this.hueNumericSpin.MinimumSize = new System.Drawing.Size(0, 25);
			this.hueNumericSpin.Name = "hueNumericSpin";
			this.hueNumericSpin.RangeWraps = true;
			this.hueNumericSpin.Size = new System.Drawing.Size(49, 25);
			this.hueNumericSpin.TabIndex = 1;
			this.hueNumericSpin.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
			// 
			// headerLabel2
			// 
			this.headerLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.headerLabel2.Location = new System.Drawing.Point(233, 63);
			this.headerLabel2.Name = "headerLabel2";
			this.headerLabel2.Size = new System.Drawing.Size(255, 16);
			this.headerLabel2.TabIndex = 4;
			this.headerLabel2.TabStop = false;
			this.headerLabel2.Text = "Saturation";
			// 
			// saturationGradientControl
			// 
			this.saturationGradientControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.saturationGradientControl.Count = 1;
			this.saturationGradientControl.DrawNearNub = false;
			this.saturationGradientControl.Location = new System.Drawing.Point(233, 85);
			this.saturationGradientControl.MaxColor = System.Drawing.Color.Red;
			this.saturationGradientControl.MinColor = System.Drawing.Color.White;
			this.saturationGradientControl.Name = "saturationGradientControl";
			this.saturationGradientControl.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.saturationGradientControl.Size = new System.Drawing.Size(161, 23);
			this.saturationGradientControl.TabIndex = 5;
			this.saturationGradientControl.TabStop = false;
			this.saturationGradientControl.Value = 0;
			// 
			// saturationNumericSpin
			// 
			this.saturationNumericSpin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.saturationNumericSpin.Location = new System.Drawing.Point(400, 85);
			this.saturationNumericSpin.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.saturationNumericSpin.MinimumSize = new System.Drawing.Size(0, 25);
			this.saturationNumericSpin.Name = "saturationNumericSpin";
			this.saturationNumericSpin.Size = new System.Drawing.Size(49, 25);
			this.saturationNumericSpin.TabIndex = 3;
			this.saturationNumericSpin.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(322, 187);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(403, 187);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// primaryColorRectangle
			// 
			this.primaryColorRectangle.Location = new System.Drawing.Point(14, 14);
			this.primaryColorRectangle.Name = "primaryColorRectangle";
			this.primaryColorRectangle.RectangleColor = System.Drawing.Color.Empty;
			this.primaryColorRectangle.Size = new System.Drawing.Size(28, 28);
			this.primaryColorRectangle.TabIndex = 9;
			this.primaryColorRectangle.TabStop = false;
			this.toolTip1.SetToolTip(this.primaryColorRectangle, "Primary Color");
			this.primaryColorRectangle.MouseClick += new System.Windows.Forms.MouseEventHandler(this.primaryColorRectangle_Click);
			// 
			// secondaryColorRectangle
			// 
			this.secondaryColorRectangle.Location = new System.Drawing.Point(184, 14);
			this.secondaryColorRectangle.Name = "secondaryColorRectangle";
			this.secondaryColorRectangle.RectangleColor = System.Drawing.Color.Empty;
			this.secondaryColorRectangle.Size = new System.Drawing.Size(28, 28);
			this.secondaryColorRectangle.TabIndex = 10;
			this.secondaryColorRectangle.TabStop = false;
			this.toolTip1.SetToolTip(this.secondaryColorRectangle, "Secondary Color");
			this.secondaryColorRectangle.MouseClick += new System.Windows.Forms.MouseEventHandler(this.secondaryColorRectangle_Click);
			// 
			// toolTip1
			// 
			this.toolTip1.AutoPopDelay = 5000;
			this.toolTip1.InitialDelay = 250;
			this.toolTip1.ReshowDelay = 100;
			// 
			// btnResetHue
			// 
			this.btnResetHue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnResetHue.ImageIndex = 0;
			this.btnResetHue.ImageList = this.imageList1;
			this.btnResetHue.Location = new System.Drawing.Point(454, 34);
			this.btnResetHue.Margin = new System.Windows.Forms.Padding(0);
			this.btnResetHue.Name = "btnResetHue";
			this.btnResetHue.Size = new System.Drawing.Size(25, 25);
			this.btnResetHue.TabIndex = 2;
			this.btnResetHue.Tag = "Hue";
			this.toolTip1.SetToolTip(this.btnResetHue, "Reset Hue");
			this.btnResetHue.UseVisualStyleBackColor = true;
			this.btnResetHue.Click += new System.EventHandler(this.btnResetProperty_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
			this.imageList1.Images.SetKeyName(0, "Restart.bmp");
			// 
			// btnResetSaturation
			// 
			this.btnResetSaturation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnResetSaturation.ImageIndex = 0;
			this.btnResetSaturation.ImageList = this.imageList1;
			this.btnResetSaturation.Location = new System.Drawing.Point(454, 85);
			this.btnResetSaturation.Margin = new System.Windows.Forms.Padding(0);
			this.btnResetSaturation.Name = "btnResetSaturation";
			this.btnResetSaturation.Size = new System.Drawing.Size(25, 25);
			this.btnResetSaturation.TabIndex = 4;
			this.btnResetSaturation.Tag = "Saturation";
			this.toolTip1.SetToolTip(this.btnResetSaturation, "Reset Saturation");
			this.btnResetSaturation.UseVisualStyleBackColor = true;
			this.btnResetSaturation.Click += new System.EventHandler(this.btnResetProperty_Click);
			// 
			// btnReset
			// 
			this.btnReset.Location = new System.Drawing.Point(184, 187);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(75, 23);
			this.btnReset.TabIndex = 5;
			this.btnReset.Text = "Reset";
			this.btnReset.UseVisualStyleBackColor = true;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// HueSatConfigDialogBase
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(490, 223);
			this.Controls.Add(this.btnReset);
			this.Controls.Add(this.btnResetSaturation);
			this.Controls.Add(this.btnResetHue);
			this.Controls.Add(this.primaryColorRectangle);
			this.Controls.Add(this.secondaryColorRectangle);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.saturationNumericSpin);
			this.Controls.Add(this.saturationGradientControl);
			this.Controls.Add(this.headerLabel2);
			this.Controls.Add(this.hueNumericSpin);
			this.Controls.Add(this.headerLabel1);
			this.Controls.Add(this.hueGradientControl);
			this.Controls.Add(this.colorWheel1);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "HueSatConfigDialogBase";
			this.Text = "HueSatConfigDialogBase";
			this.Controls.SetChildIndex(this.colorWheel1, 0);
			this.Controls.SetChildIndex(this.hueGradientControl, 0);
			this.Controls.SetChildIndex(this.headerLabel1, 0);
			this.Controls.SetChildIndex(this.hueNumericSpin, 0);
			this.Controls.SetChildIndex(this.headerLabel2, 0);
			this.Controls.SetChildIndex(this.saturationGradientControl, 0);
			this.Controls.SetChildIndex(this.saturationNumericSpin, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.secondaryColorRectangle, 0);
			this.Controls.SetChildIndex(this.primaryColorRectangle, 0);
			this.Controls.SetChildIndex(this.btnResetHue, 0);
			this.Controls.SetChildIndex(this.btnResetSaturation, 0);
			this.Controls.SetChildIndex(this.btnReset, 0);
			((System.ComponentModel.ISupportInitialize)(this.hueNumericSpin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.saturationNumericSpin)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
