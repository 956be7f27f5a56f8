// Stand-in host program: finds effects the way the host does, in every plug-in DLL beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using PaintDotNet.Effects;

namespace EffectHost
{
    public static class EffectCatalog
    {
        private static readonly Lazy<List<Type>> effectTypes = new Lazy<List<Type>>(FindEffectTypes);

        /// <summary>Every non-abstract Effect subclass, public or not, with a public parameterless
        /// constructor, in the DLLs beside this program that reference the plug-in API.</summary>
        public static IReadOnlyList<Type> EffectTypes => effectTypes.Value;

        private static List<Type> FindEffectTypes()
        {
            var found = new List<Type>();
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string path in Directory.GetFiles(dir, "*.dll").OrderBy(p => p, StringComparer.Ordinal))
            {
                Assembly asm;
                try { asm = Assembly.LoadFrom(path); }
                catch (BadImageFormatException) { continue; }
                if (!asm.GetReferencedAssemblies().Any(n => n.Name == "PaintDotNet")) continue;
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                found.AddRange(types.Where(t => typeof(Effect).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null));
            }
            return found;
        }

        public static IEnumerable<Effect> CreateAll() => EffectTypes.Select(t => (Effect)Activator.CreateInstance(t));

        /// <summary>The effect whose menu name (or class name) is name, ignoring case.</summary>
        public static Effect Create(string name)
        {
            foreach (Type t in EffectTypes)
            {
                Effect e = (Effect)Activator.CreateInstance(t);
                if (string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase))
                    return e;
            }
            throw new ArgumentException($"no effect named \"{name}\" (see: EffectHost list)");
        }

        /// <summary>How the effect takes its settings: its own dialog, a property collection, or none.</summary>
        public static string Kind(Effect effect) =>
            effect is PropertyBasedEffect ? "properties"
            : effect.GetType().GetMethod(nameof(Effect.CreateConfigDialog)).DeclaringType != typeof(Effect) ? "dialog"
            : "no settings";
    }
}
