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
    }
}
