using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// A DPOAE norm data set as kept in an XML file of the module's "NormData" folder: its Guid
    /// and name, and for each group of ears the percentiles of the DP level per F2 frequency.
    /// </summary>
    [XmlRoot("DPNormData")]
    public class DPNormDataCollection : IDPNormDataCollection
    {
        public DPNormDataCollection()
        {
            Guid = System.Guid.NewGuid().ToString();
            Name = string.Empty;
            Categories = new List<DPNormDataCategory>();
        }

        [XmlAttribute]
        public string Guid { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlElement("Category")]
        public List<DPNormDataCategory> Categories { get; set; }

        /// <summary>
        /// The set the file holds, or null when the file holds none.
        /// </summary>
        public static DPNormDataCollection Load(string fileName)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(DPNormDataCollection));
                using (var reader = new StreamReader(fileName))
                {
                    return serializer.Deserialize(reader) as DPNormDataCollection;
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            catch (XmlException)
            {
                return null;
            }
        }

        public IList<XYPoint> GetPercentileCurve(NormCategory category, NormDataPercentile percentile)
        {
            DPNormDataCategory data = Categories.FirstOrDefault(item => item.Category == category);
            if (data == null || percentile == NormDataPercentile.Off)
            {
                return new List<XYPoint>();
            }

            return data.Points
                .Where(point => point.Values.Any(value => value.Percentile == percentile))
                .OrderBy(point => point.Frequency)
                .Select(point => new XYPoint(point.Frequency, point.Values.First(value => value.Percentile == percentile).Level))
                .ToList();
        }

        public void Save(string fileName)
        {
            var serializer = new XmlSerializer(typeof(DPNormDataCollection));
            using (var writer = new StreamWriter(fileName))
            {
                serializer.Serialize(writer, this);
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
