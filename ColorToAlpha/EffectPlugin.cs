/*
 * Makes pixels transparent by testing their hue, saturation and brightness against ranges held in
 * an EffectPluginConfigToken. Pixels inside every enabled range keep their alpha. Pixels outside
 * drop to BaseAlpha, with a linear ramp across the tolerance band. With Feather at zero, Render
 * scores each pixel directly; otherwise RenderAlpha first writes the scores as a gray mask over
 * the whole selection, a Gaussian blur writes that mask into the destination, and Render reads the
 * blurred gray back as alpha. OnSetRenderInfo must run before Render so the blur token and the
 * rebuild flag match the current settings.
 */
namespace ColorToAlpha
{
	using PaintDotNet;
	using PaintDotNet.Effects;
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;
	using static PaintDotNet.UnaryPixelOps;

	public class EffectPlugin : Effect
	{
		static public string StaticName
		{
			get
			{
				return "Color to Alpha";
			}
		}

		/// <summary>
		/// Each read builds a new Bitmap from the resource EffectPluginIcon.png embedded beside
		/// this type, so every caller gets its own instance.
		/// </summary>
		static public Bitmap StaticImage
		{
			get
			{
				return new Bitmap(typeof(EffectPlugin), "EffectPluginIcon.png");
			}
		}

		static public string StaticSubMenuName
		{
			get
			{
				return "Color";
			}
		}
		/// <summary>
		/// Blur applied to the score mask when Feather is above zero; its token is rebuilt by
		/// OnSetRenderInfo with Feather as the radius.
		/// </summary>
		private GaussianBlurEffect blurEffect;
		private PropertyBasedEffectConfigToken blurToken;
		/// <summary>
		/// Gray score mask the size of the source, plus the RenderArgs wrapping it, used as the
		/// blur's source; shared by all render threads and replaced only under lockObject.
		/// </summary>
		private Surface maskSurface;
		private RenderArgs maskArgs;
		/// <summary>
		/// Set by OnSetRenderInfo so the next feathered Render discards a mask built for older
		/// settings; cleared once a new mask exists.
		/// </summary>
		private bool changed;
		/// <summary>
		/// Identity pixel op that copies source to destination unchanged when checkreview is false.
		/// </summary>
		private Identity Nop = new Identity();
		private object lockObject = new object();
		public EffectPlugin()
			: base(EffectPlugin.StaticName, EffectPlugin.StaticImage, EffectPlugin.StaticSubMenuName, EffectFlags.Configurable)
		{
			this.blurEffect = new GaussianBlurEffect();
		}

		public override EffectConfigDialog CreateConfigDialog()
		{
			return new ColorToAlpha();
		}

		/// <summary>
		/// Runs with each new set of settings, before Render. It marks the mask stale and builds a
		/// fresh blur token from the blur's default properties with Radius set to Feather, so the
		/// blur that Render sets up later uses the current radius.
		/// </summary>
		protected override void OnSetRenderInfo(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs)
		{
			this.changed = true;
			EffectPluginConfigToken token = (EffectPluginConfigToken)parameters;
			var properties = blurEffect.CreatePropertyCollection();
			this.blurToken = new PropertyBasedEffectConfigToken(properties);
			blurToken.SetPropertyValue(GaussianBlurEffect.PropertyNames.Radius, token.Feather);
			base.OnSetRenderInfo(parameters, dstArgs, srcArgs);
		}

