namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// How a measurement ended, as reported with EndMeasurement (0: no error).
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>The cause is not known.</summary>
        Unknown = -1,

        /// <summary>No error (the same as <see cref="NoError"/>).</summary>
        MEAS_NO_ERROR = NoError,

        /// <summary>No error (the same as <see cref="NoError"/>).</summary>
        None = NoError,

        /// <summary>No error.</summary>
        NoError = 0,

        /// <summary>The stimulus reached its maximum level without a response.</summary>
        ERR_MEAS_MAXLEVEL_OVERLOAD = 1,

        /// <summary>The response was too small to be measured.</summary>
        ERR_MEAS_RESPONSE_TOO_LOW = 2,

        /// <summary>The measurement was cancelled.</summary>
        Cancelled = 3,

        /// <summary>The automatic attenuation failed.</summary>
        AutoAttenuationFailed = 4,

        /// <summary>The sound level could not be reached.</summary>
        SoundLevelFailure = 5,

        /// <summary>The pressure differs from the pressure of the calibration.</summary>
        PressureNotInSameAsCalibrationPressure = 6,

        /// <summary>Client misalignment.</summary>
        ClientMisalignment,

        /// <summary>Aborted by user.</summary>
        AbortedByUser,

        /// <summary>Probe tight.</summary>
        ProbeTight
    }
}
