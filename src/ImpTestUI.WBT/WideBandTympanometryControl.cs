/*
 * Hosts three wideband tympanometry views in one tab control: a 3D tympanogram, a triple
 * tympanogram view and dual absorbance graphs. It forwards session, display-wizard and settings
 * events to each of them. The three children share one context menu. Its ear choice (left, right
 * or selected ear) is kept in three flags, pushed to the children, and saved and restored through
 * ControlSettings. OnStartTest arms the control for an associated wideband test by setting
 * runThisTest; OnDataReady passes data on only while that flag is set, and OnTestDone clears it
 * and refreshes the quality icon. currentTestIndex picks the test whose settings decide the
 * default tab and whether the absorbance tab is shown, and a tab the user picks overrides that
 * default until ClearControl.
 */
#region Using Directives
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.WBT;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.Settings.WBT;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ImpCommon;
using ImpCommon.Properties;
#endregion

namespace ImpTestUI.WBT
{
    /// <summary>
    /// Class containing combined user controls for WBT test.
    /// </summary>
    public class WideBandTympanometryControl : TitanUserControl, IDockingControl, ISessionObserver, ControlTransferInterface, ISettingObserver
    {
        #region Private members
        /// <summary>
        /// User control for 3D tympanogram graph
        /// </summary>
        private WideBandTymp3DGraphControl tymp3DGraphControl;

        /// <summary>
        /// User control for Triple Tympanogram view
        /// </summary>
        private WideBandTympTripleTympControl tripleTympControl;

        /// <summary>
        /// User control for Dual Absorbances
        /// </summary>
        private WideBandTympDualAbsorbanceControl absorbanceControl;

        /// <summary>
        /// Default tab
        /// </summary>
        private WBTDefaultView defaultView;

        /// <summary>
        /// Store if user has changed default tab
        /// </summary>
        private bool userChangedDefaultView;

        /// <summary>
        /// Show left ear context menu choice
        /// </summary>
        bool showLeft;

        /// <summary>
        /// Show right ear context menu choice
        /// </summary>
        bool showRight;

        /// <summary>
        /// Run this test
        /// </summary>
        private bool runThisTest;

        /// <summary>
        /// Show selected ear
        /// </summary>
        bool showSelectedEar = true;

        /// <summary>
        /// Current test index (the first one specified in associatedTests.
        /// Used when making calculations. </summary>
        int currentTestIndex = -1;

        #endregion Private members

        #region Enums

        /// <summary>
        /// Represents tympanogram quality
        /// </summary>
        public enum Quality
        {
            /// <summary>
            /// NotSet is the first member, so it is the value of a Quality variable that was never
            /// assigned.
            /// </summary>
            NotSet
          , Pass
          , Fail
        }

        #endregion

        #region Constructor and class handlers

        /// <summary>
        /// Constructor
        /// </summary>
        public WideBandTympanometryControl()
        {
            // Set test type
            this.testType = TestType.WIDEBANDTYMP;

            this.Name = ImpConstants.WideBandTympanometryControlName;

            // InitializeComponent must run before the children are built, because it creates
            // panel3DTymp and the tab pages that receive them.
            InitializeComponent();

            // Each child is given this control as ParentControl and fills its container through
            // DockStyle.Fill.
            tymp3DGraphControl = new WideBandTymp3DGraphControl();
            tymp3DGraphControl.ParentControl = this;
            tymp3DGraphControl.Dock = DockStyle.Fill;
            panel3DTymp.Controls.Add(this.tymp3DGraphControl);

            absorbanceControl = new WideBandTympDualAbsorbanceControl();
            absorbanceControl.ParentControl = this;
            absorbanceControl.Dock = DockStyle.Fill;
            tabPageAbsorbances.Controls.Add(absorbanceControl);

            tripleTympControl = new WideBandTympTripleTympControl();
            tripleTympControl.Dock = DockStyle.Fill;
            tripleTympControl.ParentControl = this;
            tabPageTympanograms.Controls.Add(tripleTympControl);

            UpdateResources();

            // Passing null hides the quality icon, so a new control starts with no pass or fail
            // mark until test data arrives.
            SetQuality(null);
        }

