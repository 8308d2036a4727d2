using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The combo box of the suite's screens. A transparent back colour, as the setup screens give
    /// it, leaves the box in the window colour (Mono's combo box and its edit field take only
    /// opaque colours).
    /// </summary>
    public class ComboBox : System.Windows.Forms.ComboBox
    {
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value.A < 255 ? SystemColors.Window : value; }
        }
    }
}
