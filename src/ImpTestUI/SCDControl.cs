/*
 * Draws one ear's wideband absorbance-difference curve, shows the peak metrics in a table below
 * it, and provides two draggable markers that bound the frequency range used to locate the peak.
 * Test lifecycle calls (OnStartTest, OnTestDone, SetTestIndex) and ear changes all lead to
 * UpdateAbsorbanceGraph, which reads the last data line for the current test and ear and hands it
 * to UpdateUIData to redraw curves and labels. The two markers and the two points of
 * peakFrequencyRangeCurve together hold the range endpoints. After a drag, the mouse-up handler
 * recomputes the peak through SCDTools.CalculateAll while the markerMoved and mouseDown flags are
 * still set. InitGraph must run after InitializeComponent and before any EarSide change, because
 * the EarSide setter colours curves that InitGraph creates.
 */
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.UI;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ZALNERO.Titan.Suite.Impedance.WBT;
using ImpCommon.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ImpTestUI
{
    /// <summary>
    /// Wide Band Absorbance control
    /// </summary>
    public class SCDControl : TitanUserControl, IDockingControl, ISessionObserver, ControlTransferInterface, ISettingObserver
    {
        #region Global Variables
        /// <summary>
        /// Lower Y axis bound in percent; the range line and both markers sit on this value, so
        /// they run along the bottom edge of the plot.
        /// </summary>
        private const int AbsorbanceMin = -100;
        /// <summary>
        /// Upper Y axis bound in percent; InitGraph labels the axis every 10 from -100 to 50,
        /// giving 16 labels.
        /// </summary>
        private const int AbsorbanceMax = 50;
        /// <summary>
        /// Smallest allowed gap in Hz between the range start and end markers; the MarkerMoved
        /// handlers snap a marker back when a drag would make the gap smaller.
        /// </summary>
        private const int MinRange = 300;

        /// <summary>
        /// Set by OnStartTest and cleared by OnTestDone, so a second start for a test that is
        /// already running is ignored.
        /// </summary>
        private bool testIsRunning;
        /// <summary>
        /// Set by the marker handlers during a drag and read on mouse-up to decide whether the peak
        /// must be recalculated for the new range.
        /// </summary>
        private bool markerMoved;
        /// <summary>
        /// True between chart MouseDown and MouseUp; UpdateAbsorbanceGraph recalculates only when
        /// this and markerMoved are both true.
        /// </summary>
        private bool mouseDown;

        /// <summary>
        /// -1 until SetTestIndex assigns a test, so OnStartTest ignores every test index before
        /// then.
        /// </summary>
        private int currentTestIndex = -1;

        /// <summary>
        /// Starts as Undefined, so the first assignment of Left or Right through the EarSide setter
        /// is never skipped as unchanged.
        /// </summary>
        private EarSide earSide = EarSide.Undefined;
        /// <summary>
        /// Source of the currently selected ear, read on load and when a test starts.
        /// </summary>
        private readonly LogicManager logicManager = LogicManager.Instance();

        // Graph
        private LineCurve absorbanceDiffCurve;

        /// <summary>
        /// Horizontal bar drawn at the notch region mean, from the region start to the region end.
        /// </summary>
        private LineCurve peakSizeCurve;
        /// <summary>
        /// Two-point line between the range markers; DataList[0] is the start and DataList[1] the
        /// end, and the marker handlers use these points as the reference for the MinRange check.
        /// </summary>
        private LineCurve peakFrequencyRangeCurve;
        private PointMarker rangeStartMarker;
        private PointMarker rangeEndMarker;
        /// <summary>
        /// Holds the peak point and, when a peak is found, the notch point; it is attached to the
        /// chart only while a peak is shown.
        /// </summary>
        private PointsCurve peakPoints;
        /// <summary>
        /// Semi-transparent fill over the whole plot area, tinted by ear side in GraphShading.
        /// </summary>
        private FilledCurve curveShading;
        #endregion

        /// <inheritdoc />
        /// <summary>
        /// Constructor, which initializes <see cref="SCDControl" /> class. 
        /// </summary>
        public SCDControl()
        {
            InitializeComponent();
            UpdateResources();
            InitGraph();
            UpdateResources();
        }

        /// <summary>
        /// Replaces the designer's placeholder label texts with localized resource strings.
        /// </summary>
        private void UpdateResources()
        {
            labelDepth.Text = Resources.NotchDepthSCDControl;
            labelSize.Text = Resources.NotchSizeSCDControl;
            labelRangeMin.Text = Resources.NotchRangeMinSCDControl;
            labelRangeMax.Text = Resources.NotchRangeMaxSCDControl;
            labelTestName1.Text = Resources.AbsorbanceDiffSCDControlHeader;
        }

        #region GUI Events
        /// <summary>
        /// Applies the logic manager's ear side once the control loads; this goes through the
        /// EarSide setter, so colours, layout and graph are refreshed.
        /// </summary>
        private void SCDControl_Load(object sender, EventArgs e)
        {
            panelSCD.BackColor = Color.White;
            EarSide = logicManager.Earside;
        }

        /// <summary>
        /// Fits the chart into the panel at a 1.2 width-to-height ratio and places the value table
        /// below it. Example with a 630x552 panel: the available area is 620x507, 620/507 ≈ 1.22 is
        /// at least 1.2, so the width becomes 608. The location is (11, 40), because (552-507-5)/2
        /// = 20 is raised to the minimum of 40. The gap below is then 5, under 65, so the height
        /// shrinks by 60 to 447. The table is 450 wide at x = 90 and y = 482.
        /// </summary>
        private void SCDControl_Resize(object sender, EventArgs e)
        {
            //chart has The aspect ratio of 1.2
            const double aspectRatio = 1.2;
            var panelSize = panelSCD.Size;

            // Reserves 45 px for the title row above the chart.
            panelSize.Height -= 45;
            int availableHeight = panelSize.Height;
            int availableWidth = panelSize.Width - 10;

            // A panel wider than the ratio limits the width to height*1.2; otherwise the height is
            // limited to width/1.2.
            if ((double)availableWidth / availableHeight >= aspectRatio)
            {
                availableWidth = (int)(availableHeight * aspectRatio);
            }
            else
            {
                availableHeight = (int)(availableWidth / aspectRatio);
            }

            scdChart.Size = new Size(availableWidth, availableHeight);
            scdChart.Location = new Point((panelSCD.Size.Width - availableWidth) / 2, Math.Max(40, (panelSCD.Size.Height - availableHeight - 5) / 2));

            //requesting elements locations
            var delta = panelSCD.Height - scdChart.Height - scdChart.Location.Y;
            // Keeps at least 65 px under the chart for the value table by shortening the chart.
            if (delta < 65)
            {
                scdChart.Size = new Size(availableWidth, availableHeight - (65 - delta));
            }
            // Caps the table at 450 px and keeps a 10 px margin on narrower panels.
            tableLayoutPanel1.Width = panelSCD.Width > 450 ? 450 : panelSCD.Width - 10;
            tableLayoutPanel1.Location = new Point(panelSCD.Width / 2 - tableLayoutPanel1.Width / 2, scdChart.Height + scdChart.Location.Y - 5);

            PlaceTextAndEar();
        }

        /// <summary>
        /// Centres the ear icon and test name as a pair. For Left the icon comes first, for Right
        /// the name comes first, and for Both the name alone is centred with the icon after it. For
        /// Undefined no position changes, but the icon is still shown.
        /// </summary>
        private void PlaceTextAndEar()
        {
            // Displays ear and text in the middle of the control
            var widthDelta = (Width - (labelTestName1.Width + panelEar1.Width)) / 2;
            switch (EarSide)
            {
                case EarSide.Left:
                    panelEar1.Left = widthDelta;
                    labelTestName1.Left = widthDelta + panelEar1.Width;
                    break;
                case EarSide.Right:
                    panelEar1.Left = widthDelta + labelTestName1.Width;
                    labelTestName1.Left = widthDelta;
                    break;
                case EarSide.Both:
                    labelTestName1.Left = (Width - labelTestName1.Width) / 2;
                    panelEar1.Left = labelTestName1.Left + labelTestName1.Width;
                    break;
            }
            panelEar1.Show();
            // Every side other than Left gets the red icon.
            panelEar1.BackgroundImage = earSide == EarSide.Left ? ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.Ear_blue_24x24 : ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.Ear_red_24x24;
            panelEar1.Size = new Size(24, 24);
        }

        /// <summary>
        /// Builds every chart element. They all share the baseline curve's coordinate system: a
        /// -100..50 percent Y axis and a logarithmic 226..8000 Hz X axis labelled in kHz.
        /// </summary>
        private void InitGraph()
        {
            scdChart.Dock = DockStyle.None;
            scdChart.TitleText = string.Empty;

            // Baseline curve
            absorbanceDiffCurve = scdChart.NewCurve<LineCurve>();
            absorbanceDiffCurve.CoordinateSystem = scdChart.NewCoordinateSystem();
            absorbanceDiffCurve.CoordinateSystem.YAxis.ClearLabels();
            absorbanceDiffCurve.CoordinateSystem.XAxis.ClearLabels();
            absorbanceDiffCurve.CoordinateSystem.YAxis.ClearGridLines();
            absorbanceDiffCurve.CoordinateSystem.XAxis.ClearGridLines();
            absorbanceDiffCurve.CoordinateSystem.YAxis.Min = AbsorbanceMin;
            absorbanceDiffCurve.CoordinateSystem.YAxis.Max = AbsorbanceMax;
            absorbanceDiffCurve.CoordinateSystem.YAxis.SetUnits(Resources.DifferenceOfAbsorbance, 1);
            absorbanceDiffCurve.CoordinateSystem.YAxis.UnitTextPosition = UnitTextPlacement.Vertical;
            // With a step of 10, the labels run -100%, -90% ... 50%.
            for (int j = AbsorbanceMin; j <= AbsorbanceMax; j += 10)
            {
                absorbanceDiffCurve.CoordinateSystem.YAxis.AddCustomLabel(j, j + "%");
            }
            absorbanceDiffCurve.CoordinateSystem.YAxis.SetAutoGrid(15, LineStyle.Dot);

            absorbanceDiffCurve.CoordinateSystem.XAxis.Min = 226;
            absorbanceDiffCurve.CoordinateSystem.XAxis.Max = 8000;
            absorbanceDiffCurve.CoordinateSystem.XAxis.SetUnits(Resources.Frequency, 1);
            absorbanceDiffCurve.CoordinateSystem.XAxis.Logarithmic = true;
            absorbanceDiffCurve.CoordinateSystem.XAxis.AddCustomLabel(250, ".25");
            absorbanceDiffCurve.CoordinateSystem.XAxis.AddCustomLabel(500, ".5");
            absorbanceDiffCurve.CoordinateSystem.XAxis.AddCustomLabel(1000, "1");
            absorbanceDiffCurve.CoordinateSystem.XAxis.AddCustomLabel(2000, "2");
            absorbanceDiffCurve.CoordinateSystem.XAxis.AddCustomLabel(4000, "4");
            absorbanceDiffCurve.CoordinateSystem.XAxis.AddCustomLabel(8000, "8");

            absorbanceDiffCurve.CoordinateSystem.XAxis.AddGridLines(LineStyle.Dot, new double[] { 1, 250, 500, 1000, 2000, 4000, 8000 });
            absorbanceDiffCurve.CoordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.Vertical;

            //PeakSize
            peakSizeCurve = scdChart.NewCurve<LineCurve>();
            peakSizeCurve.Color = Color.DarkGoldenrod;
            peakSizeCurve.LineWidth = 5;
            peakSizeCurve.CoordinateSystem = absorbanceDiffCurve.CoordinateSystem;

            //PeakRange
            peakFrequencyRangeCurve = scdChart.NewCurve<LineCurve>();
            peakFrequencyRangeCurve.Color = Color.Black;
            peakFrequencyRangeCurve.LineWidth = 5;
            peakFrequencyRangeCurve.CoordinateSystem = absorbanceDiffCurve.CoordinateSystem;
            // Default range is 500 to 2000 Hz, the same values Clear restores to the markers.
            peakFrequencyRangeCurve.DataList.Add(new XYPoint(500, AbsorbanceMin));
            peakFrequencyRangeCurve.DataList.Add(new XYPoint(2000, AbsorbanceMin));

            //Markers for FrequencyRange
            rangeStartMarker = scdChart.NewPointMarker(true, false, ContentAlignment.BottomCenter);
            rangeStartMarker.CoordinateSystem = absorbanceDiffCurve.CoordinateSystem;
            rangeStartMarker.PointType = PointType.Circle;
            rangeStartMarker.PointSize = 15;
            rangeStartMarker.Color = Color.Black;
            rangeStartMarker.MarkerMoved += RangeStartMarker_MarkerMoved; 

            rangeEndMarker = scdChart.NewPointMarker(true, false, ContentAlignment.BottomCenter);
            rangeEndMarker.CoordinateSystem = absorbanceDiffCurve.CoordinateSystem;
            rangeEndMarker.PointType = PointType.Circle;
            rangeEndMarker.PointSize = 15;
            rangeEndMarker.Color = Color.Black;
            rangeEndMarker.MarkerMoved += RangeEndMarker_MarkerMoved;

            rangeStartMarker.Position = new XYPoint(500, AbsorbanceMin);
            rangeEndMarker.Position = new XYPoint(2000, AbsorbanceMin);

            //Peak points
            peakPoints = scdChart.NewCurve<PointsCurve>();
            peakPoints.LineVisible = false;
            peakPoints.Color = Color.DarkGray;
            peakPoints.PointSize = 5;
            peakPoints.PointType = PointType.Dot;
            peakPoints.CoordinateSystem = absorbanceDiffCurve.CoordinateSystem;

            curveShading = scdChart.NewCurve<FilledCurve>();
            curveShading.CoordinateSystem = absorbanceDiffCurve.CoordinateSystem;

            // Everything is cleared before the curves are added, so only the curves and markers
            // added below are attached. The peak points are left out until UpdateUIData finds a
            // peak.
            scdChart.ClearAll();

            scdChart.AddCurve(0, absorbanceDiffCurve);
            scdChart.AddCurve(-1, peakSizeCurve);
            scdChart.AddCurve(-1, peakFrequencyRangeCurve);
            scdChart.AddCurve(-20, curveShading);
            scdChart.AddMarker(rangeStartMarker);
            scdChart.AddMarker(rangeEndMarker);

            // Overrides the designer font of the test name with 14 pt regular.
            labelTestName1.Font = new Font("Tahoma", 14F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Invalidate();
        }

        //Chart mouse events
        private void scdChart_MouseUp(object sender, MouseEventArgs e)
        {
            // Recalculation runs before the flags are reset, because UpdateAbsorbanceGraph only
            // calls CalculateAll while markerMoved and mouseDown are both still true.
            if (markerMoved) UpdateAbsorbanceGraph();
            markerMoved = false;
            mouseDown = false;
        }

        private void scdChart_MouseDown(object sender, MouseEventArgs e)
        {
            mouseDown = true;
        }

        //Cursor events
        private void RangeEndMarker_MarkerMoved(XYPoint position)
        {
            // Keeps the end at least MinRange above the start. Example: with the start at 500,
            // dragging the end to 700 snaps it back to 800, and the return leaves the range line
            // and label unchanged for that event.
            if (rangeEndMarker.Position.X < peakFrequencyRangeCurve.DataList[0].X + MinRange)
            {
                rangeEndMarker.Position = new XYPoint(peakFrequencyRangeCurve.DataList[0].X + MinRange, AbsorbanceMin);
                return;
            }

            peakFrequencyRangeCurve.DataList[1] = new XYPoint(rangeEndMarker.Position.X, AbsorbanceMin);
            scdChart.UpdateUi();

            labelRangeMaxValue.Text = rangeEndMarker.Position.X.ToString("0");
            // Counts as a drag only while a mouse button is down, so positions set in code do not
            // trigger a recalculation on the next mouse-up.
            if (mouseDown) markerMoved = true;
        }

        private void RangeStartMarker_MarkerMoved(XYPoint position)
        {
            // Mirror of the end marker rule. Example: with the end at 2000, dragging the start to
            // 1900 snaps it back to 1700.
            if (rangeStartMarker.Position.X > peakFrequencyRangeCurve.DataList[1].X - MinRange)
            {
                rangeStartMarker.Position = new XYPoint(peakFrequencyRangeCurve.DataList[1].X - MinRange, AbsorbanceMin);
                return;
            }

            peakFrequencyRangeCurve.DataList[0] = new XYPoint(rangeStartMarker.Position.X, AbsorbanceMin);
            scdChart.UpdateUi();
            labelRangeMinValue.Text = rangeStartMarker.Position.X.ToString("0");
            // Sets markerMoved whether or not a mouse button is down; the recalculation still also
            // requires mouseDown.
            markerMoved = true;
        }

        /// <summary>
        /// Fills the rectangle between the bottom edge (DataList) and the top edge (DataList2) of
        /// the current axes, tinted blue for Left and red otherwise, with alpha 30.
        /// </summary>
        private void GraphShading(EarSide side)
        {
            if (curveShading == null) return;

            Color color = side == EarSide.Left ? Color.FromArgb(30, Colors.Blue) : Color.FromArgb(30, Colors.Red);

            var coords = curveShading.CoordinateSystem;
            if (curveShading != null)
            {
                curveShading.DataList.Clear();
                curveShading.DataList2.Clear();
                curveShading.DataList.Add(new XYPoint(coords.XAxis.Min, coords.YAxis.Min));
                curveShading.DataList.Add(new XYPoint(coords.XAxis.Max, coords.YAxis.Min));
                curveShading.DataList2.Add(new XYPoint(coords.XAxis.Min, coords.YAxis.Max));
                curveShading.DataList2.Add(new XYPoint(coords.XAxis.Max, coords.YAxis.Max));
                curveShading.Color = Color.FromArgb(30, color);
                curveShading.Color2 = Color.Transparent;
            }

            scdChart.UpdateUi();
        }
        #endregion


        #region ControlTransferInterface
        /// <summary>
        /// Sets the test type.
        /// </summary>
        /// <value>
        /// The test type.
        /// </value>
        public TestType TestType
        {
            // Only stored; nothing shown in this class reads it.
            set => testType = value;
        }
        #endregion

        #region methods

        /// <summary>
        /// Update GUI elements with data from the test
        /// </summary>
        /// <param name="data"></param>
        private void UpdateUIData(WideBandTympTestDataMatrix data)
        {
            // Passing false keeps the user's marker positions while the curves and value labels
            // are emptied.
            Clear(false);

            // With no data, or an empty difference list, the graph stays cleared.
            if (data?.AbsorbanceDifference == null || data.AbsorbanceDifference.Count == 0) return;

            // Pairs each frequency with its absorbance difference; Zip stops at the shorter of the
            // two sequences.
            absorbanceDiffCurve.DataList = data.Frequencies.Zip(data.AbsorbanceDifference, (x, y) => new XYPoint(x, y)).ToList();
            // The peak point is always added, but the points curve is only put on the chart inside
            // the found-peak branch.
            peakPoints.DataList.Add(data.AbsDiffPeakPoint);

            if (data.AbsDiffPeakFound)
            {
                peakPoints.DataList.Add(data.AbsDiffNotchPoint);

                // Peak size curve
                peakSizeCurve.DataList.Add(new XYPoint(data.AbsDiffNotchRegionStart, data.AbsDiffNotchRegionMean));
                peakSizeCurve.DataList.Add(new XYPoint(data.AbsDiffNotchRegionEnd, data.AbsDiffNotchRegionMean));

                // Update graph
                rangeStartMarker.Position = new XYPoint(data.AbsDiffPeakRangeStart, AbsorbanceMin);
                rangeEndMarker.Position = new XYPoint(data.AbsDiffPeakRangeEnd, AbsorbanceMin);
                scdChart.AddCurve(-10, peakPoints);

                //Update UI labels
                labelDepthValue.Text = data.AbsDiffPeakHeight.ToString("0");
                labelSizeValue.Text = data.AbsDiffPeakSize.ToString("0");
                labelRangeMinValue.Text = data.AbsDiffPeakRangeStart.ToString("0");
                labelRangeMaxValue.Text = data.AbsDiffPeakRangeEnd.ToString("0");
            }
            else
            {
                // Without a peak, depth and size show "-", and the range labels keep their
                // previous text.
                labelDepthValue.Text = "-";
                labelSizeValue.Text = "-";
            }
        }

        /// <summary>
        /// Clear all
        /// </summary>
        private void Clear(bool includeMarkers = true)
        {
            // Removing the peak points curve from the chart is required; the curve object itself
            // stays and is added back by UpdateUIData.
            absorbanceDiffCurve.DataList.Clear();
            peakSizeCurve.DataList.Clear();
            peakPoints.DataList.Clear();

            scdChart.RemoveCurve(peakPoints); //Points need to be removed, otherwise they will cause NRE

            // On a full clear the markers return to 500 and 2000 Hz, and the labels read "500" and
            // "2000".
            if (includeMarkers)
            {
                rangeStartMarker.Position = new XYPoint(500, AbsorbanceMin);
                rangeEndMarker.Position = new XYPoint(2000, AbsorbanceMin);
                labelRangeMinValue.Text = rangeStartMarker.Position.X.ToString("0");
                labelRangeMaxValue.Text = rangeEndMarker.Position.X.ToString("0");
            }

            scdChart.UpdateUi();

            // Leaves depth and size blank, which is different from the "-" shown when data has no
            // peak.
            labelDepthValue.Text = string.Empty;
            labelSizeValue.Text = string.Empty;
        }


        /// <summary>
        /// Draw or delete the absorbance graph, calls <see cref="UpdateUIData"/>
        /// </summary>
        public void UpdateAbsorbanceGraph()
        {
            // Only a single ear can be drawn; Both and Undefined leave the graph as it is.
            if (earSide != EarSide.Left && earSide != EarSide.Right) return;

            // May be called from test callbacks off the UI thread, so it re-posts itself to the
            // control's thread.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(UpdateAbsorbanceGraph));
                return;
            }

            // Uses currentTestIndex, which stays -1 until SetTestIndex runs.
            var testData = TestDataManager.Instance().GetTestData(currentTestIndex);

            if (testData == null) return;

            // Any test type other than WBT leaves data null, so UpdateUIData only clears the view.
            WideBandTympTestDataMatrix data = null;
            if (testData.TestType == TestType.WBT)
            {
                // Takes the most recent data line for the current ear.
                data = (testData as WideBandTympanometryTestData).GetWideBandTestDataLine(earSide).LastOrDefault();
                if (data != null)
                {
                    // If cursor is moved
                    if (markerMoved && mouseDown)
                    {
                        // Recomputes the peak values for the dragged marker range; passing data by
                        // ref lets the call replace the instance that is drawn next.
                        SCDTools.CalculateAll(ref data, rangeStartMarker.Position.X, rangeEndMarker.Position.X);
                    }
                }
            }

            UpdateUIData(data);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Setting a new side recolours the labels and curve (blue for Left, red otherwise),
        /// re-centres the header, redraws the data and retints the shading. Assigning the current
        /// value does nothing.
        /// </summary>
        private EarSide EarSide
        {
            get => earSide;
            set
            {
                if (earSide == value)
                {
                    return;
                }

                earSide = value;
                var color = earSide == EarSide.Left ? Colors.Blue : Colors.Red;
                labelTestName1.ForeColor = color;
                absorbanceDiffCurve.Color = color;
                labelDepthValue.ForeColor =
                    labelSizeValue.ForeColor = labelRangeMinValue.ForeColor = labelRangeMaxValue.ForeColor = color;

                PlaceTextAndEar();

                UpdateAbsorbanceGraph();
                GraphShading(value);
            }
        }
        #endregion

        #region ISessionObserver Members

        /// <summary>
        /// Activates this instance.
        /// </summary>
        /// <param name="testIndex">Index of the test.</param> 
        public void Activate(int testIndex)
        {
            // Passes the stored side back through the EarSide setter, which returns early when the
            // value is unchanged.
            OnChangeSelectedEar(earSide);
        }

        /// <summary>
        /// Clear results.
        /// </summary>
        /// <param name="testIndex">Index of the test.</param>
        /// <param name="subIndex">Index of the sub test.</param>
        public void ClearControl(int testIndex, int subIndex)
        {
            Clear(true);
        }

        /// <summary>
        /// Clears the control.
        /// </summary>
        public void ClearControl()
        {
            Clear(true);
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns> A <see cref="T:IA.Common.DisplayWizard.Interfaces.IDockingControl"></see> </returns> 
        public IDockingControl Clone()
        {
            // The copy keeps the AssociatedTests, so it responds to the same tests.
            return new SCDControl() { AssociatedTests = AssociatedTests };
        }

        /// <summary>
        /// Creates a new instance of the control.
        /// </summary>
        public System.Windows.Forms.UserControl Create()
        {
            // Unlike Clone, this returns an instance with the designer's default AssociatedTests.
            return new SCDControl();
        }

        /// <summary>
        /// Desctivate this instance.
        /// </summary>
        public void Deactivate()
        {
        }

        /// <summary>
        /// Does the pause.
        /// </summary>
        /// <param name="testIndex">Index of the test.</param> 
        /// <param name="subtest">The subtest.</param> 
        /// <param name="value">Pause value</param> 
        public void DoPause(int testIndex, int subtest, int value)
        {
        }

        /// <summary>
        /// Gets the control settings.
        /// </summary>
        /// <returns></returns>
        public ControlSettings GetControlSettings()
        {
            // Settings carry only the associated tests.
            return new WideBandAbsorbanceControlSettings() { AssociatedTests = AssociatedTests };
        }

        /// <summary>
        /// Gets the default size of the panel.
        /// </summary>
        /// <returns> </returns> 
        public Size GetDefaultSize()
        {
            // Reuses AbsorbanceMax for both dimensions, which gives 50 by 50.
            return new Size(AbsorbanceMax, AbsorbanceMax);
        }

        /// <summary>
        /// Gets the dock style.
        /// </summary>
        /// <returns></returns>
        public DockStyle GetDockStyle()
        {
            return Dock;
        }

        /// <summary>
        /// Initializes the usercontrol.
        /// </summary>
        public void InitializeUsercontrol()
        {
            // Full reset, including the markers returning to their default range.
            Clear(true);
        }

        /// <summary>
        /// Loads the by display wizard.
        /// </summary>
        /// <param name="testes">The testes.</param> 
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
        }

        /// <summary>
        /// Loads the protocol.
        /// </summary>
        /// <param name="selectedTestName">Name of the selected test.</param>
        public void LoadProtocol(string selectedTestName)
        {
        }

        /// <summary>
        /// Called when [change selected ear].
        /// </summary>
        /// <param name="side">Ear side.</param>
        public void OnChangeSelectedEar(EarSide side)
        {
            // Routed through the property, so the redraw and recolouring happen only when the side
            // changes.
            EarSide = side;
        }

        /// <summary>
        /// Channel closed, unsubscribe the instance object from the events.
        /// </summary>
        public void OnClose()
        {
        }

        /// <summary>
        /// Called when [data ready].
        /// </summary>
        /// <param name="p">Data.</param>
        public void OnDataReady(int p)
        {
        }

        /// <summary>
        /// Called when pressure measurement is ready.
        /// </summary>
        /// <param name="testIndex">Index of the test.</param> 
        /// <param name="subIndex">The sub test.</param> 
        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
        }

        /// <summary>
        /// Called when the settings change.
        /// </summary>
        /// <param name="testIndex">Index of the tests.</param> 
        /// <param name="subIndex">The sub index</param> 
        public void OnSettingsChanged(int testIndex, int subIndex)
        {
        }

        /// <summary>
        /// Resets the settings.
        /// </summary>
        public void ResetSettings()
        {
        }

        /// <summary>
        /// Starts the test.
        /// </summary>
        /// <param name="testIndex">Index of the tests.</param> 
        /// <param name="subIndex">Index of the sub test.</param>
        public void OnStartTest(int testIndex, int subIndex)
        {
            // Ignores starts for any test other than the one last set, starts that repeat while
            // running, and tests not associated with this control.
            if (currentTestIndex != testIndex) return;
            if (testIsRunning) return;
            if (!AssociatedTests.Contains(testIndex)) return;

            selectedEar = logicManager.Earside;
            // Ignores the start when the selected ear differs from this control's side, unless the
            // control side is Both.
            if (EarSide != selectedEar && EarSide != EarSide.Both) return;

            testIsRunning = true;
            currentTestIndex = testIndex;
            // Clears data but keeps the markers, so a user-chosen range survives into the next
            // run.
            Clear(false);
        }

        /// <summary>
        /// Sub tests done.
        /// </summary>
        /// <param name="testIndex">Index of the tests.</param> 
        public void OnSubTestDone(int testIndex)
        {
        }

        /// <summary>
        /// Called when [sub test start].
        /// </summary>
        /// <param name="testindex">The testindex.</param> 
        /// <param name="subindex">The subindex.</param> 
        public void OnSubTestStart(int testindex, int subindex)
        {
        }

        /// <summary>
        /// Tests the change.
        /// </summary>
        /// <param name="testIndex">Index of the tests.</param> 
        public void OnTestChange(int testIndex)
        {
        }

        /// <summary>
        /// Called when [test done].
        /// </summary>
        /// <param name="testIndex">Index of the tests.</param> 
        /// <param name="subIndex">The sub test.</param> 
        public void OnTestDone(int testIndex, int subIndex)
        {
            // Clears the running flag before redrawing, so the next OnStartTest is accepted.
            testIsRunning = false;
            UpdateAbsorbanceGraph();
        }

        /// <summary>
        /// Sends the message to controls.
        /// </summary>
        /// <param name="obj">The obj.</param> 
        public void SendMessageToControls(object obj)
        {
        }

        /// <summary>
        /// Sets the control settings.
        /// </summary>
        /// <param name="settings">Settings.</param> 
        public void SetControlSettings(ControlSettings settings)
        {
        }

        /// <summary>
        /// Sets if the test is started from manual mode GUI or from the automated mode GUI.
        /// </summary>
        /// <param name="isManual"></param>
        public void SetManualMode(bool isManual)
        {
        }
        
        /// <summary>
        /// Sets the test index.
        /// </summary>
        /// <param name="testIndex"></param>
        public void SetTestIndex(int testIndex)
        {
            // Re-selecting the same test does not redraw.
            if (testIndex == currentTestIndex) return;

            currentTestIndex = testIndex;
            UpdateAbsorbanceGraph();
        }

        /// <summary>
        /// Settingses the changed.
        /// </summary>
        public void SettingsChanged()
        {
        }

        /// <summary>
        /// Shows the warning.
        /// </summary>
        /// <param name="subIndex">Index of the sub test.</param>
        /// <param name="text">Warning text.</param>
        /// <param name="level">Warning level.</param>
        public void ShowWarning(int subIndex, string text, int level)
        {
        }

        /// <summary>
        /// Unloadeds the by display wizard.
        /// </summary>
        public void UnloadedByDisplayWizard()
        {
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern; the designer components container is released only on an
            // explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// Designer layout: a filled rounded panel holding the title, the ear icon, a 4x2 table of
        /// name and value labels, and the chart. The chart's mouse events are wired to track drags.
        /// AssociatedTests comes from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SCDControl));
            this.panelSCD = new ZALNERO.Common.UI.Panel();
            this.labelTestName1 = new ZALNERO.Common.UI.Label();
            this.panelEar1 = new ZALNERO.Common.UI.Panel();
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.labelDepth = new ZALNERO.Common.UI.Label();
            this.labelDepthValue = new ZALNERO.Common.UI.Label();
            this.labelRangeMin = new ZALNERO.Common.UI.Label();
            this.labelRangeMinValue = new ZALNERO.Common.UI.Label();
            this.labelSize = new ZALNERO.Common.UI.Label();
            this.labelRangeMax = new ZALNERO.Common.UI.Label();
            this.labelSizeValue = new ZALNERO.Common.UI.Label();
            this.labelRangeMaxValue = new ZALNERO.Common.UI.Label();
            this.scdChart = new ZALNERO.Common.IaGraph.Chart();
            this.panelSCD.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSCD
            // 
            this.panelSCD.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(134)))), ((int)(((byte)(180)))), ((int)(((byte)(186)))));
            this.panelSCD.Controls.Add(this.labelTestName1);
            this.panelSCD.Controls.Add(this.panelEar1);
            this.panelSCD.Controls.Add(this.tableLayoutPanel1);
            this.panelSCD.Controls.Add(this.scdChart);
            this.panelSCD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSCD.DropShadow = true;
            this.panelSCD.Location = new System.Drawing.Point(4, 4);
            this.panelSCD.Name = "panelSCD";
            this.panelSCD.RoundCorners = ZALNERO.Common.UI.Corners.All;
            this.panelSCD.Size = new System.Drawing.Size(630, 552);
            this.panelSCD.TabIndex = 0;
            // 
            // labelTestName1
            // 
            this.labelTestName1.AutoSize = true;
            this.labelTestName1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelTestName1.BorderWidth = 1F;
            this.labelTestName1.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelTestName1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelTestName1.Location = new System.Drawing.Point(294, 8);
            this.labelTestName1.Name = "labelTestName1";
            this.labelTestName1.PaintType = ZALNERO.Common.UI.Label.PaintTypes.BorderedText;
            this.labelTestName1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelTestName1.Size = new System.Drawing.Size(72, 17);
            this.labelTestName1.TabIndex = 4;
            this.labelTestName1.Text = "test name";
            this.labelTestName1.SubIndicatorItem01 = true;
            this.labelTestName1.SubText = "";
            this.labelTestName1.SubTextColor = System.Drawing.Color.DarkGray;

            // 
            // panelEar1
            // 
            this.panelEar1.Location = new System.Drawing.Point(248, 8);
            this.panelEar1.Name = "panelEar1";
            this.panelEar1.Size = new System.Drawing.Size(24, 24);
            this.panelEar1.TabIndex = 5;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.Controls.Add(this.labelDepth, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelDepthValue, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelRangeMin, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelRangeMinValue, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelSize, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelRangeMax, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelSizeValue, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelRangeMaxValue, 3, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(103, 470);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(450, 63);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // labelDepth
            // 
            this.labelDepth.AutoEllipsis = true;
            this.labelDepth.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelDepth.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelDepth.BorderWidth = 1F;
            this.labelDepth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDepth.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelDepth.ForeColor = System.Drawing.Color.Black;
            this.labelDepth.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDepth.Location = new System.Drawing.Point(8, 2);
            this.labelDepth.Margin = new System.Windows.Forms.Padding(0, 2, 1, 2);
            this.labelDepth.Name = "labelDepth";
            this.labelDepth.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.labelDepth.PaintType = ZALNERO.Common.UI.Label.PaintTypes.BorderedText;
            this.labelDepth.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelDepth.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelDepth.RoundCorners = ZALNERO.Common.UI.Corners.TopLeft;
            this.labelDepth.Size = new System.Drawing.Size(181, 27);
            this.labelDepth.TabIndex = 0;
            this.labelDepth.Text = "Peak depth (%)";
            this.labelDepth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelDepth.SubIndicatorItem01 = true;
            this.labelDepth.SubText = "";
            this.labelDepth.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelDepthValue
            // 
            this.labelDepthValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelDepthValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelDepthValue.BorderWidth = 1F;
            this.labelDepthValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDepthValue.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelDepthValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.labelDepthValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDepthValue.Location = new System.Drawing.Point(191, 2);
            this.labelDepthValue.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.labelDepthValue.Name = "labelDepthValue";
            this.labelDepthValue.PaintType = ZALNERO.Common.UI.Label.PaintTypes.BorderedText;
            this.labelDepthValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelDepthValue.Size = new System.Drawing.Size(33, 27);
            this.labelDepthValue.TabIndex = 2;
            this.labelDepthValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelDepthValue.SubIndicatorItem01 = true;
            this.labelDepthValue.SubText = "";
            this.labelDepthValue.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelRangeMin
            // 
            this.labelRangeMin.AutoEllipsis = true;
            this.labelRangeMin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelRangeMin.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelRangeMin.BorderWidth = 1F;
            this.labelRangeMin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRangeMin.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelRangeMin.ForeColor = System.Drawing.Color.Black;
            this.labelRangeMin.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelRangeMin.Location = new System.Drawing.Point(8, 33);
            this.labelRangeMin.Margin = new System.Windows.Forms.Padding(0, 2, 1, 2);
            this.labelRangeMin.Name = "labelRangeMin";
            this.labelRangeMin.PaintType = ZALNERO.Common.UI.Label.PaintTypes.BorderedTextWithRoundedCorners;
            this.labelRangeMin.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRangeMin.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelRangeMin.RoundCorners = ZALNERO.Common.UI.Corners.BottomLeft;
            this.labelRangeMin.Size = new System.Drawing.Size(181, 28);
            this.labelRangeMin.TabIndex = 0;
            this.labelRangeMin.Text = "Peak range min (Hz)";
            this.labelRangeMin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelRangeMin.SubIndicatorItem01 = true;
            this.labelRangeMin.SubText = "";
            this.labelRangeMin.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelRangeMinValue
            // 
            this.labelRangeMinValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelRangeMinValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelRangeMinValue.BorderWidth = 1F;
            this.labelRangeMinValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRangeMinValue.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelRangeMinValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.labelRangeMinValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelRangeMinValue.Location = new System.Drawing.Point(191, 33);
            this.labelRangeMinValue.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.labelRangeMinValue.Name = "labelRangeMinValue";
            this.labelRangeMinValue.PaintType = ZALNERO.Common.UI.Label.PaintTypes.BorderedText;
            this.labelRangeMinValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRangeMinValue.Size = new System.Drawing.Size(33, 28);
            this.labelRangeMinValue.TabIndex = 2;
            this.labelRangeMinValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelRangeMinValue.SubIndicatorItem01 = true;
            this.labelRangeMinValue.SubText = "";
            this.labelRangeMinValue.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelSize
            // 
            this.labelSize.AutoEllipsis = true;
            this.labelSize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelSize.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelSize.BorderWidth = 1F;
            this.labelSize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSize.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelSize.ForeColor = System.Drawing.Color.Black;
            this.labelSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSize.Location = new System.Drawing.Point(228, 2);
            this.labelSize.Margin = new System.Windows.Forms.Padding(3, 2, 1, 2);
            this.labelSize.Name = "labelSize";
            this.labelSize.PaintType = ZALNERO.Common.UI.Label.PaintTypes.BorderedTextWithRoundedCorners;
            this.labelSize.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelSize.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelSize.Size = new System.Drawing.Size(178, 27);
            this.labelSize.TabIndex = 0;
            this.labelSize.Text = "Peak size (%)";
            this.labelSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelSize.SubIndicatorItem01 = true;
            this.labelSize.SubText = "";
            this.labelSize.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelRangeMax
            // 
            this.labelRangeMax.AutoEllipsis = true;
            this.labelRangeMax.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelRangeMax.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelRangeMax.BorderWidth = 1F;
            this.labelRangeMax.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRangeMax.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelRangeMax.ForeColor = System.Drawing.Color.Black;
            this.labelRangeMax.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelRangeMax.Location = new System.Drawing.Point(228, 33);
            this.labelRangeMax.Margin = new System.Windows.Forms.Padding(3, 2, 1, 2);
            this.labelRangeMax.Name = "labelRangeMax";
            this.labelRangeMax.PaintType = ZALNERO.Common.UI.Label.PaintTypes.BorderedTextWithRoundedCorners;
            this.labelRangeMax.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRangeMax.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelRangeMax.Size = new System.Drawing.Size(178, 28);
            this.labelRangeMax.TabIndex = 0;
            this.labelRangeMax.Text = "Peak range max (Hz)";
            this.labelRangeMax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelRangeMax.SubIndicatorItem01 = true;
            this.labelRangeMax.SubText = "";
            this.labelRangeMax.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelSizeValue
            // 
            this.labelSizeValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelSizeValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelSizeValue.BorderWidth = 1F;
            this.labelSizeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSizeValue.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelSizeValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.labelSizeValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSizeValue.Location = new System.Drawing.Point(408, 2);
            this.labelSizeValue.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.labelSizeValue.Name = "labelSizeValue";
            this.labelSizeValue.PaintType = ZALNERO.Common.UI.Label.PaintTypes.BorderedText;
            this.labelSizeValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelSizeValue.RoundCorners = ZALNERO.Common.UI.Corners.TopRight;
            this.labelSizeValue.Size = new System.Drawing.Size(33, 27);
            this.labelSizeValue.TabIndex = 2;
            this.labelSizeValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelSizeValue.SubIndicatorItem01 = true;
            this.labelSizeValue.SubText = "";
            this.labelSizeValue.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelRangeMaxValue
            // 
            this.labelRangeMaxValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.labelRangeMaxValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelRangeMaxValue.BorderWidth = 1F;
            this.labelRangeMaxValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRangeMaxValue.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelRangeMaxValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.labelRangeMaxValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelRangeMaxValue.Location = new System.Drawing.Point(408, 33);
            this.labelRangeMaxValue.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.labelRangeMaxValue.Name = "labelRangeMaxValue";
            this.labelRangeMaxValue.PaintType = ZALNERO.Common.UI.Label.PaintTypes.BorderedText;
            this.labelRangeMaxValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRangeMaxValue.RoundCorners = ZALNERO.Common.UI.Corners.BottomRight;
            this.labelRangeMaxValue.Size = new System.Drawing.Size(33, 28);
            this.labelRangeMaxValue.TabIndex = 2;
            this.labelRangeMaxValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelRangeMaxValue.SubIndicatorItem01 = true;
            this.labelRangeMaxValue.SubText = "";
            this.labelRangeMaxValue.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // scdChart
            // 
            this.scdChart.BackColor = System.Drawing.Color.White;
            this.scdChart.CurvesInFront = false;
            this.scdChart.CustomMargin = new System.Windows.Forms.Padding(-1);
            this.scdChart.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.scdChart.ForceGdiDrawing = false;
            this.scdChart.Location = new System.Drawing.Point(54, 92);
            this.scdChart.LockMarkerToMouse = null;
            this.scdChart.Name = "scdChart";
            this.scdChart.ShowCoordinateSystems = true;
            this.scdChart.ShowGridLines = true;
            this.scdChart.Size = new System.Drawing.Size(546, 353);
            this.scdChart.TabIndex = 0;
            this.scdChart.TitleText = "Chart title";
            this.scdChart.TitleTextColor = System.Drawing.Color.Black;
            this.scdChart.TitleTextFont = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.scdChart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scdChart_MouseDown);
            this.scdChart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scdChart_MouseUp);
            // 
            // SCDControl
            // 
            this.AssociatedTests = ((System.Collections.Generic.List<int>)(resources.GetObject("$this.AssociatedTests")));
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panelSCD);
            this.Name = "SCDControl";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Size = new System.Drawing.Size(638, 560);
            this.Load += new System.EventHandler(this.SCDControl_Load);
            this.Resize += new System.EventHandler(this.SCDControl_Resize);
            this.panelSCD.ResumeLayout(false);
            this.panelSCD.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Global Variables
        /// <summary>
        /// Child controls created in InitializeComponent; the layout and data methods above assume
        /// they are all non-null.
        /// </summary>
        private ZALNERO.Common.UI.Panel panelSCD;
        private Chart scdChart;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.Label labelDepth;
        private ZALNERO.Common.UI.Label labelDepthValue;
        private ZALNERO.Common.UI.Label labelRangeMin;
        private ZALNERO.Common.UI.Label labelRangeMinValue;
        private ZALNERO.Common.UI.Label labelSize;
        private ZALNERO.Common.UI.Label labelRangeMax;
        private ZALNERO.Common.UI.Label labelSizeValue;
        private ZALNERO.Common.UI.Label labelRangeMaxValue;
        private IContainer components;
        private ZALNERO.Common.UI.Label labelTestName1;
        private ZALNERO.Common.UI.Panel panelEar1;
        #endregion
    }
}
