using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// An instrument's battery.
    /// </summary>
    public interface IBatteryIndicator
    {
        /// <summary>Raised when the battery state changes.</summary>
        event BatteryStatusChangedDelegate BatteryStatusChanged;
    }
}
