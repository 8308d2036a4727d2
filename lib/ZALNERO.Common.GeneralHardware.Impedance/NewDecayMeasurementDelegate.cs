namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Delivers the decay of a reflex.
    /// </summary>
    public delegate void NewDecayMeasurementDelegate(double decay);
}
