namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// The state of an instrument's battery.
    /// </summary>
    public enum BatteryStatus
    {
        /// <summary>The battery is low and the device asks to be shut down.</summary>
        ExternalRequestedShutdown
    }
}
