/*
 * Prints one wideband absorbance test as a single chart. The session constructor parses every test
 * of the sessions filtered to the WBT module and keeps only those whose XML holds
 * Settings/TypeSettings/WideBandAbsorbance, in session and test order. ElementSettings.Index,
 * counted from 1, then picks one of the kept tests. DrawCharts takes that test's lines for the
 * chosen ear, prefers the last selected line, and passes its data to DrawAbsorbanceChart with a
 * title naming the pressure.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.WBT;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// Prints a wideband absorbance test of the session: the absorbance measured in the chosen
    /// ear (the selected measurement, or else the last one) over frequency, titled with the
    /// pressure it was measured at (0 daPa, or the tympanogram's peak).
    /// </summary>
    public class PrintUIWideBandAbsorbance : PrintUIAbsorbanceBase
    {
        private const string PrintElementName = "WBA";

        private readonly List<WideBandAbsorbanceTestData> testDataList = new List<WideBandAbsorbanceTestData>();

        /// <summary>An element without session data, for listing and placing.</summary>
        public PrintUIWideBandAbsorbance()
            : base(PrintElementName, Resources.WBTAbsorbance)
        {
        }

        /// <summary>An element printing the absorbance tests of <paramref name="sessions"/>.</summary>
        public PrintUIWideBandAbsorbance(IEnumerable<ISession> sessions)
            : this()
        {
            // A null sequence of sessions counts as none.
            foreach (ISession session in (sessions ?? Enumerable.Empty<ISession>()).FilterBy(ModuleId.WBT))
            {
                foreach (ITest test in session.Tests)
                {
                    // With no resolver, references to external resources in the stored XML are not
                    // fetched while loading.
                    XmlDocument document = new XmlDocument { XmlResolver = null };
                    document.Load(new MemoryStream(test.Data));
                    XmlElement element = document.DocumentElement;
                    // Tests without this node are skipped, so Index counts only absorbance tests.
                    if (XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/WideBandAbsorbance") != null)
                    {
                        WideBandAbsorbanceTestData testData = new WideBandAbsorbanceTestData();
                        testData.LoadFromXML(element);
                        testDataList.Add(testData);
                    }
                }
            }
        }

        protected override void DrawCharts(Graphics content, Rectangle bounds)
        {
            // An index outside 1..Count selects no test: Index 3 with two tests loaded leaves the
            // chart without a curve.
            WideBandAbsorbanceTestData testData = ElementSettings.Index >= 1 && ElementSettings.Index <= testDataList.Count ? testDataList[ElementSettings.Index - 1] : null;
            List<WideBandAbsorbanceTestDataLine> lines = testData?.GetWideBandTestDataLine(ElementSettings.EarSide) ?? new List<WideBandAbsorbanceTestDataLine>();
            // With lines A (selected), B, C (selected) and D, line C is drawn; with none selected,
            // D is drawn.
            WideBandAbsorbanceTestDataLine line = lines.LastOrDefault(candidate => candidate.IsSelected()) ?? lines.LastOrDefault();
            // Missing settings, or settings of another type, are titled as measured at zero
            // pressure.
            bool atPeak = (testData?.GetTestSettings() as WideBandAbsorbanceSettings)?.RunTestAtPeakPressure == true;
            string title = Resources.StringAbsorbance + " " + EarText + "  " + (atPeak ? Resources.StringWbaAtPeakPressure : Resources.StringWbaAtZeroPressure);
            if (line != null && atPeak)
            {
                // The int cast drops the fraction toward zero, so -12.7 daPa is printed as -12.
                title += " (" + ((int)line.WBAResultData.Pressure).ToString() + " " + Resources.StringDapa + ")";
            }

            // A single solid curve in the ear's color.
            DrawAbsorbanceChart(content, bounds, title, new[] { new AbsorbanceCurve(line?.WBAResultData.DataList, EarColor, LineStyle.Solid) });
        }
    }
}
