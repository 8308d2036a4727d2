namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Tells that a patulous tube test started.
    /// </summary>
    public delegate void EtfPatulousMeasurementStartDelegate();
}
