namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Delivers the pressure during a tympanometry.
    /// </summary>
    public delegate void TympPressureDelegate(double actualPressure, double targetPressure);
}
