namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The state of the shoulder box.
    /// </summary>
    public enum ShoulderBoxStatus
    {
        /// <summary>Connected.</summary>
        Connected,

        /// <summary>Connected But Not Piloting.</summary>
        ConnectedButNotPiloting,

        /// <summary>Not Connected.</summary>
        NotConnected,

        /// <summary>Disconnected.</summary>
        Disconnected,

        /// <summary>Probe Shoulder Box Cable Extensions.</summary>
        ProbeShoulderBoxCableExtensions,

        /// <summary>Shoulder Box Not Present.</summary>
        ShoulderBoxNotPresent,

        /// <summary>Undefined.</summary>
        Undefined,

        /// <summary>Imp.</summary>
        Imp,

        /// <summary>Abr.</summary>
        Abr,

        /// <summary>Transducer found.</summary>
        TRANSDUCER_FOUND
    }
}
