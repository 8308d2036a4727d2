/*
 * Shows reflex latency results as a vertical stack of LatencyTemplateControl graphs, one per
 * sub-setting of the associated reflex latency test, inside panel1 under a headline. Activate
 * builds the graphs from the test's ReflexSettings, and UpdateCurves then fills them from
 * TestDataManager's matrix data for the shown ear. While a test runs, OnStartTest and
 * OnSubTestStart pick the active test and clear the graph for that sub-test. OnDataReady then
 * pushes the newest data line into that graph, and SendMessageToControls forwards live level and
 * latency messages. earSide, displayPositive, intTestId, currentTestIndex and
 * latencyTemplateControlList are shared by all these paths, so Activate must build the graph list
 * before any data callback can index it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using IA.Col2D;

using ZALNERO.Common;
using ZALNERO.Common.DisplayWizard;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Common.Finsih;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.HistogramControl;
using ZALNERO.Common.UI;
using ZALNERO.Titan.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ControlMessage;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ZALNERO.Titan.Suite.Impedance.VisualReportEditor;

using ImpCommon;
using ImpCommon.Properties;
using Enums = ZALNERO.Titan.Suite.Impedance.Enums;

namespace ImpTestUI
{
    /// <summary>
    /// A docking control driven by session and setting callbacks. Which ear it shows comes either
    /// from the selected ear or from a side pinned through its context menu.
    /// </summary>
    public class ReflexLatencyControl : TitanUserControl, IDockingControl, ISessionObserver, ISettingObserver, ControlTransferInterface 
    {
        /// <summary>
        /// Settings of the test whose graphs were last built in Activate. They supply the
        /// sub-setting count and the display flags.
        /// </summary>
        private ReflexSettings rs;

        /// <summary>
        /// StimulusTextList, StimulusValueList and StimulusTextListSmallFormat are parallel lists
        /// indexed by sub-setting. Activate clears and refills all three together, so entry i
        /// describes graph i.
        /// </summary>
        private List<string> StimulusTextList = new List<string>();

        private List<string> StimulusValueList = new List<string>();

        private List<string> StimulusTextListSmallFormat = new List<string>();

        /// <summary>
        /// Graph count used by ReSizeControl on every resize. It stays 0 until Activate builds
        /// graphs, so resizes before then return early.
        /// </summary>
        private int numberOfGraph;

        /// <summary>
        /// Set by CheckRunThisTest; true only when the started test index is in AssociatedTests.
        /// SendMessageToControls also checks it before forwarding latency data.
        /// </summary>
        private bool runThisTest;

        /// <summary>
        /// Sub-test whose graph receives StimulusLevelMessage values. It is set on test and
        /// sub-test start.
        /// </summary>
        private int currentSubTestIndex;

        /// <summary>
        /// Stops the fallback branch of Activate from rebuilding graphs more than once. Clone
        /// resets it to false so a copy builds its own graphs.
        /// </summary>
        private bool isCreatedFirstTime;

        /// <summary>
        /// Child graphs, one per matrix row or sub-setting. This control owns them and releases
        /// them in DisposeAllLatencys.
        /// </summary>
        private List<LatencyTemplateControl> latencyTemplateControlList = new List<LatencyTemplateControl>();

        /// <summary>
        /// miniHightSize and miniWidthSize are the per-graph height and total width below which a
        /// single graph switches from proportional to clamped layout.
        /// </summary>
        private int miniHightSize = 80;

        private int miniWidthSize = 130;

        // global variables
        private bool showLeft; // if true show left ear borders in graphs

        private bool showRight; // if true show right ear borders in graphs

        /// <summary>
        /// Ear whose data UpdateCurves and OnDataReady read. Test start callbacks only act when it
        /// equals LogicManager's current ear.
        /// </summary>
        private EarSide earSide = EarSide.Left; // which ear side show line

        /// <summary>
        /// Index of the test whose stored data UpdateCurves reads; -1 means none. Activate with
        /// this same index only refreshes curves instead of rebuilding.
        /// </summary>
        private int intTestId = -1; // test ID for current curve

        /// <summary>
        /// Running test that matches this control's type and ear. -1 makes OnDataReady and
        /// ClearControl do nothing.
        /// </summary>
        private int currentTestIndex = -1;

        /// <summary>
        /// When true, earSide follows OnChangeSelectedEar. When false, the side stays pinned by the
        /// Left or Right menu item.
        /// </summary>
        private bool showSelectedEar = true;

        /// <summary>
        /// True between LoadedByDisplayWizard and UnloadedByDisplayWizard. Together with
        /// showSelectedEar it makes the headline show both ears.
        /// </summary>
        private bool loadedByDisplayWizard = false;

        private HeadlineControl HLControl;

        /// <summary>
        /// Set by OnStartTest and cleared by OnTestDone. Live stimulus level messages are forwarded
        /// only while it is true.
        /// </summary>
        private bool testIsRunning = false;

        /// <summary>
        /// Backing field for DeferoReflexDirection. The value 0 lets Activate take the sign from
        /// ReflexLatencySettings.DisplayPositive.
        /// </summary>
        private int deferoReflexDirection = 0;

        /// <summary>
        /// Sign choice passed to the data matrix and to each graph when curves are read and drawn.
        /// </summary>
        private bool displayPositive = true;

        private System.ComponentModel.IContainer components;

        private ZALNERO.Common.UI.GroupBox groupBox1;

        private ZALNERO.Common.UI.Panel panel1;

        private ContextMenuStrip contextMenuStrip1;

        private ToolStripMenuItem leftToolStripMenuItem;

        private ToolStripMenuItem rightToolStripMenuItem;

        private ToolStripMenuItem showSelectedToolStripMenuItem;

        /// <summary>
        /// -1: display negative
        /// 0: base on settings
        /// 1: display positive
        /// </summary>
        public int DeferoReflexDirection
        {
            // Returns the last accepted value in the range -1..1.
            get
            {
                return this.deferoReflexDirection;
            }
            set
            {
                // Values outside -1..1 are rejected before any field changes.
                if (value < -1 || value > 1)
                {
                    throw new Exception("Invalid parameter");
                }
                
                this.deferoReflexDirection = value;
                
                // 0 leaves displayPositive unchanged, so the settings value applies at the next
                // rebuild. For example, after setting -1, displayPositive is false, and Activate
                // keeps it because it reads the settings only when the direction is 0.
                if (value > 0)
                {
                    displayPositive = true;
                }
                if (value < 0)
                {
                    displayPositive = false;
                }

            }
        }

        public ReflexLatencyControl()
        {
            // Sets the test type that LoadedByDisplayWizard compares against each wizard entry's
            // type.
            this.testType = Enums.TestType.ReflexLatency;

            InitializeComponent();
            // Double buffering with all painting in WM_PAINT and user painting reduces flicker
            // when the graph stack is redrawn.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            this.Name = ImpCommon.ImpConstants.ReflexLatencyControlName;

            // Minimum sizes by size class. ReSizeControl and DrawAbsolut use the medium and small
            // values as per-graph thresholds and clamps.
            this.minLarge.Width = 280;
            this.minLarge.Height = 400;
            this.minMedium.Width = 210;
            this.minMedium.Height = 240;
            this.minSmall.Width = 180;
            this.minSmall.Height = 150;

            // The headline is added to groupBox1 with a fixed height of 35 and the control's
            // current width. UpdateGraphTitle sets its ear and heading.
            HLControl = new HeadlineControl();
            HLControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            HLControl.Location = new Point(0, 0);
            HLControl.Size = new Size(this.Size.Width, 35);
            this.groupBox1.Controls.Add(HLControl);
            UpdateGraphTitle();
        }

        public UserControl Create()
        {
            return new ReflexLatencyControl();
        }

        public System.Drawing.Size GetDefaultSize()
        {
            return new Size(50, 100);
        }

        public DockStyle GetDockStyle()
        {
            return this.Dock;
        }

        /// <summary>
        /// Attaches the context menu and appends a separator plus one checkable "show from" item
        /// per wizard test of this control's type. testIndex counts every entry in testes, so the
        /// tag is the position in the full list. For example, [tympanometry, reflex latency, reflex
        /// latency] gives items tagged 1 and 2 with MergeIndex 102 and 103. If no tests are
        /// associated yet, each matching test is associated.
        /// </summary>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            this.UpdateContextMenu();
            this.ContextMenuStrip = this.contextMenuStrip1;
            
            int testIndex = 0;
            this.ContextMenuStrip.Items.Add(new ToolStripSeparator());
            bool setAssociatedTests = false;
            if (AssociatedTests.Count == 0)
            {
                setAssociatedTests = true;
            }

            foreach (TestEntry temp in testes)
            {
                if (temp.testType == (DWTestType)this.testType)
                {
                    if (setAssociatedTests)
                    {
                        AssociateWithTest(testIndex);
                    }
                    var newItem = new ToolStripMenuItem(ImpCommon.Properties.Resources.StringShowFrom + " " + temp.testName);
                    newItem.CheckOnClick = true;
                    newItem.Checked = false;
                    if (this.AssociatedTestsContains(testIndex))
                    {
                        newItem.Checked = true;
                    }

                    newItem.MergeIndex = 101 + testIndex;
                    newItem.Tag = testIndex;

                    this.ContextMenuStrip.Items.Add(newItem);
                    // Each item's click goes to DWAssociateTest_Click, which can read the item's
                    // Tag as the test index.
                    newItem.Click += this.DWAssociateTest_Click;
                }

                testIndex++;
            }

            // Set after the menu is built so that UpdateGraphTitle already sees the wizard state.
            loadedByDisplayWizard = true;
            UpdateGraphTitle();
        }

        /// <summary>
        /// Clears the wizard flag and detaches the context menu; the graphs stay in place.
        /// </summary>
        public void UnloadedByDisplayWizard()
        {
            loadedByDisplayWizard = false;
            this.ContextMenuStrip = null;
        }

        /// <summary>
        /// Copies the display choices and the associated tests. Test indexes are reset to -1 so the
        /// copy's first Activate rebuilds its graphs and clears nothing that belongs to a running
        /// test.
        /// </summary>
        public IDockingControl Clone()
        {
            ReflexLatencyControl copy = new ReflexLatencyControl();
            
            copy.showLeft = this.showLeft;
            copy.showRight = this.showRight;
            copy.showSelectedEar = this.showSelectedEar;
            copy.isCreatedFirstTime = false;
            copy.earSide = this.earSide;
            copy.intTestId = -1;
            copy.currentTestIndex = -1;
            copy.AssociatedTests = this.AssociatedTests;
            
            return copy;
        }

        /// <summary>
        /// Called when a test starts. For an associated reflex latency test on the shown ear, it
        /// clears the sub-test's graph and records the test so OnDataReady accepts data. When the
        /// type matches but the ear differs, currentTestIndex keeps its previous value.
        /// </summary>
        public void OnStartTest(int testIndex, int subIndex)
        {
            this.CheckRunThisTest(testIndex);
            if (runThisTest)
            {
                currentSubTestIndex = subIndex;
                testIsRunning = true;
                if (LogicManager.Instance().GetTestSettings(testIndex).Testtype == Enums.TestType.ReflexLatency)
                {
                    if (this.earSide == LogicManager.Instance().Earside)
                    {
                        // subIndex is range-checked because the number of graphs comes from the
                        // settings seen at the last Activate.
                        if (subIndex >= 0 && subIndex < this.latencyTemplateControlList.Count)
                        {
                            latencyTemplateControlList[subIndex].Clear();
                            latencyTemplateControlList[subIndex].UpdateUi();
                        }
                        currentTestIndex = testIndex;
                    }
                }
                else
                {
                    currentTestIndex = -1;
                }
            }
            else
            {
                currentTestIndex = -1;
            }
        }

        /// <summary>
        /// p is the matrix row, which is also the graph index. The data is read from column 0 of
        /// that row, and only its last data line is shown. The test data is cast to ReflexTestData
        /// because the settings type was checked as ReflexLatency.
        /// </summary>
        public void OnDataReady(int p)
        {
            if (currentTestIndex != -1)
            {
                if (LogicManager.Instance().GetTestSettings(currentTestIndex).Testtype == Enums.TestType.ReflexLatency)
                {
                    ZALNERO.Titan.Suite.Impedance.ImpTestData.TestData td = ZALNERO.Titan.Suite.Impedance.ImpTestData.TestDataManager.Instance().GetTestData(currentTestIndex);
                    if (td == null) return;
                    ReflexMatrixData reflexMatrix = ((ReflexTestData)td).GetReflexMatrixData(this.earSide);
                    if (reflexMatrix == null) return;
                    ReflexLatencyTestDataLine tdl = (ReflexLatencyTestDataLine)reflexMatrix.GetTestData(p, 0).GetLastDataLine();
                    if (tdl != null)
                    {
                        if (p >= 0 && p < latencyTemplateControlList.Count)
                        {
                            // Pressure and latency are formatted with the invariant culture, while
                            // the level uses the current culture.
                            latencyTemplateControlList[p].SetPressureValue(tdl.TestPressure.ToString(CultureInfo.InvariantCulture));
                            latencyTemplateControlList[p].SetLevelValue(tdl.Level.ToString());
                            latencyTemplateControlList[p].UpdateCurves(tdl.ResultData.GetCopyOfDataList(this.displayPositive), tdl.GetCopyOfStimulusCurve(), this.earSide);
                            latencyTemplateControlList[p].SetLatencyValue(tdl.LatencyValue.ToString(CultureInfo.InvariantCulture));
                            latencyTemplateControlList[p].InitGraphToolTip();
                            latencyTemplateControlList[p].UpdateUi();
                        }
                    }
                    // The title is refreshed even when no new data line was found.
                    this.UpdateGraphTitle();
                }
            }
        }

        // clear control
        public void ClearControl(int testIndex, int subIndex)
        {
            // When called from a non-UI thread, the call is queued with BeginInvoke and returns
            // before the graph is cleared.
            if (InvokeRequired)
            {
                ClearOneGraphDelegate InvokeSet = ClearControl;
                BeginInvoke(InvokeSet, new object[] { testIndex, subIndex });
            }
            else
            {
                // Acts only while a matching test is active, and only for the ear currently in the
                // test. subIndex is range-checked against the built graphs.
                if (currentTestIndex >= 0)
                {
                    if (LogicManager.Instance().GetTestSettings(currentTestIndex).Testtype == Enums.TestType.ReflexLatency)
                    {
                        if (this.earSide == LogicManager.Instance().Earside)
                        {
                            if (subIndex >= 0 && subIndex < latencyTemplateControlList.Count)
                            {
                                latencyTemplateControlList[subIndex].Clear();
                                latencyTemplateControlList[subIndex].UpdateUi();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Signature used to marshal ClearControl back onto the UI thread.
        /// </summary>
        public delegate void ClearOneGraphDelegate(int testIndex, int subIndex);

        /// <summary>
        /// Used by UpdateGraphTitle to re-post itself on the UI thread.
        /// </summary>
        private delegate void UpdateGraphTitleDelegate();

        /// <summary>
        /// Ends forwarding of live stimulus level messages in SendMessageToControls.
        /// </summary>
        public void OnTestDone(int testIndex, int subIndex)
        {
            this.testIsRunning = false;
        }

        public void OnSubTestDone(int testIndex)
        {
        }

        /// <summary>
        /// Same as OnStartTest, but when the ear differs it resets currentTestIndex to -1, so data
        /// for the other ear is ignored. It does not change testIsRunning.
        /// </summary>
        public void OnSubTestStart(int testIndex, int subIndex)
        {
            this.CheckRunThisTest(testIndex);
            if (runThisTest)
            {
                currentSubTestIndex = subIndex;

                if (LogicManager.Instance().GetTestSettings(testIndex).Testtype == Enums.TestType.ReflexLatency)
                {
                    if (this.earSide == LogicManager.Instance().Earside)
                    {
                        if (subIndex >= 0 && subIndex < this.latencyTemplateControlList.Count)
                        {
                            latencyTemplateControlList[subIndex].Clear();
                            latencyTemplateControlList[subIndex].UpdateUi();
                        }
                        currentTestIndex = testIndex;
                    }
                    else
                    {
                        currentTestIndex = -1;
                    }
                }
                else
                {
                    currentTestIndex = -1;
                }
            }
        }

        public void OnTestChange(int testIndex)
        {
        }

        public void OnSettingsChanged(int testIndex, int subIndex)
        {
        }
        // initialize user control
        public void InitializeUsercontrol() 
        {
            // set default
            intTestId = -1; // test ID for current curve
            // With intTestId at -1, the next Activate takes the rebuild path even for the
            // previously shown test.
            ClearAllCurve();
        }

        /// <summary>
        /// Empties every graph and repaints it without touching the stored test data.
        /// </summary>
        private void ClearAllCurve()
        {
            for (int i = 0; i < this.latencyTemplateControlList.Count; i++)
            {
                latencyTemplateControlList[i].Clear();
                latencyTemplateControlList[i].UpdateUi();
            }
        }
        
        public void OnClose()
        {
            
        }

        /// <summary>
        /// When the side is pinned, earSide and the graphs keep their ear. Curves and title are
        /// still refreshed.
        /// </summary>
        public void OnChangeSelectedEar(EarSide side)
        {
            if (showSelectedEar)
            {
                this.earSide = side;
                foreach (LatencyTemplateControl ltc in latencyTemplateControlList)
                {
                    ltc.OnChangeSelectedEar(side);
                }
            }
            this.UpdateCurves();
            this.UpdateGraphTitle();
        }
        /// <summary>
        /// Three paths. The same test index only refreshes curves. An associated reflex latency
        /// test rebuilds all graphs from its settings. A test of another type triggers, once, a
        /// search of AssociatedTests for the first reflex latency test to build. A reflex latency
        /// test that is not associated only refreshes the old test's curves.
        /// </summary>
        public void Activate(int testIndex)
        {
            if (intTestId == testIndex)
            {
                this.UpdateCurves();
            }
            else
            {
                if (LogicManager.Instance().GetTestSettings(testIndex).Testtype == Enums.TestType.ReflexLatency)
                {
                    if (this.AssociatedTests.IndexOf(testIndex) != -1)
                    {
                        intTestId = testIndex;

                        this.groupBox1.Size = new Size(this.ClientRectangle.Width, ClientRectangle.Height);
                        this.StimulusTextList.Clear();
                        this.StimulusValueList.Clear();
                        this.StimulusTextListSmallFormat.Clear();
                        rs = (ReflexSettings)LogicManager.Instance().GetTestSettings(testIndex);
                        this.numberOfGraph = rs.SubReflexSettingsList.Count;
                        for (int i = 0; i < rs.SubReflexSettingsList.Count; i++)
                        {
                            this.StimulusTextList.Add(rs.SubReflexSettingsList[i].GetStimululs());
                            this.StimulusValueList.Add(rs.SubReflexSettingsList[i].GetStimulusValueAsString());
                            this.StimulusTextListSmallFormat.Add(rs.SubReflexSettingsList[i].GetStimululsAsSmallFormat());
                        }

                        // SuspendLayout here is paired with the ResumeLayout after ReSizeControl
                        // below.
                        SuspendLayout();

                        // Old graphs are disposed before the list is refilled, otherwise the new
                        // graphs would be appended after stale entries. panel1.Controls.Clear
                        // removes them from the panel, and DrawPercent or DrawAbsolut add the new
                        // ones back.
                        this.DisposeAllLatencys();
                        panel1.Controls.Clear();
                        if (this.deferoReflexDirection == 0)
                        {
                            this.displayPositive = ((ReflexLatencySettings)rs).DisplayPositive; 
                        }
                        for (int i = 0; i < numberOfGraph; i++)
                        {
                            LatencyTemplateControl ltc = new LatencyTemplateControl();
                            // A single graph hides its title, because the headline already names
                            // the view.
                            if (this.numberOfGraph == 1)
                            {
                                ltc.ShowTitle = false;
                            }
                            else
                            {
                                ltc.ShowTitle = true;
                            }
                            ltc.SetDisplayPositive(this.displayPositive);
                            ltc.SetDisplayAs_0_15(((ReflexLatencySettings)rs).DisplayAs_0_15);
                            ltc.SetStimulusText(this.StimulusTextList[i]);
                            ltc.SetStimulusSmallFormat(this.StimulusTextListSmallFormat[i]);
                            ltc.SetStimulusValue(this.StimulusValueList[i]);
                            ltc.OnChangeSelectedEar(this.earSide);
                            ltc.InitGraphToolTip();
                            latencyTemplateControlList.Add(ltc);
                        }
                        // Places the new graphs into panel1; without this call they exist in the
                        // list but are never shown.
                        ReSizeControl(this.numberOfGraph);
                        ResumeLayout();
                    }
                    // Runs even when the test is not associated, in which case it reads the
                    // previously set intTestId.
                    this.UpdateCurves();
                }
                else
                {
                    // Fallback used when the activated test is of another type. It picks the first
                    // associated reflex latency test and builds its graphs exactly as the main
                    // path does.
                    if (!isCreatedFirstTime)
                    {
                        foreach (int i in this.AssociatedTests)
                        {
                            if (LogicManager.Instance().GetTestSettings(i).Testtype == Enums.TestType.ReflexLatency)
                            {
                                intTestId = i;
                                rs = (ReflexSettings)LogicManager.Instance().GetTestSettings(i);
                                this.numberOfGraph = rs.SubReflexSettingsList.Count;
                                // These lists are cleared first so their indices match the new
                                // sub-settings.
                                this.StimulusTextList.Clear();
                                this.StimulusValueList.Clear();
                                this.StimulusTextListSmallFormat.Clear();
                                for (int k = 0; k < rs.SubReflexSettingsList.Count; k++)
                                {
                                    this.StimulusTextList.Add(rs.SubReflexSettingsList[k].GetStimululs());
                                    this.StimulusValueList.Add(rs.SubReflexSettingsList[k].GetStimulusValueAsString());
                                    this.StimulusTextListSmallFormat.Add(rs.SubReflexSettingsList[k].GetStimululsAsSmallFormat());
                                }

                                SuspendLayout();

                                DisposeAllLatencys();
                                panel1.Controls.Clear();
                                if (this.deferoReflexDirection == 0)
                                {
                                    this.displayPositive = ((ReflexLatencySettings)rs).DisplayPositive; 
                                }
                                for (int j = 0; j < numberOfGraph; j++)
                                {
                                    LatencyTemplateControl ltc = new LatencyTemplateControl();
                                    if (this.numberOfGraph == 1)
                                    {
                                        ltc.ShowTitle = false;
                                    }
                                    else
                                    {
                                        ltc.ShowTitle = true;
                                    }
                                    ltc.SetDisplayPositive(this.displayPositive);
                                    ltc.SetDisplayAs_0_15(((ReflexLatencySettings)rs).DisplayAs_0_15);
                                    ltc.SetStimulusText(this.StimulusTextList[j]);
                                    ltc.SetStimulusSmallFormat(this.StimulusTextListSmallFormat[j]);
                                    ltc.SetStimulusValue(this.StimulusValueList[j]);
                                    ltc.OnChangeSelectedEar(this.earSide);
                                    ltc.InitGraphToolTip();
                                    latencyTemplateControlList.Add(ltc);
                                }
                                ReSizeControl(this.numberOfGraph);
                                ResumeLayout();
                                UpdateCurves();
                                this.isCreatedFirstTime = true;
                                // Stops after the first matching test and skips the trailing
                                // UpdateCurves, which was already called.
                                return;
                            }
                        }
                    }
                    // Reached when the fallback already ran or found nothing. It refreshes
                    // whatever intTestId points at.
                    this.UpdateCurves();
                }
            }
        }

        public void Deactivate()
        {
        }
        
        public void SetManualMode(bool isManual)
        {

        }
        
        /// <summary>
        /// Handles two message kinds. StimulusLevelMessage updates the level of the running
        /// sub-test's graph. An object whose ToString gives "ReflexLatency" is treated as
        /// ReflexTestDataInfo and forwarded to the graph of its Row when the ear matches. An empty
        /// graph list ignores everything.
        /// </summary>
        public void SendMessageToControls(object obj)
        {
            if (latencyTemplateControlList.Count == 0) return;
            if(testIsRunning && (obj is StimulusLevelMessage))
            {
                StimulusLevelMessage message = (StimulusLevelMessage)obj;
                // currentSubTestIndex comes from the last start callback.
                latencyTemplateControlList[currentSubTestIndex].SetLevelValue(message.StimulusLevel.ToString(CultureInfo.InvariantCulture));
            }
            if (this.runThisTest && obj.ToString() == "ReflexLatency")
            {
                ReflexTestDataInfo testInfo = (ReflexTestDataInfo)obj;

                if (this.earSide == testInfo.Earside)
                {
                    // Only the upper bound of Row is checked before indexing the graph list.
                    if (testInfo.Row < latencyTemplateControlList.Count)
                    {
                        latencyTemplateControlList[testInfo.Row].SendMessageToControls(testInfo);
                    }
                }
            }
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
        }

        #region GUI and design
        /// <summary>
        /// Chooses between proportional and clamped layout. For several graphs, with a client
        /// height of 600 and width of 300: 600/3 = 200, which is below minMedium.Height 240, so
        /// DrawAbsolut is used. With a height of 900, each graph gets 300 and the width 300 ≥ 210,
        /// so DrawPercent is used. A single graph uses the 80 by 130 limits instead.
        /// </summary>
        private void ReSizeControl(int numberOfGraphs)
        {
            // With no graphs yet there is nothing to place. This also avoids dividing by zero.
            if (numberOfGraphs == 0) return;
            this.groupBox1.Size = new Size(this.ClientRectangle.Width, ClientRectangle.Height);
            if (numberOfGraphs == 1)
            {
                if ((this.ClientRectangle.Height / numberOfGraphs) < this.miniHightSize || this.ClientRectangle.Width < this.miniWidthSize)
                {
                    this.DrawAbsolut(numberOfGraphs);
                }
                else
                {
                    this.DrawPercent(numberOfGraphs);
                }
            }
            else
            {
                
                if ((this.ClientRectangle.Height / numberOfGraphs) < this.minMedium.Height || this.ClientRectangle.Width < this.minMedium.Width)
                {
                    this.DrawAbsolut(numberOfGraphs);
                }
                else
                {                   
                    this.DrawPercent(numberOfGraphs);
                }
            }
            UpdateGraphTitle();
        }

        /// <summary>
        /// Re-posts itself to the UI thread when needed. Inside the display wizard, while following
        /// the selected ear, the headline shows both ears; otherwise it shows the current earSide.
        /// </summary>
        private void UpdateGraphTitle()
        {
            if (InvokeRequired)
            {
                UpdateGraphTitleDelegate InvokeUpdate = UpdateGraphTitle;
                BeginInvoke(InvokeUpdate);
                return;
            }
            if (this.showSelectedEar && this.loadedByDisplayWizard)
            {
                HLControl.EarSide = EarSide.Both;
                HLControl.Heading = ImpCommon.Properties.Resources.StringLatency;
                return;
            }
            HLControl.EarSide = this.earSide;
            HLControl.Heading = ImpCommon.Properties.Resources.StringLatency;
        }

        /// <summary>
        /// A settings object of the wrong type throws on the cast, and the method returns with
        /// nothing changed. When the side is pinned and both flags are true, Right wins because it
        /// is checked last.
        /// </summary>
        public void SetControlSettings(ControlSettings settings)
        {
            try
            {
            var latencyControlSettings = ((LatencyControlSettings)settings);
            this.showLeft = latencyControlSettings.showLeft;
            this.showRight = latencyControlSettings.showRight;
            this.showSelectedEar = latencyControlSettings.showSelectedEar;
            AssociatedTests = settings.AssociatedTests;

            }
            catch (System.Exception)
            { return; }
            if (!this.showSelectedEar)
            {
                if (this.showLeft)
                    this.earSide = EarSide.Left;
                if (this.showRight)
                    this.earSide = EarSide.Right;
            }
            UpdateContextMenu();
        }

        /// <summary>
        /// Returns the display choices and associated tests that SetControlSettings reads back.
        /// </summary>
        public ControlSettings GetControlSettings()
        {
            return new LatencyControlSettings(){
                showLeft = this.showLeft,
                showRight = this.showRight,
                showSelectedEar = this.showSelectedEar,
                AssociatedTests = this.AssociatedTests
            };
        }

        public void SettingsChanged()
        {
            
        }

        #endregion
        public void LoadProtocol(string selectedTestName)
        {
        }
        #region public
        /// <summary>
        /// Invalidates every child graph so each repaints.
        /// </summary>
        public override void InvalidateAll()
        {
            foreach (LatencyTemplateControl ltc in latencyTemplateControlList)
            {
                ltc.InvalidateAll();
            }
        }
        /// <summary>
        /// Each graph is disposed and its slot set to null before the list is emptied, so nothing
        /// else indexes a disposed graph.
        /// </summary>
        public void DisposeAllLatencys()
        {
            if (latencyTemplateControlList != null)
            {
                for (int i = 0; i < latencyTemplateControlList.Count; i++)
                {
                    latencyTemplateControlList[i].Dispose();
                    latencyTemplateControlList[i] = null;
                }
                latencyTemplateControlList.Clear();
            }
        }
        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {

        }
        #endregion

        #region envent handler
        /// <summary>
        /// Reapplies the layout for the current graph count on every size change.
        /// </summary>
        private void ReflexLatencyControl_Resize(object sender, EventArgs e)
        {
            this.ReSizeControl(this.numberOfGraph);
        }

        /// <summary>
        /// Pins the view to the left ear. The graphs are cleared before the reload so that rows
        /// with no left-ear data do not keep curves from the other ear.
        /// </summary>
        private void leftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.showLeft = true;
            this.showRight = false;
            this.showSelectedEar = false;
            this.earSide = EarSide.Left;
            foreach (LatencyTemplateControl ltc in latencyTemplateControlList)
            {
                ltc.OnChangeSelectedEar(this.earSide);
            }
            ClearAllCurve();
            this.UpdateCurves();
            this.UpdateContextMenu();
        }

        /// <summary>
        /// Same as the left item, pinned to the right ear.
        /// </summary>
        private void rightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.showLeft = false;
            this.showRight = true;
            this.showSelectedEar = false;
            this.earSide = EarSide.Right;
            foreach (LatencyTemplateControl ltc in latencyTemplateControlList)
            {
                ltc.OnChangeSelectedEar(this.earSide);
            }
            ClearAllCurve();
            this.UpdateCurves();
            this.UpdateContextMenu();
        }

        /// <summary>
        /// Returns to following the selected ear. earSide stays as it is until the next
        /// OnChangeSelectedEar.
        /// </summary>
        private void showSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.showLeft = false;
            this.showRight = false;
            this.showSelectedEar = true;
            this.UpdateContextMenu();
        }

        /// <summary>
        /// Syncs the check marks with the three display flags and refreshes the headline, which
        /// depends on showSelectedEar.
        /// </summary>
        private void UpdateContextMenu()
        {
            this.leftToolStripMenuItem.Checked = this.showLeft;
            this.rightToolStripMenuItem.Checked = this.showRight;
            this.showSelectedToolStripMenuItem.Checked = this.showSelectedEar;
            UpdateGraphTitle();
        }

        private void groupBox1_Resize(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// On first load, a control that follows the selected ear starts on LogicManager's current
        /// ear.
        /// </summary>
        private void ReflexLatencyControl_Load(object sender, EventArgs e)
        {
            if (this.showSelectedEar)
            {
                this.earSide = LogicManager.Instance().Earside;
            }
        }
        #endregion
        #region Private functions
        /// <summary>
        /// Reads the stored matrix of the test at intTestId for earSide and walks it row by row and
        /// column by column. The column count comes from row 0, and each non-null result cell is
        /// drawn into the graph for its row. The row's latency, pressure and level labels are
        /// written once per column in column order, and are blank when a cell has no data line.
        /// </summary>
        void UpdateCurves()
        {
            ZALNERO.Titan.Suite.Impedance.ImpTestData.TestData td = ZALNERO.Titan.Suite.Impedance.ImpTestData.TestDataManager.Instance().GetTestData(intTestId);
            // Returns when there is no data, when the data is not reflex latency, or when this ear
            // has no matrix.
            if (td == null) return;
            if (td.TestType != Enums.TestType.ReflexLatency)
            {
                return;
            }
            
            ReflexMatrixData matrixData = ((ReflexTestData)td).GetReflexMatrixData(this.earSide);
            if (matrixData == null) return;
            List<List<XYPointList>> resultMatrixData = matrixData.GetMatrixDataList(this.earSide, this.displayPositive);
            List<List<XYPointList>> stimulusMatrixData = matrixData.GetMatrixStimulusDataList(this.earSide);
            if (resultMatrixData != null && stimulusMatrixData != null)
            {
                for (int rowIndex = 0; rowIndex < resultMatrixData.Count; rowIndex++)
                {
                    for (int i = 0; i < resultMatrixData[0].Count; i++)
                    {
                        if (resultMatrixData[rowIndex][i] != null)
                        {
                            if (stimulusMatrixData[rowIndex][i] != null)
                            {
                                // Columns beyond the width of the stimulus matrix's first row are
                                // drawn without a stimulus curve.
                                if (i < stimulusMatrixData[0].Count)
                                {
                                    latencyTemplateControlList[rowIndex].UpdateCurves(resultMatrixData[rowIndex][i].PointList, stimulusMatrixData[rowIndex][i].PointList, this.earSide);
                                }
                                else
                                {
                                    latencyTemplateControlList[rowIndex].UpdateCurves(resultMatrixData[rowIndex][i].PointList, null, this.earSide);
                                }
                            }
                        }
                        ReflexLatencyTestDataLine tdl = (ReflexLatencyTestDataLine)matrixData.GetTestData(rowIndex, i).GetLastDataLine();
                        if (tdl != null)
                        {
                            latencyTemplateControlList[rowIndex].SetLatencyValue(tdl.LatencyValue.ToString(CultureInfo.InvariantCulture));
                            latencyTemplateControlList[rowIndex].SetPressureValue(tdl.TestPressure.ToString(CultureInfo.InvariantCulture));
                            latencyTemplateControlList[rowIndex].SetLevelValue(tdl.Level.ToString());
                        }
                        else
                        {
                            latencyTemplateControlList[rowIndex].SetLatencyValue("");
                            latencyTemplateControlList[rowIndex].SetPressureValue("");
                            latencyTemplateControlList[rowIndex].SetLevelValue("");
                        }
                        latencyTemplateControlList[rowIndex].UpdateUi();
                    }
                }
            }
            
        }

        /// <summary>
        /// Splits the panel height evenly with full width. For example, a panel 600 high with 3
        /// graphs gives heights of 200 at y = 0, 200 and 400. ResumeLayout(false) defers the layout
        /// pass.
        /// </summary>
        private void DrawPercent(int numberOfGraphs)
        {
            SuspendLayout();

            panel1.Dock = DockStyle.Fill;
            panel1.AutoScroll = true;
            panel1.TabStop = false;

            int height = panel1.ClientRectangle.Height / numberOfGraphs;
            int width = panel1.ClientRectangle.Width;
            for (int i = 0; i < numberOfGraphs; i++)
            {
                LatencyTemplateControl ltc = latencyTemplateControlList[i];
                ltc.Location = new System.Drawing.Point(0, height * i);
                ltc.Size = new System.Drawing.Size(width, height);
                panel1.Controls.Add(ltc);
                ltc.ResizeControl();
            }

            ResumeLayout(false);
        }


        /// <summary>
        /// Like DrawPercent, but each graph is clamped to a minimum size and the panel scrolls. For
        /// example, 3 graphs in a panel 450 high give 150, which is raised to 240, so the graphs
        /// sit at y = 0, 240 and 480 and the 720 total scrolls. The width is reduced by 3.
        /// </summary>
        private void DrawAbsolut(int numberOfGraphs)
        {
            SuspendLayout();
            panel1.Dock = DockStyle.Fill;
            panel1.AutoScroll = true;
            panel1.TabStop = false;
            int width = panel1.ClientRectangle.Width - 3;
            int height = panel1.ClientRectangle.Height / numberOfGraphs;
            if (numberOfGraphs == 1)
            {
                if (width < this.minSmall.Width)
                {
                    width = this.minSmall.Width;
                }
                if (height < this.minSmall.Height)
                {
                    height = this.minSmall.Height;
                }
            }
            else
            {
                if (width < this.minMedium.Width)
                {
                    width = this.minMedium.Width;
                }
                if (height < this.minMedium.Height)
                {
                    height = this.minMedium.Height;
                }
            } 
            for (int i = 0; i < numberOfGraphs; i++)
            {
                LatencyTemplateControl ltc = latencyTemplateControlList[i];
                ltc.Location = new System.Drawing.Point(0, height * i);
                ltc.Size = new System.Drawing.Size(width, height);
                panel1.Controls.Add(ltc);
                ltc.ResizeControl();
            }

            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Sets runThisTest to whether index appears in AssociatedTests, stopping at the first
        /// match.
        /// </summary>
        private void CheckRunThisTest(int index)
        {
            runThisTest = false;

            foreach (int i in this.AssociatedTests)
            {
                if (i == index)
                {
                    runThisTest = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Designer components go first, then the base control. The graph list is disposed last
        /// when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (disposing)
            {
                DisposeAllLatencys();
            }
        }

        /// <summary>
        /// Designer layout: groupBox1 holds panel1, and the context menu holds the three ear
        /// choices but is attached only by LoadedByDisplayWizard. The method also loads
        /// AssociatedTests from resources and hooks Load and Resize.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReflexLatencyControl));
            this.groupBox1 = new ZALNERO.Common.UI.GroupBox();
            this.panel1 = new ZALNERO.Common.UI.Panel();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.leftToolStripMenuItem = new ToolStripMenuItem();
            this.rightToolStripMenuItem = new ToolStripMenuItem();
            this.showSelectedToolStripMenuItem = new ToolStripMenuItem();
            this.groupBox1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBox1.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.panel1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MinimumSize = new Size(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.Rounded;
            this.groupBox1.TabStop = false;
            this.groupBox1.Resize += new EventHandler(this.groupBox1_Resize);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.DropShadow = true;
            this.panel1.Name = "panel1";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.leftToolStripMenuItem,
                this.rightToolStripMenuItem,
                this.showSelectedToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // leftToolStripMenuItem
            // 
            this.leftToolStripMenuItem.Name = "leftToolStripMenuItem";
            resources.ApplyResources(this.leftToolStripMenuItem, "leftToolStripMenuItem");
            this.leftToolStripMenuItem.Click += new EventHandler(this.leftToolStripMenuItem_Click);
            // 
            // rightToolStripMenuItem
            // 
            this.rightToolStripMenuItem.Name = "rightToolStripMenuItem";
            resources.ApplyResources(this.rightToolStripMenuItem, "rightToolStripMenuItem");
            this.rightToolStripMenuItem.Click += new EventHandler(this.rightToolStripMenuItem_Click);
            // 
            // showSelectedToolStripMenuItem
            // 
            this.showSelectedToolStripMenuItem.Name = "showSelectedToolStripMenuItem";
            resources.ApplyResources(this.showSelectedToolStripMenuItem, "showSelectedToolStripMenuItem");
            this.showSelectedToolStripMenuItem.Click += new EventHandler(this.showSelectedToolStripMenuItem_Click);
            // 
            // ReflexLatencyControl
            // 
            this.AssociatedTests = (List<int>)resources.GetObject("$this.AssociatedTests");
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.groupBox1);
            resources.ApplyResources(this, "$this");
            this.Name = "ReflexLatencyControl";
            this.Load += new EventHandler(this.ReflexLatencyControl_Load);
            this.Resize += new EventHandler(this.ReflexLatencyControl_Resize);
            this.groupBox1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
