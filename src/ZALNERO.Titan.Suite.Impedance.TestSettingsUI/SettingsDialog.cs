/*
 * Builds one list-view entry and one setup control for each test in the protocol's test list,
 * keeping list index, test index and control index aligned. Selecting an entry swaps that test's
 * control into the right-hand panel. Change events from the controls set a dirty flag and enable
 * the buttons. Apply and OK first reject blank names and invalid controls, then let every control
 * save itself; OK also closes the dialog. A hardware-unique setup state makes the controls and the
 * general protocol-settings dialog read-only.
 */
using ZALNERO.Common;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ImpCommon;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.TestSettingsUI.WBT;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Provides a dialog-controller for the suite´s settings-module. That is,
    /// the SettingsDialog hosts a list with the different tests that have a
    /// corresponding acoustical settings, given by the test types. Through interaction
    /// of the user with the list-elements, each test-module is assigned a so-called
    /// user-control, which presents the corresponding UI to edit those settings.
    /// </summary>
    public class SettingsDialog : ZALNERO.Common.UI.GradientForm
    {
        #region Privates

        /// <summary>
        /// Indicates whether the current user-settings have been altered. Essentially,
        /// in this case apply-button may be enabled and the changes make become loaded
        /// as a new protocol.
        /// </summary>
        private bool settingsChanged;
        /// <summary>
        /// List of the current test-settings
        /// </summary>
        private readonly List<TestSettings> listTestSetup;
        /// <summary>
        /// The setup-state for the connected hardware equipment
        /// </summary>
        private readonly TitanSetupState setupState;
        /// <summary>
        /// List of platform-dependent user-controls associated with each
        /// of the test-modules in the suite.
        /// </summary>
        private readonly List<UserControl> controlList = new List<UserControl>();
        /// <summary>
        /// Temporary store for the last user-control
        /// </summary>
        private UserControl lastSettingsUserControl;
        /// <summary>
        /// Index of the list-item which was last selected
        /// </summary>
        private int lastSelectedIndex = -1;
        /// <summary>
        /// The current protocol settings of the suite.
        /// </summary>
        private readonly ProtocolSettings protocolSettings;

        #endregion

        #region Ctor
        /// <summary>
        /// Ctor only for design purposes
        /// </summary>
        public SettingsDialog()
        {
            // Designer-only path: listTestSetup, setupState and protocolSettings stay null and
            // controlList stays empty.
            InitializeComponent();
        }

        /// <summary>
        /// Window Constructor
        /// </summary>
        /// <param name="settings">Test setup to be configured</param>
        /// <param name="startupIndex">Defines the setup item wich starts selected</param>
        /// <param name="setupstate">States if the setup forms create from hardware configuration
        /// has unique settings</param>
        /// <param name="isTemporaryDialogBox">States the use of this dialog box.</param>
        public SettingsDialog(ref ProtocolSettings settings, int startupIndex, TitanSetupState setupstate, bool isTemporaryDialogBox)
        {
            InitializeComponent();
            protocolSettings = settings;
            // listTestSetup is the same list instance as settings.TestsList, not a copy.
            listTestSetup = settings.TestsList;
            setupState = setupstate;
            // Must follow InitializeComponent because it fills testListView; afterwards item i,
            // listTestSetup[i] and controlList[i] all describe the same test.
            InitializeUserControlList();
            if ( 0 < testListView.Items.Count)
            {
                // Selecting the item raises SelectedIndexChanged, which shows that test's control.
                // startupIndex must lie in 0..Count-1, e.g. 0..4 for five tests.
                testListView.Items[startupIndex].Selected = true;
            }
            lastSelectedIndex = startupIndex;
            if (!isTemporaryDialogBox)
            {
                Text = global::ImpCommon.Properties.Resources.str_testSetup;
            }
            else
            {
                Text = global::ImpCommon.Properties.Resources.str_tmpSetup;
                // In temporary mode OK starts disabled until TestPropertyChanged or a confirmed
                // protocol-settings dialog enables it.
                buttonOK.Enabled = false;
            }
            // Each control now has two handlers on its change event: OnSettingsChanged, attached
            // while building the list, and TestPropertyChanged here; only the latter enables OK.
            foreach (SetupFormInterface settingsControl in controlList)
            {
                settingsControl.TestPropertyChangedEvent += TestPropertyChanged;
                if (setupState == TitanSetupState.HW_SETUP_UNIQUE)
                {
                    // HW_SETUP_UNIQUE locks every test control; buttonProtocolSettings_Click
                    // applies the same state to the general settings dialog.
                    settingsControl.SetReadOnly(true);
                }
            }
            // Overwrites the captions that ApplyResources set in InitializeComponent with strings
            // from the shared resource classes.
            UpdateResources();
        }

        /// <summary>
        /// Updates strings on all controls
        /// </summary>
        private void UpdateResources()
        {
            buttonProtocolSettings.Text = global::ImpCommon.Properties.Resources.StringProtocolSettings;
            buttonOK.Text = SuiteCommon.SuiteResources.Properties.Resources.OkButton;
            buttonCancel.Text = SuiteCommon.SuiteResources.Properties.Resources.CancelButton;
            buttonApply.Text = SuiteCommon.SuiteResources.Properties.Resources.ApplyButton;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Defines the title / header of the window. Hidden by the inheritance structure.
        /// </summary>
        public sealed override String Text
        {
            // Plain forwarding to the base form; because the override is sealed, the constructor's
            // assignments cannot reach an override in a subclass.
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        private void TestPropertyChanged(object sender, EventArgs e)
        {
            // Marks the dialog dirty and enables both Apply and OK, unlike OnSettingsChanged,
            // which enables only Apply.
            settingsChanged = true;
            buttonApply.Enabled = true;
            buttonOK.Enabled = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Makes the current user-options for each test-module to be persistent.
        /// </summary>
        private void Save()
        {
            // Persistence is left to each control, in list order; no validation happens here, so
            // both callers run TestContainesEmptyNames and TestIsValid first.
            foreach (SetupFormInterface setupControl in controlList)
            {
                setupControl.Save();
            }
        }

        /// <summary>
        /// For each test-module, the corresponding user-control is loaded. If they
        /// are known, typed user-controls are configured, otherwise simply blank
        /// user-controls are assigned to an associated test-type.
        /// </summary>
        private void InitializeUserControlList()
        {
            // count is the position of the current setting, so listTestSetup[count] is the same
            // object as setting and controlList[count] is the control just added.
            int count = 0;
            controlList.Clear();
            foreach (TestSettings setting in listTestSetup)
            {
                ListViewItem item = new ListViewItem(setting.TestName)
                {
                    Tag = setting
                };
                testListView.Items.Add(item);
                // Every branch adds exactly one control, which keeps list items and controls
                // aligned. ASCENDING_REFLEX and MICROPHONE_REFLEX share ReflexSetupControl, and
                // ETF maps to ESRTSetupControl.
                switch (setting.Testtype)
                {
                    case TestType.TYMPANOMETRY:
                        {
                            controlList.Add(new TympanometrySetupControl(listTestSetup[count]));
                            break;
                        }
                    case TestType.ASCENDING_REFLEX:
                        {
                            controlList.Add(new ReflexSetupControl(listTestSetup[count]));
                            break;
                        }

                    case TestType.MICROPHONE_REFLEX:
                        {
                            controlList.Add(new ReflexSetupControl(listTestSetup[count]));
                            break;
                        }
                    case TestType.REFLEX_DECAY:
                        {
                            controlList.Add(new ReflexDecaySetupControl(listTestSetup[count]));
                            break;
                        }
                    case TestType.REFLEX_LATENCY:
                        {
                            controlList.Add(new ReflexLatencySetupControl(listTestSetup[count]));
                            break;
                        }

                    case TestType.ETF1:
                        {
                            controlList.Add(new ETF1SetupControl(listTestSetup[count]));
                            break;
                        }

                    case TestType.ETF2:
                        {
                            controlList.Add(new ETF2SetupControl(listTestSetup[count]));
                            break;
                        }

                    case TestType.ETF3:
                        {
                            controlList.Add(new ETF3SetupControl(listTestSetup[count]));
                            break;
                        }
                    case TestType.ETF:
                        {
                            controlList.Add(new ESRTSetupControl(listTestSetup[count]));
                            break;
                        }

                    case TestType.SWEPT_PROBE_TONE:
                        {
                            controlList.Add(new SweptProbeToneSetupControl(listTestSetup[count]));
                            break;
                        }
                    case TestType.PAUSE:
                        {
                            controlList.Add(new PauseSetupControl(listTestSetup[count]));
                            break;
                        }
                    case TestType.WIDEBAND_TYMPANOMETRY:
                        {
                            // Only this control receives the dialog itself as a second constructor
                            // argument.
                            controlList.Add(new WideBandTympanometrySetupControl2(listTestSetup[count], this));
                            break;
                        }

                    case TestType.WIDEBAND_ABSORBANCE:
                        {
                            controlList.Add(new WideBandAbsorbanceSetupControl(listTestSetup[count]));
                            break;
                        }

                    case TestType.WIDEBAND_REFLEX:
                        {
                            controlList.Add(new WideBandReflexSetupControl(listTestSetup[count]));
                            break;
                        }

                    default:
                        {
                            // Test types without a known editor get a blank IaUserControl, so
                            // their list item still has a control at the same index.
                            controlList.Add(new ZALNERO.Common.UI.IaUserControl());// not implemented tests
                            break;
                        }
                }
                // The handler is attached while layout is suspended. The resume uses count - 1
                // because count has already moved on to the next test.
                controlList[count].SuspendLayout();
                (controlList[count] as SetupFormInterface).TestPropertyChangedEvent += OnSettingsChanged;
                count++;
                controlList[count - 1].ResumeLayout();
            }
            // Scrolling is turned on only above 25 tests: 25 tests leave Scrollable false, as the
            // designer sets it, while 26 set it true.
            testListView.Scrollable = listTestSetup.Count > 25;
        }

        /// <summary>
        /// Called when a value in a control displayed in the right part of the
        /// window has changed. This event is bubbled through all contole hosted
        /// by the dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSettingsChanged(object sender, EventArgs e)
        {
            // Enables only Apply; OK is enabled by TestPropertyChanged, which is attached to the
            // same event.
            settingsChanged = true;
            buttonApply.Enabled = true;
        }

        #endregion

        #region Events

        #region Control-Events

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Blank names are checked before control validity. Either failure shows a message and
            // returns without saving or changing the dirty flag.
            if (TestContainesEmptyNames())
            {
                ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.StringEnterName,
                                           MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (!TestIsValid())
            {
                ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.String_InvalidTest,
                                           MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // After a successful save the dirty flag clears and Apply disables, while OK keeps its
            // current state.
            Save();
            settingsChanged = false;
            buttonApply.Enabled = false;
            int index = 0;
            // Relabels each item from TestName, relying on one item per setting in the same order.
            // For example, 3 tests end with index 3 and redraw items 0 to 2.
            foreach (TestSettings testSetting in listTestSetup)
            {
                testListView.Items[index].Text = testSetting.TestName;
                index++;
            }
            // Skips the redraw for an empty list, where index - 1 would be -1.
            if (index > 0)
            {
                testListView.RedrawItems(0, index - 1, false);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Confirmation is asked only when unsaved changes exist; after an Apply the flag is
            // clear, so Cancel closes without a prompt. Answering No keeps the dialog open.
            if (settingsChanged && (DialogResult.No == ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.str_AreYouSureCancel,
                                              MessageBoxButtons.YesNo, MessageBoxIcon.Question)))
            {
                return;
            }
            // Assigning DialogResult closes the modal dialog.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs the same checks as Apply, but on success saves and closes with OK instead of
        /// staying open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (TestContainesEmptyNames())
            {
                ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.StringEnterName,
                                           MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (!TestIsValid())
            {
                ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.String_InvalidTest,
                                           MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Save();
            DialogResult = DialogResult.OK;
        }

        #endregion

        /// <summary>
        /// Checks the given tests for the presence of an empty name. If a test
        /// has no name (i.e. is a zero-length string), the test is considered
        /// as invalid.
        /// </summary>
        /// <returns></returns>
        private bool TestContainesEmptyNames()
        {
            // Without protocolSettings, as after the designer constructor, the check always
            // passes.
            if (protocolSettings == null)
            {
                return false;
            }
            // Reads the visible item texts, which NameChanged keeps in step with edits, rather
            // than TestSettings. Trim makes a name of only spaces count as empty.
            foreach (object item in testListView.Items)
            {
                if (((ListViewItem)item).Text.Trim().Length == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// By cascading through all settings-pages associated with a test-type,
        /// the settings are checked whether the parameters are rational.
        /// </summary>
        /// <returns>true if value in the settings-page for test test are ok, else false</returns>
        private bool TestIsValid()
        {
            // Stops at the first control whose IsValid is false; an empty control list counts as
            // valid.
            foreach (UserControl settingsControl in controlList)
            {
                if(!(settingsControl as SetupFormInterface).IsValid())
                {
                    return false;
                }
            }
            return true;
        }

        private void SettingsDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void testsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selected;
            // An event with no selection is ignored, such as the intermediate deselection while
            // switching items, so the current control stays shown.
            if (testListView.SelectedIndices.Count == 0)
            {
                return;
            }
            selected = testListView.SelectedIndices[0];
            // The previous control is removed and its NameChanged handler detached, so only the
            // displayed control can rename a list item.
            if (lastSettingsUserControl != null)
            {
                lastSettingsUserControl.SuspendLayout();
                panel1.Controls.Remove(lastSettingsUserControl);
                (lastSettingsUserControl as SetupFormInterface).NameChanged -= new NameChangedDelegate(NameChanged);
            }
            // The control is shown undocked at the panel origin, keeping its own size inside
            // panel1.
            controlList[selected].Dock = DockStyle.None;
            controlList[selected].Location = new Point(0, 0);
            panel1.Controls.Add(controlList[selected]);
            (controlList[selected] as SetupFormInterface).NameChanged += new NameChangedDelegate(NameChanged);
            lastSettingsUserControl = controlList[selected];
            
            // NameChanged relies on this index to find the list item to rename.
            lastSelectedIndex = selected;
            // The general protocol-settings button is disabled for ETF, WIDEBAND_TYMPANOMETRY and
            // WIDEBAND_ABSORBANCE tests and enabled for every other type.
            buttonProtocolSettings.Enabled = (testListView.Items[selected].Index == selected) &&
                                                (listTestSetup[selected].Testtype != TestType.ETF)&&(listTestSetup[selected].Testtype != TestType.WIDEBAND_TYMPANOMETRY)&&
                                                (listTestSetup[selected].Testtype != TestType.WIDEBAND_ABSORBANCE);
            // Resumes layout on the control at position 2 of panel1.Controls, so panel1 must hold
            // at least three controls here.
            panel1.Controls[2].ResumeLayout();
        }

        private void NameChanged(string name)
        {
            // Writes to the item at lastSelectedIndex, which matches the sender because only the
            // displayed control is subscribed.
            testListView.Items[lastSelectedIndex].Text = name;
        }

        #endregion

        private void SettingsDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape goes through the same confirmation as the Cancel button; KeyPreview, set in
            // InitializeComponent, lets the form see the key before child controls. The null
            // arguments are unused by buttonCancel_Click.
            if (e.KeyCode == Keys.Escape)
            {
                buttonCancel_Click(null, null);
            }
        }

        /// <summary>
        /// Returns the live control list, not a copy, indexed by test position.
        /// </summary>
        public List<UserControl> ControlList
        {
            get { return controlList; }
        }

        private void buttonProtocolSettings_Click(object sender, EventArgs e)
        {
            // A mouse click with a button other than left is ignored; keyboard activation and null
            // arguments pass through.
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs))
                {
                    if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    {
                        return;
                    }
                }
            }
            // The general dialog receives the same ProtocolSettings reference this dialog holds.
            // Only an OK result marks the dialog dirty and enables Apply and OK.
            GeneralProtocolSettings generalSettingsDialog = new GeneralProtocolSettings(protocolSettings);
            if (setupState == TitanSetupState.HW_SETUP_UNIQUE)
            {
                generalSettingsDialog.SetReadOnly();
            }
            if (generalSettingsDialog.ShowDialog() == DialogResult.OK)
            {
                settingsChanged = true;
                buttonApply.Enabled = true;
                buttonOK.Enabled = true;
            }
           
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Owns the two ImageLists, which Dispose releases through this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ZALNERO.Common.UI.Button buttonOK;
        private ZALNERO.Common.UI.Button buttonCancel;
        private ZALNERO.Common.UI.Button buttonApply;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.MenuGroupBox menuGroupBox2;
        private ImageList TestTypeImages;
        /// <summary>
        /// Left column: one item per test, in the order of listTestSetup.
        /// </summary>
        private ZALNERO.Common.UI.ListView testListView;
        private ColumnHeader columnHeader1;
        private ImageList imageList1;
        /// <summary>
        /// Right column: hosts the control of the currently selected test.
        /// </summary>
        private ZALNERO.Common.UI.ScrollPanel panel1;
        private ZALNERO.Common.UI.Button buttonProtocolSettings;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the container is disposed explicitly; base.Dispose handles the form's child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the test list sits in a group box in column 0 of tableLayoutPanel1 and
        /// panel1 in column 1; the captions applied here are later replaced by UpdateResources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog));
            this.buttonOK = new ZALNERO.Common.UI.Button();
            this.buttonCancel = new ZALNERO.Common.UI.Button();
            this.buttonApply = new ZALNERO.Common.UI.Button();
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.menuGroupBox2 = new ZALNERO.Common.UI.MenuGroupBox();
            this.testListView = new ZALNERO.Common.UI.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.TestTypeImages = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new ZALNERO.Common.UI.ScrollPanel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.buttonProtocolSettings = new ZALNERO.Common.UI.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.menuGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.menuGroupBox2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // menuGroupBox2
            // 
            this.menuGroupBox2.CanToggle = false;
            this.menuGroupBox2.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox2.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.None;
            this.menuGroupBox2.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.Gradient;
            this.menuGroupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox2.Controls.Add(this.testListView);
            resources.ApplyResources(this.menuGroupBox2, "menuGroupBox2");
            this.menuGroupBox2.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox2.HideControlsInCaption = false;
            this.menuGroupBox2.Name = "menuGroupBox2";
            this.menuGroupBox2.RoundedCorners = ZALNERO.Common.UI.Corners.All;
            // 
            // testListView
            // 
            this.testListView.BackColor = System.Drawing.SystemColors.Window;
            this.testListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.testListView.CausesValidation = false;
            this.testListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            resources.ApplyResources(this.testListView, "testListView");
            this.testListView.HideSelection = false;
            this.testListView.Name = "testListView";
            this.testListView.Scrollable = false;
            this.testListView.ShowGroups = false;
            this.testListView.SmallImageList = this.TestTypeImages;
            this.testListView.UseCompatibleStateImageBehavior = false;
            this.testListView.SelectedIndexChanged += new System.EventHandler(this.testsListView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // TestTypeImages
            // 
            this.TestTypeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TestTypeImages.ImageStream")));
            this.TestTypeImages.TransparentColor = System.Drawing.Color.Transparent;
            this.TestTypeImages.Images.SetKeyName(0, "dsl_logo.bmp");
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.ScrollPaintType = ZALNERO.Common.UI.HScrollBar.PaintTypes.Default;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            this.imageList1.Images.SetKeyName(7, "");
            this.imageList1.Images.SetKeyName(8, "");
            // 
            // buttonProtocolSettings
            // 
            this.buttonProtocolSettings.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonProtocolSettings, "buttonProtocolSettings");
            this.buttonProtocolSettings.Name = "buttonProtocolSettings";
            this.buttonProtocolSettings.Click += new System.EventHandler(this.buttonProtocolSettings_Click);
            // 
            // SettingsDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonProtocolSettings);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonApply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingsDialog_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SettingsDialog_KeyDown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.menuGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
