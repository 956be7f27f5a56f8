using System;
using System.Drawing;
using LanviVio.Norvitra.PixelOps;
using PaintDotNet;

namespace LanviVio.Norvitra.Effects
{
    /// <summary>
    /// Counts of the levels (Entries of them) of each of Channels channels over the pixels of a
    /// region, and their running (cumulative) totals.
    /// </summary>
    public abstract class Histogram
    {
        private readonly int channels;
        private readonly int entries;
        private readonly long[][] histogramValues;
        private readonly long[][] cumulativeValues;

        protected Histogram(int channels, int entries)
        {
            this.channels = channels;
            this.entries = entries;
            this.histogramValues = new long[channels][];
            this.cumulativeValues = new long[channels][];
            for (int c = 0; c < channels; ++c)
            {
                this.histogramValues[c] = new long[entries];
                this.cumulativeValues[c] = new long[entries];
            }
        }

        public event EventHandler HistogramChanged;

        public int Channels
        {
            get { return channels; }
        }

        public int Entries
        {
            get { return entries; }
        }

        public long[][] HistogramValues
        {
            get { return histogramValues; }
        }

        public long[][] CumulativeValues
        {
            get { return cumulativeValues; }
        }

        /// <summary>
        /// The channel's level of each entry of a pixel, written into levels.
        /// </summary>
        protected abstract void GetLevels(ColorBgra color, int[] levels);

        /// <summary>
        /// The colour the channel is drawn in.
        /// </summary>
        public abstract ColorBgra GetVisualColor(int channel);

        public long GetMax()
        {
            long max = 0;
            for (int c = 0; c < Channels; ++c)
            {
                max = Math.Max(max, GetMax(c));
            }
            return max;
        }

        public long GetMax(int channel)
        {
            long max = 0;
            foreach (long v in HistogramValues[channel])
            {
                max = Math.Max(max, v);
            }
            return max;
        }

        /// <summary>
        /// The number of pixels counted.
        /// </summary>
        public long GetSum()
        {
            return CumulativeValues[0][Entries - 1];
        }

        /// <summary>
        /// For each channel, the lowest level at or below which fraction of the pixels lie.
        /// </summary>
        public int[] GetPercentile(float fraction)
        {
            int[] result = new int[Channels];
            long target = (long)Math.Ceiling(fraction * GetSum());
            for (int c = 0; c < Channels; ++c)
            {
                int level = 0;
                while (level < Entries - 1 && CumulativeValues[c][level] < target)
                {
                    ++level;
                }
                result[c] = level;
            }
            return result;
        }

        public void UpdateHistogram(Surface surface, PdnRegion roi)
        {
            foreach (long[] values in HistogramValues)
            {
                Array.Clear(values, 0, values.Length);
            }
            int[] levels = new int[Channels];
            foreach (Rectangle scan in roi.GetRegionScansInt())
            {
                Rectangle r = Rectangle.Intersect(scan, surface.Bounds);
                for (int y = r.Top; y < r.Bottom; ++y)
                {
                    for (int x = r.Left; x < r.Right; ++x)
                    {
                        GetLevels(surface.GetPointUnchecked(x, y), levels);
                        for (int c = 0; c < Channels; ++c)
                        {
                            HistogramValues[c][levels[c]]++;
                        }
                    }
                }
            }
            for (int c = 0; c < Channels; ++c)
            {
                long sum = 0;
                for (int i = 0; i < Entries; ++i)
                {
                    sum += HistogramValues[c][i];
                    CumulativeValues[c][i] = sum;
                }
            }
            if (HistogramChanged != null)
                HistogramChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The fifteen channels Threshold offers, in its display order: blue, green, red, alpha,
    /// luminosity, HSV hue, saturation, value, CIELAB L, a, b, and the CMYK inks; 256 levels each,
    /// on the scales the threshold ops use.
    /// </summary>
    public class HistogramMultichanel : Histogram
    {
        private static readonly ColorBgra[] visualColors =
        {
            ColorBgra.FromBgr(255, 0, 0), ColorBgra.FromBgr(0, 255, 0), ColorBgra.FromBgr(0, 0, 255), ColorBgra.FromBgr(128, 128, 128),
            ColorBgra.Black, ColorBgra.FromBgr(0, 128, 255), ColorBgra.FromBgr(128, 0, 128), ColorBgra.Black,
            ColorBgra.Black, ColorBgra.FromBgr(255, 0, 255), ColorBgra.FromBgr(0, 255, 255),
            ColorBgra.FromBgr(255, 255, 0), ColorBgra.FromBgr(255, 0, 255), ColorBgra.FromBgr(0, 255, 255), ColorBgra.Black,
        };

        public HistogramMultichanel()
            : base(15, 256)
        {
        }

        public override ColorBgra GetVisualColor(int channel)
        {
            return visualColors[channel];
        }

        protected override void GetLevels(ColorBgra c, int[] levels)
        {
            HiResHsvColor3 hsv = HiResHsvColor3.ToHsv(c.R, c.G, c.B);
            ColorLab lab = ColorLab.FromColorBgra(c);
            int[] cmyk = ChannelLevels.Cmyk(c);
            levels[0] = c.B;
            levels[1] = c.G;
            levels[2] = c.R;
            levels[3] = c.A;
            levels[4] = LuminosityCalcs.GetLuminosityByte(c);
            levels[5] = Level(hsv.Hue * 255 / 6);
            levels[6] = Level(hsv.Saturation * 255);
            levels[7] = Level(hsv.Value * 255);
            // As ThresholdLab reads its levels: L 0..100 over 0..255, a and b -100..100 over 0..256.
            levels[8] = Level(lab.L * 255 / 100);
            levels[9] = Level((lab.a + 100) * 256 / 200);
            levels[10] = Level((lab.b + 100) * 256 / 200);
            levels[11] = cmyk[0];
            levels[12] = cmyk[1];
            levels[13] = cmyk[2];
            levels[14] = cmyk[3];
        }

        private static int Level(double v)
        {
            return Math.Max(0, Math.Min(255, (int)Math.Round(v)));
        }
    }
}
