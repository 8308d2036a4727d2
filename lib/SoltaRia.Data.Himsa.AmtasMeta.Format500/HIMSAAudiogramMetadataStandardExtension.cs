/*
 * Copies the AMTAS classifications of an audiogram session document into HIMSA's audiogram
 * metadata, then checks and serializes them. LoadFromRalviNor finds the first Measured element
 * with an AMTAS child and reads it through AMTASData. From that it fills the AMCLASS
 * classification for both ears and, when it parses, the symmetry. IsValid decides whether the
 * metadata is worth saving: at least one ear needs a severity, site or configuration that is
 * neither empty nor the unclassified mark. ToByteArray serializes the metadata.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using HIMSA.AmtasMeta.Format500;
using SoltaRia.DependenciesCloned.AUDData.Aud;
using SoltaRia.Extensions;

namespace SoltaRia.Data.Himsa.AmtasMeta.Format500
{
    /// <summary>
    /// Fills HIMSA's audiogram metadata from the AMTAS result of an audiogram session document.
    /// </summary>
    internal static class HIMSAAudiogramMetadataStandardExtension
    {
        /// <summary>
        /// Text an ear's classification holds when it was not classified; Classified treats it like
        /// an empty value.
        /// </summary>
        private const string Unclassified = "-";

        /// <summary>
        /// Takes the classifications of the document's first AMTAS result; false when it has none.
        /// </summary>
        internal static bool LoadFromRalviNor(HIMSAAudiogramMetadataStandard metadata, XmlDocument ralviNor)
        {
            // Elements are matched by local name only, so Measured and its AMTAS child are found
            // in any namespace and at any depth, and document order decides which result is first.
            XElement measured = ralviNor.ToXDocument().Descendants()
                .FirstOrDefault(element => element.Name.LocalName == "Measured" && element.Elements().Any(child => child.Name.LocalName == "AMTAS"));
            if (measured == null)
            {
                return false;
            }

            var amtas = new AMTASData(measured, true);
            var classification = new HIMSAAudiogramMetadataStandardAudiogramClassificationsAMCLASS
            {
                RightEar = new AMCLASS_Type
                {
                    Severity = amtas.SeverityClassificationRight,
                    Site = amtas.LesionClassificationRight,
                    Configuration = amtas.ConfigurationClassificationRight,
                },
                LeftEar = new AMCLASS_Type
                {
                    Severity = amtas.SeverityClassificationLeft,
                    Site = amtas.LesionClassificationLeft,
                    Configuration = amtas.ConfigurationClassificationLeft,
                },
            };

            // Parsing ignores case; when BilateralSymmetry is empty or names no member, Symmetry
            // and SymmetrySpecified stay unset, so the symmetry is left out of the serialized
            // metadata.
            if (Enum.TryParse(amtas.BilateralSymmetry, true, out HIMSAAudiogramMetadataStandardAudiogramClassificationsAMCLASSSymmetry symmetry))
            {
                classification.Symmetry = symmetry;
                classification.SymmetrySpecified = true;
            }

            metadata.AudiogramClassifications = new HIMSAAudiogramMetadataStandardAudiogramClassifications { AMCLASS = classification };
            return true;
        }

        /// <summary>
        /// True when at least one ear is classified; otherwise the reason is logged.
        /// </summary>
        internal static bool IsValid(HIMSAAudiogramMetadataStandard metadata, ILogger logger)
        {
            var classification = metadata?.AudiogramClassifications?.AMCLASS;
            // A null metadata, classification block or AMCLASS is treated like two unclassified
            // ears.
            if (classification == null || (!Classified(classification.RightEar) && !Classified(classification.LeftEar)))
            {
                logger?.Warn("Audiogram metadata holds no classification.");
                return false;
            }

            return true;
        }

        internal static byte[] ToByteArray(HIMSAAudiogramMetadataStandard metadata)
        {
            return metadata.ToByteArray<HIMSAAudiogramMetadataStandard>(true);
        }

        private static bool Classified(AMCLASS_Type ear)
        {
            // Example: Severity "-", Site empty and Configuration "flat" counts as classified
            // because of Configuration, while three values that are each "-" or empty do not.
            return ear != null && new[] { ear.Severity, ear.Site, ear.Configuration }.Any(text => !string.IsNullOrEmpty(text) && text != Unclassified);
        }
    }
}
