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
        /// The tip's background. A colour that is not opaque (the screens set Transparent) is kept
        /// but not given to the tip window, which cannot show through and keeps its own colour.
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
