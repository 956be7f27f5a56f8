/*
 * Fragment blur that averages copies of the source shifted by the token's point offsets. Render
 * handles rois entries from startIndex for length entries. For every destination pixel it sums
 * each channel of the source pixels at (x − offset.X, y − offset.Y) that land inside the source.
 * It then writes their rounded mean, or copies the source pixel when none land inside.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using System;
using System.Drawing;

namespace LanviVio.Norvitra.Effects {
    [EffectCategory(EffectCategory.Effect)]
    public class FragmentEffect : Effect {

        public FragmentEffect()
            : base("Fragment", null, SubmenuNames.Blurs, EffectDirectives.None, true) {
        }

        public override EffectConfigDialog CreateConfigDialog() {
            return new FragmentEffectConfigDialog();
        }

        public unsafe override void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length) {
            FragmentEffectConfigToken etoken = parameters as FragmentEffectConfigToken;
            
            Surface dst = dstArgs.Surface;
            Surface src = srcArgs.Surface;
            Point[] pts = etoken.PointOffsets;
            
            for (int i = startIndex; i < startIndex + length; i++) {
                Rectangle rect = rois[i];
                
                for (int j = rect.Top; j < rect.Bottom; j++) {
                    ColorBgra* pF;
                    // pF walks the destination row in step with k, so each branch below must
                    // advance it exactly once.
                    pF = dst.GetPointAddressUnchecked(rect.Left, j);
                    
                    for (int k = rect.Left; k < rect.Right; k++) {
                        
                        int blue = 0;
                        int green = 0;
                        int red = 0;
                        int alpha = 0;
                        
                        int count = 0;
                        
                        double scale = 0.0;
                        
                        // Offsets are subtracted, so an offset of (5, 0) samples the pixel five to
                        // the left. Every in-bounds offset counts, so a duplicate offset counts
                        // twice.
                        foreach (Point p in pts) {
                            
                            int x = k - p.X;
                            int y = j - p.Y;
                            
                            if (x >= 0 && x < src.Bounds.Width && y >= 0 && y < src.Bounds.Height) {
                                ColorBgra pixel = *src.GetPointAddress(x, y);

                                blue += pixel.B;
                                green += pixel.G;
                                red += pixel.R;
                                alpha += pixel.A;
                                count++;
                            }
                        }
                        
                        // Channels are averaged plainly, without alpha weighting, and halves round
                        // up. Blue values 1, 1, 1, 2 sum to 5, and 5 × 0.25 = 1.25 gives 1; a sum
                        // of 6 gives 1.5, which rounds to 2.
                        if (count > 0) {
                            scale = 1.0 / count;
                            *(pF++) = ColorBgra.FromBgra((byte)Math.Round(blue * scale, MidpointRounding.AwayFromZero), (byte)Math.Round(green * scale, MidpointRounding.AwayFromZero), (byte)Math.Round(red * scale, MidpointRounding.AwayFromZero), (byte)Math.Round(alpha * scale, MidpointRounding.AwayFromZero));
                        }
                        else {
                            (*pF).Bgra = src.GetPoint(k, j).Bgra;
                            // The copy above writes through pF without moving it, so the pointer
                            // is advanced here.
                            pF++;
                        }
                    }// for k
                }// for j
            }// for i
        }
    }
}
