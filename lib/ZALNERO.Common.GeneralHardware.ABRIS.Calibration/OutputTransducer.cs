namespace ZALNERO.Common.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// The outputs of ABRIS tests.
    /// </summary>
    public enum OutputTransducer
    {
    }
}
