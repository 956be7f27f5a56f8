/*
 * A Paint.NET sharpening effect that works as an unsharp mask. A Gaussian blur of the source is
 * rendered into the destination, and then the intensity difference between each source pixel and
 * its blurred value is scaled and added back to the source. OnSetRenderInfo sets the shared blur
 * instance's radius from the token. Render then has the blur fill the destination rectangles,
 * reads those blurred pixels and overwrites them. The token's sliders weight this boost by
 * threshold, by the sign of the difference, by highlight and shadow ranges, and by per-channel
 * weights.
 */
using System;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;
using System.Drawing;
using System.Windows.Forms;

namespace Sharpen_
{
    public class EffectPlugin : Effect
    {
        /// <summary>
        /// This one instance is shared by every render call. It keeps the radius set in
        /// OnSetRenderInfo and writes blurred source pixels into the destination.
        /// </summary>
        PaintDotNet.Effects.GaussianBlurEffect blurEffect;
        PaintDotNet.PropertySystem.PropertyCollection blurProps;
        public static string StaticName
        {
            get
            {
                return "Sharpen+";
            }
        }

        public static Bitmap StaticImage
        {
            get
            {
                return new Bitmap(typeof(Sharpen_.EffectPlugin), "EffectPluginIcon.png");
            }
        }

        public static string StaticSubMenuName
        {
            get
            {
                return SubmenuNames.Photo;
            }
        }

        public EffectPlugin()
            : base(StaticName, StaticImage, StaticSubMenuName, EffectFlags.Configurable)
        {
            blurEffect = new GaussianBlurEffect();
            blurProps = blurEffect.CreatePropertyCollection();
        }

        public override EffectConfigDialog CreateConfigDialog()
        {
            return new EffectPluginConfigDialog();
        }
		/// <summary>
		/// Copies source pixels to the destination unchanged, for when the preview box is cleared.
		/// </summary>
		PaintDotNet.UnaryPixelOps.Identity Nop = new PaintDotNet.UnaryPixelOps.Identity();
        protected override void OnSetRenderInfo(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            Sharpen_.EffectPluginConfigToken token = ((Sharpen_.EffectPluginConfigToken)(parameters));
            PaintDotNet.Effects.PropertyBasedEffectConfigToken bparms = new PaintDotNet.Effects.PropertyBasedEffectConfigToken(blurProps);
            bparms.SetPropertyValue(PaintDotNet.Effects.GaussianBlurEffect.PropertyNames.Radius, token.Radius);
            // The blur effect needs its radius and surfaces set here, once per settings change
            // and before the host's render threads start, for its Render calls to be used.
            blurEffect.SetRenderInfo(bparms, dstArgs, srcArgs);
            base.OnSetRenderInfo(parameters, dstArgs, srcArgs);
        }

