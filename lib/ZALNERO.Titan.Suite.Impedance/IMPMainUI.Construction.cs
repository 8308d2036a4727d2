/*
 * Builds the impedance screen's controls in code and connects the screen to the module's shared
 * instances. The constructor stores the configuration, points the absorbance norm data at the
 * settings path, and takes the licence holder, logic manager, settings holder and test observer
 * instances. It then resets its lists and flags, builds the controls, and subscribes to
 * age-category changes, settings, messages and sessions. Messages from the logic are moved to the
 * UI thread and then traced or shown in a message box by priority.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ImpCommon;
using ImpCommon.NormData;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.License;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.TestsSettings;
using SuiteImages = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance
{
    /// <summary>
    /// The impedance module's screen as the suite makes it (TitanConfiguration.ModuleCreator):
    /// the module's logic, settings and licences, and the screen's controls. Left: the protocol
    /// and session choice, the auto/manual choice with the manual panel of the selected test, the
    /// protocol's test buttons, the probe status and instrument, the start, save, print, report
    /// and exit buttons; right: the views of the selected test (or the combined view); a menu
    /// above.
    /// </summary>
    public partial class IMPMainUI
    {
        /// <summary>The width of the screen's left column: the manual panels (ManualSettings) are 250 wide.</summary>
        private const int LeftColumnWidth = 266;

        public IMPMainUI(ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces.IConfiguration config, ITestActionLogger logger)
        {
            configuration = config;
            // The absorbance norm data sheets: the module's NormData folder in the suite's settings folder.
            WBANormDataHolder.Instance().SetSettingsPath(config.SettingsPath);
            licenseHolder = LicenseHolder.Instance();
            // The lambda reads HasLicenseToExternalSync each time the checker calls it, not once
            // here.
            echoLicenseChecker = new EchoLicenseChecker(() => HasLicenseToExternalSync);
            logicManager = LogicManager.Instance();
            settingsHolder = ProtocolSettingsHolder.Instance();
            testObs = TestObserver.Instance;
            manualControlList = new List<UserControl>();
            testViews = new List<TestView>();
            observerList = new List<UserControl>();
            firstCombinedStart = true;
            firstUpdate = true;
            canBeDeactivated = true;
            // Both indexes start at -1, a value no list position takes.
            currentSettingsIndex = -1;
            testIndex = -1;

            // Must run before UpdateResources and the tooltip lines below, which use the controls
            // it creates.
            InitializeComponent();
            UpdateResources();
            // The single view until a protocol is loaded (no test's panel to show yet).
            toolTip1.SetToolTip(viewButton, global::ImpCommon.Properties.Resources.str_Combined_view);
            viewButton.BackgroundImage = ZALNERO.Common.UI.Properties.Resources.combined_view_32x32;
            viewButton.Tag = "Single";
            // The suite's main control finds the module's logic in the screen's Tag.
            Tag = this;

            // A null logger skips adding the test manager.
            logger?.AddLogger(TestManager.Instance());
            // Subscriptions come after the controls exist, so a handler that fires at once finds
            // them.
            logicManager.AgeCategoryChanged += LogicManager_ageCategoryChanged;
            SettingObserver.Instance().Subscribe(this);
            MessageHandler.Instance().TitanMessagehandlerEvent += MessageHandler_TitanMessagehandlerEvent;
            Subscribe((ISessionObserver)this);
        }

        /// <summary>
        /// Shows the messages of the module's logic the tester must see (high priority and
        /// errors) in a message box; the others only go to the trace.
        /// </summary>
        private void MessageHandler_TitanMessagehandlerEvent(Error e)
        {
            // A message that arrives after the screen is disposed, or a null error, is dropped.
            if (IsDisposed || e == null)
            {
                return;
            }

            if (InvokeRequired)
            {
                // BeginInvoke posts the same handler to the UI thread and returns without waiting,
                // so the calling thread is not blocked.
                BeginInvoke(new TitanErrorhandler(MessageHandler_TitanMessagehandlerEvent), e);
                return;
            }

            // The text comes from messageString, else the exception's message, else the
            // unknown-error text with the code appended. With no message, no exception and code
            // 12, that gives the unknown-error text followed by " 12".
            string text = !string.IsNullOrEmpty(e.messageString)
                ? e.messageString
                : e.exception?.Message ?? global::ImpCommon.Properties.Resources.str_Unknow_Error + " " + e.errorCode;
            // Priorities are compared as integers; anything below High only goes to the trace.
            if ((int)e.messagePriority < (int)MessagePriority.High)
            {
                System.Diagnostics.Trace.WriteLine("Impedance: " + text);
                return;
            }

            ImpConstants.IMPMessageBox(this, text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();

            // The menu: Menu (setup entries, language, simulation mode), Print, Edit, Help.
            menuStrip1 = new MenuStrip { Dock = DockStyle.Top };
            menuToolStripMenuItem = new ToolStripMenuItem();
            setupToolStripMenuItem1 = new ToolStripMenuItem();
            testSetupToolStripMenuItem = new ToolStripMenuItem();
            temporarySetupToolStripMenuItem1 = new ToolStripMenuItem();
            showHideProtocolsMenuItem1 = new ToolStripMenuItem();
            generalSetupToolStripMenuItem1 = new ToolStripMenuItem();
            absorbanceNormDataToolStripMenuItem = new ToolStripMenuItem();
            changePasswordToolStripMenuItem = new ToolStripMenuItem();
            unlockProtectionToolStripMenuItem = new ToolStripMenuItem();
            languageToolStripMenuItem = new ToolStripMenuItem();
            simulationModeToolStripMenuItem = new ToolStripMenuItem { CheckOnClick = true };
            printToolStripMenuItem1 = new ToolStripMenuItem();
            printToolStripMenuItem3 = new ToolStripMenuItem();
            printPreviewToolStripMenuItem2 = new ToolStripMenuItem();
            printlayoutToolStripMenuItem = new ToolStripMenuItem();
            editToolStripMenuItem1 = new ToolStripMenuItem();
            exportToolStripMenuItem1 = new ToolStripMenuItem();
            helpToolStripMenuItem = new ToolStripMenuItem();
            helpToolStripMenuItem1 = new ToolStripMenuItem();
            aboutToolStripMenuItem1 = new ToolStripMenuItem();
            operationManualToolStripMenuItem = new ToolStripMenuItem();
            viewToolStripMenuItem = new ToolStripMenuItem();
            leftToolStripMenuItem = new ToolStripMenuItem();
            rightToolStripMenuItem = new ToolStripMenuItem();
            modeToolStripMenuItem = new ToolStripMenuItem();
            aboutToolStripMenuItem = new ToolStripMenuItem();
            menuStripExtender1 = new ZALNERO.Common.UI.MenuStripExtender(components);
            setupToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[]
            {
                testSetupToolStripMenuItem, temporarySetupToolStripMenuItem1, showHideProtocolsMenuItem1, generalSetupToolStripMenuItem1,
                absorbanceNormDataToolStripMenuItem, changePasswordToolStripMenuItem, unlockProtectionToolStripMenuItem
            });
            menuToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { setupToolStripMenuItem1, languageToolStripMenuItem, simulationModeToolStripMenuItem });
            printToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] { printToolStripMenuItem3, printPreviewToolStripMenuItem2, printlayoutToolStripMenuItem });
            editToolStripMenuItem1.DropDownItems.Add(exportToolStripMenuItem1);
            helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { aboutToolStripMenuItem1, operationManualToolStripMenuItem });
            menuStrip1.Items.AddRange(new ToolStripItem[] { menuToolStripMenuItem, printToolStripMenuItem1, editToolStripMenuItem1, helpToolStripMenuItem });
            menuToolStripMenuItem.DropDownOpening += menuToolStripMenuItem_DropDownOpening;
            testSetupToolStripMenuItem.Click += testSetupToolStripMenuItem_Click;
            temporarySetupToolStripMenuItem1.Click += temporarySetupToolStripMenuItem1_Click;
            showHideProtocolsMenuItem1.Click += showHideProtocolsMenuItem1_Click;
            generalSetupToolStripMenuItem1.Click += generalSetupToolStripMenuItem1_Click_1;
            absorbanceNormDataToolStripMenuItem.Click += absorbanceNormDataToolStripMenuItem_Click;
            changePasswordToolStripMenuItem.Click += changePasswordToolStripMenuItem_Click;
            unlockProtectionToolStripMenuItem.Click += unlockProtectionToolStripMenuItem_Click;
            simulationModeToolStripMenuItem.Click += simulationModeToolStripMenuItem_Click;
            printToolStripMenuItem3.Click += printToolStripMenuItem3_Click;
            printPreviewToolStripMenuItem2.Click += printPreviewToolStripMenuItem2_Click;
            printlayoutToolStripMenuItem.Click += printlayoutToolStripMenuItem_Click;
            exportToolStripMenuItem1.Click += exportToolStripMenuItem1_Click;
            aboutToolStripMenuItem1.Click += aboutToolStripMenuItem1_Click;
            operationManualToolStripMenuItem.Click += operationManualToolStripMenuItem_Click;

            toolTip1 = new ZALNERO.Common.UI.ToolTip(components);

            // Protocol: the protocol list, the setup button and the view switch.
            grouper1 = NewGroup(global::ImpCommon.Properties.Resources.str_ToolTipProtocolList, 62);
            protocolComboBox = new ZALNERO.Common.UI.ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            protocolComboBox.SelectionChangeCommitted += protocolComboBox_SelectionChangeCommitted;
            iconButtonSetup = NewIconButton(SuiteImages.Setup_24x24, setupButton_Click);
            viewButton = new ZALNERO.Common.UI.RoundButton { Size = new Size(32, 32), Dock = DockStyle.Right, BackgroundImageLayout = ImageLayout.Zoom };
            viewButton.Click += viewButton_Click;
            grouper1.Controls.Add(protocolComboBox);
            grouper1.Controls.Add(iconButtonSetup);
            grouper1.Controls.Add(viewButton);

            // Session: the current and the saved sessions, and the way back to the current one.
            menuGroupBox1 = NewGroup(global::ImpCommon.Properties.Resources.str_HistoricalList, 62);
            sessionComboBox = new ZALNERO.Common.UI.ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            sessionComboBox.SelectionChangeCommitted += sessionComboBox_SelectionChangeCommitted;
            jumptoActual = NewIconButton(SuiteImages.CurrentSession_24x24, jumptoActual_Click);
            menuGroupBox1.Controls.Add(sessionComboBox);
            menuGroupBox1.Controls.Add(jumptoActual);

            // Age group of the wideband tests, with the absorbance examples.
            menuGroupBox2 = NewGroup(global::ImpCommon.Properties.Resources.AgeSelection, 62);
            comboBoxAgeSelection = new ZALNERO.Common.UI.ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            comboBoxAgeSelection.SelectedIndexChanged += comboBoxAgeSelection_SelectedIndexChanged;
            iconButtonAbsorbanceExamples = NewIconButton(null, iconButtonAbsorbanceExamples_Click);
            iconButtonAbsorbanceExamples.Visible = false;
            labelWBTCombobox = new ZALNERO.Common.UI.Label();
            menuGroupBox2.Controls.Add(comboBoxAgeSelection);
            menuGroupBox2.Controls.Add(iconButtonAbsorbanceExamples);

            // Auto or manual control; the leak meter; the manual panel of the selected test (row 2).
            manuelMenuGroupBox = NewGroup(string.Empty, ManualGroupBoxHeight);
            manuelMenuGroupBox.CaptionHeight = 0;
            manualTableLayoutPanel = new ZALNERO.Common.UI.TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 3, BackColor = Color.Transparent };
            manualTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40f));
            manualTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40f));
            manualTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20f));
            manualTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28f));
            manualTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 0f));
            manualTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            radioAuto = new ZALNERO.Common.UI.RadioButton { AutoSize = true, Checked = true };
            radioManual = new ZALNERO.Common.UI.RadioButton { AutoSize = true };
            radioAuto.CheckedChanged += radioAuto_CheckedChanged;
            radioManual.CheckedChanged += radioManual_CheckedChanged;
            checkBoxForcedStart = new ZALNERO.Common.UI.CheckBox { Appearance = Appearance.Button, Size = new Size(28, 28) };
            checkBoxForcedStart.Click += checkBoxPETube_Click;
            LeakMeterControl = new ZALNERO.Titan.Suite.Impedance.Main.LeakMeterControl { Dock = DockStyle.Fill };
            manualTableLayoutPanel.Controls.Add(radioAuto, 0, 0);
            manualTableLayoutPanel.Controls.Add(radioManual, 1, 0);
            manualTableLayoutPanel.Controls.Add(checkBoxForcedStart, 2, 0);
            manualTableLayoutPanel.Controls.Add(LeakMeterControl, 0, 1);
            manualTableLayoutPanel.SetColumnSpan(LeakMeterControl, 3);
            manuelMenuGroupBox.Controls.Add(manualTableLayoutPanel);

            // The protocol's tests.
            testPanelGroupBox = NewGroup(string.Empty, 100);
            scrollPanelTests = new ZALNERO.Common.UI.ScrollPanel { Dock = DockStyle.Fill };
            testPanelGroupBox.Controls.Add(scrollPanelTests);

            // Probe status, the instrument and its signal, the ear.
            menuGroupBox3 = NewGroup(SuiteImages.ProbeStatus, 100);
            statusLED1 = new ZALNERO.Common.UI.StatusLED { Size = new Size(20, 20), Location = new Point(4, 28) };
            labelProbeStatus = new ZALNERO.Common.UI.Label { AutoSize = true, Location = new Point(28, 30) };
            picturePanel = new ZALNERO.Common.UI.Panel { Size = new Size(64, 48), Location = new Point(4, 50), BackgroundImageLayout = ImageLayout.Zoom };
            signalStrength1 = new ZALNERO.SuiteCommon.SuiteUi.SignalStrength { Size = new Size(24, 24), Location = new Point(70, 50) };
            progressIndicator1 = new ZALNERO.Common.UI.ProgressIndicator { Size = new Size(40, 40), Location = new Point(100, 52) };
            earSelectionButton = new ZALNERO.Common.UI.RoundButton { Size = new Size(40, 40), Location = new Point(150, 52), BackgroundImageLayout = ImageLayout.Zoom };
            earSelectionButton.Click += earSelectionButton_Click;
            menuGroupBox3.Controls.AddRange(new Control[] { statusLED1, labelProbeStatus, picturePanel, signalStrength1, progressIndicator1, earSelectionButton });

            // Save, print, report, save and exit; start.
            menuGroupBox4 = NewGroup(string.Empty, 84);
            menuGroupBox4.CaptionHeight = 0;
            saveButton = NewIconButton(SuiteImages.Save_24x24, saveButton_Click);
            printButton = NewIconButton(SuiteImages.Printer_24x24, printButton_Click);
            ReportButton = NewIconButton(null, ReportButton_Click);
            ReportButton.Text = SuiteImages.ReportEditor;
            ReportButton.AutoSize = true;
            saveAndExitButton = NewIconButton(SuiteImages.Exit_24x24, saveAndExitButton_Click);
            startButton = new ZALNERO.Common.UI.StartButton { Size = new Size(LeftColumnWidth - 8, 40), Dock = DockStyle.Bottom };
            startButton.MouseDown += startButton_MouseDown;
            startButton.MouseUp += startButton_MouseUp;
            var buttonRow = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 36, BackColor = Color.Transparent };
            buttonRow.Controls.AddRange(new Control[] { saveButton, printButton, ReportButton, saveAndExitButton });
            menuGroupBox4.Controls.Add(startButton);
            menuGroupBox4.Controls.Add(buttonRow);

            leftTableLayoutPanel = new ZALNERO.Common.UI.TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 7, BackColor = Color.Transparent };
            leftTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            leftTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 62f));
            leftTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ManualGroupBoxHeight));
            leftTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 62f));
            leftTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 62f));
            leftTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            leftTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 100f));
            leftTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 84f));
            leftTableLayoutPanel.Controls.Add(grouper1, 0, 0);
            leftTableLayoutPanel.Controls.Add(manuelMenuGroupBox, 0, 1);
            leftTableLayoutPanel.Controls.Add(menuGroupBox1, 0, 2);
            leftTableLayoutPanel.Controls.Add(menuGroupBox2, 0, 3);
            leftTableLayoutPanel.Controls.Add(testPanelGroupBox, 0, 4);
            leftTableLayoutPanel.Controls.Add(menuGroupBox3, 0, 5);
            leftTableLayoutPanel.Controls.Add(menuGroupBox4, 0, 6);
            leftTableLayoutPanel.Paint += leftTableLayoutPanel_Paint;

            // The views of the selected test.
            mainPanel = new ZALNERO.Common.UI.ContentFrame { Dock = DockStyle.Fill, BackColor = Color.Transparent };

            mainTableLayoutPanel = new ZALNERO.Common.UI.TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1, BackColor = Color.Transparent };
            mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, LeftColumnWidth));
            mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            mainTableLayoutPanel.Controls.Add(leftTableLayoutPanel, 0, 0);
            mainTableLayoutPanel.Controls.Add(mainPanel, 1, 0);

            // Parts of the screen that only the combined layouts of other screens show.
            roundButton1 = new ZALNERO.Common.UI.RoundButton();
            panel2 = new ZALNERO.Common.UI.Panel();
            panel3 = new ZALNERO.Common.UI.Panel();
            groupbox1 = new ZALNERO.Common.UI.MenuGroupBox();

            Controls.Add(mainTableLayoutPanel);
            Controls.Add(menuStrip1);
            Name = "IMPMainUI";
            Dock = DockStyle.Fill;
            Size = new Size(1024, 720);
            Load += IMPMainUI_Load;
            VisibleChanged += IMPMainUI_VisibleChanged;
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Dock Fill makes each group fill its table cell, so the cell's row style, not this
        /// height, sets the size inside the left column.
        /// </summary>
        private static ZALNERO.Common.UI.MenuGroupBox NewGroup(string caption, int height)
        {
            return new ZALNERO.Common.UI.MenuGroupBox
            {
                Text = caption,
                Dock = DockStyle.Fill,
                Height = height,
                CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.CaptionWithLine,
                ForeColor = Color.White,
                Margin = new Padding(2)
            };
        }

        /// <summary>
        /// A null image is allowed, as with ReportButton, which shows text instead; the click
        /// handler is attached here.
        /// </summary>
        private static ZALNERO.Common.UI.IconButton NewIconButton(Image image, EventHandler click)
        {
            var button = new ZALNERO.Common.UI.IconButton { Size = new Size(36, 32), Image = image, Dock = DockStyle.Right };
            button.Click += click;
            return button;
        }
    }
}
