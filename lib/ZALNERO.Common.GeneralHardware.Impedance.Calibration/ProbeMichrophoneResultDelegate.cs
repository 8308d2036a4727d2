namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Delivers the probe microphone gain.
    /// </summary>
    public delegate void ProbeMichrophoneResultDelegate(double gain);
}
