/*
 * Builds the test and crash action loggers, sharing one analytics logger that is created only for
 * release runs without a debugger.
 */
using System.Diagnostics;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace Logging
{
    public class LoggingModule
    {
        private IAnalyticsLogger analyticsLogger;
        private readonly bool isRelease;
        public LoggingModule(DevelopmentState state)
        {
            isRelease = state == DevelopmentState.Release;
            // Runs during construction, so both logger properties are set before any caller can
            // read them.
            Initialize();
        }

        private void Initialize()
        {
            // Otherwise analyticsLogger stays null, and both action loggers are built with null,
            // which they check before forwarding.
            if (!Debugger.IsAttached && isRelease)
            {

                analyticsLogger = new ApplicationInsightsLogger();
            }

            TestActionLogger = new TestActionLogger(analyticsLogger);
            CrashActionLogger = new CrashActionLogger(analyticsLogger);

        }

        public ITestActionLogger TestActionLogger { get; private set; }


        public ICrashActionLogger CrashActionLogger { get; private set; }
    }
}
