/*
 * Holds a fragment effect's settings (point count, angular offset and distance) and turns them
 * into pixel offsets spaced evenly on a circle. PointOffsets computes the offsets lazily and
 * caches them until a setter or Reset discards the cache.
 */
using System;
using PaintDotNet;

namespace LanviVio.Norvitra.Effects
{
    class FragmentEffectConfigToken : PaintDotNet.Effects.EffectConfigToken
    {
        private int pointCount;
        private float pointAngleOffset;
        private int distance;
        /// <summary>
        /// Null means stale; every setter and Reset clear it.
        /// </summary>
        private System.Drawing.Point[] pointOffsets = null;

        public FragmentEffectConfigToken()
        {
            Reset();
        }

        /// <summary>
        /// Copies only the three settings and leaves the cache null, so the offsets are rebuilt on
        /// first use and a clone never shares the source's offset array.
        /// </summary>
        public FragmentEffectConfigToken(FragmentEffectConfigToken token)
        {
            pointCount = token.pointCount;
            pointAngleOffset = token.pointAngleOffset;
            distance = token.distance;
        }

        public override object Clone()
        {
            return new FragmentEffectConfigToken(this);
        }

        public int PointCount
        {
            get
            {
                return pointCount;
            }

            set
            {
                pointCount = value;
                pointOffsets = null;
            }
        }

        /// <summary>
        /// Exposed as hundredths of one angular step, so setting 50 stores 0.5, meaning the first
        /// point is turned half a step.
        /// </summary>
        public int PointAngleOffset
        {
            get
            {
                return (int)Math.Round(pointAngleOffset * 100.0);
            }

            set
            {
                pointAngleOffset = value / 100.0f;
                pointOffsets = null;
            }
        }

        public int Distance
        {
            get
            {
                return distance;
            }

            set
            {
                distance = value;
                pointOffsets = null;
            }
        }

        /// <summary>
        /// Returns the cached array itself, so a caller that modifies it changes what later reads
        /// see.
        /// </summary>
        public System.Drawing.Point[] PointOffsets
        {
            get
            {
                if (pointOffsets == null)
                {
                    recalcPointOffsets();
                }

                return pointOffsets;
            }
        }

        /// <summary>
        /// Spaces pointCount points 2π/pointCount apart, starting pointAngleOffset of a step in, at
        /// radius distance, using -sin for x and -cos for y. With the defaults (4, 0.5, 8) the
        /// first angle is π/4, giving (-6, -6), then (-6, 6) and (6, 6).
        /// </summary>
        private void recalcPointOffsets()
        {
            double angleStep = (Math.PI * 2) / this.pointCount;
            double offsetAngle = this.pointAngleOffset * angleStep;
            this.pointOffsets = new System.Drawing.Point[this.pointCount];

            for (int i = 0; i < this.pointCount; ++i)
            {
                double angle = offsetAngle + (angleStep * i);
                this.pointOffsets[i] = new System.Drawing.Point(
                    (int)Math.Round((this.distance * -Math.Sin(angle)), MidpointRounding.AwayFromZero),
                    (int)Math.Round((this.distance * -Math.Cos(angle)), MidpointRounding.AwayFromZero));
            }
        }

        public void Reset()
        {
            this.pointCount = 4;
            this.pointAngleOffset = 0.5f;
            this.distance = 8;
            this.pointOffsets = null;
        }
    }
}
