/*
 * Holds one tympanometry curve, kept as the base-class resultData points with a parallel phase
 * list, together with scalar results such as peak, gradients, volume, type and zoom, and moves
 * them to and from XML. The constructor and ClearData mark results as not yet computed with NaN.
 * LoadFromXML fills the fields from a Measured element, defaulting missing values to 0, and
 * SaveToXML writes back the same element names. The Y, B and G accessors derive values per point
 * from Y and phase. Their compensated forms subtract the value at index 0. The selection flag
 * decides whether SaveToXML writes anything at all.
 */
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using System;
using System.Collections.Generic;
using System.Xml;

using ImpCommon;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// One ear's tympanogram: the measured Y curve with phase, plus derived peak, gradient and
    /// volume values.
    /// </summary>
    public class TympanometryTestDataLine : TestDataLine
    {
        /// <summary>
        /// Neither the constructor nor ClearData sets this to NaN, so it stays 0 until it is
        /// assigned or loaded, and it keeps its value across ClearData.
        /// </summary>
        private double earChannelVolume;
        private double peakPressure;
        private double pressureGradient;
        private double volumeGradient;
        private double peakCompliance;
        private double ratioGradient;
        /// <summary>
        /// Only SaveToXML reads this flag. Select and Deselect toggle it, and a deselected line
        /// keeps all its data.
        /// </summary>
        private bool selected;
        private int probeFrequency;
        /// <summary>
        /// Saved by enum name and read back by name, with Gradient.Undefined as the fallback when
        /// the node is missing.
        /// </summary>
        private Gradient gradientType;
        /// <summary>
        /// Saved with 2 decimals, so a zoom of 1.257 is written as 1.26 and reloads as 1.26.
        /// </summary>
        private double zoomFactor;
        /// <summary>
        /// The field starts false, but LoadFromXML sets it to true whenever the IsValidVolume node
        /// is missing.
        /// </summary>
        private bool validvolume;
        /// <summary>
        /// LoadFromXML replaces this only when a TympType node exists; otherwise the previous value
        /// stays.
        /// </summary>
        private string type = "";

        /// <summary>
        /// NaN marks results that have not been computed yet; a line starts selected with zoom 1.
        /// </summary>
        public TympanometryTestDataLine()
            : base()
        {
            selected = true;
            peakPressure = Double.NaN;
            peakCompliance = Double.NaN;
            volumeGradient = Double.NaN;
            peakCompliance = Double.NaN;
            pressureGradient = Double.NaN;
            ratioGradient = Double.NaN;
            zoomFactor = 1;
        }

        /// <summary>
        /// Only the peak and gradient results go back to NaN. The curve, ear side, volume, probe
        /// frequency, zoom, type and selection are left as they are.
        /// </summary>
        public void ClearData()
        {           
            peakPressure = Double.NaN;
            peakCompliance = Double.NaN;
            volumeGradient = Double.NaN;
            peakCompliance = Double.NaN;
            pressureGradient = Double.NaN;
            ratioGradient = Double.NaN;
        }

        public bool IsValidVolume
        {
            get { return validvolume; }
            set { validvolume = value; }
        }

        public double EarChannelVolume
        {
            get { return earChannelVolume; }
            set { earChannelVolume = value; }
        }

        public double PeakPressure
        {
            get { return peakPressure; }
            set { peakPressure = value; }
        }

        public double PeakCompliance
        {
            get { return peakCompliance; }
            set { peakCompliance = value; }
        }

        public double VolumeGradient
        {
            get { return volumeGradient; }
            set { volumeGradient = value; }
        }

        public double PressureGradient
        {
            get { return pressureGradient; }
            set { pressureGradient = value; }
        }

        public double RatioGradient
        {
            get { return ratioGradient; }
            set { ratioGradient = value; }
        }

        public string TympType
        {
            get { return type; }
            set { type = value; }
        }

        public double ZoomFactor
        {
            get { return zoomFactor; }
            set { zoomFactor = value; }
        }

        /// <summary>
        /// Compensated values subtract the first point, so the curve starts at 0. Example: Y values
        /// 0.9, 1.4, 1.1 become 0, 0.5, 0.2. An empty curve throws on GetY(0).
        /// </summary>
        public List<XYPoint> GetCompensatedY()
        {
            List<XYPoint> list = new List<XYPoint>();
            // The baseline is read once before the loop, so every point is offset by the same
            // first Y.
            double y0 = resultData.GetY(0);

            for (int i = 0; i < resultData.DataList.Count; ++i)
            {
                list.Add(new XYPoint(resultData.GetX(i), resultData.GetY(i) - y0));
            }
            return list;
        }

        public double GetCompensatedY(int index)
        {
            // On an empty curve every index fails this check, so the call throws
            // ArgumentOutOfRangeException instead of failing inside GetY.
            if (index >= resultData.DataList.Count || index < 0)
                throw new ArgumentOutOfRangeException("index");

            return resultData.GetY(index) - resultData.GetY(0);
        }

        public double GetY(int index)
        {
            if (index >= resultData.DataList.Count || index < 0)
                throw new ArgumentOutOfRangeException("index");

            return resultData.GetY(index);
        }

        /// <summary>
        /// Unlike the compensated form, an empty curve returns an empty list.
        /// </summary>
        public List<XYPoint> GetY()
        {
            List<XYPoint> list = new List<XYPoint>();
            if (resultData.DataList.Count == 0)
                return list;

            for (int i = 0; i < resultData.DataList.Count; ++i)
            {
                list.Add(new XYPoint(resultData.GetX(i), resultData.GetY(i)));
            }
            return list;
        }

        public double GetCompensatedB(int index)
        {
            if (index >= resultData.DataList.Count || index < 0)
                throw new ArgumentOutOfRangeException("index");

            // Example: B of 0.2 at index 0 and 0.5 at index 3 gives a compensated value of 0.3 at
            // index 3.
            return GetB(index) - GetB(0);
        }

        public List<XYPoint> GetCompensatedB()
        {
            List<XYPoint> list = new List<XYPoint>();

            // Each point goes through GetCompensatedB, which checks the range again and recomputes
            // B at index 0 for every point.
            for (int i = 0; i < resultData.GetCount(); i++)
            {
                list.Add(new XYPoint(resultData.GetX(i), GetCompensatedB(i)));
            }
            return list;
        }

        /// <summary>
        /// B is the sine component of Y at the stored phase; it needs a phase value for every
        /// index.
        /// </summary>
        public double GetB(int index)
        {
            if (index >= resultData.DataList.Count || index < 0)
                throw new ArgumentOutOfRangeException("index");

            // Math.Sin takes radians, so phase is used as radians. Example: Y of 1.0 at phase
            // 1.5708 gives B of about 1.0 and G of about 0.
            return GetY(index) * Math.Sin(resultData.GetPhase(index));
        }

        public List<XYPoint> GetB()
        {
            List<XYPoint> list = new List<XYPoint>();

            for (int i = 0; i < resultData.DataList.Count; ++i)
            {
                list.Add(new XYPoint(resultData.GetX(i), GetB(i)));
            }
            return list;
        }

        public double GetCompensatedG(int index)
        {
            if (index >= resultData.DataList.Count || index < 0)
                throw new ArgumentOutOfRangeException("index");

            return GetG(index) - GetG(0);
        }

        public List<XYPoint> GetCompensatedG()
        {
            List<XYPoint> list = new List<XYPoint>();

            for (int i = 0; i < resultData.DataList.Count; ++i)
            {
                list.Add(new XYPoint(resultData.GetX(i), GetCompensatedG(i)));
            }
            return list;
        }

        /// <summary>
        /// G is the cosine component. Example: Y 1.0 at phase 0 gives G 1.0 and B 0.
        /// </summary>
        public double GetG(int index)
        {
            if (index >= resultData.DataList.Count || index < 0)
                throw new ArgumentOutOfRangeException("index");

            // Y is read straight from resultData here, since the index has already passed the
            // range check above.
            return resultData.GetY(index) * Math.Cos(resultData.GetPhase(index));
        }

        public List<XYPoint> GetG()
        {
            List<XYPoint> list = new List<XYPoint>();

            for (int i = 0; i < resultData.DataList.Count; ++i)
            {
                list.Add(new XYPoint(resultData.GetX(i), GetG(i)));
            }
            return list;
        }

        /// <summary>
        /// origin is read before element is checked for null, and a missing XYDataOrigin is
        /// treated like NONE.
        /// </summary>
        public override void LoadFromXML(XmlElement element)
        {
            XmlElement origin = XmlHelper.SelectSingleNode(element, "XYDataOrigin");
            if (origin == null || origin.InnerText == "NONE")
                return;

            // The element must be named Measured and its origin must be exactly TympTestData; any
            // other origin text throws.
            if (element == null || element.Name != "Measured" || origin.InnerText != "TympTestData")
                throw new ArgumentException("element does not represent a tympDataLine.");

            string side = (XmlHelper.SelectSingleNode(element, "EarSide").InnerText);
            // Ear side is accepted either as "0"/"1" or as the enum name that SaveToXML writes.
            if (side == "0")
                earSide = EarSide.EarLeft;
            else if (side == "1")
                earSide = EarSide.EarRight;
            else
                earSide = XmlHelper.ReadValue(element, "EarSide", EarSide.EarUndefined);
            // ReadValue with an enum default parses the stored enum name and falls back to
            // Undefined.
            gradientType = XmlHelper.ReadValue(element, "Gradient", Gradient.Undefined);
            
            // Missing values fall back to defaults: 226 for probe frequency, 0 for results and
            // volume counted valid. Note 0 here, not the NaN the constructor uses.
            probeFrequency = XmlHelper.ReadValue(element, "ProbeFrequency", 226);
            // Volume, the gradients and compliance load as 0 when missing. PercentageGradient
            // fills ratioGradient, which mirrors the name SaveToXML uses.
            earChannelVolume = XmlHelper.ReadValue(element, "Volume", 0.0);
            peakPressure = XmlHelper.ReadValue(element, "PeakPressure", 0.0);
            pressureGradient = XmlHelper.ReadValue(element, "PressureGradient", 0.0);
            volumeGradient = XmlHelper.ReadValue(element, "VolumeGradient", 0.0);
            ratioGradient = XmlHelper.ReadValue(element, "PercentageGradient", 0.0);
            peakCompliance = XmlHelper.ReadValue(element, "Compliance", 0.0);
            ForcedStart = XmlHelper.ReadValue(element, "ForcedStart", false);
            IsValidVolume = XmlHelper.ReadValue(element, "IsValidVolume", true);

            XmlElement typeNode = XmlHelper.SelectSingleNode(element, "TympType");
            if (typeNode != null)
            {
                type = typeNode.InnerText;
            }

            XmlElement zoomNode = XmlHelper.SelectSingleNode(element, "ZoomFactor");
            if (zoomNode != null)
            {
                // XmlConvert parses culture-independently, so "1.5" reads the same on any locale,
                // and text that is not a number throws FormatException.
                zoomFactor = XmlConvert.ToDouble(zoomNode.InnerText);
            }

            XmlNodeList data_list = XmlHelper.SelectNodes(element, "Measurement/XYZData");
            // Phase is read only if the first point has a Z; then every point adds one, defaulting
            // to 0, so phase stays the same length as the points.
            bool hasZaxis = XmlHelper.SelectSingleNode(element, "Measurement/XYZData/Z[1]") != null;

            foreach (XmlElement data_element in data_list)
            {
                // A point missing X or Y gets 0.0 for that coordinate instead of being skipped.
                XYPoint data = new XYPoint() { X = XmlHelper.ReadValue(data_element, "X", 0.0), Y = XmlHelper.ReadValue(data_element, "Y", 0.0) };
                // Points are appended, so loading twice onto one line doubles the curve.
                resultData.AddXYPoint(data);
                if (hasZaxis)
                {
                    // Phase values are appended in the same order as the points, so phase index i
                    // belongs to point i.
                    resultData.GetPhase().Add(XmlHelper.ReadValue(data_element, "Z", 0.0));
                }
            }
        }

        public override void SaveToXML(XmlElement parent)
        {
            // A deselected line writes nothing, leaving its Measured node empty.
            if (!selected)
                return;

            // Written in the order the loader does not depend on; the loader looks each value up
            // by name.
            XmlHelper.AddElement(parent, "XYDataOrigin", "TympTestData");
            XmlHelper.AddElement(parent, "EarSide", earSide.ToString());
            // Results are formatted with 4 decimals through IAConvert. Example: a peak pressure of
            // -12.345678 is written with four places.
            XmlHelper.AddElement(parent, "Volume", IAConvert.GetString(earChannelVolume, 4));
            XmlHelper.AddElement(parent, "PeakPressure", IAConvert.GetString(peakPressure, 4));
            XmlHelper.AddElement(parent, "PressureGradient", IAConvert.GetString(pressureGradient, 4));
            XmlHelper.AddElement(parent, "VolumeGradient", IAConvert.GetString(volumeGradient, 4));
            // RatioGradient is stored under the PercentageGradient name, which is the name
            // LoadFromXML reads.
            XmlHelper.AddElement(parent, "PercentageGradient", IAConvert.GetString(RatioGradient, 4));
            XmlHelper.AddElement(parent, "Compliance", IAConvert.GetString(peakCompliance, 4));
            XmlHelper.AddElement(parent, "Gradient", gradientType.ToString());
            XmlHelper.AddElement(parent, "ProbeFrequency", probeFrequency.ToString());
            XmlHelper.AddElement(parent, "TympType", type);
            XmlHelper.AddElement(parent, "ZoomFactor", IAConvert.GetString(zoomFactor, 2));
            // Lowercasing gives "true" or "false", the boolean form XML expects.
            XmlHelper.AddElement(parent, "ForcedStart", ForcedStart.ToString().ToLower());
            XmlHelper.AddElement(parent, "IsValidVolume", IsValidVolume.ToString().ToLower());
            
            // With no points, no Measurement node is written, and loading that XML yields an empty
            // curve.
            if (resultData.DataList.Count > 0)
            {
                XmlElement measured = XmlHelper.AddElement(parent, "Measurement");
                // Z is written only when phase values exist, matching the check the loader makes
                // on the first Z.
                bool withPhase = resultData.GetPhase().Count > 0;
                // i walks the phase list in step with the points and advances only when phase is
                // being written.
                int i=0;
                foreach (XYPoint xypoint in resultData.DataList)
                {
                    XmlElement data = XmlHelper.AddElement(measured, "XYZData");
                    // Values are rounded to 4 decimals before conversion. Example: 0.123456 is
                    // written as 0.1235.
                    XmlHelper.AddElement(data, "X", System.Xml.XmlConvert.ToString(Math.Round(xypoint.X, 4)));
                    XmlHelper.AddElement(data, "Y", System.Xml.XmlConvert.ToString(Math.Round(xypoint.Y, 4)));
                    if (withPhase)
                    {
                        XmlHelper.AddElement(data, "Z", System.Xml.XmlConvert.ToString(Math.Round(resultData.GetPhase()[i], 4)));
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Deselection only stops saving; getters and loading still work on the data.
        /// </summary>
        public void Deselect()
        {
            selected = false;
        }

        public void Select()
        {
            selected = true;
        }

        public bool IsSelected()
        {
            return selected;
        }
        /// <summary>
        /// Defaults to 0 on a new line. LoadFromXML sets it to 226 when ProbeFrequency is missing.
        /// SaveToXML writes it as a plain integer.
        /// </summary>
        public int ProbeFrequcncy
        {
            get { return probeFrequency; }
            set { probeFrequency = value; }
        }

        /// <summary>
        /// Round-trips through XML by enum name under the Gradient element.
        /// </summary>
        public Gradient GradientType
        {
            get { return gradientType; }
            set { gradientType = value; }
        }
    }
}
