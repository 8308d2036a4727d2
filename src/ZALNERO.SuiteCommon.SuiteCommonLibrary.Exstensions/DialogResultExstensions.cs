/*
 * Maps WPF MessageBoxResult and Windows Forms DialogResult values onto the suite's own Result
 * enum, so callers can treat both kinds of dialog the same way. Only Cancel, Yes and No carry
 * over.
 */
using System.Windows;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Exstensions
{
    using FormsDialogResult = System.Windows.Forms.DialogResult;

    public static class MessageboxResultExstensions
    {
        public static Result ToResult(this MessageBoxResult dialogResult)
        {
            switch (dialogResult)
            {
                case MessageBoxResult.Cancel:
                    return Result.Cancel;
                case MessageBoxResult.Yes:
                    return Result.Yes;
                case MessageBoxResult.No:
                    return Result.No;
                // OK, None and any other value become Undefined, so an OK press looks the same as
                // no answer.
                default:
                    return Result.Undefined;
            }
        }
    }
    public static class DialogResultExstensions
    {
        public static Result ToResult(this FormsDialogResult dialogResult)
        {
            switch (dialogResult)
            {
                case FormsDialogResult.Cancel:
                    return Result.Cancel;
                case FormsDialogResult.Yes:
                    return Result.Yes;
                case FormsDialogResult.No:
                    return Result.No;
                // Forms results such as OK, Abort, Retry, Ignore and None all become Undefined.
                default:
                    return Result.Undefined;
            }
        }
    }
}
