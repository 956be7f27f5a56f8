/*
 * Base configuration dialog for Paint.NET effects that ties WinForms controls to the effect's
 * token through a BindingSource and places OK and Cancel at the bottom right. OnLoad first points
 * the binding source at theEffectToken, then calls the BindControls hook, where subclasses attach
 * controls with BindControl. Each edit raises CurrentItemChanged, which calls the TokenUpdate hook
 * at once and marks an update pending; a 50 ms timer later turns pending marks into a single
 * FinishTokenUpdate call. OnLayout recomputes button and separator positions on every layout,
 * switching to a glass inset when glass is active.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;
using System.Security.Permissions;
using PaintDotNet;
using PaintDotNet.IndirectUI;
using PaintDotNet.Effects;
using PaintDotNet.SystemLayer;

namespace LanviVio.Norvitra
	{
		// EdEffectConfig3: PDN3 version
		// provides the effect configuation dialog and friendly data binding operations when configuring effects
	internal class EdEffectConfigDialog3 : EffectConfigDialog
		{
			/// <summary>
			/// Owns the timer and the binding source, so one Dispose call releases both.
			/// </summary>
			private IContainer components;
			private Timer timer1;
			protected BindingSource dialogBindingSource;
			protected UI.EtchedLine separatorLine;
			protected Button btnOK;
			protected Button btnCancel;
			/// <summary>
			/// Set by each binding change and cleared by the next timer tick.
			/// </summary>
			private bool updatesPending;

			public EdEffectConfigDialog3 ()
			{
				// Patches around some GDI+ issues, and resize in general is a good thing to have.
				this.SetStyle (ControlStyles.ResizeRedraw, true);
				// required for Windows Form Designer support
				InitializeComponent ();
				// create the timer
				this.components = new Container ();
				this.timer1 = new Timer (this.components);
				timer1.Enabled = false;
				// Several edits within one 50 ms interval collapse into a single FinishTokenUpdate
				// call.
				timer1.Interval = 50;
				timer1.Tick += new EventHandler (timer1_Tick);
			}

			// Disposing the container stops the timer and releases the binding source.
			protected override void Dispose (bool disposing)
			{
				if (disposing && (components != null))
					{
						components.Dispose ();
					}
				base.Dispose (disposing);
			}

			/// <summary>
			/// SetupBinding must run before BindControls, because BindControl needs
			/// dialogBindingSource to exist.
			/// </summary>
			protected override void OnLoad (EventArgs e)
			{
				// reset the dialog window title to the name of the effect
				if (Effect != null)
					{
						this.Text = Effect.Name;
					}
				// setup the binding to the effects token
				SetupBinding ();
				// bind any controls
				BindControls ();
				// Perform any initialization necessary BEFORE the form comes into view
				this.SuspendLayout ();

				// Make things look more like past PDN
				if (Environment.OSVersion.Version.Major >= 6 && VisualStyleInformation.IsSupportedByOS && VisualStyleInformation.IsEnabledByUser)
					{
						// Only on OS major version 6 or later with visual styles supported and
						// enabled is the caption font used.
						Font f = SystemFonts.CaptionFont;
						this.Font = f;
					}

				// Tell PDN it should draw the 'glass sheet' behind the controls we draw.
				if (!DesignMode)
					{
						AutoHandleGlassRelatedOptimizations = true;
						IsGlassDesired = true;
					}
				this.ResumeLayout (false);

				// invoke base class after for binding
				base.OnLoad (e);
			}
			private void SetupBinding ()
			{
				// set the binding source
				dialogBindingSource = new BindingSource (this.components);
				dialogBindingSource.DataSource = theEffectToken;
				dialogBindingSource.CurrentItemChanged += dialogBindingSource_CurrentItemChanged;
			}

			/// <summary>
			/// Empty hook; subclasses override it and call BindControl for each control.
			/// </summary>
			protected virtual void BindControls ()
			{
				// bind any controls here
			}
			// adding a control binding
			protected void BindControl (Control control, string propertyName, string dataMember)
			{
				// OnPropertyChanged writes to the token on every control change rather than on
				// validation, which keeps CurrentItemChanged firing as the user edits.
				control.DataBindings.Add (new Binding (propertyName, dialogBindingSource, dataMember, true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			}

			protected override void InitDialogFromToken (EffectConfigToken effectTokenCopy)
			{
				// dialogBindingSource stays null until OnLoad runs SetupBinding; the rebind uses
				// theEffectToken, not the effectTokenCopy argument.
				if (dialogBindingSource != null)
				{
					dialogBindingSource.DataSource = theEffectToken;
				}
			}

			protected override void InitTokenFromDialog ()
			{
				// update the effect token from the dialog
				theEffectToken = dialogBindingSource.DataSource as EffectConfigToken;
			}

			private void dialogBindingSource_CurrentItemChanged (object sender, EventArgs e)
			{
				BindingSource bs = sender as BindingSource;
				if (bs != null)
					{
						// get the current token
						EffectConfigToken token = bs.Current as EffectConfigToken;
						// update the effect preview
						TokenUpdate (token);
					}
				// The pending mark is set even when the sender is not a BindingSource. Once
				// enabled, the timer keeps ticking, and ticks with nothing pending do nothing.
				updatesPending = true;
				timer1.Enabled = true;

			}
			protected virtual void TokenUpdate (EffectConfigToken token)
			{
			}

			private void timer1_Tick (object sender, EventArgs e)
			{
				if (updatesPending)
					{
						updatesPending = false;
						this.FinishTokenUpdate ();
					}
			}

			/// <summary>
			/// These fixed positions are replaced by OnLayout at each layout pass.
			/// </summary>
			private void InitializeComponent ()
			{
				this.separatorLine = new UI.EtchedLine ();
				this.btnOK = new System.Windows.Forms.Button ();
				this.btnCancel = new System.Windows.Forms.Button ();
				this.SuspendLayout ();
				// 
				// separatorLine
				// 
				this.separatorLine.BackColor = System.Drawing.Color.Transparent;
				this.separatorLine.Location = new System.Drawing.Point (2, 212);
				this.separatorLine.Name = "separatorLine";
				this.separatorLine.Size = new System.Drawing.Size (277, 10);
				this.separatorLine.TabIndex = 1;
				this.separatorLine.TabStop = false;
				this.separatorLine.Text = "etchedLine1";
				// 
				// btnOK
				// 
				this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.btnOK.Location = new System.Drawing.Point (123, 228);
				this.btnOK.Name = "btnOK";
				this.btnOK.Size = new System.Drawing.Size (75, 23);
				this.btnOK.TabIndex = 2;
				this.btnOK.Text = "OK";
				this.btnOK.UseVisualStyleBackColor = true;
				// 
				// btnCancel
				// 
				this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				this.btnCancel.Location = new System.Drawing.Point (204, 228);
				this.btnCancel.Name = "btnCancel";
				this.btnCancel.Size = new System.Drawing.Size (75, 23);
				this.btnCancel.TabIndex = 3;
				this.btnCancel.Text = "Cancel";
				this.btnCancel.UseVisualStyleBackColor = true;
				// 
				// EdEffectConfigDialog3
				// 
				this.AcceptButton = this.btnOK;
				this.AutoScaleDimensions = new System.Drawing.SizeF (96F, 96F);
				this.CancelButton = this.btnCancel;
				this.Controls.Add (this.btnCancel);
				this.Controls.Add (this.btnOK);
				this.Controls.Add (this.separatorLine);
				this.Name = "EdEffectConfigDialog3";
				this.Controls.SetChildIndex (this.separatorLine, 0);
				this.Controls.SetChildIndex (this.btnOK, 0);
				this.Controls.SetChildIndex (this.btnCancel, 0);
				this.ResumeLayout (false);

			}
			protected override void OnLayout (LayoutEventArgs levent)
			{
				bool isGlass = PaintDotNet.PdnBaseForm.EnableAutoGlass && IsGlassEffectivelyEnabled;

				int OuterLayoutPadding = PaintDotNet.SystemLayer.UI.ScaleWidth (8);
				int OuterLayoutPaddingBottom = PaintDotNet.SystemLayer.UI.ScaleHeight (8);

				int paddingLeft = OuterLayoutPadding;
				int paddingRight = OuterLayoutPadding;

				int workingWidth = this.ClientSize.Width - paddingLeft - paddingRight;

				int interControlHeightPadding = OuterLayoutPadding;
				int interControlWidthPadding = OuterLayoutPadding;





				// With 8 px padding and a 3 px glass frame bottom this gives 5; Math.Max keeps it
				// at zero or above when the frame is larger.
				int paddingBottom = Math.Max (0, OuterLayoutPaddingBottom - (isGlass ? ExtendedFramePadding.Bottom : 0));
				// On glass Cancel is pushed 1 px past the right client edge.
				int rightEdgePadding = isGlass ? -1 : interControlWidthPadding;

				int desiredButtonWidth = PaintDotNet.SystemLayer.UI.ScaleWidth (80);

				btnCancel.Width = desiredButtonWidth;
				btnCancel.PerformLayout ();
				// With client width 300, right padding 8 and width 80, Cancel's left edge is 300 -
				// 8 - 80 = 212.
				btnCancel.Location = new Point (this.ClientSize.Width - rightEdgePadding - btnCancel.Width,
                this.ClientSize.Height - paddingBottom - btnCancel.Height);

				btnOK.Width = desiredButtonWidth;
				btnOK.PerformLayout ();
				// OK sits one padding to the left of Cancel: 212 - 8 - 80 = 124 in the example
				// above.
				btnOK.Location = new Point (btnCancel.Left - interControlHeightPadding - btnOK.Width,
				      this.ClientSize.Height - paddingBottom - btnOK.Height);

				separatorLine.Size = separatorLine.GetPreferredSize (new Size (workingWidth, 1));

				// The separator sits one bottom padding above the higher of the two button tops.
				separatorLine.Location = new Point (paddingLeft,
                Math.Min (btnOK.Top,
                btnCancel.Top) - OuterLayoutPaddingBottom -
				       separatorLine.Height);

				if (isGlass)
					{
						separatorLine.Visible = false;
						// The glass area covers everything from the separator's top down to the
						// bottom edge.
						this.GlassInset = new Padding (0, 0, 0, GetGlassBottomPadding ());
					}
				else
					{
						separatorLine.Visible = true;
					}

				base.OnLayout (levent);
			}
			protected virtual int GetGlassBottomPadding ()
			{
				// With client height 260 and separator top 213 the inset is 47.
				return this.ClientSize.Height - separatorLine.Top;
			}
		}
	}
