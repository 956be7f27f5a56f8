/*
 * Base effect dialog that switches to 9-point Segoe UI only if the created font keeps that name,
 * disables instance opacity, and takes the effect's name as its title on load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PaintDotNet;
using PaintDotNet.Effects;

namespace LanviVio.Norvitra {
	public class EdEffectConfigDialog : EffectConfigDialog {

		public EdEffectConfigDialog() {
			var font = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point, 0);
			
			if (font.Name == "Segoe UI")
				Font = font;
			
			EnableInstanceOpacity = false;
		}
		
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			
			if (Effect != null)
				Text = Effect.Name;
		}
	}
}
