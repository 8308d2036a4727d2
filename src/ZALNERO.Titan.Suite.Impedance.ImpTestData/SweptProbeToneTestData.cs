using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using System;
using System.Collections.Generic;
using System.Xml;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    public class SweptProbeToneTestData : TestData
    {

        /// <summary>
        /// Both lists hold three entries, and every accessor and loop in this class relies on that
        /// count.
        /// </summary>
        private List<TympanometryTestDataLine> leftTestDataLineList;
        private List<TympanometryTestDataLine> rightTestDataLineList;

        public SweptProbeToneTestData()
            : base()
        {
            leftTestDataLineList = new List<TympanometryTestDataLine>();

            rightTestDataLineList = new List<TympanometryTestDataLine>();

            // Each line starts with its ear side set, so a side-specific lookup works before any
            // XML has been loaded.
            for (int i = 0; i < 3; i++)
            {
                TympanometryTestDataLine dataLineLeft = new TympanometryTestDataLine();
                dataLineLeft.earSide = EarSide.ES_Left;
                leftTestDataLineList.Add(dataLineLeft);

                TympanometryTestDataLine dataLineRight = new TympanometryTestDataLine();
                dataLineRight.earSide = EarSide.ES_Right;
                rightTestDataLineList.Add(dataLineRight);
            }
        }

        /// <summary>
        /// subIndex must be 0 to 2, or the list indexer throws ArgumentOutOfRangeException. Any
        /// side other than ES_Left returns a right line.
        /// </summary>
        public TympanometryTestDataLine GetTestDataLine(int subIndex, EarSide earSide)
        {
            if (earSide == EarSide.ES_Left)
                return leftTestDataLineList[subIndex];
            return rightTestDataLineList[subIndex];
        }

        public TympanometryTestDataLine GetTestDataLine(bool isPreTest, EarSide earSide)
        {
            int index = 0;
            if(isPreTest == false)
                index = 2;

            if (earSide == EarSide.ES_Left)
                return leftTestDataLineList[index];
            return rightTestDataLineList[index];
        }

        /// <summary>
        /// Empties the point lists of the three lines of one side but keeps the line objects and
        /// their ear side.
        /// </summary>
        public void ClearTestDataLine(EarSide earSide)
        {
            for (int i = 0; i < 3; i++)
            {
                if (earSide == EarSide.ES_Left)
                    leftTestDataLineList[i].ResultData.DataList.Clear();
                else
                    rightTestDataLineList[i].ResultData.DataList.Clear();
            }
        }


        /// <summary>
        /// Scans the left lines, then the right lines, and returns true at the first line holding
        /// at least one point, so one point on either ear gives true for any side passed in.
        /// </summary>
        public override bool HasData(EarSide side)
        {
            foreach(TympanometryTestDataLine tdLeftLine in leftTestDataLineList)
            {
                if(tdLeftLine.ResultData.DataList.Count > 0)
                {
                    return true;
                }
            }

            foreach (TympanometryTestDataLine tdRightLine in rightTestDataLineList)
            {
                if (tdRightLine.ResultData.DataList.Count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        public override void LoadFromXML(XmlElement element)
        {
            // Clearing happens before the element checks, so even a rejected element leaves all
            // six lines empty.
            ClearTestDataLine(EarSide.ES_Left);
            ClearTestDataLine(EarSide.ES_Right);

            if (element == null || element.Name != "Test")
                throw new ArgumentException("element is not a valid swept probe test.");

            // SweptProbeTone node

            Testtype = (TestType)Convert.ToInt32(element.GetAttribute("Type"));

            if (testSettings == null)
                testSettings = new SweptProbeToneSettings();
            XmlElement settingsElement = XmlHelper.SelectSingleNode(element, "Settings");
            testSettings.LoadFromXML(XmlHelper.SelectSingleNode(settingsElement, "Test"));


            XmlElement leftDataElement = XmlHelper.SelectSingleNode(element, "LeftData");

            int index = 0;
            foreach (XmlNode node in leftDataElement)
            {
                leftTestDataLineList[index++].LoadFromXML((XmlElement)node);
            }

            XmlElement rightDataElement = XmlHelper.SelectSingleNode(element, "RightData");

            index = 0;
            // A missing RightData element leaves the right lines empty from the clear above.
            if (rightDataElement != null)
            {
                foreach (XmlNode node in rightDataElement)
                {
                    rightTestDataLineList[index++].LoadFromXML((XmlElement)node);
                }
            }
        }

        /// <summary>
        /// The type is written as its integer value, the form LoadFromXML converts back with
        /// Convert.ToInt32.
        /// </summary>
        public override void SaveToXML(XmlElement parent)
        {
            XmlElement testElement = XmlHelper.AddElement(parent, "Test");
            XmlHelper.AddAttribute(testElement, "Type", Convert.ToInt32(Testtype).ToString());

            XmlElement settingsElement = XmlHelper.AddElement(testElement, "Settings");

            // Settings are written only when both the settings object and its testView exist;
            // otherwise the Settings element stays empty.
            if (testSettings != null && testSettings.testView != null)
                testSettings.SaveToXML(settingsElement);

            XmlElement leftElement = XmlHelper.AddElement(testElement, "LeftData");
            // Every line is written, empty or not, so a reload sees three Measured children per
            // side and refills them in the same order.
            foreach(TympanometryTestDataLine tdLine in leftTestDataLineList)
            {
                tdLine.SaveToXML(XmlHelper.AddElement(leftElement, "Measured"));
            }

            XmlElement rightElement = XmlHelper.AddElement(testElement, "RightData");
            foreach (TympanometryTestDataLine tdLine in rightTestDataLineList)
            {
                tdLine.SaveToXML(XmlHelper.AddElement(rightElement, "Measured"));
            }
        }
    }
}
