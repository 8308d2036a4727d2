using System;
using System.Globalization;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace Logging.LogEntryIdentifiers
{
    /// <summary>
    /// Formats one OAE measurement as a compact string, for example "F1000 L65 S12.3 N-4.5 R99
    /// Pfail".
    /// </summary>
    public class OAEEntryClass : IOAELogger
    {
        /// <summary>
        /// A property named ToString, not an override, so object.ToString is unchanged. Pass must
        /// not be null, or ToLower throws.
        /// </summary>
        public string ToString =>
            string.Join(string.Empty, "F", Frequency, 
                        " L", T(Level),
                        " S", T2(Signal), 
                        " N", T2(Noise),
                        " R", T(Reliability),
                        " P", Pass.ToLower());
        

        public string Frequency { get; set; } = "";
        public double Signal { get; set; }
        public double Noise { get; set; }
        public double Level { get; set; }
        public double Reliability { get; set; }
        public string Pass { get; set; } = "";

        /// <summary>
        /// One decimal place, with invariant culture so the decimal point stays "." in any locale.
        /// </summary>
        private string T2(double n)
        {
            return Math.Round(n, 1).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Rounded to a whole number; Math.Round uses banker's rounding, so 2.5 gives "2".
        /// </summary>
        private string T(double n)
        {
            return Math.Round(n, 0).ToString(CultureInfo.InvariantCulture);
        }


    }
}
