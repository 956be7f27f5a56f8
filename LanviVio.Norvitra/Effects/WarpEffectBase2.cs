/*
 * Base for warp effects that map every output pixel back to a source position through the abstract
 * InverseTransform. OnSetRenderInfo derives the selection size, a radius and a centre point; the
 * centre depends on offset, so offset has to be set before it runs. OnRender walks each pixel of
 * the requested rectangles, makes it relative to the centre, and takes a grid of supersample
 * points from GetAAPoints. It transforms each point, moves it back to surface coordinates, samples
 * the source with bilinear filtering or the chosen edge behaviour, and writes the averaged colour.
 * SetEnumDescriptions names enum choices in the config UI.
 */
using PaintDotNet;
using PaintDotNet.Effects;
using PaintDotNet.IndirectUI;
using PaintDotNet.PropertySystem;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

namespace LanviVio.Norvitra.Effects
{
  public abstract class WarpEffectBase2 : PropertyBasedEffect
  {
    #region Fields

    /// <summary>
    /// Supersampling level; OnRender takes quality squared sample points per pixel.
    /// </summary>
    protected int quality = 2;
    /// <summary>
    /// Centre position as a fraction of the selection on each axis: -1 puts the centre at the left
    /// or top edge, and 0 puts it at the middle.
    /// </summary>
    protected Pair<double, double> offset = new Pair<double, double>(-1, -1);
    protected WarpEdgeBehaviour edgeBehaviour;
    protected double lightMultiplier = 128;
    protected double baseRadius;
    protected double baseRadius2;
    protected double baseRadiusR;
    protected double width;
    protected double height;
    protected double xCenterOffset;
    protected double yCenterOffset;

    #endregion Fields

    #region Constructor

    public WarpEffectBase2(string name, Image image, string subMenuName, EffectFlags flags)
      : base(name, image, subMenuName, flags)
    {
    }

    #endregion Constructor

    #region Overrides

    protected override void OnSetRenderInfo(PropertyBasedEffectConfigToken newToken, RenderArgs dstArgs, RenderArgs srcArgs)
    {
      // Bounds of the selection; for a non-rectangular selection this is its bounding box, so the
      // centre and radius come from that box.
      var rect = EnvironmentParameters.GetSelection(srcArgs.Bounds).GetBoundsInt();
      // Half of the shorter side; its square and reciprocal are stored as well, so subclasses can
      // use them without repeating the multiply or divide.
      baseRadius = Math.Min(rect.Width, rect.Height) * 0.5d;
      baseRadius2 = baseRadius * baseRadius;
      baseRadiusR = 1 / baseRadius;
      width = rect.Width;
      height = rect.Height;
      // With offset 0 and a selection running from x 10 to 110, xCenterOffset = 10 + 100 * 1 * 0.5
      // = 60.
      xCenterOffset = rect.Left + width * (1 + offset.First) * 0.5;
      yCenterOffset = rect.Top + height * (1 + offset.Second) * 0.5;

      base.OnSetRenderInfo(newToken, dstArgs, srcArgs);
    }

