/*
 * Edits a ColorFlipRotateEffectConfigToken through a FlipRotateSelector. The selector's column
 * maps to the token's Invert and its row maps to Mapping, in both directions. InitDialogFromToken
 * pushes the token's values into the selector, and InitTokenFromDialog reads them back. Each
 * change in the selector goes through FinishTokenUpdate. After either direction, a label shows the
 * token's ToString so the current setting stays visible.
 */
using PaintDotNet.Effects;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanviVio.Norvitra.Effects
{
    internal class ColorFlipRotateEffectConfigDialog
        : EdEffectConfigDialog2
    {
        private IContainer components;
        private Button btnOK;
        private Button btnCancel;
        private FlipRotateSelector flipRotateSelector1;
        private Label label1;

        public ColorFlipRotateEffectConfigDialog()
            : base()
        {
            InitializeComponent();
            // Instance opacity is switched off only after InitializeComponent has built the
            // designer layout.
            this.EnableInstanceOpacity = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The selector gets the source surface and selection after base.OnLoad has run, not in
            // the constructor, because both belong to the loaded effect.
            flipRotateSelector1.Initialize(EffectSourceSurface, Selection);
        }

        protected override void InitialInitToken()
        {
            theEffectToken = new ColorFlipRotateEffectConfigToken();
        }

        protected override void InitDialogFromToken(EffectConfigToken effectToken)
        {
            ColorFlipRotateEffectConfigToken token = effectToken as ColorFlipRotateEffectConfigToken;
            // The token's Invert picks the selector column and Mapping picks the row, mirroring
            // InitTokenFromDialog below.
            flipRotateSelector1.SelectedColumn = token.Invert;
            flipRotateSelector1.SelectedRow = token.Mapping;
            label1.Text = token.ToString();
        }

        protected override void InitTokenFromDialog()
        {
            ColorFlipRotateEffectConfigToken token = theEffectToken as ColorFlipRotateEffectConfigToken;
            token.Invert = flipRotateSelector1.SelectedColumn;
            token.Mapping = flipRotateSelector1.SelectedRow;

            label1.Text = token.ToString();
        }

        private void flipRotateSelector1_SelectionChanged(object sender, EventArgs e)
        {
            // Each selection change is routed to the base FinishTokenUpdate instead of writing the
            // token here.
            FinishTokenUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            this.flipRotateSelector1 = new LanviVio.Norvitra.Effects.FlipRotateSelector();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(304, 360);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(385, 360);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // flipRotateSelector1
            // 
            this.flipRotateSelector1.Location = new System.Drawing.Point(12, 12);
            this.flipRotateSelector1.Name = "flipRotateSelector1";
            this.flipRotateSelector1.SelectedColumn = 0;
            this.flipRotateSelector1.SelectedRow = 0;
            this.flipRotateSelector1.Size = new System.Drawing.Size(448, 336);
            this.flipRotateSelector1.TabIndex = 0;
            this.flipRotateSelector1.SelectionChanged += new System.EventHandler(this.flipRotateSelector1_SelectionChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 364);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 15);
            this.label1.TabIndex = 3;
            this.label1.Text = "label1";
            // 
            // ColorFlipRotateEffectConfigDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(472, 395);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.flipRotateSelector1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.KeyPreview = true;
            this.Name = "ColorFlipRotateEffectConfigDialog";
            this.Text = "Color Flip/Rotate";
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.flipRotateSelector1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
