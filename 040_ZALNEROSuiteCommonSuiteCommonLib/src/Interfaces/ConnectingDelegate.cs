using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    /// <summary>
    /// Unknown is the default value, reported before any status is known.
    /// </summary>
    public enum ConnectionStatus
    {
        Unknown,
        Disconnected,
        Connecting,
        Connected,
        ConnectedSync,
        ConnectedHybrid,
    }
    
    /// <summary>
    /// Reports a change in the connection status of one module.
    /// </summary>
    public delegate void ConnectingDelegate(ModuleId moduleId, ConnectionStatus connectionStatus);
}
