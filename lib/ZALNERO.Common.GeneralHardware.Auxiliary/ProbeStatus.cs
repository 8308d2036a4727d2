namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The state of the probe in the ear.
    /// </summary>
    public enum ProbeStatus
    {
        /// <summary>Blocked.</summary>
        Blocked = 0,

        /// <summary>Disconnected.</summary>
        Disconnected = 1,

        /// <summary>Ear Wax.</summary>
        EarWax = 2,

        /// <summary>In Ear.</summary>
        InEar = 3,

        /// <summary>In Ear Leaking.</summary>
        InEarLeaking = 4,

        /// <summary>Leak.</summary>
        Leak = 5,

        /// <summary>Noisy.</summary>
        Noisy = 6,

        /// <summary>Normal Oper.</summary>
        NormalOper = 7,

        /// <summary>OK (the same as <see cref="OK"/>).</summary>
        Ok = OK,

        /// <summary>Open.</summary>
        Open = 9,

        /// <summary>No probe is connected (the same as <see cref="ProbeOut"/>, the state the instrument reports for it).</summary>
        NoProbe = ProbeOut,

        /// <summary>Seal.</summary>
        Seal = 11,

        /// <summary>Stimulus Level Exceeded.</summary>
        StimulusLevelExceeded = 12,

        /// <summary>Stimulus Over Voltage.</summary>
        StimulusOverVoltage = 13,

        /// <summary>Stopping.</summary>
        Stopping = 14,

        /// <summary>Test Running.</summary>
        TestRunning = 15,

        /// <summary>Unknown.</summary>
        Unknown = 16,

        /// <summary>Wax.</summary>
        Wax = 17,

        /// <summary>Calibrated.</summary>
        Calibrated = 18,

        /// <summary>Not connected.</summary>
        NotConnected = 19,

        /// <summary>Not defined.</summary>
        NotDefined = 20,

        /// <summary>Noise exceeded.</summary>
        NoiseExceeded = 21,

        /// <summary>Short circuit.</summary>
        ShortCircuit = 22,

        /// <summary>Leaking.</summary>
        Leaking = 23,

        /// <summary>Too noisy.</summary>
        TooNoisy = 24,

        /// <summary>Level exceeded.</summary>
        LevelExceeded = 25,

        /// <summary>Level not exceeded.</summary>
        LevelNotExceeded = 26,

        /// <summary>Probe not calibration.</summary>
        ProbeNotCalibration = 27,

        /// <summary>Mimswarning.</summary>
        MIMSWarning = 28,

        /// <summary>Warm.</summary>
        Warm = 29,

        /// <summary>Not calibrated.</summary>
        NOT_CALIBRATED = 30,

        /// <summary>Integrity device.</summary>
        INTEGRITY_DEVICE = 31,
        /// <summary>Mic low.</summary>
        MIC_LOW = 32,
        /// <summary>Wait.</summary>
        WAIT = 33,

        /// <summary>Probe unplugged.</summary>
        PROBE_UNPLUGGED = 34,
        /// <summary>Status standby.</summary>
        StatusStandby = 35,

        /// <summary>Status in ear.</summary>
        StatusInEar = 36,

        /// <summary>Status in forced start.</summary>
        StatusInForcedStart = 37,

        /// <summary>Status pe tubes working.</summary>
        StatusPeTubesWorking = 38,

        /// <summary>Status hhuplugged.</summary>
        StatusHHUPlugged = 39,

        /// <summary>Status hhuinit.</summary>
        StatusHHUInit = 40,

        /// <summary>Bad.</summary>
        Bad = 41,

        /// <summary>Calibrating.</summary>
        Calibrating = 42,

        /// <summary>Calibration succeeded.</summary>
        CalibrationSucceeded = 43,

        /// <summary>In progress.</summary>
        InProgress = 44,

        /// <summary>OK.</summary>
        OK = 8,

        /// <summary>The same as <see cref="Noisy"/>.</summary>
        NOISY = Noisy,

        /// <summary>The same as <see cref="Leaking"/>.</summary>
        LEAKING = Leaking,

        /// <summary>The probe is connected (the same as <see cref="NormalOper"/>, the state the instrument reports for a connected probe).</summary>
        Connected = NormalOper,

        /// <summary>The probe is connected and ready to test (the same as <see cref="NormalOper"/>).</summary>
        Test = NormalOper,

        /// <summary>The same as <see cref="NoProbe"/>.</summary>
        NO_PROBE = NoProbe
    ,

        /// <summary>Probe Out.</summary>
        ProbeOut = 10}
}
