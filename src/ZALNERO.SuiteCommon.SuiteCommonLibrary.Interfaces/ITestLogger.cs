/*
 * Raises TestLoggerEvent with an ITestSummaryClass describing one test action.
 */
using System;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface ITestLogger
    {
        event Action<ITestSummaryClass> TestLoggerEvent;
    }
}
