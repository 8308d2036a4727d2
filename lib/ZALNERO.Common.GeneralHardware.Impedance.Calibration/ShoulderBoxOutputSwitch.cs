namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The outputs of the shoulder box.
    /// </summary>
    public enum ShoulderBoxOutputSwitch
    {
    }
}
