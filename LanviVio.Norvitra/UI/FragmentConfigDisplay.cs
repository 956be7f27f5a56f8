/*
 * Double-buffered preview that draws pointCount circles evenly spaced on a ring, rotated by a
 * fraction of the gap between neighbours. PointCount and PointAngleOffset repaint only when their
 * value changes. PointAngleOffset is held as hundredths, so 50 is stored as 0.5 and turns the ring
 * by half a gap. The background follows the tab pane visual style when one is available, and
 * otherwise is a plain filled and outlined rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace LanviVio.Norvitra.UI
{
	public class FragmentConfigDisplay : UserControl
	{
		private System.ComponentModel.IContainer components = null;

		public FragmentConfigDisplay()
			: base()
		{
			InitializeComponent();

			this.DoubleBuffered = true;
		}

		private int pointCount = 5;
		public int PointCount
		{
			get
			{ return pointCount; }
			set
			{ if (pointCount != value) {
					pointCount = value;
					Invalidate();
				}
			}
		}

		private float pointAngleOffset;

		/// <summary>
		/// Exposed as an integer percentage; the getter truncates the stored float toward zero.
		/// </summary>
		public int PointAngleOffset
		{
			get
			{ return (int)(pointAngleOffset * 100f); }
			set
			{
				if (this.PointAngleOffset != value)
				{
					this.pointAngleOffset = value / 100f;
					Invalidate();
				}
			}
		}

		Pen circleDarkPen = new Pen(SystemColors.ControlDarkDark, 1);
		Pen circleHilightPen = new Pen(SystemColors.ControlDark, 2);
		Pen hilightPen = new Pen(SystemColors.ControlDarkDark, 3);

		/// <summary>
		/// When visual styles are on but the tab pane element is not defined, no background is
		/// painted.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (Application.RenderWithVisualStyles)
			{
				if (VisualStyleRenderer.IsElementDefined(VisualStyleElement.Tab.Pane.Normal))
				{
					VisualStyleRenderer vs = new VisualStyleRenderer(VisualStyleElement.Tab.Pane.Normal);
					vs.DrawBackground(e.Graphics, ClientRectangle);
				}
			}
			else
			{
				e.Graphics.FillRectangle(SystemBrushes.Control, ClientRectangle);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, Rectangle.Inflate(ClientRectangle, -1, -1));
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			DrawToGraphics(e.Graphics);
		}

		private void DrawToGraphics(Graphics g)
		{
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.GammaCorrected;


			Rectangle r = Rectangle.Inflate(ClientRectangle, -1, -1);
			int shortestSize = Math.Min(r.Width, r.Height);
			double halfShortest = shortestSize / 2d;
			// Shrinks the radius so the ring fits inside the border. An even side of 126 gives 63
			// - 1 = 62, and an odd side of 125 gives floor(62.5) = 62.
			if ((int)halfShortest * 2 == shortestSize)
			{ halfShortest -= 1; }
			else
			{
				halfShortest = Math.Floor(halfShortest);
			}
			shortestSize = (int)(halfShortest + halfShortest);

			Point centre = new Point(r.X + (int)halfShortest, r.Y + (int)halfShortest);

			const double TWO_PI = Math.PI * 2;

			// With pointCount 5 the gap is 2π/5, and an offset of 0.5 turns the ring by π/5.
			double angleMultiplier = TWO_PI / pointCount;
			double angleOffset = pointAngleOffset * angleMultiplier;

			// For the default 127-pixel control, halfShortest is 62, so the ring radius is about
			// 41.3 and each point radius is 7.
			double centreOffsetRange = halfShortest / 1.5; // heuristic
			int pointRadius = (int)(halfShortest / 8);
			Size pointSize = new Size(pointRadius + pointRadius, pointRadius + pointRadius);

			for (int i = 0; i < this.pointCount; i++)
			{
				double at = angleOffset + (angleMultiplier * i);
				// Subtracting sin and cos puts angle 0 straight above the centre, and later points
				// step counter-clockwise on screen.
				Point point = new Point(centre.X - (int)Math.Round(centreOffsetRange * Math.Sin(at), MidpointRounding.AwayFromZero), centre.Y - (int)Math.Round(centreOffsetRange * Math.Cos(at), MidpointRounding.AwayFromZero));

				g.FillEllipse(SystemBrushes.ControlLight, new Rectangle(new Point(point.X - pointRadius, point.Y - pointRadius), pointSize));
				g.DrawEllipse(circleDarkPen, new Rectangle(new Point(point.X - pointRadius, point.Y - pointRadius), pointSize));

				g.DrawLine(circleDarkPen, centre, centre);
			}
		}

		/// <summary>
		/// Disposes the three pens along with the designer components.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				circleDarkPen.Dispose();
				circleHilightPen.Dispose();
				hilightPen.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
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
	}
}
