/*
 * Forwards each exception passed to DoCrashLog to the CrashLoggerEvent subscribers; with no
 * subscribers, the call does nothing.
 */
using System;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Logging
{
    public class CrashLogger : ICrashLogger
    {
        public event Action<Exception> CrashLoggerEvent;

        public void DoCrashLog(Exception ex)
        {
            CrashLoggerEvent?.Invoke(ex);
        }
    }
}
