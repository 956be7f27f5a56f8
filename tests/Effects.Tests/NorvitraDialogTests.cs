/*
 * Checks several effects by rendering small synthetic surfaces through TestImage.Render with named
 * "Key=value" settings, then asserting pixel values, symmetry or counts of changed pixels. Two
 * tests drive a dialog through the DialogTests helpers: Open shows it over a 16 × 16 gradient,
 * Control finds a control field by name through reflection, and Ok clicks the named OK button and
 * returns the token. The Fragment test also builds a token without a dialog, in the same order
 * Open uses: create the effect, set its environment, then make and render the token. Token
 * properties are read, set and invoked by name, because the tests see only the base
 * EffectConfigToken type.
 */
using System.Windows.Forms;
using PaintDotNet;
using PaintDotNet.Effects;
using Xunit;

namespace Effects.Tests
{
    /// <summary>008: the effects with the part's own dialogs (Gaussian Blur, Fragment, Splinter,
    /// Dither, Posterize, Dents) and the host's two-amount dialog (Lens).</summary>
    public class NorvitraDialogTests
    {
        /// <summary>
        /// A black surface with one white pixel at (x, y), so how far and how evenly an effect
        /// spreads that point shows in its neighbours.
        /// </summary>
        private static Surface Dot(int w, int h, int x, int y)
        {
            Surface s = TestImage.Solid(w, h, ColorBgra.Black);
            s[x, y] = ColorBgra.White;
            return s;
        }

        [Fact]
        public void TrueGaussianBlurSpreadsAPoint()
        {
            // At radius 2 the dot keeps some but not all of its brightness (1 to 254), spreads the
            // same way along both axes and fades with distance, while the corner, 10 pixels away
            // on each axis, stays black.
            Surface d = TestImage.Render("True Gaussian Blur", Dot(21, 21, 10, 10), null, null, "Radius=2");
            Assert.InRange(d[10, 10].R, 1, 254);
            Assert.Equal(d[8, 10], d[12, 10]);
            Assert.Equal(d[10, 8], d[8, 10]);
            Assert.True(d[9, 10].R > d[8, 10].R && d[8, 10].R > 0);
            Assert.Equal(ColorBgra.Black, d[0, 0]);
        }

        [Fact]
        public void GaussianBlurDialogTrackBarFollowsTheSpinBox()
        {
            using (EffectConfigDialog dlg = DialogTests.Open("True Gaussian Blur"))
            {
                // The track bar takes whole numbers, so 7.5 on the spin box shows as 7 there while
                // the spin box keeps 7.5.
                DialogTests.Control<NumericUpDown>(dlg, "radiusUpDown").Value = 7.5m;
                Assert.Equal(7, DialogTests.Control<TrackBar>(dlg, "radiusTrackBar").Value);
                Assert.Equal(7.5m, DialogTests.Control<NumericUpDown>(dlg, "radiusUpDown").Value);
                DialogTests.Control<TrackBar>(dlg, "radiusTrackBar").Value = 12;
                EffectConfigToken token = DialogTests.Ok<EffectConfigToken>(dlg, "btnOK");
                // Radius is compared as a boxed 12.0, so the test passes only if the property
                // returns a double.
                Assert.Equal(12.0, token.GetType().GetProperty("Radius").GetValue(token));
            }
        }

        [Fact]
        public void FragmentAveragesShiftedCopies()
        {
            // Two fragments, no rotation: the copies sit 8 pixels above and below.
            var src = TestImage.Solid(5, 25, ColorBgra.Black);
            for (int x = 0; x < 5; ++x) src[x, 16] = ColorBgra.White;
            Surface d = TestImage.Render("Fragment", src, null, null, "PointCount=2", "PointAngleOffset=0", "Distance=8");
            // Each output row averages rows 8 above and below: row 8 takes rows 0 (black) and 16
            // (white), giving 128.
            Assert.Equal(128, d[2, 8].R);
            // Row 16 takes rows 8 and 24, both black.
            Assert.Equal(0, d[2, 16].R);
            // Row 24 takes row 16 (white) and row 32, which lies outside the 25-row image.
            Assert.Equal(255, d[2, 24].R); // the copy from below the image is left out

            // A token that rendered two fragments and is then Reset (the dialog's Reset button)
            // renders the defaults.
            Surface g = TestImage.Gradient(16, 16);
            // SetEnvironment comes before MakeToken and Render, as in DialogTests.Open.
            Effect e = EffectHost.EffectCatalog.Create("Fragment");
            EffectHost.EffectRunner.SetEnvironment(e, g);
            EffectConfigToken token = EffectHost.EffectRunner.MakeToken(e, null);
            token.GetType().GetProperty("PointCount").SetValue(token, 2);
            // The pixel the effect gives when no setting is named.
            ColorBgra defaults = TestImage.Render("Fragment", g)[8, 8];
            Assert.NotEqual(defaults, EffectHost.EffectRunner.Render(e, token, g)[8, 8]);
            // Reset is reached through reflection on the token's runtime type.
            token.GetType().GetMethod("Reset").Invoke(token, null);
            Assert.Equal(defaults, EffectHost.EffectRunner.Render(e, token, g)[8, 8]);
        }

