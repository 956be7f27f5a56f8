/*
 * Applies a film look in three stages: a zoom blur from the source into the destination centred on
 * the Focus offset, a brightness and contrast change done in place on the destination, and a
 * difference blend with a grain layer. OnSetRenderInfo turns the dialog values into tokens for
 * Paint.NET's built-in zoom blur, brightness/contrast, add-noise and motion-blur effects and marks
 * the grain layer stale. OnRender then runs them per tile. The grain layer is one full-size
 * surface shared by the render threads. After each settings change it is rebuilt once under a lock
 * from noise, a motion blur at the grain angle and a second, weaker noise pass.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;
using System.Windows.Forms;


namespace jalbevio.effects.film
{
    public class Film : PropertyBasedEffect
    {
        /// <summary>
        /// Menu name passed to the base constructor; StaticDialogName builds the window title from
        /// it.
        /// </summary>
        public static string StaticName
        {
            get
            {
                return "Film";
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
        /// Keys for the property collection; Button holds the count of an increment button rather
        /// than an effect setting.
        /// </summary>
        public enum PropertyNames
        {
            Grain,
            GrainAngle,
            GrainSeed,
            Distortion,
            Offset,
            Discoloration,
            Button
        }

        /// <summary>
        /// Registers the effect under the Photo submenu as configurable, loading its icon from the
        /// embedded resource Icon.png next to the Film type.
        /// </summary>
        public Film()
            :base(StaticName, new Bitmap(typeof(Film), "Icon.png"), SubmenuNames.Photo, EffectFlags.Configurable)
        {}


        /// <summary>
        /// Only the dialog title is changed; other window properties keep their defaults.
        /// </summary>
        protected override void OnCustomizeConfigUIWindowProperties(PropertyCollection props)
        {
            
            props[ControlInfoPropertyNames.WindowTitle].Value = StaticDialogName;
        }

        /// <summary>
        /// One instance of each built-in effect is kept for the life of this effect, so the render
        /// info set on them in OnSetRenderInfo carries over into OnRender.
        /// </summary>
        BrightnessAndContrastAdjustment baca = new BrightnessAndContrastAdjustment();
        AddNoiseEffect ane = new AddNoiseEffect();
        ZoomBlurEffect zbe = new ZoomBlurEffect();
        MotionBlurEffect mbe = new MotionBlurEffect();
        
        /// <summary>
        /// These tokens are built in OnSetRenderInfo but bound only in OnRender, because they
        /// render into the grain surface rather than dstArgs.
        /// </summary>
        PropertyBasedEffectConfigToken aneToken1;
        PropertyBasedEffectConfigToken aneToken2;
        PropertyBasedEffectConfigToken mbeToken;

        /// <summary>
        /// Combines the grain layer with the destination by per-channel difference, so wherever the
        /// layer is black the pixel is left as it is.
        /// </summary>
        PaintDotNet.UserBlendOps.DifferenceBlendOp dbo = new PaintDotNet.UserBlendOps.DifferenceBlendOp();
        
        /// <summary>
        /// Copies of the dialog values, refreshed on every OnSetRenderInfo call.
        /// </summary>
        double Grain, GrainAngle, Distortion;
        Pair<double,double> Offset;
        double Discoloration;
        int Button;

        /// <summary>
        /// grainoverlay and goArgs are shared by all render threads. changed marks them stale after
        /// new settings, and OnRenderCalled keeps the donate page from opening before any render
        /// has run.
        /// </summary>
        Surface grainoverlay;
        RenderArgs goArgs;
        bool changed = false, OnRenderCalled = false;
        object lockObject = new object();

        /// <summary>
        /// Each call handles a slice of the tile rectangles. The blur and brightness passes work
        /// only on these tiles, while the grain layer is built once for the whole selection and
        /// then differenced into these tiles.
        /// </summary>
        protected override void OnRender(Rectangle[] rois, int startIndex, int length)
        {
            OnRenderCalled = true;
            // Skips all work until render info has been set, since the sub-effects and tokens are
            // configured there.
            if (SetRenderInfoCalled) //here we go
            {
                // Order matters: zoom blur writes dst from src, then brightness/contrast adjusts
                // dst in place, because both its source and destination are dstArgs; run the other
                // way, the blur would overwrite the adjustment.
                zbe.Render(rois, startIndex, length);
                baca.Render(rois, startIndex, length);

                    // Whole selection, used to limit the noise and motion blur to selected pixels
                    // when the grain layer is built.
                    PdnRegion selection = EnvironmentParameters.GetSelection(SrcArgs.Bounds);
                // OnRender runs on several threads at once: the lock lets only the first one
                // discard and build the grain layer; the others wait for it and then share it.
                lock (lockObject)
                {
                    // The first thread in after a settings change discards the old layer; changed
                    // is cleared below, so later threads reuse the new one.
                    if (changed && grainoverlay != null) { grainoverlay.Dispose(); grainoverlay = null; }
                        if (grainoverlay == null)
                        {
                        // The base noise is drawn over the whole selection at once, not per tile, so
                        // every tile later differences against the same layer.
                        Rectangle[] scans = selection.GetRegionScansInt();
                        // Sized to the whole source and cleared to black, so areas outside the
                        // selection stay black and leave the image unchanged in the difference
                        // blend.
                        grainoverlay = new Surface(SrcArgs.Size);
                        grainoverlay.Clear(ColorBgra.Black);
                        goArgs = new RenderArgs(grainoverlay);
                        ane.SetRenderInfo(aneToken1, goArgs, goArgs);
                        ane.Render(scans, 0, scans.Length);
                        // Cleared inside the lock so no other thread rebuilds the layer for the
                        // same settings.
                        changed = false;
                        // The second, weaker noise token is bound here, so the render below adds a
                        // fresh layer of noise on top of the motion-blurred streaks.
                        ane.SetRenderInfo(aneToken2, goArgs, goArgs);
                        // Motion blur and the second noise pass work in place on the layer; the
                        // blur smears the first noise along GrainAngle.
                        mbe.SetRenderInfo(mbeToken, goArgs, goArgs);
                        mbe.Render(scans, 0, scans.Length);
                        ane.Render(scans, 0, scans.Length);
                        }
                }
                
                // Runs outside the lock; the layer is only read here, after it has been fully
                // built.
                dbo.Apply(DstArgs.Surface, grainoverlay, rois, startIndex, length);
            }
        }


        protected override PropertyCollection OnCreatePropertyCollection()
        {
            List<Property> props = new List<Property>();

            // Grain, Discoloration and Distortion run from 0 to 2 with default 1, so the factors
            // applied in OnSetRenderInfo scale the base strengths from nothing up to double.
            props.Add(new DoubleProperty(PropertyNames.Grain, 1, 0, 2));
            props.Add(new Int32Property(PropertyNames.GrainSeed, 0, 0, 255));
            props.Add(new DoubleProperty(PropertyNames.GrainAngle, 90, -180, 180));
            props.Add(new DoubleProperty(PropertyNames.Discoloration, 1, 0, 2));
            props.Add(new DoubleProperty(PropertyNames.Distortion, 1, 0, 2));
            // Focus offset, each axis from -2 to 2, passed unchanged to the zoom blur as its
            // centre offset.
            props.Add(new DoubleVectorProperty(PropertyNames.Offset, Pair.Create(.0, .0), Pair.Create(-2.0, -2.0), Pair.Create(2.0, 2.0)));
            props.Add(new Int32Property(PropertyNames.Button, 0, 0, 255));

            return new PropertyCollection(props);
        }


        /// <summary>
        /// Default controls, with finer steps for the 0 to 2 sliders, an angle dial, two increment
        /// buttons and a picture of the source under the Focus control.
        /// </summary>
        protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
        {
            ControlInfo configUI = CreateDefaultConfigUI(props);

            configUI.SetPropertyControlValue(PropertyNames.Discoloration, ControlInfoPropertyNames.UpDownIncrement, 0.1);
            configUI.SetPropertyControlValue(PropertyNames.Discoloration, ControlInfoPropertyNames.SliderLargeChange, 0.2);
            configUI.SetPropertyControlValue(PropertyNames.Discoloration, ControlInfoPropertyNames.SliderSmallChange, 0.05);

            configUI.SetPropertyControlValue(PropertyNames.Distortion, ControlInfoPropertyNames.UpDownIncrement, 0.1);
            configUI.SetPropertyControlValue(PropertyNames.Distortion, ControlInfoPropertyNames.SliderLargeChange, 0.2);
            configUI.SetPropertyControlValue(PropertyNames.Distortion, ControlInfoPropertyNames.SliderSmallChange, 0.05);

            configUI.SetPropertyControlValue(PropertyNames.Grain, ControlInfoPropertyNames.UpDownIncrement, 0.1);
            configUI.SetPropertyControlValue(PropertyNames.Grain, ControlInfoPropertyNames.SliderLargeChange, 0.2);
            configUI.SetPropertyControlValue(PropertyNames.Grain, ControlInfoPropertyNames.SliderSmallChange, 0.05);

            configUI.SetPropertyControlType(PropertyNames.GrainAngle, PropertyControlType.AngleChooser);
            configUI.SetPropertyControlValue(PropertyNames.GrainAngle, ControlInfoPropertyNames.DisplayName, "Grain Angle");

            configUI.SetPropertyControlType(PropertyNames.GrainSeed, PropertyControlType.IncrementButton);
            configUI.SetPropertyControlValue(PropertyNames.GrainSeed, ControlInfoPropertyNames.DisplayName, "");
            configUI.SetPropertyControlValue(PropertyNames.GrainSeed, ControlInfoPropertyNames.ButtonText, "Randomize Grain");

            configUI.SetPropertyControlValue(PropertyNames.Offset, ControlInfoPropertyNames.DisplayName, "Focus");
            configUI.SetPropertyControlValue(PropertyNames.Offset, ControlInfoPropertyNames.UpDownIncrementX, 0.01);
            configUI.SetPropertyControlValue(PropertyNames.Offset, ControlInfoPropertyNames.SliderLargeChangeX, 0.1);
            configUI.SetPropertyControlValue(PropertyNames.Offset, ControlInfoPropertyNames.SliderSmallChangeX, 0.05);
            configUI.SetPropertyControlValue(PropertyNames.Offset, ControlInfoPropertyNames.UpDownIncrementY, 0.01);
            configUI.SetPropertyControlValue(PropertyNames.Offset, ControlInfoPropertyNames.SliderLargeChangeY, 0.1);
            configUI.SetPropertyControlValue(PropertyNames.Offset, ControlInfoPropertyNames.SliderSmallChangeY, 0.05);

            // The source image is shown behind the Focus picker so the zoom centre can be placed
            // on the picture.
            System.Drawing.Bitmap previewimage = EnvironmentParameters.SourceSurface.CreateAliasedBitmap();
            ImageResource previewimageres = ImageResource.FromImage(previewimage);
             configUI.SetPropertyControlValue(PropertyNames.Offset, ControlInfoPropertyNames.StaticImageUnderlay, previewimageres);


            configUI.SetPropertyControlType(PropertyNames.Button, PropertyControlType.IncrementButton);
            configUI.SetPropertyControlValue(PropertyNames.Button, ControlInfoPropertyNames.DisplayName, "");
            configUI.SetPropertyControlValue(PropertyNames.Button, ControlInfoPropertyNames.ButtonText, "Donate!");


            return configUI;

        }

        /// <summary>
        /// Copies the dialog values, rebuilds every sub-effect token, binds the zoom blur and
        /// brightness/contrast to the render surfaces and marks the grain layer for rebuilding.
        /// </summary>
        protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
        {
            Grain = newToken.GetProperty<DoubleProperty>(PropertyNames.Grain).Value;
            GrainAngle = newToken.GetProperty<DoubleProperty>(PropertyNames.GrainAngle).Value;
            Discoloration = newToken.GetProperty<DoubleProperty>(PropertyNames.Discoloration).Value;
            Distortion = newToken.GetProperty<DoubleProperty>(PropertyNames.Distortion).Value;
            Offset = newToken.GetProperty<DoubleVectorProperty>(PropertyNames.Offset).Value;

            // Set on every call, even when only the button changed, so the next render rebuilds
            // the grain layer.
            changed = true;

            int button = newToken.GetProperty<Int32Property>(PropertyNames.Button).Value;
            // A changed button count after a render has run counts as a click and opens the
            // donation page through the shell service; before any render, calls only record the
            // count.
            if (OnRenderCalled && button != Button)
            {
                Services.GetService<PaintDotNet.AppModel.IShellService>().LaunchUrl(null, "http://donate.example/donate.html");
            }

           

            // Tokens are built from each effect's default property collection, so any value not
            // set below stays at that effect's default.
            PropertyCollection pcbaca = baca.CreatePropertyCollection();
            PropertyCollection pcane = ane.CreatePropertyCollection();
            PropertyCollection pczbe = zbe.CreatePropertyCollection();
            PropertyCollection pcmbe = mbe.CreatePropertyCollection();
            
            PropertyBasedEffectConfigToken bacaToken = new PropertyBasedEffectConfigToken(pcbaca);
            PropertyBasedEffectConfigToken zbeToken = new PropertyBasedEffectConfigToken(pczbe);
            aneToken1 = new PropertyBasedEffectConfigToken(pcane);
            aneToken2 = new PropertyBasedEffectConfigToken(pcane);
            mbeToken = new PropertyBasedEffectConfigToken(pcmbe);


            // Discoloration 1 gives brightness -30 and contrast 50, and 2 gives -60 and 100; the
            // casts truncate, so 0.5 gives -15 and 25.
            bacaToken.SetPropertyValue(BrightnessAndContrastAdjustment.PropertyNames.Brightness, (int)(-30 * Discoloration));
            bacaToken.SetPropertyValue(BrightnessAndContrastAdjustment.PropertyNames.Contrast, (int)(50 * Discoloration));
            baca.SetRenderInfo(bacaToken, dstArgs, dstArgs);

            // Grain 1 gives noise intensity 40 for the first pass and 20 for the second; Grain
            // 0.33 gives 13 and 6 after truncation. Saturation 0 keeps the grain grey.
            aneToken1.SetPropertyValue(AddNoiseEffect.PropertyNames.Intensity, (int)(40 * Grain));
            aneToken1.SetPropertyValue(AddNoiseEffect.PropertyNames.Saturation, 0);
            aneToken2.SetPropertyValue(AddNoiseEffect.PropertyNames.Intensity, (int)(20 * Grain));
            aneToken2.SetPropertyValue(AddNoiseEffect.PropertyNames.Saturation, 0);

            // Distortion 1 gives a zoom amount of 10, and 2 gives 20.
            zbeToken.SetPropertyValue(ZoomBlurEffect.PropertyNames.Amount, (int)(10 * Distortion));
            zbeToken.SetPropertyValue(ZoomBlurEffect.PropertyNames.Offset, Offset);
            zbe.SetRenderInfo(zbeToken, dstArgs, srcArgs);

            // A fixed 25-unit centred motion blur along GrainAngle stretches the grain into
            // streaks.
            mbeToken.SetPropertyValue(MotionBlurEffect.PropertyNames.Angle, GrainAngle);
            mbeToken.SetPropertyValue(MotionBlurEffect.PropertyNames.Centered, true);
            mbeToken.SetPropertyValue(MotionBlurEffect.PropertyNames.Distance, 25);

            // Stored after the comparison above, so the next call compares against this count.
            Button = button;

            // The base call records the render info, after which SetRenderInfoCalled lets OnRender
            // proceed.
            base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
        }


    }
}
