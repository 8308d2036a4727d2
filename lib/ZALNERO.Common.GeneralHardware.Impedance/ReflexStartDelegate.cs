namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Tells that a reflex stimulus starts.
    /// </summary>
    public delegate void ReflexStartDelegate(double level, double pressure);
}
