using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using SoltaRia.DependenciesCloned.XmlTools;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    /// <summary>
    /// A tympanogram curve: the unit pair, the point count and a fixed block of MaxPoints points
    /// (4 + 2 + 250 * 6 = 1506 bytes). Longer curves are thinned evenly to MaxPoints points.
    /// </summary>
    class TComplCrv : ISizeOf
    {
        /// <summary>
        /// Points the record has room for.
        /// </summary>
        public const int MaxPoints = 250;

        private TComplUnit unit = new TComplUnit();
        private readonly List<TComplPoint> points = new List<TComplPoint>();

        public int Count
        {
            get { return points.Count; }
        }

        public IList<TComplPoint> Points
        {
            get { return points; }
        }

        public TComplUnit Unit
        {
            get { return unit; }
        }

        public int Size
        {
            get { return unit.Size + 2 + MaxPoints * new TComplPoint().Size; }
        }

        public bool IsValid()
        {
            return unit.IsValid() && points.Count > 0;
        }

        /// <summary>
        /// Reads the XYZData points (X pressure in daPa, Y admittance in mmho, Z phase in degrees).
        /// </summary>
        internal void LoadFromXML(XmlNodeList measPoints)
        {
            var xyzPoints = new List<XYZPoint>();
            foreach (XmlNode node in measPoints)
            {
                xyzPoints.Add(new XYZPoint(
                    ReadDouble(node, "X"),
                    ReadDouble(node, "Y"),
                    ReadDouble(node, "Z")));
            }

            BuildFromXYZPoints(xyzPoints);
        }

        /// <summary>
        /// Takes the points in their order, in millimho.
        /// </summary>
        internal void BuildFromXYZPoints(List<XYZPoint> xyzPoints)
        {
            points.Clear();
            unit = new TComplUnit(EUnit.milli_mho, EUnit.milli_mho);
            foreach (XYZPoint point in Thin(xyzPoints, MaxPoints))
            {
                points.Add(point.ComplPoint);
            }
        }

        internal void WriteToBlob(BinaryWriter bw)
        {
            unit.WriteToBlob(bw);
            bw.Write((short)points.Count);
            for (int i = 0; i < MaxPoints; i++)
            {
                (i < points.Count ? points[i] : new TComplPoint()).WriteToBlob(bw);
            }
        }

        internal void ReadFromBlob(BinaryReader br)
        {
            unit.ReadFromBlob(br);
            int count = br.ReadInt16();
            points.Clear();
            for (int i = 0; i < MaxPoints; i++)
            {
                var point = new TComplPoint();
                point.ReadFromBlob(br);
                if (i < count)
                {
                    points.Add(point);
                }
            }
        }

        public override string ToString()
        {
            var text = new StringBuilder();
            foreach (TComplPoint point in points)
            {
                text.Append(point).Append('\n');
            }

            return text.ToString();
        }

        /// <summary>
        /// At most max items, spread evenly over the list and keeping its first and last item.
        /// </summary>
        internal static List<T> Thin<T>(IList<T> items, int max)
        {
            if (items.Count <= max)
            {
                return new List<T>(items);
            }

            var thinned = new List<T>(max);
            for (int i = 0; i < max; i++)
            {
                thinned.Add(items[(int)((long)i * (items.Count - 1) / (max - 1))]);
            }

            return thinned;
        }

        private static double ReadDouble(XmlNode node, string name)
        {
            XmlElement element = XmlHelper.SelectSingleNode(node, name);
            if (element == null || !double.TryParse(element.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
            {
                return NoahDefinitions.UndefInt;
            }

            return value;
        }
    }
}
