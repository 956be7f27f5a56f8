// Stand-in for the host's plug-in API: a region (the selection) held as non-overlapping rectangles.
using System;
using System.Collections.Generic;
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

        public PdnRegion(IEnumerable<Rectangle> rects)
        {
            // Cut each rectangle into rows not already covered, so the scans never overlap.
            var list = new List<Rectangle>();
            foreach (Rectangle r in rects)
            {
                for (int y = r.Top; y < r.Bottom; ++y)
                {
                    int left = r.Left;
                    foreach (Rectangle s in Sorted(list, y))
                    {
                        if (s.Right <= left || s.Left >= r.Right) continue;
                        if (s.Left > left) list.Add(new Rectangle(left, y, s.Left - left, 1));
                        left = Math.Max(left, s.Right);
                    }
                    if (left < r.Right) list.Add(new Rectangle(left, y, r.Right - left, 1));
                }
            }
            scans = list.ToArray();
        }

        private static List<Rectangle> Sorted(List<Rectangle> list, int y)
        {
            List<Rectangle> row = list.FindAll(s => s.Top <= y && y < s.Bottom);
            row.Sort((a, b) => a.Left.CompareTo(b.Left));
            return row;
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
