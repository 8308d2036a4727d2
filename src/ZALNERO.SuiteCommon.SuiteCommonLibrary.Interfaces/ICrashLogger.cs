/*
 * Source of crash reports, raising CrashLoggerEvent with the Exception involved.
 */
using System;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface ICrashLogger
    {
        event Action<Exception> CrashLoggerEvent;
    }
}
