/*
 * Renders effects that lean on the host's built-in effects and checks exact pixels, relations
 * between channels, or which pixels were left alone. Most tests go through TestImage.Render with
 * Name=Value settings; the Film test also builds the effect with EffectCatalog, sets its
 * environment and token with EffectRunner, and compares a two-thread render with a
 * single-rectangle one over the same destination.
 */
using System.Drawing;
using EffectHost;
using PaintDotNet;
using PaintDotNet.Effects;
using Xunit;

namespace Effects.Tests
{
    /// <summary>006, 015, 016, 017, 019, 021: parts that render through the host's own effects.</summary>
    public class BuiltInPartsTests
    {
        [Fact]
        public void EyeshineGraysTheColourToFixOnly()
        {
            ColorBgra shine = ColorBgra.FromBgr(120, 240, 230), blue = ColorBgra.FromBgr(255, 0, 0);
            Surface src = TestImage.Solid(20, 20, shine);
            for (int x = 0; x < 20; ++x) src[x, 0] = blue;
            // Amount1 is the shine colour as #RRGGBB: e6, f0 and 78 are red 230, green 240 and
            // blue 120, the same colour as shine above.
            Surface d = TestImage.Render("Eyeshine Removal", src, null, null, "Amount1=#e6f078");
            ColorBgra c = d[10, 10];
            // The centre must become gray and darker than the shine's red, while the blue top row
            // must come through unchanged.
            Assert.True(c.R == c.G && c.G == c.B && c.R < shine.R, c.ToString());
            Assert.Equal(blue, d[10, 0]);
        }

        [Fact]
        public void FilmDiscoloursAndAddsGrain()
        {
            Surface src = TestImage.Solid(30, 30, ColorBgra.FromBgr(100, 100, 100));
            // Without grain or distortion only brightness -30 and contrast +50 act: (100 - 30 - 127.5) * 1.5 + 127.5.
            Surface plain = TestImage.Render("Film", src, null, null, "Grain=0", "Distortion=0");
            // The formula in the comment gives 41.25, so the expected channel value is 41.
            Assert.Equal(ColorBgra.FromBgr(41, 41, 41), plain[15, 15]);
            Surface grainy = TestImage.Render("Film", src, null, null, "Distortion=0");
            int differing = 0;
            for (int x = 0; x < 30; ++x) if (grainy[x, 15] != plain[x, 15]) ++differing;
            // At least 6 of the 30 pixels on row 15 must differ from the plain render, so grain
            // that touches only a few pixels fails.
            Assert.True(differing > 5, differing.ToString());
            // Rendered on two threads at once, then again on one with the same token: the grain
            // layer is built once, whole, so the pixels stay the same.
            Effect film = EffectCatalog.Create("Film");
            Surface gradient = TestImage.Gradient(100, 100);
            // The environment is set from the source before the token is made with default
            // settings (null), and the same token is used for both renders.
            EffectRunner.SetEnvironment(film, gradient);
            EffectConfigToken token = EffectRunner.MakeToken(film, null);
            Surface d = TestImage.RenderOnTwoThreads(film, token, gradient);
            // The clone keeps the two-thread result, because the next call renders over d again as
            // its destination.
            Surface first = d.Clone();
            film.Render(token, new RenderArgs(d), new RenderArgs(gradient), new[] { gradient.Bounds }, 0, 1);
            for (int y = 0; y < 100; ++y)
                for (int x = 0; x < 100; ++x)
                    Assert.Equal(first[x, y], d[x, y]);
        }

        [Fact]
        public void JitterWrapsDistancesLongerThanTheImage()
        {
            Surface src = TestImage.Gradient(40, 20);  // red = x * 255 / 39
            Surface d = TestImage.Render("Jitter", src, null, null, "MaxDistance=150", "MinDistance=150", "Edge=Wrap", "AA=false");
            for (int y = 0; y < 20; ++y)
            {
                // Each row is the source row turned round: every next pixel is the next column, cyclically.
                int Column(int x) => (d[x, y].R * 39 + 127) / 255;
                // Comparing neighbours rather than fixed columns makes the check hold whatever
                // shift each row drew; after column 39 comes column 0.
                for (int x = 0; x + 1 < 40; ++x)
                    Assert.Equal((Column(x) + 1) % 40, Column(x + 1));
            }
        }

