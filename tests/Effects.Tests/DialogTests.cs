using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using EffectHost;
using PaintDotNet;
using PaintDotNet.Effects;
using Xunit;

namespace Effects.Tests
{
    /// <summary>The parts' own dialogs: shown (under Xvfb), driven through their controls, and the
    /// token they make checked.</summary>
    public class DialogTests
    {
        /// <summary>The effect's dialog, shown and loaded over a small source, starting from token when given.</summary>
        internal static EffectConfigDialog Open(string effect, EffectConfigToken token = null)
        {
            Effect e = EffectCatalog.Create(effect);
            Surface src = TestImage.Gradient(16, 16);
            EffectRunner.SetEnvironment(e, src);
            EffectConfigDialog dlg = EffectRunner.CreateDialog(e, src);
            if (token != null) dlg.EffectToken = token;
            dlg.Show();
            Application.DoEvents();
            return dlg;
        }

        /// <summary>The dialog's control field of that name, declared in its class or a base class.</summary>
        internal static T Control<T>(EffectConfigDialog dlg, string name)
        {
            for (Type t = dlg.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(dlg);
            }
            throw new ArgumentException(name);
        }

        /// <summary>Clicks OK and returns the token the dialog hands the host.</summary>
        internal static T Ok<T>(EffectConfigDialog dlg, string okButton = "buttonOK")
        {
            Control<Button>(dlg, okButton).PerformClick();
            Application.DoEvents();
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            return (T)(object)dlg.EffectToken;
        }

        [Fact]
        public void BlendModesPlusDialogKeepsAReopenedTokenAndReadsItsControls()
        {
            var saved = new BlendModesPlus.EffectPluginConfigToken { BlendMode = "Screen", SwapLayers = true, FilePath = "none.png" };
            using (EffectConfigDialog dlg = Open("BlendModes Plus", (EffectConfigToken)saved.Clone()))
            {
                Assert.Equal("Screen", Control<ComboBox>(dlg, "BlendModeComboBox").Text);
                Assert.True(Control<CheckBox>(dlg, "SwapLayersCB").Checked);
                Control<ComboBox>(dlg, "BlendModeComboBox").Text = "Multiply";
                var token = Ok<BlendModesPlus.EffectPluginConfigToken>(dlg);
                Assert.Equal("Multiply", token.BlendMode);
                Assert.True(token.SwapLayers);
                Assert.Equal("none.png", token.FilePath);
            }
        }

        [Fact]
        public void BlendModesPlusDialogIgnoresAFileThatIsNotAnImage()
        {
            string bad = Path.Combine(Path.GetTempPath(), "blend-not-an-image.png"), good = Path.Combine(Path.GetTempPath(), "blend-dialog-layer.png");
            File.WriteAllText(bad, "not an image");
            EffectRunner.SavePng(TestImage.Solid(4, 4, ColorBgra.White), good);
            using (EffectConfigDialog dlg = Open("BlendModes Plus"))
            {
                Control<TextBox>(dlg, "FilePathTextbox").Text = bad;
                Assert.Null(((BlendModesPlus.EffectPluginConfigToken)dlg.EffectToken).LoadedImage);
                // A readable file is stretched to the 16 x 16 source.
                Control<TextBox>(dlg, "FilePathTextbox").Text = good;
                Assert.Equal(16, ((BlendModesPlus.EffectPluginConfigToken)dlg.EffectToken).LoadedImage.Width);
            }
        }
    
        [Fact]
        public void ColorToAlphaDialogKeepsAReopenedToken()
        {
            // Loaded: the token of an earlier OK, so the dialog is not seeded from the primary colour.
            // Hues and saturations that survive the gradients' 0-255 steps.
            var saved = new ColorToAlpha.EffectPluginConfigToken { huefrom = 72, hueto = 144, satfrom = 20, satto = 80, bnessfrom = 20, bnessto = 180, Feather = 5, Invert = true, Loaded = true };
            using (EffectConfigDialog dlg = Open("Color to Alpha", (EffectConfigToken)saved.Clone()))
            {
                Control<NumericUpDown>(dlg, "FeatherUpDown").Value = 40;
                var token = Ok<ColorToAlpha.EffectPluginConfigToken>(dlg);
                Assert.Equal(new[] { 72, 144, 20, 80, 20, 180, 40 }, new[] { token.huefrom, token.hueto, token.satfrom, token.satto, token.bnessfrom, token.bnessto, token.Feather });
                Assert.True(token.Invert);
            }
        }

        [Fact]
        public void ShadowHighlightDialogKeepsAReopenedTokenAndFollowsTheBasicSliders()
        {
            // checkBox1: advanced values were edited, so the Basic sliders leave them alone.
            var saved = new ShadowHighlight.EffectPluginConfigToken { Radius = 20, Redvalue = 50, Shadows_T = 60, Shadows = 150, Highlights = 30, checkBox1 = true };
            using (EffectConfigDialog dlg = Open("Shadow / Highlight Recovery", (EffectConfigToken)saved.Clone()))
            {
                var kept = Ok<ShadowHighlight.EffectPluginConfigToken>(dlg);
                Assert.Equal(new[] { 20, 50, 60, 150, 30 }, new[] { kept.Radius, kept.Redvalue, kept.Shadows_T, kept.Shadows, kept.Highlights });
            }
            using (EffectConfigDialog dlg = Open("Shadow / Highlight Recovery"))
            {
                // The Basic tab's shadows slider drives the advanced shadows amount.
                Control<TrackBar>(dlg, "Bshadows").Value = 170;
                var token = Ok<ShadowHighlight.EffectPluginConfigToken>(dlg);
                Assert.Equal(170, token.Bshadows);
                Assert.Equal(170, token.Shadows);
            }
        }

        [Fact]
        public void SharpenDialogReadsItsSpinBoxesAndOkSharpens()
        {
            using (EffectConfigDialog dlg = Open("Sharpen+"))
            {
                Control<NumericUpDown>(dlg, "RadiusUpDown").Value = 4;
                Control<NumericUpDown>(dlg, "AmountUpDown").Value = 250;
                Assert.Equal(250, Control<TrackBar>(dlg, "Amount").Value);
                var token = Ok<Sharpen_.EffectPluginConfigToken>(dlg);
                Assert.Equal(4, token.Radius);
                Assert.Equal(250, token.Amount);
                // The render switch is on after OK: a lone bright pixel darkens its neighbours.
                Surface src = TestImage.Solid(16, 16, ColorBgra.FromBgr(128, 128, 128));
                src[8, 8] = ColorBgra.White;
                Surface d = EffectRunner.Render(dlg.Effect, token, src);
                Assert.True(d[9, 8].R < 128, d[9, 8].ToString());
            }
        }
    }
}