        /// <summary>
        /// Shows a pass or fail icon for the ear currently selected in LogicManager. The icon is
        /// hidden first and shown again only when every check passes: the data is not null, it has
        /// data for that ear, it has the select-frequency license, and the test settings enable the
        /// quality indicator. If any check fails, the icon stays hidden. The image and tooltip both
        /// follow IsValidWBT of the selected result: true gives the check image and the good text,
        /// and false gives the cross image and the bad text.
        /// </summary>
        public void SetQuality(WideBandTympanometryTestData td)
        {
            // Set quality indicator
            pictureBoxQuality.Visible = false;
            if (td == null || !td.HasData(LogicManager.Instance().Earside) || !td.HasSelectFrequencyLicense)
                return;

            if (!((WideBandTympanometrySettings)td.GetTestSettings()).QualityIndicatorVisible)
                return;
            
            var selectedResult = td.GetSelectedData(LogicManager.Instance().Earside);
            pictureBoxQuality.Image = selectedResult.IsValidWBT ? Resources.check_gray : Resources.cross_gray;
            toolTip1.SetToolTip(pictureBoxQuality, selectedResult.IsValidWBT ? Resources.String_WBTQualityIconHover_GOOD : Resources.String_WBTQualityIconHover_BAD);
            pictureBoxQuality.Visible = true;
        }

        private void UpdateResources()
        {
            // Tab captions come from the resource strings, so they follow the UI language rather
            // than the designer text.
            tabPage3DGraph.Text = Resources.String_WBTSetupView3DGraph;
            tabPageTympanograms.Text = Resources.StringSetupTympanograms;
            tabPageAbsorbances.Text = Resources.String_WBTSetupViewAbs;
        }

        private void WideBandTympanometryControl_Load(object sender, EventArgs e)
        {
            // Precedence is the selected ear first, then the left ear. In every other case the
            // right ear is used, even when showRight is also false.
            if (this.showSelectedEar)
                OnChangeSelectedEar(LogicManager.Instance().Earside);
            else if (this.showLeft)
                OnChangeSelectedEar(EarSide.ES_Left);
            else
                OnChangeSelectedEar(EarSide.ES_Right);
        }

        /// <summary>
        /// Gets a clone of this user control.
        /// </summary>
        /// <returns>A new instance of this type, fully initialized.</returns>
        public UserControl Create()
        {
            return new WideBandTympanometryControl();
        }

        /// <summary>
        /// Gets the dock style of a clone of this user control.
        /// </summary>
        /// <returns>Dock style.</returns>
        public DockStyle GetDockStyle()
        {
            return this.Dock;
        }

        /// <summary>
        /// Gets the default size of a clone of this user control.
        /// </summary>
        /// <returns>The default size for the new instance.</returns>
        public Size GetDefaultSize()
        {
            // Dummy values; these are ignored because the dock style is set to none.
            return new Size(50, 50);
        }