		/// <summary>
		/// Handles one slice of rois, possibly on several threads at once, each writing only its
		/// own rectangles. There are three paths: a plain copy when checkreview is false, the
		/// mask-and-blur path when Feather is above zero, and a direct per-pixel score otherwise.
		/// Colour always comes from the source.
		/// </summary>
		public override unsafe void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
		{
			EffectPluginConfigToken token = (EffectPluginConfigToken)parameters;
			var feather = token.Feather;
			var Reverse = token.Invert;
			var alpha = token.BaseAlpha;
			var checkreview = token.checkreview;
			Surface dst;
			Surface src;
			if (!checkreview)
			{
				dst = dstArgs.Surface;
				src = srcArgs.Surface;
				this.Nop.Apply(dst, src, rois, startIndex, length);
			}
			else
			{
				// Feathered path. Blurring reads neighbours outside this thread's rectangles, so
				// the score mask must cover the whole selection before any thread blurs.
				if (feather > 0)
				{
					PdnRegion region = base.EnvironmentParameters.GetSelection(srcArgs.Bounds);
					// Render runs on several threads at once: the lock lets only the first one
					// discard and build the mask; the others wait for it and then share it.
					lock (this.lockObject)
					{
						// A mask left from earlier settings is freed so the block below rebuilds
						// it.
						if (this.changed && this.maskSurface != null)
						{
							this.maskSurface.Dispose();
							this.maskSurface = null;
						}
						if (this.maskSurface == null)
						{
							// Scores every scan of the selection in one call, not just rois; the
							// mask holds the raw score as gray, and Render adds the BaseAlpha
							// floor and inversion after blurring.
							Rectangle[] rectangleArray = region.GetRegionScansInt();
							this.maskSurface = new Surface(srcArgs.Size);
							this.maskArgs = new RenderArgs(this.maskSurface);
							this.RenderAlpha(parameters, this.maskSurface, srcArgs, rectangleArray, 0, rectangleArray.Length);
							this.changed = false;
							// Blur reads the mask and writes into dstArgs; this is set up once per
							// mask, inside the lock, so no thread blurs before the mask is
							// complete.
							blurEffect.SetRenderInfo(blurToken, dstArgs, this.maskArgs);
						}
					}
					// Blurs only this thread's rectangles into the destination; the loop below
					// depends on this having finished, because it reads the blurred gray back from
					// the same pixels.
					blurEffect.Render(rois, startIndex, length);
					for (var i = startIndex; i < startIndex + length; i++)
					{
						var rectangle = rois[i];
						for (var k = rectangle.Top; k < rectangle.Bottom; k++)
						{
							var pixelPtr = dstArgs.Surface.GetPointAddressUnchecked(rectangle.Left, k);
							for (var j = rectangle.Left; j < rectangle.Right; j++)
							{
								// The destination pixel still holds blurred gray here, so its red
								// channel is the feathered alpha, while colour is taken from the
								// source.
								var dstpixel = dstArgs.Surface[j, k];
								var A = dstpixel.R;
								var srcpixel = srcArgs.Surface[j, k];
								var R = srcpixel.R;
								var G = srcpixel.G;
								var B = srcpixel.B;
								var alp = (byte)alpha;
								// A nonzero BaseAlpha acts as a floor: with BaseAlpha 40 a blurred
								// 10 becomes 40, while BaseAlpha 0 leaves the value as it is.
								if (alp > 0 && A < alp)
								{
									A = alp;
								}
								// Inversion comes after the floor, so with BaseAlpha 40 the result
								// is at most 215.
								if (Reverse == true)
								{
									A = (byte)(255 - A);
								}
								dstpixel = ColorBgra.FromBgra(B, G, R, A);
								*pixelPtr = dstpixel;
								pixelPtr++;
							}
						}
					}
				}
				else
				{
					// Unfeathered path: each pixel is scored against the ranges and its alpha is
					// scaled by that score, with no state shared between threads.
					var huefrom = token.huefrom;
					var hueto = token.hueto;
					var satfrom = token.satfrom;
					var satto = token.satto;
					var bnessfrom = token.bnessfrom;
					var bnessto = token.bnessto;
					var tolerance = token.Tolerance;
					var hueck = token.Huebox;
					var satck = token.Satbox;
					var bnessck = token.Bnessbox;
					var Override = token.Ovrride;
					for (var i = startIndex; i < startIndex + length; i++)
					{
						var rectangle = rois[i];
						for (var k = rectangle.Top; k < rectangle.Bottom; k++)
						{
							var pixelPtr = dstArgs.Surface.GetPointAddressUnchecked(rectangle.Left, k);
							for (var j = rectangle.Left; j < rectangle.Right; j++)
							{
								var srcpixel = srcArgs.Surface[j, k];
								var R = srcpixel.R;
								var G = srcpixel.G;
								var B = srcpixel.B;
								var A = srcpixel.A;

								// itrance is 1 - BaseAlpha/255, and the alpha factor floor below
								// is 1 - itrance, so BaseAlpha 51 keeps at least 0.2 of the source
								// alpha.
								var itrance = 1f - alpha / 255f;
								var dstpixel = dstArgs.Surface[j, k];
								var hsvr = HsvColor.FromColor(srcpixel.ToColor());
								var h = hsvr.Hue;
								var s = hsvr.Saturation;
								// Hue is in degrees, saturation in percent and brightness is the
								// 0..255 intensity, so each is scaled separately to meet the
								// tolerance, which works in 0..255 units.
								var v = srcpixel.GetIntensityByte();

								if (hueto > 359) hueto = 359;
								float hdist = hueto - huefrom;
								if (hueto < huefrom) hdist += 360;
								float htolerance = tolerance;
								// Hue tolerance is capped at half the arc outside the range, in
								// 0..255 units, so the ramp past each bound covers at most half
								// the gap: for 0..60 the gap is 300 degrees, half is 150, and the
								// cap is 106.25.
								if (tolerance > (((360 - hdist) / 2) * 255 / 360)) htolerance = ((360 - hdist) / 2) * 255 / 360;
								float Switch = 0;
								// Switch is 1 when the range wraps through 0, as in 300..60, and
								// picks the wrapped formulas in the blends below through factors
								// of Switch and 1 - Switch.
								if (huefrom > hueto) Switch = 1;
								// In the wrapped case, hues are rotated so the range starts at 0.
								// For 300..60, hueShift = 60, the range becomes 0..120, h 30 becomes
								// 90 (inside) and h 200 becomes 260 (outside).
								int hueShift = (int)((360 - huefrom) * Switch);
								var hueShifted = h;
								hueShifted += hueShift;
								while (hueShifted > 359) hueShifted = hueShifted - 360;
								var xh1 = 360 - huefrom;
								var xh2 = 360 - hueto;
								var xh3 = 360 - h;
								// In the shifted frame the range starts at 0 and hueShifted is
								// never negative, so only the upper bound needs testing.
								var hueToDistWrapped = hueto + hueShift - hueShifted + 1f - 0.1f;
								float hueInRangeWrapped = 0;
								if (hueToDistWrapped > 0) hueInRangeWrapped = 1;
								// hueToDist and hueFromDist are signed distances inside the upper and
								// lower bounds, in degrees. In the wrapped case, xh1 - xh3 = h - huefrom
								// and xh3 - xh2 = hueto - h.
								var hueToDist = (hueto - h + 1f - 0.1f) * (1 - Switch) + (xh1 - xh3 + 1f - 0.1f) * Switch;
								float hueBelowTo = 0;
								if (hueToDist > 0) hueBelowTo = 1;
								var hueFromDist = (h - huefrom + 1f - 0.1f) * (1 - Switch) + (xh3 - xh2 + 1f - 0.1f) * Switch;
								float hueAboveFrom = 0;
								if (hueFromDist > 0) hueAboveFrom = 1;
								// Wrapped ranges use the shifted-frame test; plain ranges need
								// both bounds.
								var hueInRange = (hueInRangeWrapped * Switch) + (hueBelowTo * hueAboveFrom * (1 - Switch));

								// Adding 0.9 makes each bound inclusive for whole-number values:
								// with satto 80, s 80 gives 0.9 (inside) and s 81 gives -0.1
								// (outside).
								var satToDist = satto - s + 1f - 0.1f;
								float satBelowTo = 0;
								if (satToDist > 0) satBelowTo = 1;
								var satFromDist = s - satfrom + 1f - 0.1f;
								float satAboveFrom = 0;
								if (satFromDist > 0) satAboveFrom = 1;
								var bnessToDist = bnessto - v + 1f - 0.1f;
								float bnessBelowTo = 0;
								if (bnessToDist > 0) bnessBelowTo = 1;
								var bnessFromDist = v - bnessfrom + 1f - 0.1f;
								float bnessAboveFrom = 0;
								if (bnessFromDist > 0) bnessAboveFrom = 1;

								var satInRange = satBelowTo * satAboveFrom;
								var bnessInRange = bnessBelowTo * bnessAboveFrom;
								// Degree distances become 0..255 units to compare with htolerance.
								// When the raw distance plus the tolerance in degrees runs past
								// 359 or below 0, a full turn is removed or added, so the pixel is
								// measured around the other side of the circle.
								var hueToScaled = hueToDist * 255 / 360;
								if (hueToDist - 1 + 0.1f + htolerance * 360 / 255 > 359) hueToScaled = (hueToDist - 1 + 0.1f - 360) * 255 / 360;
								if (hueToDist - 1 + 0.1f + htolerance * 360 / 255 < 0) hueToScaled = (hueToDist - 1 + 0.1f + 360) * 255 / 360;

								// Past a bound the score ramps as 1 - (distance / tolerance) *
								// itrance; otherwise it is the in-range flag. For range 0..60,
								// tolerance 34 (48 degrees), BaseAlpha 0 and hue 350: the from
								// side becomes -10 degrees, -7.08 units, ratio about 0.21 and
								// score about 0.79, while the to side is not past its bound and
								// gives 0.
								float huePastTo = 0; if (hueToScaled < 0) huePastTo = 1; float hueToRatio = -hueToScaled / (htolerance + 0.01f); float hueToRamp = 1 - hueToRatio * itrance; float hueToScore = hueToRamp * huePastTo + hueInRange * (1 - huePastTo);
								var hueFromScaled = hueFromDist * 255 / 360;
								if (hueFromDist - 1 + 0.1f + htolerance * 360 / 255 > 359) hueFromScaled = (hueFromDist - 1 + 0.1f - 360) * 255 / 360;
								if (hueFromDist - 1 + 0.1f + htolerance * 360 / 255 < 0) hueFromScaled = (hueFromDist - 1 + 0.1f + 360) * 255 / 360;

								float huePastFrom = 0; if (hueFromScaled < 0) huePastFrom = 1; float hueFromRatio = -hueFromScaled / (htolerance + 0.01f); float hueFromRamp = 1 - hueFromRatio * itrance; float hueFromScore = hueFromRamp * huePastFrom + hueInRange * (1 - huePastFrom);
								// Taking the larger side score keeps a side that reports 0,
								// because it is not past its bound, from cancelling the ramp on
								// the other side.
								var hueScore = Math.Max(hueToScore, hueFromScore);
								// With the hue check off, every hue counts as fully matching.
								if (!hueck) hueScore = 1;

								// Saturation distances are in percent, so 255/100 brings them to
								// tolerance units: a distance of -10 becomes -25.5.
								var satFromScaled = satFromDist * 255 / 100;
								float satPastFrom = 0; if (satFromScaled < 0) satPastFrom = 1; float satFromRatio = -satFromScaled / (tolerance + 0.01f); float satFromRamp = 1 - satFromRatio * itrance; float satFromScore = satFromRamp * satPastFrom + satInRange * (1 - satPastFrom);
								var satToScaled = satToDist * 255 / 100;
								float satPastTo = 0; if (satToScaled < 0) satPastTo = 1; float satToRatio = -satToScaled / (tolerance + 0.01f); float satToRamp = 1 - satToRatio * itrance; float satToScore = satToRamp * satPastTo + satInRange * (1 - satPastTo);
								// Each enabled check multiplies in, so a pixel must match every
								// enabled channel to keep full alpha; a disabled check passes the
								// earlier score through.
								var hueSatScore = Math.Max(satToScore, satFromScore) * hueScore;
								if (!satck) hueSatScore = hueScore;

								// Brightness is already 0..255, so its distances meet tolerance
								// unscaled.
								float bnessPastFrom = 0; if (bnessFromDist < 0) bnessPastFrom = 1; float bnessFromRatio = -bnessFromDist / (tolerance + 0.01f); float bnessFromRamp = 1 - bnessFromRatio * itrance; float bnessFromScore = bnessFromRamp * bnessPastFrom + bnessInRange * (1 - bnessPastFrom);
								float bnessPastTo = 0; if (bnessToDist < 0) bnessPastTo = 1; float bnessToRatio = -bnessToDist / (tolerance + 0.01f); float bnessToRamp = 1 - bnessToRatio * itrance; float bnessToScore = bnessToRamp * bnessPastTo + bnessInRange * (1 - bnessPastTo);
								var score = Math.Max(bnessFromScore, bnessToScore) * hueSatScore;
								if (!bnessck) score = hueSatScore;

								// Math.Ceiling gives 1 for any score above 0 and 0 otherwise. A
								// partial score is used as it is, while a score of 0 or below has
								// BaseAlpha/255 added; the next line then raises the factor to at
								// least BaseAlpha/255.
								var scoreCeiling = (float)Math.Ceiling(score);
								var alphaFactor = score + (1 - itrance) * (1 - scoreCeiling);
								if (alphaFactor < 1 - itrance) alphaFactor = 1 - itrance;
								// Override ignores the source alpha and scales from fully opaque.
								if (Override) A = 255;
								var newAlpha = A * alphaFactor;
								var alp = (byte)alpha;
								// Same floor and inversion as the feathered path, then clamped to
								// a byte; with BaseAlpha 0 an out-of-range pixel ends at alpha 0.
								if (alp > 0 && newAlpha < alp)
								{
									newAlpha = alp;
								}
								if (Reverse) newAlpha = 255 - newAlpha;
								dstpixel = ColorBgra.FromBgra(B, G, R, Utility.ClampToByte(newAlpha));
								*pixelPtr = dstpixel;
								pixelPtr++;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the score as an opaque gray image into surface, for the feathered path to blur.
		/// It uses the same scoring as Render's direct path but leaves out the BaseAlpha floor and
		/// inversion, which Render applies after the blur.
		/// </summary>
		private unsafe void RenderAlpha(EffectConfigToken parameters,
			Surface surface, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
		{
			EffectPluginConfigToken token = (EffectPluginConfigToken)parameters;
			var huefrom = token.huefrom;
			var hueto = token.hueto;
			var satfrom = token.satfrom;
			var satto = token.satto;
			var bnessfrom = token.bnessfrom;
			var bnessto = token.bnessto;
			var tolerance = token.Tolerance;
			var alpha = token.BaseAlpha;
			// BaseAlpha is raised by one before itrance is worked out, so even at BaseAlpha 0 the
			// factor floor is 1/255 and an opaque out-of-range pixel gives gray 1, not 0.
			alpha = alpha + 1;
			var hueck = token.Huebox;
			var satck = token.Satbox;
			var bnessck = token.Bnessbox;
			var Override = token.Ovrride;
			for (var i = startIndex; i < startIndex + length; i++)
			{
				var rectangle = rois[i];
				for (var k = rectangle.Top; k < rectangle.Bottom; k++)
				{
					var pixelPtr = surface.GetPointAddressUnchecked(rectangle.Left, k);
					for (var j = rectangle.Left; j < rectangle.Right; j++)
					{
						var srcpixel = srcArgs.Surface[j, k];
						var A = srcpixel.A;
						var itrance = 1f - alpha / 255f;
						var hsvr = HsvColor.FromColor(srcpixel.ToColor());
						var h = hsvr.Hue;
						var s = hsvr.Saturation;
						var v = srcpixel.GetIntensityByte();
						if (hueto > 359) hueto = 359;
						float hdist = hueto - huefrom;
						if (hueto < huefrom) hdist += 360;
						float htolerance = tolerance;
						if (tolerance > (((360 - hdist) / 2) * 255 / 360)) htolerance = ((360 - hdist) / 2) * 255 / 360;
						float Switch = 0;
						if (huefrom > hueto) Switch = 1;
						int hueShift = (int)((360 - huefrom) * Switch);
						var hueShifted = h;
						hueShifted += hueShift;
						while (hueShifted > 359) hueShifted = hueShifted - 360;
						var xh1 = 360 - huefrom;
						var xh2 = 360 - hueto;
						var xh3 = 360 - h;
						var hueToDistWrapped = hueto + hueShift - hueShifted + 1f - 0.1f;
						float hueInRangeWrapped = 0;
						if (hueToDistWrapped > 0) hueInRangeWrapped = 1;
						var hueToDist = (hueto - h + 1f - 0.1f) * (1 - Switch) + (xh1 - xh3 + 1f - 0.1f) * Switch;
						float hueBelowTo = 0;
						if (hueToDist > 0) hueBelowTo = 1;
						var hueFromDist = (h - huefrom + 1f - 0.1f) * (1 - Switch) + (xh3 - xh2 + 1f - 0.1f) * Switch;
						float hueAboveFrom = 0;
						if (hueFromDist > 0) hueAboveFrom = 1;
						var hueInRange = (hueInRangeWrapped * Switch) + (hueBelowTo * hueAboveFrom * (1 - Switch));

						var satToDist = satto - s + 1f - 0.1f;
						float satBelowTo = 0;
						if (satToDist > 0) satBelowTo = 1;
						var satFromDist = s - satfrom + 1f - 0.1f;
						float satAboveFrom = 0;
						if (satFromDist > 0) satAboveFrom = 1;
						var bnessToDist = bnessto - v + 1f - 0.1f;
						float bnessBelowTo = 0;
						if (bnessToDist > 0) bnessBelowTo = 1;
						var bnessFromDist = v - bnessfrom + 1f - 0.1f;
						float bnessAboveFrom = 0;
						if (bnessFromDist > 0) bnessAboveFrom = 1;

						var satInRange = satBelowTo * satAboveFrom;
						var bnessInRange = bnessBelowTo * bnessAboveFrom;
						var hueToScaled = hueToDist * 255 / 360;
						if (hueToDist - 1 + 0.1f + htolerance * 360 / 255 > 359) hueToScaled = (hueToDist - 1 + 0.1f - 360) * 255 / 360;
						if (hueToDist - 1 + 0.1f + htolerance * 360 / 255 < 0) hueToScaled = (hueToDist - 1 + 0.1f + 360) * 255 / 360;

						float huePastTo = 0; if (hueToScaled < 0) huePastTo = 1; float hueToRatio = -hueToScaled / (htolerance + 0.01f); float hueToRamp = 1 - hueToRatio * itrance; float hueToScore = hueToRamp * huePastTo + hueInRange * (1 - huePastTo);
						var hueFromScaled = hueFromDist * 255 / 360;
						if (hueFromDist - 1 + 0.1f + htolerance * 360 / 255 > 359) hueFromScaled = (hueFromDist - 1 + 0.1f - 360) * 255 / 360;
						if (hueFromDist - 1 + 0.1f + htolerance * 360 / 255 < 0) hueFromScaled = (hueFromDist - 1 + 0.1f + 360) * 255 / 360;

						float huePastFrom = 0; if (hueFromScaled < 0) huePastFrom = 1; float hueFromRatio = -hueFromScaled / (htolerance + 0.01f); float hueFromRamp = 1 - hueFromRatio * itrance; float hueFromScore = hueFromRamp * huePastFrom + hueInRange * (1 - huePastFrom);
						var hueScore = Math.Max(hueToScore, hueFromScore);
						if (!hueck) hueScore = 1;
						var satFromScaled = satFromDist * 255 / 100;

						float satPastFrom = 0; if (satFromScaled < 0) satPastFrom = 1; float satFromRatio = -satFromScaled / (tolerance + 0.01f); float satFromRamp = 1 - satFromRatio * itrance; float satFromScore = satFromRamp * satPastFrom + satInRange * (1 - satPastFrom);
						var satToScaled = satToDist * 255 / 100;
						float satPastTo = 0; if (satToScaled < 0) satPastTo = 1; float satToRatio = -satToScaled / (tolerance + 0.01f); float satToRamp = 1 - satToRatio * itrance; float satToScore = satToRamp * satPastTo + satInRange * (1 - satPastTo);
						var hueSatScore = Math.Max(satToScore, satFromScore) * hueScore;
						if (!satck) hueSatScore = hueScore;

						float bnessPastFrom = 0; if (bnessFromDist < 0) bnessPastFrom = 1; float bnessFromRatio = -bnessFromDist / (tolerance + 0.01f); float bnessFromRamp = 1 - bnessFromRatio * itrance; float bnessFromScore = bnessFromRamp * bnessPastFrom + bnessInRange * (1 - bnessPastFrom);
						float bnessPastTo = 0; if (bnessToDist < 0) bnessPastTo = 1; float bnessToRatio = -bnessToDist / (tolerance + 0.01f); float bnessToRamp = 1 - bnessToRatio * itrance; float bnessToScore = bnessToRamp * bnessPastTo + bnessInRange * (1 - bnessPastTo);
						var score = Math.Max(bnessFromScore, bnessToScore) * hueSatScore;
						if (!bnessck) score = hueSatScore;

						var scoreCeiling = (float)Math.Ceiling(score);
						var alphaFactor = score + (1 - itrance) * (1 - scoreCeiling);
						if (alphaFactor < 1 - itrance) alphaFactor = 1 - itrance;
						if (Override) A = 255;
						var newAlpha = A * alphaFactor;

						// The score goes into all three colour channels; Render later reads the
						// red channel back after blurring.
						var gray = Utility.ClampToByte(newAlpha);
						var dstpixel = ColorBgra.FromBgra(gray, gray, gray, 255);
						*pixelPtr = dstpixel;
						pixelPtr++;

					}
				}
			}
		}
	}
}
