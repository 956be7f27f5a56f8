/*
 * Renders effects that have a host-built settings UI or none and checks what each should keep or
 * change: channel relations, counts of changed, dark or distinct pixels, and pixel-for-pixel
 * equality between a whole render and a render over a rectangle. The Crystalize test writes each
 * pixel's position into its colour, so the output shows which cell centre every pixel took, and
 * then checks that no nearby centre lies clearly closer by Manhattan distance. Textile runs
 * through EffectRunner.Run with explicit primary and secondary colours instead of
 * TestImage.Render. Orange and DistinctColours are shared by several tests.
 */
using System.Collections.Generic;
using System.Drawing;
using LanviVio.Norvitra;
using PaintDotNet;
using Xunit;

namespace Effects.Tests
{
    /// <summary>008 LanviVio Norvitra: the effects with a host-built settings UI or none.</summary>
    public class NorvitraTests
    {
        /// <summary>
        /// Blue 40, green 140, red 230, used as a flat colour and a channel reference.
        /// </summary>
        private static readonly ColorBgra Orange = ColorBgra.FromBgr(40, 140, 230);

        private static int DistinctColours(Surface s)
        {
            // Counts distinct packed Bgra values, so colours differing only in alpha count apart.
            var seen = new HashSet<uint>();
            for (int y = 0; y < s.Height; ++y)
                for (int x = 0; x < s.Width; ++x)
                    seen.Add(s[x, y].Bgra);
            return seen.Count;
        }

        [Fact]
        public void ColorBlindnessMakesRedAndGreenAlike()
        {
            // The top row is pure red and the bottom row pure green.
            Surface src = TestImage.Solid(4, 2, ColorBgra.FromBgr(0, 0, 255));
            for (int x = 0; x < 4; ++x) src[x, 1] = ColorBgra.FromBgr(0, 255, 0);
            // The Normal category leaves red unchanged.
            Assert.Equal(src[0, 0], TestImage.Render("Color-Blindness Approximation", src, null, null, "Category=Normal")[0, 0]);
            Surface d = TestImage.Render("Color-Blindness Approximation", src, null, null, "Category=RedNone");
            ColorBgra red = d[0, 0], green = d[0, 1];
            // Protanopia loses the red-green axis: both keep red about equal to green.
            Assert.True(System.Math.Abs(red.R - red.G) < 40 && System.Math.Abs(green.R - green.G) < 40, $"{red} {green}");
        }

        [Fact]
        public void CrossProcessingShiftsColoursAndCanKeepLuminosity()
        {
            Surface src = TestImage.Gradient(20, 20);
            Surface d = TestImage.Render("Cross Processing", src);
            Assert.NotEqual(src[10, 10], d[10, 10]);
            d = TestImage.Render("Cross Processing", src, null, null, "PreserveLuminosity=true");
            // With PreserveLuminosity the centre's intensity moves by at most 2.
            Assert.InRange(d[10, 10].GetIntensityByte() - src[10, 10].GetIntensityByte(), -2, 2);
        }

        [Fact]
        public void CrystalizeFillsCellsWithSourceColours()
        {
            Surface src = TestImage.Gradient(40, 40);
            Surface d = TestImage.Render("Crystalize", src, null, null, "Size=10", "Quality=1");
            var colours = new HashSet<uint>();
            for (int y = 0; y < 40; ++y)
                for (int x = 0; x < 40; ++x)
                    colours.Add(src[x, y].Bgra);
            for (int y = 0; y < 40; ++y)
                for (int x = 0; x < 40; ++x)
                    Assert.Contains(d[x, y].Bgra, colours);
            // Between 4 and 40 distinct colours, one for each cell.
            Assert.InRange(DistinctColours(d), 4, 40);

            // Platelet: each pixel takes the centre nearest by |dx| + |dy| of the centres in its
            // own 20-pixel cell and the eight round it (the cells the search looks at). Each
            // source pixel's colour is its place, so the colour taken tells where the centre lies
            // (to the pixel: each measure is within 1, hence the slack of 2; centres clamped to
            // the border are left out).
            const int n = 400;
            src = new Surface(n, n);
            for (int y = 0; y < n; ++y)
                for (int x = 0; x < n; ++x)
                    src[x, y] = ColorBgra.FromBgra((byte)((x >> 8) | (y >> 8 << 4)), (byte)y, (byte)x, 255);
            d = TestImage.Render("Crystalize", src, null, null, "Size=20", "Quality=1", "Shape=Manhattan");
            var centre = new Point[n, n];
            var centres = new HashSet<Point>();
            for (int y = 0; y < n; ++y)
                for (int x = 0; x < n; ++x)
                {
                    ColorBgra c = d[x, y];
                    // Undoes the encoding: red 44 with blue 17 gives X = 44 | 1 << 8 = 300.
                    centre[x, y] = new Point(c.R | (c.B & 15) << 8, c.G | (c.B >> 4) << 8);
                    if (centre[x, y].X > 0 && centre[x, y].X < n - 1 && centre[x, y].Y > 0 && centre[x, y].Y < n - 1)
                        centres.Add(centre[x, y]);
                }
            int wrong = 0;
            for (int y = 0; y < n; ++y)
                for (int x = 0; x < n; ++x)
                {
                    Point c = centre[x, y];
                    // Pixels that took a clamped border centre are not checked.
                    if (!centres.Contains(c)) continue;
                    foreach (Point o in centres)
                        if ((o.X - 1) / 20 >= x / 20 - 1 && o.X / 20 <= x / 20 + 1 && (o.Y - 1) / 20 >= y / 20 - 1 && o.Y / 20 <= y / 20 + 1
                            && System.Math.Abs(o.X - x) + System.Math.Abs(o.Y - y) + 2 < System.Math.Abs(c.X - x) + System.Math.Abs(c.Y - y))
                        {
                            ++wrong;
                            break;
                        }
                }
            Assert.Equal(0, wrong);
        }

