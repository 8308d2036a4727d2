namespace ZALNERO.Common.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// The outputs of DPOAE tests.
    /// </summary>
    public enum OutputTransducer
    {
    }
}
