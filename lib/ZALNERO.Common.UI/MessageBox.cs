/*
 * Wraps System.Windows.Forms.MessageBox.Show so that code in this namespace can call
 * MessageBox.Show and get the standard dialog. Each overload passes its arguments unchanged and
 * returns the button the user chose.
 */
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// Shows a message box and returns the button the user chose.
    /// </summary>
    public static class MessageBox
    {
        /// <summary>
        /// Inside this namespace the plain name MessageBox resolves to this class. Each overload
        /// therefore names System.Windows.Forms.MessageBox in full, because the short name would
        /// call these same methods again.
        /// </summary>
        public static DialogResult Show(string text)
        {
            return System.Windows.Forms.MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption)
        {
            return System.Windows.Forms.MessageBox.Show(text, caption);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return System.Windows.Forms.MessageBox.Show(text, caption, buttons);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon);
        }

        /// <summary>
        /// The overloads that take an owner show the box modal to that window. The shortest of them
        /// already needs a caption.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return System.Windows.Forms.MessageBox.Show(owner, text, caption);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return System.Windows.Forms.MessageBox.Show(owner, text, caption, buttons);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return System.Windows.Forms.MessageBox.Show(owner, text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return System.Windows.Forms.MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
        }
    }
}
