namespace ZALNERO.Common.GeneralHardware.HardwareCalibration
{
    /// <summary>
    /// The output calibration of an instrument.
    /// </summary>
    public interface IOutputCalibration : IMeasurement
    {
        int Level { get; set; }

        short Offset { get; set; }

        float Gain { get; set; }

        /// <summary>Gets or sets the channel being calibrated.</summary>
        int Channel { get; set; }

        /// <summary>Gets the number of channels of the output.</summary>
        int ChannelCount { get; }

        /// <summary>Gets or sets the total harmonic distortion measured.</summary>
        short Thd { get; set; }
    }
}
