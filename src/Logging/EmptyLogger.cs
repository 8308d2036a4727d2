/*
 * Analytics logger whose every method does nothing, so callers can hold a non-null logger that
 * discards all tracking calls.
 */
using System;
using System.Collections.Generic;

namespace Logging
{
    internal class EmptyLogger : IAnalyticsLogger
    {
        /// <summary>
        /// The body is empty: arguments, including custom properties, are not read or validated, so
        /// null values cause no error.
        /// </summary>
        public void TrackEvent(string action, string category, string label, int? value = null, bool nonInteraction = false, List<Tuple<string, string>> customProperties = null)
        {

        }

        public void TrackException(Exception exception, bool isFatal = false, bool unhandled = false, List<Tuple<string, string>> customProperties = null)
        {

        }

        public void TrackException(string description, bool isFatal = false)
        {

        }

        public void TrackMetric(string category, string variable, double value, double? max = null, double? min = null, int? count = null)
        {

        }

        public void TrackMetric(string category, string variable, double value, List<Tuple<string, string>> customProperties = null)
        {

        }

        public void TrackScreenView(string screenName)
        {

        }
    }
}
