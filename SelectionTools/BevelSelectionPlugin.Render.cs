using System;
using System.Drawing;
using PaintDotNet;

namespace SelectionTools {
    public partial class BevelSelectionPlugin {
        /// <summary>
        /// Light from the top left: selected pixels within the bevel depth of the selection's top
        /// or left edge take the highlight, those within it of the bottom or right edge the shadow
        /// (the nearer edge wins at the corners), and the rest of the selection is cleared.
        /// </summary>
        private void RenderHighlightsLeft(Rectangle rect) {
            RenderHighlights(rect, -1);
        }

        /// <summary>Light from the top right: the top and right edges take the highlight, the
        /// bottom and left edges the shadow.</summary>
        private void RenderHighlightsRight(Rectangle rect) {
            RenderHighlights(rect, 1);
        }

        /// <param name="litSide">-1 when the left edge is lit, 1 when the right edge is.</param>
        private unsafe void RenderHighlights(Rectangle rect, int litSide) {
            PdnRegion selection = this.EnvironmentParameters.GetSelection(scratch.Bounds);
            for (int y = rect.Top; y < rect.Bottom; ++y) {
                ColorBgra* pDst = scratch.GetPointAddressUnchecked(rect.Left, y);
                for (int x = rect.Left; x < rect.Right; ++x) {
                    int lit = Math.Min(EdgeDistance(selection, x, y, 0, -1), EdgeDistance(selection, x, y, litSide, 0));
                    int dark = Math.Min(EdgeDistance(selection, x, y, 0, 1), EdgeDistance(selection, x, y, -litSide, 0));
                    if (lit < bevelWidth && lit <= dark) {
                        *pDst = scratchHighlightColor;
                    } else if (dark < bevelWidth) {
                        *pDst = scratchShadowColor;
                    } else {
                        *pDst = scratchTransparentColor;
                    }
                    pDst++;
                }
            }
        }

        /// <summary>Steps from (x, y) in direction (dx, dy) to the first pixel outside the selection
        /// (or the image), counting at most the bevel depth.</summary>
        private int EdgeDistance(PdnRegion selection, int x, int y, int dx, int dy) {
            for (int d = 0; d < bevelWidth; ++d) {
                x += dx;
                y += dy;
                if (!scratch.IsVisible(x, y) || !selection.IsVisible(x, y)) {
                    return d;
                }
            }
            return bevelWidth;
        }

        private sealed partial class BlurColorAndBlendOp {
            /// <summary>
            /// Each destination pixel: the scratch surface blurred through the weights (pixels off
            /// the surface count as transparent), its brightness picking a colour between shadow
            /// and highlight from the lerp table at the blurred opacity, blended over the source.
            /// </summary>
            public unsafe void OnRender(RenderArgs dst, RenderArgs scratch, RenderArgs src, Rectangle[] rois, int startIndex, int length) {
                Surface s = scratch.Surface;
                for (int i = startIndex; i < startIndex + length; ++i) {
                    Rectangle rect = rois[i];
                    for (int y = rect.Top; y < rect.Bottom; ++y) {
                        ColorBgra* pSrc = src.Surface.GetPointAddressUnchecked(rect.Left, y);
                        ColorBgra* pDst = dst.Surface.GetPointAddressUnchecked(rect.Left, y);
                        for (int x = rect.Left; x < rect.Right; ++x) {
                            long aSum = 0, iSum = 0;
                            for (int v = -radius; v <= radius; ++v) {
                                int sy = y + v;
                                if (sy < 0 || sy >= s.Height) continue;
                                for (int u = -radius; u <= radius; ++u) {
                                    int sx = x + u;
                                    if (sx < 0 || sx >= s.Width) continue;
                                    ColorBgra c = s.GetPointUnchecked(sx, sy);
                                    long wa = (long)weights[u + radius] * weights[v + radius] * c.A;
                                    aSum += wa;
                                    iSum += wa * c.GetIntensityByte();
                                }
                            }
                            ColorBgra color = aSum == 0 ? lerpTable[0] : lerpTable[iSum / aSum];
                            color.A = (byte)(color.A * aSum / (255 * waSum));
                            *pDst = blendOp.Apply(*pSrc, color);
                            ++pSrc;
                            ++pDst;
                        }
                    }
                }
            }
        }
    }
}
