/*
 * A Paint.NET effect that splits the image into a grid of blocks anchored at the image origin and
 * fills each block with a bilinear gradient between the pixels at its four corners.
 * OnCreatePropertyCollection defines the settings and OnCreateConfigUI labels them.
 * OnSetRenderInfo copies the chosen values and the selection bounds into fields, and OnRender
 * reads those fields for every pixel, so it depends on OnSetRenderInfo having run first. The Mode
 * setting decides whether ColorBgraBlender.Blend or ColorBgra.Lerp mixes the corner colors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using PaintDotNet;
using PaintDotNet.IndirectUI;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;

using jalbevio.effects.common;

namespace jalbevio.effects.gradientblocks
{
    public class GradientBlocks : PropertyBasedEffect
    {
        public enum PropertyNames
        {
            Width,
            Height,
            Square,
            Mode,
            Match,
        }

        public enum SampleMethod
        {
            GammaAdjusted,
            Linear,
        }

        private int Width;
        private int Height;
        private SampleMethod Sample;
        private bool Match;
        
        /// <summary>
        /// Bounding box of the current selection. Each cell is clipped to it, so corner samples
        /// stay within these bounds and cells at the border shrink.
        /// </summary>
        private Rectangle selbounds;

        public GradientBlocks()
            : base(StaticName, Icon, SubmenuNames.Blurs, EffectFlags.Configurable)
        {
        }

        public static Image Icon
        {
            get
            {
                return new Bitmap(typeof(GradientBlocks), "icon.png");
            }
        }

        public static string StaticName
        {
            get
            {
                return "Gradient Blocks";
            }
        }

        public static string StaticDialogName
        {
            get
            {
                return (GradientBlocks.StaticName + " by jalbevio");
            }
        }

        protected override void OnCustomizeConfigUIWindowProperties(PropertyCollection props)
        {
            props[ControlInfoPropertyNames.WindowTitle].Value = StaticDialogName;
        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo configUI = CreateDefaultConfigUI(props);

            configUI.SetPropertyControlValue(PropertyNames.Width, ControlInfoPropertyNames.DisplayName, "Block width");
            configUI.SetPropertyControlValue(PropertyNames.Height, ControlInfoPropertyNames.DisplayName, "Block height");
            // The display name is left empty so only the description text labels the checkbox.
            configUI.SetPropertyControlValue(PropertyNames.Square, ControlInfoPropertyNames.DisplayName, "");
            configUI.SetPropertyControlValue(PropertyNames.Square, ControlInfoPropertyNames.Description, "Keep square");

            configUI.SetPropertyControlType(PropertyNames.Mode, PropertyControlType.RadioButton);
            PropertyControlInfo mode = configUI.FindControlForPropertyName(PropertyNames.Mode);
            mode.SetValueDisplayName(SampleMethod.GammaAdjusted.ToString(), "Gamma-adjusted");

            configUI.SetPropertyControlValue(PropertyNames.Match, ControlInfoPropertyNames.DisplayName, "");
            configUI.SetPropertyControlValue(PropertyNames.Match, ControlInfoPropertyNames.Description, "Match edges");

            return configUI;
        }

        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();

            props.Add(new Int32Property(PropertyNames.Width, 25, 1, 1000));
            props.Add(new Int32Property(PropertyNames.Height, 25, 1, 1000));
            props.Add(new BooleanProperty(PropertyNames.Square, true));
            props.Add(new BooleanProperty(PropertyNames.Match, false));
            // The choices are the SampleMethod member names, which OnSetRenderInfo parses back
            // with Enum.Parse, so renaming a member changes the stored choice strings.
            props.Add(new StaticListChoiceProperty(PropertyNames.Mode, Enum.GetNames(typeof(SampleMethod))));

            List<PropertyCollectionRule> propRules = new List<PropertyCollectionRule>();
            // Uses the Square checkbox to tie Width and Height together.
            propRules.Add(new LinkValuesBasedOnBooleanRule<int, Int32Property>(new object[] { PropertyNames.Width, PropertyNames.Height }, PropertyNames.Square, false));

            return new PropertyCollection(props, propRules);
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            Width = newToken.GetProperty<Int32Property>(PropertyNames.Width).Value;
            Height = newToken.GetProperty<Int32Property>(PropertyNames.Height).Value;

            Match = newToken.GetProperty<BooleanProperty>(PropertyNames.Match).Value;

            string sampler = (string)newToken.GetProperty<StaticListChoiceProperty>(PropertyNames.Mode).Value;
            Sample = (SampleMethod)Enum.Parse(typeof(SampleMethod), sampler);

            // Cached here because OnRender may run on many rectangles and needs the same clipping
            // bounds for each.
            selbounds = EnvironmentParameters.GetSelection(srcArgs.Bounds).GetBoundsInt();

            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        protected override unsafe void OnRender(Rectangle[] renderRects, int startIndex, int length)
        {
            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Rectangle rect = renderRects[i];

                for (int y = rect.Top; y < rect.Bottom; y++)
                {
                    // The row pointer starts at rect.Left and each SampleMethod case advances it
                    // by one pixel per x.
                    ColorBgra* dst = DstArgs.Surface.GetPointAddressUnchecked(rect.Left, y);

                    for (int x = rect.Left; x < rect.Right; x++)
                    {
                        // With Width 25 and x = 60, the cell starts at 50 and spans columns 50 to
                        // 74.
                        Rectangle cellRect = GetCellBox(x, y, Width, Height);
                        if (Match)
                        {
                            // Growing the cell by one moves the right and bottom corner samples
                            // onto the first column and row of the neighbouring cell. Adjacent
                            // blocks then share edge colors: for the cell at 50, the right corner
                            // is read at 75 and the fraction becomes (x - 50) / 26.
                            cellRect.Width += 1;
                            cellRect.Height += 1;
                        }

                        cellRect.Intersect(selbounds);

                        switch (Sample)
                        {
                            case SampleMethod.GammaAdjusted: *dst = GetColorGammaCorrected(SrcArgs.Surface, cellRect, x, y); dst++; break;
                            case SampleMethod.Linear: *dst = GetColor(SrcArgs.Surface, cellRect, x, y); dst++; break;

                            // Enum.Parse of a listed choice only yields the two handled members.
                            default: throw new ArgumentException("Sample");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Bilinear interpolation: the top corners are mixed by the horizontal fraction, the bottom
        /// corners the same way, then the two results are mixed by the vertical fraction. The
        /// fraction runs from 0 at the left edge to (Width - 1) / Width at the last pixel. With
        /// Width 25 this is 24/25 = 0.96, so the far corner color is never fully reached inside the
        /// cell.
        /// </summary>
        private static ColorBgra GetColorGammaCorrected(Surface surface, Rectangle cellRect, int x, int y)
        {
            ColorBgra c0 = surface[cellRect.Left, cellRect.Top];
            ColorBgra c1 = surface[cellRect.Right - 1, cellRect.Top];
            ColorBgra c2 = surface[cellRect.Left, cellRect.Bottom - 1];
            ColorBgra c3 = surface[cellRect.Right - 1, cellRect.Bottom - 1];

            ColorBgra c4 = ColorBgraBlender.Blend(c0, c1, ((float)(x - cellRect.Left)) / cellRect.Width);

            ColorBgra c5 = ColorBgraBlender.Blend(c2, c3, ((float)(x - cellRect.Left)) / cellRect.Width);

            return ColorBgraBlender.Blend(c4, c5, ((float)(y - cellRect.Top)) / cellRect.Height);
        }

        /// <summary>
        /// Same corner sampling and fractions as GetColorGammaCorrected, but mixes with
        /// ColorBgra.Lerp instead of ColorBgraBlender.Blend.
        /// </summary>
        private static ColorBgra GetColor(Surface surface, Rectangle cellRect, int x, int y)
        {
            ColorBgra c0 = surface[cellRect.Left, cellRect.Top];
            ColorBgra c1 = surface[cellRect.Right - 1, cellRect.Top];
            ColorBgra c2 = surface[cellRect.Left, cellRect.Bottom - 1];
            ColorBgra c3 = surface[cellRect.Right - 1, cellRect.Bottom - 1];

            ColorBgra c4 = ColorBgra.Lerp(c0, c1, ((float)(x - cellRect.Left)) / cellRect.Width);

            ColorBgra c5 = ColorBgra.Lerp(c2, c3, ((float)(x - cellRect.Left)) / cellRect.Width);

            return ColorBgra.Lerp(c4, c5, ((float)(y - cellRect.Top)) / cellRect.Height);
        }

        /// <summary>
        /// Rounds x and y down to the nearest multiple of the cell size, so the grid is aligned to
        /// the image origin, not to the selection. For example, x = 60 with cellWidth 25 gives modX
        /// 10 and a left edge of 50. The Int32Property minimum of 1 keeps the modulo from dividing
        /// by zero.
        /// </summary>
        private static Rectangle GetCellBox(int x, int y, int cellWidth, int cellHeight)
        {
            int modX = x % cellWidth;
            int modY = y % cellHeight;

            Point p = new Point(x - modX, y - modY);
            return new Rectangle(p, new Size(cellWidth, cellHeight));
        }

    }
}
