/*
 * Implements a symmetric nearest-neighbour smoothing filter. OnSetRenderInfo copies the Radius
 * property into a field, and OnRender reads that field. For each pixel, neighbour pairs that sit
 * opposite each other around it in a square window are compared with the centre. The colour nearer
 * to the centre is taken from each pair, or the centre itself on a tie or when both are far. The
 * mean of these colours is then averaged with the centre.
 */
using System.Collections.Generic;
using System.Drawing;
using LanviVio.Norvitra;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;
using PaintDotNet;
using PaintDotNet.IndirectUI;

namespace LanviVio.Norvitra.Effects {
	[PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "Simplify")]
	public class SymmetricNearestNeighbourEffect: PropertyBasedEffect
	{
		public static string StaticName
		{
			get
			{
				return "Simplify";
			}
		}

		public SymmetricNearestNeighbourEffect():base(StaticName, LanviVio.Norvitra.Properties.Resources.EdBlank, SubmenuNames.Blurs, EffectFlags.Configurable)
		{
		}

		public enum PropertyName
		{
			Radius = 0
		}

		protected override PropertyCollection OnCreatePropertyCollection()
		{
			List<Property> props = new List<Property>();

			// Radius defaults to 2 and ranges from 1 to 5.
			props.Add(new Int32Property(PropertyName.Radius, 2, 1, 5));

			return new PropertyCollection(props);
		}

		protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
		{
			ControlInfo configUi = CreateDefaultConfigUI(props);
			
			configUi.SetPropertyControlValue(PropertyName.Radius, ControlInfoPropertyNames.DisplayName, "Radius");

			configUi.SetPropertyControlValue(PropertyName.Radius, ControlInfoPropertyNames.UpDownIncrement, 1);
			configUi.SetPropertyControlValue(PropertyName.Radius, ControlInfoPropertyNames.SliderSmallChange, 1);
			configUi.SetPropertyControlValue(PropertyName.Radius, ControlInfoPropertyNames.SliderLargeChange, 1);
			configUi.SetPropertyControlValue(PropertyName.Radius, ControlInfoPropertyNames.Description, "This effect is relatively subtle when applied once. For best results, apply multiple (≥4) times");

			return configUi;
		}

		

		protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
		{
			// This must run before OnRender, which reads radius without checking it.
			radius = newToken.GetProperty<Int32Property>(PropertyName.Radius).Value;
			base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
		}

		/// <summary>
		/// Shared between OnSetRenderInfo and OnRender.
		/// </summary>
		private int radius;

		protected override unsafe void OnRender(Rectangle[] renderRects, int startIndex, int length)
		{
			Surface src = SrcArgs.Surface;
			for (int ri = startIndex; ri < startIndex + length; ri++)
			{
				Rectangle rect = renderRects[ri];
				for (int y = rect.Top; y < rect.Bottom; y++)
				{
					ColorBgra *dstptr = DstArgs.Surface.GetPointAddress(rect.Left, y);
					for (int x = rect.Left; x < rect.Right; x++)
					{
						double totb = 0;
						double totg = 0;
						double totr = 0;
						double toto = 0;
						int count = 0;
						ColorBgra a = src[x, y];
						// Rows run only from -radius to 0, and on row 0 only negative i is used,
						// so each opposite pair is visited once. With radius 1 that gives three
						// pairs on row -1 and one pair on row 0, so four pairs for eight
						// neighbours.
						for (int j = -radius; j <= 0; j++)
						{
							int yy1 = y + j;
							int yy2 = y - j;
						
							for (int i = -radius; i <= radius; i++)
							{
								//We check the combination below so that the centre pixel
								//is not double processed by the combinations
								//we check for, 0, radius/-radius and radius/0....etc.
								if (j!=0 || i < 0) 
								{
									int x1 = x + i;
									int x2 = x - i;

									// A pair is dropped and not counted when either point fails
									// IsVisible, so pixels near the edges average over fewer
									// pairs.
									if ( src.IsVisible(x1, yy1) && src.IsVisible(x2, yy2))
									{
										ColorBgra b = src[x1, yy1];
										ColorBgra c = src[x2, yy2];
								
										int dab = ColorDistance(b, a);
										int dac = ColorDistance(c, a );

										// The distances are squared, and a tie or both exceeding
										// 15000 adds the centre colour for this pair.
										if (dab == dac || (dab > 15000 && dac > 15000))
										{
									
											totb += a.B;
											totg += a.G;
											totr += a.R;
											toto += a.A;
										}
										else if (dab < dac)
										{
											totb += b.B;
											totg += b.G;
											totr += b.R;
											toto += b.A;
										}
										else
										{
											totb += c.B;
											totg += c.G;
											totr += c.R;
											toto += c.A;
										}
										count++;
									}     
								}
							}
						}

						// normalize weights
						if (count > 1)
						{
							// This turns the sums into a mean over the counted pairs. With one
							// pair, dividing by 1 would change nothing.
							double nrm = 1.0 / count;
							totb *= nrm; totg *= nrm; totr *= nrm; toto *= nrm;
						}

						// stamp
						if (count > 0)
						{
							(*dstptr).B = (byte)(((a.B + totb)*0.5)+0.5);
							(*dstptr).G = (byte)(((a.G + totg)*0.5)+0.5);
							(*dstptr).R = (byte)(((a.R + totr)*0.5)+0.5);
							(*dstptr).A = (byte)(((a.A + toto)*0.5)+0.5);

						}

                   
						// When no pair was counted the destination pixel keeps what it held.
						// Otherwise each channel is the rounded mean of centre and average, so a B
						// of 100 with an average of 151 gives 251*0.5+0.5 = 126.
						dstptr++;
					}
				}
			}
		}

		/// <summary>
		/// Returns the squared RGB distance with alpha ignored. The largest value is 3*255*255 =
		/// 195075, which fits an int.
		/// </summary>
		private int ColorDistance(ColorBgra colA, ColorBgra colB)
		{
			int dB = colA.B - colB.B;
			int dG = colA.G - colB.G;
			int dR = colA.R - colB.R;
		
			
			return dB*dB + dG*dG + dR*dR;
		}	 
	}
}
