using System.Collections.Generic;
using System.Xml;
using HIMSA.Admittance.Format501;

namespace SoltaRia.Data.Himsa.Imp.Format501.Extensions
{
    /// <summary>
    /// Fills a measured admittance curve from a session document's tympanogram points.
    /// </summary>
    internal static class AdmittanceCurve_TypeMeasuredExtensions
    {
        /// <summary>
        /// One curve point per XYZData element (X pressure in daPa, Y admittance in mmho, Z phase in
        /// degrees), G and B in millimho.
        /// </summary>
        internal static void LoadFromXml(this AdmittanceCurve_TypeMeasured curve, XmlNodeList curvePoints)
        {
            var points = new List<AdmittanceValuePointMeasured_Type>();
            foreach (XmlNode node in curvePoints)
            {
                if (node is XmlElement element)
                {
                    points.Add(element.XmlElemToPoint().AdmittanceValuePointMeasuredType);
                }
            }

            curve.MeasuredAdmittancePoints = points.ToArray();
            curve.MeasuredAdmittanceUnit = new AdmittanceUnitMeasured_Type { GUnit = Unit_Type.MilliMho, BUnit = Unit_Type.MilliMho };
        }
    }
}
