using System;
using System.Drawing;
using LanviVio.Norvitra;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;
using PaintDotNet;
using PaintDotNet.IndirectUI;

namespace LanviVio.Norvitra.Effects {
	[PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "Splinter")]
	[EffectCategory (EffectCategory.Effect )]
	public class SplinterEffect : Effect 
	{
		public SplinterEffect()
			: base("Splinter", LanviVio.Norvitra.Properties.Resources.CrossBlurEffect_Bitmap, SubmenuNames.Blurs, EffectDirectives.None, true ){
		}

		// Required for Effect Conifiguration
		public override EffectConfigDialog CreateConfigDialog() {
			return new SplinterEffectConfigDialog();   
		}

		public override unsafe void Render(EffectConfigToken parameters,
		       RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length){

			// The token must be a SplinterEffectConfigToken; any other type leaves token null and
			// the next line throws.
			SplinterEffectConfigToken token = parameters as SplinterEffectConfigToken;
			Point[][] pts = token.LinePoints;

			int noPoints = pts.GetLength(0);
			// Each line result has weight 1/noPoints; CombineResults receives it but does not use
			// it.
			double div = 1.0/noPoints;
			
			Surface dst = dstArgs.Surface;
			Surface src = srcArgs.Surface;

			for (int ri = startIndex; ri < startIndex + length; ri++) {
				
				Rectangle rect = rois [ri];
				for (int y = rect.Top; y < rect.Bottom; y++) {
					
					ColorBgra* srcptr = src.GetPointAddress (rect.Left, y);
					ColorBgra* dstptr = dst.GetPointAddress (rect.Left, y);
					
					for (int x = rect.Left; x < rect.Right; x++) {
						
						// A new array is allocated per pixel, one entry per configured line.
						ColorBgra[] lineResults = new ColorBgra[noPoints];
						for (int j = 0; j < noPoints ; j++) {

							Point[]  line = pts[j];
							Point p1  = new Point(x+line[0].X, y+line[0].Y);
							Point p2  = new Point(x+line[line.Length-1].X, y+line[line.Length-1].Y);
							// Each line is treated as in bounds when its first and last points
							// are, which picks the unchecked reader; this holds only if every
							// point lies between those two.
							if (src.Bounds.Contains(p1) && src.Bounds.Contains(p2))
								{
								lineResults[j] = DoLineAverageUnclipped(line,x,y,src);
								}
							else 
								{
								lineResults[j] = DoLineAverage(line,x,y,src);
								}	

							}
							
						// Combine line results
						ColorBgra combined = CombineResults(lineResults,token.BlendMode, div );
						(*dstptr).Bgra = combined.Bgra;
						srcptr++;
						dstptr++;
					}
				}
			}
				
		}

		/// <summary>
		/// Average weights colour by alpha and divides by summed alpha; Lighten and Darken take the
		/// per-channel max or min over non-transparent results and return an opaque colour.
		/// </summary>
		private  ColorBgra CombineResults(ColorBgra[] lineResults,SplinterEffectConfigToken.EffectBlendMode effectBlendMode, double div){

			int totr = 0, totg = 0, totb = 0, tota = 0, totc=0, toto=0;
			if (effectBlendMode == SplinterEffectConfigToken.EffectBlendMode.Average) 
				{
				foreach (ColorBgra bgra in lineResults)
					{
					if (bgra.A > 0)
						{
						totr += bgra.R * bgra.A;
						totg += bgra.G * bgra.A;
						totb += bgra.B * bgra.A;
						tota += bgra.A;
						}
					totc++;
					toto += bgra.A;
					}
				if (toto > 0)
					{
					totb = totb / toto;	
					totg = totg / toto;	
					totr = totr / toto;}
				// Alpha is the plain mean over all lines, transparent ones included.
				tota = tota / totc;
				return ColorBgra.FromBgra((byte)totb, (byte)totg, (byte)totr, (byte)tota);
				}
			else if (effectBlendMode == SplinterEffectConfigToken.EffectBlendMode.Lighten) 
				{
				foreach (ColorBgra bgra in lineResults)
					{
					if (bgra.A > 0)
						{
						if (totr < bgra.R) totr = bgra.R;
						if (totg < bgra.G) totg = bgra.G;
						if (totb < bgra.B) totb = bgra.B;
						}
					}
				return ColorBgra.FromBgr((byte)totb, (byte)totg, (byte)totr);
				}
			else  // Darken
				{
				totr = 255;
				totg= 255;
				totb = 255;
				foreach (ColorBgra bgra in lineResults)
					{
					if (bgra.A > 0)
						{
						if (totr > bgra.R) totr = bgra.R;
						if (totg > bgra.G) totg = bgra.G;
						if (totb > bgra.B) totb = bgra.B;
						}
					}
				return ColorBgra.FromBgr((byte)totb, (byte)totg, (byte)totr);
				}
		}
		
		/// <summary>
		/// Sums are alpha-weighted; toti starts at 1 so a line of all-transparent pixels divides by
		/// 1, not 0.
		/// </summary>
		private unsafe ColorBgra DoLineAverage(Point[] points, int x, int y, Surface src){

			long totr = 0, totg = 0, totb = 0, toto = 0, toti = 1;
			long tota = 0;
			int k = 0;
			foreach (Point p in points) { 
				
				Point pt = new Point(x+p.X, y+p.Y);
				if (src.Bounds.Contains(pt))
				{
					ColorBgra bgra = *src.GetPointAddress(pt.X,pt.Y);
					if (bgra.A> 0)
					{
						totb = totb + bgra.B*bgra.A;
						totg = totg + bgra.G*bgra.A;
						totr = totr + bgra.R*bgra.A;
						toto = toto + bgra.A;
					}
					k++;
					toti = toti+bgra.A;
				}
			}

			totb = totb/toti;
			totg = totg/toti;
			totr = totr/toti;

			// rather than dividing the sums of alphas by 255, we want to normalise based on the proportion
			// of alpha, relative to the number of pixels. E.g. imagine two lines of 244 pixels, perfectly opaque
			// red but both clipped to one pixel.  The resulting pixel should get r=255 but a = 0.5 in that one pixel.
			// no problems if both lines are the same length and fully in the image.....

			tota = toto/k;
			return ColorBgra.FromBgra((byte)totb, (byte)totg, (byte)totr, (byte)tota);
		}

		/// <summary>
		/// Reads pixels without bounds checks, so Render calls this only when both line ends are on
		/// the surface.
		/// </summary>
		private ColorBgra DoLineAverageUnclipped(Point[] points, int x, int y, Surface src){

			long totr = 0, totg = 0, totb = 0, toto = 0, toti = 1;
			long tota = 0;
			int k = 0;
			foreach (Point p in points) { 
				
				Point pt = new Point(x+p.X, y+p.Y);
				
				
				ColorBgra bgra = src.GetPointUnchecked(pt.X,pt.Y);
				if (bgra.A> 0)
				{
					totb = totb + bgra.B*bgra.A;
					totg = totg + bgra.G*bgra.A;
					totr = totr + bgra.R*bgra.A;
					toto = toto + bgra.A;
				}
				k++;
				toti = toti+bgra.A;		
			}

			totb = totb/toti;
			totg = totg/toti;
			totr = totr/toti;

			// rather than dividing the sums of alphas by 255, we want to normalise based on the proportion
			// of alpha, relative to the number of pixels. E.g. imagine two lines of 244 pixels, perfectly opaque
			// red but both clipped to one pixel.  The resulting pixel should get r=255 but a = 0.5 in that one pixel.
			// no problems if both lines are the same length and fully in the image.....

			tota = toto/k;
			return ColorBgra.FromBgra((byte)totb, (byte)totg, (byte)totr, (byte)tota);
		}
	}
}
