namespace ZALNERO.Common.UI.CalibrationUi.Hardware
{
    /// <summary>
    /// The names of the instrument's measuring points that the output calibration refers to;
    /// the calibration program sets them for its instrument.
    /// </summary>
    public static class HardwareNames
    {
        /// <summary>
        /// The measuring point of each output channel, by channel.
        /// </summary>
        public static string[] OutputMps { get; set; } = new string[0];

        /// <summary>
        /// The voltage (in volts) the outputs are calibrated to.
        /// </summary>
        public static string OutputVoltage { get; set; } = string.Empty;
    }
}
