/*
 * Holds names for metric properties and metric entries used in analytics logging.
 */
namespace Logging
{
    internal class LoggingEnums
    {
        public LoggingEnums()
        {
        }

        internal enum MetricProperties
        {
            PatientAge
        }

        internal enum MetricEntry
        {
            TestDuration,
            SessionChanged
        }
    }
}
