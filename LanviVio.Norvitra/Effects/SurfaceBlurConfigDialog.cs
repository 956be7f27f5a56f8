/*
 * Settings dialog for a radius and a threshold. One BindingSource ties a track bar and a numeric
 * spin for each setting to the token's Radius and Threshold properties. OnLoad creates these
 * bindings before calling the base load. Each change to the bound token raises CurrentItemChanged,
 * which calls FinishTokenUpdate. The reset buttons restore either the property named by a button's
 * Tag or the whole token, then refresh the controls through ResetCurrentItem.
 */
using System;
using System.Windows.Forms;
using PaintDotNet;
using PaintDotNet.Effects;

namespace LanviVio.Norvitra.Effects {
	public class SurfaceBlurConfigDialog : EdEffectConfigDialog {
		#region Members
		protected BindingSource dialogBindingSource;
		private System.ComponentModel.IContainer components;
		private LanviVio.UI.NumericSpin radiusNumericSpin;
		private LanviVio.UI.NumericSpin thresholdNumericSpin;
		private Button btnOK;
		private Button btnCancel;
		protected HeaderLabel headerLabel1;
		protected HeaderLabel headerLabel2;
		private ToolTip toolTip1;
		private Button btnResetRadius;
		private ImageList imageList1;
		private Button btnResetThreshold;
		private Button btnReset;
		private TrackBar radiusTrackBar;
		private TrackBar thresholdTrackBar;
		private LanviVio.Norvitra.UI.MonoBindingRefresh bindingRefresh;
		#endregion

		#region Constructors
		public SurfaceBlurConfigDialog() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

		#region Event Handling
		protected override void OnLoad(EventArgs e) {
			// Bindings are made first, so dialogBindingSource exists by the time the base load
			// runs; InitDialogFromToken does nothing while it is null.
			BindControls();
			base.OnLoad(e);
			
			if (!DesignMode)
				Text = Effect.Name;
		}
		
		protected virtual void BindControls() {
			SetupBinding();
			
			this.radiusTrackBar.DataBindings.Add(new Binding("Value", dialogBindingSource, "Radius", true, DataSourceUpdateMode.OnPropertyChanged));
			this.radiusNumericSpin.DataBindings.Add(new Binding("Value", dialogBindingSource, "Radius", true, DataSourceUpdateMode.OnPropertyChanged));
			
			this.thresholdTrackBar.DataBindings.Add(new Binding("Value", dialogBindingSource, "Threshold", true, DataSourceUpdateMode.OnPropertyChanged));
			this.thresholdNumericSpin.DataBindings.Add(new Binding("Value", dialogBindingSource, "Threshold", true, DataSourceUpdateMode.OnPropertyChanged));
			
			// Each control's first binding, the one just added above, is registered with
			// bindingRefresh.
			foreach (Control control in new Control[] { this.radiusTrackBar, this.radiusNumericSpin, this.thresholdTrackBar, this.thresholdNumericSpin })
				this.bindingRefresh.Add(control.DataBindings[0]);
		}
		
		void SetupBinding() {
			if (components == null)
				components = new System.ComponentModel.Container();
			
			// The binding source is added to components, so Dispose releases it along with the
			// other designer components.
			this.dialogBindingSource = new BindingSource(components);
			this.dialogBindingSource.DataSource = theEffectToken;
			this.dialogBindingSource.CurrentItemChanged += new EventHandler(this.dialogBindingSource_CurrentItemChanged);
			this.bindingRefresh = new LanviVio.Norvitra.UI.MonoBindingRefresh(this, this.dialogBindingSource);
		}
		
		protected override void InitialInitToken() {
			theEffectToken = new SurfaceBlurEffectConfigToken();
		}
		
		/// <summary>
		/// This rebinds to theEffectToken and does not use the copy passed in.
		/// </summary>
		protected override void InitDialogFromToken(EffectConfigToken effectTokenCopy) {
			if (this.dialogBindingSource != null)
				this.dialogBindingSource.DataSource = theEffectToken;
		}
		
		protected override void InitTokenFromDialog() {
			// The bound data source is the token itself; with as, any other data source gives
			// null.
			theEffectToken = (this.dialogBindingSource.DataSource as EffectConfigToken);
		}
		
		private void dialogBindingSource_CurrentItemChanged(object sender, EventArgs e)
		{
			// Every edit the bindings push into the token reaches here and completes the base
			// dialog's token update.
			base.FinishTokenUpdate();
		}
		
