namespace ZALNERO.Common.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// The transducers of DPOAE tests.
    /// </summary>
    public enum TransducerType
    {
    }
}
