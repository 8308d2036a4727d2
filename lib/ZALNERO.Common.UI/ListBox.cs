using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The list box of the suite's screens; it may be given a transparent background.
    /// </summary>
    public class ListBox : System.Windows.Forms.ListBox
    {
        public ListBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
