/*
 * Reports crashes raised by registered crash loggers to the analytics logger as fatal, unhandled
 * exceptions.
 */
using System;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace Logging
{
    public class CrashActionLogger : ICrashActionLogger
    {
        private readonly IAnalyticsLogger analyticsLogger;

        public CrashActionLogger(IAnalyticsLogger logger)
        {
            analyticsLogger = logger;
        }

        public void AddLogger(ICrashLogger logger)
        {
            // Registering the same logger twice subscribes twice, so each crash would be reported
            // twice.
            logger.CrashLoggerEvent += LoggerOnCrashLoggerEvent;

        }

        private void LoggerOnCrashLoggerEvent(Exception ex)
        {
            // The analytics logger may be null, as LoggingModule passes it outside release runs,
            // in which case the crash is ignored.
            analyticsLogger?.TrackException(ex, true, true);
        }

    }
}
