namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The low-cut filter of the wideband reflex measurement.
    /// </summary>
    public enum LowCut
    {
        LowCut_OFF = 0,
        LowCut_10Hz = 1,
        k1 = LowCut_10Hz,
    }
}
