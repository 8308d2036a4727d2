// Stand-in for the Nuggets analytics library (usage telemetry), which no package registry here serves: telemetry is written to the local trace instead of being sent.
using System;
using System.Collections.Generic;

namespace Nuggets.Analytics
{
    /// <summary>
    /// Records exceptions, screens, events and metrics of the running application.
    /// </summary>
    public interface IAnalyzer
    {
        void TrackException(Exception exception, bool isFatal, bool unhandled, List<Tuple<string, string>> customProperties);

        void TrackException(string description, bool isFatal);

        void TrackScreenView(string screenName);

        void TrackEvent(string action, string category, string label, int? value, bool nonInteraction, List<Tuple<string, string>> customProperties);

        void TrackMetric(string category, string variable, double value, double? max, double? min, int? count);

        void TrackMetric(string category, string variable, double value, List<Tuple<string, string>> customProperties);
    }
}
