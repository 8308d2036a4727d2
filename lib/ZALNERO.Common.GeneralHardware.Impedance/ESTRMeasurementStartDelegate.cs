namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Tells that an ESRT test started.
    /// </summary>
    public delegate void ESTRMeasurementStartDelegate();
}
