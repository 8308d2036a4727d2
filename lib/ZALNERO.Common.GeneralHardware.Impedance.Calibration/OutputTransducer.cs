namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The outputs of impedance tests.
    /// </summary>
    public enum OutputTransducer
    {
        /// <summary>None.</summary>
        None,

        /// <summary>Signal.</summary>
        Signal,

        /// <summary>Speaker.</summary>
        Speaker
    }
}
