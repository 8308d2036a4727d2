using System.Drawing.Text;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A flat button showing an icon above its text, used in the modules' tool bars.
    /// </summary>
    public class IconButton : Button
    {
        private HotkeyPrefix hotkey = HotkeyPrefix.Show;

        public IconButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            TextImageRelation = TextImageRelation.ImageAboveText;
        }

        /// <summary>
        /// Whether an ampersand in the text marks a mnemonic key (<see cref="HotkeyPrefix.Show"/>)
        /// or is shown as it is (<see cref="HotkeyPrefix.None"/>).
        /// </summary>
        public HotkeyPrefix Hotkey
        {
            get
            {
                return hotkey;
            }

            set
            {
                hotkey = value;
                UseMnemonic = value != HotkeyPrefix.None;
            }
        }
    }
}