        [Fact]
        public void SplinterDrawsLinesFromEachPixel()
        {
            // Each line averages its four pixels; Lighten keeps the brightest line.
            Surface d = TestImage.Render("Splinter", Dot(21, 21, 10, 10), null, null, "PointCount=4", "Distance=3", "BlendMode=Lighten");
            // One white pixel among the four a line averages gives 255 / 4 = 63.75, shown as 63.
            Assert.Equal(ColorBgra.FromBgr(63, 63, 63), d[10, 12]);
            Assert.Equal(d[10, 12], d[12, 10]);
            // The diagonal neighbour stays black, so no line from the dot covers it.
            Assert.Equal(ColorBgra.Black, d[12, 12]);
            ColorBgra alone = TestImage.Render("Splinter", TestImage.Gradient(12, 12), null, null, "Distance=0")[5, 5];
            // With distance 0 each pixel's green channel drops by at most 1.
            Assert.InRange(TestImage.Gradient(12, 12)[5, 5].G - alone.G, 0, 1);
        }

        [Theory]
        [InlineData("Dot", "Halftone")]
        [InlineData("Magic", "Color")]
        [InlineData("Cluster", "Color")]
        public void DitherLeavesOnlyFullChannels(string pattern, string mode)
        {
            Surface d = TestImage.Render("Dither", TestImage.Gradient(16, 16), null, null, "Pattern=" + pattern, "Mode=" + mode);
            for (int y = 0; y < 16; ++y)
                for (int x = 0; x < 16; ++x)
                {
                    ColorBgra c = d[x, y];
                    // Every channel ends at exactly 0 or 255, whichever pattern is used.
                    Assert.True((c.R == 0 || c.R == 255) && (c.G == 0 || c.G == 255) && (c.B == 0 || c.B == 255), c.ToString());
                    // Halftone mode also leaves every pixel gray.
                    if (mode == "Halftone") Assert.True(c.R == c.G && c.G == c.B);
                }
        }

        [Fact]
        public void DitherRandomPatternContinuesAcrossRectangles()
        {
            // A selection starting at x = 5 takes the same noise as the whole image there.
            Surface src = TestImage.Gradient(40, 20);
            Surface whole = TestImage.Render("Dither", src, null, null, "Pattern=Random", "Mode=Color");
            // The render over the rectangle from x = 5 must match the whole-image render pixel for
            // pixel, so the noise follows image position, not where the rectangle starts.
            Surface part = TestImage.Render("Dither", src, new System.Drawing.Rectangle(5, 0, 35, 20), null, "Pattern=Random", "Mode=Color");
            for (int y = 0; y < 20; ++y)
                for (int x = 5; x < 40; ++x)
                    Assert.Equal(whole[x, y], part[x, y]);
        }

        [Fact]
        public void PosterizeKeepsTheLevels()
        {
            ColorBgra d = TestImage.Render("Posterize", TestImage.Solid(2, 2, ColorBgra.FromBgr(30, 200, 100)), null, null, "Levels=3")[0, 0];
            // With 3 levels each channel lands on 0, 128 or 255: blue 30 becomes 0, green 200
            // becomes 255 and red 100 becomes 128.
            Assert.Equal(ColorBgra.FromBgr(0, 255, 128), d);
        }

        [Fact]
        public void DentsWarpsOnlyWithAnAmount()
        {
            Surface src = TestImage.Gradient(30, 30);
            // Amount 0 leaves the centre pixel as it was.
            Surface none = TestImage.Render("Dents", src, null, null, "Amount=0", "Quality=1");
            Assert.Equal(src[15, 15], none[15, 15]);
            Surface d = TestImage.Render("Dents", src, null, null, "Amount=100", "Scale=20");
            int moved = 0;
            for (int y = 0; y < 30; ++y)
                for (int x = 0; x < 30; ++x)
                    if (d[x, y] != src[x, y]) ++moved;
            // More than 200 of the 900 pixels must change.
            Assert.True(moved > 200, moved.ToString());
        }

        [Fact]
        public void LensRendersAtQualityZero()
        {
            Surface src = TestImage.Gradient(40, 40);
            Surface d = TestImage.Render("Lens", src, null, null, "Amount1=100", "Amount2=0");
            Assert.Equal(src[20, 20], d[20, 20]);   // the centre looks straight through
            Assert.Equal(src[0, 0], d[0, 0]);       // outside the lens
            Assert.NotEqual(src[30, 20], d[30, 20]);
            // The changed pixel stays fully opaque.
            Assert.Equal(255, d[30, 20].A);
        }
    }
}
