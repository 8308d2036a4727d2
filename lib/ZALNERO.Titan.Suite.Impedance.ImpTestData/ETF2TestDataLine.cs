using System.Collections.Generic;
using System.Xml;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// One ear's result of the Eustachian tube function test for a perforated eardrum: the tympanogram
    /// line with the pressures at which the tube was found closed and open while the pressure rose.
    /// </summary>
    public class ETF2TestDataLine : TympanometryTestDataLine
    {
        public XYPointList TubeClosedList { get; } = new XYPointList();

        public XYPointList TubeOpenList { get; } = new XYPointList();

        public void addClosePoint(XYPoint point)
        {
            TubeClosedList.PointList.Add(point);
        }

        public void addOpenPoint(XYPoint point)
        {
            TubeOpenList.PointList.Add(point);
        }

        /// <summary>
        /// Reads the tympanogram line and then the closed and open points saved with it.
        /// </summary>
        public override void LoadFromXML(XmlElement element)
        {
            base.LoadFromXML(element);
            TubeClosedList.PointList.Clear();
            TubeOpenList.PointList.Clear();
            LoadPoints(element, "TubeClosed/XYData", TubeClosedList.PointList);
            LoadPoints(element, "TubeOpen/XYData", TubeOpenList.PointList);
        }

        /// <summary>
        /// Writes the tympanogram line and then the closed and open points under it.
        /// </summary>
        public override void SaveToXML(XmlElement parent)
        {
            base.SaveToXML(parent);
            SavePoints(XmlHelper.AddElement(parent, "TubeClosed"), TubeClosedList.PointList);
            SavePoints(XmlHelper.AddElement(parent, "TubeOpen"), TubeOpenList.PointList);
        }

        private static void LoadPoints(XmlElement element, string path, List<XYPoint> points)
        {
            foreach (XmlElement node in XmlHelper.SelectNodes(element, path))
            {
                points.Add(new XYPoint(XmlHelper.ReadValue(node, "X", 0.0), XmlHelper.ReadValue(node, "Y", 0.0)));
            }
        }

        private static void SavePoints(XmlElement parent, List<XYPoint> points)
        {
            foreach (XYPoint point in points)
            {
                XmlElement data = XmlHelper.AddElement(parent, "XYData");
                XmlHelper.AddElement(data, "X", XmlConvert.ToString(point.X));
                XmlHelper.AddElement(data, "Y", XmlConvert.ToString(point.Y));
            }
        }
    }
}
