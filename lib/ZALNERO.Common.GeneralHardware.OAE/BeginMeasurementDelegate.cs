namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// Tells that a measurement starts.
    /// </summary>
    public delegate void BeginMeasurementDelegate(int errorCode);
}
