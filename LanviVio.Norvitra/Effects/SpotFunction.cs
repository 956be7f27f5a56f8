/*
 * Base for halftone spot functions: each subclass passes a display name to the constructor and
 * implements Function, which maps an (x, y) position to a threshold; GetThreshold forwards to it
 * and ToString returns the name.
 */
using System.Drawing.Design;

using LanviVio.Norvitra.Effects;

namespace LanviVio.Norvitra.Effects
{
    public abstract class SpotFunction
  {
    #region Properties
    public string Name
    {
      get { return name; }
    }
    #endregion

    #region Publics
    public double GetThreshold(double x, double y)
    {
      return Function(x, y);
    }
    #endregion

    #region Ovverides
    public override string ToString()
    {
      return name;
    }
    #endregion

    protected abstract double Function(double x, double y);

    #region Member variables

    private string name = "";

    #endregion

    SpotFunction()
    {
    }

    public SpotFunction(string name)
    {
      this.name = name;
    }


  }
}
