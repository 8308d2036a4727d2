namespace ZALNERO.Common.Logging
{
    /// <summary>
    /// The kinds of error (low 16 bits of a device's error code) that the modules tell apart.
    /// </summary>
    public enum HardwareToErrorCode : uint
    {
        /// <summary>
        /// The probe or client is not aligned (full codes 0x02020008 and, for a user abort, 0x02010008).
        /// </summary>
        clientMisalignment = 0x0008
    }
}
