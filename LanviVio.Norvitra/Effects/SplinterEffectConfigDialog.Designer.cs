namespace LanviVio.Norvitra.Effects
{
	partial class SplinterEffectConfigDialog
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
		/// Lays out a heading, then a slider with its spin box, for each setting (48 pixels a
		/// row), then the blend list, the preview and the buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.headerLabel1 = new PaintDotNet.HeaderLabel();
			this.trackBarPoints = new System.Windows.Forms.TrackBar();
			this.nudPoints = new LanviVio.UI.NumericSpin();
			this.headerLabel2 = new PaintDotNet.HeaderLabel();
			this.trackBarOffset = new System.Windows.Forms.TrackBar();
			this.nudOffset = new LanviVio.UI.NumericSpin();
			this.headerLabel3 = new PaintDotNet.HeaderLabel();
			this.trackBarDistance = new System.Windows.Forms.TrackBar();
			this.nudDistance = new LanviVio.UI.NumericSpin();
			this.headerLabel4 = new PaintDotNet.HeaderLabel();
			this.cboBlendMode = new System.Windows.Forms.ComboBox();
			this.splinterConfigDisplay1 = new LanviVio.Norvitra.UI.SplinterConfigDisplay();
			this.btnReset = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// headerLabel1
			// 
			this.headerLabel1.Text = "Number of Splinters";
			this.headerLabel1.Location = new System.Drawing.Point(8, 8);
			this.headerLabel1.Size = new System.Drawing.Size(200, 14);
			this.headerLabel1.Name = "headerLabel1";
			// 
			// trackBarPoints
			// 
			this.trackBarPoints.Minimum = 2;
			this.trackBarPoints.Maximum = 32;
			this.trackBarPoints.AutoSize = false;
			this.trackBarPoints.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBarPoints.Location = new System.Drawing.Point(4, 26);
			this.trackBarPoints.Size = new System.Drawing.Size(140, 24);
			this.trackBarPoints.Name = "trackBarPoints";
			// 
			// nudPoints
			// 
			this.nudPoints.Minimum = 2;
			this.nudPoints.Maximum = 32;
			this.nudPoints.Location = new System.Drawing.Point(148, 28);
			this.nudPoints.Size = new System.Drawing.Size(60, 20);
			this.nudPoints.Name = "nudPoints";
			// 
			// headerLabel2
			// 
			this.headerLabel2.Text = "Rotation";
			this.headerLabel2.Location = new System.Drawing.Point(8, 56);
			this.headerLabel2.Size = new System.Drawing.Size(200, 14);
			this.headerLabel2.Name = "headerLabel2";
			// 
			// trackBarOffset
			// 
			this.trackBarOffset.Maximum = 100;
			this.trackBarOffset.AutoSize = false;
			this.trackBarOffset.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBarOffset.Location = new System.Drawing.Point(4, 74);
			this.trackBarOffset.Size = new System.Drawing.Size(140, 24);
			this.trackBarOffset.Name = "trackBarOffset";
			// 
			// nudOffset
			// 
			this.nudOffset.Maximum = 100;
			this.nudOffset.Location = new System.Drawing.Point(148, 76);
			this.nudOffset.Size = new System.Drawing.Size(60, 20);
			this.nudOffset.Name = "nudOffset";
			// 
			// headerLabel3
			// 
			this.headerLabel3.Text = "Distance";
			this.headerLabel3.Location = new System.Drawing.Point(8, 104);
			this.headerLabel3.Size = new System.Drawing.Size(200, 14);
			this.headerLabel3.Name = "headerLabel3";
			// 
			// trackBarDistance
			// 
			this.trackBarDistance.Maximum = 100;
			this.trackBarDistance.AutoSize = false;
			this.trackBarDistance.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBarDistance.Location = new System.Drawing.Point(4, 122);
			this.trackBarDistance.Size = new System.Drawing.Size(140, 24);
			this.trackBarDistance.Name = "trackBarDistance";
			// 
			// nudDistance
			// 
			this.nudDistance.Maximum = 100;
			this.nudDistance.Location = new System.Drawing.Point(148, 124);
			this.nudDistance.Size = new System.Drawing.Size(60, 20);
			this.nudDistance.Name = "nudDistance";
			// 
			// headerLabel4
			// 
			this.headerLabel4.Text = "Blend";
			this.headerLabel4.Location = new System.Drawing.Point(8, 152);
			this.headerLabel4.Size = new System.Drawing.Size(200, 14);
			this.headerLabel4.Name = "headerLabel4";
			// 
			// cboBlendMode
			// 
			this.cboBlendMode.Location = new System.Drawing.Point(8, 170);
			this.cboBlendMode.Size = new System.Drawing.Size(200, 21);
			this.cboBlendMode.Name = "cboBlendMode";
			// 
			// splinterConfigDisplay1
			// 
			this.splinterConfigDisplay1.Location = new System.Drawing.Point(216, 8);
			this.splinterConfigDisplay1.Size = new System.Drawing.Size(120, 120);
			this.splinterConfigDisplay1.TabStop = false;
			this.splinterConfigDisplay1.Name = "splinterConfigDisplay1";
			// 
			// btnReset
			// 
			this.btnReset.Text = "Reset";
			this.btnReset.Location = new System.Drawing.Point(8, 204);
			this.btnReset.Size = new System.Drawing.Size(75, 23);
			this.btnReset.Name = "btnReset";
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// btnOK
			// 
			this.btnOK.Text = "OK";
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(180, 204);
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Name = "btnOK";
			// 
			// btnCancel
			// 
			this.btnCancel.Text = "Cancel";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(261, 204);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Name = "btnCancel";
			// 
			// SplinterEffectConfigDialog
			// 
			this.Controls.Add(this.headerLabel1);
			this.Controls.Add(this.trackBarPoints);
			this.Controls.Add(this.nudPoints);
			this.Controls.Add(this.headerLabel2);
			this.Controls.Add(this.trackBarOffset);
			this.Controls.Add(this.nudOffset);
			this.Controls.Add(this.headerLabel3);
			this.Controls.Add(this.trackBarDistance);
			this.Controls.Add(this.nudDistance);
			this.Controls.Add(this.headerLabel4);
			this.Controls.Add(this.cboBlendMode);
			this.Controls.Add(this.splinterConfigDisplay1);
			this.Controls.Add(this.btnReset);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(344, 235);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SplinterEffectConfigDialog";
			this.Text = "Splinter";
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnReset;
		private System.Windows.Forms.TrackBar trackBarPoints;
		private System.Windows.Forms.TrackBar trackBarOffset;
		private System.Windows.Forms.TrackBar trackBarDistance;
		private PaintDotNet.HeaderLabel headerLabel1;
		private PaintDotNet.HeaderLabel headerLabel2;
		private PaintDotNet.HeaderLabel headerLabel3;
		private PaintDotNet.HeaderLabel headerLabel4;
		private LanviVio.UI.NumericSpin nudPoints;
		private LanviVio.UI.NumericSpin nudOffset;
		private LanviVio.UI.NumericSpin nudDistance;
		private System.Windows.Forms.ComboBox cboBlendMode;
		private UI.SplinterConfigDisplay splinterConfigDisplay1;
	}
}
