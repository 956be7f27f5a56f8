/*
 * Renders five effects once each on small made-up surfaces and checks exact pixels or simple rules
 * between source and result. Every test builds its source with TestImage.Solid or
 * TestImage.Gradient, sometimes overwriting single pixels, then hands the effect's name, an
 * optional selection rectangle and Name=Value settings to TestImage.Render and reads the surface
 * it returns.
 */
using System.Drawing;
using PaintDotNet;
using Xunit;

namespace Effects.Tests
{
    /// <summary>011, 013, 018, 022, 028: one render each through the host's runner.</summary>
    public class BasicPartsTests
    {
        [Fact]
        public void AdvancedDesaturateWeighsTheChannels()
        {
            Surface src = TestImage.Gradient(20, 40);
            // One pixel off the gradient, with a strong red and partial alpha, checks that the
            // weighting and the alpha hold for any colour, not only the gradient's values.
            src[3, 5] = ColorBgra.FromBgra(10, 20, 200, 77);
            // With weights Red=1, Green=0 and Blue=0 the gray level must equal the source's red
            // exactly, in every channel, and alpha must pass through untouched.
            Surface dst = TestImage.Render("Advanced Desaturate", src, null, null, "Red=1", "Green=0", "Blue=0");
            for (int y = 0; y < src.Height; ++y)
                for (int x = 0; x < src.Width; ++x)
                {
                    ColorBgra s = src[x, y], d = dst[x, y];
                    Assert.Equal(s.R, d.R);
                    Assert.Equal(s.R, d.G);
                    Assert.Equal(s.R, d.B);
                    Assert.Equal(s.A, d.A);
                }
        }

        [Fact]
        public void BlackAndAlphaTurnsDarknessIntoOpacity()
        {
            Surface src = TestImage.Solid(4, 4, ColorBgra.FromBgr(200, 150, 100));
            // Both renders start from the same pixel but give complementary alphas, 255 - 140 and
            // 140, which add up to 255: the first leaves opaque red in the colour channels, the
            // second black.
            ColorBgra d = TestImage.Render("Black and Alpha+ v1.1", src, null, null, "Amount1=255")[1, 1];
            Assert.Equal(ColorBgra.FromBgra(0, 0, 255, 255 - 140), d);
            d = TestImage.Render("Black and Alpha+ v1.1", src, null, null, "Amount4=true")[1, 1];
            Assert.Equal(ColorBgra.FromBgra(0, 0, 0, 140), d);
        }

        [Fact]
        public void MetallizeMapsLuminosityThroughTheWave()
        {
            Surface src = TestImage.Solid(4, 4, ColorBgra.FromBgr(85, 85, 85));
            src[0, 0] = ColorBgra.Black;
            // Type 1: one half wave per 85 levels, starting at the bottom of the wave.
            Surface dst = TestImage.Render("Metallize", src, new Rectangle(0, 0, 2, 2), null, "Amount2=1");
            Assert.Equal(ColorBgra.FromBgr(0, 0, 0), dst[0, 0]);
            Assert.Equal(ColorBgra.FromBgr(254, 254, 254), dst[1, 1]);
            Assert.Equal(src[3, 3], dst[3, 3]); // outside the selection
        }

        [Fact]
        public void PixelatePlusFillsSquareCellsFromTheirCorner()
        {
            Surface src = TestImage.Gradient(10, 10);
            // Keep square (on by default) makes the height follow the width.
            Surface dst = TestImage.Render("Pixelate+", src, null, null, "Width=4", "Sample=TopLeft");
            // x / 4 * 4 is the left column of a pixel's cell, e.g. 7 gives 4; the last cell,
            // columns 8 and 9, is only two wide and still takes column 8.
            for (int y = 0; y < 10; ++y)
                for (int x = 0; x < 10; ++x)
                    Assert.Equal(src[x / 4 * 4, y / 4 * 4], dst[x, y]);
        }

        [Fact]
        public void StitchAtNinetyDegreesShiftsAlongRowsOnly()
        {
            Surface src = TestImage.Gradient(40, 30);
            Surface dst = TestImage.Render("Stitch", src, null, null, "Angle1=90", "Angle2=90", "Distance=5", "Wrap=true");
            // The green check alone would also pass if the effect did nothing; moved rules that
            // out by requiring at least one red value to change.
            bool moved = false;
            for (int y = 0; y < 30; ++y)
                for (int x = 0; x < 40; ++x)
                {
                    Assert.Equal(src[x, y].G, dst[x, y].G); // green encodes the row
                    moved |= src[x, y].R != dst[x, y].R;
                }
            Assert.True(moved);
        }
    }
}
