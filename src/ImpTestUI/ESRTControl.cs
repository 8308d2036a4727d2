/*
 * Displays ESRT (acoustic reflex) results as a graph and a tag-line table side by side inside a
 * headed panel, and keeps both in step as the display wizard and test session drive it. The
 * constructor wires the table's marker requests to the graph, and the graph's add-marker request
 * back to the table, so a marker edited in one shows up in the other. The current test index and
 * the ear side are held here and pushed into both children through private properties. Session
 * callbacks reach the graph only after this control has accepted a test start, and Activate picks
 * which associated test to show and whether it can be edited.
 */
using ZALNERO.Common.DisplayWizard;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using Impedance.ImpTestUI;
using ImpCommon;
using ImpTestUI.ESRT;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide;

namespace ImpTestUI
{
    public partial class ESRTControl :
        TitanUserControl,
        IDockingControl,
        ISessionObserver,
        ISettingObserver,
                ControlTransferInterface
    {
        /// <summary>
        /// Set only by OnStartTest once a start matches the current, associated test; OnDataReady
        /// drops all data until then.
        /// </summary>
        private bool runThisTest;
        private ToolStripMenuItem ShowLeftMenuItem;
        private ToolStripMenuItem ShowRightMenuItem;
        private ToolStripMenuItem ShowSelectedMenuItem;
        private ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// Starts as None, so Init's assignment through the EarSide property counts as a change and
        /// reaches the children, unless the logic manager also reports None.
        /// </summary>
        private EarSide earSide = EarSide.None;
        /// <summary>
        /// -1 means no test is shown yet; Activate never skips when the index is -1.
        /// </summary>
        private int currentTestIndex = -1;

        public ESRTControl() : base()
        {
            testType = TestType.ESRT;
            // InitializeComponent must run before Init, which moves and configures the
            // designer-created panels.
            InitializeComponent();
            Init();

            // Table and graph never reference each other; these four handlers are the only path
            // that keeps their marker sets matching.
            esrtTableControl.OnScrollToMarkerRequest += id => esrtGraphControl.ScrollToMarker(id);
            esrtTableControl.OnUpdateMarkerRequest += (id, name) => esrtGraphControl.UpdateMarker(id, name);
            esrtTableControl.OnDeleteMarkerRequest += id => esrtGraphControl.DeleteMarker(id);
            esrtGraphControl.OnAddMarkerRequest += (id, name) => esrtTableControl.AddMarker(id, name);
        }

        #region private members

        private void Init()
        {
            // The layout is taken off the control and hosted in the headed panel's content area,
            // so the heading sits above the graph and table.
            Controls.Remove(tableLayoutPanel1);
            panelWithHeadline.Content.Controls.Add(tableLayoutPanel1);
            panelWithHeadline.Dock = DockStyle.Fill;
            tableLayoutPanel1.Dock = DockStyle.Fill;

            // These three ear-side items are the first menu entries; LoadedByDisplayWizard sets
            // their checks and appends a separator and one item per ESRT test.
            contextMenuStrip1 = new ContextMenuStrip();
            ShowLeftMenuItem = new ToolStripMenuItem();
            ShowRightMenuItem = new ToolStripMenuItem();
            ShowSelectedMenuItem = new ToolStripMenuItem();
            contextMenuStrip1.Items.Add(ShowLeftMenuItem);
            contextMenuStrip1.Items.Add(ShowRightMenuItem);
            contextMenuStrip1.Items.Add(ShowSelectedMenuItem);

            Name = ImpConstants.ESRTControlName;
            panelWithHeadline.Heading = ImpCommon.Properties.Resources.StringESTRTest;
            EarSide = LogicManager.Instance().Earside;
        }

        /// <summary>
        /// The setter pushes a value to the panel and both children only when it differs from the
        /// stored one, so repeating a value does nothing.
        /// </summary>
        private EarSide EarSide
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
                    panelWithHeadline.EarSide = value;
                    esrtGraphControl.EarSide = value;
                    esrtTableControl.EarSide = value;
                }
            }
        }

        /// <summary>
        /// Unlike EarSide, this setter always pushes to both children, even when the value is
        /// unchanged.
        /// </summary>
        private int CurrentTestIndex
        {
            get
            {
                return currentTestIndex;
            }
            set
            {
                esrtGraphControl.CurrentTestIndex = value;
                esrtTableControl.CurrentTestIndex = value;
                currentTestIndex = value;
            }
        }
        #endregion

        #region IDockingControl members

        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            esrtTableControl.EarSide = earSide;
            esrtGraphControl.EarSide = earSide;

            ContextMenuStrip = contextMenuStrip1;

            ShowLeftMenuItem.Checked = (EarSide == EarSide.Left);
            ShowRightMenuItem.Checked = (EarSide == EarSide.Right);
            ShowSelectedMenuItem.Checked = (EarSide == EarSide.SelectedEar);

            // Each call appends another separator and another set of test items to the same menu.
            ContextMenuStrip.Items.Add(new ToolStripSeparator());

            // Evaluated once before the loop, so associating the first ESRT entry does not stop
            // the later ones from being associated too.
            bool initAsociated = AssociatedTests.Count == 0;

            int index = 0;
            // index counts every entry, not just ESRT ones, so Tag and MergeIndex are positions in
            // the full list: for [ESRT, other, ESRT] the items get tags 0 and 2 and MergeIndex 101
            // and 103.
            foreach (TestEntry testEntry in testes)
            {
                if (testEntry.testType == (DWTestType)testType)
                {
                    if (initAsociated)
                    {
                        AssociateWithTest(index);
                    }

                    ToolStripMenuItem menuItem = new ToolStripMenuItem($"{ImpCommon.Properties.Resources.StringShowFrom} {testEntry.testName}") { CheckOnClick = true, Checked = false };


                    if (AssociatedTestsContains(index))
                    {
                        menuItem.Checked = true;
                    }

                    menuItem.MergeIndex = 101 + index;
                    menuItem.Tag = index;
                    ContextMenuStrip.Items.Add(menuItem);

                    menuItem.Click += DWAssociateTest_Click;
                }
                index++;
            }
        }

        public void UnloadedByDisplayWizard()
        {
        }

        public IDockingControl Clone()
        {
            // earSide is set on the field, bypassing the property, so the clone's children keep
            // the logic manager's ear side until LoadedByDisplayWizard pushes the field to them;
            // the AssociatedTests list reference is shared, not copied.
            var control = new ESRTControl
            {
                earSide = earSide,
                AssociatedTests = AssociatedTests,
            };

            return control;
        }

        public void SettingsChanged()
        {
        }

        public void LoadProtocol(string selectedTestName)
        {
        }
        #endregion

        #region ISessionObserver members

        public void OnStartTest(int testIndex, int subIndex)
        {
            // Starts for other tests, or for tests not associated with this control, leave
            // runThisTest unchanged.
            if (currentTestIndex != testIndex)
            {
                return;
            }

            if (!AssociatedTests.Contains(testIndex))
            {
                return;
            }


            runThisTest = true;
            CurrentTestIndex = testIndex;

            esrtGraphControl.OnStartTest(testIndex, subIndex);
        }

        public void OnDataReady(int p)
        {
            if (!runThisTest)
                return;

            if (this.InvokeRequired)
            {
                // Re-enters this method on the UI thread, where the runThisTest check runs again
                // before the graph is touched.
                this.BeginInvoke((MethodInvoker)(() => OnDataReady(p)));
            }
            else
            {
                esrtGraphControl.OnDataReady(p);
            }

        }

        public void OnTestDone(int testIndex, int subIndex)
        {
        }

        public void OnSubTestDone(int testIndex)
        {
        }

        public void OnSubTestStart(int testIndex, int subIndex)
        {
            // Forwarded without the index and association checks that OnStartTest applies.
            esrtGraphControl.OnSubStartTest(testIndex, subIndex);
        }

        public void OnTestChange(int testIndex)
        {
            esrtGraphControl.ReloadMarkers();
            esrtTableControl.ReloadMarkers();
        }

        public void OnSettingsChanged(int testIndex, int subIndex)
        {
            esrtGraphControl.LoadSettings();
        }

        public void InitializeUsercontrol()
        {
            // Resetting to -1 first ensures Activate(-1) is not skipped; unless -1 is associated,
            // the first associated test becomes current.
            CurrentTestIndex = -1;
            Activate(-1);
        }

        public void OnClose()
        {
        }
        #endregion

        #region ISettingObserver members
        public void OnChangeSelectedEar(EarSide side)
        {
            EarSide = side;
        }
        #endregion

        #region ControlTransferInterface Members
        public void Activate(int testIndex)
        {
            if (currentTestIndex == testIndex && currentTestIndex != -1)
            {
                return;
            }

            // With AssociatedTests [2, 5], Activate(3) shows test 2 and Activate(5) shows test 5;
            // an empty list makes the indexer throw.
            CurrentTestIndex = !AssociatedTests.Contains(testIndex) ? AssociatedTests[0] : testIndex;

            // The cast throws InvalidCastException if the settings stored for this index are not
            // ESRTSettings.
            ESRTSettings settings = (ESRTSettings)LogicManager.Instance().GetTestSettings(CurrentTestIndex);

            panelWithHeadline.Heading = $"{ImpCommon.Properties.Resources.StringESTRTest} {string.Format(ImpCommon.Properties.Resources.XHz, settings.ProbetoneFrequency)}";

            // Markers can be edited in every view state except the pressure test.
            bool isEdit = LogicManager.Instance().ViewState != TitanViewState.Pressure_Test;
            esrtGraphControl.IsEditable = isEdit;
            esrtGraphControl.Activate(CurrentTestIndex);

            esrtTableControl.IsEditable = isEdit;
            esrtTableControl.Activate();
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

        public void SetTestIndex(int testIndex)
        {
            // Only the index changes here; the heading and editability are refreshed only by
            // Activate.
            if (TestDataManager.Instance().GetTestData(testIndex).TestType == TestType.ESRT && AssociatedTestsContains(testIndex))
            {
                CurrentTestIndex = testIndex;
            }
        }

        public void SendMessageToControls(object obj)
        {
        }

        public void ShowWarning(int subIndex, string text, int level)
        {
        }

        public void ClearControl(int testIndex, int subIndex)
        {
            esrtGraphControl.Clear();
        }

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
        }

        public void ResetSettings()
        {
        }
        public void SetControlSettings(ControlSettings settings)
        {
            ESRTControlSettings esrtControlSettings = (ESRTControlSettings)settings;

            selectedEar = LogicManager.Instance().Earside;

            // showLeft takes priority over showRight, and when neither is set the selected ear is
            // used; showSelected is not read.
            if (esrtControlSettings.showLeft)
            {
                EarSide = EarSide.Left;
            }
            else if (esrtControlSettings.showRight)
            {
                EarSide = EarSide.Right;
            }
            else
            {
                EarSide = EarSide.SelectedEar;
            }

            // The list from the settings object is stored by reference, so later changes to either
            // one are seen by both.
            AssociatedTests = esrtControlSettings.AssociatedTests;
        }

        public ControlSettings GetControlSettings()
        {
            // An EarSide of None writes all three flags false, which SetControlSettings reads back
            // as SelectedEar.
            ESRTControlSettings settings = new ESRTControlSettings()
            {
                showLeft = EarSide == EarSide.Left,
                showRight = EarSide == EarSide.Right,
                showSelected = EarSide == EarSide.SelectedEar,
                AssociatedTests = AssociatedTests
            };

            return settings;
        }

        public UserControl Create()
        {
            return new ESRTControl();
        }

        public DockStyle GetDockStyle()
        {
            return this.Dock;
        }

        public System.Drawing.Size GetDefaultSize()
        {
            return new System.Drawing.Size(50, 50);
        }
        #endregion        
    }
}
