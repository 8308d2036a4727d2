namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The calibration cavities.
    /// </summary>
    public enum CavitySize
    {
    }
}
