/*
 * Log entry record for one measurement, holding frequency, signal, noise, level, reliability and a
 * pass value, and rendering them as one compact, culture-independent line.
 */
using System;
using System.Globalization;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace Logging.LogEntryIdentifiers
{
    public class OAEEntryClass : IOAELogger
    {
        /// <summary>
        /// For example, Frequency "1000", Level 45.6, Signal 12.34, Noise 3.27, Reliability 97.2
        /// and Pass "PASS" give "F1000 L46 S12.3 N3.3 R97 Ppass".
        /// </summary>
        public string ToString =>
            string.Join(string.Empty, "F", Frequency, 
                        " L", WholeNumber(Level),
                        " S", OneDecimal(Signal), 
                        " N", OneDecimal(Noise),
                        " R", WholeNumber(Reliability),
                        " P", Pass.ToLower());
        

        public string Frequency { get; set; } = "";
        public double Signal { get; set; }
        public double Noise { get; set; }
        public double Level { get; set; }
        public double Reliability { get; set; }
        public string Pass { get; set; } = "";

        private string OneDecimal(double value)
        {
            return Math.Round(value, 1).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Math.Round defaults to round-half-to-even, so 2.5 becomes 2 and 3.5 becomes 4; the
        /// invariant culture keeps the decimal separator a dot.
        /// </summary>
        private string WholeNumber(double value)
        {
            return Math.Round(value, 0).ToString(CultureInfo.InvariantCulture);
        }


    }
}
