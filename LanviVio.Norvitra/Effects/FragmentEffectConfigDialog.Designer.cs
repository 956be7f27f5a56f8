using System;

namespace LanviVio.Norvitra.Effects
{
	partial class FragmentEffectConfigDialog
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
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnReset = new System.Windows.Forms.Button();
			this.trackBarPoints = new System.Windows.Forms.TrackBar();
			this.trackBarOffset = new System.Windows.Forms.TrackBar();
			this.trackBarDistance = new System.Windows.Forms.TrackBar();
			this.headerLabel1 = new PaintDotNet.HeaderLabel();
			this.headerLabel2 = new PaintDotNet.HeaderLabel();
			this.headerLabel3 = new PaintDotNet.HeaderLabel();
			this.nudPoints = new LanviVio.UI.NumericSpin();
			this.nudOffset = new LanviVio.UI.NumericSpin();
			this.nudDistance = new LanviVio.UI.NumericSpin();
			this.fragmentConfigDisplay1 = new LanviVio.Norvitra.UI.FragmentConfigDisplay();
			((System.ComponentModel.ISupportInitialize)(this.trackBarPoints)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarOffset)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarDistance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPoints)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudOffset)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudDistance)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(185, 216);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(266, 216);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnReset
			// 
			this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnReset.Location = new System.Drawing.Point(12, 216);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(75, 23);
			this.btnReset.TabIndex = 8;
			this.btnReset.Text = "Reset";
			this.btnReset.UseVisualStyleBackColor = true;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// trackBarPoints
			// 
			this.trackBarPoints.LargeChange = 4;
			this.trackBarPoints.Location = new System.Drawing.Point(145, 32);
			this.trackBarPoints.Maximum = 32;
			this.trackBarPoints.Minimum = 2;
			this.trackBarPoints.Name = "trackBarPoints";
			this.trackBarPoints.Size = new System.Drawing.Size(151, 45);
			this.trackBarPoints.TabIndex = 2;
			this.trackBarPoints.Value = 4;
			// 
			// trackBarOffset
			// 
			this.trackBarOffset.Location = new System.Drawing.Point(145, 94);
			this.trackBarOffset.Maximum = 100;
			this.trackBarOffset.Name = "trackBarOffset";
			this.trackBarOffset.Size = new System.Drawing.Size(151, 45);
			this.trackBarOffset.TabIndex = 4;
			this.trackBarOffset.TickFrequency = 5;
			this.trackBarOffset.Value = 50;
			// 
			// trackBarDistance
			// 
			this.trackBarDistance.LargeChange = 4;
			this.trackBarDistance.Location = new System.Drawing.Point(12, 165);
			this.trackBarDistance.Maximum = 100;
			this.trackBarDistance.Name = "trackBarDistance";
			this.trackBarDistance.Size = new System.Drawing.Size(282, 45);
			this.trackBarDistance.TabIndex = 6;
			this.trackBarDistance.TickFrequency = 4;
			this.trackBarDistance.Value = 4;
			// 
			// headerLabel1
			// 
			this.headerLabel1.Location = new System.Drawing.Point(145, 12);
			this.headerLabel1.Name = "headerLabel1";
			this.headerLabel1.Size = new System.Drawing.Size(196, 16);
			this.headerLabel1.TabIndex = 8;
			this.headerLabel1.TabStop = false;
			this.headerLabel1.Text = "Number of Fragments";
			// 
			// headerLabel2
			// 
			this.headerLabel2.Location = new System.Drawing.Point(145, 74);
			this.headerLabel2.Name = "headerLabel2";
			this.headerLabel2.Size = new System.Drawing.Size(196, 14);
			this.headerLabel2.TabIndex = 9;
			this.headerLabel2.TabStop = false;
			this.headerLabel2.Text = "Rotation";
			// 
			// headerLabel3
			// 
			this.headerLabel3.Location = new System.Drawing.Point(12, 145);
			this.headerLabel3.Name = "headerLabel3";
			this.headerLabel3.Size = new System.Drawing.Size(329, 14);
			this.headerLabel3.TabIndex = 10;
			this.headerLabel3.TabStop = false;
			this.headerLabel3.Text = "Distance";
			// 
			// nudPoints
			// 
			this.nudPoints.Location = new System.Drawing.Point(300, 32);
			this.nudPoints.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
			this.nudPoints.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.nudPoints.MinimumSize = new System.Drawing.Size(0, 25);
			this.nudPoints.Name = "nudPoints";
			this.nudPoints.Size = new System.Drawing.Size(41, 25);
			this.nudPoints.TabIndex = 3;
			this.nudPoints.Value = new decimal(new int[] {
            32,
            0,
            0,
            0});
			// 
			// nudOffset
			// 
			this.nudOffset.Location = new System.Drawing.Point(300, 94);
			this.nudOffset.MinimumSize = new System.Drawing.Size(0, 25);
			this.nudOffset.Name = "nudOffset";
			this.nudOffset.Size = new System.Drawing.Size(41, 25);
			this.nudOffset.TabIndex = 5;
			this.nudOffset.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
			// 
			// nudDistance
			// 
			this.nudDistance.Location = new System.Drawing.Point(300, 165);
			this.nudDistance.MinimumSize = new System.Drawing.Size(0, 25);
			this.nudDistance.Name = "nudDistance";
			this.nudDistance.Size = new System.Drawing.Size(41, 25);
			this.nudDistance.TabIndex = 7;
			this.nudDistance.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
			// 
			// fragmentConfigDisplay1
			// 
			this.fragmentConfigDisplay1.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.fragmentConfigDisplay1.Location = new System.Drawing.Point(12, 12);
			this.fragmentConfigDisplay1.Name = "fragmentConfigDisplay1";
			this.fragmentConfigDisplay1.PointAngleOffset = 50;
			this.fragmentConfigDisplay1.PointCount = 5;
			this.fragmentConfigDisplay1.Size = new System.Drawing.Size(127, 127);
			this.fragmentConfigDisplay1.TabIndex = 4;
			this.fragmentConfigDisplay1.TabStop = false;
			// 
			// FragmentEffectConfigDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(353, 251);
			this.Controls.Add(this.nudDistance);
			this.Controls.Add(this.nudOffset);
			this.Controls.Add(this.nudPoints);
			this.Controls.Add(this.headerLabel3);
			this.Controls.Add(this.headerLabel2);
			this.Controls.Add(this.headerLabel1);
			this.Controls.Add(this.trackBarDistance);
			this.Controls.Add(this.trackBarOffset);
			this.Controls.Add(this.trackBarPoints);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnReset);
			this.Controls.Add(this.fragmentConfigDisplay1);
			this.Controls.Add(this.btnOK);
			this.Name = "FragmentEffectConfigDialog";
			this.RightToLeftLayout = true;
			this.Text = "Fragment";
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.fragmentConfigDisplay1, 0);
			this.Controls.SetChildIndex(this.btnReset, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.trackBarPoints, 0);
			this.Controls.SetChildIndex(this.trackBarOffset, 0);
			this.Controls.SetChildIndex(this.trackBarDistance, 0);
			this.Controls.SetChildIndex(this.headerLabel1, 0);
			this.Controls.SetChildIndex(this.headerLabel2, 0);
			this.Controls.SetChildIndex(this.headerLabel3, 0);
			this.Controls.SetChildIndex(this.nudPoints, 0);
			this.Controls.SetChildIndex(this.nudOffset, 0);
			this.Controls.SetChildIndex(this.nudDistance, 0);
			((System.ComponentModel.ISupportInitialize)(this.trackBarPoints)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarOffset)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarDistance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPoints)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudOffset)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudDistance)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private UI.FragmentConfigDisplay fragmentConfigDisplay1;
		private System.Windows.Forms.Button btnReset;
		private System.Windows.Forms.TrackBar trackBarOffset;
		private System.Windows.Forms.TrackBar trackBarPoints;
		private System.Windows.Forms.TrackBar trackBarDistance;
		private PaintDotNet.HeaderLabel headerLabel1;
		private PaintDotNet.HeaderLabel headerLabel2;
		private PaintDotNet.HeaderLabel headerLabel3;
		private LanviVio.UI.NumericSpin nudPoints;
		private LanviVio.UI.NumericSpin nudOffset;
		private LanviVio.UI.NumericSpin nudDistance;
	}
}
