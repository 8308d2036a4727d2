/*
 * Implements ILog on a .NET TraceSource that writes to the console and to the Windows event log.
 * Each method maps to a TraceEventType and an id from Events, and audit entries are traced at
 * Information level. Only AuditFailure formats its message first, through CreateMessage, which
 * turns a format error into fixed text instead of throwing.
 */
using System.Text.RegularExpressions;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Logging
{
    using System;
    using System.Diagnostics;
    using System.Linq;

    public class TraceSourceLog : ILog
    {
        #region Constructors

        /// <summary>
        /// The switch passes Information and anything more severe, so Verbose calls are filtered
        /// out.
        /// </summary>
        public TraceSourceLog(string traceSource)
        {
            log = new TraceSource(traceSource);

            var sourceSwitch = new SourceSwitch("SourceSwitch");
            sourceSwitch.Level = SourceLevels.Information;
            log.Switch = sourceSwitch;

            log.Listeners.Add(new ConsoleTraceListener {Name = ConsoleListenserName});
            log.Listeners.Add(new EventLogTraceListener(EventLogName) {Name = EventListenerName});
            // Removing the Default listener leaves only the two listeners added above.
            log.Listeners.Remove("Default");
        }

        #endregion

        #region ILog implementations

        public void Info(string format, params object[] args)
        {
            log.TraceEvent(TraceEventType.Information, Events.Info, format, args);
        }

        public void Warn(string format, params object[] args)
        {
            log.TraceEvent(TraceEventType.Warning, Events.Warning, format, args);
        }

        public void Error(Exception exception)
        {
            // Writes the exception's full ToString text, stack trace included, as a single
            // message.
            log.TraceEvent(TraceEventType.Error, Events.Error, exception.ToString());
        }

        public void AuditSuccess(string format, params object[] args)
        {
            log.TraceEvent(TraceEventType.Information, Events.AuditSuccess, format, args);
        }

        public void AuditFailure(string format, params object[] args)
        {
            log.TraceEvent(TraceEventType.Information, Events.AuditFailure, CreateMessage(format, args));
        }

        public void Verbose(string format, params object[] args)
        {
            // Uses the Info event id at Verbose level; the switch set in the constructor drops
            // these entries.
            log.TraceEvent(TraceEventType.Verbose, Events.Info, format, args);
        }

        #endregion

        #region Private methods

        private static string CreateMessage(string format, params object[] args)
        {
            var placeholders = Regex.Matches(format, @"(?<!\{)(?>\{\{)*\{\d(.*?)");
            var count = placeholders.OfType<Match>().Select(k => k.Value).Distinct().Count();
            var expectedArgumentCount = count != 0 ? placeholders.OfType<Match>().Select(k => k.Value).Distinct().Select(value => int.Parse(value.Replace("{", string.Empty))).Max() + 1 : 0;

            var length = args.Length;

            try
            {
                // A FormatException, for example from the format "{1}" with only one argument, is
                // replaced by a fixed error text, so a mismatched format does not throw here.
                return string.Format(format, args);
            }
            catch (FormatException e)
            {
                return "TraceSourceLog: Invalid number of arguments";
            }
        }

        #endregion

        #region Private fields and constants

        private readonly TraceSource log;

        private const string ConsoleListenserName = "ConsoleListener";

        private const string EventListenerName = "ETWListener";

        private const string EventLogName = "DiagnosticSuite";

        #endregion
    }
}
