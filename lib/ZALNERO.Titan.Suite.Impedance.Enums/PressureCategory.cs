namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The pressure a wideband absorbance norm set is measured at: ambient pressure or the
    /// tympanometric peak pressure (TPP).
    /// </summary>
    public enum PressureCategory
    {
        AmbientPressure = Ambient,
        Ambient = 0,
        TPP = 1,
        PeakPressure = TPP,
    }
}
