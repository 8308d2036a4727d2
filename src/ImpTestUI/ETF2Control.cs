/*
 * Draws an ETF2 test as a pressure-over-time chart with rows of numbered tube open/closed
 * pressures, and keeps both in step with session and setting events. Live data arrives through
 * OnStartTest, OnDataReady and OnTestDone: OnStartTest picks the data line and clears the view,
 * and each OnDataReady appends the latest result point and turns newly finished tube pairs into
 * labels through UpdateOpenPoints and AddLabel. Stored data is redrawn through Activate,
 * OnChangeSelectedEar and ReloadData. SetGraphArea rebuilds the axes, frame and tinted background
 * from the first ETF2 settings it finds. The EarSide property, the context menu and the
 * control-settings pair decide which ear is shown, and the display wizard adds one menu item for
 * each matching test.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using ImpCommon;
using ZALNERO.Common.DisplayWizard;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ImpCommon.Properties;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.UI;

namespace ImpTestUI
{

    /// <summary>
    /// Chart and label panels for one ETF2 test view. The ear it follows is either fixed (left,
    /// right) or stereo, which tracks the ear currently selected in the logic manager.
    /// </summary>
    public class ETF2Control : TitanUserControl,
        IDockingControl, ISessionObserver, ISettingObserver,
        ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.ControlTransferInterface
    {
        
        private LineCurve lineCurve;
        private LineCurve frameCurve;
        private FilledCurve backgroundCurve;
        private TextCurve textCurve;
        private CoordinateSystem coordinateSystem;
        /// <summary>
        /// Number of label rows already placed in panel1 and panel5. AddLabel uses it as the row
        /// position and increments it, so it must be reset whenever those panels are cleared.
        /// </summary>
        private int labelLines;

        /// <summary>
        /// Cached axis settings from the last SetGraphArea run. Both start at 0, so the first run
        /// with real settings always rebuilds the axes.
        /// </summary>
        private int startPressure;
        private int testDuration;

        private Chart chart1;
        private string strShow;
        private string strHz;
        private string strDaPa;
        private string strSelectedEar;

        /// <summary>
        /// How many tube pairs from the current live test already have labels. UpdateOpenPoints
        /// adds labels only for pairs beyond this count.
        /// </summary>
        private int openTubeCount;

        private int labelHeight = 24, labelWidth = 70;
        private int sideMargin = 8;

        private int slabelHeight = 14, slabelWidth = 60;

        /// <summary>
        /// Set only by OnStartTest when the test is associated and the ear matches. OnDataReady and
        /// OnTestDone ignore data while it is false.
        /// </summary>
        private bool runThisTest;

        private TestDataManager testDataManager = TestDataManager.Instance();
        private LogicManager logicManager = LogicManager.Instance();

        /// <summary>
        /// -1 means no test chosen yet. Activate treats -1 specially so that it never returns early
        /// on it.
        /// </summary>
        private int currentTestIndex = -1;
        private int currentSubIndex = -1;
        /// <summary>
        /// Auto-reset and initially unsignalled. OnStartTest gives the first signal, and each
        /// OnDataReady pass consumes it with WaitOne and signals it again, so one drawing pass runs
        /// at a time.
        /// </summary>
        private EventWaitHandle waitHandle =
            new EventWaitHandle(false, EventResetMode.AutoReset);
        /// <summary>
        /// Chooses how EarSide colours the background: outside the wizard, stereo follows the
        /// selected ear; inside it, stereo is grey.
        /// </summary>
        private bool isLoadedByDisplayWizard;

        /// <summary>
        /// Data line being shown, or null for an empty graph. ReloadData reads tube lists from this
        /// field, not from its argument.
        /// </summary>
        private ETF2TestDataLine currentDataLine;

        private ToolStripMenuItem ShowLeftMenuItem;
        private ToolStripMenuItem ShowRightMenuItem;
        private ToolStripMenuItem ShowSelectedMenuItem;
        private ContextMenuStrip contextMenuStrip1;
        private PanelWithHeadline panel;
        private ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide earSide;
        /// <summary>
        /// When true, AddLabel places no text markers on the chart but still adds the table rows.
        /// </summary>
        public bool isDeferoMode = false;

        public ETF2Control()
        {
            // testType must be set before LoadedByDisplayWizard compares test entries against it.
            testType = TestType.ETF2;

            InitializeComponent();

            // InitializeComponent added tableLayoutPanel1 directly to this control. It is removed
            // here so it can be re-parented into the headline panel's content area.
            Controls.Clear();

            selectedEar = logicManager.Earside;

            panel = new PanelWithHeadline(logicManager.Earside);
            panel.Dock = DockStyle.Fill;

            panel.Content.Controls.Add(tableLayoutPanel1);

            panel.Heading = Resources.ETFPerforated;
            Controls.Add(panel);

            // Init must run after InitializeComponent. It adds the chart to tableLayoutPanel1 and
            // overwrites the scroll bar SmallChange values the designer set (30) with 26 and 13.
            Init();

            Name = ImpConstants.ETF2ControlName;
            Dock = DockStyle.Top;
            this.EarSide = EarSide.stereo;


            // With null, ReloadData only resets the graph, which runs SetGraphArea and draws empty
            // axes for the current settings.
            ReloadData(null);
        }       
 

        public UserControl Create()
        {
            return new ETF2Control();
        }

        public Size GetDefaultSize()
        {
            return new System.Drawing.Size(50, 100);
        }

        public DockStyle GetDockStyle()
        {
            return Dock;
        }

        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            // Set first, so that any EarSide change from here on uses the wizard colouring (grey
            // for stereo).
            isLoadedByDisplayWizard = true;

            ResetGraph();
            panel.EarSide = earSide;
            // A fixed colour for each configured side. Stereo is grey here rather than the
            // selected ear's colour. A later SetGraphArea run that rebuilds the axes sets red or
            // blue again.
            switch (this.earSide)
            {
                case EarSide.left:
                    backgroundCurve.Color2 = Color.FromArgb(30, Color.Blue);
                    break;
                case EarSide.right:
                    backgroundCurve.Color2 = Color.FromArgb(30, Color.Red);

                    break;
                case EarSide.stereo:
                    backgroundCurve.Color2 = Color.FromArgb(30, Color.Gray);

                    break;
            }

            ContextMenuStrip = contextMenuStrip1;

            ShowLeftMenuItem.Checked = (EarSide == EarSide.left);
            ShowRightMenuItem.Checked = (EarSide == EarSide.right);
            ShowSelectedMenuItem.Checked = (EarSide == EarSide.stereo);

            this.ContextMenuStrip.Items.Add(new ToolStripSeparator());

            
            // A control with no associated tests yet is linked to every matching test in the list.
            bool empty = false;

            if (this.AssociatedTests.Count == 0)
            {
                empty = true;
            }

            // i counts every entry in testes, not only the ETF2 ones, so it is the test's position
            // in the wizard's list. Example: entries [other, ETF2 "B", ETF2 "C"] give menu items
            // with Tag 1 and 2 and MergeIndex 102 and 103.
            int i = 0;
            foreach (TestEntry testEntry in testes)
            {
                if (testEntry.testType == (DWTestType)testType)
                {
                    if (empty)
                    {
                        AssociateWithTest(i);
                    }

                    ToolStripMenuItem menuItem = new ToolStripMenuItem(Resources.StringShowFrom + " " + testEntry.testName);
                    menuItem.CheckOnClick = true;
                    menuItem.Checked = false;

                    if (AssociatedTestsContains(i))
                    {
                        menuItem.Checked = true;
                    }                    
                    // The 101 + i merge indices sit apart from the ear-side items, which use 302
                    // to 304.
                    menuItem.MergeIndex = 101 + i;
                    menuItem.Tag = i;
                    ContextMenuStrip.Items.Add(menuItem);
                    menuItem.Click += new System.EventHandler(DWAssociateTest_Click);
                }
                i++;
            }
        }

        public void UnloadedByDisplayWizard()
        {
            isLoadedByDisplayWizard = false;
            this.ContextMenuStrip = null;
        }

        public IDockingControl Clone()
        {
            // The new control gets the same ear mode and test association. Everything else is
            // rebuilt by its own constructor.
            return new ETF2Control() { EarSide = EarSide, AssociatedTests = AssociatedTests };       
        }

        #region ISessionObserver implementation

        public void OnStartTest(int testIndex, int subIndex)
        {
            // Cleared first so that a test this control does not show also stops OnDataReady and
            // OnTestDone from drawing stale data.
            runThisTest = false;
            if (!AssociatedTests.Contains(testIndex))
                return;

            // A fixed-side control ignores tests run on the other ear. A stereo control accepts
            // either ear.
            if ((EarSide != selectedEar) && (EarSide != EarSide.stereo))
                return;

            runThisTest = true;
            
            currentTestIndex = testIndex;
            currentSubIndex = subIndex;
            // The cast assumes an associated test's data lines are ETF2TestDataLine. The line is
            // stamped with the ear it is measured on, which OnChangeSelectedEar and Activate later
            // match against.
            currentDataLine = (ETF2TestDataLine)testDataManager.GetTestData(currentTestIndex).GetTestDataLine(currentSubIndex);
            currentDataLine.earSide = selectedEar;
            // Counters are reset before ResetGraph clears the panels, so the first label of the
            // new run lands in row 0 as "#1".
            openTubeCount = 0;
            labelLines = 0;
            ResetGraph();
            // Only now can OnDataReady pass its WaitOne, so data points never reach a graph that
            // is still being reset.
            waitHandle.Set();
        }

        public void ClearControl(int testIndex, int subIndex)
        {

        }

        /// <summary>
        /// The parameter is not read. Each call takes the latest point from the current data line
        /// instead, so calls that arrive late still draw the newest point.
        /// </summary>
        public void OnDataReady(int p)
        {
            if (!runThisTest)
                return;

            // Calls from a measurement thread are queued to the UI thread with BeginInvoke and
            // return at once. The drawing below always runs on the UI thread.
            if (InvokeRequired)
            {
                DataReadyDelegate d = new DataReadyDelegate(OnDataReady);
                BeginInvoke(d, new object[] { p });
                return;
            }

            try
            {
                // Blocks until OnStartTest has signalled the handle once. After that, each pass
                // signals it again for the next call.
                waitHandle.WaitOne();
                XYPoint point = new XYPoint(currentDataLine.ResultData.GetLastX(), currentDataLine.ResultData.GetLastY());
                lineCurve.DataList.Add(point);
                chart1.UpdateUi();
                UpdateOpenPoints();
                waitHandle.Set();
            }
            catch
            {
                // Signalling here too keeps one failed pass (for example, a missing tube point)
                // from blocking every later call.
                waitHandle.Set();
            }
        }       

        /// <summary>
        /// Called each time a new tube point has been measured. Check if new tube pairs can be added to the plot.
        /// </summary>
        private void UpdateOpenPoints()
        {
            // Rows are added in pairs: index n of the open list goes with index n of the closed
            // list. The open list must therefore hold at least as many points as the closed list.
            if (currentDataLine == null)
                return;

            // Add as many labels as there are unshown tube pairs
            int closedCount = currentDataLine.TubeClosedList.PointList.Count;
            // Example: openTubeCount 1 and three closed points add pairs 1 and 2 as rows #2 and
            // #3. AddLabel advances labelLines, so the numbering follows on from the rows already
            // shown.
            while (closedCount > openTubeCount)
            {
                double p1 = currentDataLine.TubeOpenList.PointList[openTubeCount].Y;
                double p2 = currentDataLine.TubeClosedList.PointList[openTubeCount].Y;

                double time = currentDataLine.TubeOpenList.PointList[openTubeCount].X;

                AddLabel(labelLines + 1, time, p1, p2);

                openTubeCount++;
            }
        }

        public void OnTestDone(int testIndex, int subIndex)
        {
            if (!runThisTest)
                return;
            
            // Reuses the live path for one last pass. This draws the final result point and any
            // tube pair finished after the last data event.
            OnDataReady(0);
        }

        public void OnSubTestDone(int testIndex)
        {
        }

        public void OnSubTestStart(int testIndex, int subIndex)
        {
        }

        public void OnTestChange(int testIndex)
        {
        }

        public void OnSettingsChanged(int testIndex, int subIndex)
        {
            // Rebuilds the axes only when the start pressure or duration actually changed. Refresh
            // repaints the control either way.
            SetGraphArea();
            Refresh();
        }

        #endregion

        #region ISettingObserver Implementation

        public void InitializeUsercontrol()
        {
            // Resetting to -1 first means Activate's "same test" early return cannot fire. Because
            // -1 is not an associated index, Activate then falls back to the first associated
            // test.
            currentTestIndex = -1;
            Activate(-1);
        }

        public void OnClose()
        {

        }

        /// <summary>
        /// selectedEar is recorded for every control, but only stereo controls change colours and
        /// reload data. Fixed-side controls keep showing their own ear.
        /// </summary>
        public void OnChangeSelectedEar(EarSide side)
        {
            selectedEar = side;

            if (EarSide != EarSide.stereo)
                return;

            if (side == EarSide.left)
            {
                lineCurve.Color = Colors.Blue;
                this.backgroundCurve.Color2 = Color.FromArgb(30, Color.Blue);
                panel.EarSide = EarSide.left;
            }
            else
            {
                lineCurve.Color = Colors.Red;
                this.backgroundCurve.Color2 = Color.FromArgb(30, Color.Red);
                panel.EarSide = EarSide.right;
            }
            selectedEar = side;
            chart1.UpdateUi();

            if (currentTestIndex < 0)
                return;

            // If no data line of the test matches the new side, the field stays null and
            // ReloadData shows an empty graph. If several match, the last one wins.
            currentDataLine = null;

            foreach (TestDataLine data in testDataManager.GetTestData(currentTestIndex).GetTestDataLineList())
            {
                if (side == data.earSide)
                {
                    currentDataLine = (ETF2TestDataLine)data; // The type for the current side
                }
            }

            ReloadData(currentDataLine);        
        }

        public void Activate(int testIndex)
        {
            // Asking again for the test already shown does nothing. -1 is excluded so that a fresh
            // reset always reloads.
            if ((currentTestIndex == testIndex) && (currentTestIndex != -1))
                return;

            if (AssociatedTests.Contains(testIndex) == false)
            {
                // Falls back to the first associated test, so AssociatedTests must not be empty
                // when an unassociated index arrives.
                currentTestIndex = AssociatedTests[0];
            }
            else
            {
                currentTestIndex = testIndex;
            }

            EarSide type;

            // The side is taken from selectedEar as it stands before the next line refreshes it
            // from the logic manager.
            if (earSide == EarSide.stereo)
                type = selectedEar;
            else
                type = earSide;
            selectedEar = logicManager.Earside;

            List<TestDataLine> settingsList = testDataManager.GetTestData(currentTestIndex).GetTestDataLineList();

            // If several lines match the side, the last one wins. If none match, currentDataLine
            // stays null and an empty graph is shown.
            currentDataLine = null;
            for (int i = 0; i < settingsList.Count; i++)
            {
                if (type == settingsList[i].earSide)
                {
                    currentDataLine = (ETF2TestDataLine)settingsList[i]; // The type for the current side
                }
            }
            ReloadData(currentDataLine);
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

        public void SetTestIndex(int testIndex)
        {
            // Only records the index when that test is ETF2 and associated with this control.
            // Nothing is redrawn until something reloads or starts a test.
            if ((testDataManager.GetTestData(testIndex).TestType == TestType.ETF2)
            && (AssociatedTestsContains(testIndex)))
            {
                currentTestIndex = testIndex;
            }
        }

        public void SettingsChanged()
        {
            SetGraphArea();
        }

        #endregion

        public void LoadProtocol(string selectedTestName)
        {
        }

        private void Init()
        {
            // Releases any curves left from an earlier Init so the fields can be replaced.
            DisposeAll();

            chart1 = new Chart();
            chart1.Dock = DockStyle.Fill;
            chart1.BackColor = System.Drawing.Color.Transparent;
            chart1.Location = new System.Drawing.Point(200, 105);
            chart1.Name = "chart1";
            chart1.ShowCoordinateSystems = true;
            chart1.Size = new System.Drawing.Size(258, 172);
            chart1.TabIndex = 0;
            this.chart1.TitleText = "";

            // The data line and the text markers share one coordinate system, so the "#n" markers
            // are placed in the same seconds/daPa units as the curve.
            lineCurve = chart1.NewCurve<LineCurve>();
            this.textCurve = chart1.NewCurve<TextCurve>();
            this.textCurve.Font = this.Font;
            this.textCurve.TextLabels.Add("");

            coordinateSystem = chart1.NewCoordinateSystem();

            lineCurve.CoordinateSystem = coordinateSystem;
            this.textCurve.CoordinateSystem = coordinateSystem;
            chart1.AddCurve(this.textCurve);
            chart1.AddCurve(lineCurve);

            this.tableLayoutPanel1.Controls.Add(this.chart1, 0, 0);
            this.tableLayoutPanel1.SetColumnSpan(this.chart1, 3);


            // x-Axis           
            Axis xAxis = coordinateSystem.XAxis;
            // The X axis starts at 0 and shows whole numbers. Its maximum and labels are set later
            // by SetGraphArea from the test duration.
            xAxis.Min = 0;

            xAxis.SetUnits(Resources.StringSecondShort, 1);

            xAxis.Logarithmic = false;
            xAxis.LabelFormat = "0";
            xAxis.OrderIndex = -1;
            xAxis.AxisPlacement = Placement.Center;
            xAxis.FloatingAxisLocation = 0;
            xAxis.TextPlacement = Placement.Positive;

            

            strHz = Resources.StringHz;
            strDaPa = Resources.StringDapa;
            strShow = Resources.StringShow;
            strSelectedEar = Resources.StringSelectedEar;

            // Both label scroll bars stay hidden until AddLabel has enough rows to need them. One
            // scroll step is one row: 24 + 2 pixels for the large rows and 14 - 1 for the small
            // ones.
            vScrollBar1.Visible = false;
            vScrollBar2.Visible = false;
            vScrollBar1.SmallChange = labelHeight + 2;
            vScrollBar2.SmallChange = slabelHeight - 1;

            // Size thresholds the base control uses to pick a Large, Medium or Small layout in
            // ResizeControl.
            minLarge.Width = 350;
            minLarge.Height = 450;

            minMedium.Width = 210;
            minMedium.Height = 240;

            minSmall.Width = 100;
            minSmall.Height = 100;

            // The three ear-side items are only checked through the EarSide setter, not by
            // clicking, because CheckOnClick is false.
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip();
            this.ShowLeftMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowRightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowSelectedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowLeftMenuItem.MergeIndex = 302;
            this.ShowRightMenuItem.MergeIndex = 303;
            this.ShowSelectedMenuItem.MergeIndex = 304;

            // ShowLeftMenuItem           
            this.ShowLeftMenuItem.CheckOnClick = false;
            this.ShowLeftMenuItem.Name = "ShowLeftMenuItem";
            this.ShowLeftMenuItem.Size = new System.Drawing.Size(167, 22);
            this.ShowLeftMenuItem.Text = (strShow + " " + ImpCommon.Properties.Resources.StringLeft.ToLower());
            this.ShowLeftMenuItem.Click += new System.EventHandler(this.ShowLeftMenuItem_Click);
            // ShowRightMenuItem           
            this.ShowRightMenuItem.CheckOnClick = false;
            this.ShowRightMenuItem.Name = "ShowRightMenuItem";
            this.ShowRightMenuItem.Size = new System.Drawing.Size(167, 22);
            this.ShowRightMenuItem.Text = (strShow + " " + ImpCommon.Properties.Resources.StringRight.ToLower());
            this.ShowRightMenuItem.Click += new System.EventHandler(this.ShowRightMenuItem_Click);
            // ShowSelectedMenuItem           
            this.ShowSelectedMenuItem.CheckOnClick = false;
            this.ShowSelectedMenuItem.Name = "ShowSelectedMenuItem";
            this.ShowSelectedMenuItem.Size = new System.Drawing.Size(167, 22);
            this.ShowSelectedMenuItem.Text = (strShow + " " + strSelectedEar);
            this.ShowSelectedMenuItem.Click += new System.EventHandler(this.ShowSelectedMenuItem_Click);
            // contextMenuStrip1           
            this.contextMenuStrip1.Items.Add(this.ShowLeftMenuItem);
            this.contextMenuStrip1.Items.Add(this.ShowRightMenuItem);
            this.contextMenuStrip1.Items.Add(this.ShowSelectedMenuItem);

            // The frame and the tinted background use the data coordinate system, so SetGraphArea
            // can outline and fill exactly the axis range.
            frameCurve = chart1.NewCurve<LineCurve>();
            frameCurve.Color = Colors.BackgroundColorDark;
            frameCurve.CoordinateSystem = coordinateSystem;
            chart1.AddCurve(20, frameCurve);

            backgroundCurve = chart1.NewCurve<FilledCurve>();
            backgroundCurve.Color = Color.Transparent;
            backgroundCurve.Color2 = Color.Transparent;
            backgroundCurve.CoordinateSystem = coordinateSystem;
            chart1.AddCurve(-1, backgroundCurve);

            Size = new Size(50, 50);
        }

        private void ResetGraph()
        {
            // Only the data curve, text markers and label panels are cleared. The frame and
            // background are left for SetGraphArea, which redraws them only when the settings
            // changed.
            lineCurve.DataList.Clear();

            lineCurve.Color = Colors.Red;
            // The data line is red for any selected ear other than left.
            if (selectedEar == EarSide.left)
            {
                lineCurve.Color = Colors.Blue;
            }

            this.textCurve.DataList.Clear();
            this.textCurve.TextLabels.Clear();

            vScrollBar1.Visible = false;
            vScrollBar2.Visible = false;
            // Both label tables are emptied here. Callers reset labelLines (and openTubeCount for
            // live tests) to match.
            this.panel1.Controls.Clear();
            this.panel5.Controls.Clear();

           
            SetGraphArea();
        }

        /// <summary>
        /// Prefers the first associated test with ETF2 settings. Otherwise it uses the first ETF2
        /// test in the test manager's list, and returns -1 when there is none.
        /// </summary>
        private int GetFirstETF2Index()
        {
            foreach (int index in this.AssociatedTests)
            {
                if (logicManager.GetTestSettings(index).Testtype == TestType.ETF2)
                {
                    return index;
                }
            }

            // no associated tests
            for (int i = 0; i < TestManager.Instance().TestList.Count; i++)
            {
                if (TestManager.Instance().TestList[i].TestType == TestType.ETF2)
                {
                    return i;
                }
            }

            return -1;
        }

        private void ReloadData(ETF2TestDataLine tdl)
        {
            ResetGraph();

            // A missing data line and an empty result list both leave the freshly reset, empty
            // graph.
            if ((tdl == null) || (tdl.ResultData.DataList.Count == 0))
            {
                chart1.UpdateUi();
                return;
            }

            // GetRange copies the list of points, so later additions to the result data do not
            // show up on the curve by themselves. Live updates go through OnDataReady instead.
            lineCurve.DataList = tdl.ResultData.DataList.GetRange(0, tdl.ResultData.DataList.Count);

            labelLines = 0;

            // Rebuilds every tube row from scratch. Every caller that passes a non-null line
            // passes currentDataLine, so reading the field here gives the same line.
            for (int i = 0; i < currentDataLine.TubeOpenList.PointList.Count; i++)
            {
                XYPoint openPoint = currentDataLine.TubeOpenList.PointList[i];
                // When the closed point for this index does not exist yet, the open point is
                // copied. The row then shows the open pressure in both columns.
                XYPoint closedPoint = new XYPoint(openPoint.X, openPoint.Y);

                if (currentDataLine.TubeClosedList.PointList.Count > i)
                {
                    closedPoint = currentDataLine.TubeClosedList.PointList[i];
                }

                double p1 = openPoint.Y;
                double p2 = closedPoint.Y;

                double time = openPoint.X;

                AddLabel(i + 1, time, p1, p2);                
            }

            chart1.UpdateUi();
            this.panel1.Update();
            this.panel5.Update();
        }

        private void SetGraphArea()
        {
            // Defaults of 300 daPa and 30 s are used when no ETF2 settings can be found.
            int startPressure = 300;
            int testDuration = 30;

            ETF2Settings settings = (ETF2Settings)logicManager.GetTestSettings(GetFirstETF2Index());

            if (settings != null)
            {
                startPressure = settings.StartPressure;
                testDuration = settings.TestDuration;
            }

            // The early return also skips the background colour at the end, so the tint only
            // follows the ear here when the axes are rebuilt.
            if ((startPressure == this.startPressure) && (testDuration == this.testDuration))
                return; // Nothing has changed 

            this.startPressure = startPressure;
            this.testDuration = testDuration;

            // Example with 300 daPa and 30 s: x_steps = 30/5 + 1 = 7 and y_steps = 300/50 = 6. The
            // X axis runs to 35 with AddLabels(5, 30, 5). The Y axis runs from -50 to 350 with
            // labels and grid from -50 to 300 in 7 steps.
            int x_steps = (this.testDuration / 5) + 1;
            int y_steps = this.startPressure / 50;

            Axis xAxis = lineCurve.CoordinateSystem.XAxis;
            xAxis.ClearLabels();
            xAxis.Max = this.testDuration + 5;
            xAxis.AddLabels(5, this.testDuration, x_steps - 2);            

            Axis yAxis = lineCurve.CoordinateSystem.YAxis;
            yAxis.SetUnits("daPa", 1);

            if (startPressure > 0)
            {
                yAxis.Min = -50;
                yAxis.Max = this.startPressure + 50;
                yAxis.AddLabels(-50, this.startPressure, y_steps + 1);
                yAxis.SetAutoGrid(-50, this.startPressure, y_steps+1, LineStyle.MediumGray);
            }

            else
            {
                yAxis.Min = this.startPressure - 50;
                yAxis.Max = 50;
                yAxis.AddLabels(startPressure, 50, -y_steps + 1);
                yAxis.SetAutoGrid(startPressure, 50, -y_steps + 1, LineStyle.MediumGray);
            }

            xAxis.ClearGridLines();
            xAxis.SetAutoGrid(0, this.testDuration + 5, x_steps, LineStyle.MediumGray);
            
            // Five points trace a closed rectangle around the axis range, ending back at the
            // top-left corner.
            frameCurve.DataList.Clear();
            frameCurve.DataList.Add(new XYPoint(xAxis.Min, yAxis.Max));
            frameCurve.DataList.Add(new XYPoint(xAxis.Min, yAxis.Min));
            frameCurve.DataList.Add(new XYPoint(xAxis.Max, yAxis.Min));
            frameCurve.DataList.Add(new XYPoint(xAxis.Max, yAxis.Max));
            frameCurve.DataList.Add(new XYPoint(xAxis.Min, yAxis.Max));


            // The filled background takes the top edge in DataList and the bottom edge in
            // DataList2, covering the whole plot area.
            backgroundCurve.DataList.Clear();
            backgroundCurve.DataList.Add(new XYPoint(xAxis.Min, yAxis.Max));
            backgroundCurve.DataList.Add(new XYPoint(xAxis.Max, yAxis.Max));
            backgroundCurve.DataList2.Clear();
            backgroundCurve.DataList2.Add(new XYPoint(xAxis.Min, yAxis.Min));
            backgroundCurve.DataList2.Add(new XYPoint(xAxis.Max, yAxis.Min));

            // Left, or stereo while the left ear is selected, gives blue. Everything else,
            // including wizard stereo, gives red here.
            if ((EarSide == EarSide.left) || ((EarSide == EarSide.stereo) && (selectedEar == EarSide.left)))
            {
                this.backgroundCurve.Color2 = Color.FromArgb(30, Color.Blue);
                panel.EarSide = EarSide.left;

            }
            else
            {
                this.backgroundCurve.Color2 = Color.FromArgb(30, Color.Red);
                panel.EarSide = EarSide.right;
            }
        }

        /// <summary>
        /// Adds pair number position as a chart marker and as one row of three labels (number,
        /// value1, value2) in both the large and the small table.
        /// </summary>
        private void AddLabel(int position, double x, double value1, double value2)
        {
            string strPos = "#" + position.ToString();

            if (!isDeferoMode)
            {
                this.textCurve.TextLabels.Add(strPos);
                if (startPressure > 0)
                {
                    // The marker sits 1 unit right of the tube time divided by 1000 and 30 daPa
                    // above value1, capped 10 below the top. Example: value1 330 with top 350
                    // gives min(360, 340) = 340.
                    XYPoint labelPoint = new XYPoint(1, 30);
                    this.textCurve.DataList.Add(new XYPoint(labelPoint.X + x / 1000, Math.Min(labelPoint.Y + value1, coordinateSystem.YAxis.Max - 10)));
                }

                else
                {
                    // For negative pressures the marker goes 30 below value1, kept at least 15
                    // above the bottom. Example: value1 -240 with bottom -250 gives max(-270,
                    // -235) = -235.
                    XYPoint labelPoint = new XYPoint(1, -30);
                    this.textCurve.DataList.Add(new XYPoint(labelPoint.X + x / 1000, Math.Max(labelPoint.Y + value1, coordinateSystem.YAxis.Min + 15)));
                }
            }

            int panelTopPosition = (labelLines - 0) * labelHeight;
            Corners cor1, cor2;

            if (labelLines == 0)
            {
                cor1 = Corners.TopLeft;
                cor2 = Corners.TopRight;
            }

            else
            {
                // Each row adds exactly three labels, so the previous row starts at index 3 *
                // (rows - 1). This relies on the panels holding only these labels, in the order
                // they were added.
                int lblIndex = 3 * labelLines - 3;

                ZALNERO.Common.UI.Label lblOld1 = (ZALNERO.Common.UI.Label)this.panel1.Controls[lblIndex];
                ZALNERO.Common.UI.Label lblOld2 = (ZALNERO.Common.UI.Label)this.panel5.Controls[lblIndex];

                // When the second row is added, the first row's outer labels are given BottomLeft
                // and BottomRight corners. From the third row on, the previous row's outer labels
                // lose their rounding. New rows after the first get Left and Right corners.
                if (labelLines == 1)
                {
                    lblOld1.RoundCorners = lblOld2.RoundCorners = Corners.BottomLeft;
                    lblOld1 = (ZALNERO.Common.UI.Label)this.panel1.Controls[lblIndex + 2];
                    lblOld2 = (ZALNERO.Common.UI.Label)this.panel5.Controls[lblIndex + 2];
                    lblOld1.RoundCorners = lblOld2.RoundCorners = Corners.BottomRight;
                }

                else
                {
                    lblOld1.RoundCorners = lblOld2.RoundCorners = Corners.None;
                    lblOld1 = (ZALNERO.Common.UI.Label)this.panel1.Controls[lblIndex + 2];
                    lblOld2 = (ZALNERO.Common.UI.Label)this.panel5.Controls[lblIndex + 2];
                    lblOld1.RoundCorners = lblOld2.RoundCorners = Corners.None;
                }

                cor1 = Corners.Left;
                cor2 = Corners.Right;
            }

            ZALNERO.Common.UI.Label l1 = CreateLabel("# " + position.ToString(), System.Drawing.ContentAlignment.MiddleRight, cor1);
            ZALNERO.Common.UI.Label l2 = CreateLabel(value1.ToString() + " " + strDaPa, System.Drawing.ContentAlignment.MiddleRight, Corners.None);
            ZALNERO.Common.UI.Label l3 = CreateLabel(value2.ToString() + " " + strDaPa, System.Drawing.ContentAlignment.MiddleRight, cor2);

            ZALNERO.Common.UI.Label sl1 = CreateLabel("# " + position.ToString(), System.Drawing.ContentAlignment.MiddleRight, cor1);
            ZALNERO.Common.UI.Label sl2 = CreateLabel(value1.ToString() + " " + strDaPa, System.Drawing.ContentAlignment.MiddleRight, Corners.None);
            ZALNERO.Common.UI.Label sl3 = CreateLabel(value2.ToString() + " " + strDaPa, System.Drawing.ContentAlignment.MiddleRight, cor2);

            // Rows stack by row height. Example: the third row (labelLines 2) goes at y = 48 in
            // the large table, with columns at x = 8, 78 and 148, and at y = 28 in the small
            // table, with columns at x = 8, 68 and 128.
            int sp = (labelLines) * slabelHeight;
            l1.Bounds = new Rectangle(sideMargin, panelTopPosition, labelWidth, labelHeight);
            l2.Bounds = new Rectangle(labelWidth + sideMargin, panelTopPosition, labelWidth, labelHeight);
            l3.Bounds = new Rectangle((2 * labelWidth) + sideMargin, panelTopPosition, labelWidth, labelHeight);

            sl1.Bounds = new Rectangle(sideMargin, sp, slabelWidth, slabelHeight);
            sl2.Bounds = new Rectangle(slabelWidth + sideMargin, sp, slabelWidth, slabelHeight);
            sl3.Bounds = new Rectangle((2 * slabelWidth) + sideMargin, sp, slabelWidth, slabelHeight);

            this.panel1.Controls.Add(l1);
            this.panel1.Controls.Add(l2);
            this.panel1.Controls.Add(l3);

            this.panel5.Controls.Add(sl1);
            this.panel5.Controls.Add(sl2);
            this.panel5.Controls.Add(sl3);

            // The large table is 3 * 24 pixels high and fits three rows, so its scroll bar appears
            // with the fourth row. The small table is 30 pixels high and fits two, so its bar
            // appears with the third row.
            if (this.labelLines > 2)
            {
                vScrollBar1.Visible = true;
                vScrollBar1.Minimum = panel1.VerticalScroll.Minimum;
                vScrollBar1.Maximum = panel1.VerticalScroll.Maximum;
            }

            if (this.labelLines > 1)
            {
                vScrollBar2.Visible = true;
                vScrollBar2.Minimum = panel5.VerticalScroll.Minimum;
                vScrollBar2.Maximum = panel5.VerticalScroll.Maximum;
            }

            // Counted last, because every position and corner above is based on the number of rows
            // that existed before this one.
            labelLines++;
        }

        private static ZALNERO.Common.UI.Label CreateLabel(string txt, System.Drawing.ContentAlignment align, ZALNERO.Common.UI.Corners corners)
        {
            ZALNERO.Common.UI.Label lbl = new ZALNERO.Common.UI.Label();
            // A trailing space keeps right-aligned text off the label's edge.
            lbl.Text = txt + " ";
            lbl.BackColor = Color.FromArgb(230, 241, 244);
            lbl.TextAlign = align;
            lbl.RoundCorners = corners;
            lbl.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Gradient;

            return lbl;
        }


        /// <summary>
        /// The three menu handlers only set EarSide. The setter recolours the chart and updates the
        /// check marks.
        /// </summary>
        private void ShowLeftMenuItem_Click(object sender, EventArgs e)
        {
            this.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.left;
        }

        private void ShowRightMenuItem_Click(object sender, EventArgs e)
        {
            this.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.right;
        }

        private void ShowSelectedMenuItem_Click(object sender, EventArgs e)
        {
            this.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.stereo;
        }

        private void UpdateTitleHeader()
        {
           this.panel.Heading = Resources.ETFPerforated;         
        }

        /// <summary>
        /// The separate scroll bars scroll the label panels. The small table follows ValueChanged,
        /// so changes made in code also scroll it.
        /// </summary>
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            this.panel1.VerticalScroll.Value = e.NewValue;
        }

        private void vScrollBar2_ValueChanged(object sender, EventArgs e)
        {
            ZALNERO.Common.UI.ScrollBarBase sb = (ZALNERO.Common.UI.ScrollBarBase)sender;
            this.panel5.VerticalScroll.Value = sb.Value;
        }

        private void ToynbeeControl_Resize(object sender, EventArgs e)
        {
            ResizeControl(false);

            // Keeps panel2, which holds the large table's scroll bar, over the last 20 pixels of
            // panel1 and as tall as panel1.
            this.panel2.Location = new System.Drawing.Point(this.panel1.Location.X + this.panel1.Width - 20, 0);
            this.panel2.Height = this.panel1.Height;
        }

        /// <summary>
        /// Layout is only recomputed when the size class changes or forcerefresh is set. For a size
        /// class other than Large or Medium, only controlSize is updated.
        /// </summary>
        private void ResizeControl(bool forcerefresh)
        {
            TitanControlSize size = GetControlSize();

            if ((controlSize != size) || forcerefresh)
            {
                controlSize = size;
                this.SuspendLayout();
                if (size == TitanControlSize.Large)
                {
                    // Large shows only the large table (row 1, three rows high) and hides the
                    // small one. Panel1 width is 3 * 70 + 2 * 8 + 20 = 246 pixels, leaving 20 for
                    // the scroll bar.
                    this.tableLayoutPanel1.RowStyles[1].Height = 3 * labelHeight;
                    this.tableLayoutPanel1.RowStyles[2].Height = 0;

                    this.panel1.Height = this.panel2.Height = 3 * labelHeight;
                    this.panel1.Top = this.panel2.Top = 0;
                    this.panel1.Visible = this.panel2.Visible = true;
                    this.panel1.Width = (3 * labelWidth) + (2 * sideMargin) + 20;
                }

                if (size == TitanControlSize.Medium)
                {
                    // Medium hides the large table and shows the small table, two small rows (28
                    // pixels) high.
                    this.tableLayoutPanel1.RowStyles[1].Height = 0;
                    this.tableLayoutPanel1.RowStyles[2].Height = 2 * slabelHeight;

                    this.panel5.Height = 30;
                    this.panel5.Top = 0;
                }

                this.ResumeLayout();
            }
        }

        #region CurveCunstructionTransferInterface

        public void SetControlSettings(ControlSettings settings)
        {
           
            try
            {  
                // The cast comes first, so a settings object of another type leaves the control
                // unchanged. showLeft takes priority over showRight, and with neither set the
                // control becomes stereo.
                ETF2ControlSettings cs = (ETF2ControlSettings)settings;
                if(cs.showLeft)
                {
                    this.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.left;
                }
                else if (cs.showRight)
                {
                    this.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.right;
                }
                else
                {
                    this.EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.stereo;
                }
                this.AssociatedTests = cs.AssociatedTests;
            }
            catch (InvalidCastException)
            {
                // Wrong settings class type
            }
            
        }

        public ControlSettings GetControlSettings()
        {
            // The inverse of SetControlSettings: exactly one of the three flags is true, because
            // EarSide has one value.
            ETF2ControlSettings cs =
            new ETF2ControlSettings
            {
                showLeft = EarSide == ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.left,
                showRight = EarSide == ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.right,
                showSelected = EarSide == ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.stereo
            
            };

            cs.AssociatedTests = AssociatedTests;
            return cs;
        }

        #endregion
 
        #region DisplayWizartControlInterface

        public override void InvalidateAll()
        {
            chart1.InvalidateAll();
        }

        /// <summary>
        /// Assigning the current value does nothing. A change updates the panel's ear, the
        /// background tint, the chart and the menu check marks.
        /// </summary>
        public ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide EarSide
        {
            get
            {
                return earSide;
            }
            set
            {
                if (earSide != value)
                {
                    earSide = value;
                    this.panel.EarSide = value;

                    if (isLoadedByDisplayWizard == false)
                    {
                        // Outside the wizard, stereo takes the tint of the selected ear, so it
                        // matches the data line colour chosen in ResetGraph.
                        if ((value == EarSide.left) || ((value == EarSide.stereo) && (selectedEar == EarSide.left)))
                        {
                            this.backgroundCurve.Color2 = Color.FromArgb(30, Color.Blue);
                        }

                        else
                        {
                            this.backgroundCurve.Color2 = Color.FromArgb(30, Color.Red);
                        }
                    }

                    else
                    {
                        switch (value)
                        {
                            case ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.left:
                                this.backgroundCurve.Color2 = Color.FromArgb(30, Color.Blue);
                                break;

                            case ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.right:
                                this.backgroundCurve.Color2 = Color.FromArgb(30, Color.Red);

                                break;

                            case ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.stereo:
                                this.backgroundCurve.Color2 = Color.FromArgb(30, Color.Gray);

                                break;
                        }
                    }
                    chart1.UpdateUi();

                    ShowSelectedMenuItem.Checked = (value == ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.stereo);
                    ShowLeftMenuItem.Checked = (value == ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.left);
                    ShowRightMenuItem.Checked = (value == ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.right);
                }
            }
        }
        #endregion

        #region Not implemented methods

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
            
        }

        #endregion

        /// <summary>
        /// Signature used to re-post OnDataReady to the UI thread.
        /// </summary>
        private delegate void DataReadyDelegate(int p);

        #region DisposeEtc

        /// <summary>
        /// The curves are disposed only when disposing. The references are cleared on both paths.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            
            if (disposing)
            {
                DisposeAll();
            }

            textCurve = null;
            lineCurve = null;
            frameCurve = null;
            backgroundCurve = null;
            chart1 = null;            
            coordinateSystem = null;
        }

        /// <summary>
        /// Disposes only the four curves. It checks each one for null so it can run before Init has
        /// created them.
        /// </summary>
        private void DisposeAll()
        {
            if (lineCurve != null)
            {
                lineCurve.Dispose();
            }
            if (frameCurve != null)
            {
                frameCurve.Dispose();
            }
            if (backgroundCurve != null)
            {
                backgroundCurve.Dispose();
            }
            if (textCurve != null)
            {
                textCurve.Dispose();
            }
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.Panel panel2;
        private ZALNERO.Common.UI.Panel panel1;
        private ZALNERO.Common.UI.VScrollBar vScrollBar1;
        private ZALNERO.Common.UI.Panel panel3;
        private ZALNERO.Common.UI.Panel panel4;
        private ZALNERO.Common.UI.Panel panel5;
        private ZALNERO.Common.UI.Panel panel6;
        private ZALNERO.Common.UI.VScrollBar vScrollBar2;

        /// <summary>
        /// Designer layout: panel3 (large label table panel1 plus scroll bar panel2) sits in row 1,
        /// and panel4 (small table panel5 plus scroll bar panel6) sits in row 2. Init later adds
        /// the chart to row 0 across three columns. AssociatedTests starts from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ETF2Control));
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.panel4 = new ZALNERO.Common.UI.Panel();
            this.panel6 = new ZALNERO.Common.UI.Panel();
            this.vScrollBar2 = new ZALNERO.Common.UI.VScrollBar();
            this.panel5 = new ZALNERO.Common.UI.Panel();
            this.panel3 = new ZALNERO.Common.UI.Panel();
            this.panel2 = new ZALNERO.Common.UI.Panel();
            this.vScrollBar1 = new ZALNERO.Common.UI.VScrollBar();
            this.panel1 = new ZALNERO.Common.UI.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel4, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Controls.Add(this.panel5);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // panel6
            // 
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Controls.Add(this.vScrollBar2);
            this.panel6.Name = "panel6";
            // 
            // vScrollBar2
            // 
            this.vScrollBar2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.vScrollBar2, "vScrollBar2");
            this.vScrollBar2.ForeColor = System.Drawing.Color.White;
            this.vScrollBar2.LargeChange = 30;
            this.vScrollBar2.Name = "vScrollBar2";
            this.vScrollBar2.PaintType = ZALNERO.Common.UI.VScrollBar.PaintTypes.Gradient;
            this.vScrollBar2.SmallChange = 30;
            this.vScrollBar2.TabStop = true;
            this.vScrollBar2.ValueChanged += new System.EventHandler(this.vScrollBar2_ValueChanged);
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Controls.Add(this.panel1);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.vScrollBar1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.vScrollBar1, "vScrollBar1");
            this.vScrollBar1.ForeColor = System.Drawing.Color.White;
            this.vScrollBar1.LargeChange = 30;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.PaintType = ZALNERO.Common.UI.VScrollBar.PaintTypes.Gradient;
            this.vScrollBar1.SmallChange = 30;
            this.vScrollBar1.TabStop = true;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // AssociatedTests
            // 
            this.AssociatedTests = ((System.Collections.Generic.List<int>)(resources.GetObject("$this.AssociatedTests")));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "ETF2Control";
            this.Resize += new System.EventHandler(this.ToynbeeControl_Resize);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
