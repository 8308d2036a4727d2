/*
 * Describes one logged test action as text fields, with OAE results held as a list of strings and
 * WBT results as a single string.
 */
using System.Collections.Generic;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    /// <summary>
    /// Unknown is the zero default, so an unset LogAction reads as Unknown.
    /// </summary>
    public enum LogAction { Unknown, EndOfTest, StartOfTest, TestStopped, Sessiontransfer, Measure, Calibrate, Abort, ResultModify, IntegrationAction}

    public interface ITestSummaryClass
    {
        string Suite { get; set; }
        string SuiteVersion { get; set; }
        string Module { get; set; }
        string TestType { get; set; }
        string ProtocolName { get; set; }
        string Hardware { get; set; }
        string HardwareSerial { get; set; }
        string Duration { get; set; }
        string Database { get; set; }
        string HardwareConnection { get; set; }
        /// <summary>
        /// Action is typed as a string, not as a LogAction value.
        /// </summary>
        string Action { get; set; }
        string Pass { get; set; }
        List<string> OAEEntries { get; set; }
        string WBTEntries { get; set; }
 
    }
}
