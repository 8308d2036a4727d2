namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// What the DP-gram and DP-I/O tests have in common: the settings of a DPOAE test, its
    /// points and the events it reports.
    /// </summary>
    public interface IDpGeneralMeasurement : IMeasurement
    {
        bool AutoStart { get; set; }

        bool ForcedStart { get; set; }

        bool EnablePassRefer { get; set; }

        bool Calibrating { get; }

        bool AutomaticGainControl { get; set; }

        double F2F1Ratio { get; set; }

        bool HasRun { get; }

        /// <summary>Gets or sets the F2 frequency (Hz).</summary>
        int F2 { get; set; }

        /// <summary>Gets or sets the L1 level (dB SPL).</summary>
        int L1 { get; set; }

        /// <summary>Sets the lowest DP level a point needs (dB SPL).</summary>
        int MinimumLevel { set; }

        /// <summary>Sets how many points must pass for the test to pass.</summary>
        int MinNumberOfPassedTestPoints { set; }

        int L1L2Relation { get; set; }

        int RejectionLevel { get; set; }

        int MaxTestPointTime { set; }

        int MaxTestTime { set; }

        double TargetPressure { get; set; }

        bool RejectionLevelOff { set; }

        float ReliabilityToHardware { get; set; }

        bool RunDescending { set; }

        bool RunInLoops { set; }

        StabilityStopCriteria StabilityStopCriteria { set; }

        StopCondition StopCondition { set; }

        int Tolerance { set; }

        bool UsePeakPressure { get; set; }

        bool UseSimpleView { get; set; }

        bool UseDualView { get; set; }

        event ProbeStatusChangedDelegate ProbeStatusChanged;

        event NoiseLevelDelegate NoiseLevelChanged;

        event BeginLevelAdjustmentDelegate BeginLevelAdjustment;

        event BeginMeasurementDelegate BeginMeasurement;

        event DataReadyDelegate DataReady;

        event EndLevelAdjustmentDelegate EndLevelAdjustment;

        event OnEndTestDelegate EndTest;

        event LevelExceededDelegate LevelExceeded;

        event UpdateTimeDelegate UpdateTime;

        void ClearMeasurement();

        void GotoNextMeasurepoint();

        void ResetLevelExceeded();

        void ShutDownMeasurement();

        void DisengageTimer();

        void ContinueMeasurement();

        void DeleteMeasurePoints();

        void PauseMeasurement();

        void SkipPoint();

        bool SaveRawDataToFile { get; set; }

        bool SimulationPass { get; set; }

        bool DisableMicrophoneCompensation { get; set; }
    }
}
