// Stand-in host program: the start. Lists the effects, shows their settings and runs them on PNGs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;

namespace EffectHost
{
    public static class Program
    {
        private const string Usage =
@"usage: EffectHost list
       EffectHost show ""<effect>""
       EffectHost run ""<effect>"" in.png out.png [Name=Value ...] [--dialog]
                  [--selection x,y,w,h] [--primary #rrggbb] [--secondary #rrggbb]";

        [STAThread]
        public static int Main(string[] args)
        {
            try
            {
                switch (args.FirstOrDefault())
                {
                    case "list" when args.Length == 1: List(); return 0;
                    case "show" when args.Length == 2: Show(EffectCatalog.Create(args[1])); return 0;
                    case "run" when args.Length >= 4: return Run(args);
                    default: Console.Error.WriteLine(Usage); return 2;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is System.IO.IOException || e is OverflowException)
            {
                Console.Error.WriteLine("error: " + e.Message);
                return 1;
            }
        }

        private static void List()
        {
            foreach (Effect e in EffectCatalog.CreateAll().OrderBy(e => e.Name, StringComparer.OrdinalIgnoreCase))
            {
                string menu = e.Category == EffectCategory.Adjustment ? "Adjustments" : "Effects" + (e.SubMenuName == null ? "" : " > " + e.SubMenuName);
                if (e.Category == EffectCategory.DoNotDisplay) menu = "hidden (DoNotDisplay)";
                Console.WriteLine($"{e.Name}\t{menu}\t{EffectCatalog.Kind(e)}\t{e.GetType().FullName}");
            }
        }

        private static void Show(Effect effect)
        {
            Console.WriteLine($"{effect.Name} ({EffectCatalog.Kind(effect)}, {effect.GetType().FullName})");
            // Settings are read against a fixed 1×1 surface with no selection, black and white
            // colours. Paint.NET instead gives the effect the open image, its selection and the
            // user's colours. So a property whose default or range comes from the image size or
            // colours can show other values here than in Paint.NET.
            effect.EnvironmentParameters = new EffectEnvironmentParameters(ColorBgra.Black, ColorBgra.White, null, new Surface(1, 1));
            if (effect is PropertyBasedEffect pbe)
            {
                PropertyCollection props = pbe.CreatePropertyCollection();
                if (props == null) return;
                ControlInfo ui = pbe.CreateConfigUI(props);
                Console.WriteLine($"window title: {pbe.CreateConfigUIWindowProperties()[ControlInfoPropertyNames.WindowTitle].Value}");
                foreach (Property p in props)
                {
                    PropertyControlInfo c = ui?.FindControlForPropertyName(p.Name);
                    string label = c == null ? p.Name : c.DisplayName;
                    string desc = c != null && c.ControlProperties.TryGetValue(nameof(ControlInfoPropertyNames.Description), out object d) ? $" \"{d}\"" : "";
                    Console.WriteLine($"  {p.Name}: {Describe(p, c)}; label \"{label}\"{desc}{(p.ReadOnly ? " (read-only)" : "")}");
                }
                return;
            }
            EffectConfigToken token = EffectRunner.MakeToken(effect, null);
            if (token == null) { Console.WriteLine("  (no settings)"); return; }
            foreach (MemberInfo m in EffectRunner.SettableMembers(token.GetType()))
            {
                object v = m is FieldInfo f ? f.GetValue(token) : ((PropertyInfo)m).GetValue(token);
                Type t = m is FieldInfo f2 ? f2.FieldType : ((PropertyInfo)m).PropertyType;
                Console.WriteLine($"  {m.Name}: {t.Name} = {Format(v)}");
            }
        }

        private static string Describe(Property p, PropertyControlInfo c)
        {
            string type = p.GetType().Name.Replace("Property", "");
            string def = Format(p.DefaultValue);
            if (p is StaticListChoiceProperty list)
                return $"{type}, default {def}, one of {string.Join(" | ", list.ValueChoices.Select(v => c == null ? v.ToString() : $"{v} ({c.GetValueDisplayName(v)})"))}";
            PropertyInfo min = p.GetType().GetProperty("MinValue"), max = p.GetType().GetProperty("MaxValue");
            return min == null ? $"{type}, default {def}" : $"{type}, default {def}, range {Format(min.GetValue(p))}..{Format(max.GetValue(p))}";
        }

        private static string Format(object v) => v is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : v?.ToString() ?? "null";

        private static int Run(string[] args)
        {
            Effect effect = EffectCatalog.Create(args[1]);
            var values = new Dictionary<string, string>();
            Rectangle? selection = null;
            ColorBgra? primary = null, secondary = null;
            bool dialog = false;
            for (int i = 4; i < args.Length; ++i)
            {
                switch (args[i])
                {
                    case "--dialog": dialog = true; break;
                    case "--selection":
                        int[] r = args[++i].Split(',').Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                        selection = new Rectangle(r[0], r[1], r[2], r[3]);
                        break;
                    case "--primary": primary = EffectRunner.ParseColor(args[++i]); break;
                    case "--secondary": secondary = EffectRunner.ParseColor(args[++i]); break;
                    default:
                        int eq = args[i].IndexOf('=');
                        if (eq <= 0) throw new ArgumentException($"expected Name=Value, got {args[i]}");
                        values[args[i].Substring(0, eq)] = args[i].Substring(eq + 1);
                        break;
                }
            }
            Surface src = EffectRunner.LoadPng(args[2]);
            Surface dst = EffectRunner.Run(effect, src, values, selection, primary, secondary, dialog);
            if (dst == null) { Console.WriteLine("cancelled"); return 1; }
            EffectRunner.SavePng(dst, args[3]);
            Console.WriteLine($"{effect.Name}: wrote {args[3]}");
            return 0;
        }
    }
}
