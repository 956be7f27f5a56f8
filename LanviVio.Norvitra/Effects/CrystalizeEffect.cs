/*
 * Re-renders an image as a mosaic of irregular cells: every pixel takes the colour of the source
 * pixel at the centre of the nearest cell, and one pseudo-random centre sits inside each square of
 * a grid whose side is the Size setting. OnSetRenderInfo copies the settings into fields and
 * builds the sub-pixel sample offsets, and OnRender then reads those fields. For each sample,
 * OnRender calls noise2D, which tries the sample's own grid square and any neighbour that could
 * hold a nearer centre through AddSamples, which places each centre with Hash2D. Shape picks the
 * distance measure and Quality the number of samples averaged per pixel.
 */
using System;
using System.Collections.Generic;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;
using System.Drawing;
using PaintDotNet.IndirectUI;
using System.Reflection;
using System.ComponentModel;
using LanviVio.Norvitra.Properties;

namespace LanviVio.Norvitra.Effects
{
    [PaintDotNet.PluginSupportInfo(typeof(LanviVio.Norvitra.PluginSupportInfo), DisplayName = "Crystalize")]
    public sealed class CrystalizeEffect : PropertyBasedEffect
    {
        public static string StaticName
        {
            get
            {
                return "Crystalize";
            }
        }

        public static Image StaticImage
        {
            get
            {
                return Resources.EdBlank;
            }
        }

        #region Enums

        public enum PropertyName
        {
            Size,
            Seed,
            Quality,
            Shape,
        }

        public enum DistanceMeasureType
        {
            [Description("Standard")]
            Euclidean = 1,
            [Description("Platelet")]
            Manhattan = 3,
        }

        #endregion

        /// <summary>
        /// Maps a uint into [0, 1) as 1 / 2^32; adding 0.5 before scaling, as AddSamples does,
        /// keeps the result strictly between 0 and 1, so a centre never lands on its square's
        /// border.
        /// </summary>
        private const double seedFactor = 1.0 / (uint.MaxValue + 1.0);

        /// <summary>
        /// Drawn once per instance in the constructor, so the same settings can still give a
        /// different pattern in another instance; seed2 is added to it in OnRender.
        /// </summary>
        private int seed;
        /// <summary>
        /// The Seed setting times a large odd constant, set in OnSetRenderInfo, so each Reseed
        /// click moves the hash offset far from the previous one.
        /// </summary>
        private int seed2;
        private int size;
        private int quality;
        /// <summary>
        /// Sub-pixel offsets from GetAAPoints, quality squared of them; OnRender averages one
        /// source sample per offset.
        /// </summary>
        private List<PointF> aaPoints;
        private DistanceMeasureType distanceMetric;

        /// <summary>
        /// Scratch record shared by OnRender, noise2D and AddSamples: the caller fills testX/testY
        /// in cell units, seed and distanceMetric, and the search leaves the nearest centre, its
        /// distance D and its seeded hash Id.
        /// </summary>
        private class CellData
        {
            public double testX;
            public double testY;
            /// <summary>
            /// Smallest distance found so far in the distanceMetric measure (squared for
            /// Euclidean); each noise2D call resets it.
            /// </summary>
            public double D;
            public double cellCenterX;
            public double cellCenterY;
            public uint Id;
            public uint seed;
            public DistanceMeasureType distanceMetric = DistanceMeasureType.Euclidean;
        }

        public CrystalizeEffect()
            : base(StaticName, StaticImage, SubmenuNames.Distort, EffectFlags.Configurable)
        {
            Random r = new Random();
            seed = r.Next();
        }

        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();
            // Size is the grid square's side in pixels (2 to 250, default 8), Quality the samples
            // per axis (1 to 5, default 2), and Seed runs 0 to 255.
            props.Add(new Int32Property(PropertyName.Size, 8, 2, 250));
            props.Add(StaticListChoiceProperty.CreateForEnum(typeof(DistanceMeasureType),
                    PropertyName.Shape, DistanceMeasureType.Euclidean, false));
            props.Add(new Int32Property(PropertyName.Quality, 2, 1, 5));
            props.Add(new Int32Property(PropertyName.Seed, 0, 0, 255));

            return new PropertyCollection(props);
        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo configUI = CreateDefaultConfigUI(props);

