namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The tympanogram values of one probe frequency of a wideband tympanometry.
    /// </summary>
    public class WideBandTymp3DtValues
    {
        /// <summary>Gets or sets the probe frequency (Hz).</summary>
        public int TympFrequency { get; set; }

        /// <summary>Gets or sets the peak pressure (daPa).</summary>
        public double PeakPressure { get; set; }

        /// <summary>Gets or sets the gradient as a pressure width (daPa).</summary>
        public double GradientPressure { get; set; }

        /// <summary>Gets or sets the gradient as a volume (ml).</summary>
        public double GradientVolume { get; set; }

        /// <summary>Gets or sets the gradient as a ratio.</summary>
        public double GradientRatio { get; set; }

        /// <summary>Gets or sets the peak compliance (ml).</summary>
        public double Compliance { get; set; }
    }
}
