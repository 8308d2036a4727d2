namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// Tells that a measurement has ended, with its error code (0: none).
    /// </summary>
    public delegate void EndMeasurementDelegate(int errorCode);
}
