using System.Collections.Generic;
using System.IO;
using EffectHost;
using PaintDotNet;
using PaintDotNet.Effects;
using Xunit;

namespace Effects.Tests
{
    /// <summary>003, 004, 023, 026, 027: effects with their own dialogs, rendered from the token
    /// their dialog starts with and Name=Value settings, as `EffectHost run` does.</summary>
    public class DialogPartsTests
    {
        [Fact]
        public void BlendModesPlusBlendsTheLoadedImage()
        {
            string layer = Path.Combine(Path.GetTempPath(), "blend-layer.png");
            EffectRunner.SavePng(TestImage.Solid(4, 4, ColorBgra.FromBgr(200, 200, 200)), layer);
            Surface src = TestImage.Solid(4, 4, ColorBgra.FromBgr(100, 100, 100));
            Assert.Equal(ColorBgra.FromBgr(78, 78, 78), TestImage.Render("BlendModes Plus", src, null, null, "LoadedImage=" + layer, "BlendMode=Multiply")[1, 1]);
            Assert.Equal(ColorBgra.FromBgr(222, 222, 222), TestImage.Render("BlendModes Plus", src, null, null, "LoadedImage=" + layer, "BlendMode=Screen")[1, 1]);
            // Swapped, the source is the top layer and Normal shows it.
            Assert.Equal(src[1, 1], TestImage.Render("BlendModes Plus", src, null, null, "LoadedImage=" + layer, "SwapLayers=true")[1, 1]);
            // Luminosity of the gray layer over a red source keeps the red hue, lighter.
            ColorBgra lum = TestImage.Render("BlendModes Plus", TestImage.Solid(4, 4, ColorBgra.FromBgr(0, 0, 160)), null, null, "LoadedImage=" + layer, "BlendMode=Luminosity")[1, 1];
            Assert.True(lum.R > 160 && lum.G == lum.B && lum.R > lum.G, lum.ToString());
        }

        [Fact]
        public void ColorToAlphaKeepsColoursInItsRangeAndClearsTheRest()
        {
            // The dialog's first token keeps hues 0-60, saturations 40-80 and brightness 0-200.
            ColorBgra orange = ColorBgra.FromBgr(60, 128, 200), blue = ColorBgra.FromBgr(200, 60, 30);
            Surface src = TestImage.Solid(4, 4, orange);
            src[0, 0] = blue;
            Surface d = TestImage.Render("Color to Alpha", src);
            Assert.Equal(orange, d[2, 2]);
            Assert.Equal(0, d[0, 0].A);
            d = TestImage.Render("Color to Alpha", src, null, null, "Invert=true");
            Assert.Equal(0, d[2, 2].A);
            Assert.Equal(blue, d[0, 0]);
            // Feathered on two threads at once, after a render that left its mask behind: the same
            // pixels as on one thread, each of several times.
            Surface gradient = TestImage.Gradient(200, 200);
            Effect effect = EffectCatalog.Create("Color to Alpha");
            EffectRunner.SetEnvironment(effect, gradient);
            EffectConfigToken token = EffectRunner.MakeToken(effect, new Dictionary<string, string> { { "Feather", "4" }, { "hueto", "70" }, { "satfrom", "20" }, { "satto", "100" }, { "bnessto", "255" } });
            Surface serial = EffectRunner.Render(effect, token, gradient);
            for (int run = 0; run < 5; ++run)
            {
                d = TestImage.RenderOnTwoThreads(effect, token, gradient);
                for (int y = 0; y < 200; ++y)
                    for (int x = 0; x < 200; ++x)
                        Assert.Equal(serial[x, y], d[x, y]);
            }
        }

        [Fact]
        public void RgbToCmykSeparatesTheChosenInk()
        {
            ColorBgra d = TestImage.Render("RGB to CMYK", TestImage.Solid(4, 4, ColorBgra.FromBgr(255, 255, 0)), null, null, "Amount1=0", "Amount2=200")[1, 1];
            Assert.Equal(ColorBgra.FromBgra(255, 255, 0, 200), d);
        }

        [Fact]
        public void ShadowHighlightLiftsShadows()
        {
            Surface src = TestImage.Solid(8, 8, ColorBgra.FromBgr(40, 40, 40));
            ColorBgra d = TestImage.Render("Shadow / Highlight Recovery", src, null, null, "Shadows=180")[4, 4];
            Assert.True(d.R > 40 && d.R == d.G && d.G == d.B, d.ToString());
            // A zero channel is lifted as a near-zero one is, not lost to 0 / 0.
            Assert.True(TestImage.Render("Shadow / Highlight Recovery", TestImage.Solid(8, 8, ColorBgra.FromBgr(160, 80, 0)))[4, 4].R > 0);
            // A dim pixel whose blurred neighbourhood rounds to black is lifted too.
            Surface lone = TestImage.Solid(25, 25, ColorBgra.Black);
            lone[12, 12] = ColorBgra.FromBgr(30, 30, 30);
            Assert.True(TestImage.Render("Shadow / Highlight Recovery", lone)[12, 12].R > 30);
        }

        [Fact]
        public void SharpenPlusSteepensEdgesOnly()
        {
            var src = new Surface(12, 6);
            for (int y = 0; y < 6; ++y)
                for (int x = 0; x < 12; ++x)
                    src[x, y] = x < 6 ? ColorBgra.FromBgr(100, 100, 100) : ColorBgra.FromBgr(150, 150, 150);
            Surface d = TestImage.Render("Sharpen+", src, null, null, "Radius=2", "Amount=200");
            Assert.True(d[5, 3].R < 100 && d[6, 3].R > 150, $"{d[5, 3]} {d[6, 3]}");
            Assert.Equal(src[0, 3], d[0, 3]);
            Assert.Equal(src[6, 3], TestImage.Render("Sharpen+", src, null, null, "Radius=2", "checkBox1=false")[6, 3]);
        }
    }
}
