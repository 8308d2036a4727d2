/*
 * Builds the record of a Eustachian tube function test with perforated eardrum from the session's
 * first ETF2 measurement and writes or reads it in binary. The pressure curve and the lists of
 * opening and closing events are each thinned to their room with TComplCrv.Thin. The blob holds
 * the base conditions, then the three counts, then every slot of the curve, openings and closings.
 * Unused slots are written as empty points, so the record's size is fixed whatever the counts.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using SoltaRia.DependenciesCloned.XmlTools;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    /// <summary>
    /// Eustachian tube function with perforated eardrum: the pressure curve over time and the pressures
    /// at which the tube opened and closed (4 + 6 + 195 * 4 + 2 * 3 * 4 = 814 bytes).
    /// </summary>
    class TEtfPerfTest : TTyMeasCond
    {
        /// <summary>
        /// Curve points the record has room for.
        /// </summary>
        public const int MaxPoints = 195;

        /// <summary>
        /// Open and close events the record has room for.
        /// </summary>
        public const int MaxEvents = 3;

        private readonly List<TPressurePoint> curve = new List<TPressurePoint>();
        private readonly List<TPressurePoint> openings = new List<TPressurePoint>();
        private readonly List<TPressurePoint> closings = new List<TPressurePoint>();

        public IList<TPressurePoint> Curve
        {
            get { return curve; }
        }

        public IList<TPressurePoint> Openings
        {
            get { return openings; }
        }

        public IList<TPressurePoint> Closings
        {
            get { return closings; }
        }

        public override int Size
        {
            get
            {
                int pointSize = new TPressurePoint().Size;
                // Example with 4-byte pressure points: 3 * 2 + 195 * 4 + 2 * 3 * 4 = 6 + 780 + 24
                // = 810 bytes on top of the base size.
                return base.Size + 3 * 2 + MaxPoints * pointSize + 2 * MaxEvents * pointSize;
            }
        }

        /// <summary>
        /// Events alone do not make a valid test; at least one curve point is needed.
        /// </summary>
        public bool IsValid()
        {
            return curve.Count > 0;
        }

        /// <summary>
        /// Reads the session's first ETF2 measurement.
        /// </summary>
        internal void LoadFromXML(XmlElement root)
        {
            // The lists are cleared first, so a missing ETF2 measurement leaves an empty, invalid
            // test rather than an earlier load's points; the base conditions are then not loaded
            // either.
            curve.Clear();
            openings.Clear();
            closings.Clear();

            XmlElement measured = XmlHelper.SelectSingleNode(root, "Session/Test/Data/RecordedData/Measured[./XYDataOrigin = 'ETF2TestData']");
            if (measured == null)
            {
                return;
            }

            base.LoadFromXML(measured);
            // Example: 400 curve points are thinned to 195, spread evenly and keeping the first
            // and last. Four openings are cut to three: indices 0, 3/2 = 1 and 6/2 = 3, so the
            // first, second and fourth are kept.
            Load(curve, XmlHelper.SelectNodes(measured, "Measurement/XYData"), MaxPoints);
            Load(openings, XmlHelper.SelectNodes(measured, "Measurement/OpenList/XYData"), MaxEvents);
            Load(closings, XmlHelper.SelectNodes(measured, "Measurement/CloseList/XYData"), MaxEvents);
        }

        internal new void WriteToBlob(BinaryWriter bw)
        {
            base.WriteToBlob(bw);
            // The counts go before the point blocks so ReadFromBlob knows how many slots of each
            // block to keep; after LoadFromXML each count is at most its maximum.
            bw.Write((short)curve.Count);
            bw.Write((short)openings.Count);
            bw.Write((short)closings.Count);
            Write(bw, curve, MaxPoints);
            Write(bw, openings, MaxEvents);
            Write(bw, closings, MaxEvents);
        }

        internal new void ReadFromBlob(BinaryReader br)
        {
            base.ReadFromBlob(br);
            int curveCount = br.ReadInt16();
            int openCount = br.ReadInt16();
            int closeCount = br.ReadInt16();
            // Every slot is read, even past the count, to keep the stream position in step with
            // the fixed layout. A count above the maximum keeps every slot, and a negative count
            // keeps none.
            Read(br, curve, curveCount, MaxPoints);
            Read(br, openings, openCount, MaxEvents);
            Read(br, closings, closeCount, MaxEvents);
        }

        public override string ToString()
        {
            var text = new StringBuilder(base.ToString());
            text.Append("curve points = ").Append(curve.Count).Append('\n');
            text.Append("openings = ").Append(openings.Count).Append('\n');
            text.Append("closings = ").Append(closings.Count).Append('\n');
            return text.ToString();
        }

        private static void Load(List<TPressurePoint> target, XmlNodeList nodes, int max)
        {
            var loaded = new List<TPressurePoint>();
            foreach (XmlElement node in nodes)
            {
                var point = new TPressurePoint();
                point.LoadFromXML(node);
                loaded.Add(point);
            }

            // Thin copies the list when it fits, so target gets at most max points in their order.
            target.AddRange(TComplCrv.Thin(loaded, max));
        }

        private static void Write(BinaryWriter bw, List<TPressurePoint> points, int max)
        {
            for (int i = 0; i < max; i++)
            {
                (i < points.Count ? points[i] : new TPressurePoint()).WriteToBlob(bw);
            }
        }

        private static void Read(BinaryReader br, List<TPressurePoint> points, int count, int max)
        {
            points.Clear();
            for (int i = 0; i < max; i++)
            {
                var point = new TPressurePoint();
                point.ReadFromBlob(br);
                if (i < count)
                {
                    points.Add(point);
                }
            }
        }
    }
}
