/*
 * Reworks only the alpha channel of the selected pixels as a Paint.NET effect, leaving each
 * pixel's colour channels as they were. The host gets four properties from
 * OnCreatePropertyCollection and their labels from OnCreateConfigUI. It then calls
 * OnSetRenderInfo, which copies the chosen values into fields, before OnRender passes each region
 * of interest to Render. Render can smooth alpha with a weighted neighbourhood average, whose
 * shape depends on how close the pixel is to the selection's bounding rectangle, and then applies
 * a gamma curve and a linear stretch, clamped to 0–255. PluginSupportInfo supplies the plugin
 * details the host displays, mostly read from assembly attributes.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

namespace AAs_AssistantEffect
{
	public class PluginSupportInfo : IPluginSupportInfo
	{
		public string Author
		{
			get
			{
				return "PluginAuthor";
			}
		}

		public string Copyright
		{
			get
			{
				// Indexing [0] expects the assembly to carry at least one
				// AssemblyCopyrightAttribute; DisplayName below expects the same of
				// AssemblyProductAttribute.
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
				return new Uri("http://plugins.example/index.htm");
			}
		}
	}

	[PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "AA's_Assistant")]
	public class AAs_AssistantEffectPlugin : PropertyBasedEffect
	{
		public static string StaticName
		{
			get
			{
				return "AA's_Assistant";
			}
		}

		public static Image StaticIcon
		{
			get
			{
				return new Bitmap(typeof(AAs_AssistantEffectPlugin), "aasassistant.png");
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
		/// These starting values match the property defaults, but OnSetRenderInfo overwrites all
		/// four before any rendering.
		/// </summary>
		bool Amount1 = true;
		double Amount2 = 2;
		double Amount3 = 2;
		double Amount4 = 1;

		public AAs_AssistantEffectPlugin()
			: base(StaticName, StaticIcon, "Object", EffectFlags.Configurable)
		{
		}

		protected override PropertyCollection OnCreatePropertyCollection()
		{
			List<Property> props = new List<Property>();

			props.Add(new BooleanProperty(PropertyNames.Amount1, true));
			// Sharpness ranges from 1 to 3. Because it is never below 1, 255 / Amount2 never
			// exceeds 255 and the offset computed in Render stays non-negative.
			props.Add(new DoubleProperty(PropertyNames.Amount2, 2.0, 1.0, 3.0));
			// Gamma ranges from 0.5 to 2 and is used as the exponent on normalised alpha.
			props.Add(new DoubleProperty(PropertyNames.Amount3, 2.0, 0.5, 2.0));
			props.Add(new DoubleProperty(PropertyNames.Amount4, 1.0, 0.0, 1.0));

			return new PropertyCollection(props);
		}

		protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
		{
			ControlInfo configUI = CreateDefaultConfigUI(props);

			// The boolean's label is cleared, so the "Soften the edges" description is the only
			// text shown next to the checkbox.
			configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.DisplayName, string.Empty);
			configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.Description, "Soften the edges");
			configUI.SetPropertyControlValue(PropertyNames.Amount2, ControlInfoPropertyNames.DisplayName, "Sharpness");
			configUI.SetPropertyControlValue(PropertyNames.Amount2, ControlInfoPropertyNames.SliderSmallChange, 0.25);
			configUI.SetPropertyControlValue(PropertyNames.Amount2, ControlInfoPropertyNames.SliderLargeChange, 0.05);
			configUI.SetPropertyControlValue(PropertyNames.Amount2, ControlInfoPropertyNames.UpDownIncrement, 0.01);
			configUI.SetPropertyControlValue(PropertyNames.Amount3, ControlInfoPropertyNames.DisplayName, "Gamma");
			configUI.SetPropertyControlValue(PropertyNames.Amount3, ControlInfoPropertyNames.SliderSmallChange, 0.25);
			configUI.SetPropertyControlValue(PropertyNames.Amount3, ControlInfoPropertyNames.SliderLargeChange, 0.05);
			configUI.SetPropertyControlValue(PropertyNames.Amount3, ControlInfoPropertyNames.UpDownIncrement, 0.01);
			configUI.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.DisplayName, "Offset");
			configUI.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.SliderSmallChange, 0.25);
			configUI.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.SliderLargeChange, 0.05);
			configUI.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.UpDownIncrement, 0.01);

			return configUI;
		}

		/// <summary>
		/// Copies the token's values into the fields that Render reads. These calls must happen
		/// before base.OnSetRenderInfo so the fields are current when rendering starts.
		/// </summary>
		protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
		{
			Amount1 = newToken.GetProperty<BooleanProperty>(PropertyNames.Amount1).Value;
			Amount2 = newToken.GetProperty<DoubleProperty>(PropertyNames.Amount2).Value;
			Amount3 = newToken.GetProperty<DoubleProperty>(PropertyNames.Amount3).Value;
			Amount4 = newToken.GetProperty<DoubleProperty>(PropertyNames.Amount4).Value;

			base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
		}

		protected override void OnCustomizeConfigUIWindowProperties(PropertyCollection props)
		{
			// Change the effect's window title in its configuration dialog
			props[ControlInfoPropertyNames.WindowTitle].Value = "AA's_Assistant";
			base.OnCustomizeConfigUIWindowProperties(props);
		}

		protected override void OnRender(Rectangle[] rois, int startIndex, int length)
		{
			if (length == 0)
			{
				return;
			}

			// Handles only the slice rois[startIndex .. startIndex+length-1], so several calls can
			// split the work on one rectangle array.
			for (int i = startIndex; i < startIndex + length; ++i)
			{
				Render(DstArgs.Surface, SrcArgs.Surface, rois[i]);
			}
		}

		void Render(Surface dst, Surface src, Rectangle rect)
		{
			// Uses the bounding box of the selection, so every band test below is against that
			// rectangle even when the selection itself is not rectangular.
			Rectangle selection = this.EnvironmentParameters.GetSelection(src.Bounds).GetBoundsInt();

			for (int y = rect.Top; y < rect.Bottom; ++y)
			{
				for (int x = rect.Left; x < rect.Right; ++x)
				{
					// Only alpha is recomputed; the B, G and R values are copied from the source
					// unchanged.
					ColorBgra newColor = src[x, y];
					double newAlpha = 0;

					// The smoothing branches below are checked in order, and a later match
					// overwrites an earlier one. For example, the pixel at (Left+1, Top+1) matches
					// both the Left+1 column test and the Top+1 row test, and takes the row's
					// result. Every branch reads only pixels inside the bounding rectangle. A
					// pixel that matches no branch keeps newAlpha at 0.
					if (Amount1 == true)
					{
						// Interior pixels use a 5x5 kernel with its corners removed. The inner 3x3
						// weighs 1 on the cross and 0.7 on the diagonals (7.8 in total), and each
						// outer side weighs 0.35+0.5+0.35 (4.8 in total), so dividing by 12.6
						// keeps the weights summing to 1.
						if (x >= selection.Left + 2 && x < selection.Right - 2 && y >= selection.Top + 2 && y < selection.Bottom - 2)
						{
							newAlpha = (0.7 * src[x + 1, y + 1].A +       src[x + 1, y].A + 0.7 * src[x + 1, y - 1].A +
										      src[x,     y + 1].A +       src[x,     y].A +       src[x,     y - 1].A +
										0.7 * src[x - 1, y + 1].A +       src[x - 1, y].A + 0.7 * src[x - 1, y - 1].A +
										0.35 * src[x + 2, y + 1].A + 0.5 * src[x + 2, y].A + 0.35 * src[x + 2, y - 1].A +
										0.35 * src[x + 1, y - 2].A + 0.5 * src[x,     y - 2].A + 0.35 * src[x - 1, y - 2].A +
										0.35 * src[x - 2, y - 1].A + 0.5 * src[x - 2, y].A + 0.35 * src[x - 2, y + 1].A +
										0.35 * src[x - 1, y + 2].A + 0.5 * src[x,     y + 2].A + 0.35 * src[x + 1, y + 2].A) / 12.6;
						}

						// In the second ring in from an edge, only the outer side that faces
						// inward is added: 7.8 + 1.2 = 9.0. This keeps x-2 or y-2 from leaving the
						// rectangle.
						if (x == selection.Left + 1 && y >= selection.Top + 1 && y < selection.Bottom - 1)
						{
							newAlpha = (0.7 * src[x + 1, y + 1].A +       src[x + 1, y].A + 0.7 * src[x + 1, y - 1].A +
										      src[x,     y + 1].A +       src[x,     y].A +       src[x,     y - 1].A +
										0.7 * src[x - 1, y + 1].A +       src[x - 1, y].A + 0.7 * src[x - 1, y - 1].A +
										0.35 * src[x + 2, y + 1].A + 0.5 * src[x + 2, y].A + 0.35 * src[x + 2, y - 1].A) / 9.0;
						}

						if (x + 2 == selection.Right && y - 1 >= selection.Top && y + 1 < selection.Bottom)
						{
							newAlpha = (0.7 * src[x + 1, y + 1].A +       src[x + 1, y].A + 0.7 * src[x + 1, y - 1].A +
										      src[x,     y + 1].A +       src[x,     y].A +       src[x,     y - 1].A +
										0.7 * src[x - 1, y + 1].A +       src[x - 1, y].A + 0.7 * src[x - 1, y - 1].A +
										0.35 * src[x - 2, y - 1].A + 0.5 * src[x - 2, y].A + 0.35 * src[x - 2, y + 1].A) / 9.0;
						}

						if (x >= selection.Left + 1 && x < selection.Right - 1 && y == selection.Top + 1)
						{
							newAlpha = (0.7 * src[x + 1, y + 1].A +    src[x + 1, y].A + 0.7 * src[x + 1, y - 1].A +
										      src[x, y + 1].A +    src[x,     y].A +       src[x,     y - 1].A +
										0.7 * src[x - 1, y + 1].A +    src[x - 1, y].A + 0.7 * src[x - 1, y - 1].A +
										0.35 * src[x - 1, y + 2].A + 0.5 * src[x, y + 2].A + 0.35 * src[x + 1, y + 2].A) / 9.0;
						}

						if (x >= selection.Left + 1 && x < selection.Right - 1 && y == selection.Bottom - 2)
						{
							newAlpha = (0.7 * src[x + 1, y + 1].A +    src[x + 1, y].A + 0.7 * src[x + 1, y - 1].A +
										      src[x, y + 1].A +    src[x,     y].A +       src[x,     y - 1].A +
										0.7 * src[x - 1, y + 1].A +    src[x - 1, y].A + 0.7 * src[x - 1, y - 1].A +
										0.35 * src[x + 1, y - 2].A + 0.5 * src[x, y - 2].A + 0.35 * src[x - 1, y - 2].A) / 9.0;
						}

						// Pixels on an edge, excluding corners, use the 2x3 half of the 3x3
						// kernel: 1+1+1 + 0.7+1+0.7 = 5.4.
						if (x == selection.Left && y >= selection.Top + 1 && y < selection.Bottom - 1)
						{
							newAlpha = (       src[x, y - 1].A +       src[x, y].A +       src[x, y + 1].A +
										0.7 * src[x + 1, y - 1].A + src[x + 1, y].A + 0.7 * src[x + 1, y + 1].A) / 5.4;
						}

						if (x == selection.Right - 1 && y >= selection.Top + 1 && y < selection.Bottom - 1)
						{
							newAlpha = (0.7 * src[x - 1, y - 1].A +       src[x - 1, y].A + 0.7 * src[x - 1, y + 1].A +
										      src[x,     y - 1].A +       src[x,     y].A +       src[x,     y + 1].A) / 5.4;
						}

						if (x >= selection.Left + 1 && x < selection.Right - 1 && y == selection.Top)
						{
							newAlpha = (       src[x - 1, y].A + 0.7 * src[x - 1, y + 1].A + 
										       src[x,     y].A +       src[x,     y + 1].A + 
										       src[x + 1, y].A + 0.7 * src[x + 1, y + 1].A) / 5.4;
						}

						if (x >= selection.Left + 1 && x < selection.Right - 1 && y == selection.Bottom - 1)
						{
							newAlpha = (0.7 * src[x - 1, y - 1].A +       src[x - 1, y].A +
										      src[x,     y - 1].A +       src[x,     y].A + 
										0.7 * src[x + 1, y - 1].A +       src[x + 1, y].A) / 5.4;
						}

						// Corner pixels use a 2x2 block whose diagonal neighbour weighs 0.7:
						// 1+1+1+0.7 = 3.7.
						if (x == selection.Left && y == selection.Top)
						{
							newAlpha = (     src[x, y].A + 
										     src[x, y + 1].A + 
										     src[x + 1, y].A + 
										0.7 * src[x + 1, y + 1].A) / 3.7;
						}

						if (x == selection.Right - 1  && y == selection.Top)
						{
							newAlpha = (     src[x - 1, y].A + 
										0.7 * src[x - 1, y + 1].A +
										     src[x, y].A + 
										     src[x, y + 1].A) / 3.7;
						}

						if (x == selection.Left && y == selection.Bottom - 1)
						{
							newAlpha = (     src[x, y - 1].A + 
										     src[x, y].A + 
										0.7 * src[x + 1, y - 1].A +
										     src[x + 1, y].A) / 3.7;
						}

						if (x == selection.Right - 1  && y == selection.Bottom - 1)
						{
							newAlpha = (0.7 * src[x - 1, y - 1].A +
										     src[x - 1, y].A +
										     src[x, y - 1].A + 
										     src[x, y].A) / 3.7;
						}
					}
					else
					{
						// With smoothing off, each pixel keeps its own alpha before the curve
						// below is applied.
						newAlpha = src[x, y].A;
					}

					// Gamma on normalised alpha. For example, with gamma 2, an alpha of 128
					// becomes 255·(128/255)² ≈ 64.25.
					newAlpha = 255 * Math.Pow((newAlpha / 255), Amount3);
					// The offset scales how much is subtracted after multiplying by sharpness.
					// With offset 1, the full alpha of 255 still maps to exactly 255, because
					// 255·s − (255·s − 255) = 255. With sharpness 2 and offset 1, newBlack is
					// 127.5.
					double newBlack = Amount4 * (255 - 255 / Amount2);

					if (newBlack <= 0)
					{
						newBlack = 0;
					}

					// Continuing the example, 2·64.25 − 127.5 ≈ 1. Anything that reaches 255 or
					// more after gamma is clamped to 255 below, and negative results are clamped
					// to 0.
					newAlpha = Amount2 * newAlpha - newBlack;

					if (newAlpha > 255)
					{
						newAlpha = 255;
					}

					if (newAlpha < 0)
					{
						newAlpha = 0;
					}
					
					// The cast truncates toward zero, so a value of 1.9 stores an alpha of 1.
					newColor.A = (byte)newAlpha;

					dst[x, y] = newColor;
				}
			}
		}
	}
}
