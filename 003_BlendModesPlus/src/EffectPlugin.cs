using System;
using System.Collections.Generic;
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;

namespace BlendModesPlus
{
    /// <summary>
    /// Blends another image (a file or the clipboard, stretched to the canvas) with the source by
    /// one of the dialog's blend modes. The source is the bottom layer and the other image the top
    /// one, unless SwapLayers is set.
    /// </summary>
    public class EffectPlugin : Effect
    {
        public static string StaticName
        {
            get
            {
                return "BlendModes Plus";
            }
        }

        public EffectPlugin()
            : base(StaticName, null, null, EffectFlags.Configurable)
        {
        }

        public override EffectConfigDialog CreateConfigDialog()
        {
            return new EffectPluginConfigDialog();
        }

        public override void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            EffectPluginConfigToken token = (EffectPluginConfigToken)parameters;
            Surface image = token.FromClipboard ? token.ClipboardImage : token.LoadedImage;
            Func<double[], double[], double[]> color = null;
            if (!Separable.TryGetValue(token.BlendMode ?? "Normal", out Func<double, double, double> channel)
                && !NonSeparable.TryGetValue(token.BlendMode, out color))
            {
                throw new ArgumentException("unknown blend mode: " + token.BlendMode);
            }

            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Rectangle rect = rois[i];
                for (int y = rect.Top; y < rect.Bottom; ++y)
                {
                    for (int x = rect.Left; x < rect.Right; ++x)
                    {
                        ColorBgra bottom = srcArgs.Surface[x, y];
                        // Without an image to blend, the source is left as it is.
                        if (image == null || !image.IsVisible(x, y))
                        {
                            dstArgs.Surface[x, y] = bottom;
                            continue;
                        }
                        ColorBgra top = image[x, y];
                        if (token.SwapLayers)
                        {
                            ColorBgra t = top;
                            top = bottom;
                            bottom = t;
                        }
                        dstArgs.Surface[x, y] = Composite(bottom, top, channel != null ? Mix(bottom, top, channel) : Mix(bottom, top, color));
                    }
                }
            }
        }

        /// <summary>The top layer over the bottom one: where both are opaque the mixed colour shows,
        /// where one is transparent the other shows through.</summary>
        private static ColorBgra Composite(ColorBgra bottom, ColorBgra top, double[] mixed)
        {
            double ab = bottom.A / 255.0, at = top.A / 255.0;
            double a = at + ab * (1 - at);
            if (a <= 0)
            {
                return ColorBgra.FromBgra(0, 0, 0, 0);
            }
            byte Channel(int c) => Utility.ClampToByte(255 * (at * (1 - ab) * top[c] / 255.0 + at * ab * mixed[c] + (1 - at) * ab * bottom[c] / 255.0) / a + 0.5);
            return ColorBgra.FromBgra(Channel(0), Channel(1), Channel(2), Utility.ClampToByte(a * 255 + 0.5));
        }

        private static double[] Mix(ColorBgra bottom, ColorBgra top, Func<double, double, double> channel)
        {
            double[] result = new double[3];
            for (int c = 0; c < 3; ++c)
            {
                result[c] = Math.Min(1, Math.Max(0, channel(bottom[c] / 255.0, top[c] / 255.0)));
            }
            return result;
        }

        private static double[] Mix(ColorBgra bottom, ColorBgra top, Func<double[], double[], double[]> color) =>
            color(new[] { bottom.B / 255.0, bottom.G / 255.0, bottom.R / 255.0 }, new[] { top.B / 255.0, top.G / 255.0, top.R / 255.0 });

        private static double Burn(double a, double b) => b <= 0 ? (a >= 1 ? 1 : 0) : 1 - Math.Min(1, (1 - a) / b);

        private static double Dodge(double a, double b) => b >= 1 ? (a <= 0 ? 0 : 1) : Math.Min(1, a / (1 - b));

        /// <summary>Modes that work on each channel alone: f(bottom, top), both 0..1.</summary>
        private static readonly Dictionary<string, Func<double, double, double>> Separable = new Dictionary<string, Func<double, double, double>>
        {
            { "Normal", (a, b) => b },
            { "Additive", (a, b) => a + b },
            { "Average", (a, b) => (a + b) / 2 },
            { "Color Burn", Burn },
            { "Color Dodge", Dodge },
            { "Darken", Math.Min },
            { "Difference", (a, b) => Math.Abs(a - b) },
            { "Divide", (a, b) => b <= 0 ? 1 : a / b },
            { "Exclusion", (a, b) => a + b - 2 * a * b },
            { "Glow", (a, b) => a >= 1 ? 1 : b * b / (1 - a) },
            { "Grain Extract", (a, b) => a - b + 0.5 },
            { "Grain Merge", (a, b) => a + b - 0.5 },
            { "Hard Light", (a, b) => b < 0.5 ? 2 * a * b : 1 - 2 * (1 - a) * (1 - b) },
            { "Hard Mix", (a, b) => a + b >= 1 ? 1 : 0 },
            { "Lighten", Math.Max },
            { "Linear Burn", (a, b) => a + b - 1 },
            { "Linear Dodge", (a, b) => a + b },
            { "Linear Light", (a, b) => a + 2 * b - 1 },
            { "Multiply", (a, b) => a * b },
            { "Negation", (a, b) => 1 - Math.Abs(1 - a - b) },
            { "Overlay", (a, b) => a < 0.5 ? 2 * a * b : 1 - 2 * (1 - a) * (1 - b) },
            { "Phoenix", (a, b) => Math.Min(a, b) - Math.Max(a, b) + 1 },
            { "Pin Light", (a, b) => b < 0.5 ? Math.Min(a, 2 * b) : Math.Max(a, 2 * b - 1) },
            { "Reflect", (a, b) => b >= 1 ? 1 : a * a / (1 - b) },
            { "Screen", (a, b) => 1 - (1 - a) * (1 - b) },
            { "Signed Difference", (a, b) => (a - b) / 2 + 0.5 },
            { "Soft Light", (a, b) => b <= 0.5 ? a - (1 - 2 * b) * a * (1 - a) : a + (2 * b - 1) * ((a <= 0.25 ? ((16 * a - 12) * a + 4) * a : Math.Sqrt(a)) - a) },
            { "Stamp", (a, b) => a + 2 * b - 1 },
            { "Vivid Light", (a, b) => b < 0.5 ? Burn(a, 2 * b) : Dodge(a, 2 * b - 1) },
        };

        /// <summary>Modes that take channels or hue, saturation and luminosity from one layer and
        /// the rest from the other; colours are {b, g, r}, 0..1.</summary>
        private static readonly Dictionary<string, Func<double[], double[], double[]>> NonSeparable = new Dictionary<string, Func<double[], double[], double[]>>
        {
            { "Blue", (a, b) => new[] { b[0], a[1], a[2] } },
            { "Green", (a, b) => new[] { a[0], b[1], a[2] } },
            { "Red", (a, b) => new[] { a[0], a[1], b[2] } },
            { "Cyan", (a, b) => new[] { b[0], b[1], a[2] } },
            { "Magenta", (a, b) => new[] { b[0], a[1], b[2] } },
            { "Yellow", (a, b) => new[] { a[0], b[1], b[2] } },
            { "Hue", (a, b) => SetLum(SetSat(b, Sat(a)), Lum(a)) },
            { "Saturation", (a, b) => SetLum(SetSat(a, Sat(b)), Lum(a)) },
            { "Color", (a, b) => SetLum(b, Lum(a)) },
            { "Luminosity", (a, b) => SetLum(a, Lum(b)) },
        };

        private static double Lum(double[] c) => 0.11 * c[0] + 0.59 * c[1] + 0.3 * c[2];

        private static double Sat(double[] c) => Math.Max(c[0], Math.Max(c[1], c[2])) - Math.Min(c[0], Math.Min(c[1], c[2]));

        /// <summary>The colour moved to luminosity l, then brought back into range keeping its hue.</summary>
        private static double[] SetLum(double[] c, double l)
        {
            double d = l - Lum(c);
            double[] r = { c[0] + d, c[1] + d, c[2] + d };
            double lum = Lum(r), min = Math.Min(r[0], Math.Min(r[1], r[2])), max = Math.Max(r[0], Math.Max(r[1], r[2]));
            for (int i = 0; i < 3; ++i)
            {
                if (min < 0) r[i] = lum + (r[i] - lum) * lum / (lum - min);
                if (max > 1) r[i] = lum + (r[i] - lum) * (1 - lum) / (max - lum);
            }
            return r;
        }

        /// <summary>The colour with saturation s, keeping which channel is highest, middle and lowest.</summary>
        private static double[] SetSat(double[] c, double s)
        {
            int max = 0, min = 0;
            for (int i = 1; i < 3; ++i)
            {
                if (c[i] > c[max]) max = i;
                if (c[i] < c[min]) min = i;
            }
            double[] r = new double[3];
            if (max == min) return r;
            int mid = 3 - max - min;
            r[mid] = (c[mid] - c[min]) * s / (c[max] - c[min]);
            r[max] = s;
            return r;
        }
    }
}
