namespace LanviVio.Norvitra.Effects
{
	partial class ThresholdEffectConfigDialog
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboEffectChannel;
		private LanviVio.Norvitra.Controls.ThresholdHistogramControl histogramControl1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private LanviVio.UI.ColorGradientControl gradientStartEndLevel;
		private LanviVio.UI.NumericSpin inputStartUpDown;
		private LanviVio.UI.NumericSpin inputEndUpDown;
		private LanviVio.Norvitra.Controls.SplitButton btnAuto;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem upperToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem lowerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem medianToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem top10ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem bottom10ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem top1ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem bottom1ToolStripMenuItem;
		private System.ComponentModel.BackgroundWorker histogramLoadWorker;
		private System.Windows.Forms.ToolTip toolTip1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.comboEffectChannel = new System.Windows.Forms.ComboBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.inputStartUpDown = new LanviVio.UI.NumericSpin();
			this.inputEndUpDown = new LanviVio.UI.NumericSpin();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.medianToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.upperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.lowerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.top1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.top10ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bottom10ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bottom1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.histogramLoadWorker = new System.ComponentModel.BackgroundWorker();
			this.btnAuto = new LanviVio.Norvitra.Controls.SplitButton();
			this.gradientStartEndLevel = new LanviVio.UI.ColorGradientControl();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.histogramControl1 = new LanviVio.Norvitra.Controls.ThresholdHistogramControl();
			((System.ComponentModel.ISupportInitialize)(this.inputStartUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.inputEndUpDown)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(57, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "Channel :";
			// 
			// comboEffectChannel
			// 
			this.comboEffectChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboEffectChannel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.comboEffectChannel.Location = new System.Drawing.Point(72, 12);
			this.comboEffectChannel.Name = "comboEffectChannel";
			this.comboEffectChannel.Size = new System.Drawing.Size(92, 23);
			this.comboEffectChannel.TabIndex = 2;
			this.comboEffectChannel.SelectedIndexChanged += new System.EventHandler(this.comboEffectChannel_SelectedIndexChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(197, 239);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(117, 239);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// inputStartUpDown
			// 
			this.inputStartUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.inputStartUpDown.Location = new System.Drawing.Point(12, 208);
			this.inputStartUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
			this.inputStartUpDown.MinimumSize = new System.Drawing.Size(0, 25);
			this.inputStartUpDown.Name = "inputStartUpDown";
			this.inputStartUpDown.Size = new System.Drawing.Size(42, 25);
			this.inputStartUpDown.TabIndex = 3;
			this.inputStartUpDown.Value = new decimal(new int[] { 255, 0, 0, 0 });
			this.inputStartUpDown.ValueChanged += new System.EventHandler(this.inputStartUpDown_ValueChanged);
			this.inputStartUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.inputStartUpDown_Validating);
			// 
			// inputEndUpDown
			// 
			this.inputEndUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.inputEndUpDown.Location = new System.Drawing.Point(230, 208);
			this.inputEndUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
			this.inputEndUpDown.MinimumSize = new System.Drawing.Size(0, 25);
			this.inputEndUpDown.Name = "inputEndUpDown";
			this.inputEndUpDown.Size = new System.Drawing.Size(42, 25);
			this.inputEndUpDown.TabIndex = 4;
			this.inputEndUpDown.Value = new decimal(new int[] { 255, 0, 0, 0 });
			this.inputEndUpDown.ValueChanged += new System.EventHandler(this.inputEndUpDown_ValueChanged);
			this.inputEndUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.inputEndUpDown_Validating);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.medianToolStripMenuItem,
				this.upperToolStripMenuItem,
				this.lowerToolStripMenuItem,
				this.top1ToolStripMenuItem,
				this.top10ToolStripMenuItem,
				this.bottom10ToolStripMenuItem,
				this.bottom1ToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(140, 158);
			this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
			// 
			// medianToolStripMenuItem
			// 
			this.medianToolStripMenuItem.Name = "medianToolStripMenuItem";
			this.medianToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
			this.medianToolStripMenuItem.Tag = AutoLevelType.Median;
			this.medianToolStripMenuItem.Text = "Median";
			// 
			// upperToolStripMenuItem
			// 
			this.upperToolStripMenuItem.Name = "upperToolStripMenuItem";
			this.upperToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
			this.upperToolStripMenuItem.Tag = AutoLevelType.TopHalf;
			this.upperToolStripMenuItem.Text = "Upper Half";
			// 
			// lowerToolStripMenuItem
			// 
			this.lowerToolStripMenuItem.Name = "lowerToolStripMenuItem";
			this.lowerToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
			this.lowerToolStripMenuItem.Tag = AutoLevelType.BottomHalf;
			this.lowerToolStripMenuItem.Text = "Lower Half";
			// 
			// top1ToolStripMenuItem
			// 
			this.top1ToolStripMenuItem.Name = "top1ToolStripMenuItem";
			this.top1ToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
			this.top1ToolStripMenuItem.Tag = AutoLevelType.Top1;
			this.top1ToolStripMenuItem.Text = "Top 1%";
			// 
			// top10ToolStripMenuItem
			// 
			this.top10ToolStripMenuItem.Name = "top10ToolStripMenuItem";
			this.top10ToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
			this.top10ToolStripMenuItem.Tag = AutoLevelType.Top10;
			this.top10ToolStripMenuItem.Text = "Top 10%";
			// 
			// bottom10ToolStripMenuItem
			// 
			this.bottom10ToolStripMenuItem.Name = "bottom10ToolStripMenuItem";
			this.bottom10ToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
			this.bottom10ToolStripMenuItem.Tag = AutoLevelType.Bottom10;
			this.bottom10ToolStripMenuItem.Text = "Bottom 10%";
			// 
			// bottom1ToolStripMenuItem
			// 
			this.bottom1ToolStripMenuItem.Name = "bottom1ToolStripMenuItem";
			this.bottom1ToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
			this.bottom1ToolStripMenuItem.Tag = AutoLevelType.Bottom1;
			this.bottom1ToolStripMenuItem.Text = "Bottom 1%";
			// 
			// histogramLoadWorker
			// 
			this.histogramLoadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.histogramLoadWorker_DoWork);
			this.histogramLoadWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.histogramLoadWorker_RunWorkerCompleted);
			// 
			// btnAuto
			// 
			this.btnAuto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAuto.ContextMenuStrip = this.contextMenuStrip1;
			this.btnAuto.Location = new System.Drawing.Point(12, 239);
			this.btnAuto.Name = "btnAuto";
			this.btnAuto.Size = new System.Drawing.Size(75, 23);
			this.btnAuto.TabIndex = 5;
			this.btnAuto.Text = "Auto";
			this.btnAuto.UseVisualStyleBackColor = true;
			this.btnAuto.Click += new System.EventHandler(this.btnAuto_Click);
			// 
			// gradientStartEndLevel
			// 
			this.gradientStartEndLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.gradientStartEndLevel.Count = 2;
			this.gradientStartEndLevel.DrawNearNub = false;
			this.gradientStartEndLevel.Location = new System.Drawing.Point(12, 177);
			this.gradientStartEndLevel.MaxColor = System.Drawing.Color.Empty;
			this.gradientStartEndLevel.MinColor = System.Drawing.Color.White;
			this.gradientStartEndLevel.Name = "gradientStartEndLevel";
			this.gradientStartEndLevel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.gradientStartEndLevel.Size = new System.Drawing.Size(260, 25);
			this.gradientStartEndLevel.TabIndex = 0;
			this.gradientStartEndLevel.TabStop = false;
			this.gradientStartEndLevel.Value = 0;
			this.gradientStartEndLevel.ValueChanged += new System.EventHandler(this.gradientStartEndLevel_ValueChanged);
			// 
			// histogramControl1
			// 
			this.histogramControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.histogramControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.histogramControl1.DisplayChannel = 0;
			this.histogramControl1.DisplayType = LanviVio.Norvitra.Controls.HistogramDisplayType.Histogram;
			this.histogramControl1.EndLevel = 255;
			this.histogramControl1.Histogram = null;
			this.histogramControl1.Location = new System.Drawing.Point(12, 41);
			this.histogramControl1.Name = "histogramControl1";
			this.histogramControl1.ScaleType = LanviVio.Norvitra.Controls.HistogramScaleType.Linear;
			this.histogramControl1.Size = new System.Drawing.Size(260, 130);
			this.histogramControl1.StartLevel = 128;
			this.histogramControl1.TabIndex = 0;
			this.histogramControl1.TabStop = false;
			// 
			// ThresholdEffectConfigDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(284, 274);
			this.Controls.Add(this.btnAuto);
			this.Controls.Add(this.inputEndUpDown);
			this.Controls.Add(this.inputStartUpDown);
			this.Controls.Add(this.gradientStartEndLevel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.histogramControl1);
			this.Controls.Add(this.comboEffectChannel);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Location = new System.Drawing.Point(0, 0);
			this.MinimumSize = new System.Drawing.Size(292, 304);
			this.Name = "ThresholdEffectConfigDialog";
			this.Text = "Threshold";
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.comboEffectChannel, 0);
			this.Controls.SetChildIndex(this.histogramControl1, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.gradientStartEndLevel, 0);
			this.Controls.SetChildIndex(this.inputStartUpDown, 0);
			this.Controls.SetChildIndex(this.inputEndUpDown, 0);
			this.Controls.SetChildIndex(this.btnAuto, 0);
			((System.ComponentModel.ISupportInitialize)(this.inputStartUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.inputEndUpDown)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
