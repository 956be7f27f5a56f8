namespace LanviVio.Norvitra.Effects
{
    /// <summary>
    /// The channel Threshold tests; the order is the dialog's list order.
    /// </summary>
    public enum EffectChannel
    {
        Red,
        Green,
        Blue,
        Alpha,
        Luminosity,
        Hue,
        Saturation,
        Value,
        LabL,
        LabA,
        LabB,
        Cyan,
        Magenta,
        Yellow,
        Key,
    }
}
