/*
 * Draws histogram channels as filled polygons on a WinForms control, and a context menu switches
 * between per-bin and cumulative display and between linear and logarithmic height. A Histogram is
 * attached through the Histogram property, which subscribes to its change event so new data
 * triggers a repaint. OnPaint hands the attached histogram to RenderHistogram, which draws guide
 * lines and calls RenderChannel for each visible channel. Per-channel selected and visible flags
 * live in arrays sized to the attached histogram's channel count. ThresholdHistogramControl reuses
 * this rendering to show one channel and darkens the levels outside a start-to-end range.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LanviVio.Norvitra.Effects;
using PaintDotNet;

namespace LanviVio.Norvitra.Controls
{
    [System.ComponentModel.DesignerCategory("Code")]
    public class HistogramControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem tsLinear;
        private ToolStripMenuItem tsLogarithmic;
        private ToolStripMenuItem tsHistogram;
        private ToolStripMenuItem tsCumulative;
        private ToolStripSeparator toolStripSeparator1;
        private PictureBox pictureBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistogramControl));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsHistogram = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCumulative = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsLinear = new System.Windows.Forms.ToolStripMenuItem();
            this.tsLogarithmic = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsHistogram,
            this.tsCumulative,
            this.toolStripSeparator1,
            this.tsLinear,
            this.tsLogarithmic});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(140, 98);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // tsHistogram
            // 
            this.tsHistogram.Checked = true;
            this.tsHistogram.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsHistogram.Image = ((System.Drawing.Image)(resources.GetObject("tsHistogram.Image")));
            this.tsHistogram.Name = "tsHistogram";
            this.tsHistogram.Size = new System.Drawing.Size(139, 22);
            this.tsHistogram.Text = "Histogram";
            this.tsHistogram.Click += new System.EventHandler(this.tsHistogram_Click);
            // 
            // tsCumulative
            // 
            this.tsCumulative.Image = ((System.Drawing.Image)(resources.GetObject("tsCumulative.Image")));
            this.tsCumulative.Name = "tsCumulative";
            this.tsCumulative.Size = new System.Drawing.Size(139, 22);
            this.tsCumulative.Text = "Cumulative";
            this.tsCumulative.Click += new System.EventHandler(this.tsCumulative_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(136, 6);
            // 
            // tsLinear
            // 
            this.tsLinear.Checked = true;
            this.tsLinear.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsLinear.Image = global::LanviVio.Norvitra.Properties.Resources.Scale_Linear_Bitmap;
            this.tsLinear.Name = "tsLinear";
            this.tsLinear.Size = new System.Drawing.Size(139, 22);
            this.tsLinear.Text = "Linear";
            this.tsLinear.Click += new System.EventHandler(this.tsLinear_Click);
            // 
            // tsLogarithmic
            // 
            this.tsLogarithmic.Image = global::LanviVio.Norvitra.Properties.Resources.Scale_Logarithmic_Bitmap;
            this.tsLogarithmic.Name = "tsLogarithmic";
            this.tsLogarithmic.Size = new System.Drawing.Size(139, 22);
            this.tsLogarithmic.Text = "Logarithmic";
            this.tsLogarithmic.Click += new System.EventHandler(this.tsLogarithmic_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(131, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // HistogramControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.pictureBox1);
            this.DoubleBuffered = true;
            this.Name = "HistogramControl";
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Kept as a field so the Histogram setter can unsubscribe the same delegate instance it
        /// subscribed. The handler only invalidates the control.
        /// </summary>
        public System.EventHandler histogramChangedDelegate;
        private HistogramDisplayType displayType;
        private HistogramScaleType scaleType;
        protected Histogram histogram;
        private bool[] selected;
        private bool[] visible;

        public HistogramControl()
        {
            this.histogramChangedDelegate = delegate
            {
                Invalidate();
            };

            InitializeComponent();
        }

        /// <summary>
        /// Setting DisplayType or ScaleType does not repaint by itself. The menu handlers below
        /// call Invalidate after changing the field.
        /// </summary>
        public HistogramDisplayType DisplayType
        {
            get { return displayType; }
            set { displayType = value; }
        }

        public HistogramScaleType ScaleType
        {
            get { return scaleType; }
            set { scaleType = value; }
        }

        public Histogram Histogram
        {
            get { return histogram; }
            set
            {
                // Assigning the histogram that is already attached does nothing, so there is no
                // repaint and no reallocation of the flag arrays.
                if (histogram != value)
                {
                    if (histogram != null)
                    {
                        histogram.HistogramChanged -= histogramChangedDelegate;
                    }

                    histogram = value; // value == null is OK, means 'use no histogram'
                    if (histogram != null)
                    {
                        histogram.HistogramChanged += histogramChangedDelegate;

                        int newChannels = histogram.Channels;
                        // The flag arrays are reallocated only when the channel count changes, so
                        // a new histogram with the same count keeps the previous selection and
                        // visibility. Fresh arrays are all false, so no channel is drawn until
                        // SetVisible is called.
                        if (selected == null || newChannels != selected.GetLength(0)) { selected = new bool[newChannels]; }
                        if (visible == null || newChannels != visible.GetLength(0)) { visible = new bool[newChannels]; }
                    }

                    // The placeholder image is shown only while no histogram is attached.
                    pictureBox1.Visible = (histogram == null);

                    Invalidate();
                }
            }
        }

        public int Channels
        {
            get { return histogram.Channels; }
        }

        public int Entries
        {
            get { return histogram.Entries; }
        }

        /// <summary>
        /// The channel index must be below the attached histogram's channel count. The flag arrays
        /// exist only after a histogram has been assigned.
        /// </summary>
        public void SetSelected(int channel, bool val)
        {
            selected[channel] = val;
            Invalidate();
        }

        public bool GetSelected(int channel)
        {
            return selected[channel];
        }

        public void SetVisible(int channel, bool val)
        {
            visible[channel] = val;
            Invalidate();
        }

        public bool GetVisible(int channel)
        {
            return visible[channel];
        }

        /// <summary>
        /// Histogram mode scales every channel against the same hg.GetMax() value, so channels stay
        /// comparable, while cumulative mode scales against hg.GetSum(). Channels whose visible
        /// flag is false are skipped, and later channels paint over earlier ones.
        /// </summary>
        protected virtual void RenderHistogram(Histogram hg, Graphics g, float intensity)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            DrawGuideLines(g);

            long max = 0;
            if (DisplayType == HistogramDisplayType.Histogram)
            {
                max = hg.GetMax();
            }
            else
            {
                max = hg.GetSum();
            }

            int numChannels = hg.Channels;
            for (int channel = 0; channel < numChannels; ++channel)
            {
                if (visible[channel])
                {
                    RenderChannel(hg, g, hg.GetVisualColor(channel), channel, max, intensity);
                }
            }
        }

        /// <summary>
        /// Draws three faint dashed horizontal lines at a quarter, half and three quarters of the
        /// height. With a client area from y 0 to 100 they land at 25, 50 and 75.
        /// </summary>
        protected void DrawGuideLines(Graphics g)
        {
            Rectangle rectangle = this.ClientRectangle;
            int bottom = rectangle.Bottom;
            int top = rectangle.Top;
            int left = rectangle.Left;
            int right = rectangle.Right;

            using (Pen p = new Pen(Color.FromArgb(32, Color.Black)))
            {
                p.DashStyle = DashStyle.Dash;

                for (int i = 1; i < 4; ++i)
                {
                    int y = (int)Utility.Lerp(top, bottom, i / 4.0f);
                    g.DrawLine(p, left, y, right, y);
                }
            }
        }

        /// <summary>
        /// Builds a polygon with one vertex per bin, placing bin i at i/entries of the width and
        /// raising y from the bottom in proportion to its value. The polygon is then filled
        /// translucently and outlined.
        /// </summary>
        protected void RenderChannel(Histogram hg, Graphics g, ColorBgra color, int channel, long max, float intensity)
        {
            Rectangle rectangle = this.ClientRectangle;
            int bottom = rectangle.Bottom;
            int top = rectangle.Top;
            int left = rectangle.Left;
            int right = rectangle.Right;

            int channels = hg.Channels;
            int entries = hg.Entries;

            long[] values = null;
            if (DisplayType == HistogramDisplayType.Histogram)
            {
                values = hg.HistogramValues[channel];
            }
            else
            {
                values = hg.CumulativeValues[channel];
            }

            // Adding one keeps the divisor above zero for an empty histogram and keeps the largest
            // bin just under the top. With max 99 the divisor is 100, so a bin of 50 reaches half
            // height.
            max = max + 1;


            PointF[] pts = new PointF[entries + 2];

            // Fractions outside 0..1 extrapolate, so these two closing points sit a full width
            // beyond the right and left edges and twenty heights below the top. The closing edges
            // therefore run off-screen, and the fill reaches past the bottom under every bin.
            pts[entries + 0] = new PointF(Utility.Lerp(right, left, -1.0f), Utility.Lerp(top, bottom, 20));
            pts[entries + 1] = new PointF(Utility.Lerp(left, right, -1.0f), Utility.Lerp(top, bottom, 20));

            if (scaleType == HistogramScaleType.Linear)
            {
                for (int i = 0; i < entries; i += entries - 1)
                {
                    pts[i] = new PointF(Utility.Lerp(left, right, (float)i / entries), Utility.Lerp(bottom, top, (float)values[i] / max));
                }
                for (int i = 1; i < entries - 1; i += 1)
                {
                    pts[i] = new PointF(Utility.Lerp(left, right, (float)i / entries), Utility.Lerp(bottom, top, (float)values[i] / max));
                }
            }
            else
            {
                // Log mode maps log10 of each value into the span from the smallest non-zero bin
                // to the largest. With a minimum of 10 and a maximum of 1000, logBase is 1 and
                // logRange is 2, so a bin of 100 sits at half height.
                double logBase = 0;
                double logRange = 0;
                GetLogRange(values, out logBase, out logRange);

                for (int i = 0; i < entries; i += 1)
                {
                    long val = values[i];
                    // Log10 of zero is undefined, so empty bins are pinned to the bottom.
                    if (val == 0)
                    {
                        pts[i] = new PointF(Utility.Lerp(left, right, (float)i / entries), Utility.Lerp(bottom, top, 0f));
                    }
                    else
                    {
                        pts[i] = new PointF(Utility.Lerp(left, right, (float)i / entries), Utility.Lerp(bottom, top, (float)((Math.Log10(val) - logBase) / logRange)));
                    }
                }
            }

            // The channel colour is blended from white by intensity, and the outline is darkened
            // from that toward black by the same amount. The fill uses intensity as alpha, so the
            // 0.3 passed by OnPaint gives a fill alpha of 76.
            ColorBgra pen = ColorBgra.Lerp(ColorBgra.White, color, intensity);
            ColorBgra outlineColor = ColorBgra.Lerp(pen, ColorBgra.Black, intensity);
            ColorBgra fillColor = pen;
            fillColor.A = (byte)(255 * intensity);

            using (Pen drawingPen = new Pen(outlineColor.ToColor(), 1.3f))
            using (SolidBrush fillBrush = new SolidBrush(fillColor.ToColor()))
            {
                // The fill is drawn first so the outline stays visible on top of it.
                g.FillPolygon(fillBrush, pts, FillMode.Alternate);
                g.DrawPolygon(drawingPen, pts);
            }
        }

        /// <summary>
        /// Returns log10 of the smallest positive bin as the base and the span up to log10 of the
        /// largest bin as the range. Zero bins are left out of the minimum so they cannot force a
        /// log of zero.
        /// </summary>
        private void GetLogRange(long[] hist, out double logBase, out double logRange)
        {
            long max = long.MinValue;
            long min = long.MaxValue;

            foreach (long val in hist)
            {
                if (val > max)
                {
                    max = val; // track max value
                }
                if (val > 0)
                {
                    if (val < min)
                    {
                        min = val; // track min value
                    }
                }
            }

            logRange = Math.Log10(max) - Math.Log10(min);
            logBase = Math.Log10(min);
            // With one count in every non-empty bin (a single colour) there is no range: those
            // bins reach full height.
            if (logRange == 0)
            {
                logBase -= 1;
                logRange = 1;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (histogram != null)
            {
                // Intensity 0.3 sets the colour blend and fill opacity used by RenderChannel.
                RenderHistogram(histogram, e.Graphics, 0.3f);
            }
        }

        /// <summary>
        /// Every coordinate comes from ClientRectangle at paint time, so a resize needs a full
        /// repaint.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        private void tsHistogram_Click(object sender, EventArgs e)
        {
            displayType = HistogramDisplayType.Histogram;
            Invalidate();
        }

        private void tsCumulative_Click(object sender, EventArgs e)
        {
            displayType = HistogramDisplayType.Cumulative;
            Invalidate();
        }

        private void tsLinear_Click(object sender, EventArgs e)
        {
            scaleType = HistogramScaleType.Linear;
            Invalidate();
        }

        private void tsLogarithmic_Click(object sender, EventArgs e)
        {
            scaleType = HistogramScaleType.Logarithmic;
            Invalidate();
        }

        /// <summary>
        /// Syncs the check marks with the current fields each time the menu opens, because
        /// DisplayType and ScaleType can be set from code without touching the menu items.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The scale choices are disabled while cumulative mode is active.
            if (displayType == HistogramDisplayType.Histogram)
            {
                tsHistogram.Checked = true;
                tsCumulative.Checked = false;
                tsLinear.Enabled = true;
                tsLogarithmic.Enabled = true;
            }
            else
            {
                tsHistogram.Checked = false;
                tsCumulative.Checked = true;
                tsLinear.Enabled = false;
                tsLogarithmic.Enabled = false;
            }

            if (scaleType == HistogramScaleType.Linear)
            {
                tsLinear.Checked = true;
                tsLogarithmic.Checked = false;
            }
            else
            {
                tsLinear.Checked = false;
                tsLogarithmic.Checked = true;
            }
        }
    }

    /// <summary>
    /// Draws only DisplayChannel and shades the levels below StartLevel and above EndLevel, leaving
    /// the chosen range at full brightness.
    /// </summary>
    internal class ThresholdHistogramControl : HistogramControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }

        /// <summary>
        /// Levels are on a 0 to 255 scale, and the defaults leave 128 through 255 unshaded.
        /// </summary>
        private int startLevel = 128;
        private int endLevel = 255;
        private int displayChannel = 0;

        public ThresholdHistogramControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Neither level setter repaints, so callers must invalidate after changing them.
        /// DisplayChannel, by contrast, repaints at once.
        /// </summary>
        public int StartLevel
        {
            get
            {
                return startLevel;
            }

            set
            {
                startLevel = value;
            }
        }

        public int EndLevel
        {
            get
            {
                return endLevel;
            }

            set
            {
                endLevel = value;
            }
        }

        public int DisplayChannel
        {
            get
            {
                return displayChannel;
            }

            set
            {
                displayChannel = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The base draws the histogram first and the shading is laid over it. Anti-aliasing is
        /// turned off so the band edges fall on whole pixels.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.SmoothingMode = SmoothingMode.None;

            // A band is drawn only when it is non-empty: a start of 0 or an end of 255 leaves
            // nothing to shade on that side.
            if (startLevel > 0)
            {
                Invert(e.Graphics, e.ClipRectangle, 0, startLevel);
            }

            if (endLevel < 255)
            {
                Invert(e.Graphics, e.ClipRectangle, endLevel, 255);
            }
        }

        /// <summary>
        /// Covers the full client height between the x positions of two levels with translucent
        /// black.
        /// </summary>
        private void Invert(Graphics graphics, Rectangle rectangle, int startLevel, int endLevel)
        {
            int x1 = ValueToPosition(startLevel);
            int x2 = ValueToPosition(endLevel);

            using (Brush brush = new SolidBrush(Color.FromArgb(96, Color.Black)))
            {
                graphics.FillRectangle(brush, x1, this.ClientRectangle.Y, x2 - x1, this.ClientRectangle.Height);
            }
        }

        /// <summary>
        /// Scales a level to an x position across the client width, rounding halves away from zero.
        /// With a width of 510, level 128 lands at 256 and level 255 at 510.
        /// </summary>
        private int ValueToPosition(int value)
        {
            return (int)Math.Round(value * this.ClientRectangle.Width / 255.0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Unlike the base, guide lines appear only in cumulative mode. Histogram mode scales
        /// against the displayed channel's own GetMax(displayChannel), so that single channel can
        /// fill the height.
        /// </summary>
        protected override void RenderHistogram(Histogram hg, Graphics g, float intensity)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            if (this.DisplayType == HistogramDisplayType.Cumulative)
            {
                DrawGuideLines(g);
            }

            long max = 0;
            if (this.DisplayType == HistogramDisplayType.Histogram)
            {
                max = hg.GetMax(displayChannel);
            }
            else
            {
                max = hg.GetSum();
            }

            // The visible flags are ignored here, and only DisplayChannel is drawn.
            this.RenderChannel(hg, g, hg.GetVisualColor(displayChannel), displayChannel, max, intensity);
        }
    }
}