        /// <summary>
        /// Called when the display wizard places this control. The list index of each TestEntry is
        /// the test index used in AssociatedTests and in the menu item tags.
        /// </summary>
        public void LoadedByDisplayWizard(System.Collections.Generic.List<TestEntry> testes)
        {
            // The checkmarks are set before the items are cleared and re-added below; clearing
            // removes the items from the strip but leaves their Checked state as it is.
            UpdateContextMenu();

            this.tymp3DGraphControl.LoadedByDisplayWizard(testes);
            this.tripleTympControl.LoadedByDisplayWizard(testes);
            this.absorbanceControl.LoadedByDisplayWizard(testes);

            // One context menu strip is shared by this control and all three children, so a
            // right-click anywhere shows the same ear and test choices.
            this.ContextMenuStrip = this.contextMenuStrip1;
            tymp3DGraphControl.ContextMenuStrip = this.contextMenuStrip1;
            tripleTympControl.ContextMenuStrip = this.contextMenuStrip1;
            this.absorbanceControl.ContextMenuStrip = this.contextMenuStrip1;
            // Make context menu
            contextMenuStrip1.Items.Clear();
            // Set menuitem descriptions
            this.leftToolStripMenuItem.Text = Resources.StringShow + " " + Resources.StringLeft.ToLower();
            // Captions are built by joining two resource strings, so they follow the UI language.
            this.rightToolStripMenuItem.Text = Resources.StringShow + " " + Resources.StringRight.ToLower();
            this.showSelectedToolStripMenuItem.Text = Resources.StringShow + " " + Resources.StringSelectedEar.ToLower();

            // Add menuitems
            contextMenuStrip1.Items.Add(this.leftToolStripMenuItem);
            contextMenuStrip1.Items.Add(this.rightToolStripMenuItem);
            contextMenuStrip1.Items.Add(this.showSelectedToolStripMenuItem);
            // The separator divides the three fixed ear items from the per-test items added below.
            contextMenuStrip1.Items.Add(new ToolStripSeparator());

            // When no tests are associated yet, every wideband tympanometry entry in the list is
            // associated. With two such entries at indexes 1 and 2, both 1 and 2 are added.
            if (AssociatedTests.Count == 0)
            {
                for (int i = 0; i < testes.Count; i++)
                {
                    if (testes[i].testType == DWTestType.WideBandTympanometry)
                    {
                        AssociateWithTest(i);
                    }
                }
            }

            for (int i = 0; i < testes.Count; i++)
            {
                if (testes[i].testType == DWTestType.WideBandTympanometry)
                {
                    // Each wideband test gets one menu item. Its caption joins the show-from text
                    // and the test name.
                    System.Windows.Forms.ToolStripMenuItem mitem = new ToolStripMenuItem(Resources.StringShowFrom + " " + testes[i].testName);
                    mitem.CheckOnClick = true;
                    mitem.Checked = false;
                    // The item starts checked when its test is already associated with this
                    // control.
                    if (this.AssociatedTestsContains(i))
                    {
                        mitem.Checked = true;
                    }
                    // MergeIndex is offset by the list index. For example, entries at indexes 1
                    // and 2 get merge indexes 102 and 103.
                    mitem.MergeIndex = 101 + i;
                    // The Tag holds the test index, so the click handler can tell which test the
                    // item stands for.
                    mitem.Tag = i;
                    this.ContextMenuStrip.Items.Add(mitem);
                    mitem.Click += new EventHandler(DWAssociateTest_Click);
                }
            }
        }

        public void UnloadedByDisplayWizard()
        {
        }

        /// <summary>
        /// Update contextmenu
        /// </summary>
        private void UpdateContextMenu()
        {
            // Copies the three ear flags onto the menu checkmarks. The ear handlers keep at most
            // one flag set, but flags restored from settings are copied as they are.
            this.leftToolStripMenuItem.Checked = this.showLeft;
            this.rightToolStripMenuItem.Checked = this.showRight;
            this.showSelectedToolStripMenuItem.Checked = this.showSelectedEar;
        }

        /// <summary>
        /// Ear event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void leftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The three ear flags are set as a group so that only the left choice is active. The
            // click is then passed on to each child with the original sender and arguments.
            this.showLeft = true;
            this.showRight = false;
            this.showSelectedEar = false;
            UpdateContextMenu();
            this.absorbanceControl.leftToolStripMenuItem_Click(sender, e);
            this.tymp3DGraphControl.leftToolStripMenuItem_Click(sender, e);
            this.tripleTympControl.leftToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Ear event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same pattern as the left handler, with only the right ear active.
            this.showLeft = false;
            this.showRight = true;
            this.showSelectedEar = false;
            UpdateContextMenu();
            this.absorbanceControl.rightToolStripMenuItem_Click(sender, e);
            this.tymp3DGraphControl.rightToolStripMenuItem_Click(sender, e);
            this.tripleTympControl.rightToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Ear event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void showSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Returns to following the ear selected in LogicManager. Load and Activate then use
            // LogicManager.Instance().Earside instead of a fixed side.
            this.showLeft = false;
            this.showRight = false;
            this.showSelectedEar = true;
            UpdateContextMenu();
            this.absorbanceControl.showSelectedToolStripMenuItem_Click(sender, e);
            this.tripleTympControl.showSelectedToolStripMenuItem_Click(sender, e);
            this.tymp3DGraphControl.showSelectedToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Clone this usercontrol
        /// </summary>
        /// <returns>Cloned usercontrol</returns>
        public IDockingControl Clone()
        {
            // A new control is built through the full constructor, so it gets fresh children and a
            // hidden quality icon. Only the name and the associated tests are carried over.
            WideBandTympanometryControl control = new WideBandTympanometryControl();
            control.Name = ImpConstants.WideBandTympanometryControlName;
            control.AssociatedTests = this.AssociatedTests;

            return control;
        }

