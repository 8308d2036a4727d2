namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// Instrument command numbers of the Bluetooth module.
    /// </summary>
    public static class CommandEx
    {
        /// <summary>Sends text to the Bluetooth module.</summary>
        public const ushort WriteBluetooth = 0x8002;

        /// <summary>Reads the Bluetooth module's receive buffer.</summary>
        public const ushort ReadBluetooth = 0x4006;

        /// <summary>Sets the Bluetooth module's baud rate and state.</summary>
        public const ushort SetupBluetooth = 0x040D;
    }
}
