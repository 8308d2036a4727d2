using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ZALNERO.Common.UI;
using ZALNERO.Common.ModuleControlInterface;

using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.DPOAE.DPMainUI
{
    /// <summary>
    /// Main page/user control for the AD229 DP tests and DP Settings.
    /// </summary>
    public partial class DPMainUI : GradientUserControl, IModuleLogic, INotifyPropertyChanged, IModuleSync, IModuleCombined, IModuleUi, IMessageFilter, ISessionAutoSave
    {
        /// <summary>
        /// Builds all controls and menus with layout suspended, so the localized sizes and
        /// positions from the resources apply in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DPMainUI));
            this.progressIndicatorTest = new ZALNERO.Common.UI.ProgressIndicator();
            this.menuGroupBox6 = new ZALNERO.Common.UI.MenuGroupBox();
            this.scrollPanelTests = new ZALNERO.Common.UI.ScrollPanel();
            this.labelInstrumentImage = new ZALNERO.Common.UI.Panel();
            this.signalStrength1 = new ZALNERO.SuiteCommon.SuiteUi.SignalStrength();
            this.roundButtonEar = new ZALNERO.Common.UI.RoundButton();
            this.menuGroupBox4 = new ZALNERO.Common.UI.MenuGroupBox();
            this.labelRejectionLevel = new ZALNERO.Common.UI.Label();
            this.checkBoxRLOff = new ZALNERO.Common.UI.CheckBox();
            this.vuSliderRejectionLevel = new ZALNERO.Common.UI.VUSlider();
            this.menuGroupBox3 = new ZALNERO.Common.UI.MenuGroupBox();
            this.labelProbeStatus = new ZALNERO.Common.UI.Label();
            this.statusLED1 = new ZALNERO.Common.UI.StatusLED();
            this.iconButtonReport = new ZALNERO.Common.UI.IconButton();
            this.checkBoxDualView = new ZALNERO.Common.UI.CheckBox();
            this.menuGroupBox1 = new ZALNERO.Common.UI.MenuGroupBox();
            this.comboBoxProtocols = new ZALNERO.Common.UI.ComboBox();
            this.iconButtonSetup = new ZALNERO.Common.UI.IconButton();
            this.menuPanel1 = new ZALNERO.Common.UI.MenuPanel();
            this.iconButtonGuide = new ZALNERO.Common.UI.IconButton();
            this.iconButtonExit = new ZALNERO.Common.UI.IconButton();
            this.iconButtonSave = new ZALNERO.Common.UI.IconButton();
            this.iconButtonPrint = new ZALNERO.Common.UI.IconButton();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.protocolSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.temporarySetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showHideProtocolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generalSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userGuideSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templateSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changePasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unlockProtectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.simulationModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveDatabaseReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.operationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startButton1 = new ZALNERO.Common.UI.StartButton();
            this.contentFrame1 = new ZALNERO.Common.UI.ContentFrame();
            this.dpGraphs1 = new DPGraphs();
            this.toolTip1 = new ZALNERO.Common.UI.ToolTip();
            this.checkBoxForcedStart = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxSummary = new ZALNERO.Common.UI.CheckBox();
            this.menuGroupBox5 = new ZALNERO.Common.UI.MenuGroupBox();
            this.menuStripExtender1 = new ZALNERO.Common.UI.MenuStripExtender(this.components);
            this.menuGroupBox7 = new ZALNERO.Common.UI.MenuGroupBox();
            this.leakMeter1 = new ZALNERO.Common.UI.LeakMeter();
            this.radioButtonAmbient = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonPeak = new ZALNERO.Common.UI.RadioButton();
            this.pauseButton1 = new ZALNERO.Common.UI.PauseButton();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.sessionListControl1 = new ZALNERO.SuiteCommon.SuiteUi.SessionListControl();
            this.loadBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.menuGroupBox6.SuspendLayout();
            this.labelInstrumentImage.SuspendLayout();
            this.menuGroupBox4.SuspendLayout();
            this.menuGroupBox3.SuspendLayout();
            this.menuGroupBox1.SuspendLayout();
            this.menuPanel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.contentFrame1.SuspendLayout();
            this.menuGroupBox5.SuspendLayout();
            this.menuGroupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // progressIndicatorTest
            // 
            this.progressIndicatorTest.Active = false;
            resources.ApplyResources(this.progressIndicatorTest, "progressIndicatorTest");
            this.progressIndicatorTest.ForeColor = System.Drawing.Color.White;
            this.progressIndicatorTest.InnerCircleRadius = 30;
            this.progressIndicatorTest.Name = "progressIndicatorTest";
            this.progressIndicatorTest.NumberSpoke = 30;
            this.progressIndicatorTest.OuterCircleRadius = 35;
            this.progressIndicatorTest.ShowText = true;
            this.progressIndicatorTest.Click += new System.EventHandler(this.progressIndicatorTest_Click);
            // 
            // menuGroupBox6
            // 
            resources.ApplyResources(this.menuGroupBox6, "menuGroupBox6");
            this.menuGroupBox6.CanToggle = false;
            this.menuGroupBox6.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox6.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.NoWrap;
            this.menuGroupBox6.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.CaptionWithLine;
            this.menuGroupBox6.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox6.Controls.Add(this.scrollPanelTests);
            this.menuGroupBox6.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox6.HideControlsInCaption = false;
            this.menuGroupBox6.Name = "menuGroupBox6";
            // 
            // scrollPanelTests
            // 
            resources.ApplyResources(this.scrollPanelTests, "scrollPanelTests");
            this.scrollPanelTests.Name = "scrollPanelTests";
            this.scrollPanelTests.ScrollPaintType = ZALNERO.Common.UI.HScrollBar.PaintTypes.Default;
            // 
            // labelInstrumentImage
            // 
            resources.ApplyResources(this.labelInstrumentImage, "labelInstrumentImage");
            this.labelInstrumentImage.Controls.Add(this.signalStrength1);
            this.labelInstrumentImage.Controls.Add(this.progressIndicatorTest);
            this.labelInstrumentImage.Name = "labelInstrumentImage";
            // 
            // signalStrength1
            // 
            this.signalStrength1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.signalStrength1, "signalStrength1");
            this.signalStrength1.Name = "signalStrength1";
            // 
            // roundButtonEar
            // 
            this.roundButtonEar.Checked = false;
            resources.ApplyResources(this.roundButtonEar, "roundButtonEar");
            this.roundButtonEar.ImageTransparentColor = System.Drawing.Color.Empty;
            this.roundButtonEar.Name = "roundButtonEar";
            this.roundButtonEar.UseVisualStyleBackColor = true;
            this.roundButtonEar.Click += new System.EventHandler(this.roundButtonEar_Click);
            // 
            // menuGroupBox4
            // 
            this.menuGroupBox4.CanToggle = false;
            this.menuGroupBox4.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox4.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.NoWrap;
            this.menuGroupBox4.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.CaptionWithLine;
            this.menuGroupBox4.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox4.Controls.Add(this.labelRejectionLevel);
            this.menuGroupBox4.Controls.Add(this.checkBoxRLOff);
            this.menuGroupBox4.Controls.Add(this.vuSliderRejectionLevel);
            resources.ApplyResources(this.menuGroupBox4, "menuGroupBox4");
            this.menuGroupBox4.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox4.HideControlsInCaption = false;
            this.menuGroupBox4.Name = "menuGroupBox4";
            // 
            // labelRejectionLevel
            // 
            this.labelRejectionLevel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelRejectionLevel.BorderWidth = 1F;
            resources.ApplyResources(this.labelRejectionLevel, "labelRejectionLevel");
            this.labelRejectionLevel.Name = "labelRejectionLevel";
            this.labelRejectionLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRejectionLevel.SubIndicatorItem01 = true;
            this.labelRejectionLevel.SubText = "";
            this.labelRejectionLevel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // checkBoxRLOff
            // 
            resources.ApplyResources(this.checkBoxRLOff, "checkBoxRLOff");
            this.checkBoxRLOff.ForeColor = System.Drawing.Color.White;
            this.checkBoxRLOff.Name = "checkBoxRLOff";
            this.checkBoxRLOff.UseVisualStyleBackColor = true;
            this.checkBoxRLOff.CheckStateChanged += new System.EventHandler(this.checkBoxRLOff_CheckStateChanged);
            // 
            // vuSliderRejectionLevel
            // 
            resources.ApplyResources(this.vuSliderRejectionLevel, "vuSliderRejectionLevel");
            this.vuSliderRejectionLevel.ForeColor = System.Drawing.Color.White;
            this.vuSliderRejectionLevel.Name = "vuSliderRejectionLevel";
            this.vuSliderRejectionLevel.Off = false;
            this.vuSliderRejectionLevel.TabStop = true;
            this.vuSliderRejectionLevel.Value = 30;
            this.vuSliderRejectionLevel.ValueOutput = ((short)(-30));
            this.vuSliderRejectionLevel.ValueChanged += new System.EventHandler(this.vuSliderRejectionLevel_ValueChanged);
            this.vuSliderRejectionLevel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.vuSliderRejectionLevel_PreviewKeyDown);
            // 
            // menuGroupBox3
            // 
            this.menuGroupBox3.CanToggle = false;
            this.menuGroupBox3.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox3.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.NoWrap;
            this.menuGroupBox3.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.CaptionWithLine;
            this.menuGroupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox3.Controls.Add(this.labelProbeStatus);
            this.menuGroupBox3.Controls.Add(this.statusLED1);
            resources.ApplyResources(this.menuGroupBox3, "menuGroupBox3");
            this.menuGroupBox3.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox3.HideControlsInCaption = false;
            this.menuGroupBox3.Name = "menuGroupBox3";
            this.menuGroupBox3.RoundedCorners = ZALNERO.Common.UI.Corners.TopLeft;
            // 
            // labelProbeStatus
            // 
            this.labelProbeStatus.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelProbeStatus.BorderWidth = 1F;
            resources.ApplyResources(this.labelProbeStatus, "labelProbeStatus");
            this.labelProbeStatus.Name = "labelProbeStatus";
            this.labelProbeStatus.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelProbeStatus.SubIndicatorItem01 = true;
            this.labelProbeStatus.SubText = "";
            this.labelProbeStatus.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // statusLED1
            // 
            resources.ApplyResources(this.statusLED1, "statusLED1");
            this.statusLED1.Name = "statusLED1";
            this.statusLED1.StatusColor = ZALNERO.Common.UI.StatusLED.StatusColors.Red;
            // 
            // iconButtonReport
            // 
            resources.ApplyResources(this.iconButtonReport, "iconButtonReport");
            this.iconButtonReport.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonReport.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonReport.Name = "iconButtonReport";
            this.iconButtonReport.Click += new System.EventHandler(this.ReportButton_Click);
            // 
            // checkBoxDualView
            // 
            resources.ApplyResources(this.checkBoxDualView, "checkBoxDualView");
            this.checkBoxDualView.ForeColor = System.Drawing.Color.White;
            this.checkBoxDualView.Name = "checkBoxDualView";
            this.checkBoxDualView.UseVisualStyleBackColor = true;
            this.checkBoxDualView.CheckStateChanged += new System.EventHandler(this.checkBoxDualView_CheckStateChanged);
            // 
            // menuGroupBox1
            // 
            this.menuGroupBox1.CanToggle = false;
            this.menuGroupBox1.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox1.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.NoWrap;
            this.menuGroupBox1.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.CaptionWithLine;
            this.menuGroupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox1.Controls.Add(this.comboBoxProtocols);
            this.menuGroupBox1.Controls.Add(this.iconButtonSetup);
            resources.ApplyResources(this.menuGroupBox1, "menuGroupBox1");
            this.menuGroupBox1.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox1.HideControlsInCaption = false;
            this.menuGroupBox1.Name = "menuGroupBox1";
            // 
            // comboBoxProtocols
            // 
            this.comboBoxProtocols.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxProtocols.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxProtocols, "comboBoxProtocols");
            this.comboBoxProtocols.FormattingEnabled = true;
            this.comboBoxProtocols.Name = "comboBoxProtocols";
            this.comboBoxProtocols.SelectedIndexChanged += new System.EventHandler(this.comboBoxProtocols_SelectedIndexChanged);
            this.comboBoxProtocols.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxProtocols_KeyDown);
            // 
            // iconButtonSetup
            // 
            resources.ApplyResources(this.iconButtonSetup, "iconButtonSetup");
            this.iconButtonSetup.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonSetup.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonSetup.Name = "iconButtonSetup";
            this.iconButtonSetup.Click += new System.EventHandler(this.iconButtonSetup_Click);
            // 
            // menuPanel1
            // 
            this.menuPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.menuPanel1.Controls.Add(this.iconButtonGuide);
            this.menuPanel1.Controls.Add(this.iconButtonExit);
            this.menuPanel1.Controls.Add(this.iconButtonSave);
            this.menuPanel1.Controls.Add(this.iconButtonPrint);
            this.menuPanel1.Controls.Add(this.menuStrip1);
            resources.ApplyResources(this.menuPanel1, "menuPanel1");
            this.menuPanel1.Name = "menuPanel1";
            this.menuPanel1.RoundCorners = ((ZALNERO.Common.UI.Corners)((ZALNERO.Common.UI.Corners.BottomRight | ZALNERO.Common.UI.Corners.BottomLeft)));
            // 
            // iconButtonGuide
            // 
            resources.ApplyResources(this.iconButtonGuide, "iconButtonGuide");
            this.iconButtonGuide.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonGuide.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonGuide.Name = "iconButtonGuide";
            this.iconButtonGuide.Click += new System.EventHandler(this.iconButtonGuide_Click);
            // 
            // iconButtonExit
            // 
            resources.ApplyResources(this.iconButtonExit, "iconButtonExit");
            this.iconButtonExit.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonExit.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonExit.Name = "iconButtonExit";
            this.iconButtonExit.Click += new System.EventHandler(this.iconButtonExit_Click);
            // 
            // iconButtonSave
            // 
            resources.ApplyResources(this.iconButtonSave, "iconButtonSave");
            this.iconButtonSave.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonSave.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonSave.Name = "iconButtonSave";
            this.iconButtonSave.Click += new System.EventHandler(this.iconButtonSave_Click);
            // 
            // iconButtonPrint
            // 
            resources.ApplyResources(this.iconButtonPrint, "iconButtonPrint");
            this.iconButtonPrint.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonPrint.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonPrint.Name = "iconButtonPrint";
            this.iconButtonPrint.Click += new System.EventHandler(this.iconButtonPrint_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(147)))), ((int)(((byte)(156)))));
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // menuToolStripMenuItem
            // 
            this.menuToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
            this.menuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setupToolStripMenuItem,
            this.printToolStripMenuItem,
            this.editToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.menuToolStripMenuItem, "menuToolStripMenuItem");
            this.menuToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.menuToolStripMenuItem.Name = "menuToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.menuToolStripMenuItem, this.menuToolStripMenuItem);
            this.menuToolStripMenuItem.DropDownOpening += new System.EventHandler(this.menuToolStripMenuItem_DropDownOpening);
            // 
            // setupToolStripMenuItem
            // 
            this.setupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.setupToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.protocolSetupToolStripMenuItem,
            this.temporarySetupToolStripMenuItem,
            this.showHideProtocolsToolStripMenuItem,
            this.generalSetupToolStripMenuItem,
            this.userGuideSetupToolStripMenuItem,
            this.templateSetupToolStripMenuItem,
            this.changePasswordToolStripMenuItem,
            this.unlockProtectionToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.simulationModeToolStripMenuItem,
            this.saveDatabaseReportToolStripMenuItem});
            resources.ApplyResources(this.setupToolStripMenuItem, "setupToolStripMenuItem");
            this.setupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.setupToolStripMenuItem.Name = "setupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.setupToolStripMenuItem, this.setupToolStripMenuItem);
            // 
            // protocolSetupToolStripMenuItem
            // 
            this.protocolSetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.protocolSetupToolStripMenuItem, "protocolSetupToolStripMenuItem");
            this.protocolSetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.protocolSetupToolStripMenuItem.Name = "protocolSetupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.protocolSetupToolStripMenuItem, this.protocolSetupToolStripMenuItem);
            this.protocolSetupToolStripMenuItem.Click += new System.EventHandler(this.protocolSetupToolStripMenuItem_Click);
            // 
            // temporarySetupToolStripMenuItem
            // 
            this.temporarySetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.temporarySetupToolStripMenuItem, "temporarySetupToolStripMenuItem");
            this.temporarySetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.temporarySetupToolStripMenuItem.Name = "temporarySetupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.temporarySetupToolStripMenuItem, this.temporarySetupToolStripMenuItem);
            this.temporarySetupToolStripMenuItem.Click += new System.EventHandler(this.temporarySetupToolStripMenuItem_Click);
            // 
            // showHideProtocolsToolStripMenuItem
            // 
            this.showHideProtocolsToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.showHideProtocolsToolStripMenuItem, "showHideProtocolsToolStripMenuItem");
            this.showHideProtocolsToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.showHideProtocolsToolStripMenuItem.Name = "showHideProtocolsToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.showHideProtocolsToolStripMenuItem, this.showHideProtocolsToolStripMenuItem);
            this.showHideProtocolsToolStripMenuItem.Click += new System.EventHandler(this.showHideProtocolsToolStripMenuItem_Click);
            // 
            // generalSetupToolStripMenuItem
            // 
            this.generalSetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.generalSetupToolStripMenuItem, "generalSetupToolStripMenuItem");
            this.generalSetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.generalSetupToolStripMenuItem.Name = "generalSetupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.generalSetupToolStripMenuItem, this.generalSetupToolStripMenuItem);
            this.generalSetupToolStripMenuItem.Click += new System.EventHandler(this.generalSetupToolStripMenuItem_Click);
            // 
            // userGuideSetupToolStripMenuItem
            // 
            this.userGuideSetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.userGuideSetupToolStripMenuItem, "userGuideSetupToolStripMenuItem");
            this.userGuideSetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.userGuideSetupToolStripMenuItem.Name = "userGuideSetupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.userGuideSetupToolStripMenuItem, this.userGuideSetupToolStripMenuItem);
            this.userGuideSetupToolStripMenuItem.Click += new System.EventHandler(this.userGuideSetupToolStripMenuItem_Click);
            // 
            // templateSetupToolStripMenuItem
            // 
            this.templateSetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.templateSetupToolStripMenuItem, "templateSetupToolStripMenuItem");
            this.templateSetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.templateSetupToolStripMenuItem.Name = "templateSetupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.templateSetupToolStripMenuItem, this.templateSetupToolStripMenuItem);
            this.templateSetupToolStripMenuItem.Click += new System.EventHandler(this.normDataSetupToolStripMenuItem_Click);
            // 
            // changePasswordToolStripMenuItem
            // 
            this.changePasswordToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.changePasswordToolStripMenuItem, "changePasswordToolStripMenuItem");
            this.changePasswordToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.changePasswordToolStripMenuItem.Name = "changePasswordToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.changePasswordToolStripMenuItem, this.changePasswordToolStripMenuItem);
            this.changePasswordToolStripMenuItem.Click += new System.EventHandler(this.changePasswordToolStripMenuItem_Click);
            // 
            // unlockProtectionToolStripMenuItem
            // 
            this.unlockProtectionToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.unlockProtectionToolStripMenuItem, "unlockProtectionToolStripMenuItem");
            this.unlockProtectionToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.unlockProtectionToolStripMenuItem.Name = "unlockProtectionToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.unlockProtectionToolStripMenuItem, this.unlockProtectionToolStripMenuItem);
            this.unlockProtectionToolStripMenuItem.Click += new System.EventHandler(this.unlockProtectionToolStripMenuItem_Click);
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            this.languageToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.languageToolStripMenuItem, this.languageToolStripMenuItem);
            // 
            // simulationModeToolStripMenuItem
            // 
            this.simulationModeToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.simulationModeToolStripMenuItem.CheckOnClick = true;
            resources.ApplyResources(this.simulationModeToolStripMenuItem, "simulationModeToolStripMenuItem");
            this.simulationModeToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.simulationModeToolStripMenuItem.Name = "simulationModeToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.simulationModeToolStripMenuItem, this.simulationModeToolStripMenuItem);
            this.simulationModeToolStripMenuItem.Click += new System.EventHandler(this.simulationModeToolStripMenuItem_Click);
            // 
            // saveDatabaseReportToolStripMenuItem
            // 
            this.saveDatabaseReportToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.saveDatabaseReportToolStripMenuItem.CheckOnClick = true;
            resources.ApplyResources(this.saveDatabaseReportToolStripMenuItem, "saveDatabaseReportToolStripMenuItem");
            this.saveDatabaseReportToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.saveDatabaseReportToolStripMenuItem.Name = "saveDatabaseReportToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.saveDatabaseReportToolStripMenuItem, this.saveDatabaseReportToolStripMenuItem);
            this.saveDatabaseReportToolStripMenuItem.Click += new System.EventHandler(this.saveDatabaseReportToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.printToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem1,
            this.printPreviewToolStripMenuItem,
            this.printTemplateToolStripMenuItem});
            resources.ApplyResources(this.printToolStripMenuItem, "printToolStripMenuItem");
            this.printToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.printToolStripMenuItem, this.printToolStripMenuItem);
            // 
            // printToolStripMenuItem1
            // 
            this.printToolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.printToolStripMenuItem1, "printToolStripMenuItem1");
            this.printToolStripMenuItem1.ForeColor = System.Drawing.Color.Black;
            this.printToolStripMenuItem1.Name = "printToolStripMenuItem1";
            this.menuStripExtender1.SetReference(this.printToolStripMenuItem1, this.printToolStripMenuItem1);
            this.printToolStripMenuItem1.Click += new System.EventHandler(this.printToolStripMenuItem1_Click);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.printPreviewToolStripMenuItem, "printPreviewToolStripMenuItem");
            this.printPreviewToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.printPreviewToolStripMenuItem, this.printPreviewToolStripMenuItem);
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            // 
            // printTemplateToolStripMenuItem
            // 
            this.printTemplateToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.printTemplateToolStripMenuItem, "printTemplateToolStripMenuItem");
            this.printTemplateToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.printTemplateToolStripMenuItem.Name = "printTemplateToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.printTemplateToolStripMenuItem, this.printTemplateToolStripMenuItem);
            this.printTemplateToolStripMenuItem.Click += new System.EventHandler(this.printTemplateToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportToolStripMenuItem});
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            this.editToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.editToolStripMenuItem, this.editToolStripMenuItem);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.exportToolStripMenuItem, "exportToolStripMenuItem");
            this.exportToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.exportToolStripMenuItem, this.exportToolStripMenuItem);
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.operationToolStripMenuItem});
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.helpToolStripMenuItem, this.helpToolStripMenuItem);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.aboutToolStripMenuItem, this.aboutToolStripMenuItem);
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // operationToolStripMenuItem
            // 
            this.operationToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.operationToolStripMenuItem, "operationToolStripMenuItem");
            this.operationToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.operationToolStripMenuItem.Name = "operationToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.operationToolStripMenuItem, this.operationToolStripMenuItem);
            this.operationToolStripMenuItem.Click += new System.EventHandler(this.operationToolStripMenuItem_Click);
            // 
            // startButton1
            // 
            resources.ApplyResources(this.startButton1, "startButton1");
            this.startButton1.BackColor = System.Drawing.Color.Transparent;
            this.startButton1.ForeColor = System.Drawing.Color.Black;
            this.startButton1.Name = "startButton1";
            this.startButton1.UseVisualStyleBackColor = true;
            this.startButton1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startButton1_MouseDown);
            this.startButton1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.startButton1_MouseUp);
            // 
            // contentFrame1
            // 
            resources.ApplyResources(this.contentFrame1, "contentFrame1");
            this.contentFrame1.BackColor = System.Drawing.Color.Empty;
            this.contentFrame1.Controls.Add(this.dpGraphs1);
            this.contentFrame1.Name = "contentFrame1";
            // 
            // dpGraphs1
            // 
            resources.ApplyResources(this.dpGraphs1, "dpGraphs1");
            this.dpGraphs1.DpSessionManager = null;
            this.dpGraphs1.Name = "dpGraphs1";
            this.dpGraphs1.ShowProbeCheck = false;
            this.dpGraphs1.ShowResponse = false;
            this.dpGraphs1.ShowSummaryView = false;
            this.dpGraphs1.NormDataChanged += new ZALNERO.DPOAE.DPCommon.NormDataHandler(this.dpGraphs1_NormDataChanged);
            this.dpGraphs1.UpperPercentileChanged += new ZALNERO.DPOAE.DPCommon.PercentileHandler(this.dpGraphs1_UpperPercentileChanged);
            this.dpGraphs1.LowerPercentileChanged += new ZALNERO.DPOAE.DPCommon.PercentileHandler(this.dpGraphs1_LowerPercentileChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // checkBoxForcedStart
            // 
            resources.ApplyResources(this.checkBoxForcedStart, "checkBoxForcedStart");
            this.checkBoxForcedStart.ForeColor = System.Drawing.Color.White;
            this.checkBoxForcedStart.Name = "checkBoxForcedStart";
            this.toolTip1.SetToolTip(this.checkBoxForcedStart, resources.GetString("checkBoxForcedStart.ToolTip"));
            this.checkBoxForcedStart.UseVisualStyleBackColor = true;
            this.checkBoxForcedStart.Click += new System.EventHandler(this.checkBoxForcedStart_Click);
            // 
            // checkBoxSummary
            // 
            resources.ApplyResources(this.checkBoxSummary, "checkBoxSummary");
            this.checkBoxSummary.ForeColor = System.Drawing.Color.White;
            this.checkBoxSummary.Name = "checkBoxSummary";
            this.checkBoxSummary.UseVisualStyleBackColor = true;
            this.checkBoxSummary.CheckStateChanged += new System.EventHandler(this.checkBoxSummary_CheckStateChanged);
            // 
            // menuGroupBox5
            // 
            this.menuGroupBox5.CanToggle = false;
            this.menuGroupBox5.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox5.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.NoWrap;
            this.menuGroupBox5.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.CaptionWithLine;
            this.menuGroupBox5.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox5.Controls.Add(this.checkBoxForcedStart);
            this.menuGroupBox5.Controls.Add(this.checkBoxSummary);
            this.menuGroupBox5.Controls.Add(this.iconButtonReport);
            this.menuGroupBox5.Controls.Add(this.checkBoxDualView);
            resources.ApplyResources(this.menuGroupBox5, "menuGroupBox5");
            this.menuGroupBox5.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox5.HideControlsInCaption = false;
            this.menuGroupBox5.Name = "menuGroupBox5";
            this.menuGroupBox5.RoundedCorners = ZALNERO.Common.UI.Corners.BottomLeft;
            // 
            // menuGroupBox7
            // 
            this.menuGroupBox7.CanToggle = false;
            this.menuGroupBox7.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox7.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.NoWrap;
            this.menuGroupBox7.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.CaptionWithLine;
            this.menuGroupBox7.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox7.Controls.Add(this.leakMeter1);
            this.menuGroupBox7.Controls.Add(this.radioButtonAmbient);
            this.menuGroupBox7.Controls.Add(this.radioButtonPeak);
            this.menuGroupBox7.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox7.HideControlsInCaption = false;
            resources.ApplyResources(this.menuGroupBox7, "menuGroupBox7");
            this.menuGroupBox7.Name = "menuGroupBox7";
            // 
            // leakMeter1
            // 
            resources.ApplyResources(this.leakMeter1, "leakMeter1");
            this.leakMeter1.ForeColor = System.Drawing.Color.White;
            this.leakMeter1.Name = "leakMeter1";
            this.leakMeter1.TabStop = true;
            this.leakMeter1.Value = 0;
            // 
            // radioButtonAmbient
            // 
            resources.ApplyResources(this.radioButtonAmbient, "radioButtonAmbient");
            this.radioButtonAmbient.Checked = true;
            this.radioButtonAmbient.ForeColor = System.Drawing.Color.White;
            this.radioButtonAmbient.Name = "radioButtonAmbient";
            this.radioButtonAmbient.TabStop = true;
            this.radioButtonAmbient.UseVisualStyleBackColor = false;
            this.radioButtonAmbient.CheckedChanged += new System.EventHandler(this.radioButtonPressure_CheckedChanged);
            // 
            // radioButtonPeak
            // 
            resources.ApplyResources(this.radioButtonPeak, "radioButtonPeak");
            this.radioButtonPeak.ForeColor = System.Drawing.Color.White;
            this.radioButtonPeak.Name = "radioButtonPeak";
            this.radioButtonPeak.UseVisualStyleBackColor = false;
            this.radioButtonPeak.CheckedChanged += new System.EventHandler(this.radioButtonPressure_CheckedChanged);
            // 
            // pauseButton1
            // 
            resources.ApplyResources(this.pauseButton1, "pauseButton1");
            this.pauseButton1.BackColor = System.Drawing.Color.Transparent;
            this.pauseButton1.Name = "pauseButton1";
            this.pauseButton1.UseVisualStyleBackColor = true;
            this.pauseButton1.Click += new System.EventHandler(this.pauseButton1_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // sessionListControl1
            // 
            this.sessionListControl1.BackColor = System.Drawing.Color.Transparent;
            this.sessionListControl1.EnableCheckboxes = true;
            this.sessionListControl1.EnableMultiCheck = true;
            this.sessionListControl1.EnableResize = true;
            this.sessionListControl1.ExpandedHeight = 100;
            resources.ApplyResources(this.sessionListControl1, "sessionListControl1");
            this.sessionListControl1.Name = "sessionListControl1";
            this.sessionListControl1.SelectedIndex = -1;
            this.sessionListControl1.SelectedIndexChanged += new System.EventHandler(this.sessionListControl1_SelectedIndexChanged);
            this.sessionListControl1.CheckedChanged += new System.EventHandler(this.sessionListControl1_CheckedChanged);
            this.sessionListControl1.DragMouseDown += new System.EventHandler(this.sessionListControl1_DragMouseDown);
            this.sessionListControl1.DragMouseUp += new System.EventHandler(this.sessionListControl1_DragMouseUp);
            this.sessionListControl1.DragMouseMove += new System.EventHandler(this.sessionListControl1_DragMouseMove);
            this.sessionListControl1.Collapsed += new System.EventHandler(this.sessionListControl1_Collapsed);
            this.sessionListControl1.Expanded += new System.EventHandler(this.sessionListControl1_Expanded);
            // 
            // DPMainUI
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.sessionListControl1);
            this.Controls.Add(this.pauseButton1);
            this.Controls.Add(this.menuGroupBox7);
            this.Controls.Add(this.menuGroupBox5);
            this.Controls.Add(this.menuGroupBox6);
            this.Controls.Add(this.roundButtonEar);
            this.Controls.Add(this.menuGroupBox4);
            this.Controls.Add(this.labelInstrumentImage);
            this.Controls.Add(this.menuGroupBox3);
            this.Controls.Add(this.menuGroupBox1);
            this.Controls.Add(this.menuPanel1);
            this.Controls.Add(this.startButton1);
            this.Controls.Add(this.contentFrame1);
            this.Name = "DPMainUI";
            this.Load += new System.EventHandler(this.DPMainUI_Load);
            this.menuGroupBox6.ResumeLayout(false);
            this.labelInstrumentImage.ResumeLayout(false);
            this.menuGroupBox4.ResumeLayout(false);
            this.menuGroupBox4.PerformLayout();
            this.menuGroupBox3.ResumeLayout(false);
            this.menuGroupBox1.ResumeLayout(false);
            this.menuPanel1.ResumeLayout(false);
            this.menuPanel1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contentFrame1.ResumeLayout(false);
            this.menuGroupBox5.ResumeLayout(false);
            this.menuGroupBox5.PerformLayout();
            this.menuGroupBox7.ResumeLayout(false);
            this.menuGroupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
