/*
 * Edits a weave token's Angle and Size through two pairs of controls: an angle chooser with a
 * wrapping spin box from -180 to 180, and a track bar with a spin box from 10 to 200. Both
 * controls in each pair bind to the same token property, so changing one moves the other through
 * the shared binding source.
 */
using LanviVio.UI;
using System.Drawing;
using System.Windows.Forms;

namespace LanviVio.Norvitra.Effects
{
    internal class WeaveEffectConfigDialog : EdEffectConfigDialog2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private AngleChooserControl angleOrientation;
        private NumericSpin spinOrientation;
        private TrackBar trkSize;
        private NumericSpin spinSize;
        private Button btnCancel;
        private Button btnOK;
        private void InitializeComponent()
        {
            this.angleOrientation = new LanviVio.UI.AngleChooserControl();
            this.spinOrientation = new LanviVio.UI.NumericSpin();
            this.trkSize = new System.Windows.Forms.TrackBar();
            this.spinSize = new LanviVio.UI.NumericSpin();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            LanviVio.UI.HeaderLabel headerLabel1;
            LanviVio.UI.HeaderLabel headerLabel2;
            headerLabel1 = new HeaderLabel();
            headerLabel2 = new HeaderLabel();
            ((System.ComponentModel.ISupportInitialize)(this.spinOrientation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinSize)).BeginInit();
            this.SuspendLayout();
            // headerLabel1
            headerLabel1.Location = new System.Drawing.Point(12, 12);
            headerLabel1.Name = "headerLabel1";
            headerLabel1.RightMargin = 0;
            headerLabel1.Size = new System.Drawing.Size(160, 14);
            headerLabel1.TabIndex = 0;
            headerLabel1.TabStop = false;
            headerLabel1.Text = "Orientation";
            // headerLabel2
            headerLabel2.Location = new System.Drawing.Point(200, 12);
            headerLabel2.Name = "headerLabel2";
            headerLabel2.RightMargin = 0;
            headerLabel2.Size = new System.Drawing.Size(160, 14);
            headerLabel2.TabIndex = 1;
            headerLabel2.TabStop = false;
            headerLabel2.Text = "Size";
            // angleOrientation
            this.angleOrientation.BackColor = System.Drawing.Color.Transparent;
            this.angleOrientation.Location = new System.Drawing.Point(12, 32);
            this.angleOrientation.Name = "angleOrientation";
            this.angleOrientation.Size = new System.Drawing.Size(100, 100);
            this.angleOrientation.TabIndex = 2;
            this.angleOrientation.TabStop = false;
            // spinOrientation
            this.spinOrientation.DecimalPlaces = 1;
            this.spinOrientation.Location = new System.Drawing.Point(118, 72);
            this.spinOrientation.Maximum = new decimal(new int[] { 180, 0, 0, 0 });
            this.spinOrientation.Minimum = new decimal(new int[] { 180, 0, 0, -2147483648 });
            this.spinOrientation.MinimumSize = new System.Drawing.Size(0, 25);
            this.spinOrientation.Name = "spinOrientation";
            this.spinOrientation.RangeWraps = true;
            this.spinOrientation.Size = new System.Drawing.Size(54, 25);
            this.spinOrientation.TabIndex = 3;
            // trkSize
            this.trkSize.Location = new System.Drawing.Point(203, 32);
            this.trkSize.Maximum = 200;
            this.trkSize.Minimum = 10;
            this.trkSize.Name = "trkSize";
            this.trkSize.Size = new System.Drawing.Size(160, 45);
            this.trkSize.TabIndex = 4;
            this.trkSize.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trkSize.Value = 10;
            // spinSize
            this.spinSize.Location = new System.Drawing.Point(256, 72);
            this.spinSize.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.spinSize.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.spinSize.MinimumSize = new System.Drawing.Size(0, 25);
            this.spinSize.Name = "spinSize";
            this.spinSize.Size = new System.Drawing.Size(54, 25);
            this.spinSize.TabIndex = 5;
            this.spinSize.Value = new decimal(new int[] { 200, 0, 0, 0 });
            // btnCancel
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(285, 113);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // btnOK
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(204, 113);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // WeaveEffectConfigDialog
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(372, 148);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.spinSize);
            this.Controls.Add(this.trkSize);
            this.Controls.Add(this.spinOrientation);
            this.Controls.Add(this.angleOrientation);
            this.Controls.Add(headerLabel2);
            this.Controls.Add(headerLabel1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "WeaveEffectConfigDialog";
            this.Text = "WeaveEffectConfigDialog";

            this.Controls.SetChildIndex(headerLabel1, 0);
            this.Controls.SetChildIndex(headerLabel2, 0);
            this.Controls.SetChildIndex(this.angleOrientation, 0);
            this.Controls.SetChildIndex(this.spinOrientation, 0);
            this.Controls.SetChildIndex(this.trkSize, 0);
            this.Controls.SetChildIndex(this.spinSize, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);

            ((System.ComponentModel.ISupportInitialize)(this.spinOrientation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        // public default constructor for Paint.NET interface
        public WeaveEffectConfigDialog()
        {
            InitializeComponent();
        }
        protected override void InitialInitToken()
        {
            // Starts at angle 25 and size 20, inside both control ranges.
            theEffectToken = new WeaveEffectConfigToken(25f, 20);
        }
        protected override void BindControls()
        {
            BindControl(this.angleOrientation, "Value", "Angle");
            BindControl(this.spinOrientation, "Value", "Angle");
            BindControl(this.trkSize, "Value", "Size");
            BindControl(this.spinSize, "Value", "Size");
        }
    }
}