        /// <summary>
        /// Responds only when testIndex is in AssociatedTests. With an empty list this returns at
        /// once, unlike OnTestDone, which accepts any test when the list is empty.
        /// </summary>
        public void OnStartTest(int testIndex, int subIndex)
        {
            bool testFound = false;
            // DW
            foreach (int i in this.AssociatedTests)
            {
                if (i == testIndex)
                {
                    testFound = true;
                    break;
                }
            }

            if (!testFound)
            {
                return;
            }

            // runThisTest is set only for a wideband tympanometry test. The children receive the
            // full associated list, and the quality icon is hidden until the test finishes.
            if (TestDataManager.Instance().GetTestData(testIndex).TestType == TestType.WIDEBANDTYMP)
            {
                currentTestIndex = testIndex;
                this.runThisTest = true;
                this.absorbanceControl.OnStartTest(testIndex, subIndex, AssociatedTests);
                this.tripleTympControl.OnStartTest(testIndex, subIndex, AssociatedTests);
                this.tymp3DGraphControl.OnStartTest(testIndex, subIndex, AssociatedTests);
                this.SetQuality(null);
            }
        }

        /// <summary>
        /// Change current test index
        /// </summary>
        /// <param name="index"></param>
        private void SetCurrentTestIndex(int index)
        {
            // The children's index is updated before the negative check, so -1 still reaches them.
            currentTestIndex = index;
            this.tymp3DGraphControl.SetTestIndex(index);
            this.tripleTympControl.SetTestIndex(index);
            this.absorbanceControl.SetTestIndex(index);

            if (currentTestIndex < 0)
                return;

            // If neither absorbance sub-setting shows its graph and the SCD absorbance difference
            // graph is off, the absorbance tab is removed. When any of the three is turned on
            // again, the tab is added back at the end of the tab list.
            var settings = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(currentTestIndex));
            if (!settings.WbtSubAbsorbanceSettings1.ShowAbsorbanceGraph && !settings.WbtSubAbsorbanceSettings2.ShowAbsorbanceGraph && !settings.ShowScdAbsDifferenceGraph)
            {
                // Remove absorbance tab
                this.tabControl1.Controls.Remove(tabPageAbsorbances);
            }
            else
            {
                if (!this.tabControl1.Controls.Contains(tabPageAbsorbances))
                {
                    // Insert absorbance tab
                    this.tabControl1.Controls.Add(tabPageAbsorbances);
                }
            }
        }

