/*
 * Saves one ear's absorbance result to XML and reads it back, and keeps a flag that says whether
 * the line is selected. SaveToXML writes the line's values into the element it is given, then adds
 * a Measurement child with one XYData per point. LoadFromXML checks the element's name and its
 * XYDataOrigin marker, reads the same paths into a new result object and only then swaps it into
 * WBAResultData. Loading also selects the line again.
 */
using System;
using System.Xml;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace ZALNERO.Titan.Suite.Impedance.WBT
{
    /// <summary>
    /// One ear's wideband absorbance measurement: the absorbance over frequency with the admittance
    /// and phase of each frequency, the pressure it was measured at, the click counts, the probe and
    /// the age, pressure and example categories it is shown with. A line can be left out of a save
    /// by deselecting it.
    /// </summary>
    public class WideBandAbsorbanceTestDataLine : TestDataLine
    {
        /// <summary>
        /// A new line starts out selected and stays so until Deselect is called.
        /// </summary>
        private bool selected = true;

        /// <summary>
        /// Starts as an empty result, so a line that was never loaded still has an object for
        /// SaveToXML to read.
        /// </summary>
        public WideBandAbsorbanceResultData WBAResultData { get; set; } = new WideBandAbsorbanceResultData();

        /// <summary>
        /// Wraps the earSide field, which LoadFromXML and SaveToXML also read and write directly.
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set { earSide = value; }
        }

        public bool IsSelected()
        {
            return selected;
        }

        public void Select()
        {
            selected = true;
        }

        public void Deselect()
        {
            selected = false;
        }

        /// <summary>
        /// Reads a Measured element written by SaveToXML; an element of another kind throws. The raw
        /// click data are not kept in the saved test.
        /// </summary>
        public override void LoadFromXML(XmlElement element)
        {
            // A null element, a name other than Measured, or a missing or different XYDataOrigin
            // all throw ArgumentException.
            if (element == null || element.Name != "Measured" || XmlHelper.ReadValue(element, "XYDataOrigin", "") != "WideBandAbsorbanceTestData")
            {
                throw new ArgumentException("element is not a wideband absorbance data line");
            }

            // The values go into a local object and reach WBAResultData only at the end. If a
            // point's text fails to parse, the old result stays, but earSide has already been
            // changed.
            WideBandAbsorbanceResultData data = new WideBandAbsorbanceResultData();
            // A missing child falls back to the default given here: Undefined, 0, Unknown,
            // Ambient, NACondition or false.
            earSide = XmlHelper.ReadValue(element, "EarSide", EarSide.Undefined);
            data.Pressure = XmlHelper.ReadValue(element, "Pressure", 0.0);
            data.MeasuredClicks = XmlHelper.ReadValue(element, "MeasuredClicks", 0);
            data.RejectedClicks = XmlHelper.ReadValue(element, "RejectedClicks", 0);
            data.AgeCategory = XmlHelper.ReadValue(element, "AgeCategory", AgeCategory.Unknown);
            data.MeasuredAgeCategory = XmlHelper.ReadValue(element, "MeasuredAgeCategory", AgeCategory.Unknown);
            data.PressureCategory = XmlHelper.ReadValue(element, "PressureCategory", PressureCategory.Ambient);
            data.Condition = XmlHelper.ReadValue(element, "Condition", WBAExampleCondition.NACondition);
            data.ShowNormCurves5_95 = XmlHelper.ReadValue(element, "ShowNormCurves5_95", false);
            data.ShowNormCurves10_90 = XmlHelper.ReadValue(element, "ShowNormCurves10_90", false);
            data.ShowOverlayCurve = XmlHelper.ReadValue(element, "ShowOverlayCurve", false);
            data.ProbeSN = XmlHelper.ReadValue(element, "Probe/SerialNumber", 0);
            // The type argument makes the default 0 a short to match FwVersion and HwVersion;
            // without it the literal would be an int.
            data.FwVersion = XmlHelper.ReadValue<short>(element, "Probe/FirmwareVersion", 0);
            data.HwVersion = XmlHelper.ReadValue<short>(element, "Probe/HardwareVersion", 0);
            data.SmallTubeDiameter = XmlHelper.ReadValue(element, "Probe/SmallTubeDiameter", 0f);
            data.LargeTubeDiameter = XmlHelper.ReadValue(element, "Probe/LargeTubeDiameter", 0f);

            // Phase and YAdmittance are appended only for the points that have them. Each of those
            // lists then holds one entry per such point and can be shorter than the point list.
            foreach (XmlElement point in XmlHelper.SelectNodes(element, "Measurement/XYData"))
            {
                data.AddXYPoint(new XYPoint(XmlHelper.ReadValue(point, "X", 0.0), XmlHelper.ReadValue(point, "Y", 0.0)));
                XmlElement phase = XmlHelper.SelectSingleNode(point, "Phase");
                if (phase != null)
                {
                    // XmlConvert parses culture-invariant text, which matches what
                    // XmlConvert.ToString writes in SaveToXML; malformed text throws
                    // FormatException.
                    data.AddPhase(XmlConvert.ToDouble(phase.InnerText));
                }
                XmlElement admittance = XmlHelper.SelectSingleNode(point, "YAdmittance");
                if (admittance != null)
                {
                    data.AddY(XmlConvert.ToDouble(admittance.InnerText));
                }
            }
            WBAResultData = data;
            // Reloading always leaves the line selected, whatever its state was before.
            selected = true;
        }

        /// <summary>
        /// Writes the line into the given Measured element: one XYData a frequency (frequency,
        /// absorbance and, where measured, phase and admittance), then the line's values.
        /// </summary>
        public override void SaveToXML(XmlElement parent)
        {
            WideBandAbsorbanceResultData data = WBAResultData;
            // LoadFromXML checks this marker to accept the element.
            XmlHelper.AddElement(parent, "XYDataOrigin", "WideBandAbsorbanceTestData");
            XmlHelper.WriteValue(parent, "EarSide", earSide);
            // XmlConvert writes the pressure with a culture-invariant decimal point.
            XmlHelper.AddElement(parent, "Pressure", XmlConvert.ToString(data.Pressure));
            XmlHelper.WriteValue(parent, "MeasuredClicks", data.MeasuredClicks);
            XmlHelper.WriteValue(parent, "RejectedClicks", data.RejectedClicks);
            XmlHelper.WriteValue(parent, "AgeCategory", data.AgeCategory);
            XmlHelper.WriteValue(parent, "MeasuredAgeCategory", data.MeasuredAgeCategory);
            XmlHelper.WriteValue(parent, "PressureCategory", data.PressureCategory);
            XmlHelper.WriteValue(parent, "Condition", data.Condition);
            XmlHelper.WriteValue(parent, "ShowNormCurves5_95", data.ShowNormCurves5_95);
            XmlHelper.WriteValue(parent, "ShowNormCurves10_90", data.ShowNormCurves10_90);
            XmlHelper.WriteValue(parent, "ShowOverlayCurve", data.ShowOverlayCurve);
            XmlHelper.WriteValue(parent, "Probe/SerialNumber", data.ProbeSN);
            XmlHelper.WriteValue(parent, "Probe/FirmwareVersion", data.FwVersion);
            XmlHelper.WriteValue(parent, "Probe/HardwareVersion", data.HwVersion);
            // SelectSingleNode looks up an existing Probe child of parent, so these two lines must
            // stay after the Probe/ writes above.
            XmlHelper.AddElement(XmlHelper.SelectSingleNode(parent, "Probe"), "SmallTubeDiameter", XmlConvert.ToString(data.SmallTubeDiameter));
            XmlHelper.AddElement(XmlHelper.SelectSingleNode(parent, "Probe"), "LargeTubeDiameter", XmlConvert.ToString(data.LargeTubeDiameter));

            XmlElement measurement = XmlHelper.AddElement(parent, "Measurement");
            // One XYData per point in DataList. Phase and admittance are written only for indexes
            // those lists reach; with 10 points and 8 phases, points 8 and 9 get no Phase child.
            for (int i = 0; i < data.DataList.Count; i++)
            {
                XmlElement point = XmlHelper.AddElement(measurement, "XYData");
                XmlHelper.AddElement(point, "X", XmlConvert.ToString(data.DataList[i].X));
                XmlHelper.AddElement(point, "Y", XmlConvert.ToString(data.DataList[i].Y));
                if (i < data.Phase.Count)
                {
                    XmlHelper.AddElement(point, "Phase", XmlConvert.ToString(data.Phase[i]));
                }
                if (i < data.YAdmittance.Count)
                {
                    XmlHelper.AddElement(point, "YAdmittance", XmlConvert.ToString(data.YAdmittance[i]));
                }
            }
        }
    }
}
