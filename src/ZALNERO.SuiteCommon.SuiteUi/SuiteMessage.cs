/*
 * Shows message boxes whose caption is the configuration's suite name, optionally followed by " -
 * " and a module id, and allows only one of these boxes at a time. Both public overloads build the
 * caption and pass it to a private helper, which sets a shared static flag while the box is open.
 */
namespace ZALNERO.SuiteCommon.SuiteUi
{
    #region using ...

    using System.Windows.Forms;

    using SELDAVEX.Common.DatabaseInterface;

    using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
    using IConfiguration = ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces.IConfiguration;

    #endregion using ...

    public static class SuiteMessage
    {
        /// <summary>
        /// Set only by the private Show; other code can read it to tell whether one of these boxes
        /// is open.
        /// </summary>
        public static bool IsDialogVisible
        { get; private set; }
        public static DialogResult Show(
            IWin32Window owner,
            IConfiguration config,
            string text,
            MessageBoxButtons buttons,
            MessageBoxIcon icon)
        {
            return Show(owner, text, config.SuiteName, buttons, icon);
        }

        public static DialogResult Show(
            IWin32Window owner,
            IConfiguration config,
            ModuleId moduleId,
            string text,
            MessageBoxButtons buttons,
            MessageBoxIcon icon)
        {
            return Show(owner, text, $"{config.SuiteName} - {moduleId}", buttons, icon);
        }

        private static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // A call made while a box is still open shows nothing and returns DialogResult.None,
            // so callers must treat None as no answer.
            if (IsDialogVisible)  return DialogResult.None;

            IsDialogVisible = true;

            DialogResult result;
            try
            {
                result = ZALNERO.Common.UI.MessageBox.Show(owner, text, caption, buttons, icon);
            }
            finally
            {
                // In a finally block, so the flag is cleared even if the call above throws.
                IsDialogVisible = false;
            }

            return result;
        }
    }
}
