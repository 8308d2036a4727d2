/*
 * Defines connection states and the callback that reports a module's state;
 * IHardwareConnectionControl raises it through ConnectingEvent.
 */
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public enum ConnectionStatus
    {
        Unknown,
        Disconnected,
        Connecting,
        Connected,
        ConnectedSync,
        ConnectedHybrid,
        /// <summary>
        /// These four are aliases, so a switch cannot list both names of a pair as separate cases.
        /// </summary>
        NotConnected = Disconnected,
        StartingUp = Connecting,
        Sync = ConnectedSync,
        Hybrid = ConnectedHybrid,
        /// <summary>
        /// Explicit values start at 6, right after ConnectedHybrid, which is 5.
        /// </summary>
        LegacyUsbConnected = 6,
        ResearchModeLicensed = 7,
        ResearchModeNotLicensed = 8,
        Error = 9,
        Failed = 10,
    }
    
    public delegate void ConnectingDelegate(ModuleId moduleId, ConnectionStatus connectionStatus);
}
