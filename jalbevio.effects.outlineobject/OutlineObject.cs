/*
 * Draws a colored outline around the opaque parts of a layer as a Paint.NET effect: the source is
 * blurred into the destination, each blurred pixel is recolored with the chosen color, and its
 * alpha is scaled up so the soft halo becomes a band. Either a Gaussian blur or, when an angle is
 * chosen, a motion blur supplies the halo. The original pixel is then blended onto the outline
 * with the chosen blend mode. OnSetRenderInfo must run before OnRender, because it configures the
 * two inner effects and sets the fields that rendering reads.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Windows.Forms;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;

namespace jalbevio.effects.outlineobject
{
    /// <summary>
    /// Each overload clamps to 0..255 before casting; the floating ones truncate toward zero, so
    /// 254.9 becomes 254.
    /// </summary>
    public static class TempExtensions
    {
        public static byte ClampToByte(this int val)
        {
            if (val > 255) return 255;
            if (val < 0) return 0;
            return (byte)val;
        }
        public static byte ClampToByte(this double val)
        {
            if (val > 255) return 255;
            if (val < 0) return 0;
            return (byte)val;
        }
        public static byte ClampToByte(this float val)
        {
            if (val > 255f) return 255;
            if (val < 0f) return 0;
            return (byte)val;
        }
    }
    public class OutlineObject
        : PropertyBasedEffect
    {
        public enum PropertyNames
        {
            Width,
            Softness,
            Color,
            Angle,
            UseAngle,
            CenteredAngle,
            BlendOp,
            DonateButton
        }

        public static string StaticName
        {
            get
            {
                return "Outline Object";
            }
        }
        public static string StaticDialogName
        {
            get
            {
                return StaticName + " by jalbevio";
            }
        }
        /// <summary>
        /// The two inner blur effects are created once here and reconfigured on every
        /// OnSetRenderInfo call.
        /// </summary>
        public OutlineObject()
            : base(OutlineObject.StaticName, new Bitmap(typeof(OutlineObject), "icon.png"), PaintDotNet.SubmenuNames.Object, EffectFlags.Configurable)
        {
            gbe = new GaussianBlurEffect();
            mbe = new MotionBlurEffect();
        }
        /// <summary>
        /// Copies of the token values, taken in OnSetRenderInfo and read by OnRender.
        /// </summary>
        int Width;
        int Softness;
        ColorBgra Color;

        double Angle;
        bool UseAngle;
        bool CenteredAngle;

        UserBlendOp BlendOp;

        /// <summary>
        /// Last seen value of the increment button, kept so that a click can be detected as a
        /// change in value.
        /// </summary>
        int DonateButton;
        protected override void OnCustomizeConfigUIWindowProperties(PropertyCollection props)
        {
            // Change the effect's window title
            props[ControlInfoPropertyNames.WindowTitle].Value = StaticDialogName;
        }

        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();
            List<PropertyCollectionRule> rules = new List<PropertyCollectionRule>();
            props.Add(new Int32Property(PropertyNames.Width, 2, 1, 100));
            props.Add(new Int32Property(PropertyNames.Softness, 127, 0, 255));
            // The primary color's alpha is forced to 255 so the default fits the property's
            // 0x000000..0xffffff range.
            int initcol = ColorBgra.ToOpaqueInt32(base.EnvironmentParameters.PrimaryColor.NewAlpha(255));
            props.Add(new Int32Property(PropertyNames.Color, initcol, 0x000000, 0xffffff));
            props.Add(new DoubleProperty(PropertyNames.Angle, 0, -180, 180));
            props.Add(new BooleanProperty(PropertyNames.UseAngle, false));
            props.Add(new BooleanProperty(PropertyNames.CenteredAngle, false));
            props.Add(new StaticListChoiceProperty(PropertyNames.BlendOp, UserBlendOps.GetBlendOps()));
            props.Add(new Int32Property(PropertyNames.DonateButton, 0, 0, 255));

            // With the inverse flag set, Angle and Both Sides are read-only while Angled is
            // unchecked.
            rules.Add(new ReadOnlyBoundToBooleanRule(PropertyNames.Angle, PropertyNames.UseAngle, true));
            rules.Add(new ReadOnlyBoundToBooleanRule(PropertyNames.CenteredAngle, PropertyNames.UseAngle, true));

            return new PropertyCollection(props, rules);
        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo configUI = CreateDefaultConfigUI(props);
            configUI.SetPropertyControlType(PropertyNames.Color, PropertyControlType.ColorWheel);
            {
                configUI.SetPropertyControlValue(PropertyNames.UseAngle, ControlInfoPropertyNames.Description, "Angled");
                // The checkbox label is carried by Description, so the display name is blanked to
                // avoid a second caption.
                configUI.SetPropertyControlValue(PropertyNames.UseAngle, ControlInfoPropertyNames.DisplayName, "");
                configUI.SetPropertyControlValue(PropertyNames.CenteredAngle, ControlInfoPropertyNames.Description, "Both Sides");
                configUI.SetPropertyControlValue(PropertyNames.CenteredAngle, ControlInfoPropertyNames.DisplayName, "");
                configUI.SetPropertyControlType(PropertyNames.Angle, PropertyControlType.AngleChooser);
            }
            PropertyControlInfo blendOpControl = configUI.FindControlForPropertyName(PropertyNames.BlendOp);
            // Each blend op type is shown by its friendly name rather than by its type name.
            foreach (Type blendOp in UserBlendOps.GetBlendOps())
                blendOpControl.SetValueDisplayName(blendOp, UserBlendOps.GetBlendOpFriendlyName(blendOp));
            configUI.SetPropertyControlValue(OutlineObject.PropertyNames.BlendOp, PaintDotNet.IndirectUI.ControlInfoPropertyNames.DisplayName, "Blend Mode");



            {
                configUI.SetPropertyControlType(PropertyNames.DonateButton, PropertyControlType.IncrementButton);
                configUI.SetPropertyControlValue(PropertyNames.DonateButton, ControlInfoPropertyNames.ButtonText, "Donate!");
                configUI.SetPropertyControlValue(PropertyNames.DonateButton, ControlInfoPropertyNames.DisplayName, "");
            }
            return configUI;
        }
        /// <summary>
        /// Stays false until the first render, so the SetRenderInfo call made when the dialog opens
        /// does not count as a button press.
        /// </summary>
        bool OnRenderCalled;
        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken,
            RenderArgs dstArgs, RenderArgs srcArgs)
        {
            Color = ColorBgra.FromOpaqueInt32(newToken.GetProperty<Int32Property>(PropertyNames.Color).Value);

            Width = newToken.GetProperty<Int32Property>(PropertyNames.Width).Value;
            Softness = newToken.GetProperty<Int32Property>(PropertyNames.Softness).Value;

           

            UseAngle = newToken.GetProperty<BooleanProperty>(PropertyNames.UseAngle).Value;
            Angle = newToken.GetProperty<DoubleProperty>(PropertyNames.Angle).Value;
            CenteredAngle = newToken.GetProperty<BooleanProperty>(PropertyNames.CenteredAngle).Value;


            BlendOp = UserBlendOps.CreateBlendOp(newToken.GetProperty<StaticListChoiceProperty>(PropertyNames.BlendOp).Value as Type);
            int newDButton = newToken.GetProperty<Int32Property>(PropertyNames.DonateButton).Value;
            // A press of the increment button changes its value, and that change opens a web page
            // through the shell service.
            if (OnRenderCalled && newDButton != DonateButton)
                Services.GetService<PaintDotNet.AppModel.IShellService>().LaunchUrl(null, "http://plugin-author.example/donate.html");




              // Fresh tokens are built on each call so the inner blurs always reflect the current
              // Width, Angle and Both Sides values.
              PropertyCollection gbEffectProps = gbe.CreatePropertyCollection();
            PropertyCollection mbEffectProps = mbe.CreatePropertyCollection();
            gbeToken = new PropertyBasedEffectConfigToken(gbEffectProps);
            mbeToken = new PropertyBasedEffectConfigToken(mbEffectProps);
            gbeToken.SetPropertyValue(GaussianBlurEffect.PropertyNames.Radius, Width);
            gbe.SetRenderInfo(gbeToken, dstArgs, srcArgs);
            mbeToken.SetPropertyValue(MotionBlurEffect.PropertyNames.Angle, Angle);
            mbeToken.SetPropertyValue(MotionBlurEffect.PropertyNames.Centered, CenteredAngle);
            // With Both Sides on, the distance is doubled, so Width 5 gives a motion distance of
            // 10 spread across both directions.
            mbeToken.SetPropertyValue(MotionBlurEffect.PropertyNames.Distance, (CenteredAngle ? 2:  1)*  Width   );
            mbe.SetRenderInfo(mbeToken, dstArgs, srcArgs);

            // Stored only after the comparison above, so the next call compares against this
            // value.
            DonateButton = newDButton;

            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }
        GaussianBlurEffect gbe;
        MotionBlurEffect mbe;
        PropertyBasedEffectConfigToken gbeToken;
        PropertyBasedEffectConfigToken mbeToken;

        /// <summary>
        /// Renders the chosen blur from the source into the destination, then rewrites those same
        /// destination pixels in place, one row at a time, using matching source and destination
        /// pointers.
        /// </summary>
        protected override unsafe void OnRender(Rectangle[] renderRects, int startIndex, int length)
        {
            OnRenderCalled = true;
            if (!UseAngle) gbe.Render(renderRects, startIndex, length);
            else mbe.Render(renderRects, startIndex, length);

            {
                for (int i = startIndex; i < startIndex + length; ++i)
                {
                    for (int y = renderRects[i].Top; y < renderRects[i].Bottom; y++)
                    {
                        ColorBgra* srcPtr = SrcArgs.Surface.GetPointAddress(renderRects[i].Left, y);
                        ColorBgra* dstPtr = DstArgs.Surface.GetPointAddress(renderRects[i].Left, y);

                       

                        for (int x = renderRects[i].Left; x < renderRects[i].Right; x++)
                        {                            
                            // The blurred alpha is saved before the color write overwrites all
                            // four channels.
                            byte temp = dstPtr->A;
                            dstPtr->Bgra = Color.Bgra;
                            // Alpha is multiplied by 256 minus Softness and clamped. For example,
                            // Softness 127 turns blurred alpha 200 into 200 × 129, which clamps to
                            // 255. Softness 255 leaves alpha unchanged, and Softness 0 makes any
                            // nonzero alpha fully opaque.
                            dstPtr->A = (temp * (256 - Softness)).ClampToByte();

                            // Blends the source pixel, as the upper layer, onto the colored
                            // outline and writes the result back to the destination.
                            BlendOp.Apply(dstPtr, dstPtr, srcPtr, 1);


                            srcPtr++;
                            dstPtr++;
                        }
                    }
                }
            }
        }
    }
}
