namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// Tells the new battery state.
    /// </summary>
    public delegate void BatteryStatusChangedDelegate(BatteryStatus batteryStatus);
}
