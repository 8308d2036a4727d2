using ZALNERO.Common.GeneralHardware.OAE;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// The result of one DP point: the primaries (F1, F2, L1, L2), the DP found at 2F1-F2 and the
    /// noise floor around it, whether the instrument found the DP (its criteria met), why a point
    /// stopped, and the spectrum around the point.
    /// </summary>
    public class DPTestLine : TestLine
    {
        public double F1 { get; set; }

        public double F2 { get; set; }

        public double L1 { get; set; }

        public double L2 { get; set; }

        /// <summary>
        /// The DP frequency (2F1-F2) in Hz.
        /// </summary>
        public double DpFrequency { get; set; }

        /// <summary>
        /// The DP level in dB SPL.
        /// </summary>
        public double DpLevel { get; set; }

        /// <summary>
        /// The noise floor at the DP frequency in dB SPL.
        /// </summary>
        public double Noise { get; set; }

        /// <summary>
        /// The DP level over the noise floor (dB).
        /// </summary>
        public double SnLevel { get; set; }

        /// <summary>
        /// The signal to noise ratio the point was required to reach (dB).
        /// </summary>
        public int SnRelation { get; set; }

        public double PresentNoise { get; set; }

        public double Pressure { get; set; }

        public bool IsDone { get; set; }

        /// <summary>
        /// The instrument found the DP: all of the point's criteria were met.
        /// </summary>
        public bool DPFound { get; set; }

        public bool ResidualNoiseReached { get; set; }

        public bool StableSignal { get; set; }

        public bool TimeElapsed { get; set; }

        /// <summary>
        /// The criteria a DP that was not found failed.
        /// </summary>
        public DPCriteria FailedCriteria { get; set; }

        /// <summary>
        /// The F2 frequency point of the settings this line measured (DP-gram).
        /// </summary>
        public string FrequencyGuid { get; set; }

        /// <summary>
        /// The level point of the settings this line measured (DP I/O).
        /// </summary>
        public string LevelGuid { get; set; }

        /// <summary>
        /// Rejected blocks.
        /// </summary>
        public int Rejected { get; set; }

        /// <summary>
        /// Measured blocks, rejected ones included.
        /// </summary>
        public int Measured { get; set; }

        public double SimpleViewProgressIndicator { get; set; }

        public double Reliability { get; set; }

        /// <summary>
        /// The time recorded (seconds).
        /// </summary>
        public double RecordTime { get; set; }
    }
}
