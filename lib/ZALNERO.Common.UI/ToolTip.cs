using System.ComponentModel;
using System.Drawing;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The tool tip of the suite's screens.
    /// </summary>
    public class ToolTip : System.Windows.Forms.ToolTip
    {
        private Color backColor = SystemColors.Info;

        public ToolTip()
        {
        }

        public ToolTip(IContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// The background of the tips; a (partly) transparent colour leaves the tip window's own
        /// background, which cannot be transparent.
        /// </summary>
        public new Color BackColor
        {
            get
            {
                return backColor;
            }

            set
            {
                backColor = value;
                if (value.A == 255)
                {
                    base.BackColor = value;
                }
            }
        }
    }
}
