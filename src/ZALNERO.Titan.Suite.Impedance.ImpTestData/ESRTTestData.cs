/*
 * Holds ESRT results for each ear as lists of curve lines (TestDataLine) and named marker points
 * (TagPoint), and moves them to and from XML. SaveToXML writes the test name and a Settings block.
 * For each ear that has lines, it then writes a Measured record whose Measurement text holds the
 * lines and markers as markup; that text is GZip-compressed and Base64-encoded unless Export is
 * set. LoadFromXML reverses that layout: it clears every list, loads a new ESRTSettings, then
 * decompresses each Measurement and rebuilds the lines and markers of the ear it names.
 * SaveExportToXML writes a different, uncompressed layout. Y values are stored multiplied by 1000
 * and rounded to whole numbers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZALNERO.Common.XmlTools;
using System.IO;
using ZALNERO.Titan.Suite.Impedance.ImpTestView;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using System.Xml;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{

    public class ESRTTestData : TestData
    {
        // testdata
        List<TestDataLine> leftTestDataLineList;
        List<TestDataLine> rightTestDataLineList;

        /// <summary>
        /// Markers per ear; LoadFromXML gives each one a 1-based Index and a new Guid Id in the
        /// order read.
        /// </summary>
        List<TagPoint> leftPoints;
        List<TagPoint> rightPoints;

        DateTime dt = DateTime.Now;

        /// <summary>
        /// Starts with four empty lists so the other methods can iterate and clear them without
        /// null checks.
        /// </summary>
        public ESRTTestData()
            : base()
        {
            leftTestDataLineList = new List<TestDataLine>();
            rightTestDataLineList = new List<TestDataLine>();

            leftPoints = new List<TagPoint>();
            rightPoints = new List<TagPoint>();
        }

        #region accessors
        /// <summary>
        /// The setters replace the list object itself; ClearAll and the save methods then work on
        /// whatever list was assigned.
        /// </summary>
        public List<TestDataLine> LeftTestDataLineList
        {
            get { return leftTestDataLineList; }
            set { leftTestDataLineList = value; }
        }
        public List<TestDataLine> RightTestDataLineList
        {
            get { return rightTestDataLineList; }
            set { rightTestDataLineList = value; }
        }
        public List<TagPoint> LeftTagPoints
        {
            get { return leftPoints; }
            set { leftPoints = value; }
        }
        public List<TagPoint> RightTagPoints
        {
            get { return rightPoints; }
            set { rightPoints = value; }
        }
        #endregion


        #region main methods
        /// <summary>
        /// Empties the four lists in place, so a reference taken earlier through the accessors sees
        /// the same list, now empty, rather than a new one.
        /// </summary>
        public override void ClearAll()
        {
            leftTestDataLineList.Clear();
            rightTestDataLineList.Clear();
            leftPoints.Clear();
            rightPoints.Clear();
        }

        /// <summary>
        /// Returns true as soon as one line of the ear holds at least one point; an empty list, or
        /// lines with no points, give false. Any side other than Left is checked against the right
        /// lines.
        /// </summary>
        public override bool HasData(EarSide side)
        {
            if (side == EarSide.Left) {
                foreach (TestDataLine linedata in leftTestDataLineList) {
                    if (linedata.ResultData.DataList.Count > 0)
                        return true;
                }
            } else {
                foreach (TestDataLine linedata in rightTestDataLineList) {
                    if (linedata.ResultData.DataList.Count > 0)
                        return true;
                }
            }
            return false;
        }
        #endregion

        #region export methods
        /// <summary>
        /// Expects the layout SaveToXML writes with Export false: Data/RecordedData/Measured
        /// records, each with an EarSide value and a compressed Measurement.
        /// </summary>
        public override void LoadFromXML(XmlElement element)
        {
            // Clearing first makes a load replace the data already held instead of appending to
            // it.
            ClearAll();

            // A new ESRTSettings is made on every load, so any settings object held before is
            // dropped.
            testSettings = new ESRTSettings();
            testSettings.LoadFromXML(element);

            foreach (XmlElement recordingNode in XmlHelper.SelectNodes(XmlHelper.SelectSingleNode(element, "Data/RecordedData"), "Measured")) {

                // (EarSide)(-1) is the fallback when EarSide can't be read; such a record matches
                // neither ear in the line loop below.
                EarSide side = XmlHelper.ReadValue<EarSide>(recordingNode, "EarSide", (EarSide)(-1));

                XmlElement meas = XmlHelper.SelectSingleNode(recordingNode, "Measurement");

                // The Measurement text always goes through Decompress, so this reads back only
                // text that SaveToXML compressed.
                string text = meas.InnerText;
                // Putting the decompressed string back as InnerXml turns it into child nodes that
                // the XPath selections below can walk.
                meas.InnerXml = Decompress(text);

                // Iterate the data
                foreach (XmlElement single in XmlHelper.SelectNodes(meas, "ESRTLine")) {
                    // The line is added to its ear's list before its points are read; with an
                    // EarSide that is neither Left nor Right it goes into no list, and its points
                    // are read but not kept.
                    TestDataLine testData = new TestDataLine();
                    if (side == EarSide.Left) {
                        leftTestDataLineList.Add(testData);
                    }
                    if (side == EarSide.Right) {
                        rightTestDataLineList.Add(testData);
                    }


                    foreach (XmlElement pointEl in XmlHelper.SelectNodes(single, "XYData")) {
                        XYPoint toAdd = new XYPoint();
                        // Missing attributes fall back to 0.0. Y is divided by 1000 to undo the
                        // scaling the save methods apply: a stored Y of 12 comes back as 0.012.
                        toAdd.X = XmlHelper.ReadAttribute<double>(pointEl, "X", 0.0);
                        toAdd.Y = XmlHelper.ReadAttribute<double>(pointEl, "Y", 0.0) / 1000.0;
                        testData.ResultData.AddXYPoint(toAdd);
                    }


                }

                XmlNodeList markers = XmlHelper.SelectNodes(meas, "Markers");
                // Markers go to the left list only for Left; every other side, including the
                // (EarSide)(-1) fallback, sends them to the right list.
                List<TagPoint> lst = side == EarSide.Left ? leftPoints : rightPoints;
                foreach (XmlElement single in markers) {
                    TagPoint tpt = new TagPoint();
                    foreach (XmlElement pointEl in XmlHelper.SelectNodes(single, "MarkerData")) {
                        tpt.Point = new XYPoint();
                        // Marker fields are read as child element text rather than attributes;
                        // DecodeName undoes the EncodeName escaping that SaveToXML applies to
                        // Name, Amplitude and PulseLength.
                        tpt.Point.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(pointEl, "X").InnerText);
                        tpt.Point.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(pointEl, "Y").InnerText) / 1000.0;
                        tpt.Name = XmlConvert.DecodeName(XmlHelper.SelectSingleNode(pointEl, "Name").InnerText);
                        // Index is 1-based by position in the ear's list: the first marker read
                        // gets 1, the second gets 2.
                        tpt.Index = lst.Count + 1;
                        // Id is a new Guid on each load and is never written, so it does not
                        // survive a save and reload.
                        tpt.Id = Guid.NewGuid();
                        tpt.Amplitude = XmlConvert.DecodeName(XmlHelper.SelectSingleNode(pointEl, "Amplitude").InnerText);
                        tpt.PulseLength = XmlConvert.DecodeName(XmlHelper.SelectSingleNode(pointEl, "PulseLength").InnerText);
                        lst.Add(tpt);
                    }


                }
            }
        }

        private void Time(string txt)
        {
            DateTime SaveXMLDT = DateTime.Now;
            TimeSpan ts = SaveXMLDT - dt;
        }
        /// <summary>
        /// Writes TestName and Settings under parent, then Data/RecordedData with a copy of the
        /// Settings element, then one Measured record for each ear that has at least one line.
        /// Markers are written only inside that record, so the markers of an ear with no lines are
        /// not saved.
        /// </summary>
        public override void SaveToXML(XmlElement parent)
        {
            XmlHelper.AddElement(parent, "TestName", testSettings.TestName);

            // Settings
            XmlElement settingsElement = XmlHelper.AddElement(parent, "Settings");

            XmlElement typeSettings = XmlHelper.AddElement(settingsElement, "TypeSettings");

            XmlElement settingsNode = XmlHelper.AddElement(typeSettings, testSettings.Testtype.ToString());
            testSettings.SaveSettingsToXML(settingsNode);

            XmlElement recordedDataNode = XmlHelper.AddElement(XmlHelper.AddElement(parent, "Data"), "RecordedData");
            // Clone on an element copies its whole subtree, so RecordedData carries its own copy
            // of the settings beside the one under parent.
            recordedDataNode.AppendChild(settingsElement.Clone());
            if (leftTestDataLineList.Count > 0) {
                XmlElement recordingNode = XmlHelper.AddElement(recordedDataNode, "Measured");
                XmlHelper.AddElement(recordingNode, "EarSide", EarSide.Left.ToString());

                // meas is a detached scratch element in the owner document, used only to build the
                // content; only its InnerXml is stored below, so the element's own name and
                // namespace never reach the output.
                XmlElement meas = parent.OwnerDocument.CreateElement("", "TMP", "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab");

                foreach (TestDataLine single in leftTestDataLineList) {
                    XmlElement esrtLineElement = XmlHelper.AddElement(meas, "ESRTLine");

                    foreach (XYPoint point in single.ResultData.DataList) {
                        XmlElement XYDataElement = XmlHelper.AddElement(esrtLineElement, "XYData");
                        // X is rounded to 4 decimals; Y is multiplied by 1000 and rounded to a
                        // whole number. Y 0.0123456 becomes 12.3456 and is written as 12, which
                        // LoadFromXML reads back as 0.012.
                        XmlHelper.AddAttribute(XYDataElement, "X", XmlConvert.ToString(Math.Round(point.X, 4)));
                        XmlHelper.AddAttribute(XYDataElement, "Y", XmlConvert.ToString(Math.Round(point.Y * 1000, 0)));
                    }
                }

                XmlElement markers = XmlHelper.AddElement(meas, "Markers");
                foreach (TagPoint tagPoint in LeftTagPoints) {
                    XmlElement markerData = XmlHelper.AddElement(markers, "MarkerData");
                    XmlHelper.AddElement(markerData, "X", XmlConvert.ToString(Math.Round(tagPoint.Point.X, 4)));
                    XmlHelper.AddElement(markerData, "Y", XmlConvert.ToString(Math.Round(tagPoint.Point.Y * 1000, 0)));
                    // EncodeName escapes characters that are not allowed in XML names; LoadFromXML
                    // reverses it with DecodeName.
                    XmlHelper.AddElement(markerData, "Name", XmlConvert.EncodeName(tagPoint.Name));
                    XmlHelper.AddElement(markerData, "Amplitude", XmlConvert.EncodeName(tagPoint.Amplitude));
                    XmlHelper.AddElement(markerData, "PulseLength", XmlConvert.EncodeName(tagPoint.PulseLength));
                }

                // With Export false the built markup is compressed into a Base64 string; with
                // Export true the raw markup string is passed as the Measurement text.
                string text = meas.InnerXml;
                if (Export == false) {
                    text = Compress(meas.InnerXml);
                }

                XmlHelper.AddElement(recordingNode, "Measurement", text);
            }
            // The right ear follows the same layout as the left block, built from the right lists
            // and tagged Right.
            if (rightTestDataLineList.Count > 0) {
                XmlElement recordingNode = XmlHelper.AddElement(recordedDataNode, "Measured");
                XmlHelper.AddElement(recordingNode, "EarSide", EarSide.Right.ToString());

                // The scratch element has a different name from the left one, but only its
                // InnerXml is used, so the output has the same shape.
                XmlElement meas = parent.OwnerDocument.CreateElement("", "Measured", "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab");
                foreach (TestDataLine single in rightTestDataLineList) {
                    XmlElement esrtLineElement = XmlHelper.AddElement(meas, "ESRTLine");

                    foreach (XYPoint point in single.ResultData.DataList) {
                        XmlElement XYDataElement = XmlHelper.AddElement(esrtLineElement, "XYData");
                        XmlHelper.AddAttribute(XYDataElement, "X", XmlConvert.ToString(Math.Round(point.X, 4)));
                        XmlHelper.AddAttribute(XYDataElement, "Y", XmlConvert.ToString(Math.Round(point.Y * 1000, 0)));
                    }
                }

                XmlElement markers = XmlHelper.AddElement(meas, "Markers");
                foreach (TagPoint tagPoint in RightTagPoints) {
                    XmlElement markerData = XmlHelper.AddElement(markers, "MarkerData");
                    XmlHelper.AddElement(markerData, "X", XmlConvert.ToString(Math.Round(tagPoint.Point.X, 4)));
                    XmlHelper.AddElement(markerData, "Y", XmlConvert.ToString(Math.Round(tagPoint.Point.Y * 1000, 0)));
                    XmlHelper.AddElement(markerData, "Name", XmlConvert.EncodeName(tagPoint.Name));
                    XmlHelper.AddElement(markerData, "Amplitude", XmlConvert.EncodeName(tagPoint.Amplitude));
                    XmlHelper.AddElement(markerData, "PulseLength", XmlConvert.EncodeName(tagPoint.PulseLength));
                }

                string text = meas.InnerXml;
                if (Export == false) {
                    text = Compress(meas.InnerXml);
                }

                XmlHelper.AddElement(recordingNode, "Measurement", text);
            }
        }

        /// <summary>
        /// Writes the same TestName and Settings blocks as SaveToXML but stores the data
        /// uncompressed. EarSide is an attribute of Measured, and an XYDataOrigin element names the
        /// source. Each line becomes its own Measurement element holding XYData points directly,
        /// and Markers sits beside them in the Measured record. The Export flag is not consulted
        /// here.
        /// </summary>
        public void SaveExportToXML(XmlElement parent)
        {
            XmlHelper.AddElement(parent, "TestName", testSettings.TestName);
            // Settings
            XmlElement settingsElement = XmlHelper.AddElement(parent, "Settings");

            XmlElement typeSettings = XmlHelper.AddElement(settingsElement, "TypeSettings");

            XmlElement settingsNode = XmlHelper.AddElement(typeSettings, testSettings.Testtype.ToString());
            testSettings.SaveSettingsToXML(settingsNode);

            XmlElement recordedDataNode = XmlHelper.AddElement(XmlHelper.AddElement(parent, "Data"), "RecordedData");
            recordedDataNode.AppendChild(settingsElement.Clone());

            // Left
            if (leftTestDataLineList.Count > 0) {
                XmlElement recordingNode = XmlHelper.AddElement(recordedDataNode, "Measured");
                XmlHelper.AddAttribute(recordingNode, "EarSide", EarSide.Left.ToString());

                XmlHelper.AddElement(recordingNode, "XYDataOrigin", "ESRTTestData");

                // Iterate the data
                foreach (TestDataLine single in leftTestDataLineList) {
                    // One Measurement element per line, with no ESRTLine wrapper as in SaveToXML.
                    XmlElement xmlSingle = XmlHelper.AddElement(recordingNode, "Measurement");
                    
                    foreach (XYPoint point in single.ResultData.DataList) {
                        XmlElement pointEl = XmlHelper.AddElement(xmlSingle, "XYData");

                        XmlHelper.AddAttribute(pointEl, "X", XmlConvert.ToString(Math.Round(point.X, 4)));
                        // Uses the same 4-decimal X rounding and ×1000 whole-number Y scaling as
                        // SaveToXML.
                        XmlHelper.AddAttribute(pointEl, "Y", XmlConvert.ToString(Math.Round(point.Y * 1000, 0)));


                    }
                }

                // Markers are written once per ear after all its lines, and only when that ear has
                // at least one line.
                XmlElement markers = XmlHelper.AddElement(recordingNode, "Markers");
                foreach (TagPoint tagPoint in LeftTagPoints) {
                    XmlElement markerData = XmlHelper.AddElement(markers, "MarkerData");
                    XmlHelper.AddElement(markerData, "X", XmlConvert.ToString(Math.Round(tagPoint.Point.X, 4)));
                    XmlHelper.AddElement(markerData, "Y", XmlConvert.ToString(Math.Round(tagPoint.Point.Y * 1000, 0)));
                    XmlHelper.AddElement(markerData, "Name", XmlConvert.EncodeName(tagPoint.Name));
                    XmlHelper.AddElement(markerData, "Amplitude", XmlConvert.EncodeName(tagPoint.Amplitude));
                    XmlHelper.AddElement(markerData, "PulseLength", XmlConvert.EncodeName(tagPoint.PulseLength));
                }
            }

            // The right ear mirrors the left block above.
            if (rightTestDataLineList.Count > 0) {
                XmlElement recordingNode = XmlHelper.AddElement(recordedDataNode, "Measured");
                XmlHelper.AddAttribute(recordingNode, "EarSide", EarSide.Right.ToString());

                XmlHelper.AddElement(recordingNode, "XYDataOrigin", "ESRTTestData");

                foreach (TestDataLine single in rightTestDataLineList) {
                    XmlElement xmlSingle = XmlHelper.AddElement(recordingNode, "Measurement");
                   
                    foreach (XYPoint point in single.ResultData.DataList) {
                        XmlElement pointEl = XmlHelper.AddElement(xmlSingle, "XYData");

                        XmlHelper.AddAttribute(pointEl, "X", XmlConvert.ToString(Math.Round(point.X, 4)));
                        XmlHelper.AddAttribute(pointEl, "Y", XmlConvert.ToString(Math.Round(point.Y * 1000, 0)));
                    }
                }

                XmlElement markers = XmlHelper.AddElement(recordingNode, "Markers");
                foreach (TagPoint tagPoint in RightTagPoints) {
                    XmlElement markerData = XmlHelper.AddElement(markers, "MarkerData");
                    XmlHelper.AddElement(markerData, "X", XmlConvert.ToString(Math.Round(tagPoint.Point.X, 4)));
                    XmlHelper.AddElement(markerData, "Y", XmlConvert.ToString(Math.Round(tagPoint.Point.Y * 1000, 0)));
                    XmlHelper.AddElement(markerData, "Name", XmlConvert.EncodeName(tagPoint.Name));
                    XmlHelper.AddElement(markerData, "Amplitude", XmlConvert.EncodeName(tagPoint.Amplitude));
                    XmlHelper.AddElement(markerData, "PulseLength", XmlConvert.EncodeName(tagPoint.PulseLength));
                }

            }
        }

        #endregion

        #region compression methods
        /// <summary>
        /// Encodes the text as UTF-8, GZip-compresses it into a MemoryStream and returns the bytes
        /// as Base64 so they can sit in XML element text; Decompress reverses each step.
        /// </summary>
        private static string Compress(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);

            MemoryStream ms = new MemoryStream();
            // leaveOpen true keeps ms usable after the GZipStream is disposed. Closing the
            // GZipStream first writes its final block and footer, so ms holds the complete stream
            // before it is read.
            using (System.IO.Compression.GZipStream zip =
                new System.IO.Compression.GZipStream(ms,
                    System.IO.Compression.CompressionMode.Compress, true)) {
                zip.Write(data, 0, data.Length);
                zip.Close();
            }
            // Writing left the position at the end, so it is reset to 0 before the whole buffer is
            // read from the start.
            ms.Position = 0;

            byte[] compressed = new byte[ms.Length];
            ms.Read(compressed, 0, compressed.Length);

            return Convert.ToBase64String(compressed);
        }

        /// <summary>
        /// Base64-decodes the text, GZip-decompresses it and reads the result to the end as a
        /// string; StreamReader decodes UTF-8 by default, which matches Compress. Text that is not
        /// valid Base64 or not GZip data throws.
        /// </summary>
        private static string Decompress(string text)
        {
            using (System.IO.Compression.GZipStream zip =
                new System.IO.Compression.GZipStream(new MemoryStream(
                    Convert.FromBase64String(text)),
                    System.IO.Compression.CompressionMode.Decompress)) {
                using (StreamReader sr = new StreamReader(zip)) {
                    string ret = sr.ReadToEnd();
                    zip.Close();
                    return ret;
                }
            }
        }
        #endregion

    }
}
