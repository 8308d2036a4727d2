/*
 * Adapter that sends analytics calls to an ApplicationInsightsAnalyzer from the Nuggets.Analytics
 * library. The constructor builds the analyzer once from a fixed id and the running program's
 * version, and every public method passes its arguments unchanged to the matching analyzer method.
 * It adds no buffering, filtering or error handling of its own, so any exception the analyzer
 * throws reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Nuggets.Analytics;

namespace Logging
{
    internal class ApplicationInsightsLogger : IAnalyticsLogger
    {
        private readonly IAnalyzer appInsight;
        /// <summary>
        /// Identifier handed to the analyzer to select where telemetry is sent.
        /// </summary>
        private const string applicationInsightsId = "YOUR_APPLICATION_INSIGHTS_ID";


        public ApplicationInsightsLogger()
        {

            // The entry assembly is the launched executable, so the version reported is the
            // application's version, not this library's; GetEntryAssembly can return null when
            // called from unmanaged code.
            Version version = Assembly.GetEntryAssembly().GetName().Version;

            appInsight = new ApplicationInsightsAnalyzer(applicationInsightsId, version.ToString());
        }

        /// <summary>
        /// Optional custom properties are passed through as the same list, possibly null.
        /// </summary>
        public void TrackException(Exception exception, bool isFatal = false, bool unhandled = false, List<Tuple<string, string>> customProperties = null)
        {
            appInsight.TrackException(exception, isFatal, unhandled, customProperties);
        }

        public void TrackException(string description, bool isFatal = false)
        {
            appInsight.TrackException(description, isFatal);
        }

        public void TrackScreenView(string screenName)
        {
            appInsight.TrackScreenView(screenName);
        }

        public void TrackEvent(string action, string category, string label, int? value = null, bool nonInteraction = false, List<Tuple<string, string>> customProperties = null)
        {
            appInsight.TrackEvent(action, category, label, value, nonInteraction, customProperties);
        }

        public void TrackMetric(string category, string variable, double value, double? max = null, double? min = null, int? count = null)
        {
            appInsight.TrackMetric(category, variable, value, max, min, count);
        }

        public void TrackMetric(string category, string variable, double value, List<Tuple<string, string>> customProperties = null)
        {
            appInsight.TrackMetric(category, variable, value, customProperties);
        }
    }
}