    protected unsafe override void OnRender(Rectangle[] renderRects, int startIndex, int length)
    {
      var dstSurface = DstArgs.Surface;
      var srcSurface = SrcArgs.Surface;

      ColorBgra primaryColor = EnvironmentParameters.PrimaryColor;
      ColorBgra secondaryColor = EnvironmentParameters.SecondaryColor;

      // The sample points depend only on quality, so they are built once per OnRender call rather
      // than once per pixel.
      var aaPoints = GetAAPoints(quality);

      // Multiplying each channel sum by this gives the mean; quality 2 yields four samples and a
      // factor of 0.25.
      double aaFactor = (1d / aaPoints.Count);

      for (int i = startIndex; i < startIndex + length; ++i)
      {
        var rect = renderRects[i];

        for (int y = rect.Top; y < rect.Bottom; ++y)
        {
          // Row start pointer; it advances by one pixel after each write, so the inner loop must
          // write exactly one pixel per x.
          var dstPtr = dstSurface.GetPointAddressUnchecked(rect.Left, y);
          double yCurr = y - yCenterOffset;

          for (int x = rect.Left; x < rect.Right; ++x)
          {
            double xCurr = x - xCenterOffset;

            int totalB = 0;
            int totalG = 0;
            int totalR = 0;
            int totalA = 0;

            foreach (var point in aaPoints)
            {
              double sampleX = xCurr + point.X;
              // The Y offset is subtracted, which mirrors the grid vertically; the offsets from
              // GetAAPoints are symmetric around zero, so the sampled positions stay balanced.
              double sampleY = yCurr - point.Y;
              var tr = InverseTransform(sampleX, sampleY);
              // The transform works relative to the centre, so its result is moved back to surface
              // coordinates before sampling.
              tr.X = tr.X + xCenterOffset;
              tr.Y = tr.Y + yCenterOffset;

              ColorBgra srcColor = Sample(srcSurface, tr.X, tr.Y, x, y, edgeBehaviour, primaryColor, secondaryColor);

              // Channel sums stay well within int range, at most 25 samples of 255 at quality 5;
              // the byte casts on write truncate the averaged value.
              totalB += srcColor.B;
              totalG += srcColor.G;
              totalR += srcColor.R;
              totalA += srcColor.A;
            }

            *dstPtr = ColorBgra.FromBgra((byte)(totalB * aaFactor), (byte)(totalG * aaFactor), (byte)(totalR * aaFactor), (byte)(totalA * aaFactor));
            ++dstPtr;
          }
        }
      }
    }

    #endregion Overrides

    /// <summary>
    /// The source colour at (trX, trY), or what the edge behaviour gives where that falls off the
    /// surface; (x, y) is the output pixel, which Original samples.
    /// </summary>
    internal static ColorBgra Sample(Surface srcSurface, double trX, double trY, int x, int y, WarpEdgeBehaviour edgeBehaviour, ColorBgra primaryColor, ColorBgra secondaryColor)
    {
      // Fallback colour if edgeBehaviour holds a value that no case handles.
      ColorBgra srcColor = primaryColor;

      // Positions inside the pixel range are sampled directly; only positions outside it depend on
      // the edge behaviour.
      if (IsOnSurface(srcSurface, (float)trX, (float)trY))
      {
        srcColor = srcSurface.GetBilinearSampleClamped((float)trX, (float)trY); //SRC CLAMPED
      }
      else
      {
        switch (edgeBehaviour)
        {
          case WarpEdgeBehaviour.Clamp:
            srcColor = srcSurface.GetBilinearSampleClamped((float)trX, (float)trY); //SRC CLAMPED
            break;

          case WarpEdgeBehaviour.Wrap:
            srcColor = srcSurface.GetBilinearSampleWrapped((float)trX, (float)trY);
            break;

          case WarpEdgeBehaviour.Reflect:
            // ReflectCoord first folds each coordinate back into range; the clamped sampler then
            // covers results that land between Width - 1 and Width.
            srcColor = srcSurface.GetBilinearSampleClamped(ReflectCoord(trX, srcSurface.Width),
                                                          ReflectCoord(trY, srcSurface.Height)); //SRC CLAMPED
            break;

          case WarpEdgeBehaviour.Primary:
            srcColor = primaryColor;
            break;

          case WarpEdgeBehaviour.Secondary:
            srcColor = secondaryColor;
            break;

          case WarpEdgeBehaviour.Transparent:
            srcColor = ColorBgra.Transparent;
            break;

          case WarpEdgeBehaviour.Original:
            // Original ignores the transformed position and returns the source pixel under the
            // output pixel itself.
            srcColor = srcSurface.GetBilinearSampleClamped(x, y); //SRC CLAMPED
            break;
        }
      }

      return srcColor;
    }

