/*
 * Turns test summary events from registered test loggers into analytics metrics. AddLogger
 * subscribes to a logger's event; each event builds a list of named properties from the summary,
 * appends OAE and WBT entries when present, and sends them as one metric.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace Logging
{
    public class TestActionLogger : ITestActionLogger
    {
        private readonly IAnalyticsLogger analyticsLogger;

        public TestActionLogger(IAnalyticsLogger logger)
        {
            analyticsLogger = logger; 
        }

        public void AddLogger(ITestLogger logger)
        {
            // Each call adds another subscription, so adding the same logger twice sends each
            // summary twice.
            logger.TestLoggerEvent += LoggerOnTestLoggerEvent;
           
        }

      

        private void LoggerOnTestLoggerEvent(ITestSummaryClass summary)
        {
            // A null analytics logger, as LoggingModule passes outside release runs, drops the
            // summary.
            if (analyticsLogger == null)
            {
                return;
            }

            
            // Property values are taken as they are, so null summary fields are sent as null
            // values.
            var properties = new List<Tuple<string, string>>
            {
                new Tuple<string, string>("Suite", summary.Suite),
                new Tuple<string, string>("SuiteVersion", summary.SuiteVersion),
                new Tuple<string, string>("Module", summary.Module),
                new Tuple<string, string>("TestType", summary.TestType),
                new Tuple<string, string>("ProtocolName", summary.ProtocolName),
                new Tuple<string, string>("Duration", summary.Duration),
                new Tuple<string, string>("Database", summary.Database),
                new Tuple<string, string>("Hardware", summary.Hardware),
                new Tuple<string, string>("HardwareSerial", summary.HardwareSerial),
                new Tuple<string, string>("HardwareConnection", summary.HardwareConnection),
                new Tuple<string, string>("Action", summary.Action),
            };

            if (summary.OAEEntries.Count > 0)
            {
                // Joins entries each followed by a space, so entries "a" and "b" give "a b " with
                // a trailing space.
                properties.Add(new Tuple<string, string>("OAEEntry", summary.OAEEntries.Aggregate("", (current, entry) => current + (entry + " "))));
            }

            // Throws if WBTEntries is null; TestSummaryClass defaults it to an empty string.
            if (summary.WBTEntries.Length > 0)
            {
                properties.Add(new Tuple<string, string>("WBTEntries", summary.WBTEntries));
            }

            // The suite becomes the category and the module the variable; the metric value is
            // always 0, as the information travels in the properties.
            analyticsLogger.TrackMetric(summary.Suite, summary.Module, 0, properties);
        }
    }
}
