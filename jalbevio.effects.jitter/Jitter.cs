/*
 * Distorts an image by shifting pixels along the direction given by the angle, by a random offset
 * that is the same across each stripe. OnSetRenderInfo copies the dialog values into fields and
 * fills DistanceTable with one random offset per stripe of Width lines, followed by Spacing zero
 * entries. OnRender passes each rectangle to Render, which maps every destination pixel to a
 * stripe, reads that stripe's offset and samples the source there. Samples that fall outside the
 * image are resolved by the edge mode, and with anti-aliasing each sample is blended with one that
 * uses the next stripe's offset. Render reads only the fields that OnSetRenderInfo sets, so that
 * method must run first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;

// Name: Jitter
// Submenu: Distort
// Title: Jitter
// Desc: Randomly offsets pixels vertically or horizontally
// Keywords: skew shear warp shift wiggle noise random disorder scramble

namespace jalbevio.effects.jitter {
    public class Jitter : PropertyBasedEffect {
        /// <summary>
        /// The low byte of the clock ticks when the effect is constructed. Because it is XORed into
        /// the seed, the same Seed value gives different stripes in different instances but the
        /// same stripes on repeated renders within one instance.
        /// </summary>
        private byte instanceSeed = (byte)DateTime.Now.Ticks;
        public enum EdgeMode { None, Wrap, Reflect, Primary, Secondary }
        private int MaxDistance, MinDistance, Width, Spacing, Seed;
        private double AngleRad, AngleDeg;
        private EdgeMode Edge;
        private bool AA;
        private int[] DistanceTable;

        public enum PropertyNames {
            MaxDistance, MinDistance, Width, Spacing, Angle, Edge, AA, Seed
        }

        /// <summary>
        /// The icon is loaded as a resource named icon.png that sits next to this type.
        /// </summary>
        public Jitter()
            : base(

            StaticName,
            new Bitmap(typeof(Jitter), "icon.png"),
            SubmenuNames.Distort,
            EffectFlags.Configurable
            ) {
        }

        public static string StaticName {
            get {
                return "Jitter";
            }
        }

        public static string StaticDialogName {
            get {
                return StaticName + " by jalbevio";
            }
        }

        protected override void OnCustomizeConfigUIWindowProperties(PropertyCollection props) {
            props[ControlInfoPropertyNames.WindowTitle].Value = StaticDialogName;
        }
        /// <summary>
        /// The Seed range of 0 to 255 matches the byte that it is combined with in OnSetRenderInfo.
        /// </summary>
        protected override PropertyCollection OnCreatePropertyCollection() {
            Property[] props = new Property[] {
                new Int32Property(PropertyNames.MaxDistance, 2, 1, 500),
                new Int32Property(PropertyNames.MinDistance, 0, 0, 500),
                new Int32Property(PropertyNames.Width, 1, 1, 100),
                new Int32Property(PropertyNames.Spacing, 0, 0, 100),
                new DoubleProperty(PropertyNames.Angle, 0.0, -180, 180),
                new StaticListChoiceProperty(PropertyNames.Edge, Enum.GetNames(typeof(Jitter.EdgeMode))),
                new BooleanProperty(PropertyNames.AA, true),
                new Int32Property(PropertyNames.Seed, 0, 0, 255),
            };

            List<PropertyCollectionRule> propRules = new List<PropertyCollectionRule>();
            // Keeps the minimum distance from exceeding the maximum distance.
            propRules.Add(new SoftMutuallyBoundMinMaxRule<int, Int32Property>(PropertyNames.MinDistance, PropertyNames.MaxDistance));

            return new PropertyCollection(props, propRules);
        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props) {
            ControlInfo configUI = CreateDefaultConfigUI(props);

            configUI.SetPropertyControlType(PropertyNames.Angle, PropertyControlType.AngleChooser);
            configUI.SetPropertyControlType(PropertyNames.Seed, PropertyControlType.IncrementButton);
            configUI.SetPropertyControlValue(PropertyNames.Edge, ControlInfoPropertyNames.DisplayName, "Edge Behavior");
            configUI.SetPropertyControlValue(PropertyNames.MaxDistance, ControlInfoPropertyNames.DisplayName, "Maximum Distance");
            configUI.SetPropertyControlValue(PropertyNames.MinDistance, ControlInfoPropertyNames.DisplayName, "Minimum Distance");
            // With an empty display name, the description is the only label shown beside the
            // checkbox.
            configUI.SetPropertyControlValue(PropertyNames.AA, ControlInfoPropertyNames.DisplayName, "");
            configUI.SetPropertyControlValue(PropertyNames.AA, ControlInfoPropertyNames.Description, "Anti-alias");
            configUI.SetPropertyControlValue(PropertyNames.Seed, ControlInfoPropertyNames.DisplayName, "");
            configUI.SetPropertyControlValue(PropertyNames.Seed, ControlInfoPropertyNames.ButtonText, "Randomize");

            return configUI;
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs) {
            AA = newToken.GetProperty<BooleanProperty>(PropertyNames.AA).Value;
            // Stored one below the dialog value so that the signed shift in the table loop gives
            // magnitudes from the dialog minimum up to MaxDistance.
            MinDistance = newToken.GetProperty<Int32Property>(PropertyNames.MinDistance).Value - 1;
            MaxDistance = newToken.GetProperty<Int32Property>(PropertyNames.MaxDistance).Value;
            Width = newToken.GetProperty<Int32Property>(PropertyNames.Width).Value;
            Spacing = newToken.GetProperty<Int32Property>(PropertyNames.Spacing).Value;
            AngleDeg = newToken.GetProperty<DoubleProperty>(PropertyNames.Angle).Value;
            AngleRad = AngleDeg * (Math.PI / 180);
            // Widens the range by one for angles that are not multiples of 90, including -90 and
            // 180. For example, a maximum of 5 at 30 degrees becomes 6.
            if (AngleDeg % 90 != 0) MaxDistance++;
            // The choice list holds EdgeMode names, so parsing the chosen name back only works
            // while the list and the enum stay in step.
            Edge = (Jitter.EdgeMode)Enum.Parse(typeof(Jitter.EdgeMode), (string)newToken.GetProperty<StaticListChoiceProperty>(PropertyNames.Edge).Value);
            int seedProp = newToken.GetProperty<Int32Property>(PropertyNames.Seed).Value;
            Seed = (byte)(seedProp ^ instanceSeed); //xor the seed with something

            Rectangle selection = EnvironmentParameters.GetSelection(srcArgs.Bounds).GetBoundsInt();

            Random rand = new Random(Seed);
            // The table is sized by the larger side of the selection's bounds. Render indexes it
            // modulo its length using canvas coordinates, so the stripe pattern repeats past that
            // length.
            DistanceTable = new int[Math.Max(selection.Height, selection.Width)];
            int y = 0;
            while (y < DistanceTable.Length) {
                // Worked example with a dialog minimum of 2 and maximum of 5 at 0 degrees:
                // MinDistance is 1, so draws fall in -4..4. A draw of 3 becomes 4, a draw of -4
                // becomes -5, and 0 stays 0, which gives offsets of 0 or 2 to 5 in either
                // direction.
                int dist = rand.Next(-(MaxDistance - MinDistance), (MaxDistance - MinDistance) + 1);
                dist += MinDistance * Math.Sign(dist);

                // With Width 2 and Spacing 1, entries 0 and 1 get the offset and entry 2 keeps the
                // array's default of 0. The next stripe starts at entry 3, and the inner bound
                // stops the last stripe at the end of the table.
                for (int j = 0; (j < Width + Spacing) && (y + j < DistanceTable.Length); j++) {
                    if (j < Width) DistanceTable[y + j] = dist;
                }
                y += Width + Spacing;
            }

            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }
        private unsafe void Render(Rectangle rect) {
            Surface dst = DstArgs.Surface;
            Surface src = SrcArgs.Surface;
            for (int i = rect.Top; i < rect.Bottom; i++) {
                ColorBgra* dstPtr = dst.GetPointAddressUnchecked(rect.Left, i);
                for (int j = rect.Left; j < rect.Right; j++) {
                    int distIndex;
                    // Between 45 and 135 degrees, the index follows the column and uses the
                    // tangent of the complementary angle. This keeps the tangent small instead of
                    // letting it grow toward 90 degrees. At exactly 0 degrees the index is the row
                    // i, and at 90 degrees it is the column j.
                    if (Math.Abs(AngleDeg) > 45 && Math.Abs(AngleDeg) < 135)
                        distIndex = (int)Math.Floor(Math.Abs(Math.Tan((90 - AngleDeg) * (Math.PI / 180)) * i + j) % DistanceTable.Length);
                    else
                        distIndex = (int)Math.Floor(Math.Abs(Math.Tan(AngleRad) * j + i) % DistanceTable.Length);

                    // Moves the sample point along the negated angle by the stripe's offset. At 0
                    // degrees, a pixel at column 10 with an offset of 3 reads column 13 of the
                    // same row.
                    double nx = Math.Cos(-AngleRad) * (DistanceTable[distIndex]) + j;
                    double ny = Math.Sin(-AngleRad) * (DistanceTable[distIndex]) + i;

                    int x = (int)Math.Floor(nx);
                    int y = (int)Math.Floor(ny);
                    ColorBgra srcPixel;

                    if (src.Bounds.Contains(x, y)) {
                        srcPixel = src[x, y];
                    } else {
                        switch (Edge) {
                            case Jitter.EdgeMode.Wrap:
                                // Wraps by the size, for negative coordinates too: with width
                                // 100, -3 maps to 97 and -103 also maps to 97.
                                srcPixel = src[((x % src.Width) + src.Width) % src.Width, ((y % src.Height) + src.Height) % src.Height];
                                break;
                            case Jitter.EdgeMode.Reflect:
                                // Mirrors around both edges, as often as needed; with width 100, x
                                // of 102 maps to 96, x of -2 maps to 2 and x of 300 maps to 96.
                                srcPixel = src[Reflect(x, src.Width), Reflect(y, src.Height)];
                                break;
                            case Jitter.EdgeMode.Primary:
                                srcPixel = EnvironmentParameters.PrimaryColor;
                                break;
                            case Jitter.EdgeMode.Secondary:
                                srcPixel = EnvironmentParameters.SecondaryColor;
                                break;
                            case Jitter.EdgeMode.None:
                            default:
                                srcPixel = ColorBgra.FromBgra(0, 0, 0, 0);
                                break;
                        }
                    }
                    // The weight is the fractional part of the stripe position that was floored
                    // into distIndex, so pixels partway between two stripes lean toward the next
                    // stripe's sample.
                    if (AA) {
                        double weight;
                        if (Math.Abs(AngleDeg) > 45 && Math.Abs(AngleDeg) < 135)
                            weight = (Math.Abs(Math.Tan((90 - AngleDeg) * (Math.PI / 180)) * i + j) % DistanceTable.Length) - distIndex;
                        else
                            weight = (Math.Abs(Math.Tan(AngleRad) * j + i) % DistanceTable.Length) - distIndex;

                        weight = weight.Clamp(0, 1);

                        // The next index is clamped to the last entry instead of wrapping to the
                        // start.
                        double nx2 = Math.Cos(-AngleRad) * (DistanceTable[(distIndex + 1).Clamp(0, DistanceTable.Length - 1)]);
                        double ny2 = Math.Sin(-AngleRad) * (DistanceTable[(distIndex + 1).Clamp(0, DistanceTable.Length - 1)]);
                        // The second sample truncates toward zero with a cast, while the first
                        // uses Math.Floor, so negative offsets can round differently in the two
                        // samples.
                        int x2 = (int)nx2 + j;
                        int y2 = (int)ny2 + i;

                        ColorBgra basePixel;
                        if (src.Bounds.Contains(x2, y2)) {
                            basePixel = src[x2, y2];
                        } else {
                            switch (Edge) {
                                case Jitter.EdgeMode.Wrap:
                                    basePixel = src[((x2 % src.Width) + src.Width) % src.Width, ((y2 % src.Height) + src.Height) % src.Height];
                                    break;
                                case Jitter.EdgeMode.Reflect:
                                    basePixel = src[Reflect(x2, src.Width), Reflect(y2, src.Height)];
                                    break;
                                case Jitter.EdgeMode.Primary:
                                    basePixel = EnvironmentParameters.PrimaryColor;
                                    break;
                                case Jitter.EdgeMode.Secondary:
                                    basePixel = EnvironmentParameters.SecondaryColor;
                                    break;
                                case Jitter.EdgeMode.None:
                                default:
                                    basePixel = ColorBgra.FromBgra(0, 0, 0, 0);
                                    break;
                            }
                        }
                        // Blends the two samples with weights 1 - weight and weight. For example,
                        // a weight of 0.25 gives three quarters of the first sample.
                        dstPtr->Bgra = ColorBgra.BlendColorsWFP(new ColorBgra[] { srcPixel, basePixel }, new double[] { 1 - weight, weight }).Bgra;
                    } else {
                        // Without anti-aliasing, the first sample is copied through unchanged.
                        dstPtr->Bgra = ColorBgra.FromBgra(srcPixel.B, srcPixel.G, srcPixel.R, srcPixel.A).Bgra;
                    }
                    ++dstPtr;
                }
            }
        }
        /// <summary>
        /// Mirrors a coordinate into 0..size-1; the mirror image repeats every 2 * (size - 1).
        /// </summary>
        private static int Reflect(int v, int size) {
            int period = 2 * (size - 1);
            // Traced with size 100, which gives a period of 198: v = 102 wraps to 102, 102 - 99 =
            // 3, and 99 - 3 = 96.
            return size - 1 - Math.Abs((v % period + period) % period - (size - 1));
        }
        /// <summary>
        /// Renders only the slice of rectangles from startIndex to startIndex + length, one
        /// rectangle at a time.
        /// </summary>
        protected override void OnRender(Rectangle[] renderRects, int startIndex, int length) {
            for (int i = startIndex; i < startIndex + length; ++i) {
                Render(renderRects[i]);
            }
        }
    }
}
