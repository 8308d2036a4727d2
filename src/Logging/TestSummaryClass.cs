/*
 * Mutable test summary that TestActionLogger reads and turns into analytics properties; Pass is
 * not among the properties it sends.
 */
using System.Collections.Generic;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace Logging
{
    public class TestSummaryClass : ITestSummaryClass
    {
        public string Suite { get; set; }

        public string SuiteVersion { get; set; }

        public string Module { get; set; }

        public string TestType { get; set; }

        public string ProtocolName { get; set; }

        public string Hardware { get; set; }

        public string HardwareSerial { get; set; }

        public string Duration { get; set; }

        public string Database { get; set; }

        public string HardwareConnection { get; set; }

        public string Action { get; set; }

        public string Pass { get; set; }

        /// <summary>
        /// Starting with an empty list and an empty string lets the Count and Length checks in
        /// TestActionLogger run on a fresh instance without a null error.
        /// </summary>
        public List<string> OAEEntries { get; set; } = new List<string>();

        public string WBTEntries { get; set; } = "";


    }
}
