// Stand-in for the host's plug-in API: a region (the selection), held as its rectangles.
using System;
using System.Drawing;

namespace PaintDotNet
{
    public sealed class PdnRegion
    {
        private readonly Rectangle[] scans;

        public PdnRegion(Rectangle rect)
        {
            scans = rect.IsEmpty ? new Rectangle[0] : new[] { rect };
        }

        public bool IsVisible(int x, int y)
        {
            foreach (Rectangle r in scans)
                if (r.Contains(x, y)) return true;
            return false;
        }

        public bool IsVisible(float x, float y)
        {
            foreach (Rectangle r in scans)
                if (x >= r.Left && x < r.Right && y >= r.Top && y < r.Bottom) return true;
            return false;
        }

        public Rectangle GetBoundsInt()
        {
            if (scans.Length == 0) return Rectangle.Empty;
            Rectangle b = scans[0];
            foreach (Rectangle r in scans) b = Rectangle.Union(b, r);
            return b;
        }

        public Rectangle[] GetRegionScansInt() => (Rectangle[])scans.Clone();

        /// <summary>The region as a GDI+ Region, for clipping a Graphics.</summary>
        public Region GetRegionReadOnly()
        {
            Region region = new Region(Rectangle.Empty);
            foreach (Rectangle r in scans) region.Union(r);
            return region;
        }
    }
}
