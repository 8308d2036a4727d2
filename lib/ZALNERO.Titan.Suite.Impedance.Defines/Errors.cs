namespace ZALNERO.Titan.Suite.Impedance.Defines
{
    /// <summary>
    /// Error codes of the reflex tests: the codes a reflex measurement ends with (0: no error, 1:
    /// the stimulus reached its maximum level, 2: no reflex found) and the codes the tests report
    /// to the message handler.
    /// </summary>
    public enum Errors
    {
        NO_ERROR = 0,
        ERROR_REFLEX_LEVEL_TOO_HIGH = 1,
        ERROR_REFLEX_LEVEL_NOT_FOUND = 2,
        NO_LICENSE = 100,
        IPSI_ERROR = 101,
        IPSIF_ERROR = 102,
        TIMEOUT_ERROR = 103,
    }
}
