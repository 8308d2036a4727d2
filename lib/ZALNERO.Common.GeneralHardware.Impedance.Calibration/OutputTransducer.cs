namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The outputs of impedance tests.
    /// </summary>
    public enum OutputTransducer
    {
    }
}
