namespace ZALNERO.Common.UI.CalibrationUi
{
    /// <summary>
    /// The instrument the calibration works on.
    /// </summary>
    public enum HardwareType
    {
        /// <summary>The Titan instrument.</summary>
        Titan,
        /// <summary>The simulated instrument.</summary>
        Simulation
    }
}
