namespace LanviVio.UI
{
    /// <summary>
    /// The part's slider: a WinForms track bar.
    /// </summary>
    public class TrackBar : System.Windows.Forms.TrackBar
    {
    }
}
