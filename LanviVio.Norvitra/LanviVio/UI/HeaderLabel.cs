namespace LanviVio.UI
{
    /// <summary>
    /// The part's section heading: the host's heading label.
    /// </summary>
    public class HeaderLabel : PaintDotNet.HeaderLabel
    {
    }
}
