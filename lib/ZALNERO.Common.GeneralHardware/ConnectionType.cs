namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// How an instrument is connected.
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>Not connected.</summary>
        None = 0,

        /// <summary>By USB.</summary>
        Usb = 1,

        /// <summary>By USB (the same as <see cref="Usb"/>).</summary>
        USB = Usb,

        /// <summary>By Bluetooth.</summary>
        Bluetooth = 2
    }
}
