/*
 * Draws an outline of a chosen color and width on selected pixels that lie near unselected ones.
 * For each pixel, Render checks a square window around it against the selection. If any window
 * position is unselected, it blends the outline color over the source, with an alpha taken from a
 * circular matrix built by GetMatrix; otherwise it copies the source pixel. OnSetRenderInfo copies
 * the four properties into fields, and OnRender calls Render for each rectangle in its slice.
 * Options control anti-aliasing of the circle's rim and skipping pixels near the canvas edges.
 */
using System;
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;
using PaintDotNet.IndirectUI;
using System.Collections.Generic;

namespace SelectionTools
{
    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "OutlineSelection")]
    public class OutlineSelectionEffectPlugin : PropertyBasedEffect
    {
        public static string StaticName
        {
            get
            {
                return "Outline Selection";
            }
        }

        public static Image StaticIcon
        {
            get
            {
                return new Bitmap(typeof(OutlineSelectionEffectPlugin), "OutlineSelection.png");
            }
        }

        public enum PropertyNames
        {
            Amount1,
            Amount2,
            Amount3,
            Amount4
        }

        /// <summary>
        /// Outline width, 1..10; also the radius of the circular alpha matrix.
        /// </summary>
        private int Amount1 = 2;
        /// <summary>
        /// Outline color; its alpha is replaced for each pixel by a matrix value.
        /// </summary>
        private ColorBgra Amount2 = ColorBgra.Red;
        /// <summary>
        /// Anti-alias option; when false, the rim cells of the matrix become fully opaque.
        /// </summary>
        private bool Amount3 = true;
        /// <summary>
        /// Preserve-canvas-edges option; when true, pixels within Amount1 + 1 of the canvas border
        /// are copied without scanning.
        /// </summary>
        private bool Amount4 = false;

        private PaintDotNet.UserBlendOps.NormalBlendOp normalOp = new PaintDotNet.UserBlendOps.NormalBlendOp();

        public OutlineSelectionEffectPlugin()
            : base(StaticName, StaticIcon, "Selection", EffectFlags.Configurable)
        {
        }

        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();

            props.Add(new Int32Property(PropertyNames.Amount1, 2, 1, 10));
            // The default is the primary color forced to alpha 255 and packed as an opaque
            // integer.
            props.Add(new Int32Property(PropertyNames.Amount2, ColorBgra.ToOpaqueInt32(ColorBgra.FromBgra(EnvironmentParameters.PrimaryColor.B, EnvironmentParameters.PrimaryColor.G, EnvironmentParameters.PrimaryColor.R, 255)), 0, 0xffffff));
            props.Add(new BooleanProperty(PropertyNames.Amount3, true));
            props.Add(new BooleanProperty(PropertyNames.Amount4, false));
            return new PropertyCollection(props);
        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo configUI = CreateDefaultConfigUI(props);

            configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.DisplayName, "Outline Width");
            configUI.SetPropertyControlValue(PropertyNames.Amount2, ControlInfoPropertyNames.DisplayName, "Outline Color");
            configUI.SetPropertyControlType(PropertyNames.Amount2, PropertyControlType.ColorWheel);
            configUI.SetPropertyControlValue(PropertyNames.Amount3, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount3, ControlInfoPropertyNames.Description, "Anti-alias");
            configUI.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.DisplayName,string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount4, ControlInfoPropertyNames.Description, "Preserve canvas edges");
            return configUI;
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            Amount1 = newToken.GetProperty<Int32Property>(PropertyNames.Amount1).Value;
            Amount2 = ColorBgra.FromOpaqueInt32(newToken.GetProperty<Int32Property>(PropertyNames.Amount2).Value);
            Amount3 = newToken.GetProperty<BooleanProperty>(PropertyNames.Amount3).Value;
            Amount4 = newToken.GetProperty<BooleanProperty>(PropertyNames.Amount4).Value;

            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        protected override void OnRender(Rectangle[] rois, int startIndex, int length)
        {
            for (int ri = startIndex; ri < startIndex + length; ++ri)
            {
                Render(DstArgs.Surface, SrcArgs.Surface, rois[ri]);
            }
        }

        protected override void OnCustomizeConfigUIWindowProperties(PropertyCollection props)
        {
            // Change the effect's window title
            props[ControlInfoPropertyNames.WindowTitle].Value = "ElvoZa's Outline Selection v2.0";
            base.OnCustomizeConfigUIWindowProperties(props);
        }

        /// <summary>
        /// Builds alpha values for a (2 * size + 1) square by each cell's distance hyp from the
        /// center: 255 within size, 0 at size + 1 or more, and a linear falloff between. For size
        /// 2, cell (0, 1) has hyp ≈ 2.236 and gets (int)(255 * 0.764) = 194; corner (0, 0) has hyp
        /// ≈ 2.828 and gets 43.
        /// </summary>
        private int[,] GetMatrix(int size)
        {
            int sideLength = (size * 2) + 1;
            int[,] calc = new int[sideLength, sideLength];
            for (int x = 0; x < sideLength; x++)
                for (int y = 0; y < sideLength; y++)
                {
                    double hyp = Math.Sqrt((size - x) * (size - x)  + (size - y) * (size - y));
                    if (hyp <= size)
                        calc[x,y] = 255;
                    else if (hyp >= size + 1)
                        calc[x,y] = 0;
                    else
                    {
                        calc[x,y] = (int)(255 * (1 - (hyp - size)));
                        // Without anti-alias every rim cell becomes 255, so the circle reaches out
                        // to just under size + 1 at full opacity.
                        if (!Amount3)
                            calc[x,y] = 255;
                    }

                }
            return calc;
        }

        private unsafe void Render(Surface dst, Surface src, Rectangle rect)
        {
            // Rebuilt for each rectangle from the current width and anti-alias setting.
            int[,] matrix = GetMatrix(Amount1);
            bool isOut;
            bool scanWholeWindow;
            PdnRegion region = EnvironmentParameters.GetSelection(src.Bounds);

            for (int y = rect.Top; y < rect.Bottom; ++y)
            {

                ColorBgra* pSrc = src.GetPointAddressUnchecked(rect.Left, y);
                ColorBgra* pDst = dst.GetPointAddressUnchecked(rect.Left, y);
                // Each row starts with a full scan, because the shortcut relies on the pixel to
                // the left.
                scanWholeWindow = true;
                for (int x = rect.Left; x < rect.Right; x++)
                {
                    byte biggest = 0;
                    isOut = false;

                    PaintDotNet.ColorBgra currentColor = *pSrc;
                    // With Amount4 set, only pixels where Amount1 < x < width - 1 - Amount1, and
                    // likewise for y, are scanned, so their windows stay inside the canvas. With
                    // width 100 and Amount1 2, x runs 3..96.
                    bool scanned = !Amount4 || x < src.Width - 1 - Amount1 && y < src.Height - 1 - Amount1 && x > Amount1 && y > Amount1;
                    if (scanned)
                    {
                        for (int vert = y - Amount1; vert <= y + Amount1; vert++)
                        {
                            // After a fully selected window, the next window shares all but its
                            // last column. Starting at x + Amount1 - 1 rechecks the previous last
                            // column and adds the new one.
                            int xStart = scanWholeWindow ? x - Amount1 : x + Amount1 - 1;
                            for (int hori = xStart; hori <= x + Amount1; hori++)
                            {
                                if (!region.IsVisible((float)hori, (float)vert))
                                {
                                    currentColor = Amount2;
                                    // Matrix indices are window offsets in 0..2 * Amount1, taken
                                    // from the position's distance to the current pixel.
                                    currentColor.A = (byte)matrix[hori - (x - Amount1), vert - (y - Amount1)];
                                    isOut = true;
                                    // currentColor.A ends as the largest matrix alpha among all
                                    // unselected positions found, in any order. If those positions
                                    // have alphas 43 and 194, the result is 194.
                                    if (currentColor.A > biggest)
                                        biggest = currentColor.A;
                                    else
                                        currentColor.A = biggest;
                                }
                            }
                        }
                    }

                    // Blends the outline color over the source with the normal blend op. The next
                    // pixel must then scan its whole window, because the shortcut needs a
                    // predecessor with no unselected positions.
                    if (isOut)
                    {
                        *pDst = normalOp.Apply(*pSrc, currentColor);
                        scanWholeWindow = true;

                    }
                    else
                    {
                        *pDst = currentColor;
                        // A pixel skipped at the canvas edge scanned nothing, so the next one scans
                        // its whole window.
                        scanWholeWindow = !scanned;
                    }
                    pSrc++;
                    pDst++;
                }
            }
        }
    }
}
