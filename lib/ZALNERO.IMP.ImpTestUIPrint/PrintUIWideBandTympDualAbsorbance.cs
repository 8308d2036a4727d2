/*
 * Prints one wideband tympanometry test as two absorbance charts side by side. The session
 * constructor keeps the tests of the module's sessions whose XML holds
 * Settings/TypeSettings/WideBandTympanometry. DrawCharts takes the first measurement each test
 * holds for the chosen ear, skips tests that have none, and picks ElementSettings.Index, counted
 * from 1, among those that remain. The left chart shows the absorbance at 0 daPa with the
 * peak-pressure curve dotted in gray; the right chart swaps the two roles.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.WBT;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// Prints the two absorbance curves of a wideband tympanometry test side by side: the
    /// absorbance at 0 daPa and at the tympanogram's peak pressure (left out where the ear
    /// volume was not valid), each with the other as a dotted overlay.
    /// </summary>
    public class PrintUIWideBandTympDualAbsorbance : PrintUIAbsorbanceBase
    {
        private const string PrintElementName = "WBT dual absorbance";

        private readonly List<WideBandTympanometryTestData> testDataList = new List<WideBandTympanometryTestData>();

        /// <summary>An element without session data, for listing and placing.</summary>
        public PrintUIWideBandTympDualAbsorbance()
            : base(PrintElementName, Resources.WbtAbs)
        {
        }

        /// <summary>An element printing the wideband tympanometry tests of <paramref name="sessions"/>.</summary>
        public PrintUIWideBandTympDualAbsorbance(IEnumerable<ISession> sessions)
            : this()
        {
            // A null sequence of sessions counts as none.
            foreach (ISession session in (sessions ?? Enumerable.Empty<ISession>()).FilterBy(ModuleId.WideBandTympanometry))
            {
                foreach (ITest test in session.Tests)
                {
                    // With no resolver, references to external resources in the stored XML are not
                    // fetched while loading.
                    XmlDocument document = new XmlDocument { XmlResolver = null };
                    document.Load(new MemoryStream(test.Data));
                    XmlElement element = document.DocumentElement;
                    // Tests without this node are left out of the list entirely.
                    if (XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/WideBandTympanometry") != null)
                    {
                        WideBandTympanometryTestData testData = new WideBandTympanometryTestData();
                        testData.LoadFromXML(element);
                        testDataList.Add(testData);
                    }
                }
            }
        }

        protected override void DrawCharts(Graphics content, Rectangle bounds)
        {
            // The tests that measured the ear, in order; the index counts among them.
            List<WideBandTympTestDataMatrix> measurements = testDataList
                .Select(testData => testData.GetWideBandTestDataLine(ElementSettings.EarSide))
                .Where(lines => lines != null && lines.Count > 0)
                .Select(lines => lines[0])
                .ToList();
            // If tests 1 and 3 measured the right ear but test 2 did not, Index 2 picks test 3; an
            // index out of range leaves both charts without data.
            WideBandTympTestDataMatrix measurement = ElementSettings.Index >= 1 && ElementSettings.Index <= measurements.Count ? measurements[ElementSettings.Index - 1] : null;

            // Zip pairs each frequency with its absorbance and stops at the shorter of the two
            // lists.
            IList<XYPoint> atZero = measurement == null ? null : measurement.Frequencies.Zip(measurement.AbsorbanceZeroPressure, (x, y) => new XYPoint(x, y)).ToList();
            // When the ear volume is not valid, the peak curve is null in both charts and the peak
            // pressure is shown as "-".
            IList<XYPoint> atPeak = measurement == null || !measurement.IsValidVolume ? null : measurement.Frequencies.Zip(measurement.AbsorbancePeakPressure, (x, y) => new XYPoint(x, y)).ToList();
            // The int cast drops the fraction toward zero, so -12.7 daPa is shown as -12.
            string peakPressure = measurement == null || !measurement.IsValidVolume ? "-" : ((int)measurement.PeakPressure).ToString();

            // Splits the width with an 8 px gap: 400 px gives a left chart 196 px wide and a right
            // chart starting 204 px in, also 196 px wide.
            int half = bounds.Width / 2;
            Rectangle left = new Rectangle(bounds.X, bounds.Y, half - 4, bounds.Height);
            Rectangle right = new Rectangle(bounds.X + half + 4, bounds.Y, bounds.Width - half - 4, bounds.Height);
            // Left chart: the 0 daPa curve in the ear's color, with the peak-pressure curve as a
            // gray dotted overlay.
            DrawAbsorbanceChart(content, left, Resources.StringAbsorbance + " " + EarText + "  " + Resources.StringWbaAtZeroPressure,
                new[] { new AbsorbanceCurve(atPeak, Color.Gray, LineStyle.Dot), new AbsorbanceCurve(atZero, EarColor, LineStyle.Solid) });
            // Right chart: the roles swap, and the title adds the peak pressure, or "-" when the
            // volume is not valid.
            DrawAbsorbanceChart(content, right, Resources.StringAbsorbance + " " + EarText + "  " + Resources.StringWbaAtPeakPressure + " (" + peakPressure + " " + Resources.StringDapa + ")",
                new[] { new AbsorbanceCurve(atZero, Color.Gray, LineStyle.Dot), new AbsorbanceCurve(atPeak, EarColor, LineStyle.Solid) });
        }
    }
}
