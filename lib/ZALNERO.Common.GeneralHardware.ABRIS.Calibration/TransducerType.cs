namespace ZALNERO.Common.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// The transducers of ABRIS tests.
    /// </summary>
    public enum TransducerType
    {
    }
}
