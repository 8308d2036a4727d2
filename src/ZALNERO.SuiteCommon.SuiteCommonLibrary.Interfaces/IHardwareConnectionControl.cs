using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    /// <summary>
    /// Connects hardware to modules and reports status, loss, transfers and dialogs opened on the
    /// hardware.
    /// </summary>
    public interface IHardwareConnectionControl
    {
        event ConnectingDelegate ConnectingEvent;
        event ConnectionLostDelegate OnHardwareConnectionLost;
        event TransferredSessionReady OnTransferredSessionReady;
        event HardwareToTestScreenDelegate HardwareHasOpenDialog;
        /// <summary>
        /// Tries to connect the given hardware again.
        /// </summary>
        void ReconnectHardware(IGeneralHardware hardware);
        /// <summary>
        /// Reports that the identified hardware could not be connected.
        /// </summary>
        void CannotConnect(HardwareId id);

        /// <summary>
        /// Returns the connectionstatus of a module.
        /// </summary>
        ConnectionStatus GetConnectionStatus(ModuleId moduleId);

        /// <summary>
        /// Overload keyed by a hardware name instead of a module.
        /// </summary>
        ConnectionStatus GetConnectionStatus(string hardware);

        /// <summary>
        /// Returns the connectionstatus of a module and a given hardware object.
        /// </summary>
        ConnectionStatus GetConnectionStatus(ModuleId moduleId, IGeneralHardware hardware);

        /// <summary>
        /// Removes a hardware from the blacklist, making it available for 
        /// reconnects again.
        /// </summary>
        /// <param name="hardwareId"></param>
        void RemoveFromBlackList(HardwareId hardwareId);

        /// <summary>
        /// Unblacklists the hardwares and tries to reconnect all hardwares.
        /// </summary>
        void ReconnectAllHardware();

        /// <summary>
        /// Deactivate and Activate stop and resume hardware connection handling, and should be
        /// called in pairs.
        /// </summary>
        void Deactivate();
        void Activate();

        /// <summary>
        /// Returns how the PC controls the hardware of the given module.
        /// </summary>
        PcControlMode GetPcControlMode(ModuleId moduleId);
    }
}
