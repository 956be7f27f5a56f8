/*
 * Displaces points by a sine wave running along a direction set by Angle.
 * OnCreatePropertyCollection declares the settings and their ranges, and OnCreateConfigUI labels
 * them. OnSetRenderInfo reads a token, calls the base, then turns the raw values into a wave
 * constant, radian phase, scaled amplitude and rotation terms kept in fields. InverseTransform
 * uses only those fields for each point, so it depends on OnSetRenderInfo having run first.
 */
using LanviVio;
using LanviVio.Norvitra;
using LanviVio.Norvitra.DitherOps;
using LanviVio.Norvitra.Effects;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace LanviVio.Norvitra.Effects
{
    [PluginSupportInfo(typeof(PluginSupportInfo), DisplayName = "Wobble")]
    public sealed class WobbleWarp : WarpEffectBase2
    {
        /// <summary>
        /// The same names are used to create, label and read each property, so all three places
        /// must match.
        /// </summary>
        public enum PropertyName
        {
            Amount,
            Freq,
            Phase,
            Angle,
            EdgeBehaviour,
            Quality,
        };

        public WobbleWarp()
            : base("Wobble", Norvitra.Properties.Resources.EdBlank, SubmenuNames.Distort, EffectFlags.Configurable)
        {
        }

        /// <summary>
        /// OnSetRenderInfo overwrites amplitude, phase and angle with converted values; the rot_
        /// fields hold the rotation terms for angle.
        /// </summary>
        private double frequency;
        private double amplitude;
        private double phase;
        private double t;
        private double angle;
        private double rot_11;
        private double rot_12;
        private double rot_21;
        private double rot_22;

        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();

            // Arguments are default, minimum and maximum: Amount 1 in 0..4, Freq 10 in 1..25,
            // Phase 0 in 0..1 and Angle 0 in -180..180 degrees. Quality is an integer, 2 in 1..5,
            // and edge behaviour defaults to Reflect.
            props.Add(new DoubleProperty(PropertyName.Amount, 1, 0, 4));
            props.Add(new DoubleProperty(PropertyName.Freq, 10, 1, 25));
            props.Add(new DoubleProperty(PropertyName.Phase, 0, 0, 1));
            props.Add(new DoubleProperty(PropertyName.Angle, 0, -180, 180));
            props.Add(StaticListChoiceProperty.CreateForEnum(typeof(WarpEdgeBehaviour), PropertyName.EdgeBehaviour, WarpEdgeBehaviour.Reflect, false));
            props.Add(new Int32Property(PropertyName.Quality, 2, 1, 5));
            return new PropertyCollection(props);
        }

        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo configUI = PropertyBasedEffect.CreateDefaultConfigUI(props);

            configUI.SetPropertyControlValue(PropertyName.Amount, ControlInfoPropertyNames.DisplayName, "Amount");
            configUI.SetPropertyControlValue(PropertyName.Amount, "UseExponentialScale", true);
            configUI.SetPropertyControlValue(PropertyName.Amount, ControlInfoPropertyNames.SliderSmallChange, 0.1);
            configUI.SetPropertyControlValue(PropertyName.Amount, ControlInfoPropertyNames.SliderLargeChange, 0.5);
            configUI.SetPropertyControlValue(PropertyName.Amount, ControlInfoPropertyNames.UpDownIncrement, 0.1);

            configUI.SetPropertyControlValue(PropertyName.Freq, ControlInfoPropertyNames.DisplayName, "Wobbles");
            configUI.SetPropertyControlValue(PropertyName.Freq, ControlInfoPropertyNames.SliderSmallChange, 0.5);
            configUI.SetPropertyControlValue(PropertyName.Freq, ControlInfoPropertyNames.SliderLargeChange, 2.0);
            configUI.SetPropertyControlValue(PropertyName.Freq, ControlInfoPropertyNames.UpDownIncrement, 0.1);

            configUI.SetPropertyControlValue(PropertyName.Phase, ControlInfoPropertyNames.DisplayName, "Wobble Phase");
            configUI.SetPropertyControlValue(PropertyName.Phase, ControlInfoPropertyNames.SliderSmallChange, 0.01);
            configUI.SetPropertyControlValue(PropertyName.Phase, ControlInfoPropertyNames.SliderLargeChange, 0.1);
            configUI.SetPropertyControlValue(PropertyName.Phase, ControlInfoPropertyNames.UpDownIncrement, 0.01);

            configUI.SetPropertyControlValue(PropertyName.Angle, ControlInfoPropertyNames.DisplayName, "Angle");
            // Angle is shown with an angle chooser instead of the default control.
            configUI.FindControlForPropertyName(PropertyName.Angle).ControlType.Value = PropertyControlType.AngleChooser;

            configUI.SetPropertyControlValue(PropertyName.EdgeBehaviour, ControlInfoPropertyNames.DisplayName, "Edge Behaviour");
            SetEnumDescriptions(configUI, PropertyName.EdgeBehaviour, typeof(WarpEdgeBehaviour));

            configUI.SetPropertyControlValue(PropertyName.Quality, ControlInfoPropertyNames.DisplayName, "Quality");

            return configUI;
        }


        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            amplitude = newToken.GetProperty<DoubleProperty>(PropertyName.Amount).Value;

            frequency = newToken.GetProperty<DoubleProperty>(PropertyName.Freq).Value;

            phase = newToken.GetProperty<DoubleProperty>(PropertyName.Phase).Value;

            angle = newToken.GetProperty<DoubleProperty>(PropertyName.Angle).Value;

            // quality and edgeBehaviour are not declared in this class; they are assigned here
            // before the base call.
            quality = newToken.GetProperty<Int32Property>(PropertyName.Quality).Value;

            edgeBehaviour = (WarpEdgeBehaviour)newToken.GetProperty<StaticListChoiceProperty>(PropertyName.EdgeBehaviour).Value;

            // The conversions below read baseRadius, so they must stay after this call.
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);

            // t is radians per unit of axis position, giving frequency full waves across
            // baseRadius. For example, frequency 10 and baseRadius 100 give t ≈ 0.628, so one wave
            // spans 10 units.
            t = 2.0 * Math.PI * frequency / baseRadius;

            // Phase 0..1 becomes 0..2π radians, so 0.5 shifts the wave by half a period.
            phase *= (2.0 * Math.PI);

            // Amplitude scales with baseRadius: Amount 1 with baseRadius 100 gives a peak offset
            // of 5 units, and Amount 0 gives no displacement.
            amplitude = amplitude * baseRadius / 20.0;

            angle = angle * Math.PI / 180.0;

            // At angle 0, rot_11 and rot_22 are 1 and the other two terms are 0.
            rot_11 = Math.Cos(angle);
            rot_12 = -Math.Sin(angle);

            rot_21 = Math.Sin(angle);
            rot_22 = Math.Cos(angle);
        }

        protected override TransformResults InverseTransform(double x, double y)
        {
            // Projects the point onto the wave axis, the direction (sin θ, cos θ). At angle 0 this
            // is just y.
            double axisPosition = x * rot_21 + y * rot_22;

            double d = axisPosition * t + phase;

            double a = Math.Sin(d) * amplitude;

            // The offset is applied along (cos θ, -sin θ), which is perpendicular to the axis. At
            // angle 0, ex = x + amplitude·sin(y·t + phase) and ey = y, so each row shifts left or
            // right.
            double ex = x + a * rot_11;

            double ey = y - a * rot_21;

            return new TransformResults(ex, ey);

        }

    }
}
