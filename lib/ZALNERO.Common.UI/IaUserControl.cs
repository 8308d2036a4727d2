using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The base of the suite's test views and setup pages: a double-buffered user control that
    /// repaints itself when resized.
    /// </summary>
    public class IaUserControl : UserControl
    {
        public IaUserControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
