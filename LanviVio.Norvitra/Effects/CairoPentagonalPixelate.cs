/*
 * Pixelates an image into a Cairo pentagonal tiling. OnSetRenderInfo copies size, skew,
 * truncation, edge behaviour and quality from the token into fields and caches the reciprocal of
 * size. It does this before calling the base class. InverseTransform then maps each coordinate to
 * one of five seed points in its square cell: four on the edges, placed by skew, and one at the
 * centre. It returns that seed's coordinates, so every pixel in a region gets the same position.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;
using PaintDotNet.IndirectUI;

using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;


namespace LanviVio.Norvitra.Effects
{
	[PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "Pixelate (Cairo Pentagonal)")]
	public sealed class CairoPentagonalPixelate : WarpEffectBase3
	{
		const double base2X = 0.0;
		const double base2Y = 0.0;

		/// <summary>
		/// Cell edge length in pixels, from the Size property (6 to 250).
		/// </summary>
		double size;
		/// <summary>
		/// Reciprocal of size, so InverseTransform multiplies instead of dividing for each pixel;
		/// size is at least 6, so this is never a division by zero.
		/// </summary>
		double sizeR;

		/// <summary>
		/// Fraction along each cell side where the edge seeds sit, from -0.5 to 1.5.
		/// </summary>
		double skew;
		/// <summary>
		/// Added to the squared distance of the centre seed, so larger values shrink the centre
		/// region and negative values enlarge it.
		/// </summary>
		double truncation;

		//////////////////////////////////////////////////////////////////////

		#region Procedures for defining, loading and presenting user interface
		/////////////////////////////////////////////////////////////////////

		public enum PropertyName {
			Size,
			SkewAngle,
			Truncation,
			EdgeBehaviour,
			Quality,
		}
		/////////////////////////////////////////////////////////////////////

		public CairoPentagonalPixelate() :
			base("Pixelate (Cairo Pentagonal)", LanviVio.Norvitra.Properties.Resources.EdBlank, SubmenuNames.Distort, EffectFlags.Configurable) { }

		/////////////////////////////////////////////////////////////////////

		protected override PropertyCollection OnCreatePropertyCollection() {
			List<Property> props = new List<Property> {
				new Int32Property(PropertyName.Size, 32, 6, 250),
				new DoubleProperty(PropertyName.SkewAngle, 0.33, -0.5, 1.5),
				new DoubleProperty(PropertyName.Truncation, 0.4, -1.0, 2.0),
				StaticListChoiceProperty.CreateForEnum(typeof(WarpEdgeBehaviour), PropertyName.EdgeBehaviour, WarpEdgeBehaviour.Reflect, false),
				new Int32Property(PropertyName.Quality, 2, 1, 5),
			};
			return new PropertyCollection(props);
		}

		/////////////////////////////////////////////////////////////////////

		protected override ControlInfo OnCreateConfigUI(PropertyCollection props) {
			ControlInfo cui = CreateDefaultConfigUI(props);
			cui.SetPropertyControlValue(PropertyName.Size, ControlInfoPropertyNames.DisplayName, "Size");
			cui.SetPropertyControlValue(PropertyName.Size, "UseExponentialScale", true);
			cui.SetPropertyControlValue(PropertyName.SkewAngle, ControlInfoPropertyNames.DisplayName, "Skew");
			cui.SetPropertyControlValue(PropertyName.Truncation, ControlInfoPropertyNames.DisplayName, "Truncation");
			cui.SetPropertyControlValue(PropertyName.EdgeBehaviour, ControlInfoPropertyNames.DisplayName, "Edge Behaviour");
			SetEnumDescriptions(cui, PropertyName.EdgeBehaviour, typeof(WarpEdgeBehaviour));
			cui.SetPropertyControlValue(PropertyName.Quality, ControlInfoPropertyNames.DisplayName, "Quality");
			return cui;
		}

		/////////////////////////////////////////////////////////////////////
		#endregion

		#region Procedures for applying the effect
		/////////////////////////////////////////////////////////////////////

		protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs) {
			Trace.WriteLine("OnSetRenderInfo");
			size = newToken.GetProperty<Int32Property >(PropertyName.Size).Value;
			skew = newToken.GetProperty<DoubleProperty>(PropertyName.SkewAngle).Value;
			truncation = newToken.GetProperty<DoubleProperty>(PropertyName.Truncation).Value;
			edgeBehaviour = (WarpEdgeBehaviour)newToken.GetProperty<StaticListChoiceProperty>(PropertyName.EdgeBehaviour).Value;
			quality = newToken.GetProperty<Int32Property>(PropertyName.Quality).Value;
			// Set after size is read, since InverseTransform depends on the pair staying
			// consistent.
			sizeR = 1.0 / size;
			base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
		}

		/////////////////////////////////////////////////////////////////////
		protected override TransformResults InverseTransform(double x, double y) {
			double tx = x * sizeR;
			double ty = y * sizeR;

			// The cast truncates toward zero, so for negative coordinates x2 and y2 come out
			// negative rather than wrapping into 0..1.
			int ixOut = unchecked((int)tx);
			int iyOut = unchecked((int)ty);

			double x2 = tx - ixOut;
			double y2 = ty - iyOut;

			// For non-negative cells parity is 1 when exactly one index is odd. Those checkerboard
			// cells are mirrored in x, so seeds of adjacent cells line up.
			double parity = (ixOut % 2.0) + (iyOut % 2.0);
			if (parity == 1) {
				x2 = 1.0 - x2;
			}

			// Picks the nearest of four edge seeds placed by skew. For example, 0.33 puts them at
			// (0.33,0), (1,0.33), (0,0.67) and (0.67,1).
			double mx = skew;
			double my = 0.0;
			// Squared distance to the first edge seed starts the search; later seeds replace it
			// only when strictly closer, so ties keep the earlier seed.
			double d = (x2 - skew) * (x2 - skew) + y2 * y2;

			double d1 = (x2 - 1.0) * (x2 - 1.0) + (y2 - skew) * (y2 - skew);
			if (d1 < d) {
				mx = 1.0;
				my = skew;
				d = d1;
			}

			d1 = x2 * x2 + (y2 - 1.0 + skew) * (y2 - 1.0 + skew);
			if (d1 < d) {
				mx = 0.0;
				my = 1.0 - skew;
				d = d1;
			}

			d1 = (x2 - 1.0 + skew) * (x2 - 1.0 + skew) + (y2 - 1.0) * (y2 - 1.0);
			if (d1 < d) {
				mx = 1.0 - skew;
				my = 1.0;
				d = d1;
			}

			// The centre seed competes with a penalty. At the cell centre with skew 0.33, each
			// edge seed is 0.17²+0.5² = 0.2789 away, while the centre scores 0 + 0.4 = 0.4, so the
			// first edge seed wins.
			d1 = (x2 - 0.5) * (x2 - 0.5) + (y2 - 0.5) * (y2 - 0.5);
			d1 += truncation;
			if (d1 < d) {
				mx = 0.5;
				my = 0.5;
			}

			// Undoes the earlier mirroring so the seed is back in unmirrored cell coordinates.
			if (parity == 1) {
				mx = 1.0 - mx;
			}

			// Converts from cell units back to pixels; for example, cell 2 with mx 0.33 and size
			// 32 gives x = 2.33 × 32 = 74.56.
			x = (ixOut + mx) * size;
			y = (iyOut + my) * size;

			return new TransformResults(x, y);
		}

		/////////////////////////////////////////////////////////////////////
		#endregion
	};
}
