namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The state of an instrument's Bluetooth module.
    /// </summary>
    public enum BluetoothStatus
    {
    }
}
