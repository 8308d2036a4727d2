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

        /// <summary>Connected.</summary>
        Connected
    }
}
