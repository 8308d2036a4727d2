/*
 * Holds one measured curve for one ear: the ear side, a forced-start flag, and a ResultData of XY
 * points with optional per-point phase values. It is saved as a Measured element containing an
 * XYDataOrigin marker, the ear side name and a Measurement block of XYZData points. LoadFromXML
 * accepts only that shape, so the two methods must change together. The forced-start flag is not
 * part of this XML.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    public class TestDataLine : XmlInterface
    {
        public EarSide earSide;
        protected bool forcedstart;
        protected ResultData resultData = new ResultData();

        public TestDataLine()
        {
        }

        public ResultData ResultData { get => resultData; set => resultData = value; }
        public bool ForcedStart { get => forcedstart; set => forcedstart = value; }


        protected static List<double> DecodeXMLArray(string str, char separator)
        {
            List<double> convertedList = new List<double>();

            string value = "";
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == separator)
                {
                    convertedList.Add(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                    value = "";
                }
                else
                {
                    value += str[i];
                }
            }

            if (value.Length > 0)
            {
                convertedList.Add(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            }

            return convertedList;
        }

        public virtual void LoadFromXML(XmlElement element)
        {
            XmlElement originElement = XmlHelper.SelectSingleNode(element, "XYDataOrigin");

            // Rejects anything that is not a Measured element marked with the TestData origin.
            if ((element == null) || (element.Name != "Measured") || (originElement.InnerText != "TestData"))
                throw new ArgumentException("element is not present a valid dataline");

            earSide = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(element, "EarSide").InnerText);

            // Old points are cleared only after validation, so a rejected element leaves the
            // previous data in place.
            resultData.ClearResultData();

            XmlNodeList nodeList = XmlHelper.SelectNodes(element, "Measurement/XYZData");
            // Phase is read for every point as soon as any XYZData has a Z child, so in that case
            // each point must carry one.
            bool phaseFlag = XmlHelper.SelectSingleNode(element, "Measurement/XYZData/Z[1]") != null;
            XYPoint dataPoint = default(XYPoint);
            foreach (XmlElement node in nodeList)
            { 
                dataPoint.X =   XmlConvert.ToDouble(XmlHelper.SelectSingleNode(node, "X").InnerText);
                dataPoint.Y =   XmlConvert.ToDouble(XmlHelper.SelectSingleNode(node, "Y").InnerText);
                resultData.AddXYPoint(dataPoint);
                if (phaseFlag)
                    resultData.GetPhase().Add(XmlConvert.ToDouble(XmlHelper.SelectSingleNode(node, "Z").InnerText));
            }
        }

        public virtual void SaveToXML(XmlElement parent)
        {
            XmlHelper.AddElement(parent, "XYDataOrigin", "TestData");
            XmlHelper.AddElement(parent, "EarSide", earSide.ToString());

            // With no points, only the origin and ear side are written and no Measurement element,
            // which loads back as an empty curve.
            if (resultData.DataList.Count > 0)
            {
                XmlElement measureE = XmlHelper.AddElement(parent, "Measurement");

                // Phase values are matched to points by position, so the phase list must hold at
                // least as many entries as DataList.
                bool phaseFlag = (resultData.GetPhase().Count > 0);
                int cnt = 0;

                foreach (XYPoint dataPoint in resultData.DataList)
                {
                    //save float to xmlfile with at most 4 decimal digits
                    XmlElement point1 = XmlHelper.AddElement(measureE, "XYZData");

                    // Rounding and then XmlConvert keep the text culture-independent; 0.123456 is
                    // written as 0.1235.
                    XmlHelper.AddElement(point1, "X", XmlConvert.ToString(Math.Round(dataPoint.X, 4)));
                    XmlHelper.AddElement(point1, "Y", XmlConvert.ToString(Math.Round(dataPoint.Y, 4)));

                    if (phaseFlag)
                    {
                    XmlHelper.AddElement(point1, "Z", XmlConvert.ToString(Math.Round(resultData.GetPhase()[cnt], 4)));
                    cnt++;
                    }
                }
            }
        }
    }
}
