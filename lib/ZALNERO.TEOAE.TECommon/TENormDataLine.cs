/*
 * Holds the statistics of one norm data line and converts them to the formats the rest of the
 * module uses. GetLimit turns a percentile setting into its value, and ToStringArray builds the
 * columns for the norm data list. ToXml writes a line element for the sheet's file, and FromXml
 * reads such an element back. Numbers are written culture-independently, so a file saved under one
 * UI language reads back the same under another.
 */
using System.Globalization;
using System.Xml.Linq;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// One line of a norm data sheet: the TE response of a group at a centre frequency.
    /// </summary>
    public class TENormDataLine : ITENormDataLine
    {
        public NormCategory Category { get; set; }

        public int CF { get; set; }

        public double Mean { get; set; }

        public double Stdv { get; set; }

        public double P1 { get; set; }

        public double P5 { get; set; }

        public double P10 { get; set; }

        public double P50 { get; set; }

        public double P90 { get; set; }

        public double P95 { get; set; }

        public double P99 { get; set; }

        /// <summary>
        /// Percent5 and the other Percent names share values with the LowerPercentile and
        /// UpperPercentile names, so they reach the same cases. None or Off, and any other value,
        /// gives NaN. P50 is never returned here.
        /// </summary>
        public double GetLimit(NormDataSettings limit)
        {
            switch (limit)
            {
                case NormDataSettings.LowerPercentile1:
                    return P1;
                case NormDataSettings.LowerPercentile5:
                    return P5;
                case NormDataSettings.LowerPercentile10:
                    return P10;
                case NormDataSettings.UpperPercentile90:
                    return P90;
                case NormDataSettings.UpperPercentile95:
                    return P95;
                case NormDataSettings.UpperPercentile99:
                    return P99;
                default:
                    return double.NaN;
            }
        }

        public string[] ToStringArray()
        {
            // The columns give P50 first, then the lower percentiles rising (P1, P5, P10), then
            // the upper ones falling (P99, P95, P90). This order differs from the attribute order
            // in ToXml.
            return new[]
            {
                CF.ToString(CultureInfo.InvariantCulture), Format(Mean), Format(Stdv), Format(P50), Format(P1),
                Format(P5), Format(P10), Format(P99), Format(P95), Format(P90)
            };
        }

        /// <summary>
        /// The line as an element of a norm data file.
        /// </summary>
        public XElement ToXml()
        {
            // XAttribute writes the numbers in XML format, whatever the current culture, which
            // FromXml's nullable casts read back. The category is written as an enum name.
            return new XElement("Line",
                new XAttribute("Category", Category.ToString()),
                new XAttribute("CF", CF),
                new XAttribute("Mean", Mean),
                new XAttribute("Stdv", Stdv),
                new XAttribute("P1", P1),
                new XAttribute("P5", P5),
                new XAttribute("P10", P10),
                new XAttribute("P50", P50),
                new XAttribute("P90", P90),
                new XAttribute("P95", P95),
                new XAttribute("P99", P99));
        }

        /// <summary>
        /// Reads a line written by ToXml; missing values are 0.
        /// </summary>
        public static TENormDataLine FromXml(XElement element)
        {
            var line = new TENormDataLine();
            NormCategory category;
            // A missing or unknown category leaves the line at None. A category value with several
            // names may be written as any of them, and parsing any of those names yields the same
            // value.
            if (System.Enum.TryParse((string)element.Attribute("Category"), out category))
            {
                line.Category = category;
            }

            // Casting a missing attribute to int? or double? gives null, which becomes 0. An
            // attribute that is present but not a valid number throws a FormatException.
            line.CF = (int?)element.Attribute("CF") ?? 0;
            line.Mean = (double?)element.Attribute("Mean") ?? 0.0;
            line.Stdv = (double?)element.Attribute("Stdv") ?? 0.0;
            line.P1 = (double?)element.Attribute("P1") ?? 0.0;
            line.P5 = (double?)element.Attribute("P5") ?? 0.0;
            line.P10 = (double?)element.Attribute("P10") ?? 0.0;
            line.P50 = (double?)element.Attribute("P50") ?? 0.0;
            line.P90 = (double?)element.Attribute("P90") ?? 0.0;
            line.P95 = (double?)element.Attribute("P95") ?? 0.0;
            line.P99 = (double?)element.Attribute("P99") ?? 0.0;
            return line;
        }

        /// <summary>
        /// Uses the invariant culture, so 12.5 shows as "12.5" in every UI language.
        /// </summary>
        private static string Format(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
