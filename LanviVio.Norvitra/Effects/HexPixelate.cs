/*
 * Pixelates into hexagon-like cells. Each coordinate is snapped to the nearer of two rectangular
 * lattices of cell centres, one shifted against the other. OnSetRenderInfo turns the two
 * distortion settings into the shift and aspect of the second lattice and caches the reciprocal
 * spacings. InverseTransform rounds to the nearest point in each lattice and returns whichever is
 * closer. Every pixel in a cell gets the same coordinate.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;
using PaintDotNet.IndirectUI;

using System;
using System.Diagnostics;
using System.Collections.Generic;


namespace LanviVio.Norvitra.Effects
{
	[PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "Pixelate (Hexagon)")]
	public sealed class HexPixelate : WarpEffectBase3
	{
		/// <summary>
		/// √3 and its reciprocal; the vertical lattice spacing is √3 times the horizontal one.
		/// </summary>
		const double sqrt3 = 1.7320508076;
		const double sqrt3R = 0.5773502692;

		double size;
		double sizeR;

		/// <summary>
		/// (1 − Distort) × 0.5: the shift of the second lattice as a fraction of size; 0.5 at
		/// Distort 0 and 0 at Distort 1.
		/// </summary>
		double gridOffset;
		/// <summary>
		/// (1 − Distort2) × √3 scales the vertical shift relative to the horizontal one.
		/// </summary>
		double gridAspect;
		/// <summary>
		/// Reciprocals of the lattice spacing: size across, √3 × size down.
		/// </summary>
		double gridXR;
		double gridYR;

		//Extra precalculated vars.
		double sqrt3Size;

		//////////////////////////////////////////////////////////////////////

		#region Procedures for defining, loading and presenting user interface
		/////////////////////////////////////////////////////////////////////

		public enum PropertyName {
			Size,
			Distort,
			Distort2,
			EdgeBehaviour,
			Quality,
		}
		/////////////////////////////////////////////////////////////////////

		public HexPixelate() :
			base("Pixelate (Hexagon)", LanviVio.Norvitra.Properties.Resources.EdBlank, SubmenuNames.Distort, EffectFlags.Configurable) { }

		/////////////////////////////////////////////////////////////////////

		protected override PropertyCollection OnCreatePropertyCollection() {
			List<Property> props = new List<Property> {
				new Int32Property(PropertyName.Size, 32, 4, 250),
				new DoubleProperty(PropertyName.Distort, 0, 0, 1),
				new DoubleProperty(PropertyName.Distort2, 0, 0, 1),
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
			cui.SetPropertyControlValue(PropertyName.Distort, ControlInfoPropertyNames.DisplayName, "Shape Distortion");
			cui.SetPropertyControlValue(PropertyName.Distort2, ControlInfoPropertyNames.DisplayName, "Shape Distortion 2");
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
			edgeBehaviour = (WarpEdgeBehaviour)newToken.GetProperty<StaticListChoiceProperty>(PropertyName.EdgeBehaviour).Value;
			quality = newToken.GetProperty<Int32Property>(PropertyName.Quality).Value;
			gridOffset = newToken.GetProperty<DoubleProperty>(PropertyName.Distort).Value;
			gridOffset = (1.0 - gridOffset) * 0.5;

			double distort2 = newToken.GetProperty<DoubleProperty>(PropertyName.Distort2).Value;
			gridAspect = (1.0 - distort2) * Math.Sqrt(3);

			sizeR = 1.0 / size;

			gridXR = sizeR;
			gridYR = sizeR * sqrt3R;

			sqrt3Size = sqrt3 * size;
			base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
		}

		/////////////////////////////////////////////////////////////////////
		protected override TransformResults InverseTransform(double x, double y) {
			// Adding 0.5 before truncating rounds to the nearest lattice point for non-negative
			// input. With size 32 and x = 50: 50/32 + 0.5 = 2.06, which gives 2, so scx1 = 64 − 50
			// = 14.
			double scx1 = ((int)(0.5 + x * gridXR)) * size - x;
			double scy1 = ((int)(0.5 + y * gridYR)) * sqrt3Size - y;
			double dist1 = scx1 * scx1 + scy1 * scy1;

			// At Distort 0 and Distort2 0, the offsets are 16 and about 27.7 for size 32: half the
			// spacing on each axis, which puts the second lattice's points midway between the
			// first's.
			double xOff = size * gridOffset;
			double yOff = size * gridOffset * gridAspect;

			double scx1b = ((int)(0.5 + (x - xOff) * gridXR)) * size - x + xOff;
			double scy1b = ((int)(0.5 + (y - yOff) * gridYR)) * sqrt3Size - y + yOff;
			double dist2 = scx1b * scx1b + scy1b * scy1b;

			// On a tie the shifted lattice wins.
			if (dist1 < dist2) {
				return new TransformResults(x + scx1, y + scy1);
			}
			else {
				return new TransformResults(x + scx1b, y + scy1b);
			}
		}

		/////////////////////////////////////////////////////////////////////
		#endregion
	}
}
