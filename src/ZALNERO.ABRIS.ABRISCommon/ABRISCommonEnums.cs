/*
 * Status, error-severity and noise-state codes, each with an explicit integer value.
 */
namespace ZALNERO.ABRIS.ABRISCommon
{
    public enum LabelStatus
    {
        MESSAGE = 0,
        PASS = 1,
        REFER = 2,
        CONDITIONAL_PASS = 3
    }

    public enum ErrorPriority
    {
        /// <summary>
        /// LOG is -1, one below MINOR, so comparing these values by number ranks it lowest.
        /// </summary>
        LOG = -1,
        MINOR = 0,
        MIDDLE = 1,
        MAJOR = 2,
        EXCEPTION = 3
    }

    public enum NoiseState
    {
        OK = 0,
        TOO_LOW_RMS = 1,
        TOO_HIGHT_RMS = 2,
        PEAK_EXCEEDED = 3,
        WAITING_FOR_DISCHARGE = 4,
        REGULAR_REJECTION = 5,
        PAUSED = 6,
        MAINS_NOISE = 7,
    }
}
