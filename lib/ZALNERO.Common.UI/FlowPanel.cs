using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A flow layout panel that paints without flicker.
    /// </summary>
    public class FlowPanel : FlowLayoutPanel
    {
        public FlowPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