		private void btnResetProperty_Click(object sender, EventArgs e) {
			// The Tag names the property, "Radius" or "Threshold", and must match a token
			// property, or the lookup in ResetProperty returns null.
			ResetProperty((sender as Control).Tag as String);
		}
		
		private void btnReset_Click(object sender, EventArgs e) {
			ResetToken();
		}
		#endregion

		#region Methods
		protected void ResetProperty(string propertyName) {
			// The property is found by name through TypeDescriptor and reset with ResetValue;
			// ResetCurrentItem then re-reads the token into every bound control.
			var props = System.ComponentModel.TypeDescriptor.GetProperties(theEffectToken);
			var propDesc = props[propertyName];
			propDesc.ResetValue(EffectToken);
			this.dialogBindingSource.ResetCurrentItem();
		}
		
		protected void ResetToken() {
			SurfaceBlurEffectConfigToken propTok = (theEffectToken as SurfaceBlurEffectConfigToken);
			// The whole token is reset at once, followed by a single refresh of the bindings.
			propTok.Reset();
			this.dialogBindingSource.ResetCurrentItem();
		}
		#endregion

		#region Overrides
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Designer layout: the threshold controls have a minimum of 2, both track bars a maximum
		/// of 100, and the two per-property reset buttons share one click handler and differ only
		/// by Tag.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SurfaceBlurConfigDialog));
			this.headerLabel1 = new PaintDotNet.HeaderLabel();
			this.radiusNumericSpin = new LanviVio.UI.NumericSpin();
			this.headerLabel2 = new PaintDotNet.HeaderLabel();
			this.thresholdNumericSpin = new LanviVio.UI.NumericSpin();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnResetRadius = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.btnResetThreshold = new System.Windows.Forms.Button();
			this.btnReset = new System.Windows.Forms.Button();
			this.radiusTrackBar = new System.Windows.Forms.TrackBar();
			this.thresholdTrackBar = new System.Windows.Forms.TrackBar();
			((System.ComponentModel.ISupportInitialize)(this.radiusNumericSpin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.thresholdNumericSpin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radiusTrackBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.thresholdTrackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// headerLabel1
			// 
			this.headerLabel1.Location = new System.Drawing.Point(12, 12);
			this.headerLabel1.Name = "headerLabel1";
			this.headerLabel1.Size = new System.Drawing.Size(264, 14);
			this.headerLabel1.TabIndex = 1;
			this.headerLabel1.TabStop = false;
			this.headerLabel1.Text = "Radius";
			// 
			// radiusNumericSpin
			// 
			this.radiusNumericSpin.Location = new System.Drawing.Point(206, 32);
			this.radiusNumericSpin.MinimumSize = new System.Drawing.Size(0, 25);
			this.radiusNumericSpin.Name = "radiusNumericSpin";
			this.radiusNumericSpin.Size = new System.Drawing.Size(42, 25);
			this.radiusNumericSpin.TabIndex = 1;
			this.radiusNumericSpin.Value = new decimal(new int[] {
				100,
				0,
				0,
				0});
			// 
			// headerLabel2
			// 
			this.headerLabel2.Location = new System.Drawing.Point(12, 60);
			this.headerLabel2.Name = "headerLabel2";
			this.headerLabel2.Size = new System.Drawing.Size(264, 14);
			this.headerLabel2.TabIndex = 4;
			this.headerLabel2.TabStop = false;
			this.headerLabel2.Text = "Threshold";
			// 
			// thresholdNumericSpin
			// 
			this.thresholdNumericSpin.Location = new System.Drawing.Point(206, 80);
			this.thresholdNumericSpin.Minimum = new decimal(new int[] {
				2,
				0,
				0,
				0});
			this.thresholdNumericSpin.MinimumSize = new System.Drawing.Size(0, 25);
			this.thresholdNumericSpin.Name = "thresholdNumericSpin";
			this.thresholdNumericSpin.Size = new System.Drawing.Size(42, 25);
			this.thresholdNumericSpin.TabIndex = 3;
			this.thresholdNumericSpin.Value = new decimal(new int[] {
				100,
				0,
				0,
				0});
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(120, 125);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(201, 125);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// toolTip1
			// 
			this.toolTip1.AutoPopDelay = 5000;
			this.toolTip1.InitialDelay = 250;
			this.toolTip1.ReshowDelay = 100;
			// 
			// btnResetRadius
			// 
			this.btnResetRadius.ImageIndex = 0;
			this.btnResetRadius.ImageList = this.imageList1;
			this.btnResetRadius.Location = new System.Drawing.Point(251, 32);
			this.btnResetRadius.Margin = new System.Windows.Forms.Padding(0);
			this.btnResetRadius.Name = "btnResetRadius";
			this.btnResetRadius.Size = new System.Drawing.Size(25, 25);
			this.btnResetRadius.TabIndex = 2;
			this.btnResetRadius.Tag = "Radius";
			this.toolTip1.SetToolTip(this.btnResetRadius, "Reset Radius");
			this.btnResetRadius.UseVisualStyleBackColor = true;
			this.btnResetRadius.Click += new System.EventHandler(this.btnResetProperty_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
			this.imageList1.Images.SetKeyName(0, "Restart.bmp");
			// 
			// btnResetThreshold
			// 
			this.btnResetThreshold.ImageIndex = 0;
			this.btnResetThreshold.ImageList = this.imageList1;
			this.btnResetThreshold.Location = new System.Drawing.Point(251, 80);
			this.btnResetThreshold.Margin = new System.Windows.Forms.Padding(0);
			this.btnResetThreshold.Name = "btnResetThreshold";
			this.btnResetThreshold.Size = new System.Drawing.Size(25, 25);
			this.btnResetThreshold.TabIndex = 4;
			this.btnResetThreshold.Tag = "Threshold";
			this.toolTip1.SetToolTip(this.btnResetThreshold, "Reset Threshold");
			this.btnResetThreshold.UseVisualStyleBackColor = true;
			this.btnResetThreshold.Click += new System.EventHandler(this.btnResetProperty_Click);
			// 
			// btnReset
			// 
			this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.btnReset.Location = new System.Drawing.Point(12, 125);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(75, 23);
			this.btnReset.TabIndex = 5;
			this.btnReset.Text = "Reset";
			this.btnReset.UseVisualStyleBackColor = true;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// radiusTrackBar
			// 
			this.radiusTrackBar.AutoSize = false;
			this.radiusTrackBar.Location = new System.Drawing.Point(8, 32);
			this.radiusTrackBar.Maximum = 100;
			this.radiusTrackBar.Name = "radiusTrackBar";
			this.radiusTrackBar.Size = new System.Drawing.Size(202, 22);
			this.radiusTrackBar.TabIndex = 7;
			this.radiusTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
			// 
			// thresholdTrackBar
			// 
			this.thresholdTrackBar.AutoSize = false;
			this.thresholdTrackBar.Location = new System.Drawing.Point(8, 80);
			this.thresholdTrackBar.Maximum = 100;
			this.thresholdTrackBar.Minimum = 2;
			this.thresholdTrackBar.Name = "thresholdTrackBar";
			this.thresholdTrackBar.Size = new System.Drawing.Size(202, 22);
			this.thresholdTrackBar.TabIndex = 8;
			this.thresholdTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
			this.thresholdTrackBar.Value = 2;
			// 
			// SurfaceBlurConfigDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(288, 160);
			this.Controls.Add(this.btnReset);
			this.Controls.Add(this.btnResetThreshold);
			this.Controls.Add(this.btnResetRadius);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.thresholdNumericSpin);
			this.Controls.Add(this.headerLabel2);
			this.Controls.Add(this.radiusNumericSpin);
			this.Controls.Add(this.headerLabel1);
			this.Controls.Add(this.radiusTrackBar);
			this.Controls.Add(this.thresholdTrackBar);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "SurfaceBlurConfigDialog";
			this.Text = "";
			this.Controls.SetChildIndex(this.thresholdTrackBar, 0);
			this.Controls.SetChildIndex(this.radiusTrackBar, 0);
			this.Controls.SetChildIndex(this.headerLabel1, 0);
			this.Controls.SetChildIndex(this.radiusNumericSpin, 0);
			this.Controls.SetChildIndex(this.headerLabel2, 0);
			this.Controls.SetChildIndex(this.thresholdNumericSpin, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnResetRadius, 0);
			this.Controls.SetChildIndex(this.btnResetThreshold, 0);
			this.Controls.SetChildIndex(this.btnReset, 0);
			((System.ComponentModel.ISupportInitialize)(this.radiusNumericSpin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.thresholdNumericSpin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radiusTrackBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.thresholdTrackBar)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
