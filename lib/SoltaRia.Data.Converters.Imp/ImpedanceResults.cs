using System.Linq;
using System.Xml;
using SoltaRia.DependenciesCloned.XmlTools;

namespace SoltaRia.Data.Converters.Imp
{
    /// <summary>
    /// What the impedance module's results of an ear hold.
    /// </summary>
    internal static class ImpedanceResults
    {
        /// <summary>
        /// Whether any measured result of the (ear's) document holds a measurement. The impedance
        /// module also keeps results that measured nothing: the placeholder of a tympanometry test
        /// without lines (origin NONE) and tympanogram or reflex lines without points (no
        /// Measurement element).
        /// </summary>
        internal static bool HoldMeasurement(XmlDocument earDocument)
        {
            return XmlHelper.SelectNodes(earDocument.DocumentElement, "Session/Test//RecordedData/Measured").OfType<XmlElement>().Any(HoldsMeasurement);
        }

        private static bool HoldsMeasurement(XmlElement measured)
        {
            string origin = XmlHelper.SelectSingleNode(measured, "XYDataOrigin")?.InnerText.Trim();
            switch (origin)
            {
                case "NONE":
                    return false;
                case "TympTestData":
                case "ReflexTestData":
                case "TestData":
                    return XmlHelper.SelectSingleNode(measured, "Measurement") != null;
                default:
                    return true;
            }
        }
    }
}
