namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The pressure sensors.
    /// </summary>
    public enum SensorType
    {
    }
}
