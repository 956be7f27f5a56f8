/*
 * Draws a hue and saturation picker and turns mouse positions into a hue and saturation. The Hue
 * and Saturation setters normalise their input, and repaint and raise a change event only when the
 * stored value changes. The wheel bitmap is drawn lazily in OnPaint and cached until a resize or a
 * gamma change drops it. Painting maps saturation to a radius with exponent 1/gamma, and
 * SetFromMouse maps a radius back with exponent gamma, so the marker lands where the user clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanviVio.UI
{
    /// <summary>
    /// A hue and saturation wheel: hue (degrees 0..359) round the wheel, saturation (0..255) out
    /// from the centre. SaturationGamma spreads the saturations over the radius (radius =
    /// saturation ^ (1 / gamma)). The mouse picks both.
    /// </summary>
    public class ColorWheel : UserControl
    {
        private int hue;
        private int saturation;
        private double saturationGamma = 1.0;
        private Bitmap wheel;

        public ColorWheel()
        {
            this.DoubleBuffered = true;
        }

        public event EventHandler HueChanged;
        public event EventHandler SaturationChanged;

        protected virtual void OnHueChanged(EventArgs e)
        {
            if (HueChanged != null)
                HueChanged(this, e);
        }

        protected virtual void OnSaturationChanged(EventArgs e)
        {
            if (SaturationChanged != null)
                SaturationChanged(this, e);
        }

        public int Hue
        {
            get { return this.hue; }
            set
            {
                // Wraps any int into 0..359, negatives included: -90 gives ((-90 % 360) + 360) %
                // 360 = 270, which SetFromMouse relies on for angles below the horizontal.
                int v = ((value % 360) + 360) % 360;
                if (v == this.hue)
                    return;

                this.hue = v;
                Invalidate();
                OnHueChanged(EventArgs.Empty);
            }
        }

        public int Saturation
        {
            get { return this.saturation; }
            set
            {
                // Out-of-range values are clamped, not rejected: 300 becomes 255.
                int v = Math.Max(0, Math.Min(255, value));
                if (v == this.saturation)
                    return;

                this.saturation = v;
                Invalidate();
                OnSaturationChanged(EventArgs.Empty);
            }
        }

        public double SaturationGamma
        {
            get { return this.saturationGamma; }
            set
            {
                // There is no equality check, so every set discards the cached bitmap, whose pixel
                // saturations depend on the gamma.
                this.saturationGamma = value;
                DisposeWheel();
                Invalidate();
            }
        }

        private int Radius
        {
            // Half the smaller side less a 2-pixel margin, at least 1: a 100x80 control gives 38.
            get { return Math.Max(1, Math.Min(Width, Height) / 2 - 2); }
        }

        /// <summary>
        /// Drops the drawn wheel, so the next paint draws it again at the current size and gamma.
        /// </summary>
        private void DisposeWheel()
        {
            if (wheel != null)
                wheel.Dispose();
            wheel = null;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            DisposeWheel();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int r = Radius;
            if (wheel == null)
            {
                // The odd width 2r+1 puts the centre pixel at (r, r); pixels outside the circle
                // are skipped and keep the bitmap's initial colour.
                wheel = new Bitmap(2 * r + 1, 2 * r + 1);
                for (int y = -r; y <= r; ++y)
                {
                    for (int x = -r; x <= r; ++x)
                    {
                        double d = Math.Sqrt(x * x + y * y) / r;
                        if (d > 1)
                            continue;

                        // Screen y grows downward, so -y makes hue rise anticlockwise with 0 to
                        // the right, matching SetFromMouse.
                        double h = (Math.Atan2(-y, x) * 180 / Math.PI + 360) % 360;
                        // Saturation is passed on a 0..100 scale at full value 100; with gamma 2,
                        // d = 0.5 gives 25.
                        double s = Math.Pow(d, saturationGamma) * 100;
                        wheel.SetPixel(x + r, y + r, new PaintDotNet.HsvColor((int)h, (int)s, 100).ToColor());
                    }
                }
            }
            int cx = Width / 2, cy = Height / 2;
            e.Graphics.DrawImage(wheel, cx - r, cy - r);
            // This is the inverse of SetFromMouse's mapping: with gamma 2, saturation 64 gives
            // (64/255)^0.5, about 0.50 of the radius.
            double a = hue * Math.PI / 180, dist = Math.Pow(saturation / 255.0, 1 / saturationGamma) * r;
            int mx = cx + (int)(Math.Cos(a) * dist), my = cy - (int)(Math.Sin(a) * dist);
            e.Graphics.DrawEllipse(Pens.Black, mx - 3, my - 3, 6, 6);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            SetFromMouse(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Dragging changes the values only while the left button is held; plain hovering
            // leaves them alone.
            if (e.Button == MouseButtons.Left)
                SetFromMouse(e);
        }

        private void SetFromMouse(MouseEventArgs e)
        {
            double x = e.X - Width / 2, y = Height / 2 - e.Y;
            // Atan2 yields -180..180 and the Hue setter wraps negatives; Hue is set before
            // Saturation, so HueChanged fires first.
            Hue = (int)Math.Round(Math.Atan2(y, x) * 180 / Math.PI);
            // Distance is capped at the radius, so points outside the wheel give 255; with gamma
            // 2, half the radius gives round(255 * 0.25) = 64.
            Saturation = (int)Math.Round(255 * Math.Pow(Math.Min(1, Math.Sqrt(x * x + y * y) / Radius), saturationGamma));
        }
    }
}
