/*
 * Shows reflex decay results as a vertical stack of DecayTemplateControl graphs inside panel1
 * under a headline, one graph per sub-reflex setting of an associated test. Activate builds the
 * graphs from the test's ReflexDecaySettings, and ReSizeControl lays them out. Session callbacks
 * such as OnStartTest, OnSubTestStart, OnDataReady and SendMessageToControls then clear or fill
 * single graphs by sub-test index. They all share intTestID, currentTestIndex, runThisTest and
 * EarSide, so Activate must build the graphs first; before that the index guards skip every
 * update. The ear shown either follows the selected ear or is fixed from the context menu, and
 * that choice round-trips with the associated tests through Get/SetControlSettings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ImpCommon;
using ImpCommon.Properties;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using Enums = ZALNERO.Titan.Suite.Impedance.Enums;
using ControlMessage = ZALNERO.Titan.Suite.Impedance.ControlMessage;

namespace ImpTestUI
{
    public partial class ReflexDecayControl : TitanUserControl, IDockingControl, ISessionObserver, ISettingObserver, ControlTransferInterface
    {
        /// <summary>
        /// Settings of the test the graphs were last built from (intTestID); Activate casts it to
        /// ReflexDecaySettings, so it always holds a decay test's settings.
        /// </summary>
        private ReflexSettings rs;
        /// <summary>
        /// Count of sub-reflex settings, and so of graphs; the resize handler reuses it. While it
        /// is zero, layout does nothing.
        /// </summary>
        private int numberOfGraph;
        /// <summary>
        /// Written by CheckRunThisTest: true only when the last checked test index is in
        /// AssociatedTests. SendMessageToControls reads the value left by the last callback that
        /// set it.
        /// </summary>
        private bool runThisTest;
        /// <summary>
        /// Sub-test whose graph receives live stimulus level messages; OnStartTest and
        /// OnSubTestStart set it.
        /// </summary>
        private int currentSubTestIndex;
        /// <summary>
        /// Set once the fallback path in Activate has built graphs from the first associated decay
        /// test, so that path runs at most once per instance.
        /// </summary>
        private bool isCreatedFirstTime;


        /// <summary>
        /// showLeft, showRight and showSelectedEar are set together by the menu handlers, with
        /// exactly one of them true; SetControlSettings may restore any combination.
        /// </summary>
        private bool showLeft;
        private bool showRight;
        /// <summary>
        /// True between LoadedByDisplayWizard and UnloadedByDisplayWizard; together with
        /// showSelectedEar it makes the headline show Binaural.
        /// </summary>
        private bool loadedByDisplayWizard;
        private readonly HeadlineControl hlControl;
        /// <summary>
        /// The three stimulus lists run parallel to rs.SubReflexSettingsList, so the k-th entry of
        /// each configures graph k.
        /// </summary>
        private readonly List<string> stimulusTextList = new List<string>();
        private readonly List<string> stimulusValueList = new List<string>();

        private readonly List<string> stimulusTextListSmallFormat = new List<string>();
        private readonly List<DecayTemplateControl> decayTemplateControlList = new List<DecayTemplateControl>();

        /// <summary>
        /// Thresholds used only for a single graph. Below 80 px of height or 130 px of width, the
        /// fixed-size layout is used instead of the proportional one.
        /// </summary>
        private int miniHightSize = 80;
        private int miniWidthSize = 130;
        /// <summary>
        /// Default only; it is replaced by the TestDuration of the settings whenever graphs are
        /// built.
        /// </summary>
        private int testDuration = 30;


        /// <summary>
        /// Test index the graphs were built for; -1 means none, which makes Activate rebuild on its
        /// next call.
        /// </summary>
        private int intTestID = -1;
        /// <summary>
        /// Index of the decay test currently feeding this ear, or -1. ClearControl and OnDataReady
        /// do nothing while it is -1.
        /// </summary>
        private int currentTestIndex = -1;
        private bool showSelectedEar = true;
        /// <summary>
        /// Copied from ReflexDecaySettings.DisplayPositive and passed to each graph and to the data
        /// list getters when curves are drawn.
        /// </summary>
        private bool displayPositive = true;

        /// <summary>
        /// True from OnStartTest until OnTestDone. Only in that window are stimulus level messages
        /// shown on the current sub-test's graph.
        /// </summary>
        private bool testIsRunning;
        /// <summary>
        /// Ear whose data is drawn. It follows OnChangeSelectedEar only while showSelectedEar is
        /// true; the Left/Right menu items fix it.
        /// </summary>
        private EarSide EarSide { get; set; } = EarSide.Left;

        public ReflexDecayControl()
        {
            // testType is set before the designer code runs, and LoadedByDisplayWizard matches
            // test entries against it.
            testType = Enums.TestType.REFLEXDECAY;
            InitializeComponent();

            // Double buffering and user painting with a transparent back color, matching the
            // Transparent BackColor set in the designer.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            Name = ImpConstants.ReflexDecayControlName;

            // Size tiers used by the layout. minMedium (210x240) is the per-graph threshold for
            // several graphs, and minSmall (180x150) is the floor for a single graph.
            minLarge.Width = 280;
            minLarge.Height = 400;
            minMedium.Width = 210;
            minMedium.Height = 240;
            minSmall.Width = 180;
            minSmall.Height = 150;

            // The headline sits at the top of groupBox1, 35 px high and as wide as the control is
            // at construction time.
            hlControl = new HeadlineControl
            {
                Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)),
                Location = new Point(0, 0),
                Size = new Size(Size.Width, 35),
            };
            groupBox1.Controls.Add(hlControl);
            // Must come after hlControl is created, because UpdateGraphTitle writes the headline's
            // ear and heading.
            UpdateGraphTitle();
            UpdateResources();
        }

        private void UpdateResources()
        {

        }


        public UserControl Create()
        {
            // Returns a fresh instance with default state; Clone is the call that carries over the
            // ear choice and associations.
            return new ReflexDecayControl();
        }

        public Size GetDefaultSize()
        {
            // Fixed default size of 50x100, independent of the min size tiers set in the
            // constructor.
            return new Size(50, 100);
        }

        public DockStyle GetDockStyle()
        {
            return Dock;
        }

        /// <summary>
        /// Attaches contextMenuStrip1 with the Left, Right and Show-selected items, then adds a
        /// separator and one checkable "show from" item per test entry of this control's type.
        /// index counts every entry, matching or not, so the Tag and the MergeIndex of 101 + index
        /// refer to the position in the full list. For entries [tymp, decay, decay], items are made
        /// for indices 1 and 2 with MergeIndex 102 and 103.
        /// </summary>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            // Syncs the check marks of the three ear items with the current flags before the menu
            // is shown.
            UpdateContextMenu();

            ContextMenuStrip = contextMenuStrip1;
            ContextMenuStrip.Items.Add(new ToolStripSeparator());

            // Evaluated once before the loop: with no associations yet, every matching entry is
            // passed to AssociateWithTest; with existing associations, only check marks are set.
            var createShowOption = AssociatedTests.Count == 0;
            var index = 0;

            foreach (TestEntry te in testes)
            {
                if (te.testType == (DWTestType)testType)
                {
                    if (createShowOption)
                    {
                        AssociateWithTest(index);
                    }

                    var ts = new ToolStripMenuItem(string.Format(Resources.StringShowFrom + " {0}", te.testName))
                    {
                        CheckOnClick = true,
                        Checked = AssociatedTestsContains(index),
                        MergeIndex = 101 + index,
                        Tag = index
                    };
                    ContextMenuStrip.Items.Add(ts);
                    // Each item's Tag carries its index into the test list for the shared
                    // DWAssociateTest_Click handler.
                    ts.Click += DWAssociateTest_Click;
                }
                index++;
            }

            loadedByDisplayWizard = true;
            UpdateGraphTitle();
        }

        public void UnloadedByDisplayWizard()
        {
            // Detaches the menu but keeps the items. The headline keeps its Binaural state until
            // something next calls UpdateGraphTitle.
            ContextMenuStrip = null;
            loadedByDisplayWizard = false;
        }

        public IDockingControl Clone()
        {
            // The ear flags and EarSide carry over. intTestID and currentTestIndex are reset to -1
            // and isCreatedFirstTime to false, so the clone builds its own graphs on its first
            // Activate.
            return new ReflexDecayControl
            {
                showLeft = showLeft,
                showRight = showRight,
                showSelectedEar = showSelectedEar,
                isCreatedFirstTime = false,
                EarSide = EarSide,
                intTestID = -1,
                currentTestIndex = -1,
                AssociatedTests = AssociatedTests,
            };
        }

        /// <summary>
        /// Called when a test starts. If the test is associated, of decay type and on this
        /// control's ear, the sub-test's graph is emptied and the test becomes currentTestIndex. A
        /// non-decay or unassociated test sets it to -1; a decay test on the other ear leaves it as
        /// it was.
        /// </summary>
        public void OnStartTest(int testIndex, int subIndex)
        {
            // Sets runThisTest, which the rest of this method and SendMessageToControls rely on.
            CheckRunThisTest(testIndex);

            if (runThisTest == true)
            {
                currentSubTestIndex = subIndex;
                // Set whenever the test is associated, whatever its type or ear, and cleared only
                // by OnTestDone.
                testIsRunning = true;
                if (LogicManager.Instance().GetTestSettings(testIndex).Testtype == Enums.TestType.REFLEXDECAY)
                {
                    if (EarSide == LogicManager.Instance().Earside)
                    {
                        // The bound check skips sub-tests that have no graph, for example before
                        // Activate has built the list.
                        if (0 <= subIndex && subIndex < decayTemplateControlList.Count)
                        {
                            decayTemplateControlList[subIndex].Clear();
                            decayTemplateControlList[subIndex].UpdateUi();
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
        /// May be called from another thread. It re-posts itself to the UI thread with BeginInvoke
        /// and returns without waiting. The gate uses currentTestIndex from the start callbacks,
        /// not the testIndex argument, and then clears only the subIndex graph.
        /// </summary>
        public void ClearControl(int testIndex, int subIndex)
        {
            if (InvokeRequired)
            {
                var d = new ClearOneGraphDelegate(ClearControl);
                BeginInvoke(d, new object[] { testIndex, subIndex });
            }
            else
            {
                if (0 > currentTestIndex)
                {
                    return;
                }

                if (LogicManager.Instance().GetTestSettings(currentTestIndex).Testtype != Enums.TestType.REFLEXDECAY)
                {
                    return;
                }

                if (EarSide != LogicManager.Instance().Earside)
                {
                    return;
                }

                if (0 > subIndex || subIndex >= decayTemplateControlList.Count)
                {
                    return;
                }

                decayTemplateControlList[subIndex].Clear();
                decayTemplateControlList[subIndex].UpdateUi();
            }
        }

        /// <summary>
        /// p is the sub-test row whose data changed. The last line of cell (p, 0) of the matrix for
        /// this control's ear supplies decay, pressure and level text and the response and stimulus
        /// curves for graph p. For example, p = 2 with three graphs updates the third graph.
        /// </summary>
        public void OnDataReady(int p)
        {            
            if(currentTestIndex == -1)
            {
                return;
            }

            if(LogicManager.Instance().GetTestSettings(currentTestIndex).Testtype != Enums.TestType.REFLEXDECAY)
            {
                return;
            }

            // The cast assumes the data for a decay test is ReflexTestData; the ?. then yields
            // null when no data exists, and the method returns.
            var rt = (ReflexTestData)TestDataManager.Instance().GetTestData(currentTestIndex);

            var reflexMatrixData = rt?.GetReflexMatrixData(EarSide);

            if (reflexMatrixData == null)
            {
                return;
            }

            var testDataLine = (ReflexDecayTestDataLine)reflexMatrixData.GetTestData(p, 0).GetLastDataLine();
            if (testDataLine != null)
            {
                if (0 <= p && p < decayTemplateControlList.Count)
                {
                    // Numbers are formatted with the invariant culture, so decimals always use a
                    // period.
                    decayTemplateControlList[p].SetDecayValue(testDataLine.DecayValue.ToString(CultureInfo.InvariantCulture));
                    decayTemplateControlList[p].SetPressureValue(testDataLine.TestPressure.ToString(CultureInfo.InvariantCulture));
                    decayTemplateControlList[p].SetLevelValue(testDataLine.Level.ToString());
                    // displayPositive selects which form of the response data list is copied; the
                    // stimulus curve is copied as is.
                    decayTemplateControlList[p].UpdateCurves(testDataLine.ResultData.GetCopyOfDataList(displayPositive),
                        testDataLine.GetCopyOfStimulusCurve(), EarSide);
                    // The tooltip is rebuilt after the curves change so it matches the new data.
                    decayTemplateControlList[p].InitGraphToolTip();
                    decayTemplateControlList[p].UpdateUi();
                }
            }
            // Runs even when no data line exists, so the headline is refreshed on every data
            // event.
            UpdateGraphTitle();
        }


        /// <summary>
        /// Only ends the window in which live stimulus levels are shown; the graphs keep their
        /// data.
        /// </summary>
        public void OnTestDone(int testIndex, int subIndex)
        {
            testIsRunning = false;
        }

        public void OnSubTestDone(int testIndex)
        {
        }

        /// <summary>
        /// Same gate as OnStartTest, except that a decay test on the other ear resets
        /// currentTestIndex to -1, so data for that ear is ignored until a matching start.
        /// </summary>
        public void OnSubTestStart(int testIndex, int subIndex)
        {
            CheckRunThisTest(testIndex);

            if (runThisTest == true)
            {
                currentSubTestIndex = subIndex;

                if (LogicManager.Instance().GetTestSettings(testIndex).Testtype == Enums.TestType.REFLEXDECAY)
                {
                    if (EarSide == LogicManager.Instance().Earside)
                    {

                        if (0 <= subIndex && subIndex < decayTemplateControlList.Count)
                        {
                            decayTemplateControlList[subIndex].Clear();
                            decayTemplateControlList[subIndex].UpdateUi();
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

        /// <summary>
        /// Pushes the decay test's current TestDuration to every existing graph. It needs no
        /// rebuild, because the number of graphs is not re-read here.
        /// </summary>
        public void OnSettingsChanged(int testIndex, int subIndex)
        {
            // -1 means no test, and GetTestSettings is not called for it.
            if (testIndex == -1)
            {
                return;
            }

            CheckRunThisTest(testIndex);

            if (runThisTest == true)
            {
                if (LogicManager.Instance().GetTestSettings(testIndex).Testtype != Enums.TestType.REFLEXDECAY)
                {
                    return;
                }

                var drs = (ReflexDecaySettings)LogicManager.Instance().GetTestSettings(testIndex);
                var testduration = drs.TestDuration;
                foreach (DecayTemplateControl dt in decayTemplateControlList)
                {
                    dt.OnSettingsChanged(testduration);
                }
            }

        }

        /// <summary>
        /// Forgets the built test, so the next Activate rebuilds even for the same index, and
        /// empties all graphs. The graph controls themselves stay in place.
        /// </summary>
        public void InitializeUsercontrol()
        {
            intTestID = -1;
            ClearAllCurve();
        }

        /// <summary>
        /// Empties and redraws every graph, leaving layout and settings untouched.
        /// </summary>
        private void ClearAllCurve()
        {
            foreach (DecayTemplateControl dt in decayTemplateControlList)
            {
                dt.Clear();
                dt.UpdateUi();
            }
        }

        public void OnClose()
        {

        }


        /// <summary>
        /// The ear is adopted, and passed to the graphs, only while showSelectedEar is true. The
        /// redraw and title update run either way, so a fixed ear simply redraws its own data.
        /// </summary>
        public void OnChangeSelectedEar(EarSide side)
        {
            if (showSelectedEar)
            {
                EarSide = side;

                foreach (DecayTemplateControl decayTemplateControl in decayTemplateControlList)
                {
                    decayTemplateControl.OnChangeSelectedEar(side);
                }
            }
            UpdateCurves();
            UpdateGraphTitle();
        }

        /// <summary>
        /// For the test already built, only redraws. For an associated decay test, rebuilds every
        /// graph from its settings. For a non-decay test, on first use only, builds from the first
        /// associated decay test instead. Any other case falls through to redrawing the previously
        /// built test.
        /// </summary>
        public void Activate(int testIndex)
        {

            if (intTestID == testIndex)
            {
                UpdateCurves();
                return;
            }
            else
            {
                if (LogicManager.Instance().GetTestSettings(testIndex).Testtype == Enums.TestType.REFLEXDECAY)
                {
                    // A decay test that is not associated leaves the graphs of the earlier test in
                    // place.
                    if (AssociatedTests.IndexOf(testIndex) != -1)
                    {
                        intTestID = testIndex;

                        // Fills the client area before layout, so the graph sizes are worked out
                        // from the current size.
                        groupBox1.Size = new Size(ClientRectangle.Width, ClientRectangle.Height);

                        stimulusTextList.Clear();
                        stimulusValueList.Clear();
                        stimulusTextListSmallFormat.Clear();
                        
                        rs = (ReflexSettings)LogicManager.Instance().GetTestSettings(testIndex);
                        // Three sub-reflex settings give three graphs; with one, ShowTitle is
                        // false and the single graph has no title.
                        numberOfGraph = rs.SubReflexSettingsList.Count;
                        
                        testDuration = ((ReflexDecaySettings)rs).TestDuration;

                        // The stimulus lists are filled before the graph loop, which reads them by
                        // k; all three have numberOfGraph entries because they come from the same
                        // settings list.
                        foreach (SubReflexSettings srs in rs.SubReflexSettingsList)
                        {
                            stimulusTextList.Add(srs.GetStimululs());
                            stimulusValueList.Add(srs.GetStimulusValueAsString());
                            stimulusTextListSmallFormat.Add(srs.GetStimululsAsSmallFormat());
                        }

                        // SuspendLayout here is paired with the ResumeLayout after ReSizeControl
                        // below.
                        SuspendLayout();

                        // Old graphs are disposed and the list emptied before new ones are added,
                        // so the graph list always holds only the current test's graphs.
                        DisposeAllDecays();
                        panel1.Controls.Clear();

                        displayPositive = (((ReflexDecaySettings)rs).DisplayPositive);

                        // Each graph gets display mode, duration, stimulus texts and ear before it
                        // is added to the list; placement happens in ReSizeControl.
                        for (var k = 0; k < numberOfGraph; k++)
                        {
                            DecayTemplateControl decayTemplateControl = new DecayTemplateControl
                            {
                                ShowTitle = (numberOfGraph == 1) ? false : true,
                            };
                            decayTemplateControl.SetDisplayPositive(displayPositive);
                            decayTemplateControl.SetDisplayAs_0_15(((ReflexDecaySettings)rs).DisplayAs_0_15);
                            decayTemplateControl.SetDecayTestDuration(testDuration);
                            decayTemplateControl.SetStimulusText(stimulusTextList[k]);
                            decayTemplateControl.SetStimulusSmallFormat(stimulusTextListSmallFormat[k]);
                            decayTemplateControl.SetStimulusValue(stimulusValueList[k]);
                            decayTemplateControl.InitGraphToolTip();
                            decayTemplateControl.OnChangeSelectedEar(EarSide);

                            decayTemplateControlList.Add(decayTemplateControl);
                        }
                        ReSizeControl(numberOfGraph);
                        ResumeLayout();
                    }
                }
                else
                {

                    // Fallback for activation by a non-decay test: the first associated index
                    // whose settings are decay provides the graphs, and isCreatedFirstTime stops
                    // this from repeating.
                    if (!isCreatedFirstTime)
                    {
                        foreach (int index in AssociatedTests)
                        {
                            if (LogicManager.Instance().GetTestSettings(index).Testtype == Enums.TestType.REFLEXDECAY)
                            {
                                intTestID = index;

                                stimulusTextList.Clear();
                                stimulusValueList.Clear();
                                stimulusTextListSmallFormat.Clear();

                                rs = (ReflexSettings)LogicManager.Instance().GetTestSettings(index);
                                numberOfGraph = rs.SubReflexSettingsList.Count;
                                testDuration = ((ReflexDecaySettings)rs).TestDuration;

                                foreach (SubReflexSettings srs in rs.SubReflexSettingsList)
                                {
                                    stimulusTextList.Add(srs.GetStimululs());
                                    stimulusValueList.Add(srs.GetStimulusValueAsString());
                                    stimulusTextListSmallFormat.Add(srs.GetStimululsAsSmallFormat());
                                }

                                SuspendLayout();

                                DisposeAllDecays();
                                panel1.Controls.Clear();

                                displayPositive = (((ReflexDecaySettings)rs).DisplayPositive);

                                for (var k = 0; k < numberOfGraph; k++)
                                {
                                    DecayTemplateControl decayTemplateControl = new DecayTemplateControl
                                    {
                                        ShowTitle = (numberOfGraph == 1) ? false : true,
                                    };
                                    decayTemplateControl.SetDisplayPositive(displayPositive);
                                    decayTemplateControl.SetDisplayAs_0_15(((ReflexDecaySettings)rs).DisplayAs_0_15);
                                    decayTemplateControl.SetDecayTestDuration(testDuration);
                                    decayTemplateControl.SetStimulusText(stimulusTextList[k]);
                                    decayTemplateControl.SetStimulusSmallFormat(stimulusTextListSmallFormat[k]);
                                    decayTemplateControl.SetStimulusValue(stimulusValueList[k]);
                                    decayTemplateControl.InitGraphToolTip();
                                    decayTemplateControl.OnChangeSelectedEar(EarSide);

                                    decayTemplateControlList.Add(decayTemplateControl);
                                }

                                // Unlike the first branch, this path redraws stored data and
                                // returns at once, so it skips the shared UpdateCurves call at the
                                // end.
                                ReSizeControl(numberOfGraph);
                                ResumeLayout();
                                UpdateCurves();
                                isCreatedFirstTime = true;
                                return;
                            }
                        }
                    }
                }
            }
            UpdateCurves();
        }
        public void Deactivate()
        {
        }
        /// <summary>
        /// Runs only when leaving manual mode with graphs built, and then re-applies the built
        /// test's TestDuration to every graph.
        /// </summary>
        public void SetManualMode(bool isManual)
        {
            if (isManual == true)
            {
                return;
            }

            if (intTestID == -1)
            {
                return;
            }

            var drs = (ReflexDecaySettings)LogicManager.Instance().GetTestSettings(intTestID);
            var testduration = drs.TestDuration;
            foreach (DecayTemplateControl dt in decayTemplateControlList)
            {
                dt.OnSettingsChanged(testduration);
            }
        }
        /// <summary>
        /// Handles two kinds of message. While a test runs, a StimulusLevelMessage updates the
        /// level text of the current sub-test's graph. While runThisTest holds, a message whose
        /// ToString is "ReflexDecay" is treated as ReflexTestDataInfo and, if its ear matches,
        /// forwarded to the graph at its Row.
        /// </summary>
        public void SendMessageToControls(object obj)
        {
            // No graphs means nothing to update, so both kinds of message are dropped.
            if (decayTemplateControlList.Count == 0)
            {
                return;
            }

            if (testIsRunning == true)
            {
                if (obj is ControlMessage.StimulusLevelMessage levelMessage)
                {
                    if (0 <= currentSubTestIndex && currentSubTestIndex < decayTemplateControlList.Count)
                    {
                        decayTemplateControlList[currentSubTestIndex].SetLevelValue(levelMessage.StimulusLevel.ToString(CultureInfo.InvariantCulture));
                    }
                }
            }

            if (runThisTest == true)
            {
                if (obj.ToString() != "ReflexDecay")
                {
                    return;
                }

                var message = (ReflexTestDataInfo)obj;

                if (EarSide != message.Earside)
                {
                    return;
                }

                if (message.Row < decayTemplateControlList.Count)
                {
                    decayTemplateControlList[message.Row].SendMessageToControls(message);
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

        /// <summary>
        /// Chooses between proportional and fixed layout. With one graph, fixed is used below 80 px
        /// of height or 130 px of width. With several, fixed is used when the height per graph
        /// (integer division) is below 240 or the width is below 210. For example, a height of 600
        /// with three graphs gives 200 &lt; 240, so fixed sizes are used.
        /// </summary>
        private void ReSizeControl(int numberofgraph)
        {
            // With no graphs there is nothing to lay out, and the division below would fail.
            if (numberofgraph == 0)
            {
                return;
            }

            groupBox1.Size = new Size(ClientRectangle.Width, ClientRectangle.Height);
            
            if (numberofgraph == 1)
            {
                if (ClientRectangle.Height / numberofgraph < miniHightSize || ClientRectangle.Width < miniWidthSize)
                {
                    DrawAbsolut(numberofgraph);
                }
                else
                {
                    DrawPercent(numberofgraph);

                }
            }
            else
            {
                if (ClientRectangle.Height / numberofgraph < minMedium.Height || ClientRectangle.Width < minMedium.Width)
                {
                    DrawAbsolut(numberofgraph);
                }
                else
                {
                    DrawPercent(numberofgraph);

                }
            }
            UpdateGraphTitle();
        }

        /// <summary>
        /// Can run off the UI thread; it then posts itself through BeginInvoke. The headline shows
        /// Binaural when following the selected ear inside the display wizard, and otherwise shows
        /// EarSide.
        /// </summary>
        private void UpdateGraphTitle()
        {
            if (InvokeRequired)
            {
                var d = new UpdateGraphTitleDelegate(UpdateGraphTitle);
                BeginInvoke(d);
            }
            else
            {
                if (showSelectedEar && loadedByDisplayWizard)
                {
                    hlControl.EarSide = EarSide.Binaural;
                    hlControl.Heading = Resources.StringDecay;
                }
                else
                {
                    hlControl.EarSide = EarSide;
                    hlControl.Heading = Resources.StringDecay;
                }
            }
        }

        /// <summary>
        /// Redraws every graph from stored data for intTestID on the current ear. Row i of the
        /// matrix feeds graph i, and the column count is taken from row 0. Only non-null cells are
        /// drawn. Each cell's last data line fills the decay, pressure and level texts, which are
        /// blanked when there is no line.
        /// </summary>
        private void UpdateCurves()
        {
            // Returns early when there is no data or the data is not decay data, for example
            // before any test has been built (intTestID -1).
            var testData = TestDataManager.Instance().GetTestData(intTestID);
            if (testData == null)
            {
                return;
            }

            if (testData.TestType != Enums.TestType.REFLEXDECAY)
            {
                return;
            }

            var reflexMatrixData = ((ReflexTestData)testData).GetReflexMatrixData(EarSide);

            var valueDataList = reflexMatrixData.GetMatrixDataList(EarSide, displayPositive);
            var valueStimulusDataList = reflexMatrixData.GetMatrixStimulusDataList(EarSide);
            if (valueDataList != null)
            {
                for (var i = 0; i < valueDataList.Count; i++)
                {
                    for (var j = 0; j < valueDataList[0].Count; j++)
                    {
                        if (valueDataList[i][j] != null)
                        {
                            if (valueStimulusDataList[i][j] != null)
                            {
                                if (valueStimulusDataList[i][j] != null)
                                {
                                    if (valueDataList[i][j] != null)
                                    {
                                        decayTemplateControlList[i].UpdateCurves(valueDataList[i][j].PointList,
                                            valueStimulusDataList[i][j].PointList, EarSide);
                                    }
                                }
                            }
                            else
                            {
                                // With no stimulus curve for the cell, the response curve is drawn
                                // alone.
                                decayTemplateControlList[i].UpdateCurves(valueDataList[i][j].PointList, null, EarSide);
                            }
                            var testDataLine = (ReflexDecayTestDataLine)reflexMatrixData.GetTestData(i, j).GetLastDataLine();
                            if (testDataLine != null)
                            {
                                decayTemplateControlList[i].SetDecayValue(testDataLine.DecayValue.ToString(CultureInfo.InvariantCulture));
                                decayTemplateControlList[i].SetPressureValue(testDataLine.TestPressure.ToString(CultureInfo.InvariantCulture));
                                decayTemplateControlList[i].SetLevelValue(testDataLine.Level.ToString());
                            }
                            else
                            {
                                decayTemplateControlList[i].SetDecayValue("");
                                decayTemplateControlList[i].SetPressureValue("");
                                decayTemplateControlList[i].SetLevelValue("");
                            }
                            decayTemplateControlList[i].UpdateUi();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Proportional layout: the panel fills the group box and each graph gets an equal share of
        /// its height. A panel height of 601 with three graphs gives 200 px each at y = 0, 200 and
        /// 400, with 1 px unused.
        /// </summary>
        private void DrawPercent(int numberofgraph)
        {
            SuspendLayout();

            panel1.Dock = DockStyle.Fill;
            panel1.AutoScroll = true;
            panel1.TabStop = false;
            // Clearing first means graphs from an earlier layout are never left in the panel
            // twice.
            panel1.Controls.Clear();

            var newHeight = panel1.ClientRectangle.Height / numberofgraph; ;
            var newWidth = panel1.ClientRectangle.Width;

            for (var i = 0; i < numberofgraph; i++)
            {
                DecayTemplateControl decayTemplateControl = decayTemplateControlList[i];

                decayTemplateControl.Location = new Point(0, newHeight * i);
                decayTemplateControl.Size = new Size(newWidth, newHeight);

                panel1.Controls.Add(decayTemplateControl);
                // Each graph lays out its own content after its new size is set.
                decayTemplateControl.ResizeControl();
            }

            ResumeLayout();
        }

        /// <summary>
        /// Fixed layout: sizes are raised to floors, and the panel's AutoScroll lets the stack
        /// exceed the visible area. A single graph is at least 180x150. With several graphs each is
        /// at least 240 high, and a width below 180 becomes 210. For example, three graphs in a
        /// panel 500 high get 240 px each, 720 px in all, and the panel scrolls.
        /// </summary>
        private void DrawAbsolut(int numberofgraph)
        {
            SuspendLayout();

            panel1.Dock = DockStyle.Fill;
            panel1.AutoScroll = true;
            panel1.TabStop = false;

            // The width is the panel width less 3 px before the floors are applied.
            var newWidth = panel1.ClientRectangle.Width - 3;
            var newHeight = panel1.ClientRectangle.Height / numberofgraph;

            if (numberofgraph == 1)
            {
                if (newWidth < minSmall.Width)
                {
                    newWidth = minSmall.Width;
                }
                if (newHeight < minSmall.Height)
                {
                    newHeight = minSmall.Height;
                }
            }
            else
            {
                if (newWidth < minSmall.Width)
                {
                    newWidth = minMedium.Width;
                }
                if (newHeight < minMedium.Height)
                {
                    newHeight = minMedium.Height;
                }
            }

            panel1.Controls.Clear();

            for (var i = 0; i < numberofgraph; i++)
            {
                DecayTemplateControl decayTemplateControl = decayTemplateControlList[i];

                decayTemplateControl.Location = new Point(0, newHeight * i);
                decayTemplateControl.Size = new Size(newWidth, newHeight);

                panel1.Controls.Add(decayTemplateControl);
                decayTemplateControl.ResizeControl();
            }

            ResumeLayout();
        }


        /// <summary>
        /// Sets runThisTest to whether index appears in AssociatedTests; an empty list always gives
        /// false.
        /// </summary>
        private void CheckRunThisTest(int index)
        {
            runThisTest = false;
            foreach (var t in AssociatedTests)
            {
                if (t == index)
                {
                    runThisTest = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Re-lays out with the current graph count inside a suspended layout; before any graph is
        /// built it changes nothing.
        /// </summary>
        private void ReflexDecayControl_Resize(object sender, EventArgs e)
        {
            SuspendLayout();
            
            ReSizeControl(numberOfGraph);
            
            ResumeLayout();

        }

        private void groupBox1_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The left and right menu handlers change the ear and redraw the graphs for it.
        /// </summary>
        private void leftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Fixing the ear turns off showSelectedEar, so later OnChangeSelectedEar calls no
            // longer change EarSide.
            showLeft = true;
            showRight = false;
            showSelectedEar = false;
            EarSide = EarSide.Left;
            foreach (DecayTemplateControl decayTemplateControl in decayTemplateControlList)
            {
                decayTemplateControl.OnChangeSelectedEar(EarSide);
            }
            // Graphs are emptied before redrawing, so sub-tests with no data for the new ear show
            // blank rather than the other ear's curves.
            ClearAllCurve();
            UpdateCurves();
            UpdateContextMenu();
        }


        private void rightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showLeft = false;
            showRight = true;
            showSelectedEar = false;
            EarSide = EarSide.Right;
            foreach (DecayTemplateControl decayTemplateControl in decayTemplateControlList)
            {
                decayTemplateControl.OnChangeSelectedEar(EarSide);
            }
            ClearAllCurve();
            UpdateCurves();
            UpdateContextMenu();
        }

        /// <summary>
        /// Only the flags change here; EarSide is updated by the next OnChangeSelectedEar or Load.
        /// </summary>
        private void showSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showLeft = false;
            showRight = false;
            showSelectedEar = true;
            UpdateContextMenu();
        }

        /// <summary>
        /// Mirrors the three flags into the menu check marks and refreshes the headline, whose
        /// Binaural state depends on showSelectedEar.
        /// </summary>
        private void UpdateContextMenu()
        {
            leftToolStripMenuItem.Checked = showLeft;
            rightToolStripMenuItem.Checked = showRight;
            showSelectedToolStripMenuItem.Checked = showSelectedEar;
            UpdateGraphTitle();
        }

        /// <summary>
        /// When following the selected ear, the control starts on the ear currently chosen in the
        /// logic manager.
        /// </summary>
        private void ReflexDecayControl_Load(object sender, EventArgs e)
        {
            if (showSelectedEar)
            {
                EarSide = LogicManager.Instance().Earside;
            }
        }

        public void SettingsChanged()
        {
            Invalidate(true);
        }

        public void LoadProtocol(string selectedTestName)
        {
        }

        /// <summary>
        /// Restores the ear flags and the associations from DecayControlSettings. Any exception
        /// during the cast or copy ends the method, leaving earlier values and the menu unchanged.
        /// With a fixed ear, Right wins if both showLeft and showRight are set. With
        /// showSelectedEar, EarSide is left as is.
        /// </summary>
        public void SetControlSettings(ControlSettings settings)
        {
            try
            {
                var dcs = (DecayControlSettings)settings;
                showLeft = dcs.showLeft;
                showRight = dcs.showRight;
                showSelectedEar = dcs.showSelectedEar;
                AssociatedTests = dcs.AssociatedTests;
            }
            catch (Exception)
            {
                return;
            }

            if (showSelectedEar == false)
            {
                if (showLeft == true)
                {
                    EarSide = EarSide.Left;
                }
                if (showRight == true)
                {
                    EarSide = EarSide.Right;
                }
            }

            UpdateContextMenu();
        }

        /// <summary>
        /// Counterpart of SetControlSettings: it saves the three ear flags and the associated
        /// tests, but not EarSide, which is derived from them on restore.
        /// </summary>
        public ControlSettings GetControlSettings()
        {
            DecayControlSettings dcs = new DecayControlSettings
            {
                showLeft = showLeft,
                showRight = showRight,
                showSelectedEar = showSelectedEar,
                AssociatedTests = AssociatedTests
            };
            return dcs;
        }

        /// <summary>
        /// Forwards invalidation to each graph, which repaints its own content.
        /// </summary>
        public override void InvalidateAll()
        {
            foreach (DecayTemplateControl row in decayTemplateControlList)
            {
                row.InvalidateAll();
            }
        }


        /// <summary>
        /// Each graph is disposed and its slot set to null before the list is cleared; callers then
        /// clear panel1 or dispose the control.
        /// </summary>
        private void DisposeAllDecays()
        {
            if (decayTemplateControlList != null)
            {
                for (var i = 0; i < decayTemplateControlList.Count; i++)
                {
                    decayTemplateControlList[i].Dispose();
                    decayTemplateControlList[i] = null;
                }
                decayTemplateControlList.Clear();
            }
        }

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
        }


        /// <summary>
        /// Disposes the designer components, then the base control, and last any graphs still in
        /// the list.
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
                DisposeAllDecays();
            }
        }



        /// <summary>
        /// Signatures that let ClearControl and UpdateGraphTitle re-post themselves to the UI
        /// thread through BeginInvoke.
        /// </summary>
        private delegate void ClearOneGraphDelegate(int testIndex, int subIndex);
        private delegate void UpdateGraphTitleDelegate();

    }
}
