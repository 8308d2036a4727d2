/*
 * Logging contract in which info, warning, audit and verbose entries take a format string plus
 * arguments, while errors are logged from an Exception object instead.
 */
using System;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Logging
{
    public interface ILog
    {
        void Info(string format, params object[] args);

        void Warn(string format, params object[] args);

        void Error(Exception exception);

        void AuditSuccess(string format, params object[] args);

        void AuditFailure(string format, params object[] args);

        void Verbose(string format, params object[] args);
    }
}
