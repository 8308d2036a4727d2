namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The track bar of the settings pages.
    /// </summary>
    public class TrackBar : System.Windows.Forms.TrackBar
    {
    }
}
