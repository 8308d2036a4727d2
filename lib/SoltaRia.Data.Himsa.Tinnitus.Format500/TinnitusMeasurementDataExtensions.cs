using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using HIMSA.Tinnitus.Format500;

namespace SoltaRia.Data.Himsa.Tinnitus.Format500
{
    /// <summary>
    /// Fills HIMSA's tinnitus measurement data (format 500) from the tinnitus measurement an audiogram
    /// session document embeds.
    /// </summary>
    internal static class TinnitusMeasurementDataExtensions
    {
        /// <summary>
        /// Takes the document's first TinnitusMeasurementData element (in HIMSA's tinnitus namespace);
        /// the data stays empty when there is none.
        /// </summary>
        internal static void LoadFromRalviNor(this TinnitusMeasurementData data, XmlDocument ralviNor)
        {
            XmlNode embedded = ralviNor.SelectSingleNode("//*[local-name()='TinnitusMeasurementData']");
            if (embedded == null)
            {
                return;
            }

            var serializer = new XmlSerializer(typeof(TinnitusMeasurementData));
            using (var reader = new XmlNodeReader(embedded))
            {
                var read = (TinnitusMeasurementData)serializer.Deserialize(reader);
                data.TinnitusMeasurementNotes = read.TinnitusMeasurementNotes;
                data.TinnitusMeasurementEquipment = read.TinnitusMeasurementEquipment;
                data.TinnitusPitchMatch = read.TinnitusPitchMatch;
                data.TinnitusLoudnessMatch = read.TinnitusLoudnessMatch;
                data.MinimumMaskingLevel = read.MinimumMaskingLevel;
                data.ResidualInhibition = read.ResidualInhibition;
            }
        }

        /// <summary>
        /// True when the data holds at least one measurement and serializes; otherwise the reason is
        /// logged.
        /// </summary>
        internal static bool IsValid(this TinnitusMeasurementData data, ILogger logger)
        {
            bool measured = new object[][] { data.TinnitusPitchMatch, data.TinnitusLoudnessMatch, data.MinimumMaskingLevel, data.ResidualInhibition }
                .Any(list => list != null && list.Length > 0);
            if (!measured)
            {
                logger?.Warn("Tinnitus data holds no measurement.");
                return false;
            }

            try
            {
                new XmlSerializer(typeof(TinnitusMeasurementData)).Serialize(new StringWriter(), data);
                return true;
            }
            catch (System.InvalidOperationException exception)
            {
                logger?.Warn("Tinnitus data can't be written: " + exception.Message);
                return false;
            }
        }
    }
}
