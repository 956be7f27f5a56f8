/*
 * Dialog for choosing a blur radius, stored in a GaussianBlurEffectConfigToken, with a spin box
 * for fractional values and a track bar for whole numbers from 1 to 250. The base dialog class
 * drives the token through InitialInitToken, InitDialogFromToken and InitTokenFromDialog. Each
 * control change ends in a call to the base FinishTokenUpdate.
 */
using System;
using System.Drawing;
using PaintDotNet;

namespace LanviVio.Norvitra.Effects
{
    public class GaussianBlurEffectConfigDialog : LanviVio.Norvitra.EdEffectConfigDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private PaintDotNet.HeaderLabel distanceHeader;
        private System.Windows.Forms.TrackBar radiusTrackBar;
        private LanviVio.UI.NumericSpin radiusUpDown;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.distanceHeader = new PaintDotNet.HeaderLabel();
            this.radiusTrackBar = new System.Windows.Forms.TrackBar();
            this.radiusUpDown = new LanviVio.UI.NumericSpin();
            ((System.ComponentModel.ISupportInitialize)(this.radiusTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radiusUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(12, 96);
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
            this.btnCancel.Location = new System.Drawing.Point(93, 96);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // distanceHeader
            // 
            this.distanceHeader.Location = new System.Drawing.Point(12, 12);
            this.distanceHeader.Name = "distanceHeader";
            this.distanceHeader.Size = new System.Drawing.Size(159, 14);
            this.distanceHeader.TabIndex = 19;
            this.distanceHeader.TabStop = false;
            this.distanceHeader.Text = "Radius          ";
            // 
            // radiusTrackBar
            // 
            this.radiusTrackBar.AutoSize = false;
            this.radiusTrackBar.Location = new System.Drawing.Point(5, 59);
            this.radiusTrackBar.Maximum = 250;
            this.radiusTrackBar.Minimum = 1;
            this.radiusTrackBar.Name = "radiusTrackBar";
            this.radiusTrackBar.Size = new System.Drawing.Size(166, 24);
            this.radiusTrackBar.TabIndex = 18;
            this.radiusTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.radiusTrackBar.Value = 1;
            this.radiusTrackBar.ValueChanged += new System.EventHandler(this.radiusTrackBar_ValueChanged);
            // 
            // radiusUpDown
            // 
            this.radiusUpDown.DecimalPlaces = 2;
            this.radiusUpDown.Location = new System.Drawing.Point(12, 32);
            this.radiusUpDown.Maximum = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.radiusUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.radiusUpDown.Name = "radiusUpDown";
            this.radiusUpDown.Size = new System.Drawing.Size(72, 21);
            this.radiusUpDown.TabIndex = 17;
            this.radiusUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.radiusUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.radiusUpDown.ValueChanged += new System.EventHandler(this.radiusUpDown_ValueChanged);
            // 
            // GaussianBlurEffectConfigDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(180, 131);
            this.Controls.Add(this.distanceHeader);
            this.Controls.Add(this.radiusTrackBar);
            this.Controls.Add(this.radiusUpDown);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "GaussianBlurEffectConfigDialog";
            this.Text = "True Gaussian Blur";
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.radiusUpDown, 0);
            this.Controls.SetChildIndex(this.radiusTrackBar, 0);
            this.Controls.SetChildIndex(this.distanceHeader, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radiusTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radiusUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Selecting OK gives it the initial focus.
        /// </summary>
        public GaussianBlurEffectConfigDialog()
        {
            InitializeComponent();
            this.btnOK.Select();
        }


        protected override void InitialInitToken()
        {
            // A fresh dialog starts at radius 4.
            theEffectToken = new GaussianBlurEffectConfigToken(4.0);
        }

        /// <summary>
        /// When this changes the spin value, the spin box's ValueChanged handler runs, which moves
        /// the track bar and finishes a token update.
        /// </summary>
        protected override void InitDialogFromToken(PaintDotNet.Effects.EffectConfigToken effectTokenCopy)
        {
            GaussianBlurEffectConfigToken token = effectTokenCopy as GaussianBlurEffectConfigToken;

            this.radiusUpDown.Value = (decimal)token.Radius;
        }

        protected override void InitTokenFromDialog()
        {
            GaussianBlurEffectConfigToken token = theEffectToken as GaussianBlurEffectConfigToken;

            // The spin box is the only source of the radius, and the track bar only feeds it.
            token.Radius = (double)this.radiusUpDown.Value;
        }

        private void UpdateLevels()
        {
            base.FinishTokenUpdate();
        }

        private void radiusUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            // The track bar follows the spin box's whole part (1 at least, its minimum).
            this.radiusTrackBar.Value = Math.Max(this.radiusTrackBar.Minimum, (int)this.radiusUpDown.Value);
            this.UpdateLevels();
            this.Update();
        }

        /// <summary>
        /// The comparison uses the same mapping as the spin handler. When that handler moves the
        /// track bar, this one finds the values equal and does nothing, which stops the two
        /// handlers calling each other and keeps a fractional spin value.
        /// </summary>
        private void radiusTrackBar_ValueChanged(object sender, System.EventArgs e)
        {
            // A track bar move to another whole number replaces the spin value, so 4.25 becomes 5.
            if (Math.Max(this.radiusTrackBar.Minimum, (int)this.radiusUpDown.Value) != radiusTrackBar.Value)
            {
                this.radiusUpDown.Value = this.radiusTrackBar.Value;
                this.Update();
                base.FinishTokenUpdate();
            }
        }
    }
}
