namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The wideband data measured at one pressure: the absorbance per frequency and the
    /// compliance and phase at the standard probe frequencies.
    /// </summary>
    public class WideBandTympSinglePressure
    {
        /// <summary>
        /// Creates the data of one pressure with room for <paramref name="dataLength"/> raw values.
        /// </summary>
        public WideBandTympSinglePressure(int dataLength)
        {
            DataLength = dataLength;
        }

        /// <summary>Gets the number of raw absorbance values the device sent.</summary>
        public int DataLength { get; }

        /// <summary>Gets or sets whether the data came as bulk data.</summary>
        public bool BulkData { get; set; }

        /// <summary>Gets or sets the pressure (daPa).</summary>
        public double Pressure { get; set; }

        /// <summary>Gets or sets the frequencies of <see cref="Absorbances"/> (Hz).</summary>
        public double[] Frequencies { get; set; }

        /// <summary>Gets or sets the absorbance per frequency (0 to 1).</summary>
        public double[] Absorbances { get; set; }

        /// <summary>Gets or sets the mean absorbance from 226 Hz to 2 kHz.</summary>
        public double Absorbance226_2k { get; set; }

        /// <summary>Gets or sets the mean absorbance from 795 Hz to 2 kHz.</summary>
        public double Absorbance795_2k { get; set; }

        /// <summary>Gets or sets the compliance at 226 Hz (ml).</summary>
        public double Compliance226Hz { get; set; }

        /// <summary>Gets or sets the compliance at 678 Hz (ml).</summary>
        public double Compliance678Hz { get; set; }

        /// <summary>Gets or sets the compliance at 800 Hz (ml).</summary>
        public double Compliance800Hz { get; set; }

        /// <summary>Gets or sets the compliance at 1000 Hz (ml).</summary>
        public double Compliance1000Hz { get; set; }

        /// <summary>Gets or sets the compliance at the resonance frequency (ml).</summary>
        public double ComplianceResonanceFrequency { get; set; }

        /// <summary>Gets or sets the phase at 226 Hz.</summary>
        public double Phase226Hz { get; set; }

        /// <summary>Gets or sets the phase at 678 Hz.</summary>
        public double Phase678Hz { get; set; }

        /// <summary>Gets or sets the phase at 800 Hz.</summary>
        public double Phase800Hz { get; set; }

        /// <summary>Gets or sets the phase at 1000 Hz.</summary>
        public double Phase1000Hz { get; set; }

        /// <summary>Gets or sets the phase at the resonance frequency.</summary>
        public double PhaseResonanceFrequency { get; set; }
    }
}
