using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SoltaRia.DependenciesCloned.CommonDb;
using SoltaRia.DependenciesCloned.XmlTools;
using SuiteEarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide;

namespace SoltaRia.Converters
{
    /// <summary>
    /// Splits a session document by ear. Each module marks the ear of its measured and calculated
    /// results (in the RecordedData of a test, at whatever depth the module's test document puts it)
    /// in an EarSide (or Earside) element inside them, by any of the names of the suite's ear sides;
    /// results without one belong to both ears. An empty Measured element (the placeholder the
    /// instrument's parsers write for an ear a test did not measure) measured nothing.
    /// </summary>
    internal static class EarDocuments
    {
        private const string ResultsPath = "Session/Test//RecordedData/*[local-name()='Measured' or local-name()='Calculated']";

        /// <summary>
        /// The ears the document holds measured results (not empty) for, left before right.
        /// </summary>
        internal static IEnumerable<EarSideId> EarsMeasured(XmlDocument document)
        {
            var ears = new List<EarSideId>();
            foreach (EarSideId ear in new[] { EarSideId.Left, EarSideId.Right })
            {
                if (Results(document).Any(result => IsMeasurement(result) && Belongs(result, ear)))
                {
                    ears.Add(ear);
                }
            }

            return ears;
        }

        /// <summary>
        /// A copy of the document without the other ear's results (all results for an ear other than
        /// Left or Right); null when the ear has no measured result that holds anything.
        /// </summary>
        internal static XmlDocument ForEar(XmlDocument document, EarSideId ear)
        {
            if (document?.DocumentElement == null)
            {
                return null;
            }

            var copy = (XmlDocument)document.CloneNode(true);
            foreach (XmlElement result in Results(copy).Where(result => !Belongs(result, ear)).ToList())
            {
                result.ParentNode.RemoveChild(result);
            }

            return Results(copy).Any(IsMeasurement) ? copy : null;
        }

        /// <summary>
        /// The ear a result names: Left, Right, or Na when it names none or both.
        /// </summary>
        internal static EarSideId EarOf(XmlElement result)
        {
            XmlNode side = result.SelectSingleNode("descendant-or-self::*[local-name()='EarSide' or local-name()='Earside'][1]");
            if (!Enum.TryParse(side?.InnerText.Trim(), true, out SuiteEarSide ear))
            {
                return EarSideId.Na;
            }

            switch (ear)
            {
                case SuiteEarSide.Left:
                    return EarSideId.Left;
                case SuiteEarSide.Right:
                    return EarSideId.Right;
                default:
                    return EarSideId.Na;
            }
        }

        /// <summary>
        /// Whether the result is a Measured result holding anything.
        /// </summary>
        private static bool IsMeasurement(XmlElement result)
        {
            return result.LocalName == "Measured" && !string.IsNullOrWhiteSpace(result.InnerXml);
        }

        private static bool Belongs(XmlElement result, EarSideId ear)
        {
            if (ear != EarSideId.Left && ear != EarSideId.Right)
            {
                return true;
            }

            EarSideId own = EarOf(result);
            return own == EarSideId.Na || own == ear;
        }

        private static IEnumerable<XmlElement> Results(XmlDocument document)
        {
            return XmlHelper.SelectNodes(document.DocumentElement, ResultsPath).OfType<XmlElement>();
        }
    }
}
