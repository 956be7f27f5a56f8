/*
 * Renders a halftone screen: each output pixel is a blend of the primary and secondary colours,
 * weighted by how many sub-pixel samples of a rotated, scaled spot-function grid have a threshold
 * at or below the source pixel's adjusted intensity. OnCreatePropertyCollection and
 * OnCreateConfigUI define the seven settings and their controls. OnSetRenderInfo reads the token
 * and precomputes the spot function, rotation matrix, contrast and brightness factors, scale and
 * sample offsets into fields. OnRender only reads those fields, so OnSetRenderInfo must run before
 * any render call. Source alpha is copied through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;
using LanviVio.Norvitra.Properties;

namespace LanviVio.Norvitra.Effects 
{
    public class HalftoneEffect : PropertyBasedEffect
    {
        public enum PropertyName
        {
            Shape,
            Invert,
            Size,
            Contrast,
            Brightness,
            Angle,
            Quality
        }

        public HalftoneEffect()
            : base(StaticName, StaticImage, SubmenuNames.Stylize, EffectFlags.Configurable)
        {
        }

        /// <summary>
        /// Side length of the sample grid per pixel (1 to 5); replaced by the token value in
        /// OnSetRenderInfo.
        /// </summary>
        private int quality = 2;
        /// <summary>
        /// The offsets are the image centre, so rotation and the screen pattern are anchored there;
        /// size is the screen cell size in pixels.
        /// </summary>
        private int yOffset, xOffset, size;
        /// <summary>
        /// rot_11..rot_22 form the 2x2 rotation matrix for angle; scale turns a distance of size
        /// pixels into 2.0 units of the coordinates passed to GetThreshold.
        /// </summary>
        private double angle, scale, contrastScale, brightness,
                rot_11, rot_12, rot_21, rot_22;
        /// <summary>
        /// aaPoints are sample offsets in pixel space; aaPointsUV are the same offsets already
        /// rotated and scaled, so OnRender can add them straight to a pixel's UV.
        /// </summary>
        private List<PointF> aaPoints, aaPointsUV;
        private SpotFunction sf;
        private bool inverse;

        public static Image StaticImage
        {
            get
            {
                return Resources.HalftoneEffect_Bitmap;
            }
        }

        public static string StaticName
        {
            get
            {
                return "Halftone";
            }
        }

        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();

            Type[] sfTypes = SpotFunctions.GetSpotFunctions();
            // The default choice is the position of DoubleDot in the list returned by
            // GetSpotFunctions.
            int index = Array.IndexOf<Type>(sfTypes, typeof(SpotFunctions.DoubleDot));
            
            props.Add(
                new StaticListChoiceProperty(PropertyName.Shape, sfTypes, index, false));
            props.Add(
                new BooleanProperty(PropertyName.Invert, false));
            props.Add(
                new Int32Property(PropertyName.Size, 12, 4, 128));
            props.Add(
                new DoubleProperty(PropertyName.Angle, 15, -180, +180));
            // Contrast is later used as an exponent, 2^(value * 0.02), giving a factor from 0.25
            // at -100 to 4 at +100.
            props.Add(
                new Int32Property(PropertyName.Contrast, 0, -100, 100));
            // Brightness is later scaled by 0.005, giving an offset to intensity from -0.75 to
            // +0.75.
            props.Add(
                new Int32Property(PropertyName.Brightness, 0, -150, 150));
            props.Add(
                new Int32Property(PropertyName.Quality, 2, 1, 5));

            return new PropertyCollection(props);
        }

        protected override ControlInfo OnCreateConfigUI(
            PropertyCollection props)
        {            
            ControlInfo configUI = CreateDefaultConfigUI(props);
            
            configUI.SetPropertyControlValue(
                PropertyName.Shape,
                ControlInfoPropertyNames.DisplayName,
                "Shape");

            // Each list entry is a Type, so each spot function is instantiated once here just to
            // read its Name for display.
            PropertyControlInfo shapeControl = configUI.FindControlForPropertyName(PropertyName.Shape);
            SpotFunction sf;
            foreach (Type sfType in SpotFunctions.GetSpotFunctions())
            {
                sf = SpotFunctions.CreateSpotFunction(sfType);
                shapeControl.SetValueDisplayName(sfType, sf.Name);
            }

            // The display name is left empty and the text is carried by the Description.
            configUI.SetPropertyControlValue(
                PropertyName.Invert,
                ControlInfoPropertyNames.DisplayName,
                string.Empty);

            configUI.SetPropertyControlValue(
                PropertyName.Invert,
                ControlInfoPropertyNames.Description,
                "Inverse");

            configUI.SetPropertyControlValue(
                PropertyName.Size, ControlInfoPropertyNames.DisplayName, "Size");
            configUI.SetPropertyControlValue(
                PropertyName.Size, "UseExponentialScale", true);
            configUI.SetPropertyControlValue(
                PropertyName.Size, ControlInfoPropertyNames.SliderSmallChange, 1);
            configUI.SetPropertyControlValue(
                PropertyName.Size, ControlInfoPropertyNames.SliderLargeChange, 4);
            configUI.SetPropertyControlValue(
                PropertyName.Size, ControlInfoPropertyNames.UpDownIncrement, 1);
            
            configUI.SetPropertyControlValue(
                PropertyName.Contrast,
                ControlInfoPropertyNames.DisplayName,
                "Contrast");

            configUI.SetPropertyControlValue(
                PropertyName.Brightness,
                ControlInfoPropertyNames.DisplayName,
                "Brightness");
            
            configUI.SetPropertyControlValue(
                PropertyName.Angle,
                ControlInfoPropertyNames.DisplayName,
                "Angle");
            configUI.FindControlForPropertyName(PropertyName.Angle)
                .ControlType.Value = PropertyControlType.AngleChooser;

            configUI.SetPropertyControlValue(
                PropertyName.Quality,
                ControlInfoPropertyNames.DisplayName,
                "Quality");

            return configUI;
        }        

        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            // Every setting is copied from the token into fields so the per-pixel loop does no
            // property lookups.
            Type sfType = (Type)newToken
                .GetProperty<StaticListChoiceProperty>(PropertyName.Shape)
                .Value;
            sf = SpotFunctions.CreateSpotFunction(sfType);

            inverse = newToken
                .GetProperty<BooleanProperty>(PropertyName.Invert)
                .Value;
            
            size = newToken
               .GetProperty<Int32Property>(PropertyName.Size)
               .Value;

            angle = newToken
                .GetProperty<DoubleProperty>(PropertyName.Angle)
                .Value;
            
            quality = newToken
                .GetProperty<Int32Property>(PropertyName.Quality)
                .Value;
            
            // Uses the destination bounds, e.g. 800x600 gives xOffset 400 and yOffset 300.
            yOffset = dstArgs.Bounds.Height / 2;
            xOffset = dstArgs.Bounds.Width / 2;

            // Degrees to radians; 15 becomes about 0.2618.
            angle = angle * Math.PI / 180.0;
            rot_11 = Math.Cos(angle);
            rot_12 = -Math.Sin(angle);
            rot_21 = Math.Sin(angle);
            rot_22 = Math.Cos(angle);

            // E.g. contrast 50 gives 2^1 = 2.0, doubling each intensity's distance from 0.5.
            contrastScale = Math.Pow(
                2.0, 
                newToken.GetProperty<Int32Property>(PropertyName.Contrast).Value * 
                0.02
                );
            brightness = newToken.GetProperty<Int32Property>(PropertyName.Brightness).Value *
                0.005;

            // E.g. the default size 12 gives a scale of about 0.1667.
            scale = 2.0 / size;

            // Must come after rot_* and scale are set, because TransformToUV reads them.
            aaPoints = GetAAPoints(quality);
            aaPointsUV = TransformToUV(aaPoints);
	    
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }

        /// <summary>
        /// Applies the same rotation and scale that OnRender applies to pixel coordinates; since
        /// that mapping is linear, a pixel's UV plus a transformed offset equals the UV of the
        /// offset sample point.
        /// </summary>
        private List<PointF> TransformToUV(List<PointF> aaPoints)
        {
            List<PointF> aaPointsUV = 
                new List<PointF>(aaPoints.Count);
            double v, u;
            foreach(PointF p in aaPoints)
            {
                v = p.X * rot_21 + p.Y * rot_22;
                u = p.X * rot_11 + p.Y * rot_12;
                aaPointsUV.Add(
                    new PointF((float)(u * scale), (float)(v * scale))
                    );
            }

            return aaPointsUV;
        }

        unsafe protected override void OnRender(
            Rectangle[] renderRects, int startIndex, int length)
        {
            // Cancellation is checked before any work and again at the start of each row.
            if (IsCancelRequested)
            {
                return;
            }
            
            Surface dest = DstArgs.Surface;
            Surface src = SrcArgs.Surface;
            
            // addLight 0 yields the primary colour and 1 the secondary, with fractions lerped
            // between.
            ColorBgra dark = EnvironmentParameters.PrimaryColor;
            ColorBgra light = EnvironmentParameters.SecondaryColor;
                       
            for (int i = startIndex; i < startIndex + length; ++i)
            {
                Rectangle rect = renderRects[i];
                
                for (int y = rect.Top; y < rect.Bottom; ++y)
                {
                    if (IsCancelRequested)
                    {
                        return;
                    }

                    // Row pointers are fetched once per row and then stepped one pixel at a time.
                    ColorBgra* srcPtr = src.GetPointAddressUnchecked(rect.Left, y);
                    ColorBgra* dstPtr = dest.GetPointAddressUnchecked(rect.Left, y);
                    // Coordinates are taken relative to the image centre so the pattern rotates
                    // about it.
                    double yt = (y - yOffset);

                    for (int x = rect.Left; x < rect.Right; ++x)
                    {
                        double xt = (x - xOffset);
                        double newU = (xt * rot_11 + yt * rot_12) * scale;
                        double newV = (xt * rot_21 + yt * rot_22) * scale;
                        
                        int count = 0;
                        double addLight = 0.0;
                        // The source intensity is adjusted by contrast around 0.5, shifted by
                        // brightness and clamped to [0, 1].
                        double intensity = srcPtr->GetIntensity();
                        
                        // contrast
                        intensity =
                            (intensity - 0.5) * contrastScale + 0.5 + brightness;
                        // E.g. intensity 0.8 with contrast factor 2 gives 0.3 * 2 + 0.5 = 1.1,
                        // clamped to 1.0.
                        if (intensity > 1.0)
                        {
                            intensity = 1.0;
                        }
                        else if (intensity < 0.0)
                        {
                            intensity = 0.0;
                        }

                        
                        // anti-aliasing
                        double thres;
                        // Each sample counts as light when the intensity reaches the spot
                        // threshold there; Invert flips the threshold to 1 minus itself.
                        foreach(PointF p in aaPointsUV)
                        {
                            thres =
                                sf.GetThreshold(newU + p.X, newV + p.Y);
                            if (inverse)
                            {
                                thres = 1.0 - thres;
                            }
                            if (intensity >= thres)
                            {
                                ++addLight;
                            }
                            ++count;
                        }
                        // count equals the number of sample points, at least one, so the result is
                        // the lit fraction; e.g. quality 2 gives 4 samples, and 3 lit gives 0.75.
                        addLight /= count;
                        // addLight MUST BE [0.0, 1.0]

                        *dstPtr =
                            ColorBgra.Lerp(dark, light, addLight);

                        (*dstPtr).A = (*srcPtr).A;
                        
                        // Both pointers move together so the source pixel always matches the
                        // destination pixel.
                        ++srcPtr;
                        ++dstPtr;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the sample offsets within a pixel: the centre alone for
        /// aaLevel 1, otherwise aaLevel * aaLevel points in [-0.5, 0.5).
        /// </summary>
        private List<PointF> GetAAPoints(int aaLevel)
        {
            List<PointF> aaPoints;
            // A single centred sample means no anti-aliasing.
            if (aaLevel == 1)
            {
                aaPoints = new List<PointF>(1);
                aaPoints.Add(new PointF(0.0F, 0.0F));
                return aaPoints;
            }

            // Spreads aaLevel squared points along a diagonal lattice: v steps evenly through (0,
            // 1) and u takes the fractional part of v * aaLevel.
            int total = aaLevel * aaLevel;
            double d = 1.0 / (total + 1.0);
            aaPoints = new List<PointF>(total);
            double v, u;
            for (int i = 1; i <= total; ++i)
            {
                v = i * d;
                // E.g. aaLevel 2: d = 0.2, and i = 1..4 gives (u, v) of (0.4, 0.2), (0.8, 0.4),
                // (0.2, 0.6), (0.6, 0.8), which become offsets (-0.1, -0.3), (0.3, -0.1), (-0.3,
                // 0.1), (0.1, 0.3).
                u = v * aaLevel;
                u -= (int)u;
                aaPoints.Add(new PointF((float)(u - 0.5), (float)(v - 0.5)));
            }

            return aaPoints;
        }

    }
}
