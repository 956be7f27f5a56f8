/*
 * A Paint.NET effect that pulls pixels near a chosen color toward a gray level taken from a
 * blurred copy of the image. OnCreatePropertyCollection and OnCreateConfigUI define and label four
 * integer settings. OnSetRenderInfo copies them into instance fields, so it must run before
 * OnRender, which calls Render once per rectangle. Render builds a brightness lookup table, blurs
 * the rectangle into dst, then builds a per-pixel mask from hue distance, a brightness threshold
 * and a bright-pixel override. It blends each RGB channel of the source toward the table value of
 * the blurred brightness.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;
using PaintDotNet.IndirectUI;

namespace EyeshineEffect
{
	public class PluginSupportInfo : IPluginSupportInfo
	{
        public string Author
        {
            get
            {
                return "Jordan Sample";
            }
        }

        public string Copyright
        {
            get
            {
				// Index 0 relies on the assembly declaring exactly this attribute; the same holds
				// for the product attribute below.
				return ((AssemblyCopyrightAttribute)this.GetType().Assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0]).Copyright;
			}
        }

        public string DisplayName
        {
            get
            {
                return ((AssemblyProductAttribute)this.GetType().Assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product;
            }
        }

        public Version Version
        {
            get
            {
                return this.GetType().Assembly.GetName().Version;
            }
        }

        public Uri WebsiteUri
        {
            get
            {
                return new Uri("http://www.getpaint.net/redirect/plugins.html");
            }
        }
	}

	[PluginSupportInfo(typeof(PluginSupportInfo), DisplayName="Eyeshine")]

    public class EyeshineEffectPlugin : PropertyBasedEffect
    {
		public static string StaticName
        {
            get
            {
                return "Eyeshine Removal";
            }
        }

        public static Image StaticIcon
        {
            get
            {
                // The icon is an embedded resource whose name is resolved relative to this type's
                // namespace.
                return new Bitmap(typeof(EyeshineEffectPlugin), "eyeshine icon.png");
            }
        }

        public enum PropertyNames
        {
			Amount1,
			Amount2,
			Amount3,
			Amount4
        }

		/// <summary>
		/// These start at defaults and are overwritten by OnSetRenderInfo before any render.
		/// </summary>
		ColorBgra Amount1 = ColorBgra.FromBgr(0, 0, 0);
		int Amount2 = 80;
		int Amount3 = 10;
		int Amount4 = 2;

        public EyeshineEffectPlugin()
            : base(StaticName, StaticIcon, SubmenuNames.Photo, EffectFlags.Configurable)
        {
        }

		protected override PropertyCollection OnCreatePropertyCollection()
        {
			List<Property> props = new List<Property>();

			// The default is the primary color forced opaque; the 0 to 0xffffff range covers every
			// 24-bit RGB value.
			props.Add(new Int32Property(PropertyNames.Amount1, 
                ColorBgra.ToOpaqueInt32(ColorBgra.FromBgra(base.EnvironmentParameters.PrimaryColor.B, base.EnvironmentParameters.PrimaryColor.G, base.EnvironmentParameters.PrimaryColor.R, 255)), 0, 0xffffff));
			props.Add(new Int32Property(PropertyNames.Amount2, 80, 0, 100));
			props.Add(new Int32Property(PropertyNames.Amount3, 10, 0, 100));
			props.Add(new Int32Property(PropertyNames.Amount4, 2, 0, 10));

            return new PropertyCollection(props);
        }

		protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
			ControlInfo configUI = CreateDefaultConfigUI(props);

			configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.DisplayName, "Color to Fix");
			configUI.SetPropertyControlType(PropertyNames.Amount1, PropertyControlType.ColorWheel);

			configUI.SetPropertyControlValue(PropertyNames.Amount2, ControlInfoPropertyNames.DisplayName, "Black Level");
			configUI.SetPropertyControlValue(PropertyNames.Amount3, ControlInfoPropertyNames.DisplayName, "White Level");
			configUI.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.DisplayName, "Smoothing");

            return configUI;
        }

		protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
		{
			Amount1 = ColorBgra.FromOpaqueInt32(newToken.GetProperty<Int32Property>(PropertyNames.Amount1).Value);

			Amount2 = newToken.GetProperty<Int32Property>(PropertyNames.Amount2).Value;
			Amount3 = newToken.GetProperty<Int32Property>(PropertyNames.Amount3).Value;
			Amount4 = newToken.GetProperty<Int32Property>(PropertyNames.Amount4).Value;

			base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
		}

		protected override void OnRender(Rectangle[] rois, int startIndex, int length)
		{
			for (int i = startIndex;i < startIndex + length;++i)
			{
				Render(DstArgs.Surface, SrcArgs.Surface, rois[i]);
			}
		}

		unsafe private void Render(Surface dst, Surface src, Rectangle rect)
        {
			const int baseOffset = 0;
			int baseRange = 80;
			const int glassRange = 10;

			ColorBgra curColor = Amount1;

			HsvColor curHsv = HsvColor.FromColor(curColor.ToColor());

			int baseHue = curHsv.Hue;

			int baseSat = curHsv.Saturation;


			// The average of pure red (255,0,0) is 85, giving a threshold of 10 after the
			// subtraction below.
			double baseBri = (curColor.R + curColor.G + curColor.B) / 3.0;
			baseBri -= 75;
			baseBri -= baseOffset;

			// With baseRange 80, the half-width is 40 degrees on each side of the target hue.
			double hueRange = baseRange / 2;

			// Saturations 5 to 9 widen the hue band; saturation 7 adds -(7-10)*20 = 60, giving
			// hueRange 100.
			if (baseSat < 10 && baseSat >= 5)
			{
				hueRange += -((baseSat - 10) * 20);
			}

			double levels = - Amount2;
			double lightBoost = 1.0f;
			int sourceLow = 210;

			// Black Level 95 clamps levels to -90 and sets lightBoost to (100-95+30)/40 = 0.875.
			if (Amount2 > 90)
			{
				levels = -90;
				lightBoost = (100 - Amount2 + 30) / 40.0;
			}

			// White Level 10 scales inputs by 1.1, so bright values reach the 2550 cap sooner.
			double stretch = (Amount3 / 100.0) + 1.0;

			// The table is indexed by brightness times ten, so 0 to 2550 covers averages 0.0 to
			// 255.0.
			int[] values = new int[2551];

			for (int x = 0; x < 2551; x++)
			{
				double diff = 1.0f - levels / 100.0f;

				// Levels is never positive here; Black Level 80 gives an exponent of 1/(1-0.8) =
				// 5, and 0 gives 1.
				if (levels < 0)
				{
					diff = 1.0f / (1.0f - -levels / 100.0f);
				}

				double a = x;

				a *= lightBoost;
				a *= stretch;
				if (a > 2550)
				{
					a = 2550;
				}

				// An exponent above 1 darkens midtones: a = 1275 with exponent 5 gives 2550 *
				// 0.5^5 ≈ 79.
				a = 2550 * Math.Pow(a / 2550, diff);

				values[x] = (int)a;
			}

			int radius = Amount4;

			// The blur writes its result into dst for this rectangle, and the pixel loop reads it
			// back as blurColor before overwriting it.
			GaussianBlurEffect blurEffect = new GaussianBlurEffect();
			PropertyCollection retinaProps = blurEffect.CreatePropertyCollection();
            PropertyBasedEffectConfigToken retinaParameters = new PropertyBasedEffectConfigToken(retinaProps);
			retinaParameters.SetPropertyValue(GaussianBlurEffect.PropertyNames.Radius, radius);
            blurEffect.SetRenderInfo(retinaParameters, new RenderArgs(dst), new RenderArgs(src));
			blurEffect.Render(new Rectangle[1] {rect}, 0, 1);

			for (int y = rect.Top; y < rect.Bottom; y++)
			{
				ColorBgra* srcPtr = src.GetPointAddressUnchecked(rect.Left, y);
				ColorBgra* dstPtr = dst.GetPointAddressUnchecked(rect.Left, y);

				for (int x = rect.Left; x < rect.Right; x++)
				{
					// get pixels
					ColorBgra srcColor = *srcPtr;
					ColorBgra blurColor = *dstPtr;

					byte r1 = srcColor.R;
					byte g1 = srcColor.G;
					byte b1 = srcColor.B;
					byte a1 = srcColor.A;

					double srcBri = (r1 + g1 + (double)b1) / 3;

					double mask;

					HsvColor inputHsv = HsvColor.FromColor(srcColor.ToColor());

					int inputHue = inputHsv.Hue;
				
					// The difference lies between -360 and 360, and adding 360 moves negative
					// values into the positive range.
					inputHue -= baseHue;

					if (inputHue > 360)
					{
						inputHue -= 360;
					}
				
					if (inputHue < 0)
					{
						inputHue += 360;
					}

					// Color range
					mask = 1.0f;

					// With hueRange 40 and glassRange 10, hues 310 to 319 ramp from 0.1 to 1.0,
					// since (h-309)/10.
					if (inputHue >= 360 - hueRange - glassRange && inputHue < 360 - hueRange)
					{
						mask = (inputHue - (360 - hueRange - (glassRange + 1))) / glassRange;
					}

					// Hues 41 to 50 fall off as -(h-50)/10, from 0.9 down to 0.
					if (inputHue > hueRange && inputHue <= hueRange + glassRange)
					{
						mask = -(inputHue - hueRange - (glassRange)) / glassRange;
					}

					// Hues 51 to 309 lie outside the band and its ramps, so they are left
					// unchanged.
					if (inputHue > hueRange + glassRange && inputHue < 360 - hueRange - glassRange)
					{
						mask = 0.0f;
					}

					// A near-gray target has no meaningful hue, so every hue qualifies and only
					// the brightness gate applies.
					if (curHsv.Saturation < 5)
					{
						mask = 1;
					}

					double briMask = 1.0f;
					// Brightness.

					if (srcBri >= baseBri && srcBri < baseBri + 25)
					{
						briMask = (srcBri - baseBri) / 25.0;
					}

					if (srcBri < baseBri)
					{
						briMask = 0.0f;
					}

					mask *= briMask;

					// Source
					double srcMask = 0.0f;

					// Pixels averaging above 210 ramp to full strength at 220 and override a
					// smaller color mask, which catches bright reflections whatever their hue.
					if (srcBri > sourceLow && srcBri < sourceLow + 10)
					{
						srcMask = (srcBri - sourceLow) / 10;
					}

					if (srcBri >= sourceLow + 10)
					{
						srcMask = 1.0f;
					}

					if (srcMask > mask)
					{
						mask = srcMask;
					}


					double blurBri = (blurColor.R + blurColor.G + blurColor.B) / 3.0;

					// blurBri is at most 255, so the index stays within 0 to 2550.
					int blurBriInt = (int)(blurBri * 10);

					// For example, blurBri 127.5 gives index 1275, a table value near 79, and a
					// newBri of about 7.9.
					double newBri = values[blurBriInt] * 0.1;

					// A mask of 1 replaces the channel with newBri and 0 keeps the source; alpha
					// is carried over unchanged.
					r1 = (byte)Utility.Lerp(r1, newBri, mask);
					g1 = (byte)Utility.Lerp(g1, newBri, mask);
					b1 = (byte)Utility.Lerp(b1, newBri, mask);

					srcColor = ColorBgra.FromBgra(b1, g1, r1, a1);

					*dstPtr = srcColor;

					++srcPtr;
					++dstPtr;
				}
			}
		}
    }
}