        [Fact]
        public void ExtractChannelShowsOneChannel()
        {
            Surface src = TestImage.Solid(4, 4, Orange);
            // Monochrome false keeps red 230 in the red channel alone.
            Assert.Equal(ColorBgra.FromBgr(0, 0, 230), TestImage.Render("Extract Channel", src, null, null, "Channel=Red", "Monochrome=false")[1, 1]);
            // Green 140 shows in every channel.
            Assert.Equal(ColorBgra.FromBgr(140, 140, 140), TestImage.Render("Extract Channel", src, null, null, "Channel=Green")[1, 1]);
            byte luma = Orange.GetIntensityByte();
            // With no setting named the output is the source's intensity gray.
            Assert.Equal(ColorBgra.FromBgr(luma, luma, luma), TestImage.Render("Extract Channel", src)[1, 1]);
        }

        [Fact]
        public void HalftoneTurnsGrayIntoDots()
        {
            // Mid-gray at size 8 splits into dots: every pixel stays gray and over 200 of the 1024
            // pixels fall below 64 and over 200 rise above 192.
            Surface d = TestImage.Render("Halftone", TestImage.Solid(32, 32, ColorBgra.FromBgr(128, 128, 128)), null, null, "Size=8", "Quality=1");
            int dark = 0, light = 0;
            for (int y = 0; y < 32; ++y)
                for (int x = 0; x < 32; ++x)
                {
                    Assert.True(d[x, y].R == d[x, y].G && d[x, y].G == d[x, y].B);
                    if (d[x, y].R < 64) ++dark;
                    if (d[x, y].R > 192) ++light;
                }
            Assert.True(dark > 200 && light > 200, $"{dark} dark, {light} light");
        }

        [Fact]
        public void InsideOutSwapsCentreAndRim()
        {
            Surface src = TestImage.Solid(41, 41, ColorBgra.Black);
            src[20, 20] = ColorBgra.White;
            // The white centre pixel is all that can show up near the top rim.
            Surface d = TestImage.Render("InsideOut", src);
            Assert.Equal(0, d[0, 0].A);                 // outside the circle
            Assert.Equal(ColorBgra.Black, d[20, 20]);   // the centre comes from the rim
            Assert.True(d[20, 0].R > 0 || d[20, 1].R > 0, "the rim shows the centre");
        }

        [Fact]
        public void InvertIntensityKeepsTheColour()
        {
            ColorBgra d = TestImage.Render("Invert Intensity", TestImage.Solid(2, 2, ColorBgra.FromBgr(60, 50, 40)))[0, 0];
            // Intensity 48 becomes 207: every channel moves up by 159.
            Assert.Equal(ColorBgra.FromBgr(219, 209, 199), d);
        }

        [Fact]
        public void HexagonPixelateFillsEachHexagonWithItsCentre()
        {
            // Size 20: the hexagon round the lattice point (20, 0) takes the colour there.
            Surface src = TestImage.Gradient(60, 60);
            Surface d = TestImage.Render("Pixelate (Hexagon)", src, null, null, "Size=20", "Quality=1");
            // Row 2 from x = 14 to 26 all takes the colour of (20, 0).
            for (int x = 14; x <= 26; ++x)
                Assert.Equal(src[20, 0], d[x, 2]);
        }

        [Fact]
        public void CairoPentagonStraddlingACellBorderIsOneColour()
        {
            // Size 10, skew 0.33: cell 0's seed (1, 0.33) lies on its border with the mirrored
            // cell 1, at (10, 3.3); the pentagon round it spans columns 9 and 10 and takes the
            // colour there (red 10 * 255 / 39 = 65).
            Surface d = TestImage.Render("Pixelate (Cairo Pentagonal)", TestImage.Gradient(40, 20), null, null, "Size=10", "Quality=1");
            for (int y = 2; y <= 4; ++y)
            {
                // Columns 9 and 10 share a colour on rows 2 to 4.
                Assert.Equal(d[10, y], d[9, y]);
                Assert.InRange(d[9, y].R, 64, 66);
            }
        }

