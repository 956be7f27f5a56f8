using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PaintDotNet;
using PaintDotNet.Effects;
using LanviVio.Norvitra;

namespace LanviVio.Norvitra.Effects
{
	/// <summary>
	/// A luminosity curve control that ignores mouse input.
	/// </summary>
	public class CurveControlLuminosityReadOnly : CurveControlLuminosity
	{
		#region METHODS

		public CurveControlLuminosityReadOnly()
			: base()
		{
		}

		#region "Event Handlers"

		/// <summary>
		/// The base handlers are never called, so the inherited curve editing on move, press,
		/// release and leave never runs.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// No action, the curve cannot be edited.
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// No action, the curve cannot be edited.
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// No action, the curve cannot be edited.
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			// No action, the curve cannot be edited.
		}
		#endregion

		#endregion
	}
}
