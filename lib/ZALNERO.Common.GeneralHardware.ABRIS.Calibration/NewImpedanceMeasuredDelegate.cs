namespace ZALNERO.Common.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// Delivers the electrode impedances.
    /// </summary>
    public delegate void NewImpedanceMeasuredDelegate(double r1, double r2, double r3);
}
