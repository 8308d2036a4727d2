/*
 * Supplies loggers through a replaceable GetLog delegate. By default it returns one shared log
 * whose methods do nothing, so code can log before a real logger is set up.
 */
using System;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Logging
{
    public static class LogManager
    {
        private static readonly ILog NullLogInstance = new NullLog();

        /// <summary>
        /// Public and writable so the factory can be swapped at startup; LogInitializer replaces it
        /// with one that builds TraceSourceLog instances.
        /// </summary>
        public static Func<ILog> GetLog = () => NullLogInstance;

        private class NullLog : ILog
        {
            public void Info(string format, params object[] args)
            {
                // Do nothing
            }

            public void Warn(string format, params object[] args)
            {
                // Do nothing
            }

            public void Error(Exception exception)
            {
                // Do nothing
            }

            public void AuditSuccess(string format, params object[] args)
            {
                // Do nothing
            }

            public void AuditFailure(string format, params object[] args)
            {
                // Do nothing
            }

            public void Verbose(string format, params object[] args)
            {
                // Do nothing
            }
        }
    }
}
