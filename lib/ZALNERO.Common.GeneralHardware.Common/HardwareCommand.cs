namespace ZALNERO.Common.GeneralHardware.Common
{
    /// <summary>
    /// Instrument command numbers of the calibrations.
    /// </summary>
    public static class HardwareCommand
    {
        /// <summary>Writes the tube box settings of the wideband calibration.</summary>
        public const ushort WriteTptBoxSetting = 0x0729;

        /// <summary>Writes a layer of the wideband calibration.</summary>
        public const ushort CalibWBLayer2 = 0x0758;

        /// <summary>Writes a buffer of wideband calibration data.</summary>
        public const ushort SetBuffer = 0x07DC;

        /// <summary>Sets up the click monitor.</summary>
        public const ushort SetupClickMonitor = 0x0759;
    }
}
