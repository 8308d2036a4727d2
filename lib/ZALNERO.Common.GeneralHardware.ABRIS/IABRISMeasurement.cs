namespace ZALNERO.Common.GeneralHardware.ABRIS
{
    /// <summary>
    /// The ABRIS screening test: click stimuli at up to two intensities to one ear or both, with
    /// the electrode impedances, the detection of each stimulus and the EEG reported while it
    /// runs.
    /// </summary>
    public interface IABRISMeasurement : IMeasurement
    {
        /// <summary>Gets or sets the stimulus type (the protocol's stimulus, as its number).</summary>
        int Stimulus { get; set; }

        /// <summary>Gets or sets the higher stimulus intensity (dB nHL).</summary>
        int IntensityHigh { get; set; }

        /// <summary>Gets or sets the lower stimulus intensity (dB nHL); 0 for a single intensity.</summary>
        int IntensityLow { get; set; }

        /// <summary>Gets or sets whether both ears are tested at once.</summary>
        bool Simultaneous { get; set; }

        /// <summary>Gets or sets the ear tested (the first channel's ear when both are).</summary>
        Ear EarSide { get; set; }

        /// <summary>Gets or sets the EEG level (µV) above which a sweep is rejected; a set while the test runs takes effect at once.</summary>
        double RejectionLevel { get; set; }

        /// <summary>Gets or sets the longest the test runs (s).</summary>
        int TestDuration { get; set; }

        /// <summary>Occurs with the impedances (kΩ) of the vertex, ground and left (or mastoid) electrodes.</summary>
        event ElectrodeImpedanceDelegate ElectrodeImpedance;

        /// <summary>Occurs with the detection reached for an ear.</summary>
        event DetectionDelegate Detection;

        /// <summary>Occurs with a block of EEG of an ear.</summary>
        event EegDelegate Eeg;
    }
}
