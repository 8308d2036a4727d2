namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Delivers the result of a tympanometry.
    /// </summary>
    public delegate void TympResultDelegate(double peakPressure, double peakCompliance, double volumeGradient, double pressureGradient, double percentageGradient, int exceeded);
}
