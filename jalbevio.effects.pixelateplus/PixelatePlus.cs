/*
 * Applies a pixelation effect in Paint.NET: the image is split into a grid of fixed-size cells
 * anchored at the surface origin, and each cell is filled with one color chosen by the selected
 * sampling method. The configuration methods build the properties and dialog, and OnSetRenderInfo
 * copies the chosen values into fields before OnRender reads them. OnRender walks each requested
 * rectangle cell by cell, asks GetCellBox for the cell's extent and ComputeCellColor for its
 * color, then fills the part of that cell lying inside the rectangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;

namespace jalbevio.effects.pixelateplus {
    public class PixelatePlus : PropertyBasedEffect {
        #region Effect submitter information
        public static string StaticName => "Pixelate+";

        public static string StaticDialogName { get { return StaticName + " by jalbevio"; } }

        public PixelatePlus()
			: base(StaticName, new Bitmap(typeof(PixelatePlus), "icon.png"), SubmenuNames.Blurs, EffectFlags.Configurable) {

        }

        protected override void OnCustomizeConfigUIWindowProperties(PropertyCollection props) {
            props[ControlInfoPropertyNames.WindowTitle].Value = StaticDialogName;
        }
        #endregion

        #region Configuration
        public enum PropertyNames {
            Width,
            Height,
            Square,
            Sample
        }

        public enum SampleMethod {
            BlendWholeCell,
            BlendCorners,
            TopLeft
        };

        /// <summary>
        /// Set in OnSetRenderInfo and read during rendering; the Square option is not stored
        /// because it only links the two sizes in the dialog.
        /// </summary>
        int Width, Height;
        SampleMethod Sample;

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props) {
            ControlInfo ci = CreateDefaultConfigUI(props);
            ci.SetPropertyControlValue(PropertyNames.Width, ControlInfoPropertyNames.DisplayName, "Cell width");
            ci.SetPropertyControlValue(PropertyNames.Height, ControlInfoPropertyNames.DisplayName, "Cell height");
            // The checkbox shows its text from Description, so DisplayName is left empty to avoid
            // a second label.
            ci.SetPropertyControlValue(PropertyNames.Square, ControlInfoPropertyNames.DisplayName, "");
            ci.SetPropertyControlValue(PropertyNames.Square, ControlInfoPropertyNames.Description, "Keep square");
            ci.SetPropertyControlValue(PropertyNames.Sample, ControlInfoPropertyNames.DisplayName, "Sampling method");
            ci.SetPropertyControlType(PropertyNames.Sample, PropertyControlType.RadioButton);

            PropertyControlInfo PCI = ci.FindControlForPropertyName(PropertyNames.Sample);

            // Keys are the enum names, matching the strings placed in the choice list by
            // OnCreatePropertyCollection.
            PCI.SetValueDisplayName(SampleMethod.BlendCorners.ToString(), "Blend corners");
            PCI.SetValueDisplayName(SampleMethod.BlendWholeCell.ToString(), "Blend whole cell");
            PCI.SetValueDisplayName(SampleMethod.TopLeft.ToString(), "Use top-left corner");

            return ci;
        }

        protected override PropertyCollection OnCreatePropertyCollection() {
            List<Property> pl = new List<Property>();
            // The minimum of 1 keeps the modulo in GetCellBox from dividing by zero.
            pl.Add(new Int32Property(PropertyNames.Width, 2, 1, 200));
            pl.Add(new Int32Property(PropertyNames.Height, 2, 1, 200));
            pl.Add(new BooleanProperty(PropertyNames.Square, true));
            pl.Add(new StaticListChoiceProperty(PropertyNames.Sample, Enum.GetNames(typeof(SampleMethod))));

            List<PropertyCollectionRule> rl = new List<PropertyCollectionRule>();
            // While Square is true, Width and Height are kept equal.
            rl.Add(new LinkValuesBasedOnBooleanRule<int, Int32Property>(new object[] { PropertyNames.Width, PropertyNames.Height }, PropertyNames.Square, false));

            return new PropertyCollection(pl, rl);
        }
        #endregion

        #region Rendering
        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs) {
            Width = newToken.GetProperty<Int32Property>(PropertyNames.Width).Value;
            Height = newToken.GetProperty<Int32Property>(PropertyNames.Height).Value;
            // The choice value is the enum name string, so it is parsed back into SampleMethod.
            Sample = (SampleMethod)Enum.Parse(typeof(SampleMethod), newToken.GetProperty<StaticListChoiceProperty>(PropertyNames.Sample).Value.ToString());
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        protected override unsafe void OnRender(Rectangle[] renderRects, int startIndex, int length) {
            for (int k = startIndex; k < startIndex + length; ++k) {
                Rectangle renderRect = renderRects[k];

                for (int y = renderRect.Top; y < renderRect.Bottom; ++y) {
                    // Starts one row down so the row loop still advances by one if no cell sets a
                    // taller band.
                    int bandBottom = y + 1;
                    for (int x = renderRect.Left; x < renderRect.Right; ++x) {
                        Rectangle cellbox = GetCellBox(x, y, Width, Height);
                        // Clipping to the destination keeps partial cells at the right and bottom
                        // edges inside the surface.
                        cellbox.Intersect(DstArgs.Bounds);
                        // The color depends only on which cell holds (x, y), so a cell split
                        // across several render rectangles gets the same color in each.
                        ColorBgra cellcol = ComputeCellColor(x, y, SrcArgs, Width, Height, Sample);
                        int mx = Math.Min(renderRect.Right, cellbox.Right);
                        // Every cell in this row shares the same top and height, so the last value
                        // holds for the whole row; with Height 4, y = 5 and a rectangle bottom of
                        // 20, the band covers rows 5 to 7.
                        bandBottom = Math.Min(renderRect.Bottom, cellbox.Bottom);

                        for (int y2 = y; y2 < bandBottom; ++y2) {
                            ColorBgra* p = DstArgs.Surface.GetPointAddressUnchecked(x, y2);

                            for (int x2 = x; x2 < mx; ++x2) {
                                p->Bgra = cellcol.Bgra;
                                ++p;
                            }
                        }
                        // Jumps to the last column filled so ++x lands on the next cell; with
                        // width 3 and x = 4 the cell spans 3..5, mx is 6, and the next x is 6.
                        x = mx - 1;
                    }
                    // Skips the rows already filled in this band.
                    y = bandBottom - 1;
                }
            }
        }

        private unsafe ColorBgra ComputeCellColor(int x, int y, RenderArgs src, int cellWidth, int cellHeight, SampleMethod sample) {
            Rectangle boxr = GetCellBox(x, y, cellWidth, cellHeight);
            // Clipping to the source bounds makes right and bottom below the last pixels actually
            // present in a partial edge cell.
            boxr.Intersect(src.Bounds);
            int left = boxr.Left;
            int right = boxr.Right - 1;
            int bottom = boxr.Bottom - 1;
            int top = boxr.Top;

            switch (sample) {
                case SampleMethod.TopLeft:
                    return src.Surface[left, top];
                case SampleMethod.BlendCorners:
                    ColorBgra tl = src.Surface[left, top];
                    ColorBgra tr = src.Surface[right, top];
                    ColorBgra bl = src.Surface[left, bottom];
                    ColorBgra br = src.Surface[right, bottom];
                    // All four corners get equal weight, each a quarter of 1 << 16, giving a plain
                    // average.
                    return ColorBgra.BlendColors4W16IP(tl, (uint)(1 << 14), tr, (uint)(1 << 14), bl, (uint)(1 << 14), br, (uint)(1 << 14));
                case SampleMethod.BlendWholeCell:
                    // Every pixel of the clipped cell is copied row by row into one buffer; a 3 by
                    // 2 cell gives 6 entries.
                    int size = boxr.Width * boxr.Height;
                    ColorBgra* linePtr = stackalloc ColorBgra[size];
                    ColorBgra* outPtr = linePtr;
                    for (int _y = boxr.Top; _y < boxr.Bottom; _y++) {
                        ColorBgra* ptr = src.Surface.GetPointAddressUnchecked(left, _y);
                        for (int _x = boxr.Left; _x < boxr.Right; _x++) {
                            outPtr->Bgra = ptr->Bgra;
                            outPtr++;
                            ptr++;
                        }
                    }
                    return ColorBgra.Blend(linePtr, size);
                default:
                    // Reached only for a value outside the three defined methods.
                    throw new ArgumentException("sample");
            }
        }

        /// <summary>
        /// Rounds x and y down to the nearest multiple of the cell size; with x = 7 and a width of
        /// 3 the remainder is 1, so the cell starts at 6. The box has the full cell size, so
        /// callers clip it themselves.
        /// </summary>
        private Rectangle GetCellBox(int x, int y, int cellWidth, int cellHeight) {
            int remx = x % cellWidth;
            int remy = y % cellHeight;

            Point p = new Point(x - remx, y - remy);
            return new Rectangle(p, new System.Drawing.Size(cellWidth, cellHeight));
        }
        #endregion
    }
}
