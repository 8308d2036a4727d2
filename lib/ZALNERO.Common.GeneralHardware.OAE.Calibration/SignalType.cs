namespace ZALNERO.Common.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// The stimulus signals of DPOAE tests.
    /// </summary>
    public enum SignalType
    {
        /// <summary>Unknown.</summary>
        Unknown
    }
}
