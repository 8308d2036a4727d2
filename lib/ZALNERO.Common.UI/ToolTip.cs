using System.ComponentModel;
using System.Drawing;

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

        /// <summary>
        /// The tool tip's background colour. A see-through colour keeps the default background:
        /// the tool tip's window takes only opaque colours (Mono's rejects the others).
        /// </summary>
        public new Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                if (value.A == 255)
                {
                    base.BackColor = value;
                }
            }
        }
    }
}