        [Fact]
        public void JitterReflectsDistancesLongerThanTheImage()
        {
            // Each row is shifted by -150, 0 or 150 (drawn at random), mirrored back and forth
            // over 0..39 with period 78.
            Surface src = TestImage.Gradient(40, 20);
            Surface d = TestImage.Render("Jitter", src, null, null, "MaxDistance=150", "MinDistance=150", "Edge=Reflect", "AA=false");
            int shiftedRows = 0;
            for (int y = 0; y < 20; ++y)
            {
                int matches = 0;
                foreach (int shift in new[] { -150, 0, 150 })
                {
                    bool all = true;
                    for (int x = 0; x < 40; ++x)
                    {
                        // The row is mirrored with period 78: for shift 150 at x = 0, m = 72 and
                        // the source column is 39 - 33 = 6; at x = 1 shift 150 gives column 5 and
                        // shift -150 gives 7.
                        int m = ((x + shift) % 78 + 78) % 78;
                        all &= src[39 - System.Math.Abs(m - 39), y] == d[x, y];
                    }
                    // Whole pixels are compared, which works because AA=false makes the output
                    // copies of source pixels; shiftedRows makes sure that not every row drew the
                    // zero shift.
                    if (all) { ++matches; if (shift != 0) ++shiftedRows; }
                }
                Assert.True(matches > 0, "row " + y);
            }
            Assert.True(shiftedRows > 0);
        }

        [Fact]
        public void LandscapeHorizonFollowsTheSelection()
        {
            // Only the sky tint acts; the horizon sits half way down the selection (rows 20-59): at row 40.
            Surface src = TestImage.Solid(10, 70, ColorBgra.White);
            Surface d = TestImage.Render("Sharpen Landscape", src, new Rectangle(0, 20, 10, 40), null,
                "Amount2=100", "Amount3=0", "Amount4=0", "Amount5=0", "Amount6=0");
            // Rows 38 and 41 lie on either side of row 40; were the horizon at the image's own
            // middle, row 35, row 38 would lie below it and stay white, so this pair tells the two
            // apart.
            Assert.NotEqual(ColorBgra.White, d[5, 38]);
            Assert.Equal(ColorBgra.White, d[5, 41]);
            Assert.Equal(ColorBgra.White, d[5, 10]); // outside the selection
        }

        [Fact]
        public void OutlineObjectRingsTheShape()
        {
            var src = new Surface(40, 40);
            ColorBgra blue = ColorBgra.FromBgr(200, 90, 40);
            for (int y = 10; y < 30; ++y)
                for (int x = 10; x < 30; ++x)
                    src[x, y] = blue;
            // The square covers columns and rows 10 to 29; with Width=3, column 8 is two pixels
            // left of its edge and inside the ring, and #ff0000 is red, written BGR (0, 0, 255).
            Surface d = TestImage.Render("Outline Object", src, null, null, "Width=3", "Color=#ff0000");
            Assert.Equal(blue, d[20, 20]);
            Assert.Equal(ColorBgra.FromBgr(0, 0, 255), d[8, 20]);
            // The corner is far from the square, so it must stay fully transparent.
            Assert.Equal(0, d[1, 1].A);
        }

        [Fact]
        public void CombinedAdjustmentsDesaturatesAndShiftsTowardBlue()
        {
            Surface src = TestImage.Solid(6, 6, ColorBgra.FromBgr(40, 140, 230));
            // Only Amount4 and Amount5 are non-zero; the test pins one exact pixel, so any change
            // to the rounding anywhere in the chain of adjustments shows here.
            ColorBgra d = TestImage.Render("Combined Adjustments", src, null, null,
                "Amount1=0", "Amount2=0", "Amount3=0", "Amount4=4", "Amount5=-100", "Amount6=0")[3, 3];
            Assert.Equal(ColorBgra.FromBgr(159, 153, 153), d);
        }
    }
}
