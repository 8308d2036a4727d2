/*
 * Builds one TEOAEControl per test in a ProtocolSettings, lists the test names in a list view and
 * shows the selected test's control in the right-hand panel. Each control reports edits through
 * onPropertyChanged, which marks the dialog dirty and enables OK only while every control is
 * valid, and through onProtocolNameChanged, which renames the selected list item. OK closes with
 * DialogResult.OK once the controls accept it, while Cancel clears IsDirty first. The handheld
 * checkbox pushes its state to every control, and refuses to stay checked if any control is not
 * compatible.
 */
namespace ZALNERO.TEOAE.TESettingsUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Linq;
    using System.Resources;
    using ZALNERO.Common.UI;
    using ZALNERO.SuiteCommon.SuiteResources;
    using ZALNERO.TEOAE.TECommon;
    using ZALNERO.TEOAE.TETestData;
    using ZALNERO.TEOAE.TELogic;
    using ListView = ZALNERO.Common.UI.ListView;
    using ListViewItem = System.Windows.Forms.ListViewItem;

    public class SettingsDialog : GradientForm
    {
        #region Private Methods

        /// <summary>
        /// Called from the constructor right after InitializeComponent, so these captions replace
        /// the designer-applied resource texts; the constructor may then overwrite Text again for
        /// temporary settings.
        /// </summary>
        private void UpdateResources()
        {
            // set up form
            Text = SuiteCommon.SuiteResources.Properties.Resources.TestSetupDialogHeader;

            // set standard buttons
            buttonOK.Text = Common.UI.Properties.Resources.Ok;
            buttonCancel.Text = Common.UI.Properties.Resources.Cancel;

            // set "handheld compatible" checkbox
            checkBoxHHU.Text = TECommon.Properties.Resources.CheckBoxHandHeldCompatibleProtocol;
        }

        #endregion

        #region Event Handlers

        private void testListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returning here leaves the current control in the panel while nothing is selected.
            if (testListView.SelectedItems.Count <= 0)
            {
                return;
            }

            this.SuspendLayout();

            // remove previous control from panel
            if (lastSelectedControl != null)
            {
                this.panel1.Controls.Remove(this.lastSelectedControl);
            }

            // The list item index matches controlList because the constructor adds each item and
            // its control in the same order.
            int index = this.testListView.SelectedIndices[0];
            this.lastSelectedControl = controlList[index];

            this.lastSelectedControl.Dock = DockStyle.None;
            this.lastSelectedControl.Location = new Point(0, 0);

            this.panel1.Controls.Add(lastSelectedControl);

            this.ResumeLayout();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Mouse clicks with any button other than left are ignored; other event args, such as
            // keyboard activation or null, pass through.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            // Any stops at the first control whose OnOK returns false, so later controls are not
            // asked and the dialog stays open. With no controls the dialog closes with OK.
            if (!this.controlList.Any(x => !x.OnOK()))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            // Cleared so the caller sees no pending change after a cancel, even if controls raised
            // property changes.
            IsDirty = false;

            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void checkBoxHHU_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxHHU.Checked)
            {
                // Unchecking the box below raises this handler again with Checked false, which
                // then pushes false to every control.
                if (this.controlList.Any(x => !x.IsHHUCompatible))
                {
                    TEMessageBox.Show(this, TECommon.Properties.Resources.String_TooManyBands + TEConstants.HHUBandLimit.ToString() + " )", MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);

                    this.checkBoxHHU.Checked = false;
                    return;
                }
            }

            foreach (TEOAEControl control in this.controlList)
            {
                ((global::TESettingsUI.TestControlInterface)control).IsHHUCompatible = this.checkBoxHHU.Checked;
            }
        }

        private void control_onPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // All is true for an empty list, so with no tests any property change would enable OK.
            IsDirty = true;
            // update enable/disable ok button feature according all controls are valid or not
            buttonOK.Enabled = this.controlList.All(x => x.IsValid);
        }

        private void control_onProtocolNameChanged(string name)
        {
            // Assumes the control that raised the rename is the one currently shown, which is the
            // selected item.
            if (testListView.SelectedIndices.Count > 0)
            {
                testListView.Items[testListView.SelectedIndices[0]].Text = name;
            }
        }

        /// <summary>
        /// Member variable isDirty stores the user actions. True if user made any change to the settings, false if not 
        /// form closed by ok or cancel clicks
        /// </summary>
        public bool IsDirty { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sealing Text means the constructor's assignments to it cannot reach an override in a
        /// derived class.
        /// </summary>
        public sealed override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        private void SettingsDialog_Load(object sender, EventArgs e)
        {
        }

        #endregion

        private Control lastSelectedControl;
        private readonly List<TEOAEControl> controlList = new List<TEOAEControl>();

        public SettingsDialog(ProtocolSettings ps, TestManager testManager, int selectedIndex, bool hasPressure, bool hasEclipseSupport)
        {
            IsDirty = false;

            InitializeComponent();
            UpdateResources();

            // Temporary settings get their own title and are made editable.
            if (ps.Temporary == true) // temporary settings
            {
                Text = TECommon.Properties.Resources.String_TemporarySettings;
                ps.ReadOnly = false;
            }

            // disable mod history settings for historic tests
            if (testManager.IsHistoric)
            {
                ps.isReadOnly = true;
            }

            // The checkbox is editable only when the settings are not read-only, and shown only
            // when pressure is available.
            this.checkBoxHHU.Enabled = !ps.ReadOnly;
            this.checkBoxHHU.Visible = hasPressure;

            // initially disable OK button, until all is set
            this.buttonOK.Enabled = false;

            testListView.Items.Clear();

            // for every protocol available insert TestInfo
            foreach (TestSettings testsetting in ps.Tests)
            {
                testListView.Items.Add(new ListViewItem(testsetting.Name));

                // Each control gets the read-only state, the pressure flag, whether the MultiBand
                // license is held and the eclipse support flag.
                TEOAEControl control = new TEOAEControl(testsetting, ps.ReadOnly, hasPressure, testManager.HasLicense(LicenseType.MultiBand), hasEclipseSupport);

                control.onProtocolNameChanged += control_onProtocolNameChanged;
                control.onPropertyChanged += this.control_onPropertyChanged;

                controlList.Add(control);
            }

            // Init common settings
            this.checkBoxHHU.Checked = ps.IsHHUCompatible;

            // select test if any index provided
            if (selectedIndex >= 0 && selectedIndex < this.testListView.Items.Count)
            {
                // Select the right item
                this.testListView.Items[selectedIndex].Selected = true;
            }
        }

        /// <summary>
        /// The argument is passed straight to Enabled, so true enables OK and false disables it.
        /// </summary>
        public void disableButtonOk(bool enabled)
        {
            this.buttonOK.Enabled = enabled;
        }

        #region Dispose and Windows related methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the image lists created in InitializeComponent.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// ApplyResources fills sizes, positions and texts from the form's resource file;
        /// UpdateResources later replaces some of those texts.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog));
            this.buttonOK = new ZALNERO.Common.UI.Button();
            this.buttonCancel = new ZALNERO.Common.UI.Button();
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.menuGroupBox2 = new ZALNERO.Common.UI.MenuGroupBox();
            this.buttonCommonSettings = new ZALNERO.Common.UI.Button();
            this.testListView = new ZALNERO.Common.UI.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.TestTypeImages = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new ZALNERO.Common.UI.ScrollPanel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.checkBoxHHU = new ZALNERO.Common.UI.CheckBox();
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
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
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
            this.menuGroupBox2.AllowDrop = true;
            this.menuGroupBox2.CanToggle = false;
            this.menuGroupBox2.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox2.CaptionFormatFlag = 0;
            this.menuGroupBox2.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.Silver;
            this.menuGroupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox2.Controls.Add(this.buttonCommonSettings);
            this.menuGroupBox2.Controls.Add(this.testListView);
            resources.ApplyResources(this.menuGroupBox2, "menuGroupBox2");
            this.menuGroupBox2.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox2.HideControlsInCaption = false;
            this.menuGroupBox2.Name = "menuGroupBox2";
            this.menuGroupBox2.RoundedCorners = ZALNERO.Common.UI.Corners.TopLeft;
            // 
            // buttonCommonSettings
            // 
            resources.ApplyResources(this.buttonCommonSettings, "buttonCommonSettings");
            this.buttonCommonSettings.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCommonSettings.Name = "buttonCommonSettings";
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
            this.testListView.MultiSelect = false;
            this.testListView.Name = "testListView";
            this.testListView.Scrollable = false;
            this.testListView.ShowGroups = false;
            this.testListView.SmallImageList = this.TestTypeImages;
            this.testListView.UseCompatibleStateImageBehavior = false;
            this.testListView.SelectedIndexChanged += new System.EventHandler(this.testListView_SelectedIndexChanged);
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
            this.panel1.ScrollPaintType = ZALNERO.Common.UI.HScrollBar.PaintTypes.Mixed;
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
            // checkBoxHHU
            // 
            resources.ApplyResources(this.checkBoxHHU, "checkBoxHHU");
            this.checkBoxHHU.ForeColor = System.Drawing.Color.White;
            this.checkBoxHHU.Name = "checkBoxHHU";
            this.checkBoxHHU.UseVisualStyleBackColor = true;
            this.checkBoxHHU.CheckedChanged += new System.EventHandler(this.checkBoxHHU_CheckedChanged);
            // 
            // SettingsDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.checkBoxHHU);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SettingsDialog_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.menuGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private Common.UI.Button buttonOK;
        private Common.UI.Button buttonCancel;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.MenuGroupBox menuGroupBox2;
        private ImageList TestTypeImages;
        private ListView testListView;
        private ColumnHeader columnHeader1;
        private ImageList imageList1;
        private ScrollPanel panel1;
        private ZALNERO.Common.UI.Button buttonCommonSettings;
        private ZALNERO.Common.UI.CheckBox checkBoxHHU;

        #endregion
    }
}
