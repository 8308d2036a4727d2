/*
 * Holds tympanometry results for ETF1 tests as a fixed set of three TympanometryTestDataLine
 * objects per ear; these are created once and then cleared and refilled rather than replaced.
 * LoadFromXML clears both ears, checks that the element is a Test node, takes the test type from
 * the first child of Settings/TypeSettings and loads the settings. It then hands each Measured
 * record of an ear to the next line of that ear. SaveToXML writes Data, then TestName and
 * Settings, and gives each selected line its own Measured element under RecordedData. Each line
 * reads and writes its own details.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Titan.Suite.Impedance.ImpTestView;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using System.Xml;
using System.Numerics;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    public class ETF1TestData : TestData
    {
        // Lists
        List<TympanometryTestDataLine> leftTympTestDataLineList;
        List<TympanometryTestDataLine> rightTympTestDataLineList;

        /// <summary>
        /// Creates exactly three lines per ear, each tagged with its ear; ClearTestDataLines uses
        /// indexes 0 to 2 and so needs at least three lines in each list.
        /// </summary>
        public ETF1TestData()
            :base()
        {
            leftTympTestDataLineList = new List<TympanometryTestDataLine>();
            rightTympTestDataLineList = new List<TympanometryTestDataLine>();

            for (int i = 0; i < 3; i++) {
                TympanometryTestDataLine single = new TympanometryTestDataLine();
                single.earSide = EarSide.Left;
                leftTympTestDataLineList.Add(single);
                single = new TympanometryTestDataLine();
                single.earSide = EarSide.Right;
                rightTympTestDataLineList.Add(single);
            }
        }
           

        #region accessors
        public List<TympanometryTestDataLine> LeftTympTestDataLineList
        {
            get { return leftTympTestDataLineList; }
            set { leftTympTestDataLineList = value; }
        }
        public List<TympanometryTestDataLine> RightTympTestDataLineList
        {
            get { return rightTympTestDataLineList; }
            set { rightTympTestDataLineList = value; }
        }
        #endregion

        #region main methods
        /// <summary>
        /// subTestIndex picks one of the ear's lines, from 0 to Count-1 (0 to 2 after
        /// construction); outside that range the List indexer throws ArgumentOutOfRangeException.
        /// Any side other than Left returns a right line.
        /// </summary>
        public TympanometryTestDataLine GetTestDataLine(EarSide earSide, int subTestIndex)
        {
            if (earSide == EarSide.Left)
                return LeftTympTestDataLineList[subTestIndex];
            else
                return RightTympTestDataLineList[subTestIndex];
        }

        /// <summary>
        /// Resets the first three lines of one ear in place: clears the result data, sets
        /// EarChannelVolume to NaN, then calls the line's own ClearData. The lines stay in the
        /// list, so indexes stay valid.
        /// </summary>
        public void ClearTestDataLines(EarSide earSide)
        {
            for (int i = 0; i < 3; i++) {

                if (earSide == EarSide.Left) {
                    leftTympTestDataLineList[i].ResultData.ClearResultData();
                    leftTympTestDataLineList[i].EarChannelVolume = double.NaN;
                    leftTympTestDataLineList[i].ClearData();
                }
                else {
                    rightTympTestDataLineList[i].ResultData.ClearResultData();
                    rightTympTestDataLineList[i].EarChannelVolume = double.NaN;
                    rightTympTestDataLineList[i].ClearData();
                }
            }
        }

        /// <summary>
        /// Calls the base ClearAll first, then clears each ear only if its list is not null.
        /// </summary>
        public override void ClearAll()
        {
            base.ClearAll();

            if (leftTympTestDataLineList != null)
                ClearTestDataLines(EarSide.Left);

            if (rightTympTestDataLineList != null)
                ClearTestDataLines(EarSide.Right);
        }


        /// <summary>
        /// Returns true once any of the ear's lines holds at least one point, otherwise false; any
        /// side other than Left checks the right lines.
        /// </summary>
        public override bool HasData(EarSide side)
        {
            if (side == EarSide.Left) {
                foreach (TympanometryTestDataLine linedata in leftTympTestDataLineList) {
                    if (linedata.ResultData.DataList.Count > 0)
                        return true;
                }
            }
            else {
                foreach (TympanometryTestDataLine linedata in rightTympTestDataLineList) {
                    if (linedata.ResultData.DataList.Count > 0)
                        return true;
                }
            }
            return false;
        }
        #endregion

        #region export methods
        public override void LoadFromXML(XmlElement element)
        {
            // Both ears are cleared before the element is checked, so an element rejected below
            // still leaves every line cleared.
            ClearTestDataLines(EarSide.Left);
            ClearTestDataLines(EarSide.Right);

            if (element == null || element.Name != "Test")
                throw new ArgumentException("element does not corectly represent a set of etf1 testdata");

            // The test type is the name of the first element under Settings/TypeSettings, which is
            // the element SaveToXML names with Testtype.ToString(); Enum.Parse throws
            // ArgumentException if that name is not a TestType member.
            Testtype = (TestType)Enum.Parse(typeof(TestType),
                XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/*[1]").Name);

            // An existing settings object is reused and reloaded; a new one is made only when none
            // is set.
            if (testSettings == null)
                testSettings = new ETF1Settings();

            testSettings.LoadFromXML(element);

            XmlNodeList leftNodeList = XmlHelper.SelectNodes(element, "Data/RecordedData/Measured[ns:EarSide='Left']");
            int index = 0;
            foreach (XmlElement single in leftNodeList) {
                if (index >= leftTympTestDataLineList.Count)
                    break;

                leftTympTestDataLineList[index++].LoadFromXML(single);
            }

            XmlNodeList rightNodeList = XmlHelper.SelectNodes(element, "Data/RecordedData/Measured[ns:EarSide='Right']");
            index = 0;
            foreach (XmlElement single in rightNodeList) {
                if (index >= rightTympTestDataLineList.Count)
                    break;

                rightTympTestDataLineList[index++].LoadFromXML(single);
            }
        }

        /// <summary>
        /// Data is added before TestName and Settings, so it comes first among these children of
        /// parent.
        /// </summary>
        public override void SaveToXML(XmlElement parent)
        {
            XmlElement dataElement = XmlHelper.AddElement(parent, "Data");

            XmlElement recordedDataNode = null;
            // RecordedData is made only when any sub-test of either ear has points.
            if (HasData(EarSide.Left) ||
                HasData(EarSide.Right))
                recordedDataNode = XmlHelper.AddElement(dataElement, "RecordedData");

            // Without settings or a test view, only an empty TestName is written and no Settings
            // block, so RecordedData gets no settings copy either.
            if (testSettings != null && testSettings.testView != null) {
                XmlHelper.AddElement(parent, "TestName", testSettings.TestName);
                // Settings
                XmlElement settingsElement = XmlHelper.AddElement(parent, "Settings");

                XmlElement typeSettings = XmlHelper.AddElement(settingsElement, "TypeSettings");

                XmlElement settingsNode = XmlHelper.AddElement(typeSettings, testSettings.Testtype.ToString());
                testSettings.SaveSettingsToXML(settingsNode);

                if (recordedDataNode != null)
                    recordedDataNode.AppendChild(settingsElement.Clone());

            }
            else
                XmlHelper.AddElement(parent, "TestName", "");            

            // Only lines whose IsSelected() returns true are written, each into its own Measured
            // element, left lines before right lines.
            if (recordedDataNode != null) {
                foreach (TympanometryTestDataLine testDataLine in leftTympTestDataLineList) {
                    if (testDataLine.IsSelected()) {
                        XmlElement lineElement = XmlHelper.AddElement(recordedDataNode, "Measured");
                        testDataLine.SaveToXML(lineElement);
                    }
                }

                foreach (TympanometryTestDataLine testDataLine in rightTympTestDataLineList) {
                    if (testDataLine.IsSelected()) {
                        XmlElement lineElement = XmlHelper.AddElement(recordedDataNode, "Measured");
                        testDataLine.SaveToXML(lineElement);
                    }
                }
            }
        }
        #endregion
    }
}
