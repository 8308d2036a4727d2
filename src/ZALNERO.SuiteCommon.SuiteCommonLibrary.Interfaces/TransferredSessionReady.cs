/*
 * Signature of IHardwareConnectionControl.OnTransferredSessionReady, passing the transferred XML
 * session.
 */
using ZALNERO.Common.GeneralHardware.DeviceSync;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate void TransferredSessionReady(IXmlSession xmlSession);
}
