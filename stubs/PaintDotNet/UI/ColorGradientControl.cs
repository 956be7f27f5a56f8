// Stand-in for the host's plug-in API: a gradient strip with a nub that picks a value 0-255. It
// paints the gradient plainly and lets the mouse set the value.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PaintDotNet
{
    public sealed class IndexEventArgs : EventArgs
    {
        public IndexEventArgs(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }

    public delegate void IndexEventHandler(object sender, IndexEventArgs e);

    public class ColorGradientControl : UserControl
    {
        private int value;

        public ColorGradientControl()
        {
            DoubleBuffered = true;
        }

        public event IndexEventHandler ValueChanged;

        public int Count { get; set; } = 1;
        public Color[] CustomGradient { get; set; }
        public bool DrawNearNub { get; set; } = true;
        public bool DrawFarNub { get; set; } = true;
        public Color MinColor { get; set; }
        public Color MaxColor { get; set; }
        public Orientation Orientation { get; set; }

        /// <summary>0-255; values outside are clamped.</summary>
        public int Value
        {
            get { return value; }
            set
            {
                int v = Math.Max(0, Math.Min(255, value));
                if (v == this.value) return;
                this.value = v;
                Invalidate();
                // This stub keeps a single value, ignores Count and always reports index 0;
                // Paint.NET's control keeps one value per nub, Count of them, and its event gives
                // the index of the nub whose value changed.
                ValueChanged?.Invoke(this, new IndexEventArgs(0));
            }
        }

        private bool Horizontal => Orientation == Orientation.Horizontal;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var bar = new Rectangle(4, 4, Width - 8, Height - 8);
            if (bar.Width <= 0 || bar.Height <= 0) return;
            Color[] colors = CustomGradient != null && CustomGradient.Length >= 2 ? CustomGradient : new[] { MinColor, MaxColor };
            using (var brush = new LinearGradientBrush(bar, Color.Black, Color.White, Horizontal ? 0f : 90f))
            {
                var blend = new ColorBlend(colors.Length);
                blend.Colors = colors;
                for (int i = 0; i < colors.Length; ++i) blend.Positions[i] = (float)i / (colors.Length - 1);
                brush.InterpolationColors = blend;
                e.Graphics.FillRectangle(brush, bar);
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, bar);
            int pos = (Horizontal ? bar.Left + bar.Width * value / 255 : bar.Top + bar.Height * value / 255);
            if (Horizontal)
            {
                if (DrawNearNub) e.Graphics.FillPolygon(Brushes.Black, new[] { new Point(pos - 4, 0), new Point(pos + 4, 0), new Point(pos, 4) });
                if (DrawFarNub) e.Graphics.FillPolygon(Brushes.Black, new[] { new Point(pos - 4, Height), new Point(pos + 4, Height), new Point(pos, Height - 4) });
            }
            else
            {
                if (DrawNearNub) e.Graphics.FillPolygon(Brushes.Black, new[] { new Point(0, pos - 4), new Point(0, pos + 4), new Point(4, pos) });
                if (DrawFarNub) e.Graphics.FillPolygon(Brushes.Black, new[] { new Point(Width, pos - 4), new Point(Width, pos + 4), new Point(Width - 4, pos) });
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            SetFromMouse(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left) SetFromMouse(e);
        }

        private void SetFromMouse(MouseEventArgs e)
        {
            int length = Math.Max(1, (Horizontal ? Width : Height) - 8);
            Value = ((Horizontal ? e.X : e.Y) - 4) * 255 / length;
        }
    }
}