        public void OnDataReady(int p)
        {

            // Calls from another thread are queued to the UI thread with BeginInvoke. The method
            // then re-enters there and returns at once without waiting.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate 
                { 
                    OnDataReady(p); 
                    return; 
                }));
                return;
            }
            // Data is passed to the children only between OnStartTest and OnTestDone.
            if (!this.runThisTest)
            {
                return;
            }
            this.tymp3DGraphControl.OnDataReady(p);
            this.tripleTympControl.OnDataReady(p);
            this.absorbanceControl.OnDataReady(p);
        }

        public void OnTestDone(int testIndex, int subIndex)
        {
            // The test filter runs before marshalling. An empty AssociatedTests list lets every
            // test through.
            if (this.AssociatedTests.Count > 0 && !this.AssociatedTests.Contains(testIndex))
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate 
                { 
                    OnTestDone(testIndex, subIndex);
                    return; 
                }));
                return;
            }
            // Exceptions from the children are swallowed. A throw skips the remaining children and
            // the reset of runThisTest, but the quality icon below is still refreshed.
            try
            {
                this.tymp3DGraphControl.OnTestDone(testIndex, subIndex);
                this.tripleTympControl.OnTestDone(testIndex, subIndex);
                this.absorbanceControl.OnTestDone(testIndex, subIndex);
                this.runThisTest = false;
            }
            catch { }

            // This is a hard cast, so the test data at testIndex must be wideband tympanometry
            // data.
            var data = (WideBandTympanometryTestData)TestDataManager.Instance().GetTestData(testIndex);
            SetQuality(data);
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
        }

        /// <summary>
        /// Only the triple tympanogram and absorbance children are reset here; the 3D graph child
        /// is not.
        /// </summary>
        public void ResetSettings()
        {
            this.tripleTympControl.ResetSettings();
            this.absorbanceControl.ResetSettings();
        }

        public void InitializeUsercontrol()
        {
            // The children are cleared first. currentTestIndex is then set back to -1, which means
            // no current test to SetView and the tab handler.
            ClearControl();
            currentTestIndex = -1;
            SetTestIndex(-1);
        }

        public void ClearControl()
        {
            this.tymp3DGraphControl.ClearCurrentControl();
            this.tripleTympControl.ClearControl();
            this.absorbanceControl.ClearControl();
            // Clearing the flag lets the next SetView apply the configured default tab again.
            this.userChangedDefaultView = false;
        }

        /// <summary>
        /// Deactivate UC - prepare for closing
        /// </summary>
        public void OnClose()
        {
        }

        public void OnChangeSelectedEar(EarSide side)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate 
                { 
                    OnChangeSelectedEar(side);
                    return; 
                }));
                return;
            }
            // The side is passed to all three children before the data refresh below.
            this.tymp3DGraphControl.OnChangeSelectedEar(side);
            this.tripleTympControl.OnChangeSelectedEar(side);
            this.absorbanceControl.OnChangeSelectedEar(side);

            // Index 0 is passed to the children, and only while a test is running, because
            // OnDataReady checks runThisTest.
            OnDataReady(0);

            // Set quality indicator
            var td = (WideBandTympanometryTestData)TestDataManager.Instance().GetTestData(currentTestIndex);
            // The data is read from currentTestIndex, while SetQuality takes the ear from
            // LogicManager rather than from side.
            SetQuality(td);
        }

        public void Activate(int testIndex)
        {
            // The children are activated on every call, whether or not a test is running.
            this.tymp3DGraphControl.Activate(testIndex);
            this.tripleTympControl.Activate(testIndex);
            this.absorbanceControl.Activate(testIndex);
            // The quality icon is refreshed even when no test is running; another test's index
            // (a combined view's) hides it.
            var td = TestDataManager.Instance().GetTestData(testIndex) as WideBandTympanometryTestData;
            SetQuality(td);

            // Past this point, the index and ear logic runs only while a test is running.
            if (!this.runThisTest)
            {
                return;
            }
            // Set current test index
            if (this.AssociatedTestsContains(testIndex))
            {
                // An associated test becomes current. Otherwise the first associated test is used,
                // but only when no test is current yet.
                SetCurrentTestIndex(testIndex);
            }
            else if (this.currentTestIndex == -1)
            {
                SetCurrentTestIndex(this.AssociatedTests[0]);
            }
            // Ear
            if (!showSelectedEar)
            {
                // Both flags are checked separately. If both are set, the left ear is shown first
                // and then the right one. If neither is set, no ear change is made.
                if (showLeft)
                    this.OnChangeSelectedEar(EarSide.ES_Left);

                if (showRight)
                    this.OnChangeSelectedEar(EarSide.ES_Right);
            }
            else
            {
                // In selected-ear mode, the ear always follows LogicManager.
                this.OnChangeSelectedEar(LogicManager.Instance().Earside);
            }
        }

        public void DoPause(int testIndex, int subtest, int value)
        {

        }

        /// <summary>
        /// Deactivate the contained controls.
        /// </summary>
        public void Deactivate()
        {
            // The calls are only forwarded; this control keeps its own flags and index.
            this.tymp3DGraphControl.Deactivate();
            this.tripleTympControl.Deactivate();
            this.absorbanceControl.Deactivate();
        }

        public void SetManualMode(bool isManual)
        {
        }

        public void SetTestIndex(int testIndex)
        {
            // The check for a non-negative index comes first, so GetTestSettings is never called
            // with -1. Only wideband tympanometry settings change the index and view.
            if ( testIndex >= 0 && LogicManager.Instance().GetTestSettings(testIndex).Testtype == TestType.WIDEBANDTYMP)
            {
                SetCurrentTestIndex(testIndex);
                SetView();
            }
        }

        /// <summary>
        /// The same object is broadcast to all three children in a fixed order: 3D graph, triple
        /// tympanogram, then absorbance.
        /// </summary>
        public void SendMessageToControls(object obj)
        {
            this.tymp3DGraphControl.SendMessageToControls(obj);
            this.tripleTympControl.SendMessageToControls(obj);
            this.absorbanceControl.SendMessageToControls(obj);
        }

        public void ShowWarning(int subIndex, string text, int level)
        {
        }

        /// <summary>
        /// This overload, with a test and a sub-test index, does nothing. The parameterless
        /// ClearControl does the clearing.
        /// </summary>
        public void ClearControl(int testIndex, int subIndex)
        {
        }

        public void SettingsChanged()
        {
        }

        public void LoadProtocol(string selectedTestName)
        {
        }

        /// <summary>
        /// Show triple tymp, Absorbance or 3D tymp - according to user choice
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tab index 0 maps to Tymp, 1 to Absorbance and 2 to Tymp3D; any other index falls
            // back to Tymp. SetView uses the same mapping in reverse, so the two switches must
            // stay in step.
            int selectedIndex = (sender as TabControl).SelectedIndex;
            // The tab color is set back to white on every change of tab.
            tabControl1.TabColor = Color.White;
            switch (selectedIndex)
            {
                case 0:
                    this.defaultView = WBTDefaultView.Tymp;
                    break;
                case 1:
                    this.defaultView = WBTDefaultView.Absorbance;
                    break;
                case 2:
                    this.defaultView = WBTDefaultView.Tymp3D;
                    break;
                default:
                    this.defaultView = WBTDefaultView.Tymp;
                    break;
            }
            // Marks a user override only when the chosen view differs from the configured default
            // of a current test. SetView then keeps the user's tab.
            userChangedDefaultView = currentTestIndex >= 0 && this.defaultView != ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(currentTestIndex)).WbtDefaultView;
        }

        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Selection of a disabled tab page is cancelled, so the user cannot switch to it.
            if (!e.TabPage.Enabled)
                e.Cancel = true;
        }

        /// <summary>
        /// Set current view and select tab
        /// </summary>
        private void SetView()
        {
            // The configured default tab is applied only when the user has not picked another tab
            // and a test is current. Only in that case is the 3D child told to reset its default
            // view.
            if (!userChangedDefaultView && currentTestIndex>=0)
            {
                this.defaultView = ((WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(currentTestIndex)).WbtDefaultView;
                tymp3DGraphControl.SetDefaultView();
            }

            // If the user has changed the tab, defaultView still holds the tab the user chose, and
            // that tab is selected again.
            switch (defaultView)
            {
                case WBTDefaultView.Tymp:
                    this.tabControl1.SelectedIndex = 0;
                    break;
                case WBTDefaultView.Absorbance:
                    this.tabControl1.SelectedIndex = 1;
                    break;
                case WBTDefaultView.Tymp3D:
                    this.tabControl1.SelectedIndex = 2;
                    break;
                default:
                    this.tabControl1.SelectedIndex = 0;
                    break;
            }
        }

        /// <summary>
        /// Update graphs after new wbt calculation (such as setting changes)
        /// </summary>
        internal void UpdateGraphs()
        {
            // The three children are refreshed in a fixed order before the quality icon is
            // updated.
            this.absorbanceControl.UpdateAbsorbanceGraphs();
            this.tripleTympControl.UpdateTympGraphs();
            this.tymp3DGraphControl.UpdateControls();
            // This uses TestManager's current test, not currentTestIndex. Without its wideband test
            // data, the graphs are still refreshed but the quality icon is left unchanged.
            var td = TestDataManager.Instance().GetTestData(TestManager.Instance().CurrentTestIndex) as WideBandTympanometryTestData;
            if (td == null)
                return;

            var data = (WideBandTympanometryTestData)td;
            SetQuality(data);
        }

        /// <summary>
        /// Public access.
        /// </summary>
        internal void UpdateDataSet()
        {
            // Only forwards to UpdateGraphs; it adds no logic of its own.
            UpdateGraphs();
        }

        #endregion

        #region ControlTransferInterface Members
        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
        }

        /// <summary>
        /// Restores state saved by GetControlSettings. If the settings are not
        /// WideBandTympanometryControlSettings, the cast throws and the method returns early. The
        /// children and AssociatedTests are then left unchanged.
        /// </summary>
        void ControlTransferInterface.SetControlSettings(ControlSettings settings)
        {
            try
            {
                WideBandTympanometryControlSettings localSettings = (WideBandTympanometryControlSettings)settings;

                this.showLeft = localSettings.showLeft;
                this.showRight = localSettings.showRight;
                this.showSelectedEar = localSettings.showSelectedEar;
            }
            catch (Exception)
            {
                return;
            }
            if (showSelectedEar)
                this.showSelectedEar = true;
            // The children receive the same settings object. AssociatedTests is assigned last,
            // after the ear flags and the children have been updated.
            this.absorbanceControl.SetControlSettings(settings);
            this.tripleTympControl.SetControlSettings(settings);
            this.tymp3DGraphControl.SetControlSettings(settings);
            this.AssociatedTests = settings.AssociatedTests;
        }

        ControlSettings ControlTransferInterface.GetControlSettings()
        {
            // Saves the associated tests and the three ear flags. SetControlSettings reads back
            // exactly these values.
            WideBandTympanometryControlSettings settings = new WideBandTympanometryControlSettings();

            settings.AssociatedTests = this.AssociatedTests;
            settings.showLeft = this.showLeft;
            settings.showRight = this.showRight;
            settings.showSelectedEar = this.showSelectedEar;
            return settings;
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The three tab pages are added to this tab control in the designer. SetCurrentTestIndex
        /// may remove the absorbance tab and add it back later.
        /// </summary>
        private ZALNERO.Common.UI.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage3DGraph;
        private ZALNERO.Common.UI.Panel panel3DTymp;
        private System.Windows.Forms.TabPage tabPageTympanograms;
        private System.Windows.Forms.TabPage tabPageAbsorbances;
        private System.Windows.Forms.ToolStripMenuItem leftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showSelectedToolStripMenuItem;
        /// <summary>
        /// This strip is rebuilt in LoadedByDisplayWizard and assigned to this control and to every
        /// child.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// The quality icon is added to this control before the tab control. Its image, tooltip and
        /// visibility are set only in SetQuality.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBoxQuality;
        private ZALNERO.Common.UI.ToolTip toolTip1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer components container is disposed here; the child controls and the
            // shared menu items are left to the other dispose steps.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The parent form disposes the contained user controls on close.
            base.Dispose(disposing);
        }
        /// <summary>
        /// The shared menu items are cleared first. Each child is then disposed and its field set
        /// to null, so a second call skips all of them.
        /// </summary>
        private void DisposeAll()
        {
            if (this.contextMenuStrip1 != null)
            {
                this.contextMenuStrip1.Items.Clear();
            }

            if (this.tymp3DGraphControl != null)
            {
                this.tymp3DGraphControl.Dispose();
                this.tymp3DGraphControl = null;
            }

            if (this.tripleTympControl != null)
            {
                this.tripleTympControl.Dispose();
                this.tripleTympControl = null;
            }

            if (absorbanceControl != null)
            {
                absorbanceControl.Dispose();
                absorbanceControl = null;
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WideBandTympanometryControl));
            tabControl1 = new ZALNERO.Common.UI.TabControl();
            this.tabPage3DGraph = new System.Windows.Forms.TabPage();
            this.panel3DTymp = new ZALNERO.Common.UI.Panel();
            this.tabPageTympanograms = new System.Windows.Forms.TabPage();
            this.tabPageAbsorbances = new System.Windows.Forms.TabPage();
            this.leftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.pictureBoxQuality = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new ZALNERO.Common.UI.ToolTip();
            tabControl1.SuspendLayout();
            this.tabPage3DGraph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQuality)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(this.tabPage3DGraph);
            tabControl1.Controls.Add(this.tabPageTympanograms);
            tabControl1.Controls.Add(this.tabPageAbsorbances);
            resources.ApplyResources(tabControl1, "tabControl1");
            tabControl1.Name = "tabControl1";
            tabControl1.PaintType = ZALNERO.Common.UI.TabControl.PaintTypes.Material;
            tabControl1.SelectedIndex = 0;
            tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            // 
            // tabPage3DGraph
            // 
            this.tabPage3DGraph.Controls.Add(this.panel3DTymp);
            resources.ApplyResources(this.tabPage3DGraph, "tabPage3DGraph");
            this.tabPage3DGraph.Name = "tabPage3DGraph";
            this.tabPage3DGraph.UseVisualStyleBackColor = true;
            // 
            // panel3DTymp
            // 
            this.panel3DTymp.CornerRadius = 10;
            resources.ApplyResources(this.panel3DTymp, "panel3DTymp");
            this.panel3DTymp.Name = "panel3DTymp";
            this.panel3DTymp.RoundCorners = ZALNERO.Common.UI.Corners.All;
            // 
            // tabPageTympanograms
            // 
            resources.ApplyResources(this.tabPageTympanograms, "tabPageTympanograms");
            this.tabPageTympanograms.Name = "tabPageTympanograms";
            this.tabPageTympanograms.UseVisualStyleBackColor = true;
            // 
            // tabPageAbsorbances
            // 
            resources.ApplyResources(this.tabPageAbsorbances, "tabPageAbsorbances");
            this.tabPageAbsorbances.Name = "tabPageAbsorbances";
            this.tabPageAbsorbances.UseVisualStyleBackColor = true;
            // 
            // leftToolStripMenuItem
            // 
            this.leftToolStripMenuItem.Name = "leftToolStripMenuItem";
            resources.ApplyResources(this.leftToolStripMenuItem, "leftToolStripMenuItem");
            this.leftToolStripMenuItem.Click += new System.EventHandler(this.leftToolStripMenuItem_Click);
            // 
            // rightToolStripMenuItem
            // 
            this.rightToolStripMenuItem.Name = "rightToolStripMenuItem";
            resources.ApplyResources(this.rightToolStripMenuItem, "rightToolStripMenuItem");
            this.rightToolStripMenuItem.Click += new System.EventHandler(this.rightToolStripMenuItem_Click);
            // 
            // showSelectedToolStripMenuItem
            // 
            this.showSelectedToolStripMenuItem.Name = "showSelectedToolStripMenuItem";
            resources.ApplyResources(this.showSelectedToolStripMenuItem, "showSelectedToolStripMenuItem");
            this.showSelectedToolStripMenuItem.Click += new System.EventHandler(this.showSelectedToolStripMenuItem_Click);
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
            //
            // pictureBoxQuality
            //
            resources.ApplyResources(this.pictureBoxQuality, "pictureBoxQuality");
            this.pictureBoxQuality.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxQuality.Name = "pictureBoxQuality";
            this.pictureBoxQuality.TabStop = false;
            //
            // toolTip1
            //
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // WideBandTympanometryControl
            // 
            this.AssociatedTests = (System.Collections.Generic.List<int>)resources.GetObject("$this.AssociatedTests");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pictureBoxQuality);
            this.Controls.Add(tabControl1);
            resources.ApplyResources(this, "$this");
            this.Name = "WideBandTympanometryControl";
            this.Load += new System.EventHandler(this.WideBandTympanometryControl_Load);
            tabControl1.ResumeLayout(false);
            this.tabPage3DGraph.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQuality)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        
    }
}
