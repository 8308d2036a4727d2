namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Delivers the pressure of a reflex test.
    /// </summary>
    public delegate void ReflexPressureLevelDelegate(double pressureLevel);
}
