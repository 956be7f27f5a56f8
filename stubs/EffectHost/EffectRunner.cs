// Stand-in host program: sets an effect's environment, builds its token (from its properties, its
// dialog's token or its dialog shown to the user), then renders the selection in bands.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;

namespace EffectHost
{
    public static class EffectRunner
    {
        /// <summary>Rows per band handed to one Render call.</summary>
        public const int BandHeight = 16;

        /// <summary>
        /// Renders effect over src and returns the result; pixels outside the selection keep the
        /// source. values are Name=Value settings; with dialog the effect's own dialog is shown and
        /// its token taken on OK (null is returned on Cancel).
        /// </summary>
        public static Surface Run(Effect effect, Surface src, IDictionary<string, string> values = null, Rectangle? selection = null,
            ColorBgra? primary = null, ColorBgra? secondary = null, bool dialog = false)
        {
            SetEnvironment(effect, src, selection, primary, secondary);
            EffectConfigToken token = dialog ? ShowDialog(effect, src) : MakeToken(effect, values);
            if (dialog && token == null) return null;
            return Render(effect, token, src);
        }

        /// <summary>The colours and selection (default: black, white, the whole image) the effect renders with.</summary>
        public static void SetEnvironment(Effect effect, Surface src, Rectangle? selection = null, ColorBgra? primary = null, ColorBgra? secondary = null)
        {
            PdnRegion region = selection.HasValue ? new PdnRegion(Rectangle.Intersect(selection.Value, src.Bounds)) : null;
            effect.EnvironmentParameters = new EffectEnvironmentParameters(primary ?? ColorBgra.Black, secondary ?? ColorBgra.White, region, src);
        }

        /// <summary>The token the effect starts with, with values set on it.</summary>
        public static EffectConfigToken MakeToken(Effect effect, IDictionary<string, string> values)
        {
            values = values ?? new Dictionary<string, string>();
            if (effect is PropertyBasedEffect pbe)
            {
                PropertyCollection props = pbe.CreatePropertyCollection() ?? new PropertyCollection(new Property[0]);
                ControlInfo ui = values.Count == 0 ? null : pbe.CreateConfigUI(props);
                foreach (var kv in values)
                {
                    Property p = props.FirstOrDefault(q => string.Equals(q.Name, kv.Key, StringComparison.OrdinalIgnoreCase))
                        ?? throw new ArgumentException($"{effect.Name} has no setting {kv.Key}; it has: {string.Join(", ", props.PropertyNames)}");
                    p.Value = p is StaticListChoiceProperty list ? Choice(list, ui?.FindControlForPropertyName(p.Name), kv.Value) : Parse(kv.Value, p.ValueType);
                }
                return new PropertyBasedEffectConfigToken(props);
            }
            EffectConfigToken token;
            using (EffectConfigDialog dlg = effect.CreateConfigDialog())
            {
                token = dlg?.EffectToken;
            }
            foreach (var kv in values)
            {
                if (token == null) throw new ArgumentException($"{effect.Name} takes no settings");
                MemberInfo m = SettableMembers(token.GetType()).FirstOrDefault(q => string.Equals(q.Name, kv.Key, StringComparison.OrdinalIgnoreCase))
                    ?? throw new ArgumentException($"{effect.Name}'s token has no field {kv.Key}; it has: {string.Join(", ", SettableMembers(token.GetType()).Select(q => q.Name))}");
                if (m is FieldInfo f) f.SetValue(token, Parse(kv.Value, f.FieldType));
                else ((PropertyInfo)m).SetValue(token, Parse(kv.Value, ((PropertyInfo)m).PropertyType));
            }
            return token;
        }

