/*
 * Applies ordered dithering: in each requested rectangle, every pixel's first three channels are
 * compared with a threshold from a fixed 4x4 matrix and set to 255 or 0. Alpha is copied unchanged
 * from the source.
 */
using System;
using PaintDotNet;
using System.Drawing;
using PaintDotNet.Effects;
using LanviVio.Norvitra.Effects;

namespace LanviVio.Norvitra.DitherOps
{
	[Serializable ]
	public class Magic4Color : DitherOp
	{
		public override unsafe void Render(EffectEnvironmentParameters environmentParameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
		{
			for (int i = startIndex; i < (startIndex + length); i++)
			{
				Rectangle rect = rois[i];
				for (int j = rect.Top; j < rect.Bottom; j++)
				{
					ColorBgra* pointAddress = srcArgs.Surface.GetPointAddress(rect.Left, j);
					ColorBgra* bgraPtr = dstArgs.Surface.GetPointAddress(rect.Left, j);
					for (int k = 0; k < rect.Width; k++)
					{
						ColorBgra bgra = new ColorBgra();
						for (int m = 0; m < 3; m++)
						{
							// A value equal to its threshold becomes 255, so a channel of 100 at
							// row 1, column 1 meets 80 and turns to 255, while 70 there turns to
							// 0.
							int value = (*pointAddress)[m];
							// The threshold comes from a 4x4 matrix tiled by row j and column
							// rect.Left + k, so the tiling is aligned to the image, not the
							// rectangle.
							if (value >= s_BayerPattern[j & 3][(rect.Left + k) & 3])
							{
								bgra[m] = 255;
							}
							else
							{
								bgra[m] = 0;
							}
						}
						bgra.A = pointAddress->A;
						// All four channels are written in one store through the packed value.
						bgraPtr->Bgra = bgra.Bgra;
						pointAddress++;
						bgraPtr++;
					}
				}
			}
		}	

		static int[][] s_BayerPattern = new int[4][]
		{
			new int[] {0,224, 48,208},
			new int[] {176,80,128,96},
			new int[] {192, 32,240,16},
			new int[] {112,144,64,160}
		};			
	}
}
