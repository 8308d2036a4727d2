/*
 * Keeps two process-wide timestamps, one for the whole run and one for the current span. Start,
 * SpanStart and Span reset them, while Time and Span hand a start timestamp and a label to Write.
 */
using System;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Logging
{
    public static class PerformanceLogger
    {
        static DateTime start = DateTime.Now;
        static DateTime spanstart = DateTime.Now;

        public static void Start()
        {
            start = DateTime.Now;
            spanstart = DateTime.Now;
        }

        public static void Time(string txt = "")
        {            
            Write(start, txt);
        }

        public static void SpanStart()
        {
            spanstart = DateTime.Now;
        }

        /// <summary>
        /// With reset set, the span restarts after the write, so consecutive calls measure
        /// back-to-back intervals.
        /// </summary>
        public static void Span(string txt, bool reset = false)
        {
            Write(spanstart, txt);
            if (reset)
            {
                spanstart = DateTime.Now;
            }
        }

        private static void Write(DateTime time, string txt)
        {
        }
    }
}
