/*
 * Displaces pixels along two angled directions by random amounts that stay constant across bands,
 * giving a jagged, stitched distortion. The host reads the settings declared in
 * OnCreatePropertyCollection and shown through OnCreateConfigUI. OnSetRenderInfo then copies them
 * into fields, and OnRender passes each rectangle to Render. Render rebuilds the same offset table
 * from the seed on every call, so separately rendered rectangles line up.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;


namespace jalbevio.effects.stitch
{
    internal class Stitch : PropertyBasedEffect
    {
        public static string StaticName { get { return "Stitch"; } }
        public static string StaticDialogName { get { return StaticName + " by jalbevio"; } }
        /// <summary>
        /// Lowest byte of the clock tick count at construction. It is XORed into Seed, so equal
        /// Seed settings give different patterns in different instances but repeat within one
        /// instance.
        /// </summary>
        byte instanceSeed;

        public Stitch() : base(StaticName, new Bitmap(typeof(Stitch), "icon.png"), SubmenuNames.Distort, EffectFlags.Configurable)
        {
            instanceSeed = (byte) DateTime.Now.Ticks;
        }

        public enum PropertyNames
        {
            Angle1, Angle2,
            Width, Distance, Wrap,
            Seed
        }

        /// <summary>
        /// Filled by OnSetRenderInfo and read by Render, so they must be set before any rendering.
        /// </summary>
        double Angle1, Angle2;
        int Width;
        int Distance;
        int Seed;
        bool Wrap;

        void Render(Surface dst, Surface src, Rectangle rect)
        {
            Rectangle sel = (EnvironmentParameters.GetSelection(src.Bounds)).GetBoundsInt();
            // A new generator with the same seed on every call gives each rectangle an identical
            // offset table.
            Random rnd = new Random(Seed);
            // Angle1 is measured from the other axis than Angle2. For example, Angle1 = 0 becomes
            // 90°, whose cosine is about zero, so the horizontal shift almost vanishes.
            double angle1 = 90.0 - Angle1;
            double angle2 = Angle2;
            int distance = Distance;

            // Example: Distance 5 with Angle1 = 45 widens the draw range from -5..5 to -6..6.
            if (angle1 % 90 != 0 || angle2 % 90 != 0)
                distance++;

            // The angles are in degrees; Math.Tan and Math.Cos below take radians.
            angle1 *= Math.PI / 180;
            angle2 *= Math.PI / 180;


            // One entry for each row or column of the selection's larger side; lookups below wrap
            // modulo this length.
            int[] offset = new int[Math.Max(sel.Height, sel.Width)];

            int j = 0;
            // Fills runs of Width equal values. With Width 3 and length 7, indices 0–2, 3–5 and 6
            // each get one draw. Width's minimum of 1 keeps j advancing.
            while (j < offset.Length)
            {
                int value = rnd.Next(-distance, distance + 1);
                for (int k = j; k < j + Width && k < offset.Length; k++)
                {
                    offset[k] = value;
                }
                j += Width;
            }

            for (int y = rect.Top; y < rect.Bottom; y++)
            {
                for (int x = rect.Left; x < rect.Right; x++)
                {
                    // Pixels on the same line tan(angle1)·y + x share an offset. Abs folds the
                    // negative remainders of double %. Example: 45°, x = 3, y = 4 gives index 7;
                    // an offset of 5 times cos 45° truncates to a shift of 3.
                    int n = (int)Math.Abs((Math.Tan(angle1) * y + x) % (offset.Length));
                    int xpos = x + (int)(Math.Cos(angle1) * offset[n]);

                    // Same scheme for the vertical shift, using Angle2 directly. At -45°, x = 3, y
                    // = 4 gives index 1.
                    n = (int)Math.Abs((Math.Tan(angle2) * x + y) % (offset.Length));
                    int ypos = y + (int)(Math.Cos(angle2) * offset[n]);

                    if (src.Bounds.Contains(xpos, ypos))
                    {
                        dst[x, y] = src[xpos, ypos];
                    }
                    else if (Wrap)
                    {
                        // A negative value wraps to the far edge, however far out it is. For
                        // example, with width 100, -3 and -103 map to 97 and 105 maps to 5.
                        dst[x, y] = src[((xpos % src.Width) + src.Width) % src.Width, ((ypos % src.Height) + src.Height) % src.Height];

                    }
                    else
                    {
                        // Default ColorBgra has all channels zero, so unwrapped pixels that fall
                        // outside the source become transparent black.
                        dst[x, y] = new ColorBgra();
                    }
                }
            }


        }
        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();
            // Distance 1–1000 and Width 1–100. Width must stay at least 1 or the fill loop in
            // Render never ends.
            props.Add(new Int32Property(PropertyNames.Distance, 5, 1, 1000));
            props.Add(new BooleanProperty(PropertyNames.Wrap, false));
            props.Add(new Int32Property(PropertyNames.Width, 1, 1, 100));
            props.Add(new DoubleProperty(PropertyNames.Angle1, 45, -180, 180));
            props.Add(new DoubleProperty(PropertyNames.Angle2, -45, -180, 180));
            props.Add(new Int32Property(PropertyNames.Seed, 0));

            return new PropertyCollection(props);
        }
        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo info = CreateDefaultConfigUI(props);
            info.SetPropertyControlType(PropertyNames.Angle1, PropertyControlType.AngleChooser);
            info.SetPropertyControlType(PropertyNames.Angle2, PropertyControlType.AngleChooser);
            // The increment button changes Seed on each click, which redraws every offset.
            info.SetPropertyControlType(PropertyNames.Seed, PropertyControlType.IncrementButton);

            info.SetPropertyControlValue(Stitch.PropertyNames.Angle1, ControlInfoPropertyNames.DisplayName, "Angle");
            // Blank display names keep these controls unlabelled; Wrap shows its text through
            // Description instead.
            info.SetPropertyControlValue(Stitch.PropertyNames.Angle2, ControlInfoPropertyNames.DisplayName, "");
            info.SetPropertyControlValue(Stitch.PropertyNames.Seed, ControlInfoPropertyNames.ButtonText, "Randomize");
            info.SetPropertyControlValue(Stitch.PropertyNames.Seed, ControlInfoPropertyNames.DisplayName, "");
            info.SetPropertyControlValue(Stitch.PropertyNames.Wrap, ControlInfoPropertyNames.DisplayName, "");
            info.SetPropertyControlValue(Stitch.PropertyNames.Wrap, ControlInfoPropertyNames.Description, "Wrap");

            return info;
        }
        protected override void OnCustomizeConfigUIWindowProperties(PropertyCollection props)
        {
            props[ControlInfoPropertyNames.WindowTitle].Value = StaticDialogName;
        }

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            Angle1 = newToken.GetProperty<DoubleProperty>(PropertyNames.Angle1).Value;
            Angle2 = newToken.GetProperty<DoubleProperty>(PropertyNames.Angle2).Value;
            Distance = newToken.GetProperty<Int32Property>(PropertyNames.Distance).Value;
            // Mixing in instanceSeed happens here, so Render only ever sees the combined seed.
            Seed = newToken.GetProperty<Int32Property>(PropertyNames.Seed).Value ^ instanceSeed;
            Width = newToken.GetProperty<Int32Property>(PropertyNames.Width).Value;
            Wrap = newToken.GetProperty<BooleanProperty>(PropertyNames.Wrap).Value;

            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        protected override void OnRender(Rectangle[] renderRects, int startIndex, int length)
        {
            // Handles only this call's slice of renderRects, one rectangle at a time.
            for (int ri = startIndex; ri < startIndex + length; ++ri)
            {
                this.Render(DstArgs.Surface, SrcArgs.Surface, renderRects[ri]);
            }
        }
    }
}