        [Theory]
        [InlineData("MultiView Warp", "Size=20", "Shift=2")]
        [InlineData("Wobble", "Amount=2", "Freq=3")]
        public void WarpsMovePixels(string effect, string setting, string setting2)
        {
            Surface src = TestImage.Gradient(40, 40);
            Surface d = TestImage.Render(effect, src, null, null, setting, setting2, "Quality=1");
            int moved = 0;
            for (int y = 0; y < 40; ++y)
                for (int x = 0; x < 40; ++x)
                    if (d[x, y] != src[x, y]) ++moved;
            // More than 100 of the 1600 pixels must change.
            Assert.True(moved > 100, moved.ToString());
            Surface flat = TestImage.Render(effect, TestImage.Solid(20, 20, Orange), null, null, setting, setting2, "Quality=1");
            // A flat source stays orange at the centre, so the warp moves pixels without tinting
            // them.
            Assert.Equal(Orange, flat[10, 10]);
        }

        [Fact]
        public void SimplifySmoothsNoiseButKeepsEdges()
        {
            // Noisy gray on the left, white on the right.
            var src = new Surface(30, 20);
            for (int y = 0; y < 20; ++y)
                for (int x = 0; x < 30; ++x)
                {
                    // The left half's noise runs from 90 to 110 by (7x + 13y) % 21; the right half
                    // is 255.
                    byte v = x < 15 ? (byte)(90 + (x * 7 + y * 13) % 21) : (byte)255;
                    src[x, y] = ColorBgra.FromBgr(v, v, v);
                }
            Surface d = TestImage.Render("Simplify", src, null, null, "Radius=2");
            // Sums horizontal red steps over x 2 to 12 and y 2 to 17, inside the noisy half.
            int Variation(Surface s)
            {
                int sum = 0;
                for (int y = 2; y < 18; ++y)
                    for (int x = 2; x < 12; ++x)
                        sum += System.Math.Abs(s[x + 1, y].R - s[x, y].R);
                return sum;
            }
            // Smoothing must cut the variation below three quarters of the source's.
            Assert.True(Variation(d) < Variation(src) * 3 / 4, $"{Variation(d)} vs {Variation(src)}");
            Assert.Equal(ColorBgra.White, d[15, 10]);
            // The white does not bleed: the last gray column stays below 120.
            Assert.True(d[14, 10].R < 120, d[14, 10].ToString());
        }

        [Fact]
        public void TextileWeavesPrimaryAndSecondary()
        {
            // Every pixel lies between the primary (red) and the secondary (blue); the weave
            // reaches both, and where both sines are 0, at (0, 0), it mixes them half and half (rounding down).
            Surface src = TestImage.Solid(30, 30, Orange);
            ColorBgra red = ColorBgra.FromBgr(0, 0, 255), blue = ColorBgra.FromBgr(255, 0, 0);
            // Red is passed as the primary colour and blue as the secondary.
            Surface d = EffectHost.EffectRunner.Run(EffectHost.EffectCatalog.Create("Textile"), src, null, null, red, blue);
            var seen = new HashSet<uint>();
            for (int y = 0; y < 30; ++y)
                for (int x = 0; x < 30; ++x)
                {
                    // Green stays 0 and red plus blue stays at least 254, so each pixel mixes only
                    // the two colours.
                    Assert.True(d[x, y].G == 0 && d[x, y].R + d[x, y].B >= 254, d[x, y].ToString());
                    seen.Add(d[x, y].Bgra);
                }
            Assert.Contains(red.Bgra, seen);
            Assert.Contains(blue.Bgra, seen);
            Assert.Equal(ColorBgra.FromBgr(127, 0, 127), d[0, 0]);
            // A selection starting at x = 5 continues the same weave.
            Surface part = EffectHost.EffectRunner.Run(EffectHost.EffectCatalog.Create("Textile"), src, null, new Rectangle(5, 0, 25, 30), red, blue);
            for (int y = 0; y < 30; ++y)
                for (int x = 5; x < 30; ++x)
                    Assert.Equal(d[x, y], part[x, y]);
        }

        [Fact]
        public void WeaveCoversTheImageWithShadedStrips()
        {
            Surface src = TestImage.Solid(60, 60, Orange);
            // Angle 0 with strips 12 wide over a 60 × 60 orange source.
            Surface d = TestImage.Render("Weave", src, null, null, "Size=12", "Angle=0");
            int darker = 0;
            for (int y = 0; y < 60; ++y)
                for (int x = 0; x < 60; ++x)
                    if (d[x, y].R < Orange.R) ++darker;
            // More than 100 of the 3600 pixels must fall below orange's red of 230.
            Assert.True(darker > 100, darker.ToString());
        }
    }
}
