using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The track bar of the settings pages; it may be given a transparent background.
    /// </summary>
    public class TrackBar : System.Windows.Forms.TrackBar
    {
        public TrackBar()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
