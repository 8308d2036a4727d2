/*
 * Signature of ISuiteLogic.OnDisconnecting, carrying a single showSplash flag.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate void DisconnectingDelegate(bool showSplash);
}
