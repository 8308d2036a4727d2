using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Zalnero.DataConverter.ClonedDependencies.GeneralSuiteAndModulesInterfaces;
using ZALNERO.Common.XmlTools;

namespace Zalnero.DataConverter.Aud.IntermediateData
{
    /// <summary>
    /// The tone audiogram curves read from one legacy audiometer record.
    /// </summary>
    internal abstract class ToneDataSet : List<ToneData>
    {
        /// <summary>
        /// Reads the instrument's record into curves.
        /// </summary>
        internal abstract void Load(char[] fromInstrument);

        /// <summary>
        /// The curve of the ear, condition, conduction and kind of level, made when missing.
        /// </summary>
        internal ToneData GetToneData(EarSide earSide, THCondidtion condition, ConductionTypes conduction, SubMeasurementTypes subMeasurementType)
        {
            ToneData toneData = this.FirstOrDefault(data => data.EarSide == earSide && data.Condition == condition && data.Conduction == conduction && data.SubMeasurementType == subMeasurementType);
            if (toneData == null)
            {
                toneData = new ToneData(earSide, condition, conduction, subMeasurementType);
                Add(toneData);
            }

            return toneData;
        }

        /// <summary>
        /// Writes every curve as a Measured ToneData result of the recorded data (the audiogram
        /// documents' ToneData form: ear, conduction, condition, kind of level and TonePoint elements).
        /// </summary>
        internal void SaveToXml(XmlElement recordedData)
        {
            foreach (ToneData toneData in this)
            {
                XmlElement element = XmlHelper.AddElement(XmlHelper.AddElement(recordedData, "Measured"), "ToneData");
                XmlHelper.AddElement(element, "Earside", toneData.EarSide.ToString());
                XmlHelper.AddElement(element, "Conduction", toneData.Conduction.ToString());
                XmlHelper.AddElement(element, "THCondition", toneData.Condition.ToString());
                XmlHelper.AddElement(element, "SubMeasurementType", toneData.SubMeasurementType.ToString());
                foreach (TonePoint point in toneData.Curve.OrderBy(p => p.Frequency))
                {
                    XmlElement pointElement = XmlHelper.AddElement(element, "TonePoint");
                    XmlHelper.AddElement(pointElement, "Frequency", point.Frequency.ToString(CultureInfo.InvariantCulture));
                    XmlHelper.AddElement(pointElement, "Intensity", point.Intensity.ToString(CultureInfo.InvariantCulture));
                    if (point.IntensityMasked != int.MinValue)
                    {
                        XmlHelper.AddElement(pointElement, "IntensityMasked", point.IntensityMasked.ToString(CultureInfo.InvariantCulture));
                    }

                    XmlHelper.AddElement(pointElement, "Status", point.Status.ToString());
                }
            }
        }
    }
}
