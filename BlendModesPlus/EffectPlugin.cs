using System;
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
            string mode = token.BlendMode;
            if (mode == null)
            {
                mode = "Normal";
            }

            // Mixing black with black first makes an unknown mode fail before any pixel is
            // written, even when there is no image to blend.
            Mix(mode, new double[3], new double[3]);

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
                        dstArgs.Surface[x, y] = Composite(bottom, top, Mix(mode, ToUnit(bottom), ToUnit(top)));
                    }
                }
            }
        }

        /// <summary>
        /// The top layer over the bottom one: where both are opaque the mixed colour shows, where
        /// one is transparent the other shows through.
        /// </summary>
        private static ColorBgra Composite(ColorBgra bottom, ColorBgra top, double[] mixed)
        {
            double ab = bottom.A / 255.0;
            double at = top.A / 255.0;
            double a = at + ab * (1 - at);
            if (a <= 0)
            {
                return ColorBgra.FromBgra(0, 0, 0, 0);
            }
            byte[] result = new byte[3];
            for (int c = 0; c < 3; ++c)
            {
                result[c] = Utility.ClampToByte(255 * (at * (1 - ab) * top[c] / 255.0 + at * ab * mixed[c] + (1 - at) * ab * bottom[c] / 255.0) / a + 0.5);
            }
            return ColorBgra.FromBgra(result[0], result[1], result[2], Utility.ClampToByte(a * 255 + 0.5));
        }

        /// <summary>
        /// The colour as {b, g, r}, 0..1.
        /// </summary>
        private static double[] ToUnit(ColorBgra color)
        {
            return new double[] { color.B / 255.0, color.G / 255.0, color.R / 255.0 };
        }

        /// <summary>
        /// The colour the mode makes of the bottom colour a and the top colour b, both {b, g, r},
        /// 0..1. The modes here take channels or hue, saturation and luminosity from one layer and
        /// the rest from the other; the others work on each channel alone.
        /// </summary>
        private static double[] Mix(string mode, double[] a, double[] b)
        {
            switch (mode)
            {
                case "Blue":
                    return new double[] { b[0], a[1], a[2] };
                case "Green":
                    return new double[] { a[0], b[1], a[2] };
                case "Red":
                    return new double[] { a[0], a[1], b[2] };
                case "Cyan":
                    return new double[] { b[0], b[1], a[2] };
                case "Magenta":
                    return new double[] { b[0], a[1], b[2] };
                case "Yellow":
                    return new double[] { a[0], b[1], b[2] };
                case "Hue":
                    return SetLum(SetSat(b, Sat(a)), Lum(a));
                case "Saturation":
                    return SetLum(SetSat(a, Sat(b)), Lum(a));
                case "Color":
                    return SetLum(b, Lum(a));
                case "Luminosity":
                    return SetLum(a, Lum(b));
                default:
                    double[] result = new double[3];
                    for (int c = 0; c < 3; ++c)
                    {
                        result[c] = Math.Min(1, Math.Max(0, MixChannel(mode, a[c], b[c])));
                    }
                    return result;
            }
        }

        /// <summary>
        /// One channel of a mode that works on each channel alone: a is the bottom layer's, b the
        /// top layer's, both 0..1.
        /// </summary>
        private static double MixChannel(string mode, double a, double b)
        {
            switch (mode)
            {
                case "Normal":
                    return b;
                case "Additive":
                case "Linear Dodge":
                    return a + b;
                case "Average":
                    return (a + b) / 2;
                case "Color Burn":
                    return Burn(a, b);
                case "Color Dodge":
                    return Dodge(a, b);
                case "Darken":
                    return Math.Min(a, b);
                case "Difference":
                    return Math.Abs(a - b);
                case "Divide":
                    return b <= 0 ? 1 : a / b;
                case "Exclusion":
                    return a + b - 2 * a * b;
                case "Glow":
                    return a >= 1 ? 1 : b * b / (1 - a);
                case "Grain Extract":
                    return a - b + 0.5;
                case "Grain Merge":
                    return a + b - 0.5;
                case "Hard Light":
                    return b < 0.5 ? 2 * a * b : 1 - 2 * (1 - a) * (1 - b);
                case "Hard Mix":
                    return a + b >= 1 ? 1 : 0;
                case "Lighten":
                    return Math.Max(a, b);
                case "Linear Burn":
                    return a + b - 1;
                case "Linear Light":
                case "Stamp":
                    return a + 2 * b - 1;
                case "Multiply":
                    return a * b;
                case "Negation":
                    return 1 - Math.Abs(1 - a - b);
                case "Overlay":
                    return a < 0.5 ? 2 * a * b : 1 - 2 * (1 - a) * (1 - b);
                case "Phoenix":
                    return Math.Min(a, b) - Math.Max(a, b) + 1;
                case "Pin Light":
                    return b < 0.5 ? Math.Min(a, 2 * b) : Math.Max(a, 2 * b - 1);
                case "Reflect":
                    return b >= 1 ? 1 : a * a / (1 - b);
                case "Screen":
                    return 1 - (1 - a) * (1 - b);
                case "Signed Difference":
                    return (a - b) / 2 + 0.5;
                case "Soft Light":
                    return b <= 0.5 ? a - (1 - 2 * b) * a * (1 - a) : a + (2 * b - 1) * ((a <= 0.25 ? ((16 * a - 12) * a + 4) * a : Math.Sqrt(a)) - a);
                case "Vivid Light":
                    return b < 0.5 ? Burn(a, 2 * b) : Dodge(a, 2 * b - 1);
                default:
                    throw new ArgumentException("unknown blend mode: " + mode);
            }
        }

        private static double Burn(double a, double b)
        {
            return b <= 0 ? (a >= 1 ? 1 : 0) : 1 - Math.Min(1, (1 - a) / b);
        }

        private static double Dodge(double a, double b)
        {
            return b >= 1 ? (a <= 0 ? 0 : 1) : Math.Min(1, a / (1 - b));
        }

        private static double Lum(double[] c)
        {
            return 0.11 * c[0] + 0.59 * c[1] + 0.3 * c[2];
        }

        private static double Sat(double[] c)
        {
            return Math.Max(c[0], Math.Max(c[1], c[2])) - Math.Min(c[0], Math.Min(c[1], c[2]));
        }

        /// <summary>
        /// The colour moved to luminosity l, then brought back into range keeping its hue.
        /// </summary>
        private static double[] SetLum(double[] c, double l)
        {
            double d = l - Lum(c);
            double[] r = new double[] { c[0] + d, c[1] + d, c[2] + d };
            double lum = Lum(r);
            double min = Math.Min(r[0], Math.Min(r[1], r[2]));
            double max = Math.Max(r[0], Math.Max(r[1], r[2]));
            for (int i = 0; i < 3; ++i)
            {
                if (min < 0)
                {
                    r[i] = lum + (r[i] - lum) * lum / (lum - min);
                }
                if (max > 1)
                {
                    r[i] = lum + (r[i] - lum) * (1 - lum) / (max - lum);
                }
            }
            return r;
        }

        /// <summary>
        /// The colour with saturation s, keeping which channel is highest, middle and lowest.
        /// </summary>
        private static double[] SetSat(double[] c, double s)
        {
            int max = 0;
            int min = 0;
            for (int i = 1; i < 3; ++i)
            {
                if (c[i] > c[max])
                {
                    max = i;
                }
                if (c[i] < c[min])
                {
                    min = i;
                }
            }
            double[] r = new double[3];
            if (max == min)
            {
                return r;
            }
            int mid = 3 - max - min;
            r[mid] = (c[mid] - c[min]) * s / (c[max] - c[min]);
            r[max] = s;
            return r;
        }
    }
}
