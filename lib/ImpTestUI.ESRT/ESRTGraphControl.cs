/*
 * Draws one ear's ESRT curves from the test that TestDataManager holds at CurrentTestIndex, and
 * keeps the operator's markers in that test's own tag point list. Every notification, setter and
 * marker edit ends in Redraw. Redraw throws away all drawn curves and markers and rebuilds them
 * from the test data, so the only state the chart keeps itself is the visible time window. Redraw
 * may be called from any thread and posts itself to the UI thread. The 30 s window slides forward
 * to keep the newest point at its right edge.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace ImpTestUI.ESRT
{
    /// <summary>
    /// The curve of an ESRT test for one ear: the admittance over the time the stimulation ran,
    /// every run of the ear after the one before, with the operator's markers as vertical lines.
    /// When editable, a double click on the curve adds a marker there (the table is told through
    /// <see cref="OnAddMarkerRequest"/>); the table renames, deletes and scrolls to markers.
    /// </summary>
    public class ESRTGraphControl : UserControl
    {
        /// <summary>
        /// Width in seconds of the visible time span, used for the axis, for centring a marker and
        /// for following the newest point.
        /// </summary>
        private const double TimeWindow = 30.0;
        private readonly Chart chart;
        private readonly CoordinateSystem coordinateSystem;
        /// <summary>
        /// Curves and markers currently on the chart, tracked so Clear can remove exactly these
        /// before each rebuild.
        /// </summary>
        private readonly List<LineCurve> curves = new List<LineCurve>();
        private readonly List<Marker> markers = new List<Marker>();
        /// <summary>
        /// Left draws the left lists in blue; any other value, None included, draws the right lists
        /// in red.
        /// </summary>
        private EarSide earSide = EarSide.None;

        public ESRTGraphControl()
        {
            chart = new Chart { Dock = DockStyle.Fill, TitleText = string.Empty };
            coordinateSystem = chart.NewCoordinateSystem();
            coordinateSystem.XAxis.Min = 0;
            coordinateSystem.XAxis.Max = TimeWindow;
            coordinateSystem.XAxis.SetUnits("s");
            coordinateSystem.XAxis.SetAutoGrid(0, TimeWindow, 5, LineStyle.Dotted);
            coordinateSystem.YAxis.Min = -0.5;
            coordinateSystem.YAxis.Max = 0.5;
            coordinateSystem.YAxis.SetUnits("ml");
            coordinateSystem.YAxis.SetAutoGrid(-0.5, 0.5, 0.25, LineStyle.Dotted);
            chart.MouseDoubleClick += OnChartDoubleClick;
            Controls.Add(chart);
            // Stays -1 until a test is shown; Activate ignores negative indexes and keeps the
            // current value.
            CurrentTestIndex = -1;
        }

        /// <summary>
        /// A marker was added on the curve: its id and name.
        /// </summary>
        public event TagLineItem.UpdateMarkerHandler OnAddMarkerRequest;

        /// <summary>
        /// The test shown.
        /// </summary>
        public int CurrentTestIndex { get; set; }

        /// <summary>
        /// Whether markers may be added.
        /// </summary>
        public bool IsEditable { get; set; }

        /// <summary>
        /// The ear shown; its colour draws the curve.
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                earSide = value;
                Redraw();
            }
        }

        private ESRTTestData TestData
        {
            // Looked up anew on every use, so a test at the index that is not an ESRT test reads
            // as null and the graph shows nothing.
            get { return TestDataManager.Instance().GetTestData(CurrentTestIndex) as ESRTTestData; }
        }

        private List<TestDataLine> Lines
        {
            get
            {
                ESRTTestData data = TestData;
                if (data == null)
                {
                    return new List<TestDataLine>();
                }
                return earSide == EarSide.Left ? data.LeftTestDataLineList : data.RightTestDataLineList;
            }
        }

        private List<TagPoint> TagPoints
        {
            get
            {
                ESRTTestData data = TestData;
                if (data == null)
                {
                    return new List<TagPoint>();
                }
                // UpdateMarker, DeleteMarker and the double click edit the list returned here;
                // with no test it is a throwaway empty list and the edit is lost.
                return earSide == EarSide.Left ? data.LeftTagPoints : data.RightTagPoints;
            }
        }

        /// <summary>
        /// Shows the test.
        /// </summary>
        public void Activate(int testIndex)
        {
            if (testIndex >= 0)
            {
                CurrentTestIndex = testIndex;
            }
            Redraw();
        }

        public void OnStartTest(int testIndex, int subIndex)
        {
            CurrentTestIndex = testIndex;
            Redraw();
        }

        public void OnSubStartTest(int testIndex, int subIndex)
        {
            Redraw();
        }

        /// <summary>
        /// New points arrived: the curves are drawn again.
        /// </summary>
        public void OnDataReady(int testIndex)
        {
            Redraw();
        }

        /// <summary>
        /// Reads the test's settings again and redraws.
        /// </summary>
        public void LoadSettings()
        {
            Redraw();
        }

        /// <summary>
        /// Draws the markers of the test again.
        /// </summary>
        public void ReloadMarkers()
        {
            Redraw();
        }

        /// <summary>
        /// Empties the graph.
        /// </summary>
        public void Clear()
        {
            foreach (LineCurve curve in curves)
            {
                chart.RemoveCurve(curve);
            }
            curves.Clear();
            foreach (Marker marker in markers)
            {
                chart.RemoveMarker(marker);
            }
            markers.Clear();
            chart.UpdateUi();
        }

        /// <summary>
        /// Renames the marker.
        /// </summary>
        public void UpdateMarker(Guid id, string name)
        {
            List<TagPoint> tagPoints = TagPoints;
            int index = tagPoints.FindIndex(t => t.Id == id);
            if (index < 0)
            {
                return;
            }
            // The element is copied out, renamed and stored back at its index, so the rename
            // reaches the list even if TagPoint is a value type.
            TagPoint tagPoint = tagPoints[index];
            tagPoint.Name = name;
            tagPoints[index] = tagPoint;
            Redraw();
        }

        /// <summary>
        /// Removes the marker.
        /// </summary>
        public void DeleteMarker(Guid id)
        {
            // Removes every marker with the id; the remaining markers keep their Index values.
            TagPoints.RemoveAll(t => t.Id == id);
            Redraw();
        }

        /// <summary>
        /// Moves the time window so the marker is in its middle.
        /// </summary>
        public void ScrollToMarker(Guid id)
        {
            TagPoint tagPoint = TagPoints.FirstOrDefault(t => t.Id == id);
            // A missing id yields FirstOrDefault's default, which the Id comparison catches, and
            // nothing scrolls.
            if (tagPoint.Id != id)
            {
                return;
            }
            // Centres the marker, with the start clamped at zero: a marker at 40 s gives 25 to 55
            // s, and one at 10 s gives 0 to 30 s.
            double start = Math.Max(0, tagPoint.Point.X - TimeWindow / 2);
            coordinateSystem.XAxis.Min = start;
            coordinateSystem.XAxis.Max = start + TimeWindow;
            chart.UpdateUi();
        }

        private void OnChartDoubleClick(object sender, MouseEventArgs e)
        {
            ESRTTestData data = TestData;
            // Markers are added only when the control is editable, a test is loaded and the ear is
            // Left or Right.
            if (!IsEditable || data == null || (earSide != EarSide.Left && earSide != EarSide.Right))
            {
                return;
            }
            XYPoint position = coordinateSystem.FromScreen(e.Location);
            List<TagPoint> tagPoints = TagPoints;
            // The new marker's index and default name are the count before adding: the third
            // marker gets index 2 and the name "2".
            var tagPoint = new TagPoint
            {
                Id = Guid.NewGuid(),
                Index = tagPoints.Count,
                Name = tagPoints.Count.ToString(),
                Point = new XYPoint(position.X, position.Y)
            };
            tagPoints.Add(tagPoint);
            Redraw();
            // The table is told only after the marker is stored and drawn, and gets the id it
            // later passes back to rename, delete or scroll.
            OnAddMarkerRequest?.Invoke(tagPoint.Id, tagPoint.Name);
        }

        private void Redraw()
        {
            if (IsDisposed)
            {
                return;
            }
            // A call from another thread is posted to the UI thread and returns at once, before
            // any drawing.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)Redraw);
                return;
            }
            // Everything is rebuilt from the test data each time, so Clear must run first or
            // curves and markers would pile up.
            Clear();
            Color color = earSide == EarSide.Left ? ZALNERO.Common.UI.Colors.Blue : ZALNERO.Common.UI.Colors.Red;
            double lastTime = 0;
            // Draws one curve per run of the ear, walking a copy of the test's list; lastTime ends
            // as the largest final X over all runs.
            foreach (TestDataLine line in Lines.ToList())
            {
                LineCurve curve = chart.NewCurve<LineCurve>();
                curve.CoordinateSystem = coordinateSystem;
                curve.Color = color;
                curve.DataList = line.ResultData.GetCopyOfDataList(true);
                if (curve.DataList.Count > 0)
                {
                    lastTime = Math.Max(lastTime, curve.DataList[curve.DataList.Count - 1].X);
                }
                chart.AddCurve(curve);
                curves.Add(curve);
            }
            foreach (TagPoint tagPoint in TagPoints.ToList())
            {
                PointMarker line = chart.NewPointMarker(false, false, ContentAlignment.TopCenter);
                line.CoordinateSystem = coordinateSystem;
                line.PointType = PointType.VLine;
                line.Color = Color.Black;
                line.Position = tagPoint.Point;
                chart.AddMarker(line);
                markers.Add(line);
                // The name is written at the top of the Y axis above its line; a null name shows
                // as empty.
                var label = new TextMarker
                {
                    CoordinateSystem = coordinateSystem,
                    Text = tagPoint.Name ?? "",
                    Color = Color.Black,
                    Position = new XYPoint(tagPoint.Point.X, coordinateSystem.YAxis.Max)
                };
                chart.AddMarker(label);
                markers.Add(label);
            }
            // Follows the newest point: with the window at 0 to 30 s and data up to 42 s, it
            // becomes 12 to 42 s. The window never moves back here, so a marker scroll stays until
            // the data passes its end.
            if (lastTime > coordinateSystem.XAxis.Max)
            {
                coordinateSystem.XAxis.Min = lastTime - TimeWindow;
                coordinateSystem.XAxis.Max = lastTime;
            }
            chart.UpdateUi();
        }
    }
}
