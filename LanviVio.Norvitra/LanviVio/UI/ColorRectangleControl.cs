/*
 * A plain swatch control that repaints whenever its colour is set. It fills itself with that
 * colour, or with BackColor when the colour is empty, and draws a dark outline.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LanviVio.UI
{
    /// <summary>
    /// A swatch showing one colour.
    /// </summary>
    public class ColorRectangleControl : UserControl
    {
        private Color rectangleColor;

        public ColorRectangleControl()
        {
            this.DoubleBuffered = true;
        }

        public Color RectangleColor
        {
            get { return this.rectangleColor; }
            set { this.rectangleColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // One pixel is taken off each size so the outline's right and bottom edges fall inside
            // the control.
            var r = new Rectangle(0, 0, Width - 1, Height - 1);
            using (var brush = new SolidBrush(this.rectangleColor.IsEmpty ? BackColor : this.rectangleColor))
            {
                e.Graphics.FillRectangle(brush, r);
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, r);
        }
    }
}
