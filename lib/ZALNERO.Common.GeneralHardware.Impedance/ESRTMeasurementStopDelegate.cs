namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Tells that an ESRT test stopped.
    /// </summary>
    public delegate void ESRTMeasurementStopDelegate(int time);
}
