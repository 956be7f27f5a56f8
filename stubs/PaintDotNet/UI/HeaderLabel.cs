// Stand-in for the host's plug-in API: a section heading for dialogs, its text followed by an
// etched line to the right edge (less RightMargin).
using System.Drawing;
using System.Windows.Forms;

namespace PaintDotNet
{
    public class HeaderLabel : Control
    {
        private int rightMargin;

        public HeaderLabel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            TabStop = false;
        }

        public int RightMargin
        {
            get { return rightMargin; }
            set { rightMargin = value; Invalidate(); }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Point(0, 0), ForeColor);
            int textWidth = string.IsNullOrEmpty(Text) ? 0 : TextRenderer.MeasureText(Text, Font).Width + 2;
            int y = Height / 2;
            int right = Width - rightMargin - 1;
            if (right > textWidth)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, textWidth, y, right, y);
                e.Graphics.DrawLine(SystemPens.ControlLightLight, textWidth, y + 1, right, y + 1);
            }
        }
    }
}