    /// <summary>
    /// Creates the AntiAliasing Points(Super-Sampling-Supersampling).
    /// </summary>
    /// <param name="aaLevel">The anti aliasing level.</param>
    /// <returns></returns>
    internal static List<PointF> GetAAPoints(int aaLevel)
    {
      //Just a basic grid that corresponds to the desired AA level.
      if (aaLevel == 1)
      {
        //Oversampling disabled.
        List<PointF> ret = new List<PointF>(1);
        ret.Add(new PointF(0, 0));
        return ret;
      }

      int aaSampleCount = aaLevel * aaLevel;
      // v steps evenly through (0, 1) and u is the fractional part of v * aaLevel. At level 2 the
      // step is 0.2, and after subtracting 0.5 the points are (-0.1, -0.3), (0.3, -0.1), (-0.3,
      // 0.1) and (0.1, 0.3).
      double aaStepSize = 1.0 / (aaSampleCount + 1.0);
      List<PointF> points = new List<PointF>(aaSampleCount);

      for (int i = 1; i <= aaSampleCount; ++i)
      {
        double v = i * aaStepSize;
        double u = v * aaLevel;
        // Casting to int drops the integer part, leaving the fraction in [0, 1).
        u -= (int)u;
        points.Add(new PointF((float)(u - .5), (float)(v - .5)));
      }
      return points;
    }

    /// <summary>
    /// Checks if the location is within the bounds of the given surface.
    /// </summary>
    /// <param name="src">The source.</param>
    /// <param name="u">The u.</param>
    /// <param name="v">The v.</param>
    /// <returns></returns>
    static bool IsOnSurface(Surface src, float u, float v)
    {
      if (u < 0 || u > src.Width - 1 || v < 0 || v > src.Height - 1) return false;
      return true;
    }

    /// <summary>
    /// Maps a coordinate relative to the center back to the source coordinate it is sampled from.
    /// </summary>
    protected abstract TransformResults InverseTransform(double x, double y);

    /// <summary>
    /// Result of InverseTransform; OnRender overwrites X and Y in place to add the centre back, and
    /// Z is 0 when only two values are given.
    /// </summary>
    protected class TransformResults
    {
      public double X;
      public double Y;
      public double Z;

      public TransformResults(double x, double y, double z)
      {
        X = x;
        Y = y;
        Z = z;
      }

      public TransformResults(double x, double y)
        : this(x, y, 0)
      {
      }
    }

    /// <summary>
    /// Reflects coordinates outside of the source image.
    /// </summary>
    static float ReflectCoord(double xn, int max)
    {
      // Flips once per period crossed; an odd count means the coordinate lies in a mirrored copy.
      bool shift = false;

      while (xn < 0)
      {
        xn += max;
        shift = !shift;
      }
      // For max 100, -30 becomes 70 after one flip and mirrors to 30, while 250 becomes 50 after
      // two flips and stays 50.
      while (xn > max)
      {
        xn -= max;
        shift = !shift;
      }
      if (shift)
      {
        xn = max - xn;
      }

      return (float)xn;
    }

    protected static void SetEnumDescriptions(ControlInfo controlInfo, object propertyName, Type enumType)
    {
      PropertyControlInfo pci = controlInfo.FindControlForPropertyName(propertyName);

      // Flags enums are rejected with an exception before any display names are set.
      if (enumType.GetCustomAttributes(typeof(FlagsAttribute), true).Length > 0)
      {
        throw new ArgumentOutOfRangeException("Enums with [Flags] are not currently supported");
      }

      foreach (FieldInfo fieldInfo in enumType.GetFields())
      {
        // GetFields also returns the enum's hidden value__ instance field; it is marked
        // SpecialName and skipped, leaving only the named constants.
        if ((fieldInfo.Attributes & FieldAttributes.SpecialName) == 0)
        {
          object enumValue = Enum.ToObject(enumType, fieldInfo.GetRawConstantValue());
          var descAttrs = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

          // A DescriptionAttribute on the constant supplies the display name; otherwise the
          // constant's own name is shown.
          if (descAttrs.Length > 0)
          {
            pci.SetValueDisplayName(enumValue, descAttrs[0].Description);
          }
          else
          {
            pci.SetValueDisplayName(enumValue, fieldInfo.Name);
          }
        }
      }
    }
  }
}
