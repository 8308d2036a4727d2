namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// A point of a calibration curve.
    /// </summary>
    public class Point2D
    {
    }
}
