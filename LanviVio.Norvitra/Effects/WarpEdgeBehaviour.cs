namespace LanviVio.Norvitra.Effects
{
    /// <summary>
    /// What a warp samples where its source position falls off the surface.
    /// </summary>
    public enum WarpEdgeBehaviour
    {
        Clamp,
        Wrap,
        Reflect,
        Primary,
        Secondary,
        Transparent,
        Original,
    }
}
