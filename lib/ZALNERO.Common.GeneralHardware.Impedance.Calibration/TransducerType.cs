namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The transducers of impedance tests.
    /// </summary>
    public enum TransducerType
    {
    }
}
