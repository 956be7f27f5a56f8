/*
 * Splits the plane into square cells of Size pixels, anchored at the selection centre, and makes
 * each cell show a shrunken view of the image around that cell's own centre, so the picture
 * repeats as many small views. The property collection and config UI define Size, Shift, edge
 * behaviour and quality. OnSetRenderInfo copies the chosen values into fields and derives the
 * reciprocal and half of Size. The base render loop then calls InverseTransform for each sample
 * point, with coordinates relative to the centre.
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
  /// <summary>
  /// Multiview Warp
  /// </summary>
  [PluginSupportInfo(typeof(Norvitra.PluginSupportInfo), DisplayName = "MultiView Warp")]
  public sealed class MultiViewWarpEffect : WarpEffectBase2
  {
    #region Fields

    /// <summary>
    /// Cell side length in pixels, copied from the Size property (4 to 500), so sizeR never divides
    /// by zero.
    /// </summary>
    double size;
    /// <summary>
    /// Reciprocal and half of size, computed once per render setup so InverseTransform multiplies
    /// instead of dividing.
    /// </summary>
    double sizeR;
    double size2;
    double shift;

    public enum PropertyName
    {
      Size,
      Shift,
      EdgeBehaviour,
      Quality
    }

    #endregion Fields

    #region Constructor

    public MultiViewWarpEffect()
      : base("MultiView Warp", Resources.EdBlank, SubmenuNames.Distort, EffectFlags.Configurable)
    {
      // A zero offset puts the transform origin at the selection centre, because the base computes
      // the centre as left plus width times (1 + offset) over two. The edge and quality values set
      // here are replaced from the token in OnSetRenderInfo.
      offset = new PaintDotNet.Pair<double, double>(0, 0);
      edgeBehaviour = WarpEdgeBehaviour.Wrap;
      quality = 1;
    }

    #endregion Constructor

    #region Overrides

    protected override PropertyCollection OnCreatePropertyCollection()
    {
      List<Property> props = new List<Property>();

      props.Add(new Int32Property(PropertyName.Size, 32, 4, 500));
      props.Add(new DoubleProperty(PropertyName.Shift, 1, 0, 8));
      props.Add(StaticListChoiceProperty.CreateForEnum(typeof(WarpEdgeBehaviour), PropertyName.EdgeBehaviour, WarpEdgeBehaviour.Reflect, false));
      props.Add(new Int32Property(PropertyName.Quality, 2, 1, 5));

      return new PropertyCollection(props);
    }

    protected override ControlInfo OnCreateConfigUI(PropertyCollection props)
    {
      ControlInfo configUI = CreateDefaultConfigUI(props);

      configUI.SetPropertyControlValue(PropertyName.Size, ControlInfoPropertyNames.DisplayName, "Size");
      configUI.SetPropertyControlValue(PropertyName.Size, "UseExponentialScale", true);
      configUI.SetPropertyControlValue(PropertyName.Shift, ControlInfoPropertyNames.DisplayName, "Shift");
      configUI.SetPropertyControlValue(PropertyName.Shift, "UseExponentialScale", true);
      configUI.SetPropertyControlValue(PropertyName.Shift, ControlInfoPropertyNames.Increment, 0.01);
      configUI.SetPropertyControlValue(PropertyName.Shift, ControlInfoPropertyNames.SliderLargeChange, 0.1);
      configUI.SetPropertyControlValue(PropertyName.Shift, ControlInfoPropertyNames.SliderSmallChange, 0.01);
      configUI.SetPropertyControlValue(PropertyName.EdgeBehaviour, ControlInfoPropertyNames.DisplayName, "Edge Behaviour");
      SetEnumDescriptions(configUI, PropertyName.EdgeBehaviour, typeof(WarpEdgeBehaviour));
      configUI.SetPropertyControlValue(PropertyName.Quality, ControlInfoPropertyNames.DisplayName, "Quality");

      return configUI;
    }

    protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
    {
      size = newToken.GetProperty<Int32Property>(PropertyName.Size).Value;
      shift = newToken.GetProperty<DoubleProperty>(PropertyName.Shift).Value;
      quality = newToken.GetProperty<Int32Property>(PropertyName.Quality).Value;
      edgeBehaviour = (WarpEdgeBehaviour)newToken.GetProperty<StaticListChoiceProperty>(PropertyName.EdgeBehaviour).Value;

      base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
      // Derived from the size just read from the token; rendering only runs after this setup, so
      // InverseTransform sees current values.
      sizeR = 1 / size;
      size2 = size * 0.5;
    }

    protected override TransformResults InverseTransform(double x, double y)
    {
      // Centre of the cell that holds the point: with size 32 and x = 40, floor(40/32) = 1, so cu
      // = 32 + 16 = 48. Floor keeps negative coordinates in the correct cell left of or above the
      // origin.
      double cu = size * Math.Floor(x * sizeR) + size2;
      double cv = size * Math.Floor(y * sizeR) + size2;
      double dx = (cu - x) * shift;
      double dy = (cv - y) * shift;

      // Returns x + (x - cu) * shift, so a point d away from its cell centre samples d * (1 +
      // shift) away and each cell shows a shrunken view. Shift 0 gives the identity, and in the
      // example above x = 40 samples 40 - 8 = 32.
      return new TransformResults(x - dx, y - dy);
    }

    #endregion Overrides
  }
}
