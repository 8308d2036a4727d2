namespace ZALNERO.Common.License.Enumerators
{
    /// <summary>
    /// The licensed modules and features of an instrument, by their instrument numbers. Names that
    /// start with "Titan" match the suites' <see cref="GeneralTypes"/> of the same name without it.
    /// </summary>
    public enum Types
    {
        /// <summary>Not known; the instrument is asked.</summary>
        Unknown = -1,

        /// <summary>No feature: always licensed.</summary>
        None = 0,

        /// <summary>The Titan instrument.</summary>
        Titan = 1,

        /// <summary>Connection to a PC over Bluetooth.</summary>
        BluetoothPc = 2,

        /// <summary>The OES module.</summary>
        OES = 3,

        /// <summary>RAD 722 measurement.</summary>
        RAD_722 = 4,

        /// <summary>RAD 722 calibration.</summary>
        RAD_CALIB_722 = 5,

        /// <summary>A feature without licence.</summary>
        NotLicensed = 6,

        /// <summary>First enterprise licence (USB); enterprise licences lie from here to <see cref="TitanUSB_F"/>.</summary>
        TitanUSB = 0x100,

        /// <summary>Last enterprise licence (USB).</summary>
        TitanUSB_F = 0x10F
    }
}
