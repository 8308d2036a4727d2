namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The state of an instrument's Bluetooth module.
    /// </summary>
    public enum BluetoothStatus
    {
        /// <summary>Iphonemode.</summary>
        Iphonemode,

        /// <summary>Undefined.</summary>
        Undefined
    }
}
