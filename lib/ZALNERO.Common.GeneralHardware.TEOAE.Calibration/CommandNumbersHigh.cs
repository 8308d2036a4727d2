namespace ZALNERO.Common.GeneralHardware.TEOAE.Calibration
{
    /// <summary>
    /// Instrument command and event numbers of the TEOAE calibration.
    /// </summary>
    public enum CommandNumbersHigh : ushort
    {
        /// <summary>Starts the probe microphone check.</summary>
        TeProbeMicrophoneCheck = 0x0415,

        /// <summary>Event: the probe microphone was checked.</summary>
        TeProbeMicrophoneChecked = 0x14C8
    }
}
