/*
 * Feathers the selection by fading each pixel's alpha according to how much of the square window
 * around it lies outside the selection. OnSetRenderInfo copies the radius and the edge option into
 * fields. OnRender runs Render over each rectangle in its slice of rois, reading the source and
 * writing the destination. Pixels whose whole window is selected keep their alpha, and pixels
 * whose window is wholly unselected drop to near zero.
 */
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;
using PaintDotNet.IndirectUI;
using System.Collections.Generic;
using Utility = PaintDotNet.Utility;

namespace SelectionTools
{
    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "FeatherSelection")]
    public class FeatherSelectionEffectPlugin : PropertyBasedEffect
    {
        public static string StaticName
        {
            get
            {
                return "Feather Selection";
            }
        }

        public static Image StaticIcon
        {
            get
            {
                return new Bitmap(typeof(FeatherSelectionEffectPlugin), "feather.png");
            }
        }

        public enum PropertyNames
        {
            Amount1,
            Amount2
        }

        /// <summary>
        /// Window radius from the Amount1 property (1..10); the window spans 2 * Amount1 + 1 pixels
        /// per side.
        /// </summary>
        private int Amount1 = 2;
        /// <summary>
        /// When true, the window is clamped to the canvas, so positions beyond its edges are never
        /// counted as unselected.
        /// </summary>
        private bool Amount2 = false;

        public FeatherSelectionEffectPlugin()
            : base(StaticName, StaticIcon, "Selection", EffectFlags.Configurable)
        {
        }

        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();

            props.Add(new Int32Property(PropertyNames.Amount1, 2, 1, 10));
            props.Add(new BooleanProperty(PropertyNames.Amount2, false));

            return new PropertyCollection(props);
        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo configUI = CreateDefaultConfigUI(props);

            configUI.SetPropertyControlValue(PropertyNames.Amount1, ControlInfoPropertyNames.DisplayName, "Feather Radius");
            configUI.SetPropertyControlValue(PropertyNames.Amount2, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount2, ControlInfoPropertyNames.Description, "Preserve canvas edges");
            return configUI;
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            Amount1 = newToken.GetProperty<Int32Property>(PropertyNames.Amount1).Value;
            Amount2 = newToken.GetProperty<BooleanProperty>(PropertyNames.Amount2).Value;
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        protected override void OnRender(Rectangle[] rois, int startIndex, int length)
        {
            // Each call handles rois[startIndex] through rois[startIndex + length - 1].
            for (int ri = startIndex; ri < startIndex + length; ++ri)
            {
                Render(DstArgs.Surface, SrcArgs.Surface, rois[ri]);
            }
        }

        protected override void OnCustomizeConfigUIWindowProperties(PropertyCollection props)
        {
            // Change the effect's window title
            props[ControlInfoPropertyNames.WindowTitle].Value = "ElvoZa's Feather Selection v2.0";
            base.OnCustomizeConfigUIWindowProperties(props);
        }

        private unsafe void Render(Surface dst, Surface src, Rectangle rect)
        {
            int unselectedWeight, pixelWeight;
            // Fetched once per rectangle and then queried with IsVisible for every window
            // position.
            PdnRegion region = EnvironmentParameters.GetSelection(src.Bounds);

            // Per-pixel weight scaled by 100, so that a window of (2 * radius + 1) squared pixels
            // fully outside the selection sums to about 25500; with radius 2 it is 25500 / 25 = 1020.
            pixelWeight = (255 * 100) / ((Amount1 * 2 + 1) * (Amount1 * 2 + 1));
            for (int y = rect.Top; y < rect.Bottom; ++y)
            {
                ColorBgra* pSrc = src.GetPointAddressUnchecked(rect.Left, y);
                ColorBgra* pDst = dst.GetPointAddressUnchecked(rect.Left, y);

                // True when the previous pixel in this row had no unselected positions in its
                // window; it is reset per row because the shortcut depends on the pixel to the
                // left.
                bool lastblank = false;
                for (int x = rect.Left; x < rect.Right; x++)
                {
                    var currentColor = *pSrc;
                    unselectedWeight = 0;

                    // Window rows run from y - Amount1 to y + Amount1, clamped to the canvas only
                    // when Amount2 is set.
                    int yStart = y - Amount1, yStop = y + Amount1;
                    if (Amount2 && yStart < 0) yStart = 0;
                    if (Amount2 && yStop > src.Height - 1) yStop = src.Height - 1;
                    for (int relY = yStart; relY <= yStop; relY++)
                    {
                        int xStart = x - Amount1, xStop = x + Amount1;
                        if (Amount2 && xStart < 0) xStart = 0;
                        if (Amount2 && xStop > src.Width - 1) xStop = src.Width - 1;
                        // After a fully selected window, only the rightmost column is new. With
                        // radius 2, x = 10 covers columns 8..12, so x = 11 only needs column 13,
                        // and setting xStart to xStop checks just that column in every row.
                        if (lastblank) xStart = xStop;
                        for (int relX = xStart; relX <= xStop; relX++)
                        {
                            if (!region.IsVisible((float)relX, (float)relY))
                            {
                                // pixelWeight is truncated: for radius 3 it is 25500 / 49 = 520,
                                // so a fully unselected window sums to 25480, just under 25500.
                                unselectedWeight += pixelWeight;
                            }
                        }
                    }
                    // Only a window with no unselected positions enables the shortcut for the next
                    // pixel.
                    lastblank = unselectedWeight == 0;
                    // unselectedWeight / 25500 is the unselected fraction of the window; alpha is
                    // reduced by that share and clamped to a byte.
                    currentColor.A = Utility.ClampToByte(currentColor.A - (currentColor.A * (unselectedWeight / 25500.0)));
                    *pDst = currentColor;
                    pSrc++;
                    pDst++;
                }
            }
        }

    }
}
