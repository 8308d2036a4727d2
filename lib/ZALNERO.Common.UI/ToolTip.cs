using System.ComponentModel;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The tool tip of the suite's screens.
    /// </summary>
    public class ToolTip : System.Windows.Forms.ToolTip
    {
        public ToolTip()
        {
        }

        public ToolTip(IContainer container)
            : base(container)
        {
        }
    }
}
