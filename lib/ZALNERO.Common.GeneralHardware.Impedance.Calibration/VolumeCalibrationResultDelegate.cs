namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Delivers the result of a volume calibration.
    /// </summary>
    public delegate void VolumeCalibrationResultDelegate(double volume);
}
