namespace ZALNERO.Common.GeneralHardware.TEOAE.Calibration
{
    /// <summary>
    /// The stimulus signals of TEOAE tests.
    /// </summary>
    public enum SignalType
    {
        /// <summary>Click.</summary>
        Click,

        /// <summary>Dual Speakers.</summary>
        DualSpeakers
    }
}
