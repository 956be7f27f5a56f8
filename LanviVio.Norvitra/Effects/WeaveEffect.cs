/*
 * Renders a woven-strand pattern over the selection as a Paint.NET render effect. All drawing
 * happens in OnSetRenderInfo: it clips the destination to the selection, copies the source in,
 * then covers the selection bounds with a rotated tiling brush that CreateWeaveBrush builds from
 * the Size setting. OnRender is empty, so the per-rectangle pass adds nothing.
 */
using LanviVio.Norvitra.Properties;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace LanviVio.Norvitra.Effects
{
    [EffectTypeHint(EffectTypeHint.Elements | EffectTypeHint.NonFilter)]
    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "Weave")]
    public sealed class WeaveEffect : PropertyBasedEffect
    {
        public static string StaticName => "Weave";

        public WeaveEffect()
            : base(StaticName, Resources.EdBlank, SubmenuNames.Render, EffectFlags.Configurable)
        {
        }

        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();
            // The minimum of 10 keeps the shading margin in CreateWeaveBrush at 2 pixels or more.
            props.Add(new Int32Property(PropertyName.Size, 10, 10, 250));
            props.Add(new DoubleProperty(PropertyName.Angle, 25, -180, 180));
            return new PropertyCollection(props);
        }

        protected override PaintDotNet.IndirectUI.ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            PaintDotNet.IndirectUI.ControlInfo configUI = CreateDefaultConfigUI(props);
            configUI.SetPropertyControlValue(PropertyName.Size, PaintDotNet.IndirectUI.ControlInfoPropertyNames.DisplayName, "Size");
            configUI.SetPropertyControlValue(PropertyName.Size, "UseExponentialScale", true);
            configUI.SetPropertyControlValue(PropertyName.Size, PaintDotNet.IndirectUI.ControlInfoPropertyNames.SliderSmallChange, 1);
            configUI.SetPropertyControlValue(PropertyName.Size, PaintDotNet.IndirectUI.ControlInfoPropertyNames.SliderLargeChange, 5);
            configUI.SetPropertyControlValue(PropertyName.Size, PaintDotNet.IndirectUI.ControlInfoPropertyNames.DecimalPlaces, 1);
            configUI.SetPropertyControlValue(PropertyName.Angle, PaintDotNet.IndirectUI.ControlInfoPropertyNames.DisplayName, "Angle");
            configUI.FindControlForPropertyName(PropertyName.Angle).ControlType.Value
                = PaintDotNet.IndirectUI.PropertyControlType.AngleChooser;
            return configUI;
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            int width = newToken.GetProperty<Int32Property>(PropertyName.Size).Value;
            float ang = (float)newToken.GetProperty<DoubleProperty>(PropertyName.Angle).Value;

            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);

            Graphics gfx = dstArgs.Graphics;
            // The bounding rectangle is what the brush fills, while the clip keeps paint inside
            // non-rectangular selections.
            PdnRegion sel = EnvironmentParameters.GetSelection(srcArgs.Bounds);
            Rectangle selRect = sel.GetBoundsInt();

            Region clp = gfx.Clip;
            try
            {
                gfx.Clip = sel.GetRegionReadOnly();
                // Clear and the copy both honour the clip, so inside the selection the destination
                // starts as an exact copy of the source.
                gfx.Clear(Color.Transparent);
                gfx.DrawImageUnscaled(srcArgs.Bitmap, 0, 0);
                // Black paints the gaps and shaded strand ends; strand middles are transparent, so
                // the copied image shows through them.
                using (TextureBrush brush = CreateWeaveBrush(width, Color.Black))
                {
                    // The texture turns by the negated Angle; because the brush repeats a seamless
                    // tile, any angle works.
                    brush.RotateTransform(-ang);
                    gfx.FillRectangle(brush, selRect);
                }
            }
            finally
            {
                // Setting Clip copies the region, so the copy Clip returned can be released.
                gfx.Clip = clp;
                clp.Dispose();
            }
        }

        public static TextureBrush CreateWeaveBrush(int width, Color bkColor)
        {
            TextureBrush brush;
            // grad is 15% of the strand width, rounded; gaps are wid2 = 2*grad wide and the tile
            // period is two strands plus two gaps. For width 10: grad 2, wid2 4, size 28.
            int grad = (int)(width * 0.15 + 0.5);
            int wid2 = grad * 2;
            int size = width * 2 + wid2 * 2;
            using (Bitmap bmp1 = new Bitmap(width, width + wid2 * 2, PixelFormat.Format32bppArgb))
            {
                using (Graphics gfx1 = Graphics.FromImage(bmp1))
                {
                    Rectangle rect = new Rectangle(0, 0, width, width + wid2 * 2);
                    using (LinearGradientBrush lg = new LinearGradientBrush(rect, bkColor, Color.Transparent, LinearGradientMode.Vertical))
                    {
                        // Factor 0 is bkColor and 1 is transparent, so each strand is solid at
                        // both ends and clear across its middle 40% to 60%, which reads as dipping
                        // under its neighbours.
                        float[] factors = { 0.0f, 0.9f, 1.0f, 1.0f, 0.9f, 0.0f };
                        float[] positions = { 0.0f, 0.17f, 0.40f, 0.60f, 0.83f, 1.0f };

                        Blend blend = new Blend();
                        blend.Factors = factors;
                        blend.Positions = positions;
                        lg.Blend = blend;

                        gfx1.FillRectangle(lg, rect);
                    }
                }
                using (Bitmap bmp2 = new Bitmap(size, size, PixelFormat.Format32bppArgb))
                {
                    using (Graphics gfx2 = Graphics.FromImage(bmp2))
                    {
                        // Top, bottom
                        gfx2.DrawImageUnscaled(bmp1, grad, -grad);
                        // Strands are drawn at -grad and at size - grad so what is clipped off one
                        // edge reappears at the opposite edge; for width 10 this column spans x 2
                        // to 12 and covers y -2 to 16, with the wrapped copy filling y 26 to 28.
                        gfx2.DrawImageUnscaled(bmp1, grad, size - grad);

                        // The second column (x 16 to 26 for width 10) is shifted half a period,
                        // covering y -16 to 2 and 12 to 30, so its crossings alternate with the
                        // first column's.
                        gfx2.DrawImageUnscaled(bmp1, width + wid2 + grad, -width - wid2 - grad);
                        gfx2.DrawImageUnscaled(bmp1, width + wid2 + grad, width + grad);

                        // After the quarter turn the strand is width + 2*wid2 wide and width tall,
                        // with shading running left to right.
                        bmp1.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        gfx2.DrawImageUnscaled(bmp1, -width - wid2 - grad, grad);
                        gfx2.DrawImageUnscaled(bmp1, width + grad, grad);

                        // Left, right
                        gfx2.DrawImageUnscaled(bmp1, -grad, width + wid2 + grad);
                        gfx2.DrawImageUnscaled(bmp1, size - grad, width + wid2 + grad);

                        // Each wid2 square sits where two gap lines cross, the one spot no strand
                        // covers; for width 10 they are 4 by 4 at -2, 12 and 26 on each axis, the
                        // -2 and 26 ones being wrapped halves of the same hole.
                        Rectangle rect = new Rectangle(-grad, -grad, wid2, wid2);
                        using (SolidBrush sb = new SolidBrush(bkColor))
                        {
                            // Top-left
                            gfx2.FillRectangle(sb, rect);

                            // Top
                            rect.X = width + grad;
                            gfx2.FillRectangle(sb, rect);

                            // Top-right
                            rect.X = size - grad;
                            gfx2.FillRectangle(sb, rect);

                            // Left
                            rect.X = -grad;
                            rect.Y = width + grad;
                            gfx2.FillRectangle(sb, rect);

                            // Center
                            rect.X = width + grad;
                            gfx2.FillRectangle(sb, rect);

                            // Right
                            rect.X = size - grad;
                            gfx2.FillRectangle(sb, rect);

                            // Bottom-left
                            rect.X = -grad;
                            rect.Y = size - grad;
                            gfx2.FillRectangle(sb, rect);

                            // Bottom
                            rect.X = width + grad;
                            gfx2.FillRectangle(sb, rect);

                            // Bottom-right
                            rect.X = size - grad;
                            gfx2.FillRectangle(sb, rect);
                        }
                    }
                    // The caller owns the returned brush and must dispose it.
                    brush = new TextureBrush(bmp2);
                }
            }
            return brush;
        }

        protected override void OnRender(Rectangle[] renderRects, int startIndex, int length) { }

        public enum PropertyName
        {
            Size,
            Angle
        }
    }
}
