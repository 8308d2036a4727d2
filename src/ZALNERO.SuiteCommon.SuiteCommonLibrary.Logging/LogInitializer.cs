/*
 * Sets LogManager.GetLog, once, to build a new TraceSourceLog named DiagnosticSuite on every call;
 * any later call returns early.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Logging
{
    public class LogInitializer
    {
        private static bool IsInitialized = false;

        public static void InitializeLogging()
        {
            if (IsInitialized)
            {
                return;
            }

            LogManager.GetLog = () => new TraceSourceLog("DiagnosticSuite");
            IsInitialized = true;
        }
    }
}