        public override unsafe void  Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {

            Sharpen_.EffectPluginConfigToken token = ((Sharpen_.EffectPluginConfigToken)(parameters));
            int radius = token.Radius;

            var red = token.Redvalue;
            var green = token.Greenvalue;
            var blue = token.Bluevalue;
            var amount = token.Amount;
            var threshold = token.Threshold;
            var dark = token.Dark;
            var bright = token.Bright;
            var highlights = token.Highlights;
            var high_T = token.High_T;
            var shadows = token.Shadows;
            var shadows_T = token.Shadows_T;

            // Width of the soft ramp above the threshold: it is 1, or 0 when the threshold is 0,
            // since T is the same for every pixel.
            float maxDist = 1f;

            bool preview = token.checkBox1;


			Surface dst = dstArgs.Surface;
			Surface src = srcArgs.Surface;

			// With the box cleared the output is the plain source and the blur is skipped.
			if (preview == false){
				Nop.Apply(dst, src, rois, startIndex, length);
				return;
			}

			// This must run before the loop, which reads the destination as the blurred image;
			// only this call's rectangles are blurred.
			blurEffect.Render(rois, startIndex, length);		

			for (int ri = startIndex; ri < startIndex + length; ++ri)
			{
				Rectangle rect = rois[ri];
				for (int y = rect.Top; y < rect.Bottom; ++y)
				{
					ColorBgra* srcPtr = src.GetPointAddressUnchecked(rect.Left, y);
					ColorBgra* dstPtr = dst.GetPointAddressUnchecked(rect.Left, y);
					for (int x = rect.Left; x < rect.Right; ++x)
					{
						// su mask
						ColorBgra inScan = *dstPtr;
					    // At this point the destination pixel holds the blur result, so the before
					    // values are blurred and the src values are sharp.
					    float beforeR = inScan.R;
					    float beforeG = inScan.G;
					    float beforeB = inScan.B;
						float intensityBefore = (float)(inScan.GetIntensity() * 255.0);

						ColorBgra curSrc = *srcPtr;
					    float curSrcR = curSrc.R;
					    float curSrcG = curSrc.G;
					    float curSrcB = curSrc.B;
					    byte alpha = curSrc.A;

						// redpercent greenpercent bluepercent
						float Redpp = red / 100f;
						float Greenpp = green / 100f;
						float Bluepp = blue / 100f;
						float meanBefore = (beforeR + beforeG + beforeB) / 3;

						// Each channel weight is scaled by that channel's share of the blurred
						// mean, and muiltColor averages the three; with all weights at 100 it is
						// 1. For example, red 200 with others 100 on pixel 120,60,60 (mean 80)
						// gives 3, 0.75 and 0.75, averaging 1.5.
						float factorR2 = (beforeR * Redpp) / (meanBefore);
						float factorG2 = (beforeG * Greenpp) / (meanBefore);
						float factorB2 = (beforeB * Bluepp) / (meanBefore);

						float muiltColor = (factorR2 + factorG2 + factorB2) / 3;

						float amountf = amount / 100f;
						float T = threshold;
						T /= 10f;
						float darkf = dark / 100f;
						float brightf = bright / 100f;
						float highlightsf = highlights / 100f;
						float shadowsf = shadows / 100f;

						float intensityAfter = (float)(curSrc.GetIntensity() * 255.0);
						// Positive where the source is brighter than its blur, negative on the
						// darker side; a difference of exactly 1 counts as none.
						float grad = intensityAfter - intensityBefore;
						if (grad == 1)
						{
							grad = 0;
						}
						if (T == 0) maxDist = 0;
						// t3 is 1 when abs(grad) exceeds T plus maxDist, ramps up between T and
						// that point, and is 0 below it. For example, threshold 20 gives T 2, so
						// grad 2.5 gives t1 -0.5, t2 about 0.5 and t3 0.5, while grad 4 gives 1.
						// With threshold 0 any nonzero grad gives 1.
						float t1 = Math.Abs(grad) - maxDist - T;
						float topFilter = 0;

						if (t1 > 0)
						{
							topFilter = 1;
						}

						float t2 = (Math.Abs(grad) - T) / (maxDist - 0.001f);
						float bottomFilter = 0;

						if (t2 > 0)
						{
							bottomFilter = t2;
						}

						float t3 = (topFilter + bottomFilter * (1 - topFilter));
						float brightMask = 0;
						// Only one of the bright and dark amounts applies, chosen by the sign of
						// grad.
						if (grad > 0)
						{
							brightMask = brightf;

						}
						float darkMask = 0;
						if (grad < 0)
						{
							darkMask = darkf;
						}
						float alldarkbright = brightMask + darkMask;

						// highlights mask
						float highlightsT = 255 - high_T;
						// The weight is 1 below 255-High_T-50, ramps linearly to the Highlights
						// fraction over the next 50 levels, and equals that fraction above
						// 255-High_T. With High_T 30 and Highlights 50, intensity 200 gives
						// 1-25/50*0.5 = 0.75.
						float highlightsMask = intensityBefore - highlightsT;
						float highlightsT2 = intensityBefore + 50 - highlightsT;
						float highlightsOne = 0f;
						if (highlightsMask > 0) highlightsOne = highlightsf;
						float highlightsTwo = 0f;
						if (highlightsT2 < 0) highlightsTwo = 1;
						float highlightsThree = 0f;
						if (highlightsMask < 0) highlightsThree = 1;
						float highlightsFour = 1 - highlightsTwo;
						float highlightsFive = 1 - highlightsT2 / 50 * (1 - highlightsf);
						float highlightsMask_All = highlightsFive * highlightsFour * highlightsThree;

						float highlightsFinal = highlightsTwo + highlightsOne + highlightsMask_All;

						//shadows Mask
						float shadowsMask = shadows_T - intensityBefore;
						// Mirrors the highlights weight: it is 1 above Shadows_T+50, ramps down to
						// the Shadows fraction at Shadows_T, and equals that fraction below.
						float shadowsT2 = shadows_T + 50 - intensityBefore;
						float shadowsOne = 0f;
						if (shadowsMask > 0) shadowsOne = shadowsf;
						float shadowsTwo = 0f;
						if (shadowsT2 < 0) shadowsTwo = 1;
						float shadowsThree = 0f;
						if (shadowsMask < 0) shadowsThree = 1;
						float shadowsFour = 1 - shadowsTwo;
						float shadowsFive = 1 - shadowsT2 / 50 * (1 - shadowsf);
						float shadowsMask_All = shadowsFive * shadowsFour * shadowsThree;

						float shadowsFinal = shadowsTwo + shadowsOne + shadowsMask_All;

						// The divide and multiply by 255 cancel, so the boost is grad times the
						// amount fraction and every weight above.
						float temp = (grad * t3 / 255f * amountf * 255f * alldarkbright * highlightsFinal * shadowsFinal * muiltColor);

						// Spreading the boost in proportion to each channel's share of the source
						// intensity keeps the pixel's color ratios.
						float tempR = (curSrcR / intensityAfter);
						float tempG = (curSrcG / intensityAfter);
						float tempB = (curSrcB / intensityAfter);

						float addR = temp * tempR;
						float addG = temp * tempG;
						float addB = temp * tempB;

						float finalR = curSrcR + addR;
						float finalG = curSrcG + addG;
						float finalB = curSrcB + addB;

						// Results outside 0 to 255 are clamped, and alpha is taken unchanged from
						// the source.
						byte finalBestR = Utility.ClampToByte(finalR);
						byte finalBestG = Utility.ClampToByte(finalG);
						byte finalBestB = Utility.ClampToByte(finalB);

						inScan = ColorBgra.FromBgra(finalBestB, finalBestG, finalBestR, alpha);

						*dstPtr = inScan;
						++srcPtr;
						++dstPtr;

					}
				}
			}
        }
    }
}
