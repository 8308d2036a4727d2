/*
 * Analytics operations the logging layer relies on: screen views, events, exceptions and metrics,
 * each optionally carrying custom name/value properties.
 */
using System;
using System.Collections.Generic;

namespace Logging
{
    public interface IAnalyticsLogger
    {
        void TrackScreenView(string screenName);

        void TrackEvent(string action, string category, string label, int? value = null, bool nonInteraction = false, List<Tuple<string, string>> customProperties = null);

        /// <summary>
        /// The exception overload takes fatal and unhandled flags plus properties; the string
        /// overload reports only a description.
        /// </summary>
        void TrackException(Exception exception, bool isFatal = false, bool unhandled = false, List<Tuple<string, string>> customProperties = null);

        void TrackException(string description, bool isFatal = false);

        void TrackMetric(string category, string variable, double value, double? max = null, double? min = null, int? count = null);

        /// <summary>
        /// This overload carries custom properties instead of max, min and count aggregates.
        /// </summary>
        void TrackMetric(string category, string variable, double value, List<Tuple<string, string>> customProperties = null);
    }
}
