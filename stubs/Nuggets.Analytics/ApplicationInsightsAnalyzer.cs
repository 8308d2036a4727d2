// Stand-in for the Nuggets analytics library (usage telemetry), which no package registry here serves: telemetry is written to the local trace instead of being sent.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace Nuggets.Analytics
{
    /// <summary>
    /// Writes each tracked item as one line to the trace listeners, tagged with the application's
    /// telemetry id and version.
    /// </summary>
    public class ApplicationInsightsAnalyzer : IAnalyzer
    {
        private readonly string instrumentationId;

        private readonly string version;

        public ApplicationInsightsAnalyzer(string instrumentationId, string version)
        {
            this.instrumentationId = instrumentationId;
            this.version = version;
        }

        public void TrackException(Exception exception, bool isFatal, bool unhandled, List<Tuple<string, string>> customProperties)
        {
            Write("Exception", $"{exception?.GetType().Name}: {exception?.Message} fatal={isFatal} unhandled={unhandled}", customProperties);
        }

        public void TrackException(string description, bool isFatal)
        {
            Write("Exception", $"{description} fatal={isFatal}", null);
        }

        public void TrackScreenView(string screenName)
        {
            Write("ScreenView", screenName, null);
        }

        public void TrackEvent(string action, string category, string label, int? value, bool nonInteraction, List<Tuple<string, string>> customProperties)
        {
            Write("Event", $"{category}/{action}/{label} value={value} nonInteraction={nonInteraction}", customProperties);
        }

        public void TrackMetric(string category, string variable, double value, double? max, double? min, int? count)
        {
            Write("Metric", string.Format(CultureInfo.InvariantCulture, "{0}/{1}={2} max={3} min={4} count={5}", category, variable, value, max, min, count), null);
        }

        public void TrackMetric(string category, string variable, double value, List<Tuple<string, string>> customProperties)
        {
            Write("Metric", string.Format(CultureInfo.InvariantCulture, "{0}/{1}={2}", category, variable, value), customProperties);
        }

        private void Write(string kind, string text, List<Tuple<string, string>> customProperties)
        {
            string properties = customProperties == null || customProperties.Count == 0
                ? string.Empty
                : " [" + string.Join(", ", customProperties.Select(property => property.Item1 + "=" + property.Item2)) + "]";
            Trace.WriteLine($"{DateTime.Now:o} {instrumentationId} {version} {kind}: {text}{properties}");
        }
    }
}
