/*
 * A Paint.NET photo effect that sharpens an image with an unsharp mask, boosts saturation, darkens
 * above a chosen horizon with a fading blue multiply and lightens below it with a growing green
 * color dodge, then multiplies each pixel by itself at a set opacity. OnCreatePropertyCollection
 * and OnCreateConfigUI build and label six controls. OnSetRenderInfo copies the token's values
 * into fields, and OnRender hands each rectangle to Render. Render first writes a radius-1
 * Gaussian blur of src into dst, then reads that blur back per pixel, so the blur pass must come
 * before the pixel loop.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;
using PaintDotNet.IndirectUI;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System;
using System.IO;
using System.Reflection;

namespace LandscapeEffect {
	public class PluginSupportInfo : IPluginSupportInfo {
        public string Author { get { return "ElvoZa"; } }
        public string Copyright { get { return ((AssemblyCopyrightAttribute)GetType().Assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0]).Copyright; } }
		public string DisplayName { get { return ((AssemblyProductAttribute)GetType().Assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product; } }
		public Version Version { get { return GetType().Assembly.GetName().Version; } }
		public Uri WebsiteUri { get { return new Uri("http://www.ElvoZa.com/pdn"); } }
	}
	/// <summary>
	/// This attribute applies to the effect class below and ties it to the support-info type above.
	/// </summary>
	[PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "Landscape")]

    public class LandscapeEffectPlugin : PropertyBasedEffect {
        public static string StaticName { get { return "Sharpen Landscape"; } }
		/// <summary>
		/// Loads the icon as a resource named Landscape.png from this type's assembly, scoped by
		/// the type's namespace; a new Bitmap is built on every access.
		/// </summary>
		public static Image StaticIcon { get { return new Bitmap(typeof(LandscapeEffectPlugin), "Landscape.png"); } }

        public enum PropertyNames {
            Amount1,
            Amount2,
            Amount3,
            Amount4,
            Amount5,
			Amount6
        }

		/// <summary>
		/// These fields mirror the six properties and are overwritten by OnSetRenderInfo before
		/// rendering; Render reads only the Second (vertical) part of Amount1.
		/// </summary>
		Pair<double, double>  Amount1 = Pair.Create(0.0, -0.25);
		int Amount2 = 50;
		int Amount3 = 50;
		int Amount4 = 100;
        int Amount5 = 50;
        int Amount6 = 50;

		/// <summary>
		/// The blend ops are shared across pixels; saturationOp is rebuilt at the start of each
		/// Render call from Amount5.
		/// </summary>
		UserBlendOps.OverlayBlendOp overlayOp = new UserBlendOps.OverlayBlendOp();
		UserBlendOps.ColorDodgeBlendOp dodgeOp = new UserBlendOps.ColorDodgeBlendOp();
		UserBlendOps.MultiplyBlendOp multiplyOp = new UserBlendOps.MultiplyBlendOp();
		UnaryPixelOps.HueSaturationLightness saturationOp;

		public LandscapeEffectPlugin()
            : base(StaticName, StaticIcon, SubmenuNames.Photo, EffectFlags.Configurable) {
        }

        protected override PropertyCollection OnCreatePropertyCollection() {
            List<Property> props = new List<Property>();
            // Amount1 is a 2D point with each axis in -1..1; Render uses its vertical axis as the
            // horizon.
            props.Add(new DoubleVectorProperty(PropertyNames.Amount1, Pair.Create(0.0, 0.0), Pair.Create(-1.00, -1.00), Pair.Create(1.00, 1.00)));
            props.Add(new Int32Property(PropertyNames.Amount2, 50, 0, 100));
			props.Add(new Int32Property(PropertyNames.Amount3, 50, 0, 100));
			// Sharpen goes up to 200, so the unsharp difference can be added at up to twice its
			// strength.
			props.Add(new Int32Property(PropertyNames.Amount4, 100, 0, 200));
			props.Add(new Int32Property(PropertyNames.Amount5, 50, 0, 100));
            props.Add(new Int32Property(PropertyNames.Amount6, 50, 0, 100));
 
            return new PropertyCollection(props);
        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props) {
            ControlInfo configUI = CreateDefaultConfigUI(props);

            // Point slider
            configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.DisplayName, "Position of Horizon");
            configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.SliderLargeChangeX, .25);
            configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.SliderSmallChangeX, .05);
            configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.UpDownIncrementX, .01);
            configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.SliderLargeChangeY, .25);
            configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.SliderSmallChangeY, .05);
            configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.UpDownIncrementY, .01);
            // The source image is aliased as a bitmap and set as the point control's underlay, so
            // the horizon is picked on the picture itself.
            Surface slideSurface = EnvironmentParameters.SourceSurface;
            Bitmap bmp = slideSurface.CreateAliasedBitmap();
			ImageResource imageResource = ImageResource.FromImage(bmp);
			configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.StaticImageUnderlay, imageResource);

			// Changed term names
            configUI.SetPropertyControlValue(PropertyNames.Amount2, ControlInfoPropertyNames.DisplayName, "Sky");
			configUI.SetPropertyControlValue(PropertyNames.Amount3, ControlInfoPropertyNames.DisplayName, "Grass");
			configUI.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.DisplayName, "Sharpen");
            configUI.SetPropertyControlValue(PropertyNames.Amount5, ControlInfoPropertyNames.DisplayName, "Saturation");
			configUI.SetPropertyControlValue(PropertyNames.Amount6, ControlInfoPropertyNames.DisplayName, "Final Multiply Adjustment");

			return configUI;
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs) {
            // Amount1 has no typed getter here, so its untyped Value is cast to the pair type.
            Amount1 = (Pair<double, double>)newToken.GetProperty(PropertyNames.Amount1).Value;
            Amount2 = newToken.GetProperty<Int32Property>(PropertyNames.Amount2).Value;
			Amount3 = newToken.GetProperty<Int32Property>(PropertyNames.Amount3).Value;
			Amount4 = newToken.GetProperty<Int32Property>(PropertyNames.Amount4).Value;
			Amount5 = newToken.GetProperty<Int32Property>(PropertyNames.Amount5).Value;
            Amount6 = newToken.GetProperty<Int32Property>(PropertyNames.Amount6).Value;

            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

		protected override void OnRender(Rectangle[] rois, int startIndex, int length) {

			// An empty batch returns before the loop touches rois.
			if (length == 0) return;

			for (int i = startIndex; i < startIndex + length; ++i) {
				Render(DstArgs.Surface, SrcArgs.Surface, rois[i]);
			}

		}
		
		/// <summary>
		/// The title is set in props before the base call.
		/// </summary>
		protected override void OnCustomizeConfigUIWindowProperties(PropertyCollection props) {
			// Change the effect's window title
			props[ControlInfoPropertyNames.WindowTitle].Value = "ElvoZa's Sharpen Landscape v1.1";
			base.OnCustomizeConfigUIWindowProperties(props);
		}

		private unsafe void Render(Surface dst, Surface src, Rectangle rect) {

			// The gradients span the selection's bounds, not the tile, so tiles rendered
			// separately meet without seams.
			Rectangle roi = EnvironmentParameters.GetSelection(src.Bounds).GetBoundsInt();

			ColorBgra blue = ColorBgra.FromBgr(255, 128, 0);
			ColorBgra green = ColorBgra.FromBgr(0, 128, 0);

			// Amount1.Second runs from -1 to 1 and maps to roi.Top..roi.Bottom; for a 400-pixel
			// selection at the top edge, 0.0 gives horizonY 200.
			int horizonY = roi.Top + (int)Math.Round(((Amount1.Second + 1) / 2) * (roi.Bottom - roi.Top));
			// Saturation runs from 100 to 400; the default Amount5 of 50 gives 250.
			saturationOp = new UnaryPixelOps.HueSaturationLightness(0, 100 + (Amount5 * 3), 0);

			// A blur of src into dst is run for just this rectangle, leaving dst to hold the
			// blurred pixels the loop reads.
			GaussianBlurEffect gblur = new GaussianBlurEffect();
			PropertyCollection pc = gblur.CreatePropertyCollection();
			PropertyBasedEffectConfigToken tok = new PropertyBasedEffectConfigToken(pc);
			tok.SetPropertyValue(GaussianBlurEffect.PropertyNames.Radius, 1);
			gblur.SetRenderInfo(tok, new RenderArgs(dst), new RenderArgs(src));
			gblur.Render(new Rectangle[] { rect }, 0, 1);

			for (int y = rect.Top; y < rect.Bottom; y++) {
				// Unchecked addresses rely on rect lying within both surfaces.
				ColorBgra* srcPtr = src.GetPointAddressUnchecked(rect.Left, y);
				ColorBgra* dstPtr = dst.GetPointAddressUnchecked(rect.Left, y);
				for (int x = rect.Left; x < rect.Right; x++) {
					// Sky tint alpha fades linearly from full at roi.Top to zero at the horizon,
					// scaled by Amount2; half way down with Amount2 = 50 that is 127.5 * 0.5,
					// truncated to 63. The y < horizonY test also keeps the divisor from being zero.
					if (y < horizonY)
						blue.A = (byte)(int)((255 - (255 * (double)(y - roi.Top)) / (horizonY - roi.Top)) * ((double)Amount2 / 100));
					else
						blue.A = 0;

					// Green alpha grows from zero at the horizon to full at roi.Bottom, scaled by
					// Amount3; with horizon 200, bottom 400, y 300 and Amount3 50 that is 127.5 *
					// 0.5, truncated to 63.
					if (y > horizonY)
						green.A = (byte)(int)((255 * ((double)(y - horizonY) / (roi.Bottom - horizonY))) * ((double)Amount3 / 100));
					else
						green.A = 0;

					// After the blur pass dst holds the blurred pixel and src the original. The sum
					// below is original + (original - blurred) * Amount4/100, an unsharp mask; with
					// Amount4 = 100, original 120 and blurred 100 give 140.
					ColorBgra cBlur = *dstPtr;
					ColorBgra cSrc = *srcPtr;
					double red2 = cSrc.R + ((((double)cSrc.R - (double)cBlur.R)) * (Amount4 / 100.0));
					double green2 = cSrc.G + ((((double)cSrc.G - (double)cBlur.G)) * (Amount4 / 100.0));
					double blue2 = cSrc.B + ((((double)cSrc.B - (double)cBlur.B)) * (Amount4 / 100.0));
					// Strong sharpening can push values below 0 or above 255, so each channel is
					// clamped to a byte.
					cBlur.R = Utility.ClampToByte(red2);
					cBlur.G = Utility.ClampToByte(green2);
					cBlur.B = Utility.ClampToByte(blue2);
					*dstPtr = saturationOp.Apply(cBlur);
					*dstPtr = multiplyOp.Apply(*dstPtr, blue);
					*dstPtr = dodgeOp.Apply(*dstPtr, green);

					// Masking
					cBlur = *dstPtr;
					// The pixel is multiplied by a copy of itself at opacity Amount6; the default
					// 50 gives alpha 127, a partial darkening.
					cBlur.A = (byte)(Amount6 * 255.0 / 100.0);
					*dstPtr = multiplyOp.Apply(*dstPtr, cBlur);

					// Both pointers step together so each dst pixel pairs with the src pixel at
					// the same position.
					srcPtr++;
					dstPtr++;
				}
			}

		}

    }

}
