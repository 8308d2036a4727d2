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
