/*
 * Draws DP results for the left and right ear as bar charts, each in one column of a two-column
 * table whose hidden column is squeezed to zero width by UpdateLayout. The drawn data always comes
 * from the TestRecord given to SetData. An IDpTest given to SetTest only serves as a trigger: each
 * DataReady queues Fill on the UI thread, and Fill redraws both ears from the record. SetTest,
 * ClearTest and Dispose each detach the handler from the current test before dropping it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.UI.DPTestUI;

namespace ZALNERO.DPOAE.DPMainUI
{
    /// <summary>
    /// The basic view of DP results: for each ear shown, a bar for the DP level and one for the
    /// noise floor at each point, with the points where the DP was found marked and the test's
    /// result written above.
    /// </summary>
    public class DPGraphsSimple : UserControl, IGraph
    {
        private readonly TableLayoutPanel layout;
        /// <summary>
        /// Only Left and Right are keys, so a side of Both finds no view here.
        /// </summary>
        private readonly Dictionary<EarSide, EarView> views = new Dictionary<EarSide, EarView>();
        private IDpTest test;
        private TestRecord record;
        /// <summary>
        /// Starts at Right, so only the right column is shown until EarSide is set.
        /// </summary>
        private EarSide earSide = EarSide.Right;

        public DPGraphsSimple()
        {
            layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1, BackColor = Color.White };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            views[EarSide.Left] = new EarView(EarSide.Left);
            views[EarSide.Right] = new EarView(EarSide.Right);
            layout.Controls.Add(views[EarSide.Left].Chart, 0, 0);
            layout.Controls.Add(views[EarSide.Right].Chart, 1, 0);
            Controls.Add(layout);
            UpdateLayout();
        }

        public EarSide EarSide
        {
            get => earSide;
            set
            {
                earSide = value;
                UpdateLayout();
            }
        }

        public EarSide SelectedEarSide { get; set; }

        public bool ShowSummaryView { get; set; }

        /// <summary>
        /// The pressure the test is measured at (daPa), written with the result when UsePressure.
        /// </summary>
        public int TargetPressure { get; set; }

        /// <summary>
        /// Whether the test is measured at the peak pressure.
        /// </summary>
        public bool UsePressure { get; set; }

        public void SetTest(IDpTest testLogic)
        {
            // Detaching first keeps a replaced test from redrawing this control, and keeps the
            // same test passed twice from being subscribed twice.
            if (test != null)
            {
                test.DataReady -= OnDataReady;
            }

            test = testLogic;
            if (test != null)
            {
                test.DataReady += OnDataReady;
            }

            // Redraws from the record, not from the test, so a test with no record set leaves both
            // charts empty.
            Fill();
        }

        public void SetTest(IDpTest testLogic, EarSide side, bool clear)
        {
            // The blanked ear is drawn again by the Fill that SetTest runs next, from the record's
            // data for that side.
            if (clear && views.TryGetValue(side, out EarView view))
            {
                view.Show(null, 0, false);
            }

            SetTest(testLogic);
        }

        public void SetData(TestRecord testRecord)
        {
            record = testRecord;
            Fill();
        }

        public void ClearTest()
        {
            if (test != null)
            {
                test.DataReady -= OnDataReady;
            }

            test = null;
            record = null;
            Fill();
        }

        private void OnDataReady(TestData data, int totalPassedCount)
        {
            // BeginInvoke needs a window handle. Events that come before the handle exists or
            // after disposal are dropped; the next Fill draws the record anyway.
            if (IsDisposed || !IsHandleCreated)
            {
                return;
            }

            // The event's data and count are not used; Fill reads everything from the record.
            // BeginInvoke queues the redraw without blocking the sender.
            BeginInvoke(new MethodInvoker(Fill));
        }

        private void Fill()
        {
            foreach (KeyValuePair<EarSide, EarView> view in views)
            {
                // With no record, every ear gets null and is cleared.
                view.Value.Show(record?.GetData(view.Key), TargetPressure, UsePressure);
            }
        }

        private void UpdateLayout()
        {
            bool both = earSide == EarSide.Both;
            // With Left the widths are 50 and 0, with Both 50 and 50. Right, or any value that is
            // neither Left nor Both, gives 0 and 50.
            layout.ColumnStyles[0].Width = both || earSide == EarSide.Left ? 50 : 0;
            layout.ColumnStyles[1].Width = both || earSide != EarSide.Left ? 50 : 0;
            views[EarSide.Left].Chart.Visible = both || earSide == EarSide.Left;
            views[EarSide.Right].Chart.Visible = both || earSide != EarSide.Left;
        }

        protected override void Dispose(bool disposing)
        {
            // Detaching here keeps the test's event from holding on to this disposed control.
            if (disposing && test != null)
            {
                test.DataReady -= OnDataReady;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The bars of one ear.
        /// </summary>
        private sealed class EarView
        {
            private readonly BarCurve dpBars;
            private readonly BarCurve noiseBars;
            private readonly PointsCurve found;

            public EarView(EarSide side)
            {
                Chart = new Chart { Dock = DockStyle.Fill, BackColor = Color.White, EarSide = side };
                CoordinateSystem coordinates = Chart.NewCoordinateSystem();
                // The frequency axis is logarithmic from 500 to 10000 Hz, and the level axis runs
                // from -20 to 40 dB SPL.
                coordinates.XAxis = new Axis { Logarithmic = true, Min = 500, Max = 10000 };
                coordinates.YAxis = new Axis { Min = -20, Max = 40 };
                coordinates.XAxis.SetUnits("Hz");
                foreach (int frequency in new[] { 500, 1000, 2000, 4000, 8000 })
                {
                    // Values of 1000 and up are written in thousands: 500 gives "500", 4000 gives
                    // "4k".
                    coordinates.XAxis.AddCustomLabel(frequency, frequency < 1000 ? frequency.ToString() : (frequency / 1000) + "k");
                }

                coordinates.YAxis.SetUnits("dB SPL");
                coordinates.YAxis.AddLabels(-20, 40, 6);
                coordinates.YAxis.SetAutoGrid(-20, 40, 6, LineStyle.Dot);
                Color color = side == EarSide.Left ? Color.RoyalBlue : Color.Red;
                dpBars = new BarCurve { CoordinateSystem = coordinates, Color = color, Color2 = color, BarWidth = 12 };
                noiseBars = new BarCurve { CoordinateSystem = coordinates, Color = Color.Silver, Color2 = Color.Silver, BarWidth = 12 };
                found = new PointsCurve { CoordinateSystem = coordinates, Color = Color.Black, PointType = PointType.Dot, PointSize = 6, LineVisible = false };
                Chart.AddCurve(1, dpBars);
                Chart.AddCurve(2, noiseBars);
                Chart.AddCurve(3, found);
            }

            public Chart Chart { get; }

            /// <summary>
            /// Shows the ear's result (none for null): DP bars from the noise floor up, noise bars
            /// from the bottom of the axis, a dot over each found DP, the result as title.
            /// </summary>
            public void Show(RecordedData data, int targetPressure, bool usePressure)
            {
                // The lines are sorted by F2 so the bars follow frequency. Null data gives empty
                // lists, which clear all three curves.
                List<DPTestLine> lines = data?.Measured.TestLines.OrderBy(line => line.F2).ToList() ?? new List<DPTestLine>();
                dpBars.DataList = lines.Select(line => new XYPoint(line.F2, line.DpLevel)).ToList();
                dpBars.DataList2 = lines.Select(line => new XYPoint(line.F2, line.Noise)).ToList();
                noiseBars.DataList = lines.Select(line => new XYPoint(line.F2, line.Noise)).ToList();
                // Each noise bar's base is the axis minimum, so a noise of 5 draws a bar from -20
                // to 5.
                noiseBars.DataList2 = lines.Select(line => new XYPoint(line.F2, noiseBars.CoordinateSystem.YAxis.Min)).ToList();
                // The dot sits 3 dB above the DP level, so a DP of 12 dB SPL gets a dot at 15.
                found.DataList = lines.Where(line => line.DPFound).Select(line => new XYPoint(line.F2, line.DpLevel + 3)).ToList();
                string title = data == null || !data.HasData ? string.Empty : Result(data);
                if (usePressure && data != null && data.HasData)
                {
                    // For example "Pass  -50 daPa" when the target pressure is -50.
                    title += "  " + targetPressure + " daPa";
                }

                Chart.TitleText = title;
                Chart.UpdateUi();
            }

            private static string Result(RecordedData data)
            {
                // The stored status word is tested bit by bit. Pass is checked first, so a word
                // with both the pass and refer bits shows Pass.
                var status = (TestStatus)data.Measured.TestStatus;
                if ((status & TestStatus.ResultPass) != 0)
                {
                    return "Pass";
                }

                if ((status & TestStatus.ResultRefer) != 0)
                {
                    return "Refer";
                }

                // With neither bit set, the count of passed points over all points is shown, e.g.
                // "5 / 8".
                return data.PassedCount + " / " + data.Measured.TestLines.Count;
            }
        }
    }
}
