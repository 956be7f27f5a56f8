/*
 * Abstract base for dithering operations, each rendering source into destination over a run of
 * rectangles from rois.
 */
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;

namespace LanviVio.Norvitra.Effects {
	public abstract class DitherOp {
		
		public abstract void Render(EffectEnvironmentParameters environmentParameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length);
	}
}
