using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    /// <summary>
    /// A graph of one ear's DP results: a chart with one coordinate system, the test whose data it
    /// draws as it arrives, zooming, and the ear it belongs to. The kinds of graph (DP-gram, I/O,
    /// response, probe check) set up the axes and draw the data.
    /// </summary>
    public abstract class TestUI : UserControl
    {
        private readonly Chart chart;
        private readonly CoordinateSystem coordinates;
        private readonly LineCurve frame;
        private readonly TextMarker forcedStartMarker;
        private IDpTest test;
        private EarSide earSide;
        private EarSide selectedEarSide;
        private double defaultXMin;
        private double defaultXMax;
        private double defaultYMin;
        private double defaultYMax;
        private bool forcedStart;

        protected TestUI()
        {
            chart = new Chart { Dock = DockStyle.Fill, BackColor = Color.White };
            coordinates = chart.NewCoordinateSystem();
            coordinates.XAxis = new Axis();
            coordinates.YAxis = new Axis();
            frame = chart.NewCurve<LineCurve>();
            frame.CoordinateSystem = coordinates;
            chart.AddCurve(frame);
            forcedStartMarker = new TextMarker { Text = "F", CoordinateSystem = coordinates, Hidden = true, Color = Color.DimGray, Alignment = ContentAlignment.TopRight };
            chart.AddMarker(forcedStartMarker);
            chart.MouseClick += (sender, e) => OnChartClick(e.Location);
            Controls.Add(chart);
            CanZoom = true;
        }

        /// <summary>
        /// The user selected a point line.
        /// </summary>
        public event SelectedLineChangedHandler SelectedLineChanged;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Chart Chart => chart;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CoordinateSystem CoordinateSystem => coordinates;

        /// <summary>
        /// The test whose data the graph draws as it arrives.
        /// </summary>
        public IDpTest Test
        {
            get => test;
            set => SetTest(value);
        }

        /// <summary>
        /// The point line shown (set when a line is selected elsewhere).
        /// </summary>
        public virtual DPTestData Data { get; set; }

        /// <summary>
        /// The ear whose results the graph shows.
        /// </summary>
        public EarSide EarSide
        {
            get => earSide;
            set
            {
                earSide = value;
                chart.EarSide = value;
                OnEarSideChanged();
            }
        }

        /// <summary>
        /// The ear being measured; its graph is drawn in the ear's colour, the other in grey.
        /// </summary>
        public EarSide SelectedEarSide
        {
            get => selectedEarSide;
            set
            {
                selectedEarSide = value;
                Redraw();
            }
        }

        /// <summary>
        /// Whether the graph may be zoomed.
        /// </summary>
        public bool CanZoom { get; set; }

        /// <summary>
        /// Whether the axes show less than their full range.
        /// </summary>
        public bool IsZoomed => coordinates.XAxis.Min != defaultXMin || coordinates.XAxis.Max != defaultXMax
            || coordinates.YAxis.Min != defaultYMin || coordinates.YAxis.Max != defaultYMax;

        public Padding CustomMargin
        {
            get => chart.CustomMargin;
            set => chart.CustomMargin = value;
        }

        /// <summary>
        /// The curve drawn most prominently.
        /// </summary>
        [DefaultValue(null)]
        public Curve Curve { get; set; }

        /// <summary>
        /// The curve drawn wider when HighlightCurve is set.
        /// </summary>
        [DefaultValue(null)]
        public Curve HighlightedCurve { get; set; }

        public bool HighlightCurve { get; set; }

        /// <summary>
        /// The number of the graph on a printout.
        /// </summary>
        public int PrintNumber { get; set; }

        /// <summary>
        /// Draws without anti-aliasing, as for a printout.
        /// </summary>
        public bool RenderForPrint
        {
            get => chart.ForceGdiDrawing;
            set => chart.ForceGdiDrawing = value;
        }

        /// <summary>
        /// Marks the graph of a test started without waiting for the probe to be in the ear.
        /// </summary>
        public bool ForcedStart
        {
            get => forcedStart;
            set
            {
                forcedStart = value;
                forcedStartMarker.Hidden = !value;
                chart.UpdateUi();
            }
        }

        /// <summary>
        /// The graph's title.
        /// </summary>
        [Browsable(true)]
        public override string Text
        {
            get => chart.TitleText;
            set
            {
                chart.TitleText = value ?? string.Empty;
                chart.UpdateUi();
            }
        }

        /// <summary>
        /// The colour of the ear's results: blue left, red right; grey when another ear is measured.
        /// </summary>
        protected Color EarColor
        {
            get
            {
                if (selectedEarSide != EarSide.Both && selectedEarSide != earSide
                    && (selectedEarSide == EarSide.Left || selectedEarSide == EarSide.Right))
                {
                    return Color.Gray;
                }

                return earSide == EarSide.Left ? Color.RoyalBlue : Color.Red;
            }
        }

        /// <summary>
        /// Draws the data of the test as it arrives; the test's settings set up the graph.
        /// </summary>
        public virtual void SetTest(IDpTest testLogic)
        {
            if (test != null)
            {
                test.DataReady -= OnTestDataReady;
                test.ProbeCheckDataReady -= OnTestProbeCheckDataReady;
            }

            test = testLogic;
            if (test != null)
            {
                test.DataReady += OnTestDataReady;
                test.ProbeCheckDataReady += OnTestProbeCheckDataReady;
            }

            OnTestChanged();
            Redraw();
        }

        /// <summary>
        /// Forgets the test and its data.
        /// </summary>
        public virtual void ClearTest()
        {
            if (test != null)
            {
                test.DataReady -= OnTestDataReady;
                test.ProbeCheckDataReady -= OnTestProbeCheckDataReady;
            }

            test = null;
            Data = null;
            ClearData();
            Redraw();
        }

        /// <summary>
        /// Draws the ear's stored results of the record.
        /// </summary>
        public virtual void SetData(TestRecord testRecord)
        {
        }

        /// <summary>
        /// Draws the current curves anew.
        /// </summary>
        public virtual void UpdateCurrentCurve()
        {
            Redraw();
        }

        /// <summary>
        /// Draws the reference data (norm data) anew.
        /// </summary>
        public virtual void UpdateParses()
        {
            Redraw();
        }

        /// <summary>
        /// Halves the shown range of both axes around the point.
        /// </summary>
        public void ZoomIn(XYPoint center)
        {
            if (!CanZoom)
            {
                return;
            }

            Zoom(center, 0.5);
        }

        /// <summary>
        /// Doubles the shown range of both axes around the point, up to the full range.
        /// </summary>
        public void ZoomOut(XYPoint center)
        {
            if (!CanZoom)
            {
                return;
            }

            Zoom(center, 2);
        }

        /// <summary>
        /// Shows the full range again.
        /// </summary>
        public void ZoomRestore()
        {
            coordinates.XAxis.Min = defaultXMin;
            coordinates.XAxis.Max = defaultXMax;
            coordinates.YAxis.Min = defaultYMin;
            coordinates.YAxis.Max = defaultYMax;
            chart.UpdateUi();
        }

        /// <summary>
        /// The mouse wheel zooms in (forward) or out around the mouse when it is over the graph.
        /// </summary>
        public void OnChartMouseWheel(MouseEventArgs e)
        {
            if (!CanZoom || !Visible || coordinates.LastCoordRect.IsEmpty)
            {
                return;
            }

            Point location = chart.PointToClient(Cursor.Position);
            if (!chart.ClientRectangle.Contains(location))
            {
                return;
            }

            XYPoint center = coordinates.FromScreen(location);
            if (e.Delta > 0)
            {
                ZoomIn(center);
            }
            else if (e.Delta < 0)
            {
                ZoomOut(center);
            }
        }

        /// <summary>
        /// Sets the axes' full range, shows it and places the forced start mark.
        /// </summary>
        protected void SetRange(double xMin, double xMax, double yMin, double yMax)
        {
            defaultXMin = xMin;
            defaultXMax = xMax;
            defaultYMin = yMin;
            defaultYMax = yMax;
            ZoomRestore();
            forcedStartMarker.Position = new XYPoint(xMax, yMax);
        }

        /// <summary>
        /// Raises SelectedLineChanged with the line.
        /// </summary>
        protected void OnSelectedLineChanged(DPTestLine line)
        {
            if (line == null)
            {
                return;
            }

            var data = new DPTestData { EarSide = earSide, Settings = test?.GetTestSettings(), TestType = test?.TestType ?? TestType.DpGram };
            data.Add(line);
            SelectedLineChanged?.Invoke(this, data);
        }

        /// <summary>
        /// Runs the action on the control's thread (test data arrives on the instrument's).
        /// </summary>
        protected void OnUiThread(Action action)
        {
            if (IsDisposed)
            {
                return;
            }

            if (InvokeRequired)
            {
                if (IsHandleCreated)
                {
                    BeginInvoke(action);
                }

                return;
            }

            action();
        }

        /// <summary>
        /// Draws the graph's curves from its data.
        /// </summary>
        protected abstract void Redraw();

        /// <summary>
        /// Forgets the graph's data.
        /// </summary>
        protected virtual void ClearData()
        {
        }

        /// <summary>
        /// The test changed; the graph may take its settings.
        /// </summary>
        protected virtual void OnTestChanged()
        {
        }

        protected virtual void OnEarSideChanged()
        {
            Redraw();
        }

        /// <summary>
        /// A point line of the graph's ear arrived.
        /// </summary>
        protected virtual void OnLineArrived(DPTestData data)
        {
        }

        /// <summary>
        /// A probe check of the graph's ear arrived.
        /// </summary>
        protected virtual void OnProbeCheckArrived(TestData data)
        {
        }

        /// <summary>
        /// The user clicked the chart.
        /// </summary>
        protected virtual void OnChartClick(Point location)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && test != null)
            {
                test.DataReady -= OnTestDataReady;
                test.ProbeCheckDataReady -= OnTestProbeCheckDataReady;
            }

            base.Dispose(disposing);
        }

        private void Zoom(XYPoint center, double factor)
        {
            ZoomAxis(coordinates.XAxis, center.X, factor, defaultXMin, defaultXMax);
            ZoomAxis(coordinates.YAxis, center.Y, factor, defaultYMin, defaultYMax);
            chart.UpdateUi();
        }

        private static void ZoomAxis(Axis axis, double center, double factor, double fullMin, double fullMax)
        {
            if (axis.Logarithmic && center > 0 && axis.Min > 0 && axis.Max > 0)
            {
                double logCenter = Math.Log10(center);
                double half = (Math.Log10(axis.Max) - Math.Log10(axis.Min)) / 2 * factor;
                double fullHalf = (Math.Log10(fullMax) - Math.Log10(fullMin)) / 2;
                if (half >= fullHalf)
                {
                    axis.Min = fullMin;
                    axis.Max = fullMax;
                    return;
                }

                axis.Min = Math.Max(fullMin, Math.Pow(10, logCenter - half));
                axis.Max = Math.Min(fullMax, Math.Pow(10, logCenter + half));
                return;
            }

            double range = (axis.Max - axis.Min) / 2 * factor;
            if (range * 2 >= fullMax - fullMin)
            {
                axis.Min = fullMin;
                axis.Max = fullMax;
                return;
            }

            axis.Min = Math.Max(fullMin, center - range);
            axis.Max = Math.Min(fullMax, center + range);
        }

        private void OnTestDataReady(TestData data, int totalPassedCount)
        {
            if (data is DPTestData dpData && data.EarSide == earSide)
            {
                OnUiThread(() => OnLineArrived(dpData));
            }
        }

        private void OnTestProbeCheckDataReady(TestData data, int totalPassedCount)
        {
            if (data.EarSide == earSide)
            {
                OnUiThread(() => OnProbeCheckArrived(data));
            }
        }
    }
}
