/*
 * Tests the effects set through hue and saturation (Color Tint, White Balance, Filtered Black and
 * White), plus Threshold, Solarize, Color Flip/Rotate and Surface Blur, by rendering small solid
 * or hand-built surfaces and comparing exact channels or bounded channel relations. The dialog
 * tests reuse DialogTests.Open, Control and Ok: they set a spin box or combo box, pump the message
 * queue with DoEvents where a linked control must catch up, and read the token after OK, either as
 * HueSatConfigTokenBase or by property name through reflection. The file holds two test classes in
 * the same namespace.
 */
using System;
using System.Windows.Forms;
using LanviVio.Norvitra;
using PaintDotNet;
using PaintDotNet.Effects;
using Xunit;

namespace Effects.Tests
{
    /// <summary>008: the hue/saturation dialogs' effects (Color Tint, White Balance, Filtered Black
    /// and White), Threshold and Solarize.</summary>
    public class NorvitraHueSatTests
    {
        [Fact]
        public void ColorTintTintsTheGrays()
        {
            // Hue 30 at full saturation turns mid-gray warm: red above green above blue.
            ColorBgra d = TestImage.Render("Color Tint", TestImage.Solid(4, 4, ColorBgra.FromBgr(128, 128, 128)), null, null, "Hue=30", "Saturation=255")[1, 1];
            Assert.True(d.R > d.G && d.G > d.B, d.ToString());
            // At saturation 0 the orange source comes out gray, with red and blue within 1 of each
            // other.
            ColorBgra gray = TestImage.Render("Color Tint", TestImage.Solid(4, 4, ColorBgra.FromBgr(40, 140, 230)), null, null, "Saturation=0")[1, 1];
            Assert.True(Math.Abs(gray.R - gray.B) <= 1, gray.ToString());
        }

        [Fact]
        public void WhiteBalanceShiftsWhiteToTheChosenColour()
        {
            // White is adapted toward the chosen colour; with no colour chosen it stays white.
            ColorBgra d = TestImage.Render("White Balance", TestImage.Solid(4, 4, ColorBgra.White), null, null, "Hue=30", "Saturation=128")[1, 1];
            // Red stays at 255 while green and blue drop, blue the most.
            Assert.True(d.R == 255 && d.G < 255 && d.B < d.G, d.ToString()); // toward the orange of hue 30
            Assert.Equal(ColorBgra.White, TestImage.Render("White Balance", TestImage.Solid(4, 4, ColorBgra.White))[1, 1]);
            // Transparency is kept.
            Assert.Equal(100, TestImage.Render("White Balance", TestImage.Solid(4, 4, ColorBgra.FromBgra(255, 255, 255, 100)), null, null, "Hue=30", "Saturation=128")[1, 1].A);
        }

        [Fact]
        public void FilteredBlackAndWhiteLightensTheFiltersColour()
        {
            var src = new Surface(2, 1);
            src[0, 0] = ColorBgra.FromBgr(0, 0, 255);
            src[1, 0] = ColorBgra.FromBgr(0, 255, 0);
            // The filter is pure red (hue 0, saturation 255); the pure red pixel comes out gray
            // and lighter than the pure green one.
            Surface d = TestImage.Render("Filtered Black and White", src, null, null, "Hue=0", "Saturation=255");
            Assert.True(d[0, 0].R == d[0, 0].G && d[0, 0].G == d[0, 0].B, d[0, 0].ToString());
            Assert.True(d[0, 0].R > d[1, 0].R, $"{d[0, 0]} {d[1, 0]}");
        }

        [Fact]
        public void ThresholdSplitsAChannel()
        {
            var src = new Surface(2, 1);
            src[0, 0] = ColorBgra.FromBgra(0, 0, 150, 200);
            src[1, 0] = ColorBgra.FromBgra(255, 255, 50, 255);
            // Only red is tested against the range 100 to 255.
            Surface d = TestImage.Render("Threshold", src, null, null, "EffectChannel=Red", "StartLevel=100", "EndLevel=255");
            // Red 150 lies inside the range, so the pixel turns white and keeps its alpha of 200.
            Assert.Equal(ColorBgra.FromBgra(255, 255, 255, 200), d[0, 0]);
            // Red 50 lies below the range, so the pixel turns black.
            Assert.Equal(ColorBgra.FromBgra(0, 0, 0, 255), d[1, 0]);
        }

        [Fact]
        public void SolarizeFoldsTheBrightHalf()
        {
            ColorBgra d = TestImage.Render("Solarize", TestImage.Solid(2, 2, ColorBgra.FromBgr(100, 200, 0)))[0, 0];
            // Blue 100 becomes 200, green 200 becomes 111 and red 0 stays 0.
            Assert.Equal(ColorBgra.FromBgr(200, 111, 0), d);
        }

