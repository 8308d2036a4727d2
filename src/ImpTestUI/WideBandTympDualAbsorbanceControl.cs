/*
 * Combines two wideband absorbance graphs and an SCD graph into one dockable view, with an
 * optional example panel beneath them. Display-wizard and session callbacks are forwarded to the
 * three child controls, but data-ready and test-done events go only to graphs flagged as shown.
 * SetTestIndex reads the test's WideBandTympanometrySettings to decide which graphs are in
 * Controls and whether examples appear. The Resize handler then places the visible graphs side by
 * side in the height the example panel leaves free. Ear choice, license state and the
 * associated-test list are held here and pushed down to the children, and a shared context menu
 * lets the user fix the displayed ear or follow the selected one.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ImpTestUI.Resampling.Impl;
using ZALNERO.Titan.Suite.Impedance.Settings.WBT;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using System;
using ZALNERO.Titan.Suite.Impedance.ControlMessage;
using ImpTestUI.WBT;
using ImpTestData;
using System.Linq;
using ZALNERO.Titan.Suite.Impedance.WBT;
using System.Drawing;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ImpTestUI.Graph3D;
using IAGraph.Section;

namespace ImpTestUI
{
    /// <summary>
    /// Acts as session, settings and control-transfer observer itself; most notifications it
    /// receives are relayed to AbsorbanceControl1, AbsorbanceControl2 and ScdControl, so a caller
    /// registers only this one control.
    /// </summary>
    public class WideBandTympDualAbsorbanceControl : TitanUserControl, IDockingControl, ISessionObserver, ControlTransferInterface, ISettingObserver
    {
        /// <summary>
        /// Panel of example absorbance curves; its SetHeight and ShowWbaExampleData events are
        /// wired in the constructor, and its height is governed by splitRatio during layout.
        /// </summary>
        readonly WideBandAbsorbanceExamplePanel examplePanel;
        private bool showLeft;
        private bool showRight;
        /// <summary>
        /// Whether the example panel should be visible; it follows the ABS license, the test's
        /// ShowWBAExamples setting or the user's toggle, and takes effect only at the next layout
        /// pass.
        /// </summary>
        private bool showExamples = false;
        /// <summary>
        /// Set when the user drags the panel below minHeightConst + 5 pixels; a later toggle back
        /// on then opens the panel at half height instead of at the tiny dragged ratio.
        /// </summary>
        private bool showExampleMinimizedByDragging = false;
        /// <summary>
        /// Once true, the per-test ShowWBAExamples setting no longer overrides showExamples in
        /// SetTestIndex; nothing in this class sets it back to false.
        /// </summary>
        private bool userChangedShowExamples = false;

        readonly ZALNERO.Titan.Suite.Impedance.LicenseHolder license;
        /// <summary>
        /// Both license flags start true. They are refreshed only in data view by
        /// LicenseChangeEvent, or, for ABS, from the first result matrix of the loaded test.
        /// </summary>
        private bool hasABSLicense = true;
        private bool hasSCDLicense = true;

        private IContainer components;
        private ToolStripMenuItem leftToolStripMenuItem;
        private ToolStripMenuItem rightToolStripMenuItem;
        private ToolStripMenuItem showSelectedToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip1;

        /// <summary>
        /// Ear whose example condition the example panel shows; derived from showLeft/showRight
        /// when the view is pinned to one ear.
        /// </summary>
        private EarSide earSide = EarSide.Left;

        /// <summary>
        /// Flags that gate which of the three graphs receive data and done events; SetTestIndex
        /// sets all three, and the Resize handler can also recompute showSCD.
        /// </summary>
        private bool showSelectedEar = true;
        private bool showAbs1 = true;
        private bool showAbs2 = true;
        private bool showSCD = true;

        public WideBandTympDualAbsorbanceControl()
        {
            // Runs before the child graphs exist, so a Resize raised during it hits the null check
            // in the Resize handler and does nothing.
            InitializeComponent();

            AbsorbanceControl1 = new WideBandAbsorbanceControl(this);
            AbsorbanceControl2 = new WideBandAbsorbanceControl(this);
            ScdControl = new SCDControl();

            AbsorbanceControl1.Name = "absorbanceControl1";
            AbsorbanceControl2.Name = "absorbanceControl2";
            ScdControl.Name = "scdControl";

            AbsorbanceControl1.TestType = TestType.WBT_ABSORBANCE;
            AbsorbanceControl2.TestType = TestType.WBT_ABSORBANCE;
            ScdControl.TestType = TestType.WBT_ABSORBANCE;

            // The first graph is the first curve without peak display and the second shows results
            // at peak pressure; SetTestIndex later overwrites ShowAsPeak from the test settings.
            AbsorbanceControl1.ShowAsPeak = false;
            AbsorbanceControl2.ShowAsPeak = true;
            AbsorbanceControl1.UseAsFirstCurve = true;
            AbsorbanceControl2.UseAsFirstCurve = false;

            // Dock stays None because the Resize handler positions and sizes the graphs itself.
            AbsorbanceControl1.Dock = DockStyle.None;
            AbsorbanceControl2.Dock = DockStyle.None;

            Controls.Add(AbsorbanceControl1);
            Controls.Add(AbsorbanceControl2);
            Controls.Add(ScdControl);

            examplePanel = new WideBandAbsorbanceExamplePanel();
            Controls.Add(examplePanel);
            examplePanel.SetHeight += SetHeight;
            examplePanel.ShowWbaExampleData += examplePanel_ShowWbaExampleData;

            // Subscribes to license changes and applies the current state at once, though the
            // flags change only when the view state is DATAVIEW.
            license = ZALNERO.Titan.Suite.Impedance.LicenseHolder.Instance();
            license.LicenseChangeEvent += LicenseChangeEvent;
            LicenseChangeEvent();
        }

        /// <summary>
        /// License flags are reread only in data view; in other view states the previous flags,
        /// initially true, are kept.
        /// </summary>
        void LicenseChangeEvent()
        {
            if (LogicManager.Instance().ViewState == TitanViewState.DATAVIEW)
            {
                hasABSLicense = license.HasLicense(TestType.WBT);
                hasSCDLicense = license.HasLicenseToSCD;
                UpdateLicenseView();
            }
        }

        /// <summary>
        /// Ties example visibility to the ABS license without laying out again; the new value shows
        /// at the next Resize or SetTestIndex.
        /// </summary>
        void UpdateLicenseView()
        {
            showExamples = hasABSLicense;
        }

        /// <summary>
        /// Relays the chosen example curve to both absorbance graphs so each can draw it; the SCD
        /// graph is not involved.
        /// </summary>
        void examplePanel_ShowWbaExampleData(ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition condition, List<ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint> data, Color color)
        {
            AbsorbanceControl1.examplePanel_ShowWbaExampleData(condition, data, color);
            AbsorbanceControl2.examplePanel_ShowWbaExampleData(condition, data, color);
        }

        /// <summary>
        /// Handles the example panel being dragged: the height is clamped and stored as a fraction
        /// of the control height. For Height 400 and height 20, height becomes 25, which is below
        /// 30, so the panel is marked hidden-by-dragging and splitRatio becomes 25 / 400 = 0.0625.
        /// </summary>
        public void SetHeight(int height)
        {
            showExamples = true;
            showExampleMinimizedByDragging = false;

            if (height < minHeightConst)
            {
                height = minHeightConst;
            }
            if (height < minHeightConst + 5)
            {
                showExamples = false;
                showExampleMinimizedByDragging = true;
            }
            // Keeps 12 pixels for margins; with Height 400 any height of 388 or more becomes 388.
            if (height >= (Height - 12))
            {
                height = Height - 12;
            }

            // A drag counts as a user choice, so later SetTestIndex calls stop resetting
            // showExamples from the test settings.
            userChangedShowExamples = true;

            splitRatio = (double)height / Height;
            WideBandTympDualAbsorbanceControl_Resize(null, null);
            InvalidateAll();
        }

        /// <summary>
        /// Returns a fresh control with default state; unlike Clone, nothing is copied from this
        /// instance.
        /// </summary>
        public UserControl Create()
        {
            return new WideBandTympDualAbsorbanceControl();
        }

        public DockStyle GetDockStyle()
        {
            return Dock;
        }


        public Size GetDefaultSize()
        {
            return new Size(100, 100);
        }

        /// <summary>
        /// Index of the test whose settings drive layout and NormData; -1 means none yet and makes
        /// the Resize handler return without laying out.
        /// </summary>
        private int currentTestIndex = -1;

        /// <summary>
        /// Fraction of the control height given to the example panel; 0.5 splits it evenly with the
        /// graphs.
        /// </summary>
        private double splitRatio = 0.5;
        /// <summary>
        /// Smallest example panel height in pixels, used when clamping drags and during layout.
        /// </summary>
        private int minHeightConst = 25;

        /// <summary>
        /// Rebuilds the shared context menu: the three ear items, a separator, then one checkable
        /// item per wideband tympanometry test. If no tests were associated on entry, every such
        /// test in the list is associated, because empty is computed once before the loop.
        /// </summary>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            // Syncs the ear check marks with the current flags before the items are re-added
            // below.
            UpdateContextMenu();

            AbsorbanceControl1.LoadedByDisplayWizard(testes);
            AbsorbanceControl2.LoadedByDisplayWizard(testes);
            ScdControl.LoadedByDisplayWizard(testes);

            // The same menu is attached to this control and all three children, so a right-click
            // on any of them opens it.
            ContextMenuStrip = contextMenuStrip1;

            AbsorbanceControl1.ContextMenuStrip = contextMenuStrip1;
            AbsorbanceControl2.ContextMenuStrip = contextMenuStrip1;
            ScdControl.ContextMenuStrip = contextMenuStrip1;
            // Cleared first so repeated loads do not duplicate items.
            contextMenuStrip1.Items.Clear();

            leftToolStripMenuItem.Text = ImpCommon.Properties.Resources.StringShow + " " + ImpCommon.Properties.Resources.StringLeft.ToLower();
            rightToolStripMenuItem.Text = ImpCommon.Properties.Resources.StringShow + " " + ImpCommon.Properties.Resources.StringRight.ToLower();
            showSelectedToolStripMenuItem.Text = ImpCommon.Properties.Resources.StringShow + " " +
                                                 ImpCommon.Properties.Resources.StringSelectedEar.ToLower();

            contextMenuStrip1.Items.Add(leftToolStripMenuItem);
            contextMenuStrip1.Items.Add(rightToolStripMenuItem);
            contextMenuStrip1.Items.Add(showSelectedToolStripMenuItem);
            contextMenuStrip1.Items.Add(new ToolStripSeparator());

            bool empty = AssociatedTests.Count == 0;
            int i = 0;
            // i counts positions in the full testes list, not only WBT tests, so it matches the
            // index passed to AssociateWithTest and stored in Tag.
            foreach (TestEntry entry in testes)
            {
                if (entry.testType == DWTestType.WideBandTympanometry)
                {
                    if (empty)
                    {
                        AssociateWithTest(i);
                    }

                    // Example: a WBT test at position 2 gets MergeIndex 103 and Tag 2, and is
                    // checked when test 2 is associated.
                    var menuitem = new ToolStripMenuItem(ImpCommon.Properties.Resources.StringShowFrom + " " + entry.testName) { CheckOnClick = true, Checked = AssociatedTestsContains(i), MergeIndex = 101 + i, Tag = i };
                    contextMenuStrip1.Items.Add(menuitem);
                    menuitem.Click += DWAssociateTest_Click;
                }
                i++;
            }
        }

        public void UnloadedByDisplayWizard()
        {
            ContextMenuStrip = null;
            AbsorbanceControl1.UnloadedByDisplayWizard();
            AbsorbanceControl2.UnloadedByDisplayWizard();
            ScdControl.UnloadedByDisplayWizard();
        }

        /// <summary>
        /// The clone has its own graph controls and its own copy of the associated-test list.
        /// </summary>
        public IDockingControl Clone()
        {
            // The object initializer runs after the constructor, so the clone's children are built
            // first and these flags are then overwritten.
            return new WideBandTympDualAbsorbanceControl
            {
                showLeft = showLeft,
                showRight = showRight,
                showSelectedEar = showSelectedEar,
                AssociatedTests = new List<int>(AssociatedTests)
            };
        }

        /// <summary>
        /// The children get this control's associated-test list before starting, so they filter
        /// tests the same way.
        /// </summary>
        public void OnStartTest(int testIndex, int subIndex)
        {
            AbsorbanceControl1.AssociatedTests = AssociatedTests;
            AbsorbanceControl2.AssociatedTests = AssociatedTests;
            ScdControl.AssociatedTests = AssociatedTests;

            AbsorbanceControl1.OnStartTest(testIndex, subIndex);
            AbsorbanceControl2.OnStartTest(testIndex, subIndex);
            ScdControl.OnStartTest(testIndex, subIndex);
        }

        /// <summary>
        /// Only graphs flagged as shown receive new data.
        /// </summary>
        public void OnDataReady(int p)
        {
            if (showAbs1)
            {
                AbsorbanceControl1.OnDataReady(p);
            }
            if (showAbs2)
            {
                AbsorbanceControl2.OnDataReady(p);
            }
            if (showSCD)
            {
                ScdControl.OnDataReady(p);
            }
        }

        /// <summary>
        /// An empty associated list accepts every test; otherwise a test not in the list is
        /// ignored. Example: with [1, 3], test 2 returns here and no graph updates.
        /// </summary>
        public void OnTestDone(int testIndex, int subIndex)
        {
            if (AssociatedTests.Count > 0 && !AssociatedTests.Contains(testIndex))
            {
                return;
            }

            if (showAbs1)
            {
                AbsorbanceControl1.OnTestDone(testIndex, subIndex);
            }
            if (showAbs2)
            {
                AbsorbanceControl2.OnTestDone(testIndex, subIndex);
            }
            if (showSCD)
            {
                ScdControl.OnTestDone(testIndex, subIndex);
            }
        }

        /// <summary>
        /// Sub-test, change and lifecycle notifications go to all three graphs whatever their
        /// visibility.
        /// </summary>
        public void OnSubTestDone(int testIndex)
        {
            AbsorbanceControl1.OnSubTestDone(testIndex);
            AbsorbanceControl2.OnSubTestDone(testIndex);
            ScdControl.OnSubTestDone(testIndex);
        }

        public void OnSubTestStart(int testIndex, int subIndex)
        {
            AbsorbanceControl1.OnSubTestStart(testIndex, subIndex);
            AbsorbanceControl2.OnSubTestStart(testIndex, subIndex);
            ScdControl.OnSubTestStart(testIndex, subIndex);
        }

        public void OnTestChange(int testIndex)
        {
            AbsorbanceControl1.OnTestChange(testIndex);
            AbsorbanceControl2.OnTestChange(testIndex);
            ScdControl.OnTestChange(testIndex);
        }

        public void OnSettingsChanged(int testIndex, int subIndex)
        {
            AbsorbanceControl1.OnSettingsChanged(testIndex, subIndex);
            AbsorbanceControl2.OnSettingsChanged(testIndex, subIndex);
            ScdControl.OnSettingsChanged(testIndex, subIndex);
        }

        public void InitializeUsercontrol()
        {
            AbsorbanceControl1.InitializeUsercontrol();
            AbsorbanceControl2.InitializeUsercontrol();
            ScdControl.InitializeUsercontrol();
        }

        public void OnClose()
        {
            AbsorbanceControl1.OnClose();
            AbsorbanceControl2.OnClose();
            ScdControl.OnClose();
        }

        /// <summary>
        /// When the view is pinned to one ear, earSide comes from showLeft/showRight and ignores
        /// side; if both were set, Right wins because it is checked last. The children still
        /// receive side itself.
        /// </summary>
        public void OnChangeSelectedEar(EarSide side)
        {
            if (!showSelectedEar)
            {
                if (showLeft)
                {
                    earSide = EarSide.Left;
                }
                if (showRight)
                {
                    earSide = EarSide.Right;
                }
            }
            else
            {
                earSide = side;
            }

            AbsorbanceControl1.OnChangeSelectedEar(side);
            AbsorbanceControl2.OnChangeSelectedEar(side);
            ScdControl.OnChangeSelectedEar(side);
            // Both ears take their example condition from AbsorbanceControl1.
            if ((earSide == EarSide.Left) && (examplePanel != null))
            {
                examplePanel.SetExample(AbsorbanceControl1.ExampleConditionLeft);
            }
            else if ((earSide == EarSide.Right) && (examplePanel != null))
            {
                examplePanel.SetExample(AbsorbanceControl1.ExampleConditionRight);
            }
        }

        public void Activate(int testIndex)
        {
            AbsorbanceControl1.Activate(testIndex);
            AbsorbanceControl2.Activate(testIndex);
            ScdControl.Activate(testIndex);
        }

        public void DoPause(int testIndex, int subtest, int value)
        {
            
        }

        public void Deactivate()
        {
            AbsorbanceControl1.Deactivate();
            AbsorbanceControl2.Deactivate();
            ScdControl.Deactivate();
        }

        public void SetManualMode(bool isManual)
        {
            
        }

        /// <summary>
        /// Only the two absorbance graphs are reset; ScdControl is not included.
        /// </summary>
        public void ResetSettings()
        {
            AbsorbanceControl1.ResetSettings();
            AbsorbanceControl2.ResetSettings();
        }

        /// <summary>
        /// Acts only on tests whose settings type is WBT_ABSORBANCE; other tests leave the layout
        /// untouched. Order matters: the ABS license is read from the data first, then the index is
        /// pushed to the children, then the visibility flags are set before the final layout.
        /// </summary>
        public void SetTestIndex(int testIndex)
        {
            if (LogicManager.Instance().GetTestSettings(testIndex).Testtype == TestType.WBT_ABSORBANCE)
            {
                var data = TestDataManager.Instance().GetTestData(testIndex);
                if (data != null)
                {
                    // The direct cast throws if the data is of another type; the license is taken
                    // from the first result matrix only.
                    var wbtData = (WideBandTympanometryTestData)data;
                    if (wbtData.Results.Count > 0)
                    {
                        var matrix = wbtData.Results[0];
                        hasABSLicense = matrix.HasWBALicense;
                        UpdateLicenseView();
                    }
                }

                SetCurrentTestIndex(testIndex);

                // A graph whose ShowAbsorbanceGraph setting is off is both removed from Controls
                // and flagged off, so it neither draws nor receives data.
                if (((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).WbtSubAbsorbanceSettings1.ShowAbsorbanceGraph)
                {
                    Controls.Add(AbsorbanceControl1);
                    showAbs1 = true;
                    AbsorbanceControl1.ShowAsPeak = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).WbtSubAbsorbanceSettings1.ShowResultAtPeakPressure;
                    AbsorbanceControl1.ShowOverlayCurve = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).WbtSubAbsorbanceSettings1.ShowOverlayGraph;
                    AbsorbanceControl1.SetTestName(((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).WbtSubAbsorbanceSettings1.ShowResultAtPeakPressure);
                }
                else
                {
                    Controls.Remove(AbsorbanceControl1);
                    showAbs1 = false;
                }

                if (((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).WbtSubAbsorbanceSettings2.ShowAbsorbanceGraph)
                {
                    Controls.Add(AbsorbanceControl2);
                    showAbs2 = true;
                    AbsorbanceControl2.ShowAsPeak = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).WbtSubAbsorbanceSettings2.ShowResultAtPeakPressure;
                    AbsorbanceControl2.ShowOverlayCurve = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).WbtSubAbsorbanceSettings2.ShowOverlayGraph;
                    AbsorbanceControl2.SetTestName(((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).WbtSubAbsorbanceSettings2.ShowResultAtPeakPressure);
                }
                else
                {
                    Controls.Remove(AbsorbanceControl2);
                    showAbs2 = false;
                }

                // SCD is shown only when both the setting and the SCD license allow it.
                if (((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).ShowScdAbsDifferenceGraph && hasSCDLicense)
                {
                    Controls.Add(ScdControl);
                    showSCD = true;
                }
                else
                {
                    Controls.Remove(ScdControl);
                    showSCD = false;
                }

                // The test setting decides example visibility only until the user has toggled or
                // dragged the panel; when enabled, it still requires the ABS license.
                if (((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).WbtSubAbsorbanceSettings1.ShowWBAExamples && !userChangedShowExamples)
                {
                    showExamples = hasABSLicense;
                }
                else if (!((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex)).WbtSubAbsorbanceSettings1.ShowWBAExamples && !userChangedShowExamples)
                {
                    showExamples = false;
                }

                WideBandTympDualAbsorbanceControl_Resize(null, null);
            }
        }

        /// <summary>
        /// Stores the index read later by layout and NormData, forwards it, redraws all graphs and
        /// shows the current ear's example condition from AbsorbanceControl1.
        /// </summary>
        void SetCurrentTestIndex(int testIndex)
        {
            currentTestIndex = testIndex;
            AbsorbanceControl1.SetTestIndex(testIndex);
            AbsorbanceControl2.SetTestIndex(testIndex);
            ScdControl.SetTestIndex(testIndex);
            UpdateAbsorbanceGraphs();
            if (examplePanel != null)
            {
                examplePanel.SetExample(earSide == EarSide.Left ? AbsorbanceControl1.ExampleConditionLeft : AbsorbanceControl1.ExampleConditionRight);
            }
        }

        /// <summary>
        /// Every message goes to the children; a ShowWBAExampelsMessage also toggles the example
        /// panel here.
        /// </summary>
        public void SendMessageToControls(object obj)
        {
            AbsorbanceControl1.SendMessageToControls(obj);
            AbsorbanceControl2.SendMessageToControls(obj);
            ScdControl.SendMessageToControls(obj);

            if (obj is ShowWBAExampelsMessage)
            {
                userChangedShowExamples = true;
                if (showExamples)
                {
                    showExamples = false;
                    // Remembers the panel's current share of the height so reopening restores it;
                    // Height 600 and a 150-pixel panel give splitRatio 0.25.
                    splitRatio = ((double)examplePanel.Height) / Height;
                }
                else
                {
                    showExamples = true;
                }
                WideBandTympDualAbsorbanceControl_Resize(null, null);
            }
        }

        public void ShowWarning(int subIndex, string text, int level)
        {
            AbsorbanceControl1.ShowWarning(subIndex, text, level);
            AbsorbanceControl2.ShowWarning(subIndex, text, level);
            ScdControl.ShowWarning(subIndex, text, level);
        }

        public void ClearControl(int testIndex, int subIndex)
        {
            AbsorbanceControl1.ClearControl(testIndex, subIndex);
            AbsorbanceControl2.ClearControl(testIndex, subIndex);
            ScdControl.ClearControl(testIndex, subIndex);
        }

        public void ClearControl()
        {
            AbsorbanceControl1.ClearControl();
            AbsorbanceControl2.ClearControl();
            ScdControl.ClearControl();
        }

        /// <summary>
        /// Loads the ear flags from either settings type. If reading them throws, the method
        /// returns before AssociatedTests and the menu are updated, leaving the previous values.
        /// </summary>
        public void SetControlSettings(ControlSettings settings)
        {
            AbsorbanceControl1.SetControlSettings(settings);
            AbsorbanceControl2.SetControlSettings(settings);
            ScdControl.SetControlSettings(settings);

            try
            {
                if (settings is WideBandAbsorbanceControlSettings)
                {
                    var absSettings = (WideBandAbsorbanceControlSettings)settings;
                    showLeft = absSettings.showLeft;
                    showRight = absSettings.showRight;
                    showSelectedEar = absSettings.showSelectedEar;
                }
                else if (settings is WideBandTympanometryControlSettings)
                {
                    var wbtSettings = (WideBandTympanometryControlSettings)settings;
                    showLeft = wbtSettings.showLeft;
                    showRight = wbtSettings.showRight;
                    showSelectedEar = wbtSettings.showSelectedEar;
                }
            }
            catch (Exception)
            {
                return;
            }
            // Pinned to one ear: earSide follows the flags, Right taking precedence when both are
            // set.
            if (!showSelectedEar)
            {
                if (showLeft)
                {
                    earSide = EarSide.Left;
                }
                if (showRight)
                {
                    earSide = EarSide.Right;
                }
            }
            else
            {
                showSelectedEar = true;
            }

            AssociatedTests = settings.AssociatedTests;

            UpdateContextMenu();
        }

        /// <summary>
        /// Always saves as WideBandAbsorbanceControlSettings, even if the loaded settings were
        /// WideBandTympanometryControlSettings; SetControlSettings reads both types.
        /// </summary>
        public ControlSettings GetControlSettings()
        {
            WideBandAbsorbanceControlSettings settings = new WideBandAbsorbanceControlSettings()
            {
                showLeft = showLeft,
                showRight = showRight,
                showSelectedEar = showSelectedEar
            };
            settings.AssociatedTests = AssociatedTests;
            return settings;
        }

        public void SettingsChanged()
        {
            return;
        }

        public void LoadProtocol(string selectedTestName)
        {
            return;
        }

        void UpdateContextMenu()
        {
            leftToolStripMenuItem.Checked = showLeft;
            rightToolStripMenuItem.Checked = showRight;
            showSelectedToolStripMenuItem.Checked = showSelectedEar;
        }

        /// <summary>
        /// Each menu handler makes the three ear choices mutually exclusive, refreshes the check
        /// marks and forwards the click to the two absorbance graphs; ScdControl is not told.
        /// </summary>
        internal void leftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            earSide = EarSide.Left;
            showLeft = true;
            showRight = false;
            showSelectedEar = false;
            UpdateContextMenu();
            AbsorbanceControl1.leftToolStripMenuItem_Click(sender, e);
            AbsorbanceControl2.leftToolStripMenuItem_Click(sender, e);
        }

        internal void rightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            earSide = EarSide.Right;
            showLeft = false;
            showRight = true;
            showSelectedEar = false;
            UpdateContextMenu();
            AbsorbanceControl1.rightToolStripMenuItem_Click(sender, e);
            AbsorbanceControl2.rightToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Leaves earSide unchanged; it is next set from the side passed to OnChangeSelectedEar.
        /// </summary>
        internal void showSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showLeft = false;
            showRight = false;
            showSelectedEar = true;
            UpdateContextMenu();
            AbsorbanceControl1.showSelectedToolStripMenuItem_Click(sender, e);
            AbsorbanceControl2.showSelectedToolStripMenuItem_Click(sender, e);
        }

        public void UpdateAbsorbanceGraphs()
        {
            AbsorbanceControl1.UpdateAbsorbanceGraph();
            AbsorbanceControl2.UpdateAbsorbanceGraph();
            ScdControl.UpdateAbsorbanceGraph();
        }

        /// <summary>
        /// Same as OnStartTest but with a caller-supplied list, which the children use instead of
        /// this control's AssociatedTests.
        /// </summary>
        internal void OnStartTest(int testIndex, int subIndex, List<int> associatedTests)
        {
            AbsorbanceControl1.AssociatedTests = associatedTests;
            AbsorbanceControl2.AssociatedTests = associatedTests;
            ScdControl.AssociatedTests = associatedTests;
            AbsorbanceControl1.OnStartTest(testIndex, subIndex);
            AbsorbanceControl2.OnStartTest(testIndex, subIndex);
            ScdControl.OnStartTest(testIndex, subIndex);
        }

        /// <summary>
        /// When hosted by a WideBandTympanometryControl, the parent refreshes the graphs; a
        /// standalone instance refreshes only its own three.
        /// </summary>
        internal void UpdateDataSet()
        {
            if (ParentControl != null)
            {
                ParentControl.UpdateGraphs();
            }
            else
            {
                UpdateAbsorbanceGraphs();
            }
        }

        /// <summary>
        /// Unlike OnChangeSelectedEar, the setter ignores the pinned-ear flags and does not refresh
        /// the example panel.
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                earSide = value;
                AbsorbanceControl1.OnChangeSelectedEar(value);
                AbsorbanceControl2.OnChangeSelectedEar(value);
                ScdControl.OnChangeSelectedEar(value);
            }
        }

        public List<WideBandTympTestDataMatrix> SelectedTympTestDataLineList = new List<WideBandTympTestDataMatrix>();

        public WBT.WideBandTympanometryControl ParentControl { get; set; }

        public List<ToolStripMenuItem> DataSetMenuItems = new List<ToolStripMenuItem>();
        public List<ToolStripItem> ToolStripItems = new List<ToolStripItem>();

        /// <summary>
        /// The children are created once in the constructor; the private setters keep other classes
        /// from replacing them.
        /// </summary>
        internal WideBandAbsorbanceControl AbsorbanceControl1 { get; private set; }
        internal WideBandAbsorbanceControl AbsorbanceControl2 { get; private set; }

        internal SCDControl ScdControl { get; private set; }

        /// <summary>
        /// With updatesettings, the 10–90 and 5–95 percent norm-range flags are read from the first
        /// absorbance sub-settings of the current test and applied to both graphs; NormData(true)
        /// is then called on each graph in every case.
        /// </summary>
        public void NormData(Boolean updatesettings = false)
        {
            if (updatesettings)
            {
                Change10_90(((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(currentTestIndex)).WbtSubAbsorbanceSettings1.ShowNormDataFor_10_To_90_Percent_Range);
                Change5_95(((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(currentTestIndex)).WbtSubAbsorbanceSettings1.ShowNormDataFor_5_To_95_Percent_Range);
            }
            

            AbsorbanceControl1.NormData(true);
            AbsorbanceControl2.NormData(true);
        }

        internal void Change5_95(bool p)
        {
            AbsorbanceControl1.Change5_95(p);
            AbsorbanceControl2.Change5_95(p);
        }

        internal void Change10_90(bool p)
        {
            AbsorbanceControl1.Change10_90(p);
            AbsorbanceControl2.Change10_90(p);
        }

        /// <summary>
        /// Lays out the visible graphs left to right with the example panel beneath them. The local
        /// showAbs1 and showAbs2 hide the fields of the same name, so only showSCD is written back
        /// here.
        /// </summary>
        private void WideBandTympDualAbsorbanceControl_Resize(object sender, EventArgs e)
        {
            // check layout needed for current test:
            bool showAbs1 = true;
            bool showAbs2 = true;
            if (examplePanel == null || AbsorbanceControl1 == null || AbsorbanceControl2 == null || ScdControl == null)
            {
                return;
            }
            // Without a current test there is nothing to lay out; for a settings type other than
            // WideBandTympanometrySettings, both absorbance graphs count as shown and showSCD
            // keeps its value.
            if (currentTestIndex >= 0)
            {
                if (LogicManager.Instance().GetTestSettings(currentTestIndex).GetType() == typeof(WideBandTympanometrySettings))
                {
                    showAbs1 = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(currentTestIndex)).WbtSubAbsorbanceSettings1.ShowAbsorbanceGraph;
                    showAbs2 = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(currentTestIndex)).WbtSubAbsorbanceSettings2.ShowAbsorbanceGraph;
                    showSCD = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(currentTestIndex)).ShowScdAbsDifferenceGraph && hasSCDLicense;
                }
            }
            else
            {
                return;
            }

            int width = Width;
            int controlHeight;
            // The example panel can be shown only when the control is taller than 300 pixels.
            int minHeightExamplePanel = 300;

            if ((Height > minHeightExamplePanel) && showExamples)
            {
                examplePanel.Show();
                examplePanel.Width = Width - 8;
                // Example: Height 600 and splitRatio 0.5 give a panel (600 - 12) * 0.5 = 294 high,
                // graphs 600 - 294 - 12 = 294 high, and the panel at y = 302.
                examplePanel.Height = (int)((Height - 12) * splitRatio);
                // After a drag hid the panel, a toggle back on opens it at half height rather than
                // at the dragged ratio.
                if (showExamples && showExampleMinimizedByDragging)
                {
                    examplePanel.Height = (int)((Height - 12) * 0.5);
                }
                if ((examplePanel.Height < minHeightConst) || !showExamples)
                {
                    examplePanel.Height = minHeightConst;
                }
                controlHeight = Height - examplePanel.Height - 12;
                examplePanel.Location = new Point(4, controlHeight + 8);
            }
            else
            {
                if (examplePanel != null)
                {
                    examplePanel.Hide();
                }
                controlHeight = Height - 8;
            }

            // Picks the controls for the first and second slots. With only the first graph, SCD
            // takes slot two; with only the second, it moves to slot one and SCD, if shown, takes
            // slot two; with neither, SCD takes slot one.
            TitanUserControl displayControl1 = AbsorbanceControl1;
            TitanUserControl displayControl2 = AbsorbanceControl2;

            if (showAbs1 && !showAbs2)
            {
                displayControl2 = ScdControl;
            }
            else if (!showAbs1 & showAbs2)
            {
                displayControl1 = AbsorbanceControl2;
                if (showSCD)
                {
                    displayControl2 = ScdControl;
                }
            }
            else if (!showAbs1)
            {
                displayControl1 = ScdControl;
            }

            // The count of shown graphs picks the split; a count of 0 matches no case and leaves
            // positions unchanged.
            switch (Convert.ToInt32(showAbs1) + Convert.ToInt32(showAbs2) + Convert.ToInt32(showSCD))
            {
                case 1:
                    // only one graph:
                    displayControl1.Dock = DockStyle.Top;
                    displayControl1.Size = new Size(width, controlHeight);
                    displayControl1.Location = new Point(0, 0);
                    break;
                case 2:
                    // only two graphs:
                    displayControl1.Dock = displayControl2.Dock = DockStyle.None;
                    // Width 900 gives two graphs 449 wide at x = 0 and x = 451, leaving a 2-pixel
                    // gap.
                    displayControl2.Size = displayControl1.Size = new Size((width / 2) - 1, controlHeight);
                    displayControl1.Location = new Point(0, 0);
                    displayControl2.Location = new Point((width / 2) + 1, 0);
                    break;
                case 3:
                    // all graphs:
                    displayControl1.Dock = displayControl2.Dock = ScdControl.Dock = DockStyle.None;
                    // Width 900 gives three graphs 299 wide at x = 0, 301 and 602; ScdControl
                    // always takes the third slot.
                    displayControl2.Size = displayControl1.Size = ScdControl.Size = new Size((width / 3) - 1, controlHeight);
                    displayControl1.Location = new Point(0, 0);
                    displayControl2.Location = new Point((width / 3) + 1, 0);
                    ScdControl.Location = new Point(((2 * width) / 3) + 2, 0);
                    break;
            }
        }

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
            // not used
        }

        /// <summary>
        /// On load, the ear passed to the children is the session ear when following the selected
        /// ear; otherwise it is Left if showLeft is set and Right in every other case.
        /// </summary>
        private void WideBandTympDualAbsorbanceControl_Load(object sender, EventArgs e)
        {
            if (showSelectedEar)
            {
                OnChangeSelectedEar(LogicManager.Instance().Earside);
            }
            else
            {
                if (showLeft)
                {
                    OnChangeSelectedEar(EarSide.Left);
                }
                else
                {
                    OnChangeSelectedEar(EarSide.Right);
                }
            }
        }

        /// <summary>
        /// Components are disposed first, then the base control, then the lists and menu items held
        /// here are cleared.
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
                DisposeAll();
            }
        }
        #region IDisposable Support
        private void DisposeAll()
        {
            if (ToolStripItems != null) {ToolStripItems.Clear();}
            if (DataSetMenuItems != null) {DataSetMenuItems.Clear();}
            if (SelectedTympTestDataLineList != null) {SelectedTympTestDataLineList.Clear();}
            if (contextMenuStrip1!= null) {contextMenuStrip1.Items.Clear();}
        }
        #endregion

        /// <summary>
        /// Creates the ear menu items and the context menu, loads localized text and
        /// AssociatedTests from resources, and hooks the Load and Resize handlers; the items are
        /// added to the menu only in LoadedByDisplayWizard.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(WideBandTympDualAbsorbanceControl));
            leftToolStripMenuItem = new ToolStripMenuItem();
            rightToolStripMenuItem = new ToolStripMenuItem();
            showSelectedToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStrip1 = new ContextMenuStrip(components);
            SuspendLayout();

            leftToolStripMenuItem.Name = "leftToolStripMenuItem";
            resources.ApplyResources(leftToolStripMenuItem, "leftToolStripMenuItem");
            leftToolStripMenuItem.Click += leftToolStripMenuItem_Click;

            rightToolStripMenuItem.Name = "rightToolStripMenuItem";
            resources.ApplyResources(rightToolStripMenuItem, "rightToolStripMenuItem");
            rightToolStripMenuItem.Click += rightToolStripMenuItem_Click;

            showSelectedToolStripMenuItem.Name = "showSelectedToolStripMenuItem";
            resources.ApplyResources(showSelectedToolStripMenuItem, "showSelectedToolStripMenuItem");
            showSelectedToolStripMenuItem.Click += showSelectedToolStripMenuItem_Click;

            contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");

            AssociatedTests = (List<int>)resources.GetObject("$this.AssociatedTests");
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Name = "WideBandTympDualAbsorbanceControl";
            Load += WideBandTympDualAbsorbanceControl_Load;
            Resize += WideBandTympDualAbsorbanceControl_Resize;
            ResumeLayout(false);
        }
    }
}
