/*
 * Divides the button face into a 16-pixel arrow strip at the right edge and the rest. A left press
 * in the strip, when a menu is set, opens the menu under the button, skips the normal press
 * handling and raises a flag. OnClick drops one click while that flag is set and clears it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanviVio.Norvitra.Controls
{
    /// <summary>
    /// A button with a drop-down part: a press on the arrow at its right shows its
    /// ContextMenuStrip; a press anywhere else clicks it.
    /// </summary>
    public class SplitButton : Button
    {
        private const int ArrowWidth = 16;
        /// <summary>
        /// Set by OnMouseDown when it opens the menu; read and cleared by OnClick.
        /// </summary>
        private bool menuShown;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (ContextMenuStrip != null && e.Button == MouseButtons.Left && e.X >= Width - ArrowWidth)
            {
                menuShown = true;
                ContextMenuStrip.Show(this, new Point(0, Height));
                return;
            }
            base.OnMouseDown(e);
        }

        protected override void OnClick(EventArgs e)
        {
            if (menuShown)
            {
                menuShown = false;
                return;
            }
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            // For a 75-by-23 button the arrow's centre is (67, 11), so the triangle spans x 63 to
            // 71 and y 9 to 13.
            int x = Width - ArrowWidth / 2, y = Height / 2;
            pevent.Graphics.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
                new[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) });
            pevent.Graphics.DrawLine(SystemPens.ControlDark, Width - ArrowWidth, 4, Width - ArrowWidth, Height - 5);
        }
    }
}
