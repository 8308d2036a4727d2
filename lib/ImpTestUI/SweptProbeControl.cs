/*
 * Shows a swept probe tone test as two stacked charts: the tympanograms before and after the sweep
 * at the top and the sweep below. Each chart's curves are filled from the stored results of the
 * shown ear, indexed by sub-test 0, 1 and 2. Activate, ReloadData and the ear changes replace all
 * three curves at once. During a run, OnStartTest records the test and sub-test and sets
 * runThisTest, OnSubTestStart moves to the next curve, OnDataReady appends points, and OnTestDone
 * stops the live drawing. SetAxes rescales after each change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ImpCommon;
using ImpCommon.Properties;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;

namespace ImpTestUI
{
    /// <summary>
    /// The view of the swept probe tone test: the tympanograms before and after the sweep
    /// (admittance over pressure) and the sweep itself (admittance over probe-tone frequency), for
    /// one ear or the selected one, drawn while the test runs and reloaded from the test data.
    /// </summary>
    public class SweptProbeControl : TitanUserControl, IDockingControl, ISessionObserver, ControlTransferInterface, ISettingObserver
    {
        /// <summary>
        /// Sub-test indices double as curve keys for CurveOf, and ReloadData loops from
        /// PreTympIndex to PostTympIndex, so the three values must stay consecutive.
        /// </summary>
        private const int PreTympIndex = 0;
        private const int SweepIndex = 1;
        private const int PostTympIndex = 2;

        private readonly TestDataManager testDataManager = TestDataManager.Instance();
        private readonly LogicManager logicManager = LogicManager.Instance();
        private readonly PanelWithHeadline panel;
        private readonly Chart tympChart;
        private readonly Chart sweepChart;
        private readonly LineCurve preTympCurve;
        private readonly LineCurve postTympCurve;
        private readonly LineCurve sweepCurve;
        private readonly ContextMenuStrip contextMenu = new ContextMenuStrip();
        private readonly ToolStripMenuItem showLeftMenuItem = new ToolStripMenuItem();
        private readonly ToolStripMenuItem showRightMenuItem = new ToolStripMenuItem();
        private readonly ToolStripMenuItem showSelectedMenuItem = new ToolStripMenuItem();

        /// <summary>
        /// Selected means the view follows selectedEar rather than a fixed ear.
        /// </summary>
        private EarSide earSide = EarSide.Selected;
        /// <summary>
        /// -1 means no test; CurrentTestData then yields null and SetAxes falls back to its default
        /// frequency range.
        /// </summary>
        private int currentTestIndex = -1;
        private int currentSubIndex = -1;
        /// <summary>
        /// Gates OnDataReady, so only a run this control accepted in OnStartTest adds points.
        /// </summary>
        private bool runThisTest;

        public SweptProbeControl()
        {
            testType = TestType.SweptProbeTone;
            Name = ImpConstants.SweptProbeToneControlName;
            BackColor = Color.Transparent;
            panel = new PanelWithHeadline(logicManager.Earside) { Dock = DockStyle.Fill, Heading = Resources.SPTControl };
            Controls.Add(panel);

            tympChart = new Chart { Dock = DockStyle.Top, TitleText = string.Empty };
            sweepChart = new Chart { Dock = DockStyle.Fill, TitleText = string.Empty };
            // The Fill chart is added before the Top chart so WinForms docks the tympanogram chart
            // first and the sweep chart fills the remaining space.
            panel.Content.Controls.Add(sweepChart);
            panel.Content.Controls.Add(tympChart);
            // Keeps the tympanogram chart at half the content height on each resize, e.g. 400 px
            // of content gives 200 px to each chart.
            panel.Content.Resize += (sender, e) => tympChart.Height = panel.Content.Height / 2;

            CoordinateSystem tympCoordinates = tympChart.NewCoordinateSystem();
            tympCoordinates.XAxis.Min = -600;
            tympCoordinates.XAxis.Max = 400;
            tympCoordinates.XAxis.SetUnits(Resources.StringDapa, 1);
            tympCoordinates.XAxis.LabelFormat = "0";
            tympCoordinates.XAxis.AddLabels(-600, 400, 5);
            tympCoordinates.XAxis.SetAutoGrid(-600, 400, 10, LineStyle.Dash);
            tympCoordinates.YAxis.SetUnits(Resources.StringMl, 1);
            tympCoordinates.YAxis.LabelFormat = "0.0";
            // Both tympanograms share tympCoordinates, so SetAxes scales them together through
            // preTympCurve's coordinate system.
            preTympCurve = NewCurve(tympChart, tympCoordinates, LineStyle.Solid);
            postTympCurve = NewCurve(tympChart, tympCoordinates, LineStyle.Dash);

            CoordinateSystem sweepCoordinates = sweepChart.NewCoordinateSystem();
            sweepCoordinates.XAxis.SetUnits(Resources.StringHz, 1);
            sweepCoordinates.XAxis.LabelFormat = "0";
            sweepCoordinates.YAxis.SetUnits(Resources.StringMl, 1);
            sweepCoordinates.YAxis.LabelFormat = "0.0";
            sweepCurve = NewCurve(sweepChart, sweepCoordinates, LineStyle.Solid);

            minLarge = new Size(350, 450);
            minMedium = new Size(210, 240);
            minSmall = new Size(100, 100);

            showLeftMenuItem.Text = Resources.StringShow + " " + Resources.StringLeft.ToLower();
            showRightMenuItem.Text = Resources.StringShow + " " + Resources.StringRight.ToLower();
            showSelectedMenuItem.Text = Resources.StringShow + " " + Resources.StringSelectedEar;
            // Clicks go through the EarSide setter so the check marks and the reload follow.
            showLeftMenuItem.Click += (sender, e) => EarSide = EarSide.Left;
            showRightMenuItem.Click += (sender, e) => EarSide = EarSide.Right;
            showSelectedMenuItem.Click += (sender, e) => EarSide = EarSide.Selected;
            contextMenu.Items.Add(showLeftMenuItem);
            contextMenu.Items.Add(showRightMenuItem);
            contextMenu.Items.Add(showSelectedMenuItem);

            // With currentTestIndex still -1 this sets 200-2000 Hz and 0-1.5 ml.
            SetAxes();
        }

        /// <summary>The ear shown: left, right, or the selected one.</summary>
        public EarSide EarSide
        {
            get
            {
                return earSide;
            }
            set
            {
                // Reloads even when the value is unchanged.
                earSide = value;
                showLeftMenuItem.Checked = value == EarSide.Left;
                showRightMenuItem.Checked = value == EarSide.Right;
                showSelectedMenuItem.Checked = value == EarSide.Selected;
                ReloadData();
            }
        }

        /// <summary>The ear whose data is shown.</summary>
        private EarSide ShownEar
        {
            get { return earSide == EarSide.Selected ? selectedEar : earSide; }
        }

        private static LineCurve NewCurve(Chart chart, CoordinateSystem coordinates, LineStyle style)
        {
            // The curve gets its coordinate system, style and width before it is added to the
            // chart.
            LineCurve curve = chart.NewCurve<LineCurve>();
            curve.CoordinateSystem = coordinates;
            curve.LineStyle = style;
            curve.LineWidth = 2;
            chart.AddCurve(curve);
            return curve;
        }

        private SweptProbeToneTestData CurrentTestData
        {
            // Null when there is no test or the data at the index is not swept probe tone data.
            get { return currentTestIndex < 0 ? null : testDataManager.GetTestData(currentTestIndex) as SweptProbeToneTestData; }
        }

        /// <summary>
        /// The frequency axis from the test's settings (200-2000 Hz without them), the admittance
        /// axes from 0 to the largest value shown (at least 1.5 ml).
        /// </summary>
        private void SetAxes()
        {
            SweptProbeToneSettings settings = currentTestIndex < 0 ? null : logicManager.GetTestSettings(currentTestIndex) as SweptProbeToneSettings;
            int startFrequency = settings?.StartFreq ?? 200;
            int stopFrequency = settings?.StopFreq ?? 2000;
            // Keeps the frequency range positive, e.g. start and stop both 1000 give 1000-1100 Hz.
            if (stopFrequency <= startFrequency)
            {
                stopFrequency = startFrequency + 100;
            }

            Axis frequencyAxis = sweepCurve.CoordinateSystem.XAxis;
            frequencyAxis.ClearLabels();
            frequencyAxis.ClearGridLines();
            frequencyAxis.Min = startFrequency;
            frequencyAxis.Max = stopFrequency;
            frequencyAxis.AddLabels(startFrequency, stopFrequency, 4);
            frequencyAxis.SetAutoGrid(startFrequency, stopFrequency, 8, LineStyle.Dash);

            // Pre and post points are combined because the two curves share one Y axis.
            SetAdmittanceAxis(preTympCurve.CoordinateSystem.YAxis, preTympCurve.DataList.Concat(postTympCurve.DataList));
            SetAdmittanceAxis(sweepCurve.CoordinateSystem.YAxis, sweepCurve.DataList);
        }

        private static void SetAdmittanceAxis(Axis axis, IEnumerable<XYPoint> points)
        {
            // Adds 10% headroom with a floor of 1.5: a largest value of 2.0 gives 2.2, 1.0 gives
            // 1.1 and so 1.5, and no points give 0 and so 1.5.
            double max = Math.Max(1.5, points.Select(point => point.Y).DefaultIfEmpty(0).Max() * 1.1);
            axis.ClearLabels();
            axis.ClearGridLines();
            axis.Min = 0;
            axis.Max = max;
            axis.AddLabels(0, max, 3);
            axis.SetAutoGrid(0, max, 6, LineStyle.Dash);
        }

        private LineCurve CurveOf(int subIndex)
        {
            switch (subIndex)
            {
                case PreTympIndex:
                    return preTympCurve;
                case SweepIndex:
                    return sweepCurve;
                case PostTympIndex:
                    return postTympCurve;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Shows the stored curves of the shown ear in its colour (empty without data).
        /// </summary>
        private void ReloadData()
        {
            EarSide shown = ShownEar;
            // Left is blue; any other ear is red.
            Color color = shown == EarSide.Left ? Colors.Blue : Colors.Red;
            panel.EarSide = shown;
            SweptProbeToneTestData testData = CurrentTestData;
            for (int subIndex = PreTympIndex; subIndex <= PostTympIndex; subIndex++)
            {
                LineCurve curve = CurveOf(subIndex);
                curve.Color = color;
                // Without test data each curve gets a new empty list, so the previous ear's or
                // test's points disappear.
                curve.DataList = testData == null ? new List<XYPoint>() : testData.GetTestDataLine(subIndex, shown).ResultData.Copy().DataList;
            }

            // Axes are recomputed after the data so the admittance scale fits the new points
            // before both charts redraw.
            SetAxes();
            tympChart.UpdateUi();
            sweepChart.UpdateUi();
        }

        #region IDockingControl

        public UserControl Create()
        {
            // A fresh instance with default ear and no associated tests.
            return new SweptProbeControl();
        }

        public DockStyle GetDockStyle()
        {
            return Dock;
        }

        public Size GetDefaultSize()
        {
            return new Size(50, 100);
        }

        /// <summary>
        /// Offers the show menu and a "show from" entry for each swept probe tone test of the
        /// protocol; without associated tests the control takes them all.
        /// </summary>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            ContextMenuStrip = contextMenu;
            ContextMenuStrip.Items.Add(new ToolStripSeparator());
            // Computed once before the loop, so a control loaded without associations takes every
            // matching test, not only the first.
            bool isFirst = AssociatedTests.Count == 0;
            for (int j = 0; j < testes.Count; j++)
            {
                // The types are compared as integers; entries of other tests get no menu item.
                if ((int)testes[j].testType != (int)testType)
                {
                    continue;
                }

                if (isFirst)
                {
                    AssociateWithTest(j);
                }

                // Tag holds the test index for DWAssociateTest_Click; MergeIndex 101 + j keeps the
                // entries in protocol order.
                ToolStripMenuItem item = new ToolStripMenuItem(Resources.StringShowFrom + " " + testes[j].testName) { CheckOnClick = true, Checked = AssociatedTestsContains(j), Tag = j, MergeIndex = 101 + j };
                item.Click += DWAssociateTest_Click;
                ContextMenuStrip.Items.Add(item);
            }
        }

        public void UnloadedByDisplayWizard()
        {
            ContextMenuStrip = null;
        }

        public IDockingControl Clone()
        {
            // Setting EarSide on the clone runs its ReloadData before AssociatedTests is assigned.
            return new SweptProbeControl { EarSide = EarSide, AssociatedTests = AssociatedTests };
        }

        #endregion

        #region ISessionObserver

        /// <summary>
        /// A run of an associated test on the shown ear clears the curves and draws the run.
        /// </summary>
        public void OnStartTest(int testIndex, int subIndex)
        {
            // Runs of tests this control is not associated with are ignored.
            if (!AssociatedTests.Contains(testIndex))
            {
                return;
            }

            // Refreshes selectedEar so ShownEar matches the ear being tested.
            selectedEar = logicManager.Earside;
            // A view fixed on the other ear keeps its data and leaves runThisTest false, so
            // OnDataReady ignores the run.
            if (earSide != EarSide.Selected && earSide != selectedEar)
            {
                return;
            }

            currentTestIndex = testIndex;
            currentSubIndex = subIndex;
            runThisTest = true;
            // Starts from whatever the test data holds when the run starts.
            ReloadData();
        }

        private delegate void DataReadyDelegate(int p);

        /// <summary>Adds the newest point of the running sub-test to its curve.</summary>
        public void OnDataReady(int p)
        {
            // Checked before marshalling, so notifications for other runs are never posted to the
            // UI thread.
            if (!runThisTest)
            {
                return;
            }

            if (InvokeRequired)
            {
                // Re-enters on the UI thread asynchronously; runThisTest is read again there, so
                // points arriving after OnTestDone are dropped.
                BeginInvoke(new DataReadyDelegate(OnDataReady), p);
                return;
            }

            SweptProbeToneTestData testData = CurrentTestData;
            LineCurve curve = CurveOf(currentSubIndex);
            if (testData == null || curve == null)
            {
                return;
            }

            // Each notification appends only the result's last point, so the curve grows by one
            // point a call.
            ResultData result = testData.GetTestDataLine(currentSubIndex, ShownEar).ResultData;
            if (result.GetCount() > 0)
            {
                curve.DataList.Add(new XYPoint(result.GetLastX(), result.GetLastY()));
                // Rescales the axes, then redraws only the chart of the running sub-test.
                SetAxes();
                (currentSubIndex == SweepIndex ? sweepChart : tympChart).UpdateUi();
            }
        }

        public void OnTestDone(int testIndex, int subIndex)
        {
            // Stops live drawing; the test and sub-test indices are kept for later reloads.
            runThisTest = false;
        }

        public void OnSubTestDone(int testIndex)
        {
        }

        public void OnSubTestStart(int testIndex, int subIndex)
        {
            // Moves later points onto the curve of the new sub-test, e.g. from the pre-tympanogram
            // to the sweep.
            if (runThisTest && testIndex == currentTestIndex)
            {
                currentSubIndex = subIndex;
            }
        }

        public void OnTestChange(int testIndex)
        {
        }

        public void ClearControl(int testIndex, int subIndex)
        {
        }

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
        }

        #endregion

        #region ISettingObserver

        public void OnSettingsChanged(int testIndex, int subIndex)
        {
            // A new start or stop frequency takes effect on the frequency axis at once; the curves
            // are not reloaded.
            SetAxes();
        }

        #endregion

        #region ControlTransferInterface

        public void InitializeUsercontrol()
        {
            currentTestIndex = -1;
            // With -1, Activate picks the first associated test, or none.
            Activate(-1);
        }

        public void OnClose()
        {
        }

        public void OnChangeSelectedEar(EarSide side)
        {
            selectedEar = side;
            // A view fixed on one ear ignores changes of the selected ear.
            if (earSide == EarSide.Selected)
            {
                ReloadData();
            }
        }

        /// <summary>
        /// Shows the test (or, for a test the control is not associated with, its first
        /// associated test; none without any).
        /// </summary>
        public void Activate(int testIndex)
        {
            // With associated tests [3, 5], Activate(5) shows 5, Activate(7) shows 3, and no
            // associations give -1.
            currentTestIndex = AssociatedTests.Contains(testIndex) ? testIndex : AssociatedTests.Count > 0 ? AssociatedTests[0] : -1;
            selectedEar = logicManager.Earside;
            ReloadData();
        }

        public void Deactivate()
        {
        }

        public void SetManualMode(bool isManual)
        {
        }

        public void SendMessageToControls(object obj)
        {
        }

        public void DoPause(int testIndex, int subtest, int value)
        {
        }

        public void ShowWarning(int subIndex, string text, int level)
        {
        }

        public void ResetSettings()
        {
        }

        /// <summary>Takes the index of an associated swept probe tone test.</summary>
        public void SetTestIndex(int testIndex)
        {
            // Only stores the index; nothing is redrawn until the next reload.
            if (testDataManager.GetTestData(testIndex) is SweptProbeToneTestData && AssociatedTestsContains(testIndex))
            {
                currentTestIndex = testIndex;
            }
        }

        public void SettingsChanged()
        {
        }

        public void LoadProtocol(string selectedTestName)
        {
        }

        /// <summary>Takes the ear (undefined: the selected one) and the tests from tympanogram view settings.</summary>
        public void SetControlSettings(ControlSettings settings)
        {
            if (settings is TympControlSettings tympSettings)
            {
                // Any value other than Left or Right, e.g. Undefined, means Selected. The setter
                // reloads before the associated tests are replaced, so that reload uses the
                // previous test index.
                EarSide = tympSettings.earSide == EarSide.Left || tympSettings.earSide == EarSide.Right ? tympSettings.earSide : EarSide.Selected;
                AssociatedTests = settings.AssociatedTests;
            }
        }

        public ControlSettings GetControlSettings()
        {
            // Selected is saved as Undefined, which SetControlSettings maps back to Selected.
            return new TympControlSettings
            {
                earSide = earSide == EarSide.Selected ? EarSide.Undefined : earSide,
                AssociatedTests = AssociatedTests
            };
        }

        #endregion

        public override void InvalidateAll()
        {
            // Forwards to both charts.
            tympChart.InvalidateAll();
            sweepChart.InvalidateAll();
        }
    }
}
