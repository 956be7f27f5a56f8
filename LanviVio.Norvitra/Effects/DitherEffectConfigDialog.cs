/*
 * Defines a settings dialog with two drop-down lists, one for the dither pattern and one for the
 * mode. InitialInitToken assigns a DitherEffectConfigToken to theEffectToken. BindControls fills
 * each list from an enumeration and binds its SelectedValue to the token's Pattern or Mode
 * property. InitializeComponent builds the fixed layout, with OK and Cancel buttons below the
 * lists.
 */
using System;
using PaintDotNet.Effects;
using System.Windows.Forms;
using LanviVio.Norvitra.Effects;

namespace LanviVio.Norvitra.Effects {
	internal class DitherEffectConfigDialog:EdEffectConfigDialog2
	{
		/// <summary>
		/// Filled from DitherPattern and bound to the token's Pattern property.
		/// </summary>
		private ComboBox cboPattern;
		/// <summary>
		/// Filled from DitherType and bound to the token's Mode property.
		/// </summary>
		private ComboBox cboType;

		public DitherEffectConfigDialog()
		{
			InitializeComponent ();
		}

		/// <summary>
		/// Each call creates a new token with whatever defaults DitherEffectConfigToken sets.
		/// </summary>
		protected override void InitialInitToken()
		{
			theEffectToken = new DitherEffectConfigToken ();
		}

		/// <summary>
		/// The base bindings run first, then each list is filled before its binding is made, so the
		/// bound value has items to match.
		/// </summary>
		protected override void BindControls ()
		{
			base.BindControls();

			LanviVio.Norvitra.UI.EnumerationBinding.BindComboBox<DitherPattern>(cboPattern);
			
			// The control property and the token property are named by strings, so renaming
			// Pattern on the token is not caught at compile time and only fails when the binding
			// runs.
			BindControl(cboPattern, "SelectedValue", "Pattern");

			LanviVio.Norvitra.UI.EnumerationBinding.BindComboBox<DitherType>(cboType);

			BindControl(cboType, "SelectedValue", "Mode");
		}

		/// <summary>
		/// The buttons and header labels are locals, so after this method only the two combo boxes
		/// can be reached through fields.
		/// </summary>
		private void InitializeComponent ()
		{
			cboPattern = new System.Windows.Forms.ComboBox ();
			cboType = new System.Windows.Forms.ComboBox ();
			System.Windows.Forms.Button btnOk = new System.Windows.Forms.Button();
			System.Windows.Forms.Button btnCancel = new System.Windows.Forms.Button();

			LanviVio.UI.HeaderLabel headerLabel1 = new LanviVio.UI.HeaderLabel();
			PaintDotNet.HeaderLabel headerLabel2 = new PaintDotNet.HeaderLabel();


			// Layout stays suspended while the controls are set up. ResumeLayout(false) at the end
			// restarts it without forcing an immediate layout pass.
			this.SuspendLayout ();
			// 
			// btnOk
			// 
			btnOk.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
			// Setting DialogResult lets the button close a modal dialog with that result without a
			// click handler.
			btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			btnOk.Location = new System.Drawing.Point (12, 145);
			btnOk.Name = "btnOK";
			btnOk.Size = new System.Drawing.Size (75, 23);
			btnOk.TabIndex = 3;
			btnOk.Text = "OK";
			btnOk.UseVisualStyleBackColor = true;

			// 
			// btnCancel
			// 
			btnCancel.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			btnCancel.Location = new System.Drawing.Point (94, 145);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size (75, 23);
			btnCancel.TabIndex = 4;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;

			// 
			// headerLabel1
			// 
			headerLabel1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			headerLabel1.Location = new System.Drawing.Point (12, 12);
			headerLabel1.Name = "headerLabel1";
			headerLabel1.RightMargin = 0;
			headerLabel1.Size = new System.Drawing.Size (157, 14);
			headerLabel1.TabIndex = 5;
			headerLabel1.TabStop = false;
			headerLabel1.Text = "Dither Pattern";
			// 
			// headerLabel2
			// 
			headerLabel2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			headerLabel2.Location = new System.Drawing.Point (12, 70);
			headerLabel2.Name = "headerLabel2";
			headerLabel2.RightMargin = 0;
			headerLabel2.Size = new System.Drawing.Size (157, 18);
			headerLabel2.TabIndex = 6;
			headerLabel2.TabStop = false;
			headerLabel2.Text = "Mode";
			// 
			// cboPattern
			// 
			this.cboPattern.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			// DropDownList allows only the listed items to be chosen and no typed text.
			cboPattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cboPattern.FormattingEnabled = true;
			cboPattern.Location = new System.Drawing.Point (12, 32);
			cboPattern.Name = "cboPattern";
			cboPattern.Size = new System.Drawing.Size (121, 23);
			cboPattern.TabIndex = 1;
			// 
			// cboType
			// 
			this.cboType.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cboType.FormattingEnabled = true;
			cboType.Location = new System.Drawing.Point (12, 94);
			cboType.Name = "cboType";
			cboType.Size = new System.Drawing.Size (121, 23);
			cboType.TabIndex = 2;
			//
			// DitherEffectConfigDialog
			//
			this.AcceptButton = btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF (96F, 96F);
			this.CancelButton = btnCancel;
			this.ClientSize = new System.Drawing.Size (181, 180);
			
			this.Controls.Add (headerLabel2);
			this.Controls.Add (headerLabel1);
			this.Controls.Add (btnCancel);
			this.Controls.Add (btnOk);
			this.Controls.Add(cboType);
			this.Controls.Add(cboPattern);
			this.Name = "DitherEffectConfigDialog";
			this.Load += new System.EventHandler(this.DitherEffectConfigDialog_Load);

			// Each call moves a control to index 0 in turn, so the final order from the front is
			// headerLabel2, headerLabel1, btnCancel, btnOk, cboType, cboPattern.
			this.Controls.SetChildIndex(cboPattern, 0);
			this.Controls.SetChildIndex(cboType, 0);
			this.Controls.SetChildIndex(btnOk, 0);
			this.Controls.SetChildIndex(btnCancel, 0);
			this.Controls.SetChildIndex(headerLabel1, 0);
			this.Controls.SetChildIndex(headerLabel2, 0);


			this.ResumeLayout (false);
	}

		private void DitherEffectConfigDialog_Load(object sender, EventArgs e)
		{

		}
	}
}