        /// <summary>The public fields and writable properties of a token type.</summary>
        public static IEnumerable<MemberInfo> SettableMembers(Type tokenType) =>
            tokenType.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsInitOnly).Cast<MemberInfo>()
                .Concat(tokenType.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0));

        /// <summary>Shows the effect's own dialog (modal) and returns its token on OK, null on Cancel.</summary>
        public static EffectConfigToken ShowDialog(Effect effect, Surface src)
        {
            using (EffectConfigDialog dlg = CreateDialog(effect, src))
            {
                return dlg.ShowDialog() == DialogResult.OK ? dlg.EffectToken : null;
            }
        }

        /// <summary>The effect's own dialog, handed the effect, the source and the selection, not yet shown.</summary>
        public static EffectConfigDialog CreateDialog(Effect effect, Surface src)
        {
            EffectConfigDialog dlg = effect.CreateConfigDialog();
            if (dlg == null) throw new ArgumentException($"{effect.Name} has no dialog of its own");
            dlg.Effect = effect;
            dlg.EffectSourceSurface = src;
            dlg.Selection = effect.EnvironmentParameters.GetSelection(src.Bounds);
            return dlg;
        }

        /// <summary>Calls SetRenderInfo, then Render over the selection's scans cut into bands.</summary>
        public static Surface Render(Effect effect, EffectConfigToken token, Surface src)
        {
            Surface dst = src.Clone();
            using (RenderArgs dstArgs = new RenderArgs(dst))
            using (RenderArgs srcArgs = new RenderArgs(src))
            {
                effect.SetRenderInfo(token, dstArgs, srcArgs);
                var bands = new List<Rectangle>();
                foreach (Rectangle scan in effect.EnvironmentParameters.GetSelection(src.Bounds).GetRegionScansInt())
                {
                    Rectangle r = Rectangle.Intersect(scan, src.Bounds);
                    for (int y = r.Top; y < r.Bottom; y += BandHeight)
                        bands.Add(new Rectangle(r.Left, y, r.Width, Math.Min(BandHeight, r.Bottom - y)));
                }
                Rectangle[] rois = bands.ToArray();
                for (int start = 0; start < rois.Length; start += 2)
                    effect.Render(token, dstArgs, srcArgs, rois, start, Math.Min(2, rois.Length - start));
            }
            return dst;
        }

        /// <summary>The list's choice named text, by its value or by the name its settings UI shows.</summary>
        private static object Choice(StaticListChoiceProperty list, PropertyControlInfo control, string text) =>
            list.ValueChoices.FirstOrDefault(c => string.Equals(c.ToString(), text, StringComparison.OrdinalIgnoreCase))
            ?? list.ValueChoices.FirstOrDefault(c => string.Equals(control?.GetValueDisplayName(c), text, StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException($"{list.Name}: {text} is not one of {string.Join(", ", list.ValueChoices)}");

        /// <summary>Reads a setting's text as type: numbers, booleans, enum names, "#rrggbb" colours,
        /// "x,y" pairs, and PNG paths for surfaces and images.</summary>
        public static object Parse(string text, Type type)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(bool)) return bool.Parse(text);
            if (type == typeof(ColorBgra)) return ParseColor(text);
            if (type == typeof(Color)) return ParseColor(text).ToColor();
            if (type == typeof(int) && text.StartsWith("#")) return ColorBgra.ToOpaqueInt32(ParseColor(text));
            if (type == typeof(Surface)) return LoadPng(text);
            if (type == typeof(Image) || type == typeof(Bitmap)) return new Bitmap(text);
            if (type == typeof(Pair<double, double>))
            {
                string[] xy = text.Split(',');
                return Pair.Create(double.Parse(xy[0], inv), double.Parse(xy[1], inv));
            }
            return Convert.ChangeType(text, type, inv);
        }

        /// <summary>"#rrggbb" or "#rrggbbaa".</summary>
        public static ColorBgra ParseColor(string text)
        {
            string h = text.TrimStart('#');
            uint v = uint.Parse(h, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return h.Length == 8
                ? ColorBgra.FromBgra((byte)(v >> 8), (byte)(v >> 16), (byte)(v >> 24), (byte)v)
                : ColorBgra.FromBgra((byte)v, (byte)(v >> 8), (byte)(v >> 16), 255);
        }

        public static Surface LoadPng(string path)
        {
            using (Bitmap b = new Bitmap(path)) return Surface.CopyFromBitmap(b);
        }

        /// <summary>Saves the surface's straight (not premultiplied) pixels, alpha kept.</summary>
        public static unsafe void SavePng(Surface surface, string path)
        {
            using (Bitmap b = new Bitmap(surface.Width, surface.Height, PixelFormat.Format32bppArgb))
            {
                BitmapData data = b.LockBits(surface.Bounds, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < surface.Height; ++y)
                    Buffer.MemoryCopy(surface.GetPointAddressUnchecked(0, y), (byte*)data.Scan0 + (long)y * data.Stride, data.Stride, surface.Stride);
                b.UnlockBits(data);
                b.Save(path, ImageFormat.Png);
            }
        }
    }
}
