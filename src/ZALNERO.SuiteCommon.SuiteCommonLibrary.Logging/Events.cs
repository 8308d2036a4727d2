/*
 * Event ids that TraceSourceLog attaches to its entries, one per severity or audit outcome,
 * numbered from 1000 upward.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Logging
{
    public class Events
    {
        public Events()
        {
        }

        public static int AuditSuccess = 1000;

        public static int AuditFailure = 1001;

        public static int Info = 1002;

        public static int Warning = 1003;

        public static int Error = 1004;
    }
}
