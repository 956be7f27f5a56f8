using System;

namespace LanviVio.Norvitra.Effects
{
    /// <summary>
    /// Cellular (Worley) noise: one random feature point in each unit cell, placed by a hash of
    /// the cell and the seed; a test point's distance to the nearest feature point.
    /// </summary>
    public static class CellNoise
    {
        public class CellData
        {
            public double testX;
            public double testY;
            public uint seed;
            /// <summary>
            /// Distance to the nearest feature point, in cell units.
            /// </summary>
            public double distance;
        }

        public static void CalculateCellData(CellData data)
        {
            int cx = (int)Math.Floor(data.testX), cy = (int)Math.Floor(data.testY);
            double best = double.MaxValue;
            for (int j = cy - 1; j <= cy + 1; ++j)
            {
                for (int i = cx - 1; i <= cx + 1; ++i)
                {
                    uint h = Hash((uint)i, (uint)j, data.seed);
                    double px = i + (h & 0xffff) / 65536.0;
                    double py = j + (h >> 16) / 65536.0;
                    double dx = px - data.testX, dy = py - data.testY;
                    best = Math.Min(best, dx * dx + dy * dy);
                }
            }
            data.distance = Math.Sqrt(best);
        }

        private static uint Hash(uint x, uint y, uint seed)
        {
            unchecked
            {
                uint h = x * 374761393u + y * 668265263u + seed * 2246822519u;
                h = (h ^ (h >> 13)) * 1274126177u;
                return h ^ (h >> 16);
            }
        }
    }
}
