#region UsingDirectives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanviVio.Norvitra.Effects;

#endregion

namespace LanviVio.Norvitra.UI
{
    #region Enums

    #endregion

    internal class ThresholdHistogramControl : HistogramControl
    {
        #region Instance Fields

        private int displayChannel;
        private IContainer components;
        private int startLevel = 128;
        private int endLevel = 255;

        #endregion

        #region Constructors

        public ThresholdHistogramControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public int StartLevel
        {
            get { return startLevel; }
            set { startLevel = value; }
        }

        public int EndLevel
        {
            get { return endLevel; }
            set { endLevel = value; }
        }

        public int DisplayChannel
        {
            get { return displayChannel; }
            set
            {
                displayChannel = value;
                Invalidate();
            }
        }
        #endregion

        #region Public Methods

        #endregion

        #region Protected Methods

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

            if (startLevel > 0)
            {
                Invert(e.Graphics, e.ClipRectangle, 0, startLevel);
            }

            if (endLevel < 255)
            {
                Invert(e.Graphics, e.ClipRectangle, endLevel, 255);
            }
        }

        private void Invert(Graphics graphics, Rectangle rectangle, int startLevel, int endLevel)
        {
            var L = ValueToPosition(startLevel);
            var R = ValueToPosition(endLevel);

            using (Brush b = new SolidBrush(Color.FromArgb(96, Color.Black)))
            {
                graphics.FillRectangle(b, L, ClientRectangle.Y, R - L, ClientRectangle.Height);
            }
        }

        private int ValueToPosition(int value)
        {
            double position = value * ClientRectangle.Width / 255.0;
            return (int)Math.Round(position, MidpointRounding.AwayFromZero);
        }

        protected override void RenderHistogram(Histogram hg, Graphics g, float intensity)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            if (DisplayType == HistogramDisplayType.Cumulative)
            {
                DrawGuideLines(g);
            }

            Int64 max = 0;

            if (DisplayType == HistogramDisplayType.Maximum)
            {
                max = hg.GetMax(displayChannel);
            }
            else
            {
                max = hg.GetSum();
            }

            RenderChannel(hg, g, hg.GetVisualColor(displayChannel), displayChannel, max, intensity);
        }

        #endregion

        #region Protected Virtual Methods

        #endregion

        #region Private Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }
    }
}
