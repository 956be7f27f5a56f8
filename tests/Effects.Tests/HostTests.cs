using System;
using System.Linq;
using EffectHost;
using PaintDotNet;
using Xunit;

namespace Effects.Tests
{
    /// <summary>The host's rules the jobs rest on: finding effects, checking and linking settings.</summary>
    public class HostTests
    {
        [Fact]
        public void ListFindsEveryBuiltEffect()
        {
            string[] names = EffectCatalog.CreateAll().Select(e => e.Name).ToArray();
            Assert.Contains("Stitch", names); // an internal class
            Assert.Contains("Metallize", names);
        }

        [Fact]
        public void SettingsOutOfRangeOrUnknownAreRefused()
        {
            Surface src = TestImage.Solid(4, 4, ColorBgra.White);
            Assert.Throws<ArgumentOutOfRangeException>(() => TestImage.Render("Pixelate+", src, null, null, "Width=0"));
            Assert.Throws<ArgumentException>(() => TestImage.Render("Metallize", src, null, null, "Amount4=NoSuchChoice"));
            Assert.Throws<ArgumentException>(() => TestImage.Render("Metallize", src, null, null, "Nothing=1"));
        }

        [Fact]
        public void UnlinkedSizesStayApart()
        {
            Surface src = TestImage.Gradient(8, 8);
            Surface dst = TestImage.Render("Pixelate+", src, null, null, "Square=false", "Width=4", "Sample=TopLeft");
            for (int y = 0; y < 8; ++y)
                for (int x = 0; x < 8; ++x)
                    Assert.Equal(src[x / 4 * 4, y / 2 * 2], dst[x, y]);
        }
    }
}
