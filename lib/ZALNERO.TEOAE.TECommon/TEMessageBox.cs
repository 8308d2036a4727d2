using System.Windows.Forms;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The TE module's message box: the suite's message box with the module's name as caption.
    /// </summary>
    public static class TEMessageBox
    {
        public static DialogResult Show(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ZALNERO.Common.UI.MessageBox.Show(owner, text, Properties.Resources.Str_TEOAE, buttons, icon);
        }
    }
}
