/*
 * Enumerations choosing histogram display mode and linear or logarithmic scaling.
 */
namespace LanviVio.Norvitra.Controls
{
    public enum HistogramDisplayType
    {
        Histogram,
        Cumulative
    }

    public enum HistogramScaleType
    {
        Linear,
        Logarithmic
    }
}