            configUI.SetPropertyControlValue(PropertyName.Size,
                ControlInfoPropertyNames.DisplayName, "Size");
            configUI.SetPropertyControlValue(PropertyName.Size,
                "UseExponentialScale", true);
            configUI.SetPropertyControlValue(PropertyName.Shape,
                ControlInfoPropertyNames.DisplayName, "Shape");
            // Shows each Shape choice by its Description text rather than its identifier.
            SetEnumDescriptions(configUI, PropertyName.Shape, typeof(DistanceMeasureType));
            configUI.SetPropertyControlValue(PropertyName.Quality,
                ControlInfoPropertyNames.DisplayName, "Quality");
            // Shown as a button, so clicking Reseed changes the Seed value, which changes seed2
            // and with it the whole pattern.
            configUI.SetPropertyControlType(PropertyName.Seed, PropertyControlType.IncrementButton);
            configUI.SetPropertyControlValue(PropertyName.Seed,
                ControlInfoPropertyNames.DisplayName, "Randomize");
            configUI.SetPropertyControlValue(PropertyName.Seed,
                ControlInfoPropertyNames.ButtonText, "Reseed");

            return configUI;
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken,
            RenderArgs dstArgs, RenderArgs srcArgs)
        {
            // OnRender reads only these fields, never the token, so every setting must be copied
            // here first.
            size = newToken.GetProperty<Int32Property>(PropertyName.Size).Value;
            seed2 = newToken.GetProperty<Int32Property>(PropertyName.Seed).Value * 39916801;
            quality = newToken.GetProperty<Int32Property>(PropertyName.Quality).Value;
            // Rebuilt on each settings change so a new Quality takes effect in the next OnRender.
            aaPoints = GetAAPoints(quality);
            distanceMetric = (DistanceMeasureType)newToken.GetProperty<StaticListChoiceProperty>(PropertyName.Shape).Value;

            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        private static void SetEnumDescriptions(ControlInfo controlInfo, object propertyName, Type enumType)
        {
            PropertyControlInfo pci = controlInfo.FindControlForPropertyName(propertyName);

            // Flags enums are refused because a combined value has no single field to take a name
            // from.
            if (enumType.GetCustomAttributes(typeof(FlagsAttribute), true).Length > 0)
            {
                throw new ArgumentOutOfRangeException("Enums with [Flags] are not currently supported");
            }

            foreach (FieldInfo fi in enumType.GetFields())
            {
                // Skips the enum's special value__ field, which GetFields also returns, so only
                // the named constants get display names.
                if ((fi.Attributes & FieldAttributes.SpecialName) == 0)
                {
                    object value = Enum.ToObject(enumType, fi.GetRawConstantValue());
                    DescriptionAttribute[] das = (fi.GetCustomAttributes(
                        typeof(DescriptionAttribute), false) as DescriptionAttribute[]);

                    if (das.Length > 0)
                    {
                        pci.SetValueDisplayName(value, das[0].Description);
                    }
                    else
                    {
                        pci.SetValueDisplayName(value, fi.Name);
                    }
                }
            }
        }

        protected unsafe override void OnRender(Rectangle[] rois, int startIndex, int length)
        {
            Surface src = this.SrcArgs.Surface;
            Surface dst = this.DstArgs.Surface;

            ColorBgra c = ColorBgra.Black;
            double scale = size;
            // Multiplying pixel coordinates by this gives cell coordinates in which each grid
            // square is one unit wide; scale turns a found centre back into pixels.
            double oneOverSize = 1.0 / size;
            // One record per OnRender call, reused for every sample, so separate calls do not
            // share it.
            CellData cd = new CellData();
            cd.distanceMetric = this.distanceMetric;
            // Combined into the one offset that AddSamples adds to every cell hash.
            cd.seed = (uint)(seed + seed2);

            int totalAASamples = aaPoints.Count;
            // Channel sums are multiplied by this reciprocal and truncated to bytes; four samples
            // with blue 10, 11, 11, 11 give 43 * 0.25 = 10.75, stored as 10.
            double scaleAASum = 1.0 / aaPoints.Count;

            for (int i = startIndex; i < (startIndex + length); ++i)
            {
                Rectangle rect = rois[i];
                for (int y = rect.Top; y < rect.Bottom; ++y)
                {
                    // GetPointAddressUnchecked does no bounds check, so rect must lie within dst;
                    // the pointer then steps one pixel per x.
                    ColorBgra* dstPtr = dst.GetPointAddressUnchecked(rect.Left, y);

                    for (int x = rect.Left; x < rect.Right; ++x)
                    {
                        int bAccum = 0;
                        int gAccum = 0;
                        int rAccum = 0;
                        int aAccum = 0;

                        for (int aai = 0; aai < totalAASamples; ++aai)
                        {
                            float testX = x + aaPoints[aai].X;
                            float testY = y - aaPoints[aai].Y;

                            // With Size 8, pixel (20, 9) and offset (0, 0) become cell coordinates
                            // (2.5, 1.125), inside grid square (2, 1).
                            cd.testX = testX * oneOverSize;
                            cd.testY = testY * oneOverSize;
                            noise2D(cd);

                            // Converts the nearest centre back to pixels; it can lie in a square
                            // past the image edge, so it is clamped to the last valid column or
                            // row.
                            int cdx = (int)Math.Round(cd.cellCenterX * scale, MidpointRounding.AwayFromZero);
                            if (cdx < 0)
                            {
                                cdx = 0;
                            }
                            if (cdx >= src.Width)
                            {
                                cdx = src.Width - 1;
                            }

                            int cdy = (int)Math.Round(cd.cellCenterY * scale, MidpointRounding.AwayFromZero);
                            if (cdy < 0)
                            {
                                cdy = 0;
                            }
                            if (cdy >= src.Height)
                            {
                                cdy = src.Height - 1;
                            }

                            c = src.GetPoint(cdx, cdy);

                            bAccum += c.B;
                            gAccum += c.G;
                            rAccum += c.R;
                            aAccum += c.A;
                        }

                        *dstPtr = ColorBgra.FromBgra((byte)(bAccum * scaleAASum),
                                                 (byte)(gAccum * scaleAASum),
                                                 (byte)(rAccum * scaleAASum),
                                                 (byte)(aAccum * scaleAASum));
                        ++dstPtr;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the cell center closest to the test point in cd, looking at the
        /// test point's own cell and those neighbouring cells that could be closer.
        /// </summary>
        private void noise2D(CellData cd)
        {
            // Starting at the largest double makes the first AddSamples, on the own square, always
            // record a centre and set the bound the neighbour tests compare against.
            cd.D = double.MaxValue;

            double testX = cd.testX;
            double testY = cd.testY;
            double diffX;
            double diffY;
            double diffXp1;
            double diffYp1;
            // For non-negative coordinates the cast gives the grid square containing the point.
            int testXFloor = (int)testX;
            int testYFloor = (int)testY;

            AddSamples(testXFloor, testYFloor, testX, testY, cd);

            // "steps" will be, at max, 1.0 - so we let's pre-calculate how far away
            // we are from the upper/right for the next couple of tests.
            diffX = testX - testXFloor;
            diffY = testY - testYFloor;
            // Squared distances to the left/top edges (diffX, diffY) and right/bottom edges
            // (diffXp1, diffYp1); a centre in the neighbouring square is at least that far, so
            // that square is searched only when this bound is below D. At (2.5, 1.125) the bounds
            // are 0.25, 0.015625, 0.25 and 0.765625.
            diffXp1 = (1 - diffX) * (1 - diffX);
            diffYp1 = (1 - diffY) * (1 - diffY);
            diffX *= diffX;
            diffY *= diffY;
            // Platelet's measure (|dx| + |dy|)^2 / 2 can be as small as half of them.
            if (cd.distanceMetric == DistanceMeasureType.Manhattan)
            {
                diffX *= 0.5;
                diffY *= 0.5;
                diffXp1 *= 0.5;
                diffYp1 *= 0.5;
            }

            // code is a little verbose so, to be clear:
            // add neighboring points if and only iff
            // it is possible for that point to cast on us.
            // diff tests are de-normalized
            if (diffX < cd.D)
            {
                AddSamples(testXFloor - 1, testYFloor, testX, testY, cd); //left
            }
            if (diffY < cd.D)
            {
                AddSamples(testXFloor, testYFloor - 1, testX, testY, cd); //up     
            }
            if (diffXp1 < cd.D)
            {
                AddSamples(testXFloor + 1, testYFloor, testX, testY, cd); //right
            }
            if (diffYp1 < cd.D)
            {
                AddSamples(testXFloor, testYFloor + 1, testX, testY, cd); //down
            }
            // Diagonal squares use the sum of two edge bounds, the squared distance to the shared
            // corner; order matters, since each nearer centre found lowers D and can rule out
            // squares tested after it.
            if (diffX + diffY < cd.D)
            {
                AddSamples(testXFloor - 1, testYFloor - 1, testX, testY, cd); //left up
            }
            if (diffXp1 + diffYp1 < cd.D)
            {
                AddSamples(testXFloor + 1, testYFloor + 1, testX, testY, cd); //right dn
            }
            if (diffX + diffYp1 < cd.D)
            {
                AddSamples(testXFloor - 1, testYFloor + 1, testX, testY, cd); //left dn
            }
            if (diffXp1 + diffY < cd.D)
            {
                AddSamples(testXFloor + 1, testYFloor - 1, testX, testY, cd); //right up
            }
        }

        /// <summary>
        /// Calculates the cell center for the given integer cell coordinates and
        /// records it in cd if it is closer than the closest one found so far.
        /// </summary>
        private void AddSamples(int xi, int yi, double atX, double atY, CellData cd)
        {
            double x;
            double y;
            uint hash = Hash2D((uint)xi, (uint)yi);
            // The seed offset shifts every square's hash, so reseeding moves all centres together.
            hash += cd.seed;
            uint Id = hash;

            x = (hash + 0.5) * seedFactor;
            // One linear congruential step derives a second value from the same hash for the y
            // offset.
            hash = 1402024253u * hash + 586950981u;
            y = (hash + 0.5) * seedFactor;

            // The centre lies strictly inside square (xi, yi); offsets 0.3 and 0.7 for square (2,
            // 1) put it at (2.3, 1.7).
            double cx = xi + x;
            double cy = yi + y;
            double dx = cx - atX;
            double dy = cy - atY;
            double result = 0;
            switch (cd.distanceMetric)
            {
                case DistanceMeasureType.Euclidean:
                    // No square root is taken; squared distances keep their order and match the
                    // squared edge bounds in noise2D.
                    result = dx * dx + dy * dy;
                    break;
                case DistanceMeasureType.Manhattan:
                    // dx 0.3, dy -0.4 gives 0.7, squared and halved 0.245, against 0.25 for
                    // Euclidean.
                    result = Math.Abs(dx) + Math.Abs(dy);
                    result *= result * 0.5; //attempt to normalize because it's linearly out more than Euclidean
                    break;
            }

            // Strict comparison keeps the centre found first on a tie, beginning with the own
            // square.
            if (result < cd.D)
            {
                cd.D = result;
                cd.cellCenterX = cx;
                cd.cellCenterY = cy;
                cd.Id = Id;
            }
        }

        private uint Hash2D(uint x, uint y)
        {
            // x fills the high 32 bits and y the low 32, so each (x, y) pair is a distinct 64-bit
            // key before mixing.
            ulong key = ((ulong)x << 32) + y;
            // Shift, xor, add and multiply steps spread every input bit into the low 32 bits that
            // are returned.
            key = ~key + (key << 18);
            key = key ^ (key >> 31);
            key = key * 21;
            key = key ^ (key >> 11);
            key = key + (key << 6);
            key = key ^ (key >> 22);
            return (uint)key;
        }

        /// <summary>
        /// Returns a list of PointFs that represent offsets from a central point (0,0)
        /// and need to be averaged together. There will be (quality ^ 2) samples.
        /// </summary>
        private List<PointF> GetAAPoints(int quality)
        {
            int totalSamples = quality * quality;
            List<PointF> points = new List<PointF>(totalSamples);

            for (int i = 0; i < totalSamples; ++i)
            {
                // frac spreads evenly over (0, 1) for y, and x is the fractional part of frac *
                // quality; quality 2 gives offsets (-0.1,-0.3), (0.3,-0.1), (-0.3,0.1), (0.1,0.3),
                // and quality 1 the single offset (0, 0).
                double frac = (i + 1.0) / (totalSamples + 1.0);
                double b = frac * quality;
                b = b - (int)b;

                points.Add(new PointF((float)(b - 0.5), (float)(frac - 0.5)));
            }

            return points;
        }
    }
}
