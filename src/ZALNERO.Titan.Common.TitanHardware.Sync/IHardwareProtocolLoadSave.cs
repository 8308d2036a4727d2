using ZALNERO.Common.GeneralHardware.DeviceSync;
using System.Collections.Generic;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    /// <summary>
    /// The interface that an hardware strategy must implement if it wants to be able to use combined protocols.
    /// </summary>
    internal interface IHardwareProtocolLoadSave
    {
        /// <summary>
        /// The LoadList function retrieves all the combined protocols available on a device.
        /// </summary>
        /// <returns>Returns a collection of CombinedProtocol objects.</returns>
        IEnumerable<CombinedProtocol> LoadList();

        /// <summary>
        /// The SaveList functions overwrites all the combined protocols available on the device. If this is not possible, 
        /// the strategy should still implement some logic to only save the protocols that changed between save operations.
        /// </summary>
        /// <param name="combinedProtocols">The list of all the combined protocols that should now be on the device.</param>
        void SaveList(IEnumerable<CombinedProtocol> combinedProtocols);

        /// <summary>
        /// The SaveCombinedProtocol function stores the given combined protocol to the device.
        /// </summary>
        /// <param name="combinedProtocol">The combined protocol that should be saved.</param>
        /// <param name="listChanged">The boolean that is set if the list has changed.</param>
        void SaveCombinedProtocol(CombinedProtocol combinedProtocol, ref bool listChanged);

        /// <summary>
        /// The RemoveCombinedProtocol function removes the given combined protocols from the device.
        /// </summary>
        /// <param name="combinedProtocols">Tghe protocols that should be removed.</param>
        void RemoveCombinedProtocols(IEnumerable<ICombinedProtocol> combinedProtocols);

        /// <summary>
        /// The CheckFirmwareVersion checks the firmware version of the attached device. If the firmware version is insufficient or invalid, it should throw an exception.
        /// </summary>
        void CheckFirmwareVersion();
    }
}
