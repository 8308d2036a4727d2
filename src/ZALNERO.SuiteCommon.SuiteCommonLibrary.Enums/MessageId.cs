/*
 * Identifies messages, with Undefined as the zero default value.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums
{
    public enum MessageId
    {
        Undefined,
        TransferFailed,
        EndManualToClose,
        BootFailed,
        NoLicense,
        OverwriteData
    }
}
