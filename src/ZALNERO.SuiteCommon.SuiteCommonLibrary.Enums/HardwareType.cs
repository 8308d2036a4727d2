namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums
{
    /// <summary>
    /// Selects which driver stack a module uses for its hardware.
    /// </summary>
    public enum HardwareType
    {
        /// <summary>
        /// Undefined.
        /// </summary>
        Undefined,
        /// <summary>
        /// No hardware.
        /// </summary>
        None,
        /// <summary>
        /// Legacy usb driver.
        /// </summary>
        Legacy,
        /// <summary>
        /// The new usb driver.
        /// </summary>
        Usb,
        NoHardware = None,
        LegacyOnly = Legacy,
        USBOnly = Usb,
        Simulation = 4
    }
}
