/*
 * Holds tympanometry test results as a list of per-ear data lines plus five display flags, and
 * moves them to and from XML and to text export files. SaveToXML writes the selected lines, the
 * settings and the flags under Data/RecordedData, and LoadFromXML reads the flags back after the
 * base class has read the rest. SaveResearchData writes each line's pressure, compliance and phase
 * points to a file of its own, and GetPeakPressure looks up a line by ear.
 */
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    public class TympanometryTestData : TestData
    {
        private bool showY;
        private bool showG;
        private bool showB;
        private bool showCompensated;
        private bool maxY;

        /// <summary>
        /// Only showY and showCompensated start true and the other three flags start false; these
        /// values also remain when LoadFromXML finds no recorded data.
        /// </summary>
        public TympanometryTestData()
            : base()
        {
            showY = true;
            showCompensated = true;
        }

        /// <summary>
        /// Writes one file per data line into a fixed folder, overwriting any file of the same
        /// name, with an EAR_SIDE line followed by PRESSURE, COMPLIANCE and PHASE lines, each in
        /// the form name.FIELD = [v1, v2, ...];.
        /// </summary>
        public override void SaveResearchData(string dateString, SELDAVEX.Common.DatabaseInterface.IPatient client)
        {
            // en-US formatting keeps '.' as the decimal separator, so the ", " between values is
            // the only comma inside each list.
            CultureInfo culture = new CultureInfo("en-US");
            string research_data_folder = "c:\\WBT";

            DateTime date = DateTime.Now;

            for (int i = 0; i < GetTestDataLineList().Count; i++)
            {
                // The name is both the file name and the variable prefix inside the file, so ':'
                // and '-' from the date string become '_'; a dateString of "a-b:c" ends the name
                // with "a_b_c", while spaces are left as they are.
                string measurement_type = "Tymp_" + ((TympanometrySettings)GetTestSettings()).ProbeToneFrequency.ToString() + "_" + GetTestDataLine(i).earSide.ToString() + "_" + dateString;
                measurement_type = measurement_type.Replace(":", "_");
                measurement_type = measurement_type.Replace("-", "_");
                StreamWriter file = new System.IO.StreamWriter(research_data_folder + "\\File_" + measurement_type + ".m", false);

                int nPoints = GetTestDataLine(i).ResultData.DataList.Count;

                DateTime BirthDate = client.BirthDate;

                file.WriteLine(measurement_type + ".EAR_SIDE = '" + GetTestDataLine(i).earSide.ToString() + "'");
                file.Write(measurement_type + ".PRESSURE = [");
                // All points but the last are followed by ", "; the last closes the list. With
                // zero points, the list is written empty.
                for (int j = 0; j < nPoints - 1; j++)
                {
                    file.Write(GetTestDataLine(i).ResultData.DataList[j].X.ToString(culture) + ", ");
                }
                file.Write((nPoints > 0 ? GetTestDataLine(i).ResultData.DataList[nPoints - 1].X.ToString(culture) : "") + "];\n");

                file.Write(measurement_type + ".COMPLIANCE = [");
                for (int j = 0; j < nPoints - 1; j++)
                {
                    file.Write(GetTestDataLine(i).ResultData.DataList[j].Y.ToString(culture) + ", ");
                }
                file.Write((nPoints > 0 ? GetTestDataLine(i).ResultData.DataList[nPoints - 1].Y.ToString(culture) : "") + "];\n");

                file.Write(measurement_type + ".PHASE = [");
                for (int j = 0; j < nPoints - 1; j++)
                {
                    file.Write(GetTestDataLine(i).ResultData.GetPhase(j).ToString(culture) + ", ");
                }
                file.Write((nPoints > 0 ? GetTestDataLine(i).ResultData.GetPhase(nPoints - 1).ToString(culture) : "") + "];\n");
                file.Close();
            }
        }

        /// <summary>
        /// Without a Data/RecordedData node nothing is read, not even the base data, and all five
        /// flags keep their constructor values.
        /// </summary>
        public override void LoadFromXML(XmlElement element)
        {
            if (XmlHelper.SelectSingleNode(element, "Data/RecordedData") != null)
            {
                base.LoadFromXML(element);

                showY = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(element, "Data/RecordedData/Calculated/ShowY").InnerText);
                showG = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(element, "Data/RecordedData/Calculated/ShowG").InnerText);
                showB = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(element, "Data/RecordedData/Calculated/ShowB").InnerText);
                showCompensated = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(element, "Data/RecordedData/Calculated/ShowCompensated").InnerText);
                maxY = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(element, "Data/RecordedData/Calculated/MaxY").InnerText);
            }
        }

        /// <summary>
        /// Data/RecordedData is created first, so TestName and Settings follow Data under parent;
        /// the settings are then copied into RecordedData too, so they appear in both places.
        /// </summary>
        public override void SaveToXML(XmlElement parent)
        {
            XmlElement data = XmlHelper.AddElement(XmlHelper.AddElement(parent, "Data"), "RecordedData");
            int measuredNodeCounter = GetTestDataLineList().Count;
            if (testSettings != null && testSettings.testView != null)
            {
                XmlHelper.AddElement(parent, "TestName", testSettings.TestName);

                XmlElement settings = XmlHelper.AddElement(parent, "Settings");
                XmlElement setting = XmlHelper.AddElement(XmlHelper.AddElement(settings, "TypeSettings"), testSettings.Testtype.ToString());

                testSettings.SaveSettingsToXML(setting);
                data.AppendChild(settings.Clone());
            }
            else
            {
                XmlHelper.AddElement(parent, "TestName", "");
            }

            // One Measured element is written for each selected line, in list order.
            foreach (TympanometryTestDataLine tympData in GetTestDataLineList())
            {
                if (tympData.IsSelected() || measuredNodeCounter == 0)
                {
                    XmlElement tymp_measured = XmlHelper.AddElement(data, "Measured");
                    tympData.SaveToXML(tymp_measured);
                }
            }

            //save annull measurement
            if (measuredNodeCounter == 0)
            {
                // With no lines at all, a placeholder Measured element with origin NONE and the
                // right ear is written, so RecordedData still has one Measured child.
                XmlElement annul = XmlHelper.AddElement(data, "Measured");
                XmlHelper.AddElement(annul, "XYDataOrigin", "NONE");
                XmlHelper.AddElement(annul, "EarSide", EarSide.EarRight.ToString());
            }

            // Flags are written in lower case so that XmlConvert.ToBoolean in LoadFromXML can read
            // them back.
            XmlElement calculated = XmlHelper.AddElement(data, "Calculated");
            XmlHelper.AddElement(calculated, "ShowY", showY.ToString().ToLower());
            XmlHelper.AddElement(calculated, "ShowG", showG.ToString().ToLower());
            XmlHelper.AddElement(calculated, "ShowB", showB.ToString().ToLower());
            XmlHelper.AddElement(calculated, "ShowCompensated", showCompensated.ToString().ToLower());
            XmlHelper.AddElement(calculated, "MaxY", maxY.ToString().ToLower());
        }

        /// <summary>
        /// Returns the peak of the first line for the given ear, in list order, or NaN when no line
        /// has that ear; callers must test with double.IsNaN, since NaN never compares equal to
        /// anything.
        /// </summary>
        public double GetPeakPressure(EarSide side)
        {
            foreach (TympanometryTestDataLine line in this.GetTestDataLineList())
            {
                if (side == line.earSide)
                {
                    return line.PeakPressure;
                }
            }
            return Double.NaN;
        }

        public bool ShowY
        {
            get { return showY; }
            set { showY = value; }
        }

        public bool ShowG
        {
            get { return showG; }
            set { showG = value; }
        }

        public bool ShowB
        {
            get { return showB; }
            set { showB = value; }
        }

        public bool ShowCompensated
        {
            get { return showCompensated; }
            set { showCompensated = value; }
        }

        public bool MaxY
        {
            get { return maxY; }
            set { maxY = value; }
        }
    }
}
