/*
 * A round dial for choosing an angle. Clicking or dragging with the left button sets Value from
 * the mouse position relative to the control's centre. Each real change repaints the needle and
 * raises ValueChanged.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LanviVio.UI
{
    /// <summary>
    /// Picks an angle in degrees (-180..180, counter-clockwise from the right) on a dial: the
    /// mouse sets it, a line from the centre shows it.
    /// </summary>
    public class AngleChooserControl : UserControl
    {
        private double value;

        public AngleChooserControl()
        {
            this.DoubleBuffered = true;
        }

        public event EventHandler ValueChanged;

        public double Value
        {
            get { return this.value; }
            set
            {
                // IEEERemainder folds any angle into -180..180, so 270 becomes -90 and 540 becomes
                // -180.
                double v = Math.IEEERemainder(value, 360);
                // The comparison happens after folding, so setting 360 while the value is 0 raises
                // no event.
                if (v == this.value) return;
                this.value = v;
                Invalidate();
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Two pixels smaller than the shorter side leave room for the circle's outline.
            int d = Math.Min(Width, Height) - 2;
            if (d <= 0) return;
            var circle = new Rectangle((Width - d) / 2, (Height - d) / 2, d, d);
            e.Graphics.FillEllipse(SystemBrushes.Window, circle);
            e.Graphics.DrawEllipse(SystemPens.ControlDark, circle);
            PointF c = new PointF(circle.Left + d / 2f, circle.Top + d / 2f);
            double a = this.value * Math.PI / 180;
            // Y is subtracted because screen y grows downward, so 90 degrees points straight up.
            e.Graphics.DrawLine(SystemPens.ControlText, c, new PointF(c.X + (float)(Math.Cos(a) * d / 2), c.Y - (float)(Math.Sin(a) * d / 2)));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            SetFromMouse(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Dragging only follows the mouse while the left button is held, but a press of any
            // button sets the value.
            if (e.Button == MouseButtons.Left) SetFromMouse(e);
        }

        private void SetFromMouse(MouseEventArgs e)
        {
            // The y difference is taken as centre minus mouse, so a click straight above the
            // centre gives Atan2(positive, 0) = 90.
            Value = Math.Atan2(Height / 2.0 - e.Y, e.X - Width / 2.0) * 180 / Math.PI;
        }
    }
}
