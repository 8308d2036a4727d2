/*
 * Event data that carries a format string and an object array of parameters; both are settable and
 * stay null until assigned.
 */
using System;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.CommandManager.EventArgs
{
    public class LoggingEventArgs : System.EventArgs
    {
        public string FormatString { get; set; }
        public object[] Parameters { get; set; }
    }
}