        [Fact]
        public void ColorTintDialogFollowsItsHueControls()
        {
            using (EffectConfigDialog dlg = DialogTests.Open("Color Tint"))
            {
                DialogTests.Control<NumericUpDown>(dlg, "hueNumericSpin").Value = 200;
                // DoEvents lets the spin box's change reach the colour wheel before the wheel is
                // read.
                Application.DoEvents();
                Assert.Equal(200, DialogTests.Control<LanviVio.UI.ColorWheel>(dlg, "colorWheel1").Hue);
                DialogTests.Control<NumericUpDown>(dlg, "saturationNumericSpin").Value = 90;
                var token = DialogTests.Ok<HueSatConfigTokenBase>(dlg, "btnOK");
                Assert.Equal(200, token.Hue);
                Assert.Equal(90, token.Saturation);
            }
        }

        [Fact]
        public void ThresholdDialogReadsItsLevels()
        {
            using (EffectConfigDialog dlg = DialogTests.Open("Threshold"))
            {
                DialogTests.Control<NumericUpDown>(dlg, "inputStartUpDown").Value = 40;
                DialogTests.Control<ComboBox>(dlg, "comboEffectChannel").SelectedIndex = 2; // Blue
                EffectConfigToken token = DialogTests.Ok<EffectConfigToken>(dlg, "btnOK");
                // StartLevel comes back boxed and is compared with an int 40.
                Assert.Equal(40, token.GetType().GetProperty("StartLevel").GetValue(token));
                Assert.Equal("Blue", token.GetType().GetProperty("EffectChannel").GetValue(token).ToString());
            }
        }
    }
}

namespace Effects.Tests
{
    /// <summary>008: Color Flip/Rotate and Surface Blur.</summary>
    public class NorvitraFlipAndSurfaceBlurTests
    {
        [Fact]
        public void ColorFlipRotateMapsAndInvertsChannels()
        {
            // Mapping 1 takes green, blue, red; invert 2 inverts the red source ("G+ B+ R-").
            ColorBgra d = TestImage.Render("Color Flip/Rotate", TestImage.Solid(2, 2, ColorBgra.FromBgr(30, 20, 10)), null, null, "Mapping=1", "Invert=2")[0, 0];
            // Red 10 inverted gives 245, which lands in blue; blue 30 lands in green and green 20
            // in red.
            Assert.Equal(ColorBgra.FromBgr(245, 30, 20), d);
        }

        [Fact]
        public void ColorFlipRotateDialogLabelsItsChoiceFromTheStart()
        {
            using (EffectConfigDialog dlg = DialogTests.Open("Color Flip/Rotate"))
                Assert.Equal("R+ G+ B+ ", DialogTests.Control<Label>(dlg, "label1").Text);
        }

        [Fact]
        public void SurfaceBlurSmoothsButKeepsEdges()
        {
            var src = new Surface(20, 10);
            for (int y = 0; y < 10; ++y)
                for (int x = 0; x < 20; ++x)
                {
                    // The left half holds 60, 66 or 72 by (x + y) % 3; the right half is 220, so
                    // the noise spans 12 while the step is 148, against a threshold of 20.
                    byte v = x < 10 ? (byte)(60 + (x + y) % 3 * 6) : (byte)220;
                    src[x, y] = ColorBgra.FromBgr(v, v, v);
                }
            Surface d = TestImage.Render("Surface Blur", src, null, null, "Radius=3", "Threshold=20");
            Assert.InRange(d[4, 5].R, 64, 68);          // the noise averaged out
            Assert.InRange(d[5, 5].R, 64, 68);
            Assert.InRange(d[9, 5].R, 60, 72);          // the dark side keeps to itself at the edge
            // The bright side's first column keeps exactly 220.
            Assert.Equal(220, d[10, 5].R);
        }

        [Fact]
        public void SurfaceBlurDialogTrackBarFollowsTheSpinBox()
        {
            using (EffectConfigDialog dlg = DialogTests.Open("Surface Blur"))
            {
                DialogTests.Control<NumericUpDown>(dlg, "radiusNumericSpin").Value = 3;
                // DoEvents lets the spin box's change reach the track bar before it is read.
                Application.DoEvents();
                Assert.Equal(3, DialogTests.Control<TrackBar>(dlg, "radiusTrackBar").Value);
                EffectConfigToken token = DialogTests.Ok<EffectConfigToken>(dlg, "btnOK");
                // Radius is compared as a boxed int 3.
                Assert.Equal(3, token.GetType().GetProperty("Radius").GetValue(token));
            }
        }
    }
}
