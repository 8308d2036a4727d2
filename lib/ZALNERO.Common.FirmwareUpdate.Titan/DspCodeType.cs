namespace ZALNERO.Common.FirmwareUpdate.Titan
{
    /// <summary>
    /// The DSP programs of the instrument, one firmware image each. The value is the code type
    /// stored in a DSP image's header.
    /// </summary>
    public enum DspCodeType
    {
        /// <summary>Impedance program.</summary>
        IMP = 1,
        /// <summary>Calibration program.</summary>
        CALIB = 2,
        /// <summary>ABRIS program.</summary>
        ABRIS = 3,
        /// <summary>DPOAE program.</summary>
        OAE = 4,
        /// <summary>TEOAE program.</summary>
        TEOAE = 5
    }
}
