/*
 * Draws a small preview of pointCount spokes radiating from a hub, rotated by a fraction of the
 * gap between spokes, on a themed tab-pane background or a plain bordered one. Both public
 * properties repaint only when their value changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using PaintDotNet;
using System.Drawing.Drawing2D;
using System.Windows.Forms.VisualStyles;

namespace LanviVio.Norvitra.UI {
	class SplinterConfigDisplay : UserControl {
		private Container components;
		int pointCount = 32;
		/// <summary>
		/// A fraction of one angle step; 0.5 puts the spokes halfway between their unrotated
		/// positions.
		/// </summary>
		float pointAngleOffset;

		Pen hilightPen = new Pen(SystemColors.ControlDarkDark, 3);

		public SplinterConfigDisplay() {
			// This call is required by the designer.
			InitializeComponent();
			this.DoubleBuffered = true;
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int PointCount {
			get {
				return this.pointCount;
			}
			set {
				if (this.pointCount != value) {
					this.pointCount = value;
					this.Invalidate();
				}
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int PointAngleOffset {
			get {
				// Stored as hundredths: setting 50 keeps 0.5, and the getter truncates back to an
				// int.
				return (int)(this.pointAngleOffset * 100);
			}
			set {
				if (PointAngleOffset != value) {
					this.pointAngleOffset = value / 100F;
					this.Invalidate();					
				}
			}
		}
		/// <summary>
		/// Called when [paint background].
		/// </summary>
		/// <param name="e">Containse the paint event data.</param>
		protected override void OnPaintBackground(PaintEventArgs e) {
			// Replaces the base background painting; with visual styles on but no tab-pane element
			// defined, nothing is filled.
			this.DrawBackground(e.Graphics);
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			this.DrawGraphics(e.Graphics);
		}

		private void DrawBackground(Graphics g) {
			if (Application.RenderWithVisualStyles) {
				if (VisualStyleRenderer.IsElementDefined(VisualStyleElement.Tab.Pane.Normal)) {
					VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleElement.Tab.Pane.Normal);
					renderer.DrawBackground(g, this.ClientRectangle);
				}
			}
			else {
				g.FillRectangle(SystemBrushes.Control, this.ClientRectangle);
				g.DrawRectangle(SystemPens.ControlDark, Rectangle.Inflate(this.ClientRectangle, -1, -1));
			}
		}

		private void DrawGraphics(Graphics g) {
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.CompositingQuality = CompositingQuality.GammaCorrected;
			Rectangle displayRectangle = Rectangle.Inflate(this.ClientRectangle, -1, -1);
			int diameter = Math.Min(displayRectangle.Width, displayRectangle.Height);
			double radius = (double)diameter / 2;
			// Example: a 98-pixel inner square gives radius 49, which is reduced to 48; a 99-pixel
			// one gives 49.5, which is floored to 49.
			if((int)radius * 2 == diameter){
				radius--;
			}
			else{
				radius = Math.Floor(radius);
			}
			diameter = (int)radius + (int)radius;
			// The hub sits radius minus one from the top-left of the inset area, centred in a
			// square anchored there rather than in the whole control.
			Point hubLocation = new Point(displayRectangle.X + (int)radius - 1, displayRectangle.Y + (int)radius - 1);
			double angleStep = (Math.PI * 2) / this.pointCount;
			double offset = this.pointAngleOffset * angleStep;
			// Spokes reach radius / 1.2, so 40 pixels for a radius of 48.
			double shortStep = radius / 1.2;
			for (int i = 0; i < this.pointCount; i++) {
				double angle = offset + (angleStep * i);
				// Angle 0 points straight up, and because the sine is subtracted from X, larger
				// angles turn the spoke counter-clockwise on screen.
				Point point = new Point(hubLocation.X - (int)Math.Round(shortStep * Math.Sin(angle),MidpointRounding.AwayFromZero), hubLocation.Y - (int)Math.Round(shortStep * Math.Cos(angle),MidpointRounding.AwayFromZero));
				g.DrawLine(hilightPen, hubLocation, point);
			}
		}
		/// <summary>
		/// Cleans up resources after usage.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (this.components != null) {
					this.components.Dispose();
				}
				// The pen belongs to the control, so it is disposed with it.
				this.hilightPen.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Component Builder
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// FragmentConfigDisplay
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.ButtonShadow;
			this.Name = "FragmentConfigDisplay";
			this.ResumeLayout(false);

		}
		#endregion

	}
}
