namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The state of the probe in the ear.
    /// </summary>
    public enum ProbeStatus
    {
        /// <summary>Blocked.</summary>
        Blocked,

        /// <summary>Disconnected.</summary>
        Disconnected,

        /// <summary>Ear Wax.</summary>
        EarWax,

        /// <summary>In Ear.</summary>
        InEar,

        /// <summary>In Ear Leaking.</summary>
        InEarLeaking,

        /// <summary>Leak.</summary>
        Leak,

        /// <summary>Noisy.</summary>
        Noisy,

        /// <summary>Normal Oper.</summary>
        NormalOper,

        /// <summary>OK.</summary>
        OK,

        /// <summary>Open.</summary>
        Open,

        /// <summary>Probe Out.</summary>
        ProbeOut,

        /// <summary>Seal.</summary>
        Seal,

        /// <summary>Stimulus Level Exceeded.</summary>
        StimulusLevelExceeded,

        /// <summary>Stimulus Over Voltage.</summary>
        StimulusOverVoltage,

        /// <summary>Stopping.</summary>
        Stopping,

        /// <summary>Test Running.</summary>
        TestRunning,

        /// <summary>Unknown.</summary>
        Unknown,

        /// <summary>Wax.</summary>
        Wax,

        /// <summary>Calibrated.</summary>
        Calibrated,

        /// <summary>Not connected.</summary>
        NotConnected,

        /// <summary>Not defined.</summary>
        NotDefined,

        /// <summary>Noise exceeded.</summary>
        NoiseExceeded,

        /// <summary>Short circuit.</summary>
        ShortCircuit,

        /// <summary>Leaking.</summary>
        Leaking,

        /// <summary>Too noisy.</summary>
        TooNoisy,

        /// <summary>Level exceeded.</summary>
        LevelExceeded,

        /// <summary>Level not exceeded.</summary>
        LevelNotExceeded,

        /// <summary>Probe not calibration.</summary>
        ProbeNotCalibration,

        /// <summary>Mimswarning.</summary>
        MIMSWarning,

        /// <summary>Warm.</summary>
        Warm,

        /// <summary>Not calibrated.</summary>
        NOT_CALIBRATED,

        /// <summary>Integrity device.</summary>
        INTEGRITY_DEVICE,
        /// <summary>Mic low.</summary>
        MIC_LOW,
        /// <summary>Wait.</summary>
        WAIT,

        /// <summary>Probe unplugged.</summary>
        PROBE_UNPLUGGED,
        /// <summary>Status standby.</summary>
        StatusStandby,

        /// <summary>Status in ear.</summary>
        StatusInEar,

        /// <summary>Status in forced start.</summary>
        StatusInForcedStart,

        /// <summary>Status pe tubes working.</summary>
        StatusPeTubesWorking,

        /// <summary>Status hhuplugged.</summary>
        StatusHHUPlugged,

        /// <summary>Status hhuinit.</summary>
        StatusHHUInit,

        /// <summary>Bad.</summary>
        Bad,

        /// <summary>Calibrating.</summary>
        Calibrating,

        /// <summary>Calibration succeeded.</summary>
        CalibrationSucceeded,

        /// <summary>In progress.</summary>
        InProgress,

        /// <summary>OK (the same as <see cref="OK"/>).</summary>
        Ok = OK,

        /// <summary>The same as <see cref="Noisy"/>.</summary>
        NOISY = Noisy,

        /// <summary>The same as <see cref="Leaking"/>.</summary>
        LEAKING = Leaking,

        /// <summary>The probe is connected (the same as <see cref="NormalOper"/>, the state the instrument reports for a connected probe).</summary>
        Connected = NormalOper,

        /// <summary>The probe is connected and ready to test (the same as <see cref="NormalOper"/>).</summary>
        Test = NormalOper,

        /// <summary>No probe is connected (the same as <see cref="ProbeOut"/>, the state the instrument reports for it).</summary>
        NoProbe = ProbeOut,

        /// <summary>The same as <see cref="NoProbe"/>.</summary>
        NO_PROBE = NoProbe
    }
}
