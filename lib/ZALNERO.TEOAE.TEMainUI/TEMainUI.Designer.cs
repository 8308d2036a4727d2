using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.UI;
using HScrollBar = ZALNERO.Common.UI.HScrollBar;
using ZALNERO.SuiteCommon.SuiteUi;
using ZALNERO.TEOAE.UI.TETestUI;

namespace ZALNERO.TEOAE.TEMainUI
{
    /// <summary>
    /// The designer part of the TE screen: its controls, their layout resources and event handlers.
    /// The code is that of TEMainUI.OtherVersion.cs, which stays out of the build because its other members
    /// belong to another version of the screen (see the build file).
    /// </summary>
    public partial class TEMainUI
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TEMainUI));
            progressIndicatorTest = new ProgressIndicator();
            probeView1 = new ProbeView();
            echoView1 = new EchoView();
            menuGroupBox6 = new MenuGroupBox();
            scrollPanelTests = new ScrollPanel();
            labelInstrumentImage = new ZALNERO.Common.UI.Panel();
            signalStrength1 = new SignalStrength();
            roundButtonEar = new RoundButton();
            menuGroupBox4 = new MenuGroupBox();
            labelRejectionLevel = new ZALNERO.Common.UI.Label();
            vuSliderRejectionLevel = new VUSlider();
            menuGroupBox3 = new MenuGroupBox();
            labelProbeStatus = new ZALNERO.Common.UI.Label();
            statusLED1 = new StatusLED();
            iconButtonReport = new IconButton();
            checkBoxDualView = new ZALNERO.Common.UI.CheckBox();
            menuGroupBox1 = new MenuGroupBox();
            comboBoxProtocols = new ZALNERO.Common.UI.ComboBox();
            iconButtonSetup = new IconButton();
            menuPanel1 = new MenuPanel();
            iconButtonGuide = new IconButton();
            iconButtonExit = new IconButton();
            iconButtonSave = new IconButton();
            iconButtonPrint = new IconButton();
            menuStrip1 = new MenuStrip();
            menuToolStripMenuItem = new ToolStripMenuItem();
            setupToolStripMenuItem = new ToolStripMenuItem();
            protocolSetupToolStripMenuItem = new ToolStripMenuItem();
            temporarySetupToolStripMenuItem = new ToolStripMenuItem();
            showHideProtocolsToolStripMenuItem = new ToolStripMenuItem();
            generalSetupToolStripMenuItem = new ToolStripMenuItem();
            userGuideSetupToolStripMenuItem = new ToolStripMenuItem();
            templateSetupToolStripMenuItem = new ToolStripMenuItem();
            changePasswordToolStripMenuItem = new ToolStripMenuItem();
            unlockProtectionToolStripMenuItem = new ToolStripMenuItem();
            languageToolStripMenuItem = new ToolStripMenuItem();
            simulationModeToolStripMenuItem = new ToolStripMenuItem();
            saveDatabaseReportToolStripMenuItem = new ToolStripMenuItem();
            printToolStripMenuItem = new ToolStripMenuItem();
            printToolStripMenuItem1 = new ToolStripMenuItem();
            printPreviewToolStripMenuItem = new ToolStripMenuItem();
            printTemplateToolStripMenuItem = new ToolStripMenuItem();
            editToolStripMenuItem = new ToolStripMenuItem();
            exportToolStripMenuItem = new ToolStripMenuItem();
            helpToolStripMenuItem = new ToolStripMenuItem();
            aboutToolStripMenuItem = new ToolStripMenuItem();
            operationToolStripMenuItem = new ToolStripMenuItem();
            checkBoxForcedStart = new ZALNERO.Common.UI.CheckBox();
            startButton1 = new StartButton();
            toolTip1 = new ZALNERO.Common.UI.ToolTip();
            checkBoxSummary = new ZALNERO.Common.UI.CheckBox();
            menuGroupBox5 = new MenuGroupBox();
            panel1 = new ZALNERO.Common.UI.Panel();
            sessionListControl1 = new SessionListControl();
            contentFrame1 = new ContentFrame();
            panel2 = new ZALNERO.Common.UI.Panel();
            tableLayoutPanelAll = new ZALNERO.Common.UI.TableLayoutPanel();
            tableLayoutPanelGraphs = new ZALNERO.Common.UI.TableLayoutPanel();
            testSummaryTable1 = new TestSummaryTable();
            bandSummaryTable1 = new BandSummaryTable();
            menuGroupBox7 = new MenuGroupBox();
            leakMeter1 = new LeakMeter();
            radioButtonAmbient = new ZALNERO.Common.UI.RadioButton();
            radioButtonPeak = new ZALNERO.Common.UI.RadioButton();
            pauseButton1 = new PauseButton();
            errorProviderLicense = new ErrorProvider(components);
            menuStripExtender1 = new MenuStripExtender(components);
            menuGroupBox6.SuspendLayout();
            labelInstrumentImage.SuspendLayout();
            menuGroupBox4.SuspendLayout();
            menuGroupBox3.SuspendLayout();
            menuGroupBox1.SuspendLayout();
            menuPanel1.SuspendLayout();
            menuStrip1.SuspendLayout();
            menuGroupBox5.SuspendLayout();
            panel1.SuspendLayout();
            contentFrame1.SuspendLayout();
            panel2.SuspendLayout();
            tableLayoutPanelAll.SuspendLayout();
            tableLayoutPanelGraphs.SuspendLayout();
            menuGroupBox7.SuspendLayout();
            ((ISupportInitialize)errorProviderLicense).BeginInit();
            SuspendLayout();
            // progressIndicatorTest
            progressIndicatorTest.Active = false;
            resources.ApplyResources(progressIndicatorTest, "progressIndicatorTest");
            progressIndicatorTest.ForeColor = Color.White;
            progressIndicatorTest.InnerCircleRadius = 30;
            progressIndicatorTest.Name = "progressIndicatorTest";
            progressIndicatorTest.NumberSpoke = 30;
            progressIndicatorTest.OuterCircleRadius = 35;
            progressIndicatorTest.ShowText = true;
            progressIndicatorTest.MouseClick += progressIndicatorTest_MouseClick;
            progressIndicatorTest.MouseEnter += progressIndicatorTest_MouseEnter;
            progressIndicatorTest.MouseLeave += progressIndicatorTest_MouseLeave;
            // probeView1
            probeView1.BackColor = Color.Transparent;
            resources.ApplyResources(probeView1, "probeView1");
            probeView1.Name = "probeView1";
            // echoView1
            echoView1.BackColor = Color.Transparent;
            resources.ApplyResources(echoView1, "echoView1");
            echoView1.DualView = true;
            echoView1.EarSide = EarSide.ES_RIGHT;
            echoView1.ForcedStart = false;
            echoView1.Name = "echoView1";
            // menuGroupBox6
            resources.ApplyResources(menuGroupBox6, "menuGroupBox6");
            menuGroupBox6.CanToggle = false;
            menuGroupBox6.CaptionAlignment = StringAlignment.Center;
            menuGroupBox6.CaptionFormatFlag = MenuGroupBox.FormatFlag.None;
            menuGroupBox6.CaptionStyle = MenuGroupBox.CaptionStyleEnum.Flat;
            menuGroupBox6.CaptionTextAlign = HorizontalAlignment.Left;
            menuGroupBox6.Controls.Add(scrollPanelTests);
            menuGroupBox6.ForeColor = Color.White;
            menuGroupBox6.HideControlsInCaption = false;
            menuGroupBox6.Name = "menuGroupBox6";
            // scrollPanelTests
            resources.ApplyResources(scrollPanelTests, "scrollPanelTests");
            scrollPanelTests.Name = "scrollPanelTests";
            scrollPanelTests.ScrollPaintType = HScrollBar.PaintTypes.Default;
            // labelInstrumentImage
            resources.ApplyResources(labelInstrumentImage, "labelInstrumentImage");
            labelInstrumentImage.Controls.Add(signalStrength1);
            labelInstrumentImage.Controls.Add(progressIndicatorTest);
            labelInstrumentImage.Name = "labelInstrumentImage";
            // signalStrength1
            signalStrength1.BackColor = Color.Transparent;
            resources.ApplyResources(signalStrength1, "signalStrength1");
            signalStrength1.Name = "signalStrength1";
            // roundButtonEar
            roundButtonEar.Checked = false;
            resources.ApplyResources(roundButtonEar, "roundButtonEar");
            roundButtonEar.ImageTransparentColor = Color.Empty;
            roundButtonEar.Name = "roundButtonEar";
            toolTip1.SetToolTip(roundButtonEar, resources.GetString("roundButtonEar.ToolTip"));
            roundButtonEar.UseVisualStyleBackColor = true;
            roundButtonEar.Click += roundButtonEar_Click;
            // menuGroupBox4
            menuGroupBox4.CanToggle = false;
            menuGroupBox4.CaptionAlignment = StringAlignment.Center;
            menuGroupBox4.CaptionFormatFlag = MenuGroupBox.FormatFlag.None;
            menuGroupBox4.CaptionStyle = MenuGroupBox.CaptionStyleEnum.Flat;
            menuGroupBox4.CaptionTextAlign = HorizontalAlignment.Left;
            menuGroupBox4.Controls.Add(labelRejectionLevel);
            menuGroupBox4.Controls.Add(vuSliderRejectionLevel);
            menuGroupBox4.ForeColor = Color.White;
            menuGroupBox4.HideControlsInCaption = false;
            resources.ApplyResources(menuGroupBox4, "menuGroupBox4");
            menuGroupBox4.Name = "menuGroupBox4";
            // labelRejectionLevel
            resources.ApplyResources(labelRejectionLevel, "labelRejectionLevel");
            labelRejectionLevel.BorderColor = Color.FromArgb(60, 0, 0, 0);
            labelRejectionLevel.BorderWidth = 1f;
            labelRejectionLevel.Name = "labelRejectionLevel";
            labelRejectionLevel.RequiredIndicatorAlign = ContentAlignment.TopRight;
            labelRejectionLevel.SubIndicatorItem01 = true;
            labelRejectionLevel.SubText = "";
            labelRejectionLevel.SubTextColor = Color.DarkGray;
            // vuSliderRejectionLevel
            resources.ApplyResources(vuSliderRejectionLevel, "vuSliderRejectionLevel");
            vuSliderRejectionLevel.ForeColor = Color.White;
            vuSliderRejectionLevel.Maximum = 60;
            vuSliderRejectionLevel.Minimum = 30;
            vuSliderRejectionLevel.Name = "vuSliderRejectionLevel";
            vuSliderRejectionLevel.Off = false;
            vuSliderRejectionLevel.TabStop = true;
            vuSliderRejectionLevel.Value = 50;
            vuSliderRejectionLevel.ValueOutput = 30;
            vuSliderRejectionLevel.ValueChanged += vuSliderRejectionLevel_ValueChanged;
            vuSliderRejectionLevel.PreviewKeyDown += vuSliderRejectionLevel_PreviewKeyDown;
            // menuGroupBox3
            menuGroupBox3.CanToggle = false;
            menuGroupBox3.CaptionAlignment = StringAlignment.Center;
            menuGroupBox3.CaptionFormatFlag = MenuGroupBox.FormatFlag.None;
            menuGroupBox3.CaptionStyle = MenuGroupBox.CaptionStyleEnum.Flat;
            menuGroupBox3.CaptionTextAlign = HorizontalAlignment.Left;
            menuGroupBox3.Controls.Add(labelProbeStatus);
            menuGroupBox3.Controls.Add(statusLED1);
            menuGroupBox3.ForeColor = Color.White;
            menuGroupBox3.HideControlsInCaption = false;
            resources.ApplyResources(menuGroupBox3, "menuGroupBox3");
            menuGroupBox3.Name = "menuGroupBox3";
            menuGroupBox3.RoundedCorners = Corners.TopLeft;
            // labelProbeStatus
            labelProbeStatus.BorderColor = Color.FromArgb(60, 0, 0, 0);
            labelProbeStatus.BorderWidth = 1f;
            resources.ApplyResources(labelProbeStatus, "labelProbeStatus");
            labelProbeStatus.Name = "labelProbeStatus";
            labelProbeStatus.RequiredIndicatorAlign = ContentAlignment.TopRight;
            labelProbeStatus.SubIndicatorItem01 = true;
            labelProbeStatus.SubText = "";
            labelProbeStatus.SubTextColor = Color.DarkGray;
            // statusLED1
            resources.ApplyResources(statusLED1, "statusLED1");
            statusLED1.Name = "statusLED1";
            statusLED1.StatusColor = StatusLED.StatusColors.WhiteLight;
            // iconButtonReport
            iconButtonReport.Hotkey = HotkeyPrefix.None;
            resources.ApplyResources(iconButtonReport, "iconButtonReport");
            iconButtonReport.ImageTransparentColor = Color.Empty;
            iconButtonReport.Name = "iconButtonReport";
            toolTip1.SetToolTip(iconButtonReport, resources.GetString("iconButtonReport.ToolTip"));
            iconButtonReport.Click += ReportButton_Click;
            // checkBoxDualView
            resources.ApplyResources(checkBoxDualView, "checkBoxDualView");
            checkBoxDualView.ForeColor = Color.White;
            checkBoxDualView.Name = "checkBoxDualView";
            toolTip1.SetToolTip(checkBoxDualView, resources.GetString("checkBoxDualView.ToolTip"));
            checkBoxDualView.UseVisualStyleBackColor = true;
            checkBoxDualView.CheckStateChanged += checkBoxDualView_CheckStateChanged;
            // menuGroupBox1
            menuGroupBox1.CanToggle = false;
            menuGroupBox1.CaptionAlignment = StringAlignment.Center;
            menuGroupBox1.CaptionFormatFlag = MenuGroupBox.FormatFlag.None;
            menuGroupBox1.CaptionStyle = MenuGroupBox.CaptionStyleEnum.Flat;
            menuGroupBox1.CaptionTextAlign = HorizontalAlignment.Left;
            menuGroupBox1.Controls.Add(comboBoxProtocols);
            menuGroupBox1.Controls.Add(iconButtonSetup);
            menuGroupBox1.ForeColor = Color.White;
            menuGroupBox1.HideControlsInCaption = false;
            resources.ApplyResources(menuGroupBox1, "menuGroupBox1");
            menuGroupBox1.Name = "menuGroupBox1";
            // comboBoxProtocols
            comboBoxProtocols.BackColor = SystemColors.Control;
            comboBoxProtocols.DrawMode = DrawMode.OwnerDrawFixed;
            resources.ApplyResources(comboBoxProtocols, "comboBoxProtocols");
            comboBoxProtocols.FormattingEnabled = true;
            comboBoxProtocols.Name = "comboBoxProtocols";
            comboBoxProtocols.SelectedIndexChanged += comboBoxProtocols_SelectedIndexChanged;
            comboBoxProtocols.KeyDown += comboBoxProtocols_KeyDown;
            // iconButtonSetup
            iconButtonSetup.Hotkey = HotkeyPrefix.None;
            resources.ApplyResources(iconButtonSetup, "iconButtonSetup");
            iconButtonSetup.ImageTransparentColor = Color.Empty;
            iconButtonSetup.Name = "iconButtonSetup";
            toolTip1.SetToolTip(iconButtonSetup, resources.GetString("iconButtonSetup.ToolTip"));
            iconButtonSetup.Click += iconButtonTempSetup_Click;
            // menuPanel1
            menuPanel1.BackColor = Color.FromArgb(60, 255, 255, 255);
            menuPanel1.Controls.Add(iconButtonGuide);
            menuPanel1.Controls.Add(iconButtonExit);
            menuPanel1.Controls.Add(iconButtonSave);
            menuPanel1.Controls.Add(iconButtonPrint);
            menuPanel1.Controls.Add(menuStrip1);
            resources.ApplyResources(menuPanel1, "menuPanel1");
            menuPanel1.Name = "menuPanel1";
            menuPanel1.RoundCorners = Corners.BottomLeft | Corners.BottomRight;
            // iconButtonGuide
            iconButtonGuide.Hotkey = HotkeyPrefix.None;
            resources.ApplyResources(iconButtonGuide, "iconButtonGuide");
            iconButtonGuide.ImageTransparentColor = Color.Empty;
            iconButtonGuide.Name = "iconButtonGuide";
            toolTip1.SetToolTip(iconButtonGuide, resources.GetString("iconButtonGuide.ToolTip"));
            iconButtonGuide.Click += iconButtonGuide_Click;
            // iconButtonExit
            iconButtonExit.Hotkey = HotkeyPrefix.None;
            resources.ApplyResources(iconButtonExit, "iconButtonExit");
            iconButtonExit.ImageTransparentColor = Color.Empty;
            iconButtonExit.Name = "iconButtonExit";
            toolTip1.SetToolTip(iconButtonExit, resources.GetString("iconButtonExit.ToolTip"));
            iconButtonExit.Click += iconButtonExit_Click;
            // iconButtonSave
            iconButtonSave.Hotkey = HotkeyPrefix.None;
            resources.ApplyResources(iconButtonSave, "iconButtonSave");
            iconButtonSave.ImageTransparentColor = Color.Empty;
            iconButtonSave.Name = "iconButtonSave";
            toolTip1.SetToolTip(iconButtonSave, resources.GetString("iconButtonSave.ToolTip"));
            iconButtonSave.Click += iconButtonSave_Click;
            // iconButtonPrint
            resources.ApplyResources(iconButtonPrint, "iconButtonPrint");
            iconButtonPrint.Hotkey = HotkeyPrefix.None;
            iconButtonPrint.ImageTransparentColor = Color.Transparent;
            iconButtonPrint.Name = "iconButtonPrint";
            toolTip1.SetToolTip(iconButtonPrint, resources.GetString("iconButtonPrint.ToolTip"));
            iconButtonPrint.Click += iconButtonPrint_Click;
            // menuStrip1
            menuStrip1.BackColor = Color.Transparent;
            menuStrip1.ImageScalingSize = new Size(20, 20);
            menuStrip1.Items.AddRange(new ToolStripItem[] { menuToolStripMenuItem });
            resources.ApplyResources(menuStrip1, "menuStrip1");
            menuStrip1.Name = "menuStrip1";
            menuStrip1.RenderMode = ToolStripRenderMode.Professional;
            // menuToolStripMenuItem
            menuToolStripMenuItem.BackColor = Color.Transparent;
            menuToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { setupToolStripMenuItem, printToolStripMenuItem, editToolStripMenuItem, helpToolStripMenuItem });
            resources.ApplyResources(menuToolStripMenuItem, "menuToolStripMenuItem");
            menuToolStripMenuItem.ForeColor = Color.White;
            menuToolStripMenuItem.Name = "menuToolStripMenuItem";
            menuStripExtender1.SetReference(menuToolStripMenuItem, menuToolStripMenuItem);
            menuToolStripMenuItem.DropDownOpening += menuToolStripMenuItem_DropDownOpening;
            // setupToolStripMenuItem
            setupToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            setupToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { protocolSetupToolStripMenuItem, temporarySetupToolStripMenuItem, showHideProtocolsToolStripMenuItem, generalSetupToolStripMenuItem, userGuideSetupToolStripMenuItem, templateSetupToolStripMenuItem, changePasswordToolStripMenuItem, unlockProtectionToolStripMenuItem, languageToolStripMenuItem, simulationModeToolStripMenuItem, saveDatabaseReportToolStripMenuItem });
            resources.ApplyResources(setupToolStripMenuItem, "setupToolStripMenuItem");
            setupToolStripMenuItem.ForeColor = Color.Black;
            setupToolStripMenuItem.Name = "setupToolStripMenuItem";
            menuStripExtender1.SetReference(setupToolStripMenuItem, setupToolStripMenuItem);
            // protocolSetupToolStripMenuItem
            protocolSetupToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            resources.ApplyResources(protocolSetupToolStripMenuItem, "protocolSetupToolStripMenuItem");
            protocolSetupToolStripMenuItem.ForeColor = Color.Black;
            protocolSetupToolStripMenuItem.Name = "protocolSetupToolStripMenuItem";
            menuStripExtender1.SetReference(protocolSetupToolStripMenuItem, protocolSetupToolStripMenuItem);
            protocolSetupToolStripMenuItem.Click += protocolSetupToolStripMenuItem_Click;
            // temporarySetupToolStripMenuItem
            temporarySetupToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            resources.ApplyResources(temporarySetupToolStripMenuItem, "temporarySetupToolStripMenuItem");
            temporarySetupToolStripMenuItem.ForeColor = Color.Black;
            temporarySetupToolStripMenuItem.Name = "temporarySetupToolStripMenuItem";
            menuStripExtender1.SetReference(temporarySetupToolStripMenuItem, temporarySetupToolStripMenuItem);
            temporarySetupToolStripMenuItem.Click += temporarySetupToolStripMenuItem_Click;
            // showHideProtocolsToolStripMenuItem
            showHideProtocolsToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            resources.ApplyResources(showHideProtocolsToolStripMenuItem, "showHideProtocolsToolStripMenuItem");
            showHideProtocolsToolStripMenuItem.ForeColor = Color.Black;
            showHideProtocolsToolStripMenuItem.Name = "showHideProtocolsToolStripMenuItem";
            menuStripExtender1.SetReference(showHideProtocolsToolStripMenuItem, showHideProtocolsToolStripMenuItem);
            showHideProtocolsToolStripMenuItem.Click += showHideProtocolsToolStripMenuItem_Click;
            // generalSetupToolStripMenuItem
            generalSetupToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            resources.ApplyResources(generalSetupToolStripMenuItem, "generalSetupToolStripMenuItem");
            generalSetupToolStripMenuItem.ForeColor = Color.Black;
            generalSetupToolStripMenuItem.Name = "generalSetupToolStripMenuItem";
            menuStripExtender1.SetReference(generalSetupToolStripMenuItem, generalSetupToolStripMenuItem);
            generalSetupToolStripMenuItem.Click += generalSetupToolStripMenuItem_Click;
            // userGuideSetupToolStripMenuItem
            userGuideSetupToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            resources.ApplyResources(userGuideSetupToolStripMenuItem, "userGuideSetupToolStripMenuItem");
            userGuideSetupToolStripMenuItem.ForeColor = Color.Black;
            userGuideSetupToolStripMenuItem.Name = "userGuideSetupToolStripMenuItem";
            menuStripExtender1.SetReference(userGuideSetupToolStripMenuItem, userGuideSetupToolStripMenuItem);
            userGuideSetupToolStripMenuItem.Click += userGuideSetupToolStripMenuItem_Click;
            // templateSetupToolStripMenuItem
            templateSetupToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            resources.ApplyResources(templateSetupToolStripMenuItem, "templateSetupToolStripMenuItem");
            templateSetupToolStripMenuItem.ForeColor = Color.Black;
            templateSetupToolStripMenuItem.Name = "templateSetupToolStripMenuItem";
            menuStripExtender1.SetReference(templateSetupToolStripMenuItem, templateSetupToolStripMenuItem);
            templateSetupToolStripMenuItem.Click += normDataSetupToolStripMenuItem_Click;
            // changePasswordToolStripMenuItem
            changePasswordToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            resources.ApplyResources(changePasswordToolStripMenuItem, "changePasswordToolStripMenuItem");
            changePasswordToolStripMenuItem.ForeColor = Color.Black;
            changePasswordToolStripMenuItem.Name = "changePasswordToolStripMenuItem";
            menuStripExtender1.SetReference(changePasswordToolStripMenuItem, changePasswordToolStripMenuItem);
            changePasswordToolStripMenuItem.Click += changePasswordToolStripMenuItem_Click;
            // unlockProtectionToolStripMenuItem
            unlockProtectionToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            resources.ApplyResources(unlockProtectionToolStripMenuItem, "unlockProtectionToolStripMenuItem");
            unlockProtectionToolStripMenuItem.ForeColor = Color.Black;
            unlockProtectionToolStripMenuItem.Name = "unlockProtectionToolStripMenuItem";
            menuStripExtender1.SetReference(unlockProtectionToolStripMenuItem, unlockProtectionToolStripMenuItem);
            unlockProtectionToolStripMenuItem.Click += unlockProtectionToolStripMenuItem_Click;
            // languageToolStripMenuItem
            languageToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            resources.ApplyResources(languageToolStripMenuItem, "languageToolStripMenuItem");
            languageToolStripMenuItem.ForeColor = Color.Black;
            languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            menuStripExtender1.SetReference(languageToolStripMenuItem, languageToolStripMenuItem);
            // simulationModeToolStripMenuItem
            simulationModeToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            simulationModeToolStripMenuItem.CheckOnClick = true;
            resources.ApplyResources(simulationModeToolStripMenuItem, "simulationModeToolStripMenuItem");
            simulationModeToolStripMenuItem.ForeColor = Color.Black;
            simulationModeToolStripMenuItem.Name = "simulationModeToolStripMenuItem";
            menuStripExtender1.SetReference(simulationModeToolStripMenuItem, simulationModeToolStripMenuItem);
            simulationModeToolStripMenuItem.Click += simulationModeToolStripMenuItem_Click;
            // saveDatabaseReportToolStripMenuItem
            saveDatabaseReportToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            saveDatabaseReportToolStripMenuItem.CheckOnClick = true;
            resources.ApplyResources(saveDatabaseReportToolStripMenuItem, "saveDatabaseReportToolStripMenuItem");
            saveDatabaseReportToolStripMenuItem.ForeColor = Color.Black;
            saveDatabaseReportToolStripMenuItem.Name = "saveDatabaseReportToolStripMenuItem";
            menuStripExtender1.SetReference(saveDatabaseReportToolStripMenuItem, saveDatabaseReportToolStripMenuItem);
            saveDatabaseReportToolStripMenuItem.Click += saveDatabaseReportToolStripMenuItem_Click;
            // printToolStripMenuItem
            printToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            printToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { printToolStripMenuItem1, printPreviewToolStripMenuItem, printTemplateToolStripMenuItem });
            resources.ApplyResources(printToolStripMenuItem, "printToolStripMenuItem");
            printToolStripMenuItem.ForeColor = Color.Black;
            printToolStripMenuItem.Name = "printToolStripMenuItem";
            menuStripExtender1.SetReference(printToolStripMenuItem, printToolStripMenuItem);
            // printToolStripMenuItem1
            printToolStripMenuItem1.BackColor = Color.FromArgb(230, 241, 244);
            resources.ApplyResources(printToolStripMenuItem1, "printToolStripMenuItem1");
            printToolStripMenuItem1.ForeColor = Color.Black;
            printToolStripMenuItem1.Name = "printToolStripMenuItem1";
            menuStripExtender1.SetReference(printToolStripMenuItem1, printToolStripMenuItem1);
            printToolStripMenuItem1.Click += printToolStripMenuItem_Click;
            // printPreviewToolStripMenuItem
            printPreviewToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            resources.ApplyResources(printPreviewToolStripMenuItem, "printPreviewToolStripMenuItem");
            printPreviewToolStripMenuItem.ForeColor = Color.Black;
            printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            menuStripExtender1.SetReference(printPreviewToolStripMenuItem, printPreviewToolStripMenuItem);
            printPreviewToolStripMenuItem.Click += printPreviewToolStripMenuItem_Click;
            // printTemplateToolStripMenuItem
            printTemplateToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            resources.ApplyResources(printTemplateToolStripMenuItem, "printTemplateToolStripMenuItem");
            printTemplateToolStripMenuItem.ForeColor = Color.Black;
            printTemplateToolStripMenuItem.Name = "printTemplateToolStripMenuItem";
            menuStripExtender1.SetReference(printTemplateToolStripMenuItem, printTemplateToolStripMenuItem);
            printTemplateToolStripMenuItem.Click += printTemplateToolStripMenuItem_Click;
            // editToolStripMenuItem
            editToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { exportToolStripMenuItem });
            resources.ApplyResources(editToolStripMenuItem, "editToolStripMenuItem");
            editToolStripMenuItem.ForeColor = Color.Black;
            editToolStripMenuItem.Name = "editToolStripMenuItem";
            menuStripExtender1.SetReference(editToolStripMenuItem, editToolStripMenuItem);
            // exportToolStripMenuItem
            exportToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            resources.ApplyResources(exportToolStripMenuItem, "exportToolStripMenuItem");
            exportToolStripMenuItem.ForeColor = Color.Black;
            exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            menuStripExtender1.SetReference(exportToolStripMenuItem, exportToolStripMenuItem);
            exportToolStripMenuItem.Click += exportToolStripMenuItem_Click;
            // helpToolStripMenuItem
            helpToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { aboutToolStripMenuItem, operationToolStripMenuItem });
            resources.ApplyResources(helpToolStripMenuItem, "helpToolStripMenuItem");
            helpToolStripMenuItem.ForeColor = Color.Black;
            helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            menuStripExtender1.SetReference(helpToolStripMenuItem, helpToolStripMenuItem);
            // aboutToolStripMenuItem
            aboutToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            resources.ApplyResources(aboutToolStripMenuItem, "aboutToolStripMenuItem");
            aboutToolStripMenuItem.ForeColor = Color.Black;
            aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            menuStripExtender1.SetReference(aboutToolStripMenuItem, aboutToolStripMenuItem);
            aboutToolStripMenuItem.Click += aboutToolStripMenuItem_Click;
            // operationToolStripMenuItem
            operationToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
            resources.ApplyResources(operationToolStripMenuItem, "operationToolStripMenuItem");
            operationToolStripMenuItem.ForeColor = Color.Black;
            operationToolStripMenuItem.Name = "operationToolStripMenuItem";
            menuStripExtender1.SetReference(operationToolStripMenuItem, operationToolStripMenuItem);
            operationToolStripMenuItem.Click += operationToolStripMenuItem_Click;
            // checkBoxForcedStart
            resources.ApplyResources(checkBoxForcedStart, "checkBoxForcedStart");
            checkBoxForcedStart.ForeColor = Color.White;
            checkBoxForcedStart.Name = "checkBoxForcedStart";
            checkBoxForcedStart.UseVisualStyleBackColor = true;
            checkBoxForcedStart.Click += checkBoxPETube_Click;
            // startButton1
            resources.ApplyResources(startButton1, "startButton1");
            startButton1.BackColor = Color.Transparent;
            startButton1.ForeColor = Color.Black;
            startButton1.Name = "startButton1";
            toolTip1.SetToolTip(startButton1, resources.GetString("startButton1.ToolTip"));
            startButton1.UseVisualStyleBackColor = true;
            startButton1.MouseDown += startButton1_MouseDown;
            startButton1.MouseUp += startButton1_MouseUp;
            // toolTip1
            toolTip1.BackColor = Color.Transparent;
            toolTip1.OwnerDraw = true;
            // checkBoxSummary
            resources.ApplyResources(checkBoxSummary, "checkBoxSummary");
            checkBoxSummary.ForeColor = Color.White;
            checkBoxSummary.Name = "checkBoxSummary";
            toolTip1.SetToolTip(checkBoxSummary, resources.GetString("checkBoxSummary.ToolTip"));
            checkBoxSummary.UseVisualStyleBackColor = true;
            checkBoxSummary.CheckedChanged += checkBoxSummary_CheckedChanged;
            // menuGroupBox5
            menuGroupBox5.CanToggle = false;
            menuGroupBox5.CaptionAlignment = StringAlignment.Center;
            menuGroupBox5.CaptionFormatFlag = MenuGroupBox.FormatFlag.None;
            menuGroupBox5.CaptionStyle = MenuGroupBox.CaptionStyleEnum.Flat;
            menuGroupBox5.CaptionTextAlign = HorizontalAlignment.Left;
            menuGroupBox5.Controls.Add(checkBoxForcedStart);
            menuGroupBox5.Controls.Add(checkBoxSummary);
            menuGroupBox5.Controls.Add(iconButtonReport);
            menuGroupBox5.Controls.Add(checkBoxDualView);
            menuGroupBox5.ForeColor = Color.White;
            menuGroupBox5.HideControlsInCaption = false;
            resources.ApplyResources(menuGroupBox5, "menuGroupBox5");
            menuGroupBox5.Name = "menuGroupBox5";
            menuGroupBox5.RoundedCorners = Corners.BottomLeft;
            // panel1
            panel1.Controls.Add(contentFrame1);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // sessionListControl1
            sessionListControl1.BackColor = Color.Transparent;
            sessionListControl1.EnableCheckboxes = true;
            sessionListControl1.EnableMultiCheck = false;
            sessionListControl1.EnableResize = true;
            sessionListControl1.ExpandedHeight = 100;
            resources.ApplyResources(sessionListControl1, "sessionListControl1");
            sessionListControl1.Name = "sessionListControl1";
            sessionListControl1.SelectedIndex = -1;
            sessionListControl1.SelectedIndexChanged += sessionListControl1_SelectedIndexChanged;
            sessionListControl1.CheckedChanged += sessionListControl1_CheckedChanged;
            sessionListControl1.DragMouseDown += sessionListControl1_DragMouseDown;
            sessionListControl1.DragMouseUp += sessionListControl1_DragMouseUp;
            sessionListControl1.DragMouseMove += sessionListControl1_DragMouseMove;
            sessionListControl1.Collapsed += sessionListControl1_Collapsed;
            sessionListControl1.Expanded += sessionListControl1_Expanded;
            // contentFrame1
            contentFrame1.BackColor = Color.Empty;
            contentFrame1.Controls.Add(panel2);
            resources.ApplyResources(contentFrame1, "contentFrame1");
            contentFrame1.Name = "contentFrame1";
            // panel2
            panel2.Controls.Add(tableLayoutPanelAll);
            panel2.CornerRadius = 1;
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // tableLayoutPanelAll
            resources.ApplyResources(tableLayoutPanelAll, "tableLayoutPanelAll");
            tableLayoutPanelAll.Controls.Add(tableLayoutPanelGraphs, 0, 0);
            tableLayoutPanelAll.Controls.Add(testSummaryTable1, 1, 0);
            tableLayoutPanelAll.Controls.Add(bandSummaryTable1, 1, 1);
            tableLayoutPanelAll.Name = "tableLayoutPanelAll";
            // tableLayoutPanelGraphs
            resources.ApplyResources(tableLayoutPanelGraphs, "tableLayoutPanelGraphs");
            tableLayoutPanelGraphs.Controls.Add(probeView1, 0, 0);
            tableLayoutPanelGraphs.Controls.Add(echoView1, 0, 1);
            tableLayoutPanelGraphs.Name = "tableLayoutPanelGraphs";
            tableLayoutPanelAll.SetRowSpan(tableLayoutPanelGraphs, 2);
            // testSummaryTable1
            resources.ApplyResources(testSummaryTable1, "testSummaryTable1");
            testSummaryTable1.Name = "testSummaryTable1";
            testSummaryTable1.SupportPressure = true;
            testSummaryTable1.TargetPressure = 0;
            // bandSummaryTable1
            resources.ApplyResources(bandSummaryTable1, "bandSummaryTable1");
            bandSummaryTable1.Name = "bandSummaryTable1";
            // menuGroupBox7
            menuGroupBox7.CanToggle = false;
            menuGroupBox7.CaptionAlignment = StringAlignment.Center;
            menuGroupBox7.CaptionFormatFlag = MenuGroupBox.FormatFlag.None;
            menuGroupBox7.CaptionStyle = MenuGroupBox.CaptionStyleEnum.Flat;
            menuGroupBox7.CaptionTextAlign = HorizontalAlignment.Left;
            menuGroupBox7.Controls.Add(leakMeter1);
            menuGroupBox7.Controls.Add(radioButtonAmbient);
            menuGroupBox7.Controls.Add(radioButtonPeak);
            menuGroupBox7.ForeColor = Color.White;
            menuGroupBox7.HideControlsInCaption = false;
            resources.ApplyResources(menuGroupBox7, "menuGroupBox7");
            menuGroupBox7.Name = "menuGroupBox7";
            // leakMeter1
            resources.ApplyResources(leakMeter1, "leakMeter1");
            leakMeter1.ForeColor = Color.White;
            leakMeter1.Name = "leakMeter1";
            leakMeter1.TabStop = true;
            leakMeter1.Value = 0;
            // radioButtonAmbient
            resources.ApplyResources(radioButtonAmbient, "radioButtonAmbient");
            radioButtonAmbient.Checked = true;
            radioButtonAmbient.ForeColor = Color.White;
            radioButtonAmbient.Name = "radioButtonAmbient";
            radioButtonAmbient.TabStop = true;
            radioButtonAmbient.UseVisualStyleBackColor = true;
            radioButtonAmbient.Click += radioButtonAmbientPressure_Click;
            // radioButtonPeak
            resources.ApplyResources(radioButtonPeak, "radioButtonPeak");
            radioButtonPeak.ForeColor = Color.White;
            radioButtonPeak.Name = "radioButtonPeak";
            radioButtonPeak.UseVisualStyleBackColor = true;
            radioButtonPeak.Click += radioButtonPeakPressure_Click;
            // pauseButton1
            resources.ApplyResources(pauseButton1, "pauseButton1");
            pauseButton1.BackColor = Color.Transparent;
            pauseButton1.Name = "pauseButton1";
            pauseButton1.UseVisualStyleBackColor = true;
            pauseButton1.Click += pauseButton1_Click;
            // errorProviderLicense
            errorProviderLicense.ContainerControl = this;
            // TEMainUI
            AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            BackColor = SystemColors.Window;
            Controls.Add(menuGroupBox4);
            Controls.Add(menuGroupBox7);
            Controls.Add(pauseButton1);
            Controls.Add(menuGroupBox5);
            Controls.Add(menuGroupBox6);
            Controls.Add(sessionListControl1);
            Controls.Add(labelInstrumentImage);
            Controls.Add(roundButtonEar);
            Controls.Add(menuGroupBox3);
            Controls.Add(menuGroupBox1);
            Controls.Add(menuPanel1);
            Controls.Add(startButton1);
            Controls.Add(panel1);
            Name = "TEMainUI";
            Load += TEMainUI_Load;
            menuGroupBox6.ResumeLayout(false);
            labelInstrumentImage.ResumeLayout(false);
            menuGroupBox4.ResumeLayout(false);
            menuGroupBox4.PerformLayout();
            menuGroupBox3.ResumeLayout(false);
            menuGroupBox1.ResumeLayout(false);
            menuPanel1.ResumeLayout(false);
            menuPanel1.PerformLayout();
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            menuGroupBox5.ResumeLayout(false);
            menuGroupBox5.PerformLayout();
            panel1.ResumeLayout(false);
            contentFrame1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            tableLayoutPanelAll.ResumeLayout(false);
            tableLayoutPanelGraphs.ResumeLayout(false);
            menuGroupBox7.ResumeLayout(false);
            menuGroupBox7.PerformLayout();
            ((ISupportInitialize)errorProviderLicense).EndInit();
            ResumeLayout(false);
        }
    }
}
