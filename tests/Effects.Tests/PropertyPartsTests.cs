/*
 * Renders each named effect on a small surface through TestImage.Render, which turns the
 * "name=value" strings into a settings map for the host's runner, and then checks one or a few
 * output pixels. The text effects are checked by where their ink lands rather than by exact
 * pixels: TextTests.Ink returns the bounding box of every pixel that differs from the background.
 */
using System;
using System.Drawing;
using PaintDotNet;
using Xunit;

namespace Effects.Tests
{
    /// <summary>001, 002, 005, 007, 010, 012, 014, 020, 024: one render each through the host's runner.</summary>
    public class PropertyPartsTests
    {
        /// <summary>
        /// FromBgr takes blue first, so red is the strongest channel and blue the weakest, which
        /// leaves room to see both graying and a blue tint.
        /// </summary>
        private static readonly ColorBgra Orange = ColorBgra.FromBgr(40, 140, 230);

        [Fact]
        public void BasicAdjustmentsAtZeroSaturationIsGray()
        {
            // Pixel [2, 2] is inside the 4x4 surface, so edge handling cannot affect it.
            ColorBgra d = TestImage.Render("Basic Adjustments", TestImage.Solid(4, 4, Orange), null, null, "Amount9=0")[2, 2];
            // A difference of up to 1 between channels is allowed for rounding.
            Assert.True(Math.Abs(d.R - d.G) <= 1 && Math.Abs(d.G - d.B) <= 1, d.ToString());
        }

        [Fact]
        public void BlackAndWhiteConverterGraysAndTints()
        {
            // With default settings, the three channels must match exactly.
            ColorBgra gray = TestImage.Render("Black and White Converter", TestImage.Solid(4, 4, Orange))[1, 1];
            Assert.True(gray.R == gray.G && gray.G == gray.B, gray.ToString());
            // With Amount8 on and Amount7 set to #0000ff, blue must end up above red.
            ColorBgra tinted = TestImage.Render("Black and White Converter", TestImage.Solid(4, 4, Orange), null, null, "Amount8=true", "Amount7=#0000ff")[1, 1];
            Assert.True(tinted.B > tinted.R, tinted.ToString());
        }

        [Fact]
        public void IxroVanShiftsTowardRed()
        {
            ColorBgra src = ColorBgra.FromBgr(128, 128, 128);
            // A mid-gray source leaves room to move each channel either way.
            ColorBgra d = TestImage.Render("IxroVan+", TestImage.Solid(4, 4, src), null, null, "Amount1=100", "Amount4=Midtones")[1, 1];
            Assert.True(d.R > src.R && d.G <= src.G && d.B <= src.B, d.ToString());
        }

        [Fact]
        public void GradientBlocksBlendCornersGammaAdjusted()
        {
            // Each 4x4 block of a black/white column pattern blends from its left to its right corner.
            var src = new Surface(8, 8);
            // Columns with x % 4 == 3 are white and all others black, so each 4-wide block has a
            // black left edge and a white right edge.
            for (int y = 0; y < 8; ++y)
                for (int x = 0; x < 8; ++x)
                    src[x, y] = x % 4 == 3 ? ColorBgra.White : ColorBgra.Black;
            // Only Mode changes between the two renders, so the difference at [2, 1] comes from
            // the blend mode alone.
            Surface linear = TestImage.Render("Gradient Blocks", src, null, null, "Width=4", "Mode=Linear");
            Surface gamma = TestImage.Render("Gradient Blocks", src, null, null, "Width=4");
            // The block's left corner stays pure black.
            Assert.Equal(ColorBgra.Black, linear[0, 1]);
            Assert.InRange(linear[2, 1].R, 126, 128);   // half way, plain average
            Assert.InRange(gamma[2, 1].R, 185, 187);    // half way in linear light: 255 * 0.5^(1/2.2)
            // Column 6 and row 5 sit at the same place in another block as column 2 and row 1, so
            // every block must come out the same.
            Assert.Equal(gamma[2, 1], gamma[6, 5]);
        }

        [Fact]
        public void AAsAssistantChangesAlphaOnly()
        {
            ColorBgra src = ColorBgra.FromBgra(10, 20, 30, 128);
            // The source alpha of 128 must drop to 64 while blue, green and red stay unchanged.
            ColorBgra d = TestImage.Render("AA's_Assistant", TestImage.Solid(6, 6, src), null, null, "Amount1=false", "Amount2=1", "Amount3=2")[3, 3];
            Assert.Equal(ColorBgra.FromBgra(10, 20, 30, 64), d);
        }

        [Fact]
        public void PerspectiveNarrowsTheTop()
        {
            Surface d = TestImage.Render("Perspective", TestImage.Solid(40, 40, Orange), null, null, "Amount1=0.5", "Amount2=2");
            // The top-left corner becomes fully transparent.
            Assert.Equal(0, d[0, 0].A);
            // The bottom row's centre keeps the source colour exactly.
            Assert.Equal(Orange, d[20, 39]);
        }

        [Fact]
        public void CircleTextDrawsAlongTheCircle()
        {
            Surface d = TestImage.Render("Circle Text v1.3", TestImage.Solid(80, 80, ColorBgra.Black), null, ColorBgra.White,
                "Amount1=OOOOOOOOOOOO", "Amount3=10", "Amount8=30");
            // The background is the black source, so the ink is everything the white primary
            // colour drew.
            Rectangle ink = TextTests.Ink(d, ColorBgra.Black);
            Assert.False(ink.IsEmpty);
            Assert.Equal(ColorBgra.Black, d[40, 40]); // the centre stays clear
            // The ink reaches past 20 and 60 on all four sides, so the text goes around the centre
            // rather than along a line.
            Assert.True(ink.Left < 20 && ink.Right > 60 && ink.Top < 20 && ink.Bottom > 60, ink.ToString());
        }

        /// <summary>
        /// The two effects name their angle setting differently, so each case passes the key along
        /// with the effect name.
        /// </summary>
        [Theory]
        [InlineData("RotateText v1.0", "Amount15")]
        [InlineData("RotateTextSUI", "Amount13")]
        public void RotateTextStartsAtTheSelectionCentre(string effect, string angle)
        {
            // Turned 90 degrees, the line runs up from the centre of the selection (60, 40).
            var selection = new Rectangle(40, 10, 40, 60);
            Surface d = TestImage.Render(effect, TestImage.Solid(100, 80, ColorBgra.Black), selection, ColorBgra.White,
                "Amount1=HHHH", angle + "=90");
            Rectangle ink = TextTests.Ink(d, ColorBgra.Black);
            Assert.False(ink.IsEmpty);
            Assert.True(selection.Contains(ink), ink.ToString());
            // Left >= 59 allows one pixel of slack at the centre x of 60. Bottom <= 42 keeps the
            // line from reaching much below the centre y of 40. Top < 30 shows the text runs at
            // least 10 pixels upward.
            Assert.True(ink.Left >= 59 && ink.Bottom <= 42 && ink.Top < 30, ink.ToString());
        }
    }

    internal static class TextTests
    {
        /// <summary>The bounds of every pixel that differs from background.</summary>
        public static Rectangle Ink(Surface s, ColorBgra background)
        {
            // The first hit starts a 1x1 rectangle, because a union with Rectangle.Empty would
            // stretch the bounds to the origin.
            Rectangle r = Rectangle.Empty;
            for (int y = 0; y < s.Height; ++y)
                for (int x = 0; x < s.Width; ++x)
                    if (s[x, y] != background)
                        r = r.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(r, new Rectangle(x, y, 1, 1));
            // The result stays Empty when every pixel matches the background.
            return r;
        }
    }
}
