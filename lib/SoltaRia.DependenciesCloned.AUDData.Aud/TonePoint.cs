using System.Globalization;
using System.Xml.Linq;
using SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.DataStubs;
using SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.XmlWrapping;

namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    /// <summary>
    /// One threshold of a tone audiogram: frequency in Hz, level in dB, masking level (int.MinValue when
    /// not masked) and the response.
    /// </summary>
    internal class TonePoint
    {
        public TonePoint(int frequency, double intensity, double intensityMasked, ThresholdStatus status)
        {
            Frequency = frequency;
            Intensity = intensity;
            IntensityMasked = intensityMasked;
            UmaskedThresholdStatus = status;
        }

        /// <summary>
        /// Reads a point written by SaveAsXML.
        /// </summary>
        public TonePoint(XElement element, CultureInfo culture)
        {
            Frequency = int.Parse(XmlHelper.SelectSingleNode(element, "Frequency").Value, culture);
            Intensity = double.Parse(XmlHelper.SelectSingleNode(element, "Intensity").Value, culture);
            XElement masked = XmlHelper.SelectSingleNode(element, "IntensityMasked");
            IntensityMasked = masked == null ? int.MinValue : double.Parse(masked.Value, culture);
            UmaskedThresholdStatus = XmlHelper.ReadValue(element, "Status", ThresholdStatus.Undefined);
        }

        public int Frequency { get; set; }

        public double Intensity { get; set; }

        public double IntensityMasked { get; set; }

        /// <summary>
        /// The response to the unmasked signal.
        /// </summary>
        public ThresholdStatus UmaskedThresholdStatus { get; set; }

        /// <summary>
        /// Name of the element a point is written as.
        /// </summary>
        protected virtual string ElementName
        {
            get { return "TonePoint"; }
        }

        /// <summary>
        /// Appends the point to the parent.
        /// </summary>
        public void SaveAsXML(XElement parent, CultureInfo culture)
        {
            XElement point = XmlHelper.AddElement(parent, ElementName);
            XmlHelper.AddElement(point, "Frequency", Frequency.ToString(culture));
            XmlHelper.AddElement(point, "Intensity", Intensity.ToString(culture));
            if (IntensityMasked != int.MinValue)
            {
                XmlHelper.AddElement(point, "IntensityMasked", IntensityMasked.ToString(culture));
            }

            XmlHelper.AddElement(point, "Status", UmaskedThresholdStatus.ToString());
        }
    }
}
