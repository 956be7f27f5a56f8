/*
 * Applies a Paint.NET distortion that remaps each pixel of a selection through a vertical or
 * horizontal perspective or trapezoid transform. Paint.NET builds the settings dialog from the
 * property collection and its UI hints. It hands the chosen values to OnSetRenderInfo, which
 * stores them in the private fields, and OnRender then passes each tile rectangle to Render. For
 * every destination pixel, Render computes a source coordinate from the stored ratios and mode,
 * then fills the pixel by nearest-pixel or bilinear sampling of the source surface, writing a
 * transparent color where that coordinate falls outside the image.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.PropertySystem;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PerspectiveEffect
{
    public class PluginSupportInfo : IPluginSupportInfo
    {
        public string Author
        {
            get
            {
                return "J. Doe";
            }
        }
        public string Copyright
        {
            get
            {
                // Indexing [0] requires the assembly to carry this attribute; without it the
                // returned array is empty and the getter throws.
                return ((System.Reflection.AssemblyCopyrightAttribute)
                         this.GetType().Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false)[0]).Copyright;
            }
        }
        public string DisplayName
        {
            get
            {
                return ((System.Reflection.AssemblyProductAttribute)
                         this.GetType().Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false)[0]).Product;
            }
        }
        public Version Version
        {
            get
            {
                return this.GetType().Assembly.GetName().Version;
            }
        }
        public Uri WebsiteUri
        {
            get
            {
                return new Uri("http://effects-site.example/");
            }
        }
    }

    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "Perspective")]

    public class PerspectiveEffectPlugin
        : PropertyBasedEffect
    {
        public static string StaticName
        {
            get
            {
                return "Perspective";
            }
        }

        public static Image StaticIcon
        {
            get
            {
                // Loads the icon from a resource embedded in the assembly, located by name
                // relative to this type's namespace; each read creates a new Bitmap.
                return new Bitmap(typeof(PerspectiveEffectPlugin), "perspective.png");
            }
        }
        

        /// <summary>
        /// Keys for the six settings: Amount1 to Amount3 are the ratios, Amount4 the mode, Amount5
        /// the ratio link and Amount6 the quality switch, as labelled in OnCreateConfigUI.
        /// </summary>
        public enum PropertyNames
        {
            Amount1,
            Amount2,
            Amount3,
            Amount4,
            Amount5,
            Amount6,
        }

        /// <summary>
        /// Declaration order gives the values 0 to 3 that Render tests in Amount4: vertical
        /// perspective, horizontal perspective, vertical trapezoid, horizontal trapezoid.
        /// </summary>
        public enum Amount4Options
        {
            Amount4Option1 = 0,
            Amount4Option2 = 1,
            Amount4Option3 = 2,
            Amount4Option4 = 3
        }

        /// <summary>
        /// Render state, overwritten from the config token in OnSetRenderInfo; the initializers
        /// match the property defaults.
        /// </summary>
        private double Amount1 = 1.00;
        private double Amount2 = 1.00;
        private double Amount3 = 1.00;
        private byte Amount4 = 1;
        private bool Amount5 = false;
        private bool Amount6 = true;

        
        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();
            
            // Ratios range from 0.01 to 16 with default 1; the lower bound keeps the divisions by
            // Amount1, Amount2 and Amount3 in Render from being divisions by zero.
            props.Add(new DoubleProperty(PropertyNames.Amount1, 1.00, 0.01, 16.00));
            props.Add(new DoubleProperty(PropertyNames.Amount2, 1.00, 0.01, 16.00));
            props.Add(new DoubleProperty(PropertyNames.Amount3, 1.00, 0.01, 16.00));
            props.Add(StaticListChoiceProperty.CreateForEnum<Amount4Options>(PropertyNames.Amount4, Amount4Options.Amount4Option1 , false));
            props.Add(new BooleanProperty(PropertyNames.Amount5, false));
            props.Add(new BooleanProperty(PropertyNames.Amount6, true));

            return new PropertyCollection(props);
        }

        protected override PaintDotNet.IndirectUI.ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            PaintDotNet.IndirectUI.ControlInfo configUI = CreateDefaultConfigUI(props);

            configUI.SetPropertyControlValue(PropertyNames.Amount1, PaintDotNet.IndirectUI.ControlInfoPropertyNames.DisplayName, "Ratio1-Top or Left");
            configUI.SetPropertyControlValue(PropertyNames.Amount1, PaintDotNet.IndirectUI.ControlInfoPropertyNames.SliderLargeChange, 0.25 );
            configUI.SetPropertyControlValue(PropertyNames.Amount1, PaintDotNet.IndirectUI.ControlInfoPropertyNames.SliderSmallChange, 0.05 );
            configUI.SetPropertyControlValue(PropertyNames.Amount1, PaintDotNet.IndirectUI.ControlInfoPropertyNames.UpDownIncrement, 0.01);
            configUI.SetPropertyControlValue(PropertyNames.Amount2, PaintDotNet.IndirectUI.ControlInfoPropertyNames.DisplayName, "Ratio2-Bottom or Right");
            configUI.SetPropertyControlValue(PropertyNames.Amount2, PaintDotNet.IndirectUI.ControlInfoPropertyNames.SliderLargeChange, 0.25);
            configUI.SetPropertyControlValue(PropertyNames.Amount2, PaintDotNet.IndirectUI.ControlInfoPropertyNames.SliderSmallChange, 0.05);
            configUI.SetPropertyControlValue(PropertyNames.Amount2, PaintDotNet.IndirectUI.ControlInfoPropertyNames.UpDownIncrement, 0.01);
            configUI.SetPropertyControlValue(PropertyNames.Amount3, PaintDotNet.IndirectUI.ControlInfoPropertyNames.DisplayName, "Ratio3-Hight or Width");
            configUI.SetPropertyControlValue(PropertyNames.Amount3, PaintDotNet.IndirectUI.ControlInfoPropertyNames.SliderLargeChange, 0.25 );
            configUI.SetPropertyControlValue(PropertyNames.Amount3, PaintDotNet.IndirectUI.ControlInfoPropertyNames.SliderSmallChange, 0.05 );
            configUI.SetPropertyControlValue(PropertyNames.Amount3, PaintDotNet.IndirectUI.ControlInfoPropertyNames.UpDownIncrement, 0.01);
            configUI.SetPropertyControlValue(PropertyNames.Amount4, PaintDotNet.IndirectUI.ControlInfoPropertyNames.DisplayName, "Vertical/Horizontal and Perspective/Trapezoid");
            // Display names are attached per enum value, so they must match the members of
            // Amount4Options.
            PaintDotNet.IndirectUI.PropertyControlInfo Amount4Control = configUI.FindControlForPropertyName(PropertyNames.Amount4);
            Amount4Control.SetValueDisplayName(Amount4Options.Amount4Option1, "Vertical Perspective");
            Amount4Control.SetValueDisplayName(Amount4Options.Amount4Option2, "Horizontal Perspective");
            Amount4Control.SetValueDisplayName(Amount4Options.Amount4Option3, "Vertical Trapezoid");
            Amount4Control.SetValueDisplayName(Amount4Options.Amount4Option4, "Horizontal Trapezoid");
            // The checkboxes get empty display names, so only their description text labels them.
            configUI.SetPropertyControlValue(PropertyNames.Amount5, PaintDotNet.IndirectUI.ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount5, PaintDotNet.IndirectUI.ControlInfoPropertyNames.Description, "Linked Ratio1 and Ratio2 ( use the slider of Ratio1 )");
            configUI.SetPropertyControlValue(PropertyNames.Amount6, PaintDotNet.IndirectUI.ControlInfoPropertyNames.DisplayName, string.Empty);
            configUI.SetPropertyControlValue(PropertyNames.Amount6, PaintDotNet.IndirectUI.ControlInfoPropertyNames.Description, "High Quality");

            return configUI;
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            Amount1 = ((DoubleProperty)newToken.GetProperty(PropertyNames.Amount1)).Value;
            Amount2 = ((DoubleProperty)newToken.GetProperty(PropertyNames.Amount2)).Value;
            Amount3 = ((DoubleProperty)newToken.GetProperty(PropertyNames.Amount3)).Value;
            // The choice value is the enum member; casting through int and then byte yields its
            // index 0 to 3.
            Amount4 = (byte)(int)((StaticListChoiceProperty)newToken.GetProperty(PropertyNames.Amount4)).Value;
            Amount5 = ((BooleanProperty)newToken.GetProperty(PropertyNames.Amount5)).Value;
            Amount6 = ((BooleanProperty)newToken.GetProperty(PropertyNames.Amount6)).Value;
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
            
        }

        protected override void OnCustomizeConfigUIWindowProperties(PropertyCollection props)
        {
            props[PaintDotNet.IndirectUI.ControlInfoPropertyNames.WindowTitle].Value = "Perspective　v2.0";
            base.OnCustomizeConfigUIWindowProperties(props);
        }

        /// <summary>
        /// Registers the effect under the Distort submenu; the Configurable flag makes Paint.NET
        /// open the dialog built above before rendering.
        /// </summary>
        public PerspectiveEffectPlugin()
            : base( StaticName , StaticIcon , SubmenuNames.Distort , EffectFlags.Configurable )
        {
        }

        /// <summary>
        /// Paint.NET may split the work and pass slices of rois; each rectangle is rendered on its
        /// own, and since Render writes only inside its rectangle but reads anywhere in the source,
        /// tiles do not depend on each other.
        /// </summary>
        protected override void OnRender(Rectangle[] rois, int startIndex, int length)
        {
            if(length == 0)
            {
                return;
            }

            for (int i = startIndex; i < (startIndex + length); i++)
            {
                Render(DstArgs.Surface, SrcArgs.Surface, rois[i]);
            }
        }

        private void Render(Surface dst, Surface src, Rectangle rect)
        {
            // When linking is on, Amount2 is overwritten with Amount1 before the coefficients are
            // computed, so both ends use the same ratio.
            if (Amount5 == true)
                Amount2 = Amount1;

            double s1, s2, k1, k2, t1, t2;
            // Each ratio r becomes (1 - r) / r, so a ratio of 1 gives 0, 2 gives -0.5 and 0.5
            // gives 1; these feed the z1 and r0 terms of the perspective curve.
            s1 = (1 - Amount1) / Amount1;
            s2 = (1 - Amount2) / Amount2;
            double s2_1;
            // t1 and t2 both hold 1 / Amount3, the stretch along the mode's main axis; with
            // Amount3 = 2, the first half of the source fills the whole height or width.
            t1 = 1.00 / Amount3;
            t2 = 1.00 / Amount3;
            double pi1, pc1, pi3, pc3, pi4, pc4, pi5, pc5, i4, i5;
            double x1 = 0, y1 = 0;
            int x, y, x0, y0, i20, i21, cx, cy;
            double z0, z1, r0, r1, r90;
            ColorBgra p, p0, pt0, p30, p31, p40, pb;
            // cx and cy are the right and bottom edges of the whole destination surface, not of
            // the tile, so every tile is centred and scaled on the full image.
            Rectangle dr = dst.Bounds;
            cx = dr.Right;
            cy = dr.Bottom;
            // With z0 fixed at 1, z1 and r0 equal s1 and s2, and r1 and r90 are the height and
            // width times (1 + r0), which is 1 / Amount2; for Amount2 = 2 and cy = 100, r1 is 50.
            z0 = 1;
            z1 = z0 * s1;
            r0 = z0 * s2;
            r1 = cy * (z0 + r0) / z0;
            r90 = cx * (z0 + r0) / z0;
            // pb is the primary color with alpha 0, written wherever the source coordinate falls
            // outside the image, so uncovered areas come out transparent.
            p = base.EnvironmentParameters.PrimaryColor;
            ColorBgra s = base.EnvironmentParameters.SecondaryColor;
            pb = p;
            pb.A = 0;

            // Copies the source tile into the destination first; the bilinear branch later reads
            // dst[x, y] as the starting value of each pixel it builds.
            for (y = rect.Top; y < rect.Bottom; ++y)
            {
                for (x = rect.Left; x < rect.Right; ++x)
                {
                    dst[x, y] = src[x, y];
                }
            }


            for (y = rect.Top; y < rect.Bottom; ++y)
            {
                for (x = rect.Left; x < rect.Right; ++x)
                {
                    // In vertical perspective mode each row is scaled horizontally about the
                    // centre column, by 1 / Amount1 at the top, moving linearly toward 1 / Amount2
                    // at y = cy * Amount3. With Amount1 = 2 and cx = 200, row 0 maps x = 0 to x1 =
                    // 50, so the top row shows the middle half of the source at twice the size. cx
                    // / 2 is integer division, so an odd width centres on the lower column.
                    if (Amount4 == 0)
                    {
                        s2_1 = 1 / (Amount1 + ((Amount2 - Amount1) * t1 * y) / cy);
                        x1 = s2_1 * (x - cx / 2) + cx / 2;
                        // Both branches map y = 0 to 0 and, with Amount3 = 1, y = cy to cy,
                        // bending the rows in between. For Amount1 = 1, Amount2 = 2, cy = 100: z1
                        // = 0, r0 = -0.5, r1 = 50, and y = 50 gives 1 / (0.02 + 0.01) = 33.3,
                        // times 100 / 50 = 66.7. At y = 0, z0 / 0 is infinity in double
                        // arithmetic, so y1 becomes 0 instead of throwing.
                        if (Amount1 <= Amount2)
                        {
                            y1 = (z1 + z0) / (z0 / (y / Amount3) + (z1 - r0) / r1);
                            y1 = y1 * cy / r1;
                        }
                            
                        // For Amount1 = 2, Amount2 = 1, Amount3 = 1, cy = 100: z1 = -0.5, r0 = 0,
                        // r1 = 100, so y = 50 gives 25 / 0.75 = 33.3 and y = 100 gives 100.
                        if (Amount1 > Amount2)
                        {
                            y1 = y / (Amount3) * (z0 + z1) / (z0 - (y / Amount3) * (r0 - z1) / r1);
                            y1 = y1 * z0 / (z0 + r0);

                        }
                    }

                    // In horizontal perspective mode the formulas are the same with the axes
                    // swapped: each column is scaled vertically about the centre row, and x is
                    // bent using r90 in place of r1.
                    if (Amount4 == 1)
                    {
                        s2_1 = 1 / (Amount1 + ((Amount2 - Amount1) * t1 * x) / cx);
                        y1 = s2_1 * (y - cy / 2) + cy / 2;
                        if (Amount1 <= Amount2)
                        {
                            x1 = (z1 + z0) / (z0 / (x / Amount3) + (z1 - r0) / r90);
                            x1 = x1 * cx / r90;
                        }
                            
                        if (Amount1 > Amount2)
                        {
                            x1 = x / (Amount3) * (z0 + z1) / (z0 - (x / Amount3) * (r0 - z1) / r90);
                            x1 = x1 * z0 / (z0 + r0);
                        }
                    }
                    // In vertical trapezoid mode each row gets the same horizontal scaling, but y
                    // is stretched only linearly by 1 / Amount3, with no perspective bend.
                    if (Amount4 == 2)
                    {
                        s2_1 = 1 / (Amount1 + ((Amount2 - Amount1) * t1 * y) / cy);
                        x1 = s2_1 * (x - cx / 2) + cx / 2;
                        y1 = t1 * y;
                    }
                        
                    // In horizontal trapezoid mode each column is scaled vertically, and x is
                    // stretched linearly by t2.
                    if (Amount4 == 3)
                    {
                        s2_1 = 1 / (Amount1 + ((Amount2 - Amount1) * t1 * x) / cx);
                        y1 = s2_1 * (y - cy / 2) + cy / 2;
                        x1 = t2 * x;
                    }
                        
                    // Nearest-pixel sampling: the bound cx - 0.5 keeps x1 + 0.5 below cx, so the
                    // rounded index is at most cx - 1; with cx = 100, x1 is accepted only below
                    // 99.5, which rounds to 99.
                    if (Amount6 == false)
                    {
                        if (x1 >= 0 && x1 < cx - 0.5 && y1 >= 0 && y1 < cy - 0.5)
                        {
                            x0 = (int)(x1 + 0.5);
                            y0 = (int)(y1 + 0.5);

                            {
                                dst[x, y] = src[x0, y0];
                            }
                        }
                        else
                        {
                            dst[x, y] = pb;
                        }
                    }
                    else if (Amount6 == true)
                    {
                        // Bilinear sampling from the four source pixels around (x1, y1). Because
                        // x1 and y1 are non-negative here, the int casts floor them. The right and
                        // lower neighbours are clamped to the last column and row, so at those
                        // edges one pixel is used twice.
                        if (x1 >= 0 && x1 < cx && y1 >= 0 && y1 < cy)
                        {
                            x0 = (int)x1;
                            if (x0 < 0) x0 = 0;
                            i20 = x0 + 1;
                            if (i20 > cx - 1) i20 = x0;

                            y0 = (int)y1;
                            if (y0 < 0) y0 = 0;
                            i21 = y0 + 1;
                            if (i21 > cy - 1) i21 = y0;

                            // The fractional offsets serve as weights: x1 = 10.25 gives x0 = 10,
                            // with 75% taken from column 10 and 25% from column 11.
                            pi1 = x1 - x0;
                            pc1 = 1 - pi1;
                            pi3 = y1 - y0;
                            pc3 = 1 - pi3;

                            pt0 = dst[x, y];
                            p0 = src[x0, y0];
                            // When either ratio is below 1, in vertical perspective mode a tap
                            // gets zero alpha when x0 is the first column. The checks that follow
                            // do the same for the last column and, in horizontal perspective mode,
                            // for the first and last row, so the blend fades toward transparency
                            // along those edges.
                            if( ( Amount1 < 1 ) || ( Amount2 < 1 ))
                            {
                                if (Amount4 == 0 && x0 == 0)
                                {
                                    p0.A = 0;
                                }
                            }
                            if( ( Amount1 < 1) || (Amount2 < 1))
                            {
                                if (Amount4 == 1 && y0 == 0)
                                {
                                    p0.A = 0;
                                }
                            }

                            p30 = src[i20, y0];
                            if((Amount1 < 1) || (Amount2 < 1 ))
                            {
                                if (Amount4 == 0 && x0 == cx-1)
                                {
                                    p30.A = 0;
                                }
                            }
                            if((Amount1 < 1) || (Amount2 < 1))
                            {
                                if (Amount4 == 1 && y0 == 0)
                                {
                                    p30.A = 0;
                                }
                            }

                            p31 = src[x0, i21];
                            if((Amount1 < 1) || (Amount2 < 1 ))
                            {
                                if (Amount4 == 0 && x0 == 0)
                                {
                                    p31.A = 0;
                                }
                            }
                            if((Amount1 < 1) || (Amount2 < 1))
                            {
                                if (Amount4 == 1 && y0 == cy -1)
                                {
                                    p31.A = 0;
                                }
                            }

                            p40 = src[i20, i21];
                            if((Amount1 < 1) || (Amount2 < 1 ))
                            {
                                if (Amount4 == 0 && x0 == cx - 1)
                                {
                                    p40.A = 0;
                                }
                            }
                            if((Amount1 < 1) || (Amount2 < 1))
                            {
                                if (Amount4 == 1 && y0 == cy - 1)
                                {
                                    p40.A = 0;
                                }
                            }

                            // Each channel, alpha included, is blended first along x for the upper
                            // and lower pairs, then along y. The byte cast truncates, so 127.9
                            // becomes 127. All four channels of pt0 are overwritten.
                            k1 = p0.R * pc1 + p30.R * pi1;
                            k2 = p31.R * pc1 + p40.R * pi1;
                            pt0.R = (byte)(k1 * pc3 + k2 * pi3);

                            i4 = p0.G * pc1 + p30.G * pi1;
                            i5 = p31.G * pc1 + p40.G * pi1;
                            pt0.G = (byte)(i4 * pc3 + i5 * pi3);

                            pi4 = p0.B * pc1 + p30.B * pi1;
                            pi5 = p31.B * pc1 + p40.B * pi1;
                            pt0.B = (byte)(pi4 * pc3 + pi5 * pi3);

                            pc4 = p0.A * pc1 + p30.A * pi1;
                            pc5 = p31.A * pc1 + p40.A * pi1;
                            pt0.A = (byte)(pc4 * pc3 + pc5 * pi3);

                            dst[x, y] = pt0;
                        }
                        else
                        {
                            // Outside the source the pixel becomes transparent, as in the
                            // nearest-pixel branch.
                            dst[x, y] = pb;
                        }
                    }
                }
            }
        }
    }
}
