/*
 * Hosts three wide-band tympanogram graphs side by side in one docking control and passes most
 * lifecycle, session, settings and menu calls on to all three. Which graphs are visible comes from
 * the WBT test settings read in SetTestIndex. ResizeGraphs then adds or removes the child controls
 * and splits the width equally among the visible ones. One context menu is shared by this control
 * and its children: it holds ear-mode items that drive the left, right and selected-ear flags,
 * plus one checkable item per wideband tympanometry test, rebuilt on each LoadedByDisplayWizard.
 * Data-ready and test-done events reach only the visible graphs, and test-done is moved onto the
 * UI thread and filtered by the associated tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ImpTestUI.WBT;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.Settings.WBT;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

using System.Linq;

namespace ImpTestUI
{
    public class WideBandTympTripleTympControl : TitanUserControl, IDockingControl, ISessionObserver, ControlTransferInterface, ISettingObserver
    {
        //These are the instances of the generel tympanogram
        private WideBandGenerelTympControl tympControl1;
        /// <summary>
        /// Each child gets its own slot number (1, 2 or 3) at construction, so all three can show
        /// different data from the same settings.
        /// </summary>
        private WideBandGenerelTympControl tympControl2;
        private WideBandGenerelTympControl tympControl3;

        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem leftToolStripMenuItem;
        private ToolStripMenuItem rightToolStripMenuItem;
        private ToolStripMenuItem showSelectedToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip1;

        /// <summary>
        /// The ear mode: the three menu handlers set exactly one of showLeft, showRight and
        /// showSelectedEar to true. The load handler reads these flags to choose which ear to show,
        /// and UpdateContextMenu mirrors them as check marks.
        /// </summary>
        private EarSide earSide = EarSide.Both;
        private bool showSelectedEar = true;
        private bool showLeft = false;
        private bool showRight = false;

        //By default all tymps visible
        private bool showTymp1 = true;
        private bool showTymp2 = true;
        private bool showTymp3 = true;

        //Constructor that initilizes the insatance of the controles and initializes the controles.
        public WideBandTympTripleTympControl()
        {
            //Create a new instance of the generel tymp control.
            this.tympControl1 = new WideBandGenerelTympControl(1);

            //Create a new instance of the generel tymp control.
            this.tympControl2 = new WideBandGenerelTympControl(2);

            //Create a new instance of the generel tymp control.
            this.tympControl3 = new WideBandGenerelTympControl(3);

            // The children are created before InitializeComponent and added to Controls
            // afterwards. All three start visible, so the first ResizeGraphs has a non-zero count.
            InitializeComponent();

            // Double buffering with user painting reduces flicker when the three graphs redraw
            // together; SupportsTransparentBackColor is needed for the Transparent BackColor set
            // in InitializeComponent.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Clearing these flags means the first SetTestIndex applies the frequency and
            // visible-curve defaults from the settings to every child.
            tympControl1.UserChangedTympFrequency = false;
            tympControl2.UserChangedTympFrequency = false;
            tympControl3.UserChangedTympFrequency = false;
            tympControl1.UserChangedVisibleCurves = false;
            tympControl2.UserChangedVisibleCurves = false;
            tympControl3.UserChangedVisibleCurves = false;
            Controls.Add(tympControl1);
            Controls.Add(tympControl2);
            Controls.Add(tympControl3);
        }
        //Resizes the graph depending on the number og viable graphs
        private void ResizeGraphs()
        {
            // number counts the visible graphs. Each graph is also added to or removed from
            // Controls, so hidden graphs take no space and receive no mouse input.
            int number = 0;
            if (showTymp1)
            {
                number++;
                if (!Controls.Contains(tympControl1))
                {
                    Controls.Add(tympControl1);
                }
            }
            else if (Controls.Contains(tympControl1))
            {
                Controls.Remove(tympControl1);
            }
            if (showTymp2)
            {
                number++;
                if (!Controls.Contains(tympControl2))
                {
                    Controls.Add(tympControl2);
                }
            }
            else if (Controls.Contains(tympControl2))
            {
                Controls.Remove(tympControl2);
            }

            if (showTymp3)
            {
                number++;
                if (!Controls.Contains(tympControl3))
                {
                    Controls.Add(tympControl3);
                }
            }
            else if (Controls.Contains(tympControl3))
            {
                Controls.Remove(tympControl3);
            }

            //We know the total width of this usercontrol, and we also know how many tymps there will be.

            //Calculate the width and height of all graphs
            int width = Width / number;
            // Worked example at the designer size 643x460 with all three shown: width = 643 / 3 =
            // 214, so each graph is 208x454 after the 3-pixel padding on every side.
            int height = Height;

            int p = 3; //padding

            if (showTymp1)
            {
                //First Graph
                tympControl1.Location = new Point(p, p);
                tympControl1.Size = new Size(width - (2 * p), height - (2 * p));
            }

            if (showTymp2)
            {
                //Second Graph
                tympControl2.Location = showTymp1 ? new Point(width, p) : new Point(p, p);
                tympControl2.Size = new Size(width - (2 * p), height - (2 * p));
            }
            if (showTymp3)
            {
                tympControl3.Size = new Size(width - (2 * p), height - (2 * p));

                //Tymp3 always takes the last slot: the first, second or third, depending on how many tymps are shown.
                tympControl3.Location = number == 1 ? new Point(p, p) : new Point((number - 1) * width, p);
            }

        }

        public EarSide EarSide
        {
            get
            {
                return earSide;
            }
            set
            {
                // The setter pushes the ear side to all three children. Clone writes the field
                // directly instead, so it does not reach them.
                earSide = value;

                tympControl1.EarSide = value;
                tympControl2.EarSide = value;
                tympControl3.EarSide = value;
            }
        }

        /// <summary>
        /// When set, UpdateDataSet hands refreshes to this parent instead of redrawing the graphs
        /// locally.
        /// </summary>
        public ImpTestUI.WBT.WideBandTympanometryControl ParentControl
        {
            get;
            set;
        }

        #region IDockingControl Members
        /// <summary>
        /// Factory used by the display wizard. It returns a fresh control with default flags, not a
        /// copy of this one.
        /// </summary>
        public UserControl Create()
        {
            return new WideBandTympTripleTympControl();
        }

        public DockStyle GetDockStyle()
        {
            return Dock;
        }

        public Size GetDefaultSize()
        {
            return new Size(100, 100);
        }

        public void LoadedByDisplayWizard(List<TestEntry> tests)
        {
            // Syncs the ear-mode check marks with the current flags before the items are put back
            // into the menu below.
            UpdateContextMenu();

            this.tympControl1.LoadedByDisplayWizard(tests);
            this.tympControl2.LoadedByDisplayWizard(tests);
            this.tympControl3.LoadedByDisplayWizard(tests);

            // The same menu instance is attached to this control and to every child, so a
            // right-click on any graph opens it.
            this.ContextMenuStrip = contextMenuStrip1;

            this.tympControl1.ContextMenuStrip = contextMenuStrip1;
            this.tympControl2.ContextMenuStrip = contextMenuStrip1;
            this.tympControl3.ContextMenuStrip = contextMenuStrip1;

            //We need to clear the contextMenu first, so we dont add them multiple times.
            contextMenuStrip1.Items.Clear();

            leftToolStripMenuItem.Text = ImpCommon.Properties.Resources.StringShow + " " + ImpCommon.Properties.Resources.StringLeft.ToLower();
            rightToolStripMenuItem.Text = ImpCommon.Properties.Resources.StringShow + " " + ImpCommon.Properties.Resources.StringRight.ToLower();
            showSelectedToolStripMenuItem.Text = ImpCommon.Properties.Resources.StringShow + " " + ImpCommon.Properties.Resources.StringSelectedEar.ToLower();

            //left, right showSelected
            contextMenuStrip1.Items.Add(leftToolStripMenuItem);
            contextMenuStrip1.Items.Add(rightToolStripMenuItem);
            contextMenuStrip1.Items.Add(showSelectedToolStripMenuItem);

            //Separator
            contextMenuStrip1.Items.Add(new ToolStripSeparator());

            // Taken once before the loop and never recomputed. If no tests were associated on
            // entry, AssociateWithTest runs for every wideband tympanometry entry, not just the
            // first.
            bool noneSelected = AssociatedTests.Count == 0;

            //Show tests
            int index = 0;
            // index counts every entry in tests, not only the WBT ones, so the Tag and MergeIndex
            // of each item match the test's position in the full list.
            foreach (TestEntry thisTest in tests)
            {
                //Only for WBT
                if (thisTest.testType == DWTestType.WideBandTympanometry)
                {
                    // Preselect the last one.
                    if (noneSelected)
                    {
                        AssociateWithTest(index);
                    }


                    // A new item is built on every load; the Clear above discards the previous
                    // ones together with their Click registrations.
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(ImpCommon.Properties.Resources.StringShowFrom + " " + thisTest.testName)
                    {
                        CheckOnClick = true,
                        Checked = false
                    };

                    if (AssociatedTestsContains(index))
                    {
                        menuItem.Checked = true;
                    }

                    // Add item to context menu.
                    menuItem.MergeIndex = 101 + index;
                    // The Tag carries the test position for DWAssociateTest_Click.
                    menuItem.Tag = index;
                    contextMenuStrip1.Items.Add(menuItem);

                    // Register event handler.
                    menuItem.Click += new EventHandler(DWAssociateTest_Click);
                }

                index++;
            }
        }
        
        private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            
        }

        public void UnloadedByDisplayWizard()
        {
            this.tympControl1.UnloadedByDisplayWizard();
            this.tympControl2.UnloadedByDisplayWizard();
            this.tympControl3.UnloadedByDisplayWizard();

            // Unregister.
            this.ContextMenuStrip = null;
        }

        private void UpdateContextMenu()
        {
            leftToolStripMenuItem.Checked = showLeft;
            rightToolStripMenuItem.Checked = showRight;
            showSelectedToolStripMenuItem.Checked = showSelectedEar;
        }

        /// <summary>
        /// Each ear handler sets the mode flags, forwards the same sender and args to the three
        /// children so they switch too, and then refreshes the check marks.
        /// </summary>
        internal void leftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reset.
            earSide = EarSide.Left;
            showLeft = true;
            showRight = false;
            showSelectedEar = false;

            tympControl1.leftToolStripMenuItem_Click(sender, e);
            tympControl2.leftToolStripMenuItem_Click(sender, e);
            tympControl3.leftToolStripMenuItem_Click(sender, e);
            UpdateContextMenu();
        }

        internal void rightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reset.
            earSide = EarSide.Right;
            showLeft = false;
            showRight = true;
            showSelectedEar = false;
            
            tympControl1.rightToolStripMenuItem_Click(sender, e);
            tympControl2.rightToolStripMenuItem_Click(sender, e);
            tympControl3.rightToolStripMenuItem_Click(sender, e);
            UpdateContextMenu();
        }

        /// <summary>
        /// Unlike the left and right handlers, this one leaves earSide unchanged.
        /// </summary>
        internal void showSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reset.
            showLeft = false;
            showRight = false;
            showSelectedEar = true;

            tympControl1.showSelectedToolStripMenuItem_Click(sender, e);
            tympControl2.showSelectedToolStripMenuItem_Click(sender, e);
            tympControl3.showSelectedToolStripMenuItem_Click(sender, e);
            UpdateContextMenu();
        }

        #endregion

        #region IDockingControl Members


        public IDockingControl Clone()
        {
            // Only earSide is copied, and through the field, so the clone's children keep their
            // default ear side.
            return new WideBandTympTripleTympControl() { earSide = earSide };
        }

        #endregion
        #region ISessionObserver Members

        public void OnStartTest(int testIndex, int subIndex)
        {
            tympControl1.OnStartTest(testIndex, subIndex);
            tympControl2.OnStartTest(testIndex, subIndex);
            tympControl3.OnStartTest(testIndex, subIndex);
        }

        /// <summary>
        /// Hidden graphs are skipped here and in OnTestDone, so they do not process the data while
        /// removed from Controls.
        /// </summary>
        public void OnDataReady(int p)
        {
            if (showTymp1)
            {
                tympControl1.OnDataReady(p);
            }
            if (showTymp2)
            {
                tympControl2.OnDataReady(p);
            }
            if (showTymp3)
            {
                tympControl3.OnDataReady(p);
            }
        }

        public void OnTestDone(int testIndex, int subIndex)
        {
            // Test-done can arrive off the UI thread. The call is queued onto the UI thread with
            // BeginInvoke and the current call returns immediately.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => OnTestDone(testIndex, subIndex)));
                return;
            }

            // An empty AssociatedTests list means every test is accepted; otherwise only the
            // associated test indexes are passed on.
            if (AssociatedTests.Count > 0 && !AssociatedTests.Contains(testIndex))
            {
                return;
            }

            if (showTymp1)
            {
                tympControl1.OnTestDone(testIndex, subIndex);
            }
            if (showTymp2)
            {
                tympControl2.OnTestDone(testIndex, subIndex);
            }
            if (showTymp3)
            {
                tympControl3.OnTestDone(testIndex, subIndex);
            }
        }

        public void OnSubTestDone(int testIndex)
        {
            tympControl1.OnSubTestDone(testIndex);
            tympControl2.OnSubTestDone(testIndex);
            tympControl3.OnSubTestDone(testIndex);
        }

        public void OnSubTestStart(int testIndex, int subIndex)
        {
            tympControl1.OnSubTestStart(testIndex, subIndex);
            tympControl2.OnSubTestStart(testIndex, subIndex);
            tympControl3.OnSubTestStart(testIndex, subIndex);
        }

        public void OnTestChange(int testIndex)
        {
            tympControl1.OnTestChange(testIndex);
            tympControl2.OnTestChange(testIndex);
            tympControl3.OnTestChange(testIndex);
        }

        public void OnSettingsChanged(int testIndex, int subIndex)
        {
            tympControl1.OnSettingsChanged(testIndex, subIndex);
            tympControl2.OnSettingsChanged(testIndex, subIndex);
            tympControl3.OnSettingsChanged(testIndex, subIndex);
        }

        public void InitializeUsercontrol()
        {
            tympControl1.InitializeUsercontrol();
            tympControl2.InitializeUsercontrol();
            tympControl3.InitializeUsercontrol();
        }

        public void OnClose()
        {
            tympControl1.OnClose();
            tympControl2.OnClose();
            tympControl3.OnClose();
        }

        public void OnChangeSelectedEar(EarSide side)
        {
            tympControl1.OnChangeSelectedEar(side);
            tympControl2.OnChangeSelectedEar(side);
            tympControl3.OnChangeSelectedEar(side);
        }

        #endregion
        #region ImpUIControlSettings.ControlTransferInterface Members

        public void Activate(int testIndex)
        {
            tympControl1.Activate(testIndex);
            tympControl2.Activate(testIndex);
            tympControl3.Activate(testIndex);

            // Settings are applied after the children are activated, and this also decides which
            // graphs are shown and how they are laid out.
            SetTestIndex(testIndex);
        }

        public void DoPause(int testIndex, int subtest, int value)
        {
        }

        public void Deactivate()
        {
        }

        public void SetManualMode(bool isManual)
        {
        }

        public void ResetSettings()
        {
            tympControl1.ResetSettings();
            tympControl2.ResetSettings();
            tympControl3.ResetSettings();
        }

        public void SetTestIndex(int testIndex)
        {
            TestSettings settings = LogicManager.Instance().GetTestSettings(testIndex);

            // Non-WBT tests and missing settings leave the graphs and their visibility as they
            // were.
            if (settings == null || settings.Testtype != TestType.WBT_WIDEBAND_TYMPANOGRAM)
                return;

            WideBandTympanometrySettings wbtSettings = (WideBandTympanometrySettings)settings;

            tympControl1.SetWBTSettings(wbtSettings, testIndex);
            tympControl2.SetWBTSettings(wbtSettings, testIndex);
            tympControl3.SetWBTSettings(wbtSettings, testIndex);
            // The visibility flags come from the settings on every call, overriding whatever was
            // shown before.
            showTymp1 = wbtSettings.ShowFirstTymp1;
            showTymp2 = wbtSettings.ShowSecondTymp1;
            showTymp3 = wbtSettings.ShowThirdTymp1;

            // A child whose user has changed the visible curves keeps that choice; the others
            // reset to the curves defined by the settings.
            if (!tympControl1.UserChangedVisibleCurves)
            {
                tympControl1.ShowCurves();
            }
            if (!tympControl2.UserChangedVisibleCurves)
            {
                tympControl2.ShowCurves();
            }
            if (!tympControl3.UserChangedVisibleCurves)
            {
                tympControl3.ShowCurves();
            }

            // Must run after the flags are updated, because it adds and removes children and
            // divides the width by the new visible count.
            ResizeGraphs();
        }

        public void SendMessageToControls(object obj)
        {
            tympControl1.SendMessageToControls(obj);
            tympControl2.SendMessageToControls(obj);
            tympControl3.SendMessageToControls(obj);
        }

        public void ShowWarning(int subIndex, string text, int level)
        {
            tympControl1.ShowWarning(subIndex, text, level);
            tympControl2.ShowWarning(subIndex, text, level);
            tympControl3.ShowWarning(subIndex, text, level);
        }

        public void ClearControl(int testIndex, int subIndex)
        {
        }
        /// <summary>
        /// The parameterless form clears all three children with indexes 0, 0; the two-argument
        /// form does nothing here.
        /// </summary>
        public void ClearControl()
        {
            tympControl1.ClearControl(0, 0);
            tympControl2.ClearControl(0, 0);
            tympControl3.ClearControl(0, 0);
        }

        #endregion

        #region ImpUIControlSettings.ControlTransferInterface Members

        public void SetControlSettings(ControlSettings settings)
        {
            tympControl1.SetControlSettings(settings);
            tympControl2.SetControlSettings(settings);
            tympControl3.SetControlSettings(settings);
        }

        public ControlSettings GetControlSettings()
        {
            // Only the first graph's settings are reported. SetControlSettings gives all three the
            // same object, so they are expected to agree.
            return tympControl1.GetControlSettings();
        }

        public void SettingsChanged()
        {
        }

        public void LoadProtocol(string selectedTestName)
        {
        }

        #endregion

        #region ISettingObserver Members

        #endregion

        internal void OnStartTest(int testIndex, int subIndex, List<int> associatedTests)
        {
            // The same list reference is handed to all three children before the ordinary start
            // notification is forwarded.
            this.tympControl1.AssociatedTests = associatedTests;
            this.tympControl2.AssociatedTests = associatedTests;
            this.tympControl3.AssociatedTests = associatedTests;
            OnStartTest(testIndex, subIndex);
        }

        internal void UpdateTympGraphs()
        {
            tympControl1.UpdateTympGraph();
            tympControl2.UpdateTympGraph();
            tympControl3.UpdateTympGraph();
        }

        internal void UpdateDataSet()
        {
            // With a parent present, the parent rebuilds the data set; without one, only the three
            // graphs are redrawn.
            if (ParentControl != null)
            {
                ParentControl.UpdateDataSet();
            }
            else
            {
                UpdateTympGraphs();
            }
        }

        private void WideBandTympTripleTympControl_Resize(object sender, EventArgs e)
        {
            // Fires on every size change to re-run the equal-width layout. It is hooked after the
            // designer Size is set, so InitializeComponent does not trigger it.
            ResizeGraphs();
        }

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
        }

        private void WideBandTympTripleTympControl_Load(object sender, EventArgs e)
        {
            // On first load the ear comes from the mode flags. In selected-ear mode it is the ear
            // currently selected in LogicManager, and any other state ends up on the right ear.
            if (showSelectedEar)
            {
                OnChangeSelectedEar(LogicManager.Instance().Earside);
            }
            else if (showLeft)
            {
                OnChangeSelectedEar(EarSide.Left);
            }
            else
            {
                OnChangeSelectedEar(EarSide.Right);
            }
        }

        #region Dispose

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed;
        /// otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // components owns contextMenuStrip1, so the shared menu is disposed here. base.Dispose
            // handles the child controls still in Controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Releases unused resources.
        /// </summary>
        private void DisposeAll()
        {
            // Each graph is disposed and its field set to null, so repeated calls skip graphs
            // already released.
            if (tympControl1 != null)
            {
                tympControl1.Dispose();
                tympControl1 = null;
            }
            if (tympControl2 != null)
            {
                tympControl2.Dispose();
                tympControl2 = null;
            }
            if (tympControl3 != null)
            {
                tympControl3.Dispose();
                tympControl3 = null;
            }
        }
        #endregion

        /// <summary>
        /// The AssociatedTests list is loaded from the resource file, and the Load and Resize
        /// handlers are attached last, after the designer size is applied.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WideBandTympTripleTympControl));
            leftToolStripMenuItem = new ToolStripMenuItem();
            rightToolStripMenuItem = new ToolStripMenuItem();
            showSelectedToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStrip1 = new ContextMenuStrip(components);
            SuspendLayout();
            // 
            // leftToolStripMenuItem
            // 
            leftToolStripMenuItem.Name = "leftToolStripMenuItem";
            resources.ApplyResources(leftToolStripMenuItem, "leftToolStripMenuItem");
            leftToolStripMenuItem.Click += new EventHandler(leftToolStripMenuItem_Click);
            // 
            // rightToolStripMenuItem
            // 
            rightToolStripMenuItem.Name = "rightToolStripMenuItem";
            resources.ApplyResources(rightToolStripMenuItem, "rightToolStripMenuItem");
            rightToolStripMenuItem.Click += new EventHandler(rightToolStripMenuItem_Click);
            // 
            // showSelectedToolStripMenuItem
            // 
            showSelectedToolStripMenuItem.Name = "showSelectedToolStripMenuItem";
            resources.ApplyResources(showSelectedToolStripMenuItem, "showSelectedToolStripMenuItem");
            showSelectedToolStripMenuItem.Click += new EventHandler(showSelectedToolStripMenuItem_Click);
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
            contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(contextMenu_Opening);
            // 
            // $this.AssociatedTests
            // 
            this.AssociatedTests = (List<Int32>)(resources.GetObject("$this.AssociatedTests"));
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "WideBandTympTripleTympControl";
            this.Size = new System.Drawing.Size(643, 460);
            this.Load += new EventHandler(WideBandTympTripleTympControl_Load);
            this.Resize += new EventHandler(WideBandTympTripleTympControl_Resize);
            this.ResumeLayout(false);
        }
    }
}
