namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The t e o a e measurement of an instrument.
    /// </summary>
    public interface ITEOAEMeasurement : IMeasurement
    {
        StimulusType StimulusType { get; set; }

        int StimulusTolerance { get; set; }

        int WaveReproducability { get; set; }

        double WaveReproducabilityStart { get; set; }

        double WaveReproducabilityEnd { get; set; }

        int TestDuration { get; set; }

        bool DurationAsSeconds { get; set; }

        int StimulusLevel { get; set; }

        int Pressure { get; set; }

        int MinSweepCount { get; set; }

        int MinTotalOAE { get; set; }

        int MinOAE { get; set; }

        Ear EarSide { get; set; }

        int MaxNoiseLevel { get; set; }

        void Pause();

        bool ForcedStart { get; set; }

        void Activate();

        void DeActivate();

        void Disconnect();

        void DisableTimer();

        /// <summary>Gets or sets the index of the test in its protocol.</summary>
        int TestIndex { get; set; }

        /// <summary>Gets or sets where the recording window starts (ms after the stimulus).</summary>
        double RecordingWindowsStart { get; set; }

        /// <summary>Gets or sets where the recording window ends (ms after the stimulus).</summary>
        double RecordingWindowsEnd { get; set; }

        /// <summary>Gets or sets the cut-off frequency (Hz) of the high-pass filter.</summary>
        int HiPassFilter { get; set; }

        /// <summary>Gets or sets whether the test gives a pass or refer result.</summary>
        bool PassReferEnabled { get; set; }

        /// <summary>Gets or sets whether the test stops when its pass criteria are met.</summary>
        bool StopCriteriaEnabled { get; set; }

        /// <summary>Gets or sets how many bands must pass for the test to pass.</summary>
        int NoOfBandsToPass { get; set; }

        /// <summary>Gets or sets whether the test runs at ambient pressure.</summary>
        bool AmbPressure { get; set; }

        /// <summary>Gets or sets whether the instrument shows the SNR on its band bars.</summary>
        bool ShowSNROnBar { get; set; }

        /// <summary>Removes the band criteria.</summary>
        void ClearCriteria();

        /// <summary>Adds the criteria of a band.</summary>
        void AddbandCriteria(TEBandSettings set);

        /// <summary>Extends a running test by its duration.</summary>
        void Extend();

        /// <summary>Sets the highest noise level a sweep may have to be accepted.</summary>
        void NewMaxNoiseLevel(int level);

        /// <summary>Resumes a paused test.</summary>
        void Resume();

        /// <summary>Occurs with the running state of the test.</summary>
        event OnTEDataReadyDelegate onTEDataReady;

        /// <summary>Occurs with the waveforms and spectra of the test.</summary>
        event OnTEOAEBulkDataDelegate onTEBulkData;

        /// <summary>Occurs with the levels of a band.</summary>
        event OnTEBandDataDelegate onTEBandData;

        /// <summary>Occurs with the end result of the test.</summary>
        event OnEndTestDelegate onTEEndTest;

        /// <summary>Occurs when the probe status changes.</summary>
        event OnTEOAEProbeDelegate onTEProbeStatus;

        /// <summary>Occurs with a test read from the instrument's memory.</summary>
        event OnTEOAESyncDelegate onTEOAESync;
    }
}
