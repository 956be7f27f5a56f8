/*
 * A gradient bar with one or more triangular nubs, each holding an integer from 0 to MaxValue.
 * Painting maps each value to a pixel position along the bar, and the mouse maps back from pixels
 * to a value. A press picks the nub nearest the pointer and moves it there. Later left-button
 * moves keep dragging that same nub until release. All value changes go through SetValue, which
 * clamps, repaints and raises ValueChanged only when the stored value actually changes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LanviVio.UI
{
    /// <summary>
    /// A gradient strip with Count nubs, each holding a value 0..MaxValue: the mouse drags the
    /// nearest nub. Value is the first nub's value; GetValue/SetValue reach each nub.
    /// </summary>
    public class ColorGradientControl : UserControl
    {
        /// <summary>
        /// Never empty, since the Count setter keeps at least one entry.
        /// </summary>
        private int[] values = new int[1];
        private int maxValue = 255;
        /// <summary>
        /// Index of the nub being dragged, or -1 when no drag is in progress.
        /// </summary>
        private int dragging = -1;
        /// <summary>
        /// Replaces the MinColor to MaxColor pair when it holds two or more colours.
        /// </summary>
        private Color[] customGradient;
        private Color minColor;
        private Color maxColor;
        private bool drawNearNub = true;
        private bool drawFarNub = true;
        private Orientation orientation;

        public ColorGradientControl()
        {
            this.DoubleBuffered = true;
        }

        public event EventHandler ValueChanged;

        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        public Color[] CustomGradient
        {
            get { return this.customGradient; }
            set
            {
                this.customGradient = value;
                Invalidate();
            }
        }

        public Color MinColor
        {
            get { return this.minColor; }
            set { this.minColor = value; }
        }

        public Color MaxColor
        {
            get { return this.maxColor; }
            set { this.maxColor = value; }
        }

        public bool DrawNearNub
        {
            get { return this.drawNearNub; }
            set { this.drawNearNub = value; }
        }

        public bool DrawFarNub
        {
            get { return this.drawFarNub; }
            set { this.drawFarNub = value; }
        }

        public Orientation Orientation
        {
            get { return this.orientation; }
            set { this.orientation = value; }
        }

        public int Count
        {
            get { return this.values.Length; }
            set
            {
                // Array.Resize keeps existing values, new nubs start at 0, and shrinking drops the
                // last ones.
                Array.Resize(ref this.values, Math.Max(1, value));
                Invalidate();
            }
        }

        public int MaxValue
        {
            get { return this.maxValue; }
            set
            {
                this.maxValue = value;
                Invalidate();
            }
        }

        public int Value
        {
            get { return GetValue(0); }
            set { SetValue(0, value); }
        }

        public int GetValue(int index)
        {
            return values[index];
        }

        /// <summary>
        /// Sets a nub's value, kept within 0..MaxValue.
        /// </summary>
        public void SetValue(int index, int value)
        {
            // Clamped to 0..MaxValue, so with MaxValue 255 a request for 300 stores 255.
            int v = Math.Max(0, Math.Min(maxValue, value));
            if (values[index] == v)
                return;

            values[index] = v;
            Invalidate();
            OnValueChanged(EventArgs.Empty);
        }

        private bool Horizontal
        {
            get { return this.orientation == Orientation.Horizontal; }
        }

        private int Length
        {
            // Track length in pixels, excluding the 4-pixel margin at each end. It is at least 1
            // so ValueAt never divides by zero.
            get { return Math.Max(1, (Horizontal ? Width : Height) - 8); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle bar = new Rectangle(4, 4, Width - 8, Height - 8);
            if (bar.Width <= 0 || bar.Height <= 0)
                return;

            Color[] colors;
            if (customGradient != null && customGradient.Length >= 2)
            {
                colors = customGradient;
            }
            else
            {
                colors = new Color[] { minColor, maxColor };
            }

            // The black and white end colours are replaced by InterpolationColors below, and the
            // angle runs the blend left to right or top to bottom.
            using (LinearGradientBrush brush = new LinearGradientBrush(bar, Color.Black, Color.White, Horizontal ? 0f : 90f))
            {
                ColorBlend blend = new ColorBlend(colors.Length);
                blend.Colors = colors;
                for (int i = 0; i < colors.Length; ++i)
                {
                    // The colours are spaced evenly, so three colours sit at 0, 0.5 and 1.
                    blend.Positions[i] = (float)i / (colors.Length - 1);
                }
                brush.InterpolationColors = blend;
                e.Graphics.FillRectangle(brush, bar);
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, bar);

            foreach (int v in values)
            {
                // Maps a value to pixels, so a 108-pixel-wide bar (Length 100) with value 128 and
                // MaxValue 255 puts the nub at 4 + 12800 / 255 = 54.
                int pos = 4 + Length * v / Math.Max(1, maxValue);
                if (Horizontal)
                {
                    // The near nub sits on the top or left edge and points into the bar, while the
                    // far nub mirrors it on the opposite edge.
                    if (drawNearNub)
                        e.Graphics.FillPolygon(Brushes.Black, new Point[] { new Point(pos - 4, 0), new Point(pos + 4, 0), new Point(pos, 4) });
                    if (drawFarNub)
                        e.Graphics.FillPolygon(Brushes.Black, new Point[] { new Point(pos - 4, Height), new Point(pos + 4, Height), new Point(pos, Height - 4) });
                }
                else
                {
                    if (drawNearNub)
                        e.Graphics.FillPolygon(Brushes.Black, new Point[] { new Point(0, pos - 4), new Point(0, pos + 4), new Point(4, pos) });
                    if (drawFarNub)
                        e.Graphics.FillPolygon(Brushes.Black, new Point[] { new Point(Width, pos - 4), new Point(Width, pos + 4), new Point(Width - 4, pos) });
                }
            }
        }

        private int ValueAt(MouseEventArgs e)
        {
            // The inverse of the paint mapping, so x = 54 gives 50 * 255 / 100 = 127. Results
            // outside 0..MaxValue are left for SetValue to clamp.
            return ((Horizontal ? e.X : e.Y) - 4) * maxValue / Length;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int v = ValueAt(e);
            dragging = 0;
            for (int i = 1; i < values.Length; ++i)
            {
                // The strict comparison means that on a tie the lower-indexed nub wins.
                if (Math.Abs(values[i] - v) < Math.Abs(values[dragging] - v))
                    dragging = i;
            }
            SetValue(dragging, v);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // A drag only happens after a press has chosen a nub and while the left button stays
            // down.
            if (dragging >= 0 && e.Button == MouseButtons.Left)
                SetValue(dragging, ValueAt(e));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = -1;
        }
    }
}
