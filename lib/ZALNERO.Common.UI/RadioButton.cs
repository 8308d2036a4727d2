using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The radio button of the suite's setup pages.
    /// </summary>
    public class RadioButton : System.Windows.Forms.RadioButton
    {
        public RadioButton()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
