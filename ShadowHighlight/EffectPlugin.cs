/*
 * Recovers detail in shadows and highlights as a Paint.NET effect: a Gaussian blur first writes a
 * blurred copy of the source into the destination, and a per-pixel pass then reads that blurred
 * value back as the local neighbourhood, combines it with the untouched source pixel and
 * overwrites it with the adjusted colour. Settings come from EffectPluginConfigToken, and the blur
 * effect and its property collection are made once in the constructor and given the token's radius
 * on every Render call. Each pixel gets a per-channel shadow gain and a per-channel highlight
 * factor, which are multiplied onto the source channels and clamped, with source alpha kept. When
 * the token's checkBox2 is false, the source is copied unchanged and no blur runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;
using ShadowHighlight.Properties;

namespace ShadowHighlight
{
    public class EffectPlugin
        : PaintDotNet.Effects.Effect
    {
        public static string StaticName
        {
            get
            {
                return "Shadow / Highlight Recovery";
            }
        }


        public static Bitmap StaticImage
        {
            get
            {
                // Loads the icon as an embedded resource looked up in EffectPlugin's namespace;
                // each read builds a new Bitmap.
                return new Bitmap(typeof(EffectPlugin), "EffectPluginIcon.png");
            }
        }

        public static string StaticSubMenuName
        {
            get
            {
                return SubmenuNames.Photo;
            }
        }


        /// <summary>
        /// Copies source to destination pixel for pixel; it is used only when smoothing is off.
        /// </summary>
        private PaintDotNet.UnaryPixelOps.Identity Nop = new PaintDotNet.UnaryPixelOps.Identity();
        GaussianBlurEffect blurEffect;
        /// <summary>
        /// Made once from the blur effect and reused in each Render to build a new blur token
        /// carrying the current radius.
        /// </summary>
        PropertyCollection blurProps;


        /// <summary>
        /// The three static properties feed the base constructor, and EffectFlags.Configurable lets
        /// the host open the dialog from CreateConfigDialog.
        /// </summary>
        public EffectPlugin() : base(StaticName, StaticImage, StaticSubMenuName,
            EffectFlags.Configurable)
        {
            blurEffect = new GaussianBlurEffect();

            blurProps = blurEffect.CreatePropertyCollection();
        }

        public override EffectConfigDialog CreateConfigDialog()
        {
            return new EffectPluginConfigDialog();
        }

        /// <summary>
        /// Called for the rectangles rois[startIndex] through rois[startIndex + length - 1], and
        /// only pixels inside them are written.
        /// </summary>
        public override unsafe void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            EffectPluginConfigToken token = (EffectPluginConfigToken)parameters;

            int redValue = token.Redvalue;
            int greenValue = token.Greenvalue;
            int blueValue = token.Bluevalue;
            int highlights = token.Highlights;
            int high_t = token.High_T;
            int shadows = token.Shadows;
            int shadows_t = token.Shadows_T;
            int slevels = token.Slevels;
            int hsat = token.Hsaturation;
            int ssat = token.Ssaturation;
            int deepshadow = token.Deepshadow;
            // Switches the whole adjustment: false copies the source, and true blurs and
            // recomputes each pixel.
            bool smooth = token.checkBox2;

            PropertyBasedEffectConfigToken blurConfig = new PropertyBasedEffectConfigToken(blurProps);
            blurConfig.SetPropertyValue(GaussianBlurEffect.PropertyNames.Radius, token.Radius);
            // The blur reads srcArgs and writes dstArgs, so once it renders, dst holds the blurred
            // image that the loop below uses as each pixel's neighbourhood.
            blurEffect.SetRenderInfo(blurConfig, dstArgs, srcArgs);

            // Render
            this.OnSetRenderInfo(blurConfig, dstArgs, srcArgs);
            Surface dst = dstArgs.Surface;
            Surface src = srcArgs.Surface;

            if (smooth != true)
            {
                Nop.Apply(dst, src, rois, startIndex, length);
            }
            else
            {
                // Must run before the loop: the loop reads each destination pixel as the blurred
                // value and then overwrites it, and because the blur reads from src, the
                // overwritten pixels do not feed back into it.
                blurEffect.Render(rois, startIndex, length);
                for (int i = startIndex; i < startIndex + length; ++i)
                {
                    Rectangle rect = rois[i];

                    for (int y = rect.Top; y < rect.Bottom; ++y)
                    {
                        // Both pointers start at the row's left edge and advance together by one
                        // pixel per column, so they always address the same x, y.
                        ColorBgra* pointSrc = src.GetPointAddressUnchecked(rect.Left, y);
                        ColorBgra* pointDst = dst.GetPointAddressUnchecked(rect.Left, y);

                        for (int x = rect.Left; x < rect.Right; ++x)
                        {
                            ColorBgra en = *pointDst;

                            var en_R = (float)en.R;
                            var en_G = (float)en.G;
                            var en_B = (float)en.B;
                            // The grey level is a plain mean of R, G and B, range 0..255; it is 0
                            // for a black blurred pixel.
                            var gray = (en_R + en_G + en_B) / 3.0f;


                            ColorBgra ex = *pointSrc;
                            // A zero channel counts as a hair above zero: the gains below divide
                            // by the channel and multiply it back, so a black channel gets the
                            // boost a near-black one gets instead of 0 / 0. The grey is taken from
                            // the channels as they are, likewise kept above zero.
                            var ex_R = Math.Max((float)ex.R, 0.01f);
                            var ex_G = Math.Max((float)ex.G, 0.01f);
                            var ex_B = Math.Max((float)ex.B, 0.01f);
                            // Alpha is taken from the source and written back unchanged, so only
                            // colour is adjusted.
                            byte ex_A = ex.A;
                            var gray_ex = Math.Max((float)(ex.R + ex.G + ex.B) / 3.0f, 0.01f);


                            // Slider values become working scales; with the token defaults,
                            // amtShadow is 5.0, amtHighlight 0, tonalWidthShadow 110,
                            // tonalWidthHighlight 20, lumThreshold 1.0, satAmtHighlight 0 and
                            // satAmtShadow 0.9.
                            var amtShadow = (float)deepshadow / 10.0f;
                            var amtHighlight = (float)highlights / 100.0f;
                            var tonalWidthShadow = shadows_t * 1.1f;
                            var tonalWidthHighlight = high_t * 1.0f;
                            var lumThreshold = shadows / 100.0f;
                            var satAmtHighlight = hsat / 100.0f;
                            var satAmtShadow = ssat / 100.0f;

                            // Luminance scale
                            var l_diff = gray - gray_ex;
                            // Slevels sets how far the working grey moves from the pixel's own
                            // grey toward the blurred grey: a source grey of 40, a blurred grey of
                            // 80 and the default 75 give 40 + 40 * 0.75 = 70.
                            var l_offset = l_diff * slevels / 100.0f;
                            var lumex = gray_ex + l_offset;

                            var merge_R = redValue / 100.0f;
                            var merge_G = greenValue / 100.0f;
                            var merge_B = blueValue / 100.0f;

                            // Channel multipliers normalized by luminosity
                            var _lum = gray;
                            // Each channel is weighted by its percentage and divided by the local
                            // grey. At 100/100/100, slum1 is exactly 1; a black neighbourhood has
                            // no tint, so each channel counts as the grey itself.
                            var sr1 = _lum > 0 ? en_R * merge_R / _lum : merge_R;
                            var sg1 = _lum > 0 ? en_G * merge_G / _lum : merge_G;
                            var sb1 = _lum > 0 ? en_B * merge_B / _lum : merge_B;
                            // slum1 multiplies every shadow and highlight amount below, so raising
                            // one channel's percentage strengthens the effect where the
                            // neighbourhood leans toward that channel.
                            var slum1 = (sr1 + sg1 + sb1) / 3.0f;

                            // Dark mask
                            var falloffH = 1.0f;
                            var fallwidth = 0f;

                            // Shadows acts here only as on or off. At 0, fallwidth stays 0 and
                            // lumThreshold is 0, so each gain reduces to g_m_s_orig over the
                            // channel, which moves only the channel's difference from the grey and
                            // leaves a neutral grey pixel at gain 1.
                            if (shadows > 0)
                            {
                                fallwidth = 1.0f;
                            }

                            // Trace with defaults and lumex 70: shalomul_calc = 1 + (100 - 110) *
                            // 2 / 100 = 0.8, slow = 50 / 80 - 0.24 = 0.385, slowmul_calc =
                            // min(2.0, 0.385) = 0.385, and slowmul = 1.385 for a neutral tint. The
                            // lift shrinks as lumex rises and reaches 0 above about 198.
                            var shalomul_calc = 1 + (100.0f - tonalWidthShadow) * 2.0f / 100.0f;
                            var slow = 50.0f / (lumex + 10) - 0.3f * shalomul_calc;
                            // Negative values are floored at 0, which gives slowmul 1 and, when
                            // Shadows is above 0, falloffS_S 1, so those bright pixels keep gain
                            // 1.
                            if (slow < 0)
                            {
                                slow = 0;
                            }
                            // Deepshadow only sets the cap: the default cap (5 + 1) / 3 = 2 binds
                            // only once slow exceeds 2, which with default widths means lumex
                            // below about 12.
                            var slowmul_calc = Math.Min((amtShadow + 1) / 3.0f, slow);
                            var slowmul = 1 + slowmul_calc * slum1 * lumThreshold;
                            var falloffS_S = fallwidth * slowmul + (falloffH + 1) * (1 - fallwidth);
                            float g_m_s_orig;
                            float g_m_s;
                            // satAmtShadow blends two lifts. At 0, every channel gets the same
                            // added amount gray_ex * (falloffS_S - 1), which keeps channel
                            // differences; at 1, mergeBlend is ex_R * falloffS_S, which scales
                            // them. A grey pixel of 40 with falloffS_S 1.385 gets 55.4 either way.
                            var addBlend_R = ex_R + gray_ex * (falloffS_S - 1);
                            var multBlend_R = ex_R * falloffS_S - addBlend_R;
                            var mergeBlend_R = addBlend_R + multBlend_R * satAmtShadow;
                            g_m_s_orig = ex_R + (ex_R - gray_ex) * satAmtShadow * slowmul_calc * slum1 * (falloffS_S - 1);
                            // The gain divides by the source channel, which is never zero here.
                            g_m_s = (mergeBlend_R * fallwidth + g_m_s_orig * (1 - fallwidth)) / ex_R;
                            var addBlend_G = ex_G + gray_ex * (falloffS_S - 1);
                            var multBlend_G = ex_G * falloffS_S - addBlend_G;
                            var mergeBlend_G = addBlend_G + multBlend_G * satAmtShadow;
                            var g_m_s_orig_g = ex_G + (ex_G - gray_ex) * satAmtShadow * slowmul_calc * slum1 * (falloffS_S - 1);
                            // Green and blue repeat the red steps with their own channel and the
                            // shared falloffS_S.
                            var g_m_s_g = (mergeBlend_G * fallwidth + g_m_s_orig_g * (1 - fallwidth)) / ex_G;
                            var addBlend_B = ex_B + gray_ex * (falloffS_S - 1);
                            var multBlend_B = ex_B * falloffS_S - addBlend_B;
                            var mergeBlend_B = addBlend_B + multBlend_B * satAmtShadow;
                            var g_m_s_orig_b = ex_B + (ex_B - gray_ex) * satAmtShadow * slowmul_calc * slum1 * (falloffS_S - 1);
                            var g_m_s_b = (mergeBlend_B * fallwidth + g_m_s_orig_b * (1 - fallwidth)) / ex_B;

                            // Highlight mask - similar to the above as you can see
                            var neglum = 255.0f - gray_ex;
                            var shalomul = 1 + (100.0f - tonalWidthHighlight) * 2.0f / 100.0f;
                            // The highlight threshold mirrors the shadow one on 255 - lumex. With
                            // the default width of 20, shalomul is 2.6 and highslow rises above 0
                            // only for lumex above about 201.
                            var highslow = 50.0f / ((255 - lumex) + 10) - 0.3f * shalomul;

                            if (highslow < 0)
                            {
                                highslow = 0;
                            }
                            // The cap reuses amtShadow, so Deepshadow also limits the highlight
                            // amount.
                            var hslowmul_calc = Math.Min((amtShadow + 1) / 3.0f, highslow);
                            // With Highlights at 0, hslowmul is 1 and invert_neg_g_m_s is 0. If
                            // Hsaturation is also 0, each final factor is exactly 1, so highlights
                            // stay as the shadow stage left them.
                            var hslowmul = 1 + hslowmul_calc * falloffH * slum1 * amtHighlight;
                            // Trace with Highlights 50, lumex 230 and source grey 220: highslow =
                            // 50 / 35 - 0.78 = 0.649, hslowmul = 1.324 and invert_neg_g_m_s = 35 *
                            // 0.324 = 11.35. With zero highlight saturation, fin = 1 - 11.35 / 220
                            // = 0.948, darkening the pixel by about 5 percent.
                            var invert_neg_g_m_s = neglum * hslowmul - neglum;
                            // The highlight saturation term takes the channel after its shadow
                            // gain, so the shadow gains must be computed first.
                            var norm_sat_neg_g_m_s = gray_ex - (gray_ex - ex_R * g_m_s) * satAmtHighlight * hslowmul_calc * slum1;
                            var neg_s_m_g_m_s = invert_neg_g_m_s + gray_ex - norm_sat_neg_g_m_s;
                            var fin_neg_g_m_s = 1.0f - neg_s_m_g_m_s / norm_sat_neg_g_m_s;
                            var norm_sat_neg_g_m_s_g = gray_ex - (gray_ex - ex_G * g_m_s_g) * satAmtHighlight * hslowmul_calc * slum1;
                            var neg_s_m_g_m_s_g = invert_neg_g_m_s + gray_ex - norm_sat_neg_g_m_s_g;
                            var fin_neg_g_m_s_g = 1.0f - neg_s_m_g_m_s_g / norm_sat_neg_g_m_s_g;
                            var norm_sat_neg_g_m_s_b = gray_ex - (gray_ex - ex_B * g_m_s_b) * satAmtHighlight * hslowmul_calc * slum1;
                            var neg_s_m_g_m_s_b = invert_neg_g_m_s + gray_ex - norm_sat_neg_g_m_s_b;
                            var fin_neg_g_m_s_b = 1.0f - neg_s_m_g_m_s_b / norm_sat_neg_g_m_s_b;

                            // Final calculation
                            var out_R = ex_R * g_m_s * fin_neg_g_m_s;
                            // Each output is the source channel times its shadow gain and its
                            // highlight factor.
                            var out_G = ex_G * g_m_s_g * fin_neg_g_m_s_g;
                            var out_B = ex_B * g_m_s_b * fin_neg_g_m_s_b;

                            // The float product may exceed 0..255 or be negative, so it is clamped
                            // to a byte.
                            var fin_R = Utility.ClampToByte(out_R);
                            var fin_G = Utility.ClampToByte(out_G);
                            var fin_B = Utility.ClampToByte(out_B);

                            var alpha = ex_A;
                            // FromBgra takes blue first, and the result replaces the blurred pixel
                            // in dst.
                            en = ColorBgra.FromBgra(fin_B, fin_G, fin_R, alpha);
                            *pointDst = en;
                            ++pointSrc;
                            ++pointDst;
                        }
                    }
                }
            }
        }
    }
}
