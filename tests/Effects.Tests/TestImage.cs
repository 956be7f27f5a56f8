using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using EffectHost;
using PaintDotNet;
using PaintDotNet.Effects;

// The effects keep state between calls (and dialogs are WinForms): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Effects.Tests
{
    /// <summary>Small surfaces made in the tests, and a render through the host's runner.</summary>
    internal static class TestImage
    {
        /// <summary>A w x h surface filled with one colour.</summary>
        public static Surface Solid(int w, int h, ColorBgra c)
        {
            var s = new Surface(w, h);
            s.Clear(c);
            return s;
        }

        /// <summary>Red rising along x, green along y, blue 100, opaque.</summary>
        public static Surface Gradient(int w, int h)
        {
            var s = new Surface(w, h);
            for (int y = 0; y < h; ++y)
                for (int x = 0; x < w; ++x)
                    s[x, y] = ColorBgra.FromBgra(100, (byte)(y * 255 / (h - 1)), (byte)(x * 255 / (w - 1)), 255);
            return s;
        }

        public static Surface Render(string effect, Surface src, Rectangle? selection = null, ColorBgra? primary = null, params string[] settings)
        {
            var values = new Dictionary<string, string>();
            foreach (string s in settings)
            {
                int eq = s.IndexOf('=');
                values[s.Substring(0, eq)] = s.Substring(eq + 1);
            }
            return EffectRunner.Run(EffectCatalog.Create(effect), src, values, selection, primary);
        }

        /// <summary>As the host renders tiles: one SetRenderInfo, then the top and bottom halves
        /// rendered on two threads at once.</summary>
        public static Surface RenderOnTwoThreads(Effect effect, EffectConfigToken token, Surface src)
        {
            Surface dst = src.Clone();
            using (RenderArgs dstArgs = new RenderArgs(dst))
            using (RenderArgs srcArgs = new RenderArgs(src))
            {
                effect.SetRenderInfo(token, dstArgs, srcArgs);
                int h = src.Height / 2;
                var halves = new[] { new Rectangle(0, 0, src.Width, h), new Rectangle(0, h, src.Width, src.Height - h) };
                var start = new Barrier(2);
                var threads = new Thread[2];
                for (int i = 0; i < 2; ++i)
                {
                    int half = i;
                    threads[i] = new Thread(() => { start.SignalAndWait(); effect.Render(token, dstArgs, srcArgs, halves, half, 1); });
                    threads[i].Start();
                }
                foreach (Thread t in threads) t.Join();
            }
            return dst;
        }
    }
}
