using System;
using System.Drawing;

namespace LanviVio.Norvitra.Effects
{
    /// <summary>
    /// Splinter's settings, as Fragment's: PointCount lines from the pixel, turned by
    /// PointAngleOffset hundredths of the step between them, Distance pixels long, and how the
    /// lines' averages combine. The lines' points are computed on demand and cached until a
    /// setting changes.
    /// </summary>
    class SplinterEffectConfigToken : PaintDotNet.Effects.EffectConfigToken
    {
        public enum EffectBlendMode
        {
            Average,
            Lighten,
            Darken,
        }

        private int pointCount;
        private float pointAngleOffset;
        private int distance;
        private EffectBlendMode blendMode;

        /// <summary>
        /// Null means stale; every setter clears it.
        /// </summary>
        private Point[][] linePoints = null;

        public SplinterEffectConfigToken()
        {
            Reset();
        }

        public SplinterEffectConfigToken(SplinterEffectConfigToken token)
        {
            pointCount = token.pointCount;
            pointAngleOffset = token.pointAngleOffset;
            distance = token.distance;
            blendMode = token.blendMode;
        }

        public override object Clone()
        {
            return new SplinterEffectConfigToken(this);
        }

        public int PointCount
        {
            get { return pointCount; }
            set { pointCount = value; linePoints = null; }
        }

        /// <summary>
        /// Stored as a fraction of one angle step and exposed in hundredths.
        /// </summary>
        public int PointAngleOffset
        {
            get { return (int)Math.Round(pointAngleOffset * 100.0); }
            set { pointAngleOffset = value / 100.0f; linePoints = null; }
        }

        public int Distance
        {
            get { return distance; }
            set { distance = value; linePoints = null; }
        }

        public EffectBlendMode BlendMode
        {
            get { return blendMode; }
            set { blendMode = value; }
        }

        /// <summary>
        /// One array of offsets per line, from the pixel itself (0, 0) out to Distance.
        /// </summary>
        public Point[][] LinePoints
        {
            get
            {
                if (linePoints == null)
                {
                    double angleStep = (Math.PI * 2) / pointCount;
                    double offsetAngle = pointAngleOffset * angleStep;
                    linePoints = new Point[pointCount][];
                    for (int i = 0; i < pointCount; ++i)
                    {
                        double angle = offsetAngle + angleStep * i;
                        linePoints[i] = new Point[distance + 1];
                        // Angle 0 points straight up, as in Fragment and the preview.
                        for (int t = 0; t <= distance; ++t)
                        {
                            linePoints[i][t] = new Point(
                                (int)Math.Round(t * -Math.Sin(angle), MidpointRounding.AwayFromZero),
                                (int)Math.Round(t * -Math.Cos(angle), MidpointRounding.AwayFromZero));
                        }
                    }
                }
                return linePoints;
            }
        }

        /// <summary>
        /// Defaults: a cross of four lines, 8 pixels long, averaged.
        /// </summary>
        public void Reset()
        {
            pointCount = 4;
            pointAngleOffset = 0f;
            distance = 8;
            blendMode = EffectBlendMode.Average;
            linePoints = null;
        }
    }
}
