/*
 * Converts an old ABRIS result document into a new SaData document. Convert first calls ReadOld,
 * which fills the instance fields from the input: the pass flags, intensity, equipment, report
 * text, graph flags and the per-ear point lists. It then creates the new document and calls
 * SaveToXML, which reads those same fields back through SaveProtocolToXML, SaveElectrodes,
 * ConvertReport, GetResultString and GetTransducer. The point lists are only ever appended to and
 * never cleared, so a second Convert on the same instance adds its points after those of the
 * first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using ZALNERO.Common.XmlTools;
using Zalnero.DataConverter.ClonedDependencies.GeneralSuiteAndModulesInterfaces;

namespace Zalnero.DataConverter.Abris
{
    internal class AbrisLegacyDataConverter : ILegacyDataConverter
    {
        /// <summary>
        /// Testname is written as the module name and the protocol name, and it is also used as an
        /// element name under Measured and under TypeSettings.
        /// </summary>
        private const string Testname = "ABRIS";
        private const int TimeOutSec = 119;
        private const int ResidualNoiseLimit = 0;
        /// <summary>
        /// Each list holds one ear's points. X is the running sample index from ReadData and Y is
        /// the parsed value; an ear is written only when its list holds two or more points.
        /// </summary>
        private readonly List<XYPoint> leftHiOrBoth = new List<XYPoint>();
        private readonly List<XYPoint> rightHiOrBoth = new List<XYPoint>();
        private string report = "";
        /// <summary>
        /// The default 40 is replaced by ReadOld's INTENSITY attribute. XmlConvert.ToInt32 throws
        /// on a missing or non-integer value, and ReadOld then returns false.
        /// </summary>
        private int intensity = 40;
        private bool passLeft;
        private bool passRight;

        /// <summary>
        /// ReadOld sets both curve flags from the GRAPH attribute before any other field is read.
        /// </summary>
        private bool showEEGAsCurve = true;
        private bool showDetectionAsCurve = true;
        private string equipment = "";
        /// <summary>
        /// Marked is written as the protocol's Region text through ToString.
        /// </summary>
        private const RegionCode Marked = RegionCode.Undefined;

        /// <summary>
        /// Builds Session with its platform, dates, module, settings and protocol, then one
        /// Measured block for each ear that has at least two points. The right ear is always
        /// written before the left.
        /// </summary>
        private void SaveToXML(XmlElement outputRoot, DateTime createDate)
        {
            var session = XmlHelper.AddElement(outputRoot, "Session");
            XmlElement xmlElem;
            XmlElement xmlElem2;
            XmlElement xmlElem3;

            xmlElem = XmlHelper.AddElement(session, "Platform", "Eclipse");
            xmlElem.SetAttribute("FirmwareVersion", "Unknown");
            // Created and Changed get the same formatted timestamp. The seconds are kept, but any
            // fraction of a second is dropped by the format.
            var created = XmlConvert.ToString(createDate, "yyyy-MM-ddTHH:mm:ss");

            XmlHelper.AddElement(session, "Created", created);
            XmlHelper.AddElement(session, "Changed", created);
            xmlElem = XmlHelper.AddElement(session, "Module", Testname);
            xmlElem.SetAttribute("Version", "1.xx");
            XmlHelper.AddElement(session, "ProtocolName", Testname);

            var sessionSettings = XmlHelper.AddElement(session, "Settings");
            // The plain report text is placed in the element first, because ConvertReport reads it
            // from InnerText and then replaces it with Base64.
            xmlElem = XmlHelper.AddElement(sessionSettings, "Report", report);
            ConvertReport(ref xmlElem);
            // A fresh Guid is made on every call, so converting the same input twice gives output
            // that differs here.
            XmlHelper.AddElement(sessionSettings, "Guid", Guid.NewGuid().ToString());
            xmlElem2 = XmlHelper.AddElement(sessionSettings, "Settings");
            SaveProtocolToXML(xmlElem2);

            var testElement = XmlHelper.AddElement(session, "Test");
            XmlHelper.AddElement(testElement, "TestName", "OLD ABRIS");

            var recordedData = XmlHelper.AddElement(testElement, "Data");
            var rData = XmlHelper.AddElement(recordedData, "RecordedData");
            xmlElem3 = XmlHelper.AddElement(rData, "Settings");
            SaveElectrodes(xmlElem3);

            // The test is Count > 1, so an ear whose data was just "55" (one point) is left out
            // entirely.
            if (rightHiOrBoth.Count > 1)
            {
                xmlElem2 = XmlHelper.AddElement(rData, "Measured");
                var testnameDump = XmlHelper.AddElement(xmlElem2, Testname);
                XmlHelper.AddElement(testnameDump, "EarSide", "Right");
                var elekStatB = XmlHelper.AddElement(testnameDump, "ElectrodeStatusBefore");
                // The four impedances before and after are always the placeholder -1, since the
                // old format carries no electrode status.
                XmlHelper.AddElement(elekStatB, "Imp1", "-1");
                XmlHelper.AddElement(elekStatB, "Imp2", "-1");
                XmlHelper.AddElement(elekStatB, "Imp3", "-1");
                XmlHelper.AddElement(elekStatB, "Imp4", "-1");
                var elekStatA = XmlHelper.AddElement(testnameDump, "ElectrodeStatusAfter");
                XmlHelper.AddElement(elekStatA, "Imp1", "-1");
                XmlHelper.AddElement(elekStatA, "Imp2", "-1");
                XmlHelper.AddElement(elekStatA, "Imp3", "-1");
                XmlHelper.AddElement(elekStatA, "Imp4", "-1");

                var HiOrBoth = XmlHelper.AddElement(testnameDump, "HiOrBoth");
                XmlHelper.AddAttribute(HiOrBoth, "Result", GetResultString(EarSide.Right));
                // Time is written with p.X.ToString() in the current culture, while Percent uses
                // the invariant culture, so a fraction in Percent always uses a dot.
                foreach (var p in rightHiOrBoth)
                {
                    var point = XmlHelper.AddElement(HiOrBoth, "Point");
                    XmlHelper.AddElement(point, "Time", p.X.ToString());
                    XmlHelper.AddElement(point, "Percent",
                        p.Y.ToString(CultureInfo.InvariantCulture));
                }

                // The Low part, the residual noise and the transducer are filled with fixed
                // placeholders or mapped values, not with measured data.
                var ress = XmlHelper.AddElement(testnameDump, "Low");
                XmlHelper.AddAttribute(ress, "Result", "NOT_USED");
                XmlHelper.AddElement(testnameDump, "ResidualNoise", "-1");
                XmlHelper.AddElement(testnameDump, "Transducer", GetTransducer(equipment));
            }

            // Same layout as the right-ear block above, but reading leftHiOrBoth and passLeft.
            if (leftHiOrBoth.Count > 1)
            {
                xmlElem2 = XmlHelper.AddElement(rData, "Measured");
                var testnameDump = XmlHelper.AddElement(xmlElem2, Testname);
                XmlHelper.AddElement(testnameDump, "EarSide", "Left");
                var elekStatB = XmlHelper.AddElement(testnameDump, "ElectrodeStatusBefore");
                XmlHelper.AddElement(elekStatB, "Imp1", "-1");
                XmlHelper.AddElement(elekStatB, "Imp2", "-1");
                XmlHelper.AddElement(elekStatB, "Imp3", "-1");
                XmlHelper.AddElement(elekStatB, "Imp4", "-1");
                var elekStatA = XmlHelper.AddElement(testnameDump, "ElectrodeStatusAfter");
                XmlHelper.AddElement(elekStatA, "Imp1", "-1");
                XmlHelper.AddElement(elekStatA, "Imp2", "-1");
                XmlHelper.AddElement(elekStatA, "Imp3", "-1");
                XmlHelper.AddElement(elekStatA, "Imp4", "-1");


                var HiOrBoth = XmlHelper.AddElement(testnameDump, "HiOrBoth");
                XmlHelper.AddAttribute(HiOrBoth, "Result", GetResultString(EarSide.Left));
                foreach (var p in leftHiOrBoth)
                {
                    var point = XmlHelper.AddElement(HiOrBoth, "Point");
                    XmlHelper.AddElement(point, "Time", p.X.ToString());
                    XmlHelper.AddElement(point, "Percent",
                        p.Y.ToString(CultureInfo.InvariantCulture));
                }

                var ress = XmlHelper.AddElement(testnameDump, "Low");
                XmlHelper.AddAttribute(ress, "Result", "NOT_USED");
                XmlHelper.AddElement(testnameDump, "ResidualNoise", "-1");
                XmlHelper.AddElement(testnameDump, "Transducer", GetTransducer(equipment));
            }
        }

        /// <summary>
        /// Expects the root's first three child nodes to be the settings, the first result and an
        /// optional second result. XmlNodeList indexing returns null past the end. A non-element
        /// child fails the cast and a missing settings node causes a null dereference; both end in
        /// the catch and return false.
        /// </summary>
        private bool ReadOld(XmlDocument oldDoc)
        {
            try
            {
                var root = oldDoc.DocumentElement;
                if (root != null)
                {
                    var nodes = root.ChildNodes;
                    var settingsE = (XmlElement)nodes[0];
                    var resultE = (XmlElement)nodes[1];
                    var result2E = (XmlElement)nodes[2];

                    // Only GRAPH="ADVANCED" turns both curve flags on. Any other value, or no
                    // attribute at all, turns them off.
                    showDetectionAsCurve = settingsE.GetAttribute("GRAPH") == "ADVANCED";
                    showEEGAsCurve = showDetectionAsCurve;

                    // A document with no result element is rejected, and Convert then throws.
                    if (resultE == null)
                    {
                        return false;
                    }

                    // If EAR is not recognised, neither pass flag is set and no points are stored.
                    // Intensity, equipment and the report are still read.
                    var earside = GetEarSide(resultE.GetAttribute("EAR"));
                    if (earside == EarSide.Left)
                    {
                        passLeft = true;
                        // A result counts as passed unless PASSED is exactly "NO".
                        if (resultE.GetAttribute("PASSED") == "NO")
                            passLeft = false;
                    }
                    else if (earside == EarSide.Right)
                    {
                        passRight = true;
                        if (resultE.GetAttribute("PASSED") == "NO")
                            passRight = false;
                    }

                    var intstr = resultE.GetAttribute("INTENSITY");
                    intensity = XmlConvert.ToInt32(intstr);
                    equipment = resultE.GetAttribute("EQUIPMENT");


                    // The result's first child gives the report text and the second the
                    // space-separated data. A missing second child causes a null dereference,
                    // which is caught and returns false.
                    nodes = resultE.ChildNodes;
                    report = nodes[0].InnerText;
                    var data = nodes[1].InnerText;
                    if (earside == EarSide.Left) ReadData(data, leftHiOrBoth);
                    if (earside == EarSide.Right) ReadData(data, rightHiOrBoth);

                    // The second result is optional, so a one-ear file succeeds here.
                    if (result2E == null)
                        return true;

                    // If the second result names the same ear as the first, its pass flag
                    // overwrites the earlier one. Its points are appended to the same list with X
                    // starting again from 0.
                    earside = GetEarSide(result2E.GetAttribute("EAR"));
                    if (earside == EarSide.Left)
                    {
                        passLeft = true;
                        if (result2E.GetAttribute("PASSED") == "NO")
                            passLeft = false;
                    }
                    else if (earside == EarSide.Right)
                    {
                        passRight = true;
                        if (result2E.GetAttribute("PASSED") == "NO")
                            passRight = false;
                    }


                    nodes = result2E.ChildNodes;
                    // The second report is appended directly to the first, with no separator.
                    report += nodes[0].InnerText;
                    data = nodes[1].InnerText;
                    if (earside == EarSide.Left) ReadData(data, leftHiOrBoth);
                    if (earside == EarSide.Right) ReadData(data, rightHiOrBoth);
                }
            }
            catch (Exception)
            {
                // Any parsing failure returns false, even if some fields were already set.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes empty image and coordinate placeholders for the four electrodes.
        /// </summary>
        private void SaveElectrodes(XmlElement parent)
        {
            var elecPositions = XmlHelper.AddElement(parent, "ElectrodePositions");
            XmlHelper.AddElement(elecPositions, "Image", "");
            var coord1 = XmlHelper.AddElement(elecPositions, "Coord1");
            XmlHelper.AddElement(coord1, "X", "");
            XmlHelper.AddElement(coord1, "Y", "");
            var coord2 = XmlHelper.AddElement(elecPositions, "Coord2");
            XmlHelper.AddElement(coord2, "X", "");
            XmlHelper.AddElement(coord2, "Y", "");
            var coord3 = XmlHelper.AddElement(elecPositions, "Coord3");
            XmlHelper.AddElement(coord3, "X", "");
            XmlHelper.AddElement(coord3, "Y", "");
            var coord4 = XmlHelper.AddElement(elecPositions, "Coord4");
            XmlHelper.AddElement(coord4, "X", "");
            XmlHelper.AddElement(coord4, "Y", "");
        }

        /// <summary>
        /// Wraps the element's current text in a fixed MIME header and an HTML body, then replaces
        /// the text with the Base64 form of the UTF-8 bytes. The report text goes into the body
        /// unchanged.
        /// </summary>
        private void ConvertReport(ref XmlElement inElem)
        {
            var html = "MIME-Version: 1.0\n" +
                       "Date: Thu, 26 Jun 2008 09:40:45 +0200\n" +
                       "Content-Type: text/html;\n" +
                       "charset=\"utf-8\"\n" +
                       "Content-Transfer-Encoding: quoted-printable\n" +
                       "\n" +
                       "<html><head><META http-equiv=3D\"Content-Type\" content=3D\"text/html;chars=et=3Dutf-8\"></head><body>" +
                       inElem.InnerText + "</body></html>";
            inElem.InnerText = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(html));
        }

        /// <summary>
        /// Writes the protocol block from fixed values and the fields set by ReadOld. Each call
        /// makes its own protocol guid, separate from the session guid.
        /// </summary>
        private void SaveProtocolToXML(XmlElement parent)
        {
            var protocolGuid = Guid.NewGuid().ToString();

            XmlHelper.AddAttribute(parent, "Version", "1");
            var protocol = XmlHelper.AddElement(parent, "Protocol");
            var protocolName = XmlHelper.AddElement(protocol, "ProtocolName", Testname);
            XmlHelper.AddAttribute(protocolName, "guid", protocolGuid);
            XmlHelper.AddElement(protocol, "Region", Marked.ToString());
            var parameters = XmlHelper.AddElement(protocol, "Settings");
            XmlHelper.AddElement(parameters, "ReadOnly", "false");
            XmlHelper.AddElement(parameters, "PrintTemplateID", "");
            var test = XmlHelper.AddElement(protocol, "Test");
            XmlHelper.AddElement(test, "TestName", Testname);
            var testSettings = XmlHelper.AddElement(test, "Settings");

            var typeSettings = XmlHelper.AddElement(testSettings, "TypeSettings");
            var testnameSettings = XmlHelper.AddElement(typeSettings, Testname);
            XmlHelper.AddElement(testnameSettings, "Stimulitype", "CLICK");
            // Intensity comes from ReadOld, or is 40 if the input never set it.
            XmlHelper.AddElement(testnameSettings, "Intensity", intensity.ToString());
            XmlHelper.AddElement(testnameSettings, "UseAGC", "false");
            XmlHelper.AddElement(testnameSettings, "InputLevel", XmlConvert.ToString(0));
            XmlHelper.AddElement(testnameSettings, "AllowInputLevelChange", "false");
            XmlHelper.AddElement(testnameSettings, "UseWeighting", "false");
            XmlHelper.AddElement(testnameSettings, "TestSimultaniously", "false");
            XmlHelper.AddElement(testnameSettings, "AutoStart", "false");
            XmlHelper.AddElement(testnameSettings, "TimeOutSec", TimeOutSec.ToString());
            XmlHelper.AddElement(testnameSettings, "ResidualNoise",
                ResidualNoiseLimit.ToString());
            // bool.ToString gives "True" or "False", and ToLower turns these into the lower-case
            // "true" or "false".
            XmlHelper.AddElement(testnameSettings, "ShowEEGAsCurve", showEEGAsCurve.ToString().ToLower());
            XmlHelper.AddElement(testnameSettings, "ShowDetectionAsCurve",
                showDetectionAsCurve.ToString().ToLower());
        }

        /// <summary>
        /// Returns NOT_USED for an ear with at most one point, otherwise PASS or REFER from its
        /// flag. Any other side gives an empty string.
        /// </summary>
        private string GetResultString(EarSide side)
        {
            if (side == EarSide.Right)
            {
                if (rightHiOrBoth.Count <= 1)
                    return "NOT_USED";
                return passRight ? "PASS" : "REFER";
            }

            if (side == EarSide.Left)
            {
                if (leftHiOrBoth.Count <= 1)
                    return "NOT_USED";
                return passLeft ? "PASS" : "REFER";
            }

            return "";
        }

        /// <summary>
        /// Maps the old EQUIPMENT value: "TDH39" is kept, and "EAR3A", an empty value or anything
        /// else becomes "EarTone3A".
        /// </summary>
        private string GetTransducer(string oldStr)
        {
            switch (oldStr)
            {
                case "EAR3A":
                    return "EarTone3A";
                case "TDH39":
                    return "TDH39";
                default:
                    return "EarTone3A";
            }
        }

        /// <summary>
        /// The match is exact and case-sensitive over three spellings, so "right" or " R" gives
        /// Undefined.
        /// </summary>
        private EarSide GetEarSide(string s)
        {
            if (s == "RIGHT" || s == "Right" || s == "R")
                return EarSide.Right;
            if (s == "LEFT" || s == "Left" || s == "L")
                return EarSide.Left;
            return EarSide.Undefined;
        }

        private void ReadData(string data, List<XYPoint> list)
        {
            var tempStr = "";
            var time = 0;
            double percent;
            foreach (var c in data)
                if (c == ' ')
                {
                    percent = XmlConvert.ToDouble(tempStr);
                    list.Add(new XYPoint(time, percent));
                    time++;
                    tempStr = "";
                }
                else
                    tempStr += c;
            // A trailing space leaves tempStr empty, so no extra point is added. Without this
            // check the last value, which has no space after it, would be lost.
            if (tempStr.Trim() != "")
                list.Add(new XYPoint(time, XmlConvert.ToDouble(tempStr)));
        }


        /// <summary>
        /// Return converted xmldata
        /// </summary>
        public XmlDocument Convert(XmlDocument indoc, XmlDocument outdoc, DateTime createDate)
        {
            // Test for valid input
            // Expects no output document (nolonger supported)
            if (outdoc != null || ReadOld(indoc) == false)
            {
                // Reached both when an output document is passed in and when ReadOld rejects the
                // input.
                throw new Exception("Data is not supported for AbrisLegacyDataConverter");
            }

            // Create new SaData document. This is how results are stored from now on (read/write).
            var newDoc = XmlHelper.CreateDocument("SaData", "SaData.xsd", "2");

            // Convert old xml file to new SaData document.
            var indocver = XmlHelper.ReadValue(indoc.DocumentElement, "@Version", "1");
            // Writes into the new document's root, using the fields filled by ReadOld above.
            SaveToXML(newDoc.DocumentElement, createDate);
            return newDoc;
        }
    }
}
