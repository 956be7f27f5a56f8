/*
 * Renders a bevel around the current selection in two stages. OnSetRenderInfo first prepares a
 * canvas-sized scratch surface: when depth or direction changes, it clears the surface, marks the
 * selected pixels, draws highlights into it and then snaps its alpha to 0 or 255. It also rebuilds
 * a BlurColorAndBlendOp from the depth and the two colors. OnRender then hands each batch of
 * rectangles to that op, along with the destination, the scratch surface and the source. The
 * scratch surface, its RenderArgs and the selection scans are created on the first call and kept
 * for later calls.
 */
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;
using System.Collections.Generic;

namespace SelectionTools {
    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "BevelSelection")]
    public partial class BevelSelectionPlugin : PropertyBasedEffect {
        /// <summary>
        /// HighlightColor and ShadowColor hold colors packed as opaque 24-bit integers rather than
        /// ColorBgra values.
        /// </summary>
        public enum PropertyNames { BevelWidth, Direction, HighlightColor, ShadowColor }

        public static string StaticName { get { return "Bevel Selection"; } }
        /// <summary>
        /// Bitmap(Type, string) loads the embedded resource afresh, so every read of this property
        /// creates a separate image.
        /// </summary>
        public static Image StaticIcon { get { return new Bitmap(typeof(BevelSelectionPlugin), "BevelSelection.png"); } }

        /// <summary>
        /// Starts at 0, below the property minimum of 1, so the first OnSetRenderInfo call always
        /// sees a change and fills the scratch surface.
        /// </summary>
        private int bevelWidth;
        private bool alternateDirection = false;
        private ColorBgra highlightColor = ColorBgra.White;
        private ColorBgra shadowColor = ColorBgra.Black;
        private BlurColorAndBlendOp blurOp;
        private readonly ColorBgra scratchTransparentColor;
        private readonly ColorBgra scratchHighlightColor;
        private readonly ColorBgra scratchShadowColor;
        /// <summary>
        /// Allocated once from dstArgs.Size and reused on later calls; scratchArgs wraps it for the
        /// blur op.
        /// </summary>
        private Surface scratch = null;
        private RenderArgs scratchArgs = null;
        /// <summary>
        /// Scan rectangles of the selection, fetched on the first OnSetRenderInfo call and reused
        /// afterwards; OnRender's parameter of the same name hides this field.
        /// </summary>
        private Rectangle[] rois = null;
        
        public BevelSelectionPlugin()
            : base(StaticName, StaticIcon, "Selection", EffectFlags.Configurable) {
            this.scratchTransparentColor = ColorBgra.FromBgra(0, 0, 0, 0);
            this.scratchHighlightColor = ColorBgra.FromBgra(255, 255, 255, 128);
            this.scratchShadowColor = ColorBgra.FromBgra(0, 0, 0, 128);
        }

        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();
            // Depth defaults to 5 and is limited to 1..50; the same value is compared in
            // OnSetRenderInfo and passed to the blur op as its radius.
            props.Add(new Int32Property(PropertyNames.BevelWidth, 5, 1, 50));
            props.Add(new BooleanProperty(PropertyNames.Direction, false));
            // Colors are stored in 0..0xffffff, so alpha is dropped here and comes back as 255
            // through FromOpaqueInt32.
            props.Add(new Int32Property(PropertyNames.HighlightColor, ColorBgra.ToOpaqueInt32(ColorBgra.White), 0, 0xffffff));
            props.Add(new Int32Property(PropertyNames.ShadowColor, ColorBgra.ToOpaqueInt32(ColorBgra.Black), 0, 0xffffff));
            return new PropertyCollection(props);
        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo configUI = CreateDefaultConfigUI(props);

            configUI.SetPropertyControlValue(PropertyNames.BevelWidth, ControlInfoPropertyNames.DisplayName, "Depth");
            // An empty display name leaves the checkbox labelled only by its description text.
            configUI.SetPropertyControlValue(PropertyNames.Direction, ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Direction, ControlInfoPropertyNames.Description, "Use alternate lighting direction");
            configUI.SetPropertyControlValue(PropertyNames.HighlightColor, ControlInfoPropertyNames.DisplayName, "Highlight color");
            configUI.SetPropertyControlType(PropertyNames.HighlightColor, PropertyControlType.ColorWheel);
            configUI.SetPropertyControlValue(PropertyNames.ShadowColor, ControlInfoPropertyNames.DisplayName, "Shadow color");
            configUI.SetPropertyControlType(PropertyNames.ShadowColor, PropertyControlType.ColorWheel);

            return configUI;
        }

        /// <summary>
        /// Draws into the scratch surface for every selection rectangle, using the Right routine
        /// when alternateDirection is set and the Left routine otherwise.
        /// </summary>
        private void RenderHighlights() {
            if (alternateDirection) {
                foreach (Rectangle rect in rois) {
                    RenderHighlightsRight(rect);
                }
            } else {
                foreach (Rectangle rect in rois) {
                    RenderHighlightsLeft(rect);
                }
            }
        }

        protected override void OnRender(Rectangle[] rois, int startIndex, int length) {
            // Only reads the scratch surface here; it must already hold the thresholded result
            // that OnSetRenderInfo produced.
            blurOp.OnRender(DstArgs, scratchArgs, SrcArgs, rois, startIndex, length);
        }

        protected override void OnCustomizeConfigUIWindowProperties(PropertyCollection props)
        {
            // Change the effect's window title
            props[ControlInfoPropertyNames.WindowTitle].Value = "ElvoZa's Bevel Selection v2.0";
            base.OnCustomizeConfigUIWindowProperties(props);
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            // scratchArgs is created only together with the first scratch surface, so both stay
            // tied to the same surface.
            if (scratch == null) {
                scratch = new Surface(dstArgs.Size);
                if (scratchArgs == null) {
                    scratchArgs = new RenderArgs(scratch);
                }
            }

            if (rois == null) {
                PdnRegion selectionRegion = this.EnvironmentParameters.GetSelection(srcArgs.Bounds);
                rois = selectionRegion.GetRegionScansInt();
            }

            int bevelWidth = newToken.GetProperty<Int32Property>(PropertyNames.BevelWidth).Value;
            bool direction = newToken.GetProperty<BooleanProperty>(PropertyNames.Direction).Value;
            // Rebuilds the scratch surface only when depth or direction changed; a color change
            // alone reuses it, because colors are applied later through the blur op. The order
            // matters: clear to alpha 0, mark selected pixels with alpha 1, draw highlights, then
            // threshold alpha.
            if (this.bevelWidth != bevelWidth || this.alternateDirection != direction) {
                this.bevelWidth = bevelWidth;
                this.alternateDirection = direction;

                scratch.Clear(scratchTransparentColor);

                PreRenderSelection();

                RenderHighlights();

                PostRenderSelection();
            }

            // Colors are read on every call, whether or not the scratch surface was rebuilt.
            this.highlightColor = ColorBgra.FromOpaqueInt32(newToken.GetProperty<Int32Property>(PropertyNames.HighlightColor).Value);
            this.shadowColor = ColorBgra.FromOpaqueInt32(newToken.GetProperty<Int32Property>(PropertyNames.ShadowColor).Value);

            // Rebuilt on every call, so new colors and depth reach OnRender even when the scratch
            // surface was kept.
            this.blurOp = new BlurColorAndBlendOp(bevelWidth, highlightColor, shadowColor);

            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        private sealed partial class BlurColorAndBlendOp {
            private int radius;
            private long waSum;
            private int[] weights;
            /// <summary>
            /// 256 colors indexed by a byte value, running from the shadow color at 0 to the
            /// highlight color at 255.
            /// </summary>
            private ColorBgra[] lerpTable;
            private UserBlendOp blendOp = UserBlendOps.CreateDefaultBlendOp();

            /// <summary>
            /// Weights must exist before CalculateBlurWeightTotal sums them.
            /// </summary>
            public BlurColorAndBlendOp(int radius, ColorBgra highlightColor, ColorBgra shadowColor) {
                this.radius = radius;
                this.weights = CreateBlurWeights(this.radius);
                CalculateBlurWeightTotal();
                this.lerpTable = MakeLerpTable(highlightColor, shadowColor);
            }

            /// <summary>
            /// i = 0 gives the shadow color, i = 255 the highlight color, and i = 128 a blend 128 /
            /// 255 ≈ 50.2% of the way toward the highlight.
            /// </summary>
            private ColorBgra[] MakeLerpTable(ColorBgra highlightColor, ColorBgra shadowColor) {
                ColorBgra[] lerpTable = new ColorBgra[256];
                for (int i = 0; i < 256; ++i) {
                    lerpTable[i] = ColorBgra.Lerp(shadowColor, highlightColor, i/255.0);
                }
                return lerpTable;
            }

            /// <summary>
            /// Builds triangular weights over 1 + 2 * amount entries: amount 2 gives [1, 2, 3, 2,
            /// 1]. The loop runs up to i == amount, so the center entry gets amount + 1 and is
            /// written twice with the same value.
            /// </summary>
            public int[] CreateBlurWeights(double amount) {
                int matrixSideLength = (int)(1 + 2.0 * amount);
                int[] weights = new int[matrixSideLength];
                for (int i = 0; i <= amount; ++i) {
                    weights[i] = i + 1;
                    weights[weights.Length - i - 1] = weights[i];
                }
                return weights;
            }

            /// <summary>
            /// Adds each weight times the 1D total, so waSum ends as the square of that total. This
            /// equals the sum over a 2D grid whose cells multiply a row weight by a column weight.
            /// For radius 2 the total is 9, so waSum is 81. It starts at 0 in each new instance.
            /// </summary>
            private void CalculateBlurWeightTotal() {
                long sum = 0;
                foreach (int weight in weights) {
                    sum += weight;
                }
                foreach (int weight in weights) {
                    waSum += weight * sum;
                }
            }

        }

        /// <summary>
        /// Marks every selected pixel as black with alpha 1, so selected pixels differ from the
        /// alpha-0 background that Clear left behind.
        /// </summary>
        private unsafe void PreRenderSelection() {
            ColorBgra dark = ColorBgra.FromBgra(0, 0, 0, 1);

            foreach (Rectangle rect in rois) {
                int width = rect.Width;
                for (int y = rect.Top; y < rect.Bottom; ++y) {
                    // The pointer starts at the rectangle's left edge and advances one pixel per
                    // step across width pixels of this row.
                    ColorBgra* pDst = scratch.GetPointAddressUnchecked(rect.Left, y);
                    for (int i = 0; i < width; i++) {
                        *pDst = dark;
                        pDst++;
                    }
                }
            }
        }

        /// <summary>
        /// Snaps alpha by its high bit: 0..127 become 0 and 128..255 become 255. A selected pixel
        /// still at the marker alpha of 1 ends transparent, while one at 200 becomes opaque. Color
        /// channels are left unchanged.
        /// </summary>
        private unsafe void PostRenderSelection() {
            foreach (Rectangle rect in rois) {
                int width = rect.Width;
                for (int y = rect.Top; y < rect.Bottom; ++y) {
                    ColorBgra* pDst = scratch.GetPointAddressUnchecked(rect.Left, y);
                    for (int i = 0; i < width; ++i) {
                        if ((pDst->A & 128) == 0) {
                            pDst->A = 0;
                        } else {
                            pDst->A = 255;
                        }
                        pDst++;
                    }
                }
            }
        }
    }
}
