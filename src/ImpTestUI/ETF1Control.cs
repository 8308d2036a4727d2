/*
 * Shows one ETF test on a live tympanometry graph, with up to three peak-pressure readings, for a
 * fixed ear or for whichever ear is currently selected. Session callbacks drive it in order:
 * OnStartTest latches the test index and sets runThisTest, OnSubTestStart records the sub index
 * and rebuilds the graph's line list, OnDataReady and OnPressureMeasurementReady stream points and
 * pressure, OnSubTestDone refreshes the labels, and OnTestDone clears the running flag. The fixed
 * ear (earSide) and the session's selectedEar together decide which data list every method reads.
 * Display-wizard hooks build the context menu and persist settings, and resizing switches between
 * three layouts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Common.DisplayWizard.Interfaces;

using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.LoggingDb;

namespace ImpTestUI
{
    /// <summary>
    /// Docked display control that reads ETF1TestData from the shared TestDataManager and pushes it
    /// into an embedded GenerelTympControl and a grid of pressure labels.
    /// </summary>
    public class ETF1Control : TitanUserControl, IDockingControl,
        ISessionObserver, ControlTransferInterface, ISettingObserver
    {
        private GenerelTympControl generelTympControl;
        /// <summary>
        /// Test whose data is shown. -1 means none has been chosen yet: OnSettingsChanged then does
        /// nothing, and Activate falls back to the first associated test.
        /// </summary>
        int currentTestIndex;
        /// <summary>
        /// Index into the per-ear line lists that OnDataReady and OnPressureMeasurementReady read.
        /// It is set only by OnSubTestStart.
        /// </summary>
        int currentSubIndex;
        /// <summary>
        /// True from an accepted OnStartTest until OnTestDone. It gates the data, sub-test and
        /// pressure callbacks.
        /// </summary>
        bool runThisTest;
        /// <summary>
        /// Makes Activate run only once until Deactivate resets it.
        /// </summary>
        bool activated;

        /// <summary>
        /// Ear this control is fixed to. BOTH means it follows selectedEar. Code should normally
        /// write it through the EarSide property, so that the graph and the header panel stay in
        /// sync.
        /// </summary>
        EarSide earSide = EarSide.BOTH;
        ToolStripMenuItem showLeftMenuItem;
        ToolStripMenuItem showRightMenuItem;
        ToolStripMenuItem showSelectedMenuItem;

        private readonly PanelWithHeadline panel;

        private readonly TestDataManager testDataManager = TestDataManager.Instance();
        /// <summary>
        /// A single list instance that is cleared and refilled by CreateSelectedTestDataLineList
        /// and then handed to the graph.
        /// </summary>
        private readonly List<TympanometryTestDataLine> selectedTestDataLineList;

        /// <summary>
        /// Ensures the ear-channel volume is sent to the graph only on the first data point of each
        /// test. OnStartTest resets it.
        /// </summary>
        bool earVolumeHasBeenSet;

        private IContainer components;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.Label labelPressure3;
        private ZALNERO.Common.UI.Label labelPressure2;
        private ZALNERO.Common.UI.Label labelSecond;
        private ZALNERO.Common.UI.Label label0;
        private ZALNERO.Common.UI.Label labelPressureBig;
        private ZALNERO.Common.UI.Label labelFirst;
        private ZALNERO.Common.UI.Label labelPressure1;
        private ZALNERO.Common.UI.Panel panel1;
        private ZALNERO.Common.UI.Label labelThird;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel2;
        private ZALNERO.Common.UI.Label labelPressure3s;
        private ZALNERO.Common.UI.Label labelPressure2s;
        private ZALNERO.Common.UI.Label labelPressure1s;
        private ZALNERO.Common.UI.Label labelPressureSmall;
        private ContextMenuStrip contextMenuStrip1;
        private GraphIndexControl graphIndexControl1;
        private GraphIndexControl graphIndexControl2;
        private GraphIndexControl graphIndexControl3;

        public ETF1Control()
            : base()
        {
            testType = TestType.ETF1;
            InitializeComponent();
            activated = false;

            // The header panel starts on the ear LogicManager currently reports. The EarSide
            // property and OnChangeSelectedEar change it later.
            panel = new PanelWithHeadline(LogicManager.Instance().Earside) { Dock = DockStyle.Fill };
            // InitializeComponent added tableLayoutPanel1 directly to this control. Clearing first
            // lets the same grid be re-parented inside the headline panel's content area.
            Controls.Clear();
            Controls.Add(panel);
            panel.Content.Controls.Add(tableLayoutPanel1);

            DisposeAll();
            // The graph is created here rather than in InitializeComponent and placed in panel1,
            // the cell spanning the top row of the grid.
            generelTympControl = new GenerelTympControl { ShowVolumeGraph = true };
            panel1.Controls.Add(generelTympControl);
            generelTympControl.Dock = DockStyle.Fill;
            generelTympControl.ShowY(true);
            generelTympControl.SetPropeFrequency(226, TympViewTerm.HPA);//prope frequency
            generelTympControl.SetZoomVisible(true);


            this.generelTympControl.AutoZoom = true;
            // The handler writes the zoom factor back onto the first displayed data line, so the
            // zoom travels with the test data. DisposeAll removes it.
            this.generelTympControl.ZoomFactorChanged += new ZoomFactorChangedDelegate(generelTympControl_ZoomFactorChanged);

            Size = new Size(50, 50);
            // Minimum sizes for the Large, Medium and Small size classes, stored in inherited
            // fields.
            minLarge.Width = 280;
            minLarge.Height = 400;

            minMedium.Width = 210;
            minMedium.Height = 240;

            minSmall.Width = 210;
            minSmall.Height = 240;

            Name = ImpCommon.ImpConstants.ETF1ControlName;

            Dock = DockStyle.Right;
            // No test is selected until Activate, SetTestIndex or OnStartTest supplies one.
            currentTestIndex = -1;

            selectedTestDataLineList = new List<TympanometryTestDataLine>();

            // Init runs after the graph and panel exist, because the layout pass at its end calls
            // generelTympControl.ResizeGraph.
            Init();
            UpdateResources();
        }
        void UpdateResources()
        {
            labelPressureBig.Text = ImpCommon.Properties.Resources.stringPressuredaPa;
            labelPressureSmall.Text = ImpCommon.Properties.Resources.StringETF1ControlPressureSmall;
        }
        /// <summary>
        /// Builds the Show left / Show right / Show selected menu, then sets the heading, gives the
        /// three graph index controls indices 0 to 2, and applies the initial layout.
        /// </summary>
        void Init()
        {
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip();
            showLeftMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            showRightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            showSelectedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            // 
            // showLeftMenuItem
            // 
            showLeftMenuItem.MergeIndex = 302;
            showRightMenuItem.MergeIndex = 303;
            showSelectedMenuItem.MergeIndex = 304;
            showLeftMenuItem.CheckOnClick = true;
            // earSide is still BOTH at construction, so among these initial checks only the
            // "selected ear" item ends up checked. SetControlSettings changes the side later.
            if (EarSide == EarSide.LEFT)
            {
                showLeftMenuItem.Checked = true;
            }
            showLeftMenuItem.Name = "ShowLeftMenuItem";
            showLeftMenuItem.Size = new System.Drawing.Size(167, 22);
            showLeftMenuItem.Text = ImpCommon.Properties.Resources.StringShow + " " + ImpCommon.Properties.Resources.StringLeft.ToLower();
            // Each Tag holds the EarSide that the shared click pattern casts back and assigns to
            // EarSide.
            showLeftMenuItem.Tag = EarSide.LEFT;
            showLeftMenuItem.Click += new System.EventHandler(ShowLeftMenuItem_Click);

            showRightMenuItem.CheckOnClick = true;
            if (EarSide == EarSide.RIGHT)
            {
                showRightMenuItem.Checked = false;
            }
            showRightMenuItem.Name = "ShowRightMenuItem";
            showRightMenuItem.Size = new System.Drawing.Size(167, 22);
            showRightMenuItem.Text = ImpCommon.Properties.Resources.StringShow + " " + ImpCommon.Properties.Resources.StringRight.ToLower();
            showRightMenuItem.Tag = EarSide.RIGHT;
            showRightMenuItem.Click += new System.EventHandler(ShowRightMenuItem_Click);

            showSelectedMenuItem.CheckOnClick = true;
            if (EarSide == EarSide.BOTH)
            {
                showSelectedMenuItem.Checked = true;
            }
            showSelectedMenuItem.Name = "ShowSelectedMenuItem";
            showSelectedMenuItem.Size = new System.Drawing.Size(167, 22);
            showSelectedMenuItem.Text = ImpCommon.Properties.Resources.StringShow + " " + ImpCommon.Properties.Resources.StringSelectedEar;
            showSelectedMenuItem.Tag = EarSide.BOTH;
            showSelectedMenuItem.Click += new System.EventHandler(ShowSelectedMenuItem_Click);


            this.contextMenuStrip1.Items.Add(this.showLeftMenuItem);
            this.contextMenuStrip1.Items.Add(this.showRightMenuItem);
            this.contextMenuStrip1.Items.Add(this.showSelectedMenuItem);

            UpdateTitleHeader();
            graphIndexControl1.Index = 0;
            graphIndexControl2.Index = 1;
            graphIndexControl3.Index = 2;
            // Called with null arguments only to apply the layout for the current size class. The
            // handler ignores both parameters.
            ETF1Control_Resize(null, null);
        }
        private delegate void ClearLabelsDelegate();
        /// <summary>
        /// Resets all six pressure labels to "-". When called off the UI thread it re-posts itself
        /// with BeginInvoke and returns before the labels change.
        /// </summary>
        void ClearLabels()
        {
            if (InvokeRequired)
            {
                ClearLabelsDelegate method = new ClearLabelsDelegate(ClearLabels);
                BeginInvoke(method);
                return;
            }
            labelPressure1.Text = "-";
            labelPressure1s.Text = "-";

            labelPressure2.Text = "-";
            labelPressure2s.Text = "-";

            labelPressure3.Text = "-";
            labelPressure3s.Text = "-";
        }
        private delegate void UpdateLabelsDelegate();
        /// <summary>
        /// Fills the pressure labels from the first three lines of the current test for the shown
        /// ear. Like ClearLabels it posts itself to the UI thread when needed. A missing test
        /// leaves the labels unchanged.
        /// </summary>
        void UpdateLabels()
        {
            if (InvokeRequired)
            {
                UpdateLabelsDelegate method = new UpdateLabelsDelegate(UpdateLabels);
                BeginInvoke(method);
                return;
            }

            ETF1TestData data = (ETF1TestData)testDataManager.GetTestData(currentTestIndex);
            if (data == null)
            {
                return;
            }

            List<TympanometryTestDataLine> lineList;

            // With BOTH the labels follow the session's selected ear. Otherwise they follow the
            // fixed ear.
            if (earSide == EarSide.BOTH)
            {
                lineList = selectedEar == EarSide.LEFT ? data.LeftTympTestDataLineList : data.RightTympTestDataLineList;
            }
            else
            {
                lineList = earSide == EarSide.LEFT ? data.LeftTympTestDataLineList : data.RightTympTestDataLineList;
            }

            // The list must hold at least three lines, because indices 0 to 2 are read. A NaN
            // peak, meaning no peak, shows as "-". Each value goes to both the large-layout label
            // and its small-layout twin, so both layouts agree.
            string result = !double.IsNaN(lineList[0].PeakPressure) ? TestDataManager.GetString(lineList[0].PeakPressure, 0) : "-";
            labelPressure1.Text = result;
            labelPressure1s.Text = result;

            result = !double.IsNaN(lineList[1].PeakPressure) ? TestDataManager.GetString(lineList[1].PeakPressure, 0) : "-";
            labelPressure2.Text = result;
            labelPressure2s.Text = result;

            result = !double.IsNaN(lineList[2].PeakPressure) ? TestDataManager.GetString(lineList[2].PeakPressure, 0) : "-";
            labelPressure3.Text = result;
            labelPressure3s.Text = result;
        }

        /// <summary>
        /// Rebuilds the list of lines the graph draws. It takes matching lines in order and stops
        /// after the first one with no data points. For example, with point counts 120, 80, 0 the
        /// list holds all three lines; with 120, 0, 0 it holds only the first two. It stays empty
        /// when the test has no data.
        /// </summary>
        private void CreateSelectedTestDataLineList()
        {
            ETF1TestData data = (ETF1TestData)testDataManager.GetTestData(currentTestIndex);
            selectedTestDataLineList.Clear();
            if (data != null)
            {
                List<TympanometryTestDataLine> lineList;
                if (EarSide == EarSide.LEFT || (EarSide == EarSide.BOTH && selectedEar == EarSide.LEFT))
                {
                    lineList = data.LeftTympTestDataLineList;
                }
                else
                {
                    lineList = data.RightTympTestDataLineList;
                }

                foreach (TympanometryTestDataLine line in lineList)
                {
                    // A line matches the fixed ear, or the selected ear when the control follows
                    // the selection.
                    if (line.earSide == EarSide || (line.earSide == selectedEar && EarSide == EarSide.BOTH))
                    {
                        selectedTestDataLineList.Add(line);
                        if (line.ResultData.DataList.Count == 0)
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Setting EarSide pushes the side to the graph and header. The checks are then set
        /// explicitly so the three items act as a radio group, and the clicked item stays checked
        /// even if CheckOnClick toggled it off.
        /// </summary>
        void ShowLeftMenuItem_Click(object sender, EventArgs e)
        {
            EarSide = (EarSide)((ToolStripMenuItem)sender).Tag;
            showSelectedMenuItem.Checked = false;
            showLeftMenuItem.Checked = true;
            showRightMenuItem.Checked = false;
        }
        void ShowRightMenuItem_Click(object sender, EventArgs e)
        {
            EarSide = (EarSide)((ToolStripMenuItem)sender).Tag;
            showSelectedMenuItem.Checked = false;
            showLeftMenuItem.Checked = false;
            showRightMenuItem.Checked = true;
        }
        void ShowSelectedMenuItem_Click(object sender, EventArgs e)
        {
            EarSide = (EarSide)((ToolStripMenuItem)sender).Tag;
            showSelectedMenuItem.Checked = true;
            showLeftMenuItem.Checked = false;
            showRightMenuItem.Checked = false;
        }
        void UpdateTitleHeader()
        {
            this.panel.Heading = ImpCommon.Properties.Resources.ETFNonPerforated;
        }

        /// <summary>
        /// GetControlSize classifies the current size. Row heights are rebuilt only when that class
        /// changes, but the graph is resized on every call.
        /// </summary>
        private void ETF1Control_Resize(object sender, EventArgs e)
        {
            TitanControlSize newSize = GetControlSize();
            if (controlSize != newSize)
            {
                controlSize = newSize;
                SuspendLayout();
                switch (newSize)
                {
                    // Large: rows 1–3 (column headings, pressures, graph index controls) are
                    // visible, and the compact strip in row 4 is collapsed and hidden.
                    case TitanControlSize.Large:
                        graphIndexControl1.Visible = true;
                        tableLayoutPanel1.RowStyles[1].Height = 28;
                        tableLayoutPanel1.RowStyles[2].Height = 28;
                        tableLayoutPanel1.RowStyles[3].Height = 28;
                        tableLayoutPanel1.RowStyles[4].Height = 0;
                        tableLayoutPanel1.RowStyles[5].Height = 20;
                        tableLayoutPanel2.Visible = false;

                        this.generelTympControl.ShowGraphTitle = true;

                        break;
                    // Medium: the three detail rows collapse and the one-line strip in
                    // tableLayoutPanel2 shows the same pressures.
                    case TitanControlSize.Medium:
                        graphIndexControl1.Visible = false;
                        tableLayoutPanel1.RowStyles[1].Height = 0;
                        tableLayoutPanel1.RowStyles[2].Height = 0;
                        tableLayoutPanel1.RowStyles[3].Height = 0;
                        tableLayoutPanel1.RowStyles[4].Height = 20;
                        tableLayoutPanel1.RowStyles[5].Height = 10;
                        tableLayoutPanel2.Visible = true;

                        this.generelTympControl.ShowGraphTitle = false;
                        break;
                    // Small: every row except the graph's collapses, so only the graph is left.
                    case TitanControlSize.Small:
                        tableLayoutPanel1.RowStyles[1].Height = 0;
                        tableLayoutPanel1.RowStyles[2].Height = 0;
                        tableLayoutPanel1.RowStyles[3].Height = 0;
                        tableLayoutPanel1.RowStyles[4].Height = 0;
                        tableLayoutPanel1.RowStyles[5].Height = 0;
                        tableLayoutPanel2.Visible = false;

                        this.generelTympControl.ShowGraphTitle = false;
                        break;
                }
                ResumeLayout();
            }
            generelTympControl.ResizeGraph();
        }


        public Size GetDefaultSize()
        {
            return new System.Drawing.Size(50, 50);
        }

        public UserControl Create()
        {
            return new ETF1Control();
        }
        /// <summary>
        /// Attaches the context menu and, after a separator, adds one "show from" item per wizard
        /// test of this control's type. When no tests were associated before, each matching test
        /// gets associated.
        /// </summary>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            generelTympControl.EarSide = EarSide;
            generelTympControl.LoadedByDisplayWizard();

            UpdateTitleHeader();
            panel.EarSide = earSide;

            this.ContextMenuStrip = contextMenuStrip1;
            this.ContextMenuStrip.Items.Add(new ToolStripSeparator());

            // index counts every entry in testes, including other types. Association, MergeIndex
            // (101 + index) and Tag therefore all use positions in the full list.
            bool associateAll = AssociatedTests.Count == 0;
            int index = 0;
            foreach (TestEntry entry in testes)
            {
                // TestType and DWTestType are compared through an enum cast, so the match depends
                // on their numeric values.
                if (entry.testType == (DWTestType)testType)
                {
                    if (associateAll)
                    {
                        AssociateWithTest(index);
                    }

                    ToolStripMenuItem showFromMenuItem = new ToolStripMenuItem(ImpCommon.Properties.Resources.StringShowFrom + " " + entry.testName) { CheckOnClick = true, Checked = false };
                    if (AssociatedTestsContains(index))
                    {
                        showFromMenuItem.Checked = true;
                    }
                    showFromMenuItem.MergeIndex = 101 + index;
                    showFromMenuItem.Tag = index;
                    this.ContextMenuStrip.Items.Add(showFromMenuItem);
                    showFromMenuItem.Click += new EventHandler(DWAssociateTest_Click);
                }
                index++;
            }
        }

        public void UnloadedByDisplayWizard()
        {
            this.ContextMenuStrip = null;
            generelTympControl.UnloadedByDisplayWizard();
        }
        /// <summary>
        /// The copy gets the same ear and associations. earSide is set on the field directly, so
        /// the property's push to the graph and panel does not happen here.
        /// </summary>
        public IDockingControl Clone()
        {
            return new ETF1Control() { earSide = earSide, AssociatedTests = AssociatedTests };
        }

        public DockStyle GetDockStyle()
        {
            return this.Dock;
        }
        #region ISessionTypes

        #region observerliste functions
        /// <summary>
        /// Ignores tests that are not associated, or whose ear this control does not show. A start
        /// that arrives while a test is already running only resets the graph and keeps the latched
        /// test index.
        /// </summary>
        public void OnStartTest(int testIndex, int subIndex)
        {
            if (!AssociatedTestsContains(testIndex))
            {
                return;
            }
            if (EarSide != selectedEar && EarSide != EarSide.BOTH)
            {
                return;
            }
            if (runThisTest)
            {
                generelTympControl.ResetGraph();
                return;
            }
            currentTestIndex = testIndex;
            runThisTest = true;
            // The next OnDataReady sends the ear volume again for this test.
            earVolumeHasBeenSet = false;
        }

        public void ClearControl(int testIndex, int subIndex)
        {
            if (!AssociatedTestsContains(testIndex))
            {
                return;
            }
            if (EarSide != selectedEar && EarSide != EarSide.BOTH)
            {
                return;
            }
            // ImpOperationType.DataCleared is the sub-index that means the pressure labels should be cleared.
            if (testIndex == currentTestIndex && subIndex == (int)ImpOperationType.DataCleared)
            {
                ClearLabels();
            }
        }
        /// <summary>
        /// Per-sample callback. The parameter is not read, and all data comes from the current test
        /// and sub index. The data is not null-checked, unlike in UpdateLabels.
        /// </summary>
        public void OnDataReady(int p)
        {
            if (!runThisTest)
            {
                return;
            }
            if (!AssociatedTestsContains(currentTestIndex))
            {
                return;
            }
            if (EarSide != selectedEar && EarSide != EarSide.BOTH)
            {
                return;
            }

            ETF1TestData data = (ETF1TestData)testDataManager.GetTestData(currentTestIndex);

            TympanometryTestDataLine line;
            // selectedEar is used even for a fixed-ear control, because the check above returns
            // unless the fixed ear equals selectedEar or the control follows the selection.
            line = selectedEar == EarSide.LEFT ? data.LeftTympTestDataLineList[currentSubIndex] : data.RightTympTestDataLineList[currentSubIndex];

            double x = line.ResultData.GetLastX();
            double y = line.ResultData.GetLastY();
            double phase = line.ResultData.GetLastPhase();
            if (!earVolumeHasBeenSet)
            {
                earVolumeHasBeenSet = true;
                generelTympControl.SetEarVolume(line.EarChannelVolume, selectedEar);
            }
            // The newest sample is appended to the graph, and then the pressure readout is
            // refreshed.
            OnDataReady(x, y, phase);
            generelTympControl.SetPressure(line.ResultData.GetMeasuredPressure(), line.ResultData.GetTargetPressure());

        }

        void OnDataReady(double x, double y, double phase)
        {
            generelTympControl.AddDataPoint(x, y, phase);
        }

        /// <summary>
        /// Clears the running flag with no association or ear check, so any test end stops this
        /// control's live updates.
        /// </summary>
        public void OnTestDone(int testIndex, int subIndex)
        {
            this.runThisTest = false;
            generelTympControl.HidePressureMarker();

        }
        public void OnSubTestDone(int testIndex)
        {
            if (!runThisTest)
            {
                return;
            }
            UpdateLabels();
        }
        /// <summary>
        /// A new sub-test becomes the row that later data callbacks index. The list is rebuilt and
        /// redrawn so the newly started, still empty line is included.
        /// </summary>
        public void OnSubTestStart(int testIndex, int subIndex)
        {
            if (!runThisTest)
            {
                return;
            }
            currentSubIndex = subIndex;
            CreateSelectedTestDataLineList();
            generelTympControl.UpdateGraph(selectedTestDataLineList);
            generelTympControl.ShowPressureMarker(false);
        }

        public void OnTestChange(int testIndex)
        {
        }
        /// <summary>
        /// The arguments are ignored. The normative box always comes from the settings of
        /// currentTestIndex, the same logic Activate uses.
        /// </summary>
        public void OnSettingsChanged(int testIndex, int subIndex)
        {
            if (currentTestIndex == -1)
            {
                return;
            }
            // The cast throws InvalidCastException if this test's settings are not ETF1Settings.
            ETF1Settings settings = (ETF1Settings)LogicManager.Instance().GetTestSettings(currentTestIndex);
            if (settings.NormativeBoxVisable)
            {
                generelTympControl.SetNormativeBox(settings.NormativeBoxMinPRessure, settings.NormativeBoxMaxPressure,
                    settings.NormativeBoxMinVolume, settings.NormativeBoxMaxVolume);
                generelTympControl.NormativeBoxVisable = true;
            }
            else
            {
                generelTympControl.NormativeBoxVisable = false;
            }
        }

        /// <summary>
        /// Restores the graph's appearance and resets its test index to -1 and its running state to
        /// false.
        /// </summary>
        public void InitializeUsercontrol()
        {
            generelTympControl.BackColor = Color.Transparent;
            generelTympControl.CurrentTestIndex = -1;
            generelTympControl.Dock = DockStyle.Fill;
            generelTympControl.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            generelTympControl.IsRunning = false;
            generelTympControl.Location = new System.Drawing.Point(0, 0);
            generelTympControl.Margin = new System.Windows.Forms.Padding(0);
            generelTympControl.MinimumSize = new System.Drawing.Size(0, 10);
            generelTympControl.Name = "generelTympControl";
            generelTympControl.Size = new System.Drawing.Size(699, 552);
            generelTympControl.TabIndex = 0;
        }

        public void OnClose()
        {
        }
        #endregion
        #region control interface

        /// <summary>
        /// ControlTransferInterface
        /// </summary>
        public void OnChangeSelectedEar(EarSide side)
        {
            // The selected ear always reaches selectedEar and the graph index controls. The
            // graph's own ear changes only when the control follows the selection.
            this.selectedEar = side;
            if (EarSide == EarSide.BOTH)
            {
                generelTympControl.EarSide = side;
            }
            CreateSelectedTestDataLineList();
            generelTympControl.UpdateGraph(selectedTestDataLineList);

            // Colours follow the ear actually shown: blue for left, red for right. For example, a
            // right-fixed control with the left ear selected takes the else branch and stays red.
            if (EarSide == EarSide.LEFT || (selectedEar == EarSide.LEFT && EarSide == EarSide.BOTH))
            {
                labelPressure1.ForeColor = Color.Blue;
                labelPressure1s.ForeColor = Color.Blue;
                labelPressure2.ForeColor = Color.Blue;
                labelPressure2s.ForeColor = Color.Blue;
                labelPressure3.ForeColor = Color.Blue;
                labelPressure3s.ForeColor = Color.Blue;
                panel.EarSide = EarSide.LEFT;
            }
            else
            {
                labelPressure1.ForeColor = Color.Red;
                labelPressure1s.ForeColor = Color.Red;
                labelPressure2.ForeColor = Color.Red;
                labelPressure2s.ForeColor = Color.Red;
                labelPressure3.ForeColor = Color.Red;
                labelPressure3s.ForeColor = Color.Red;
                panel.EarSide = EarSide.RIGHT;
            }

            graphIndexControl1.Eearside = graphIndexControl2.Eearside = graphIndexControl3.Eearside = side;

            UpdateLabels();
            UpdateTitleHeader();
        }

        /// <summary>
        /// The test shown is the given one if associated; otherwise the earlier choice is kept;
        /// otherwise the first associated test is used, and AssociatedTests[0] throws if there are
        /// none.
        /// </summary>
        public void Activate(int testIndex)
        {
            if (activated)
            {
                return;
            }
            activated = true;
            if (AssociatedTestsContains(testIndex))
            {
                currentTestIndex = testIndex;
            }
            else if (currentTestIndex == -1)
            {
                currentTestIndex = AssociatedTests[0];
            }

            // Syncs ear, colours, graph and labels to LogicManager's current ear before the
            // normative box is applied.
            this.OnChangeSelectedEar(LogicManager.Instance().Earside);

            CreateSelectedTestDataLineList();

            ETF1Settings settings = (ETF1Settings)LogicManager.Instance().GetTestSettings(currentTestIndex);
            if (settings.NormativeBoxVisable)
            {
                generelTympControl.SetNormativeBox(settings.NormativeBoxMinPRessure, settings.NormativeBoxMaxPressure,
                    settings.NormativeBoxMinVolume, settings.NormativeBoxMaxVolume);
                generelTympControl.NormativeBoxVisable = true;
            }
            else
            {
                generelTympControl.NormativeBoxVisable = false;
            }
            UpdateLabels();
        }

        public void Deactivate()
        {
            activated = false;
        }
        public void SetManualMode(bool isManual)
        {
            //do nothing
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
        /// <summary>
        /// Indices of tests not associated with this control are ignored.
        /// </summary>
        public void SetTestIndex(int testIndex)
        {
            if (AssociatedTestsContains(testIndex))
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

        /// <summary>
        /// The cast throws if the settings are not ETF1ControlSettings. A control that follows the
        /// selection takes LogicManager's current ear as selectedEar right away, so the graph and
        /// header do not wait for an ear-change callback.
        /// </summary>
        public void SetControlSettings(ControlSettings settings)
        {
            ETF1ControlSettings _settings = (ETF1ControlSettings)settings;
            EarSide = _settings.earSide;
            if (earSide == EarSide.BOTH)
            {
                selectedEar = LogicManager.Instance().Earside;
                generelTympControl.EarSide = selectedEar;
                panel.EarSide = selectedEar;
            }
            AssociatedTests = _settings.AssociatedTests;
        }

        /// <summary>
        /// Writes the same two values that SetControlSettings reads back.
        /// </summary>
        public ControlSettings GetControlSettings()
        {
            ETF1ControlSettings settings = new ETF1ControlSettings();
            settings.earSide = this.EarSide;
            settings.AssociatedTests = this.AssociatedTests;
            return settings;
        }


        #endregion

        /// <summary>
        /// An empty selection list drops the zoom factor. Otherwise it is stored on the first
        /// displayed line.
        /// </summary>
        void generelTympControl_ZoomFactorChanged(double zoomFactor)
        {
            if (selectedTestDataLineList.Count > 0)
                selectedTestDataLineList[0].ZoomFactor = zoomFactor;
        }
        #endregion
        #region properties
        /// <summary>
        /// The setter keeps earSide, the graph's ear and the header panel's ear identical.
        /// </summary>
        EarSide EarSide
        {
            get { return earSide; }
            set
            {
                earSide = value;
                generelTympControl.EarSide = value;
                panel.EarSide = value;
            }
        }
        #endregion


        public override void InvalidateAll()
        {
            generelTympControl.InvalidateAll();
        }

        /// <summary>
        /// Refreshes only the measured/target pressure readout, with no association or ear filter
        /// beyond runThisTest. It reads the same line that OnDataReady reads.
        /// </summary>
        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
            if (!runThisTest)
            {
                return;
            }

            ETF1TestData data = (ETF1TestData)testDataManager.GetTestData(currentTestIndex);

            TympanometryTestDataLine line;
            line = selectedEar == EarSide.LEFT ? data.LeftTympTestDataLineList[currentSubIndex] : data.RightTympTestDataLineList[currentSubIndex];

            generelTympControl.SetPressure(line.ResultData.GetMeasuredPressure(), line.ResultData.GetTargetPressure());
        }

        /// <summary>
        /// The graph is handled by DisposeAll after base disposal, and the field is nulled whether
        /// or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
            if (disposing)
            {
                DisposeAll();
            }
            generelTympControl = null;
        }

        private void DisposeAll()
        {
            if (generelTympControl != null)
            {
                generelTympControl.Dispose();
                // Removing with a new delegate works because delegates compare equal by target and
                // method.
                this.generelTympControl.ZoomFactorChanged -= new ZoomFactorChangedDelegate(generelTympControl_ZoomFactorChanged);
            }
        }

        /// <summary>
        /// Designer-style setup driven by resources. Inside tableLayoutPanel1, panel1 spans row 0
        /// across six columns, row 1 holds the column headings, row 2 the pressures, row 3 the
        /// graph index controls, and tableLayoutPanel2 takes row 4. The Resize handler and the
        /// associated-test list loaded from resources are also wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ETF1Control));
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.graphIndexControl1 = new GraphIndexControl();
            this.panel1 = new ZALNERO.Common.UI.Panel();
            this.labelThird = new ZALNERO.Common.UI.Label();
            this.labelPressure3 = new ZALNERO.Common.UI.Label();
            this.labelSecond = new ZALNERO.Common.UI.Label();
            this.labelPressure2 = new ZALNERO.Common.UI.Label();
            this.labelFirst = new ZALNERO.Common.UI.Label();
            this.labelPressure1 = new ZALNERO.Common.UI.Label();
            this.label0 = new ZALNERO.Common.UI.Label();
            this.labelPressureBig = new ZALNERO.Common.UI.Label();
            this.tableLayoutPanel2 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.labelPressure3s = new ZALNERO.Common.UI.Label();
            this.labelPressure2s = new ZALNERO.Common.UI.Label();
            this.labelPressure1s = new ZALNERO.Common.UI.Label();
            this.labelPressureSmall = new ZALNERO.Common.UI.Label();
            this.graphIndexControl2 = new GraphIndexControl();
            this.graphIndexControl3 = new GraphIndexControl();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.graphIndexControl1, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelThird, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPressure3, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelSecond, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPressure2, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelFirst, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPressure1, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.label0, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPressureBig, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.graphIndexControl2, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.graphIndexControl3, 4, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // graphIndexControl1
            // 
            this.graphIndexControl1.BackColor = Color.White;
            resources.ApplyResources(this.graphIndexControl1, "graphIndexControl1");
            this.graphIndexControl1.Name = "graphIndexControl1";
            // 
            // panel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 6);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // labelThird
            // 
            this.labelThird.BackColor = Color.FromArgb(230, 241, 244);
            this.labelThird.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelThird.BorderWidth = 1F;
            resources.ApplyResources(this.labelThird, "labelThird");
            this.labelThird.ForeColor = Color.Black;
            this.labelThird.Name = "labelThird";
            this.labelThird.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Solid;
            this.labelThird.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelThird.RoundCorners = Corners.TopRight;
            this.labelThird.SubIndicatorItem01 = true;
            this.labelThird.SubText = "";
            this.labelThird.SubTextColor = Color.DarkGray;
            // 
            // labelPressure3
            // 
            this.labelPressure3.BackColor = Color.FromArgb(230, 241, 244);
            this.labelPressure3.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelPressure3.BorderWidth = 1F;
            resources.ApplyResources(this.labelPressure3, "labelPressure3");
            this.labelPressure3.ForeColor = Color.Blue;
            this.labelPressure3.Name = "labelPressure3";
            this.labelPressure3.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Solid;
            this.labelPressure3.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelPressure3.RoundCorners = Corners.BottomRight;
            this.labelPressure3.SubIndicatorItem01 = true;
            this.labelPressure3.SubText = "";
            this.labelPressure3.SubTextColor = Color.DarkGray;
            // 
            // labelSecond
            // 
            this.labelSecond.BackColor = Color.FromArgb(230, 241, 244);
            this.labelSecond.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelSecond.BorderWidth = 1F;
            resources.ApplyResources(this.labelSecond, "labelSecond");
            this.labelSecond.ForeColor = Color.Black;
            this.labelSecond.Name = "labelSecond";
            this.labelSecond.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Solid;
            this.labelSecond.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelSecond.SubIndicatorItem01 = true;
            this.labelSecond.SubText = "";
            this.labelSecond.SubTextColor = Color.DarkGray;
            // 
            // labelPressure2
            // 
            this.labelPressure2.BackColor = Color.FromArgb(230, 241, 244);
            this.labelPressure2.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelPressure2.BorderWidth = 1F;
            resources.ApplyResources(this.labelPressure2, "labelPressure2");
            this.labelPressure2.ForeColor = Color.Blue;
            this.labelPressure2.Name = "labelPressure2";
            this.labelPressure2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Solid;
            this.labelPressure2.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelPressure2.SubIndicatorItem01 = true;
            this.labelPressure2.SubText = "";
            this.labelPressure2.SubTextColor = Color.DarkGray;
            // 
            // labelFirst
            // 
            this.labelFirst.BackColor = Color.FromArgb(230, 241, 244);
            this.labelFirst.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelFirst.BorderWidth = 1F;
            resources.ApplyResources(this.labelFirst, "labelFirst");
            this.labelFirst.ForeColor = Color.Black;
            this.labelFirst.Name = "labelFirst";
            this.labelFirst.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Solid;
            this.labelFirst.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelFirst.SubIndicatorItem01 = true;
            this.labelFirst.SubText = "";
            this.labelFirst.SubTextColor = Color.DarkGray;
            // 
            // labelPressure1
            // 
            this.labelPressure1.BackColor = Color.FromArgb(230, 241, 244);
            this.labelPressure1.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelPressure1.BorderWidth = 1F;
            resources.ApplyResources(this.labelPressure1, "labelPressure1");
            this.labelPressure1.ForeColor = Color.Blue;
            this.labelPressure1.Name = "labelPressure1";
            this.labelPressure1.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Solid;
            this.labelPressure1.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelPressure1.SubIndicatorItem01 = true;
            this.labelPressure1.SubText = "";
            this.labelPressure1.SubTextColor = Color.DarkGray;
            // 
            // label0
            // 
            this.label0.AutoEllipsis = true;
            this.label0.BackColor = Color.FromArgb(230, 241, 244);
            this.label0.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.label0.BorderWidth = 1F;
            resources.ApplyResources(this.label0, "label0");
            this.label0.ForeColor = Color.Black;
            this.label0.Name = "label0";
            this.label0.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Gradient;
            this.label0.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.label0.RoundCorners = Corners.TopLeft;
            this.label0.SubIndicatorItem01 = true;
            this.label0.SubText = "";
            this.label0.SubTextColor = Color.DarkGray;
            // 
            // labelPressureBig
            // 
            this.labelPressureBig.AutoEllipsis = true;
            this.labelPressureBig.BackColor = Color.FromArgb(230, 241, 244);
            this.labelPressureBig.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelPressureBig.BorderWidth = 1F;
            resources.ApplyResources(this.labelPressureBig, "labelPressureBig");
            this.labelPressureBig.ForeColor = Color.Black;
            this.labelPressureBig.Name = "labelPressureBig";
            this.labelPressureBig.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Gradient;
            this.labelPressureBig.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelPressureBig.RoundCorners = Corners.BottomLeft;
            this.labelPressureBig.SubIndicatorItem01 = true;
            this.labelPressureBig.SubText = "";
            this.labelPressureBig.SubTextColor = Color.DarkGray;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 6);
            this.tableLayoutPanel2.Controls.Add(this.labelPressure3s, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelPressure2s, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelPressure1s, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelPressureSmall, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // labelPressure3s
            // 
            this.labelPressure3s.BackColor = Color.FromArgb(230, 241, 244);
            this.labelPressure3s.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelPressure3s.BorderWidth = 1F;
            resources.ApplyResources(this.labelPressure3s, "labelPressure3s");
            this.labelPressure3s.ForeColor = Color.Blue;
            this.labelPressure3s.Name = "labelPressure3s";
            this.labelPressure3s.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Solid;
            this.labelPressure3s.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelPressure3s.SubIndicatorItem01 = true;
            this.labelPressure3s.SubText = "";
            this.labelPressure3s.SubTextColor = Color.DarkGray;
            // 
            // labelPressure2s
            // 
            this.labelPressure2s.BackColor = Color.FromArgb(230, 241, 244);
            this.labelPressure2s.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelPressure2s.BorderWidth = 1F;
            resources.ApplyResources(this.labelPressure2s, "labelPressure2s");
            this.labelPressure2s.ForeColor = Color.Blue;
            this.labelPressure2s.Name = "labelPressure2s";
            this.labelPressure2s.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Solid;
            this.labelPressure2s.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelPressure2s.SubIndicatorItem01 = true;
            this.labelPressure2s.SubText = "";
            this.labelPressure2s.SubTextColor = Color.DarkGray;
            // 
            // labelPressure1s
            // 
            this.labelPressure1s.BackColor = Color.FromArgb(230, 241, 244);
            this.labelPressure1s.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelPressure1s.BorderWidth = 1F;
            resources.ApplyResources(this.labelPressure1s, "labelPressure1s");
            this.labelPressure1s.ForeColor = Color.Blue;
            this.labelPressure1s.Name = "labelPressure1s";
            this.labelPressure1s.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Solid;
            this.labelPressure1s.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelPressure1s.SubIndicatorItem01 = true;
            this.labelPressure1s.SubText = "";
            this.labelPressure1s.SubTextColor = Color.DarkGray;
            // 
            // labelPressureSmall
            // 
            this.labelPressureSmall.BackColor = Color.FromArgb(230, 241, 244);
            this.labelPressureSmall.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelPressureSmall.BorderWidth = 1F;
            resources.ApplyResources(this.labelPressureSmall, "labelPressureSmall");
            this.labelPressureSmall.ForeColor = Color.Black;
            this.labelPressureSmall.Name = "labelPressureSmall";
            this.labelPressureSmall.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Solid;
            this.labelPressureSmall.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelPressureSmall.RoundCorners = Corners.TopLeft | Corners.BottomRight;
            this.labelPressureSmall.SubIndicatorItem01 = true;
            this.labelPressureSmall.SubText = "";
            this.labelPressureSmall.SubTextColor = Color.DarkGray;
            // 
            // graphIndexControl2
            // 
            this.graphIndexControl2.BackColor = Color.White;
            resources.ApplyResources(this.graphIndexControl2, "graphIndexControl2");
            this.graphIndexControl2.Name = "graphIndexControl2";
            // 
            // graphIndexControl3
            // 
            this.graphIndexControl3.BackColor = Color.White;
            resources.ApplyResources(this.graphIndexControl3, "graphIndexControl3");
            this.graphIndexControl3.Name = "graphIndexControl3";
            // 
            // ETF1Control
            // 
            this.AssociatedTests = (List<int>)resources.GetObject("$this.AssociatedTests");
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "ETF1Control";
            this.Resize += new System.EventHandler(this.ETF1Control_Resize);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
