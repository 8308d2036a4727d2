using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.Versioning;
using System.Text;
using System.Windows.Forms;

using ZALNERO.Common.Types;
using ZALNERO.Common.UI;
using ZALNERO.Plugins.Suite.UI;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TETestData;
using TESettingsUI;

namespace ZALNERO.TEOAE.TESettingsUI
{
    public sealed partial class TEOAEControl : UserControl, TestControlInterface
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZALNERO.TEOAE.TESettingsUI.TEOAEControl));
            ZALNERO.TEOAE.TETestData.TestLineSetting testLineSetting1 = new ZALNERO.TEOAE.TETestData.TestLineSetting();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new ZALNERO.Common.UI.GroupBox();
            this.labelCommonTabError = new ZALNERO.Common.UI.Label();
            this.tabControl2 = new ZALNERO.Common.UI.TabControl();
            this.tabPageStopCriteria = new System.Windows.Forms.TabPage();
            this.checkBoxStopCriteria = new ZALNERO.Common.UI.CheckBox();
            this.sliderMaxDurationSweep = new ZALNERO.Common.UI.Slider();
            this.labelMaxTestSweepValue = new ZALNERO.Common.UI.Label();
            this.numericUpDownNumberOfPasses = new System.Windows.Forms.NumericUpDown();
            this.label32 = new ZALNERO.Common.UI.Label();
            this.labelMinbandtoPass = new ZALNERO.Common.UI.Label();
            this.checkBoxEnablePassRefer = new ZALNERO.Common.UI.CheckBox();
            this.label4 = new ZALNERO.Common.UI.Label();
            this.radioButtonSeconds = new ZALNERO.Common.UI.RadioButton();
            this.sliderMaxDurationTime = new ZALNERO.Common.UI.Slider();
            this.labelMaxTestTimeValue = new ZALNERO.Common.UI.Label();
            this.labelMaxTestTime = new ZALNERO.Common.UI.Label();
            this.radioButtonSweeps = new ZALNERO.Common.UI.RadioButton();
            this.tabPageTECriteria = new System.Windows.Forms.TabPage();
            this.sliderMinTE = new ZALNERO.Common.UI.Slider();
            this.labelMinTE = new ZALNERO.Common.UI.Label();
            this.label34 = new ZALNERO.Common.UI.Label();
            this.labelWave = new ZALNERO.Common.UI.Label();
            this.labelMinRepro = new ZALNERO.Common.UI.Label();
            this.sliderWave = new ZALNERO.Common.UI.Slider();
            this.labelTotalOAE = new ZALNERO.Common.UI.Label();
            this.label33 = new ZALNERO.Common.UI.Label();
            this.sliderTotalOAE = new ZALNERO.Common.UI.Slider();
            this.labelMinSweeps = new ZALNERO.Common.UI.Label();
            this.label7 = new ZALNERO.Common.UI.Label();
            this.sliderMinSweeps = new ZALNERO.Common.UI.Slider();
            this.label20 = new ZALNERO.Common.UI.Label();
            this.label40 = new ZALNERO.Common.UI.Label();
            this.label9 = new ZALNERO.Common.UI.Label();
            this.flowLayoutPanelFrequency = new System.Windows.Forms.FlowLayoutPanel();
            this.labelMandatory = new ZALNERO.Common.UI.Label();
            this.checkBoxSelected = new ZALNERO.Common.UI.CheckBox();
            this.tabPageWindow = new System.Windows.Forms.TabPage();
            this.panelOldRecordingWindow = new ZALNERO.Common.UI.Panel();
            this.labelOldReproWindow = new ZALNERO.Common.UI.Label();
            this.labelOldRecWindow = new ZALNERO.Common.UI.Label();
            this.label24 = new ZALNERO.Common.UI.Label();
            this.label13 = new ZALNERO.Common.UI.Label();
            this.radioButtonShortWindow = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonLongWindow = new ZALNERO.Common.UI.RadioButton();
            this.label23 = new ZALNERO.Common.UI.Label();
            this.labelClickrate = new ZALNERO.Common.UI.Label();
            this.label22 = new ZALNERO.Common.UI.Label();
            this.tabPageDisplay = new ZALNERO.Common.UI.TabPage();
            this.groupBox4 = new ZALNERO.Common.UI.GroupBox();
            this.checkBoxTEandClick = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxWaveform = new ZALNERO.Common.UI.CheckBox();
            this.groupBox2 = new ZALNERO.Common.UI.GroupBox();
            this.checkShowSNRLabels = new ZALNERO.Common.UI.CheckBox();
            this.radioButtonBasicView = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonAdvancedView = new ZALNERO.Common.UI.RadioButton();
            this.groupBox3 = new ZALNERO.Common.UI.GroupBox();
            this.checkBoxSummaryView = new ZALNERO.Common.UI.CheckBox();
            this.radioButtonSingleEar = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonBothEar = new ZALNERO.Common.UI.RadioButton();
            this.groupBoxTESettings = new ZALNERO.Common.UI.GroupBox();
            this.labelAdvancedTabError = new ZALNERO.Common.UI.Label();
            this.labelSBandFrequency = new ZALNERO.Common.UI.Label();
            this.groupBoxBands = new ZALNERO.Common.UI.GroupBox();
            this.comboBoxBandMethod = new ZALNERO.Common.UI.ComboBox();
            this.flowLayoutPanelSmall = new System.Windows.Forms.FlowLayoutPanel();
            this.tabControl1 = new ZALNERO.Common.UI.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.labelStimulus = new ZALNERO.Common.UI.Label();
            this.labelLevel = new ZALNERO.Common.UI.Label();
            this.sliderStimulusLevel = new ZALNERO.Common.UI.Slider();
            this.labelProbeWarning = new ZALNERO.Common.UI.Label();
            this.labelType = new ZALNERO.Common.UI.Label();
            this.comboxStimulusType = new ZALNERO.Common.UI.ComboBox();
            this.labelRejectionLevel = new ZALNERO.Common.UI.Label();
            this.sliderNoiseLevel = new ZALNERO.Common.UI.Slider();
            this.labelNoise = new ZALNERO.Common.UI.Label();
            this.checkBoxRejection = new ZALNERO.Common.UI.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.checkBoxForcedStart = new ZALNERO.Common.UI.CheckBox();
            this.label1 = new ZALNERO.Common.UI.Label();
            this.numericLevelTolerance = new System.Windows.Forms.NumericUpDown();
            this.labelTolerance = new ZALNERO.Common.UI.Label();
            this.sliderHiPass = new ZALNERO.Common.UI.Slider();
            this.label2 = new ZALNERO.Common.UI.Label();
            this.labelHiPass = new ZALNERO.Common.UI.Label();
            this.checkBoxMeasureAtAmbientPressure = new ZALNERO.Common.UI.CheckBox();
            this.label37 = new ZALNERO.Common.UI.Label();
            this.label38 = new ZALNERO.Common.UI.Label();
            this.textBoxFrequency2 = new ZALNERO.Common.UI.TextBox();
            this.buttonCustomClear = new ZALNERO.Common.UI.Button();
            this.textBoxFrequency = new ZALNERO.Common.UI.TextBox();
            this.buttonCostumAdd = new ZALNERO.Common.UI.Button();
            this.nameOfSelectedTestLabel = new ZALNERO.Common.UI.Label();
            this.nameOfSelectedTestTextBox = new ZALNERO.Common.UI.TextBox();
            this.checkBox1 = new ZALNERO.Common.UI.CheckBox();
            this.checkBox2 = new ZALNERO.Common.UI.CheckBox();
            this.checkBox3 = new ZALNERO.Common.UI.CheckBox();
            this.label10 = new ZALNERO.Common.UI.Label();
            this.label11 = new ZALNERO.Common.UI.Label();
            this.slider1 = new ZALNERO.Common.UI.Slider();
            this.trackBar1 = new ZALNERO.Common.UI.TrackBar();
            this.label14 = new ZALNERO.Common.UI.Label();
            this.label15 = new ZALNERO.Common.UI.Label();
            this.label16 = new ZALNERO.Common.UI.Label();
            this.label17 = new ZALNERO.Common.UI.Label();
            this.errorProviderLicense = new System.Windows.Forms.ErrorProvider(this.components);
            this.checkBoxCenter5600 = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxCenter4000 = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxCenter3000 = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxCenter2000 = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxCenter1500 = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxCenter1000 = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxHO2000 = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxHO1410 = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxHO1000 = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxHO710 = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxHO500 = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxHO2820 = new ZALNERO.Common.UI.CheckBox();
            this.toolTip1 = new ZALNERO.Common.UI.ToolTip();
            this.panelCenter = new ZALNERO.Common.UI.Panel();
            this.labelCenterFrequencies = new ZALNERO.Common.UI.Label();
            this.panelHalfOctave = new ZALNERO.Common.UI.Panel();
            this.label21 = new ZALNERO.Common.UI.Label();
            this.panelCostum = new ZALNERO.Common.UI.Panel();
            this.buttonCostumDel = new ZALNERO.Common.UI.Button();
            this.checkBoxAutorun = new ZALNERO.Common.UI.CheckBox();
            this.frequencyItem1 = new FrequencyItem();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPageStopCriteria.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfPasses)).BeginInit();
            this.tabPageTECriteria.SuspendLayout();
            this.flowLayoutPanelFrequency.SuspendLayout();
            this.tabPageWindow.SuspendLayout();
            this.panelOldRecordingWindow.SuspendLayout();
            this.tabPageDisplay.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBoxTESettings.SuspendLayout();
            this.groupBoxBands.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericLevelTolerance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderLicense)).BeginInit();
            this.panelCenter.SuspendLayout();
            this.panelHalfOctave.SuspendLayout();
            this.panelCostum.SuspendLayout();
            this.SuspendLayout();
            // 
            // numericUpDown1
            // 
            resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
            this.numericUpDown1.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZALNERO.Common.UI.Wrap.WrapWithoutGap;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.labelCommonTabError);
            this.groupBox1.Controls.Add(this.tabControl2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MakeRoomForImage = false;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // labelCommonTabError
            // 
            resources.ApplyResources(this.labelCommonTabError, "labelCommonTabError");
            this.labelCommonTabError.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelCommonTabError.BorderWidth = 1F;
            this.errorProviderLicense.SetError(this.labelCommonTabError, resources.GetString("labelCommonTabError.Error"));
            this.errorProviderLicense.SetIconAlignment(this.labelCommonTabError, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelCommonTabError.IconAlignment"))));
            this.labelCommonTabError.Name = "labelCommonTabError";
            this.labelCommonTabError.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelCommonTabError.SubIndicatorItem01 = true;
            this.labelCommonTabError.SubText = "";
            this.labelCommonTabError.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPageStopCriteria);
            this.tabControl2.Controls.Add(this.tabPageTECriteria);
            this.tabControl2.Controls.Add(this.tabPageWindow);
            this.tabControl2.Controls.Add(this.tabPageDisplay);
            resources.ApplyResources(this.tabControl2, "tabControl2");
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            // 
            // tabPageStopCriteria
            // 
            this.tabPageStopCriteria.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tabPageStopCriteria.Controls.Add(this.checkBoxStopCriteria);
            this.tabPageStopCriteria.Controls.Add(this.sliderMaxDurationSweep);
            this.tabPageStopCriteria.Controls.Add(this.labelMaxTestSweepValue);
            this.tabPageStopCriteria.Controls.Add(this.numericUpDownNumberOfPasses);
            this.tabPageStopCriteria.Controls.Add(this.label32);
            this.tabPageStopCriteria.Controls.Add(this.labelMinbandtoPass);
            this.tabPageStopCriteria.Controls.Add(this.checkBoxEnablePassRefer);
            this.tabPageStopCriteria.Controls.Add(this.label4);
            this.tabPageStopCriteria.Controls.Add(this.radioButtonSeconds);
            this.tabPageStopCriteria.Controls.Add(this.sliderMaxDurationTime);
            this.tabPageStopCriteria.Controls.Add(this.labelMaxTestTimeValue);
            this.tabPageStopCriteria.Controls.Add(this.labelMaxTestTime);
            this.tabPageStopCriteria.Controls.Add(this.radioButtonSweeps);
            resources.ApplyResources(this.tabPageStopCriteria, "tabPageStopCriteria");
            this.tabPageStopCriteria.Name = "tabPageStopCriteria";
            // 
            // checkBoxStopCriteria
            // 
            resources.ApplyResources(this.checkBoxStopCriteria, "checkBoxStopCriteria");
            this.checkBoxStopCriteria.ForeColor = System.Drawing.Color.White;
            this.checkBoxStopCriteria.Name = "checkBoxStopCriteria";
            this.checkBoxStopCriteria.UseVisualStyleBackColor = true;
            this.checkBoxStopCriteria.CheckedChanged += new System.EventHandler(this.checkBoxStopCriteria_CheckedChanged);
            // 
            // sliderMaxDurationSweep
            // 
            this.sliderMaxDurationSweep.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderMaxDurationSweep, "sliderMaxDurationSweep");
            this.sliderMaxDurationSweep.ForeColor = System.Drawing.Color.White;
            this.sliderMaxDurationSweep.LargeChange = 100;
            this.sliderMaxDurationSweep.Maximum = 5010;
            this.sliderMaxDurationSweep.Minimum = 1;
            this.sliderMaxDurationSweep.Name = "sliderMaxDurationSweep";
            this.sliderMaxDurationSweep.PaintType = ZALNERO.Common.UI.Slider.PaintTypes.WindowsTheme;
            this.sliderMaxDurationSweep.SmallChange = 10;
            this.sliderMaxDurationSweep.Snap = true;
            this.sliderMaxDurationSweep.TabStop = true;
            this.sliderMaxDurationSweep.Value = 30;
            this.sliderMaxDurationSweep.ValueChanged += new System.EventHandler(this.sliderMaxDurationSweep_ValueChanged);
            // 
            // labelMaxTestSweepValue
            // 
            resources.ApplyResources(this.labelMaxTestSweepValue, "labelMaxTestSweepValue");
            this.labelMaxTestSweepValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelMaxTestSweepValue.BorderWidth = 1F;
            this.labelMaxTestSweepValue.Name = "labelMaxTestSweepValue";
            this.labelMaxTestSweepValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelMaxTestSweepValue.SubIndicatorItem01 = true;
            this.labelMaxTestSweepValue.SubText = "";
            this.labelMaxTestSweepValue.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // numericUpDownNumberOfPasses
            // 
            resources.ApplyResources(this.numericUpDownNumberOfPasses, "numericUpDownNumberOfPasses");
            this.numericUpDownNumberOfPasses.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.numericUpDownNumberOfPasses.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNumberOfPasses.Name = "numericUpDownNumberOfPasses";
            this.numericUpDownNumberOfPasses.ReadOnly = true;
            this.numericUpDownNumberOfPasses.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDownNumberOfPasses.ValueChanged += new System.EventHandler(this.numericUpDownNumberOfPasses_ValueChanged);
            // 
            // label32
            // 
            this.label32.AutoEllipsis = true;
            resources.ApplyResources(this.label32, "label32");
            this.label32.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label32.BorderWidth = 1F;
            this.label32.Name = "label32";
            this.label32.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label32.SubIndicatorItem01 = true;
            this.label32.SubText = "";
            this.label32.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelMinbandtoPass
            // 
            resources.ApplyResources(this.labelMinbandtoPass, "labelMinbandtoPass");
            this.labelMinbandtoPass.AutoEllipsis = true;
            this.labelMinbandtoPass.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelMinbandtoPass.BorderWidth = 1F;
            this.labelMinbandtoPass.Name = "labelMinbandtoPass";
            this.labelMinbandtoPass.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelMinbandtoPass.SubIndicatorItem01 = true;
            this.labelMinbandtoPass.SubText = "";
            this.labelMinbandtoPass.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // checkBoxEnablePassRefer
            // 
            resources.ApplyResources(this.checkBoxEnablePassRefer, "checkBoxEnablePassRefer");
            this.checkBoxEnablePassRefer.ForeColor = System.Drawing.Color.White;
            this.checkBoxEnablePassRefer.Name = "checkBoxEnablePassRefer";
            this.checkBoxEnablePassRefer.UseVisualStyleBackColor = true;
            this.checkBoxEnablePassRefer.CheckedChanged += new System.EventHandler(this.checkBoxPassRefer_CheckedChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label4.BorderWidth = 1F;
            this.label4.Name = "label4";
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label4.SubIndicatorItem01 = true;
            this.label4.SubText = "";
            this.label4.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // radioButtonSeconds
            // 
            resources.ApplyResources(this.radioButtonSeconds, "radioButtonSeconds");
            this.radioButtonSeconds.Checked = true;
            this.radioButtonSeconds.ForeColor = System.Drawing.Color.White;
            this.radioButtonSeconds.Name = "radioButtonSeconds";
            this.radioButtonSeconds.TabStop = true;
            this.radioButtonSeconds.UseVisualStyleBackColor = true;
            this.radioButtonSeconds.CheckedChanged += new System.EventHandler(this.radioButtonDuration_CheckedChanged);
            // 
            // sliderMaxDurationTime
            // 
            this.sliderMaxDurationTime.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderMaxDurationTime, "sliderMaxDurationTime");
            this.sliderMaxDurationTime.ForeColor = System.Drawing.Color.White;
            this.sliderMaxDurationTime.Maximum = 149;
            this.sliderMaxDurationTime.Minimum = 1;
            this.sliderMaxDurationTime.Name = "sliderMaxDurationTime";
            this.sliderMaxDurationTime.PaintType = ZALNERO.Common.UI.Slider.PaintTypes.WindowsTheme;
            this.sliderMaxDurationTime.TabStop = true;
            this.sliderMaxDurationTime.Value = 30;
            this.sliderMaxDurationTime.ValueChanged += new System.EventHandler(this.sliderMaxTestTime_ValueChanged);
            // 
            // labelMaxTestTimeValue
            // 
            resources.ApplyResources(this.labelMaxTestTimeValue, "labelMaxTestTimeValue");
            this.labelMaxTestTimeValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelMaxTestTimeValue.BorderWidth = 1F;
            this.labelMaxTestTimeValue.Name = "labelMaxTestTimeValue";
            this.labelMaxTestTimeValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelMaxTestTimeValue.SubIndicatorItem01 = true;
            this.labelMaxTestTimeValue.SubText = "";
            this.labelMaxTestTimeValue.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelMaxTestTime
            // 
            this.labelMaxTestTime.AutoEllipsis = true;
            resources.ApplyResources(this.labelMaxTestTime, "labelMaxTestTime");
            this.labelMaxTestTime.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelMaxTestTime.BorderWidth = 1F;
            this.labelMaxTestTime.Name = "labelMaxTestTime";
            this.labelMaxTestTime.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelMaxTestTime.SubIndicatorItem01 = true;
            this.labelMaxTestTime.SubText = "";
            this.labelMaxTestTime.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // radioButtonSweeps
            // 
            resources.ApplyResources(this.radioButtonSweeps, "radioButtonSweeps");
            this.radioButtonSweeps.ForeColor = System.Drawing.Color.White;
            this.radioButtonSweeps.Name = "radioButtonSweeps";
            this.radioButtonSweeps.UseVisualStyleBackColor = true;
            this.radioButtonSweeps.CheckedChanged += new System.EventHandler(this.radioButtonDuration_CheckedChanged);
            // 
            // tabPageTECriteria
            // 
            this.tabPageTECriteria.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tabPageTECriteria.Controls.Add(this.sliderMinTE);
            this.tabPageTECriteria.Controls.Add(this.labelMinTE);
            this.tabPageTECriteria.Controls.Add(this.label34);
            this.tabPageTECriteria.Controls.Add(this.labelWave);
            this.tabPageTECriteria.Controls.Add(this.labelMinRepro);
            this.tabPageTECriteria.Controls.Add(this.sliderWave);
            this.tabPageTECriteria.Controls.Add(this.labelTotalOAE);
            this.tabPageTECriteria.Controls.Add(this.label33);
            this.tabPageTECriteria.Controls.Add(this.sliderTotalOAE);
            this.tabPageTECriteria.Controls.Add(this.labelMinSweeps);
            this.tabPageTECriteria.Controls.Add(this.label7);
            this.tabPageTECriteria.Controls.Add(this.sliderMinSweeps);
            this.tabPageTECriteria.Controls.Add(this.label20);
            this.tabPageTECriteria.Controls.Add(this.label40);
            this.tabPageTECriteria.Controls.Add(this.label9);
            this.tabPageTECriteria.Controls.Add(this.flowLayoutPanelFrequency);
            this.tabPageTECriteria.Controls.Add(this.labelMandatory);
            this.tabPageTECriteria.Controls.Add(this.checkBoxSelected);
            resources.ApplyResources(this.tabPageTECriteria, "tabPageTECriteria");
            this.tabPageTECriteria.Name = "tabPageTECriteria";
            // 
            // sliderMinTE
            // 
            this.sliderMinTE.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderMinTE, "sliderMinTE");
            this.sliderMinTE.ForeColor = System.Drawing.Color.White;
            this.sliderMinTE.Maximum = 5;
            this.sliderMinTE.Minimum = -10;
            this.sliderMinTE.Name = "sliderMinTE";
            this.sliderMinTE.PaintType = ZALNERO.Common.UI.Slider.PaintTypes.WindowsTheme;
            this.sliderMinTE.TabStop = true;
            this.sliderMinTE.Value = -10;
            this.sliderMinTE.ValueChanged += new System.EventHandler(this.sliderMinTE_ValueChanged);
            // 
            // labelMinTE
            // 
            this.labelMinTE.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelMinTE.BorderWidth = 1F;
            resources.ApplyResources(this.labelMinTE, "labelMinTE");
            this.labelMinTE.Name = "labelMinTE";
            this.labelMinTE.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelMinTE.SubIndicatorItem01 = true;
            this.labelMinTE.SubText = "";
            this.labelMinTE.SubTextColor = System.Drawing.Color.DarkGray;
            this.labelMinTE.UseCompatibleTextRendering = true;
            // 
            // label34
            // 
            this.label34.AutoEllipsis = true;
            resources.ApplyResources(this.label34, "label34");
            this.label34.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label34.BorderWidth = 1F;
            this.label34.Name = "label34";
            this.label34.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label34.SubIndicatorItem01 = true;
            this.label34.SubText = "";
            this.label34.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelWave
            // 
            this.labelWave.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelWave.BorderWidth = 1F;
            resources.ApplyResources(this.labelWave, "labelWave");
            this.labelWave.Name = "labelWave";
            this.labelWave.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelWave.SubIndicatorItem01 = true;
            this.labelWave.SubText = "";
            this.labelWave.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelMinRepro
            // 
            this.labelMinRepro.AutoEllipsis = true;
            resources.ApplyResources(this.labelMinRepro, "labelMinRepro");
            this.labelMinRepro.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelMinRepro.BorderWidth = 1F;
            this.labelMinRepro.Name = "labelMinRepro";
            this.labelMinRepro.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelMinRepro.SubIndicatorItem01 = true;
            this.labelMinRepro.SubText = "";
            this.labelMinRepro.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // sliderWave
            // 
            this.sliderWave.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderWave, "sliderWave");
            this.sliderWave.ForeColor = System.Drawing.Color.White;
            this.sliderWave.LargeChange = 5;
            this.sliderWave.Minimum = 45;
            this.sliderWave.Name = "sliderWave";
            this.sliderWave.PaintType = ZALNERO.Common.UI.Slider.PaintTypes.WindowsTheme;
            this.sliderWave.SmallChange = 5;
            this.sliderWave.Snap = true;
            this.sliderWave.TabStop = true;
            this.sliderWave.Value = 45;
            this.sliderWave.ValueChanged += new System.EventHandler(this.sliderWave_ValueChanged);
            // 
            // labelTotalOAE
            // 
            this.labelTotalOAE.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelTotalOAE.BorderWidth = 1F;
            resources.ApplyResources(this.labelTotalOAE, "labelTotalOAE");
            this.labelTotalOAE.Name = "labelTotalOAE";
            this.labelTotalOAE.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelTotalOAE.SubIndicatorItem01 = true;
            this.labelTotalOAE.SubText = "";
            this.labelTotalOAE.SubTextColor = System.Drawing.Color.DarkGray;
            this.labelTotalOAE.UseCompatibleTextRendering = true;
            // 
            // label33
            // 
            this.label33.AutoEllipsis = true;
            resources.ApplyResources(this.label33, "label33");
            this.label33.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label33.BorderWidth = 1F;
            this.label33.Name = "label33";
            this.label33.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label33.SubIndicatorItem01 = true;
            this.label33.SubText = "";
            this.label33.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // sliderTotalOAE
            // 
            this.sliderTotalOAE.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderTotalOAE, "sliderTotalOAE");
            this.sliderTotalOAE.ForeColor = System.Drawing.Color.White;
            this.sliderTotalOAE.Maximum = 30;
            this.sliderTotalOAE.Minimum = -1;
            this.sliderTotalOAE.Name = "sliderTotalOAE";
            this.sliderTotalOAE.PaintType = ZALNERO.Common.UI.Slider.PaintTypes.WindowsTheme;
            this.sliderTotalOAE.TabStop = true;
            this.sliderTotalOAE.Value = -1;
            this.sliderTotalOAE.ValueChanged += new System.EventHandler(this.sliderTotalOAE_ValueChanged);
            // 
            // labelMinSweeps
            // 
            this.labelMinSweeps.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelMinSweeps.BorderWidth = 1F;
            resources.ApplyResources(this.labelMinSweeps, "labelMinSweeps");
            this.labelMinSweeps.Name = "labelMinSweeps";
            this.labelMinSweeps.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelMinSweeps.SubIndicatorItem01 = true;
            this.labelMinSweeps.SubText = "";
            this.labelMinSweeps.SubTextColor = System.Drawing.Color.DarkGray;
            this.labelMinSweeps.UseCompatibleTextRendering = true;
            // 
            // label7
            // 
            this.label7.AutoEllipsis = true;
            resources.ApplyResources(this.label7, "label7");
            this.label7.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label7.BorderWidth = 1F;
            this.label7.Name = "label7";
            this.label7.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label7.SubIndicatorItem01 = true;
            this.label7.SubText = "";
            this.label7.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // sliderMinSweeps
            // 
            this.sliderMinSweeps.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderMinSweeps, "sliderMinSweeps");
            this.sliderMinSweeps.ForeColor = System.Drawing.Color.White;
            this.sliderMinSweeps.LargeChange = 100;
            this.sliderMinSweeps.Maximum = 5000;
            this.sliderMinSweeps.Minimum = 50;
            this.sliderMinSweeps.Name = "sliderMinSweeps";
            this.sliderMinSweeps.PaintType = ZALNERO.Common.UI.Slider.PaintTypes.WindowsTheme;
            this.sliderMinSweeps.SmallChange = 10;
            this.sliderMinSweeps.TabStop = true;
            this.sliderMinSweeps.Value = 50;
            this.sliderMinSweeps.ValueChanged += new System.EventHandler(this.sliderMinSweeps_ValueChanged);
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label20.BorderWidth = 1F;
            this.label20.Name = "label20";
            this.label20.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label20.SubIndicatorItem01 = true;
            this.label20.SubText = "";
            this.label20.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label40
            // 
            resources.ApplyResources(this.label40, "label40");
            this.label40.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label40.BorderWidth = 1F;
            this.label40.Name = "label40";
            this.label40.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label40.SubIndicatorItem01 = true;
            this.label40.SubText = "";
            this.label40.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label9.BorderWidth = 1F;
            this.label9.Name = "label9";
            this.label9.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label9.SubIndicatorItem01 = true;
            this.label9.SubText = "";
            this.label9.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // flowLayoutPanelFrequency
            // 
            resources.ApplyResources(this.flowLayoutPanelFrequency, "flowLayoutPanelFrequency");
            this.flowLayoutPanelFrequency.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(98)))), ((int)(((byte)(109)))));
            this.flowLayoutPanelFrequency.Controls.Add(this.frequencyItem1);
            this.flowLayoutPanelFrequency.Name = "flowLayoutPanelFrequency";
            // 
            // labelMandatory
            // 
            resources.ApplyResources(this.labelMandatory, "labelMandatory");
            this.labelMandatory.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelMandatory.BorderWidth = 1F;
            this.labelMandatory.Name = "labelMandatory";
            this.labelMandatory.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelMandatory.SubIndicatorItem01 = true;
            this.labelMandatory.SubText = "";
            this.labelMandatory.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // checkBoxSelected
            // 
            resources.ApplyResources(this.checkBoxSelected, "checkBoxSelected");
            this.checkBoxSelected.ForeColor = System.Drawing.Color.White;
            this.checkBoxSelected.Name = "checkBoxSelected";
            this.checkBoxSelected.ThreeState = true;
            this.checkBoxSelected.UseVisualStyleBackColor = true;
            this.checkBoxSelected.Click += new System.EventHandler(this.checkBoxSelected_Click);
            // 
            // tabPageWindow
            // 
            this.tabPageWindow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tabPageWindow.Controls.Add(this.panelOldRecordingWindow);
            this.tabPageWindow.Controls.Add(this.radioButtonShortWindow);
            this.tabPageWindow.Controls.Add(this.radioButtonLongWindow);
            this.tabPageWindow.Controls.Add(this.label23);
            this.tabPageWindow.Controls.Add(this.labelClickrate);
            this.tabPageWindow.Controls.Add(this.label22);
            this.tabPageWindow.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tabPageWindow, "tabPageWindow");
            this.tabPageWindow.Name = "tabPageWindow";
            // 
            // panelOldRecordingWindow
            // 
            this.panelOldRecordingWindow.Controls.Add(this.labelOldReproWindow);
            this.panelOldRecordingWindow.Controls.Add(this.labelOldRecWindow);
            this.panelOldRecordingWindow.Controls.Add(this.label24);
            this.panelOldRecordingWindow.Controls.Add(this.label13);
            resources.ApplyResources(this.panelOldRecordingWindow, "panelOldRecordingWindow");
            this.panelOldRecordingWindow.Name = "panelOldRecordingWindow";
            // 
            // labelOldReproWindow
            // 
            resources.ApplyResources(this.labelOldReproWindow, "labelOldReproWindow");
            this.labelOldReproWindow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelOldReproWindow.BorderWidth = 1F;
            this.labelOldReproWindow.Name = "labelOldReproWindow";
            this.labelOldReproWindow.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelOldReproWindow.SubIndicatorItem01 = true;
            this.labelOldReproWindow.SubText = "";
            this.labelOldReproWindow.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelOldRecWindow
            // 
            resources.ApplyResources(this.labelOldRecWindow, "labelOldRecWindow");
            this.labelOldRecWindow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelOldRecWindow.BorderWidth = 1F;
            this.labelOldRecWindow.Name = "labelOldRecWindow";
            this.labelOldRecWindow.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelOldRecWindow.SubIndicatorItem01 = true;
            this.labelOldRecWindow.SubText = "";
            this.labelOldRecWindow.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label24.BorderWidth = 1F;
            this.label24.Name = "label24";
            this.label24.RequiredIndicatorAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label24.SubIndicatorItem01 = true;
            this.label24.SubText = "";
            this.label24.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label13.BorderWidth = 1F;
            this.label13.Name = "label13";
            this.label13.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label13.SubIndicatorItem01 = true;
            this.label13.SubText = "";
            this.label13.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // radioButtonShortWindow
            // 
            resources.ApplyResources(this.radioButtonShortWindow, "radioButtonShortWindow");
            this.radioButtonShortWindow.ForeColor = System.Drawing.Color.White;
            this.radioButtonShortWindow.Name = "radioButtonShortWindow";
            this.radioButtonShortWindow.TabStop = true;
            this.radioButtonShortWindow.UseVisualStyleBackColor = false;
            this.radioButtonShortWindow.CheckedChanged += new System.EventHandler(this.radioButtonWindow_CheckedChanged);
            // 
            // radioButtonLongWindow
            // 
            resources.ApplyResources(this.radioButtonLongWindow, "radioButtonLongWindow");
            this.radioButtonLongWindow.ForeColor = System.Drawing.Color.White;
            this.radioButtonLongWindow.Name = "radioButtonLongWindow";
            this.radioButtonLongWindow.TabStop = true;
            this.radioButtonLongWindow.UseVisualStyleBackColor = false;
            this.radioButtonLongWindow.CheckedChanged += new System.EventHandler(this.radioButtonWindow_CheckedChanged);
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label23.BorderWidth = 1F;
            this.label23.Name = "label23";
            this.label23.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label23.SubIndicatorItem01 = true;
            this.label23.SubText = "";
            this.label23.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelClickrate
            // 
            this.labelClickrate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelClickrate.BorderWidth = 1F;
            resources.ApplyResources(this.labelClickrate, "labelClickrate");
            this.labelClickrate.Name = "labelClickrate";
            this.labelClickrate.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelClickrate.SubIndicatorItem01 = true;
            this.labelClickrate.SubText = "";
            this.labelClickrate.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label22.BorderWidth = 1F;
            this.label22.Name = "label22";
            this.label22.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label22.SubIndicatorItem01 = true;
            this.label22.SubText = "";
            this.label22.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // tabPageDisplay
            // 
            this.tabPageDisplay.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tabPageDisplay.Controls.Add(this.groupBox4);
            this.tabPageDisplay.Controls.Add(this.groupBox2);
            this.tabPageDisplay.Controls.Add(this.groupBox3);
            resources.ApplyResources(this.tabPageDisplay, "tabPageDisplay");
            this.tabPageDisplay.Name = "tabPageDisplay";
            // 
            // groupBox4
            // 
            this.groupBox4.CaptionFormat = ZALNERO.Common.UI.Wrap.WrapWithoutGap;
            this.groupBox4.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox4.Controls.Add(this.checkBoxTEandClick);
            this.groupBox4.Controls.Add(this.checkBoxWaveform);
            this.groupBox4.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.MakeRoomForImage = false;
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.WindowsTheme;
            this.groupBox4.TabStop = false;
            // 
            // checkBoxTEandClick
            // 
            resources.ApplyResources(this.checkBoxTEandClick, "checkBoxTEandClick");
            this.checkBoxTEandClick.Checked = true;
            this.checkBoxTEandClick.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxTEandClick.ForeColor = System.Drawing.Color.White;
            this.checkBoxTEandClick.Name = "checkBoxTEandClick";
            this.checkBoxTEandClick.UseVisualStyleBackColor = true;
            this.checkBoxTEandClick.CheckedChanged += new System.EventHandler(this.checkBoxTEandClick_CheckedChanged);
            // 
            // checkBoxWaveform
            // 
            resources.ApplyResources(this.checkBoxWaveform, "checkBoxWaveform");
            this.checkBoxWaveform.Checked = true;
            this.checkBoxWaveform.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxWaveform.ForeColor = System.Drawing.Color.White;
            this.checkBoxWaveform.Name = "checkBoxWaveform";
            this.checkBoxWaveform.UseVisualStyleBackColor = true;
            this.checkBoxWaveform.CheckedChanged += new System.EventHandler(this.checkBoxTEandClick_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.CaptionFormat = ZALNERO.Common.UI.Wrap.WrapWithoutGap;
            this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox2.Controls.Add(this.checkShowSNRLabels);
            this.groupBox2.Controls.Add(this.radioButtonBasicView);
            this.groupBox2.Controls.Add(this.radioButtonAdvancedView);
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.MakeRoomForImage = false;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.WindowsTheme;
            this.groupBox2.TabStop = false;
            // 
            // checkShowSNRLabels
            // 
            resources.ApplyResources(this.checkShowSNRLabels, "checkShowSNRLabels");
            this.checkShowSNRLabels.ForeColor = System.Drawing.Color.White;
            this.checkShowSNRLabels.Name = "checkShowSNRLabels";
            this.checkShowSNRLabels.UseVisualStyleBackColor = true;
            this.checkShowSNRLabels.CheckedChanged += new System.EventHandler(this.checkShowSNRLabels_CheckedChanged);
            // 
            // radioButtonBasicView
            // 
            resources.ApplyResources(this.radioButtonBasicView, "radioButtonBasicView");
            this.radioButtonBasicView.ForeColor = System.Drawing.Color.White;
            this.radioButtonBasicView.Name = "radioButtonBasicView";
            this.radioButtonBasicView.UseVisualStyleBackColor = true;
            this.radioButtonBasicView.CheckedChanged += new System.EventHandler(this.radioButtonView_CheckedChanged);
            // 
            // radioButtonAdvancedView
            // 
            resources.ApplyResources(this.radioButtonAdvancedView, "radioButtonAdvancedView");
            this.radioButtonAdvancedView.Checked = true;
            this.radioButtonAdvancedView.ForeColor = System.Drawing.Color.White;
            this.radioButtonAdvancedView.Name = "radioButtonAdvancedView";
            this.radioButtonAdvancedView.TabStop = true;
            this.radioButtonAdvancedView.UseVisualStyleBackColor = true;
            this.radioButtonAdvancedView.CheckedChanged += new System.EventHandler(this.radioButtonView_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.CaptionFormat = ZALNERO.Common.UI.Wrap.WrapWithoutGap;
            this.groupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox3.Controls.Add(this.checkBoxSummaryView);
            this.groupBox3.Controls.Add(this.radioButtonSingleEar);
            this.groupBox3.Controls.Add(this.radioButtonBothEar);
            this.groupBox3.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.MakeRoomForImage = false;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.WindowsTheme;
            this.groupBox3.TabStop = false;
            // 
            // checkBoxSummaryView
            // 
            resources.ApplyResources(this.checkBoxSummaryView, "checkBoxSummaryView");
            this.checkBoxSummaryView.ForeColor = System.Drawing.Color.White;
            this.checkBoxSummaryView.Name = "checkBoxSummaryView";
            this.checkBoxSummaryView.UseVisualStyleBackColor = true;
            this.checkBoxSummaryView.CheckedChanged += new System.EventHandler(this.checkBoxSummaryView_CheckedChanged);
            // 
            // radioButtonSingleEar
            // 
            resources.ApplyResources(this.radioButtonSingleEar, "radioButtonSingleEar");
            this.radioButtonSingleEar.ForeColor = System.Drawing.Color.White;
            this.radioButtonSingleEar.Name = "radioButtonSingleEar";
            this.radioButtonSingleEar.UseVisualStyleBackColor = true;
            this.radioButtonSingleEar.CheckedChanged += new System.EventHandler(this.radioButtonDefaultEar_CheckedChanged);
            // 
            // radioButtonBothEar
            // 
            resources.ApplyResources(this.radioButtonBothEar, "radioButtonBothEar");
            this.radioButtonBothEar.Checked = true;
            this.radioButtonBothEar.ForeColor = System.Drawing.Color.White;
            this.radioButtonBothEar.Name = "radioButtonBothEar";
            this.radioButtonBothEar.TabStop = true;
            this.radioButtonBothEar.UseVisualStyleBackColor = true;
            this.radioButtonBothEar.CheckedChanged += new System.EventHandler(this.radioButtonDefaultEar_CheckedChanged);
            // 
            // groupBoxTESettings
            // 
            this.groupBoxTESettings.CaptionFormat = ZALNERO.Common.UI.Wrap.WrapWithoutGap;
            this.groupBoxTESettings.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxTESettings.Controls.Add(this.labelAdvancedTabError);
            this.groupBoxTESettings.Controls.Add(this.labelSBandFrequency);
            this.groupBoxTESettings.Controls.Add(this.groupBoxBands);
            this.groupBoxTESettings.Controls.Add(this.flowLayoutPanelSmall);
            this.groupBoxTESettings.Controls.Add(this.tabControl1);
            resources.ApplyResources(this.groupBoxTESettings, "groupBoxTESettings");
            this.groupBoxTESettings.MakeRoomForImage = false;
            this.groupBoxTESettings.Name = "groupBoxTESettings";
            this.groupBoxTESettings.TabStop = false;
            // 
            // labelAdvancedTabError
            // 
            resources.ApplyResources(this.labelAdvancedTabError, "labelAdvancedTabError");
            this.labelAdvancedTabError.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelAdvancedTabError.BorderWidth = 1F;
            this.errorProviderLicense.SetIconAlignment(this.labelAdvancedTabError, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelAdvancedTabError.IconAlignment"))));
            this.labelAdvancedTabError.Name = "labelAdvancedTabError";
            this.labelAdvancedTabError.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelAdvancedTabError.SubIndicatorItem01 = true;
            this.labelAdvancedTabError.SubText = "";
            this.labelAdvancedTabError.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelSBandFrequency
            // 
            resources.ApplyResources(this.labelSBandFrequency, "labelSBandFrequency");
            this.labelSBandFrequency.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelSBandFrequency.BorderWidth = 1F;
            this.labelSBandFrequency.Name = "labelSBandFrequency";
            this.labelSBandFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelSBandFrequency.SubIndicatorItem01 = true;
            this.labelSBandFrequency.SubText = "";
            this.labelSBandFrequency.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // groupBoxBands
            // 
            this.groupBoxBands.CaptionFormat = ZALNERO.Common.UI.Wrap.WrapWithoutGap;
            this.groupBoxBands.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxBands.Controls.Add(this.comboBoxBandMethod);
            resources.ApplyResources(this.groupBoxBands, "groupBoxBands");
            this.groupBoxBands.MakeRoomForImage = false;
            this.groupBoxBands.Name = "groupBoxBands";
            this.groupBoxBands.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.TestDifference;
            this.groupBoxBands.TabStop = false;
            // 
            // comboBoxBandMethod
            // 
            this.comboBoxBandMethod.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxBandMethod.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxBandMethod, "comboBoxBandMethod");
            this.comboBoxBandMethod.FormattingEnabled = true;
            this.errorProviderLicense.SetIconAlignment(this.comboBoxBandMethod, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("comboBoxBandMethod.IconAlignment"))));
            this.comboBoxBandMethod.Name = "comboBoxBandMethod";
            this.comboBoxBandMethod.SelectedIndexChanged += new System.EventHandler(this.comboBoxBandMethod_SelectedIndexChanged);
            // 
            // flowLayoutPanelSmall
            // 
            resources.ApplyResources(this.flowLayoutPanelSmall, "flowLayoutPanelSmall");
            this.flowLayoutPanelSmall.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(98)))), ((int)(((byte)(109)))));
            this.flowLayoutPanelSmall.Name = "flowLayoutPanelSmall";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tabPage1.Controls.Add(this.labelStimulus);
            this.tabPage1.Controls.Add(this.labelLevel);
            this.tabPage1.Controls.Add(this.sliderStimulusLevel);
            this.tabPage1.Controls.Add(this.labelProbeWarning);
            this.tabPage1.Controls.Add(this.labelType);
            this.tabPage1.Controls.Add(this.comboxStimulusType);
            this.tabPage1.Controls.Add(this.labelRejectionLevel);
            this.tabPage1.Controls.Add(this.sliderNoiseLevel);
            this.tabPage1.Controls.Add(this.labelNoise);
            this.tabPage1.Controls.Add(this.checkBoxRejection);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            // 
            // labelStimulus
            // 
            resources.ApplyResources(this.labelStimulus, "labelStimulus");
            this.labelStimulus.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelStimulus.BorderWidth = 1F;
            this.labelStimulus.Name = "labelStimulus";
            this.labelStimulus.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelStimulus.SubIndicatorItem01 = true;
            this.labelStimulus.SubText = "";
            this.labelStimulus.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelLevel
            // 
            this.labelLevel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelLevel.BorderWidth = 1F;
            resources.ApplyResources(this.labelLevel, "labelLevel");
            this.labelLevel.Name = "labelLevel";
            this.labelLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelLevel.SubIndicatorItem01 = true;
            this.labelLevel.SubText = "";
            this.labelLevel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // sliderStimulusLevel
            // 
            this.sliderStimulusLevel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderStimulusLevel, "sliderStimulusLevel");
            this.sliderStimulusLevel.ForeColor = System.Drawing.Color.White;
            this.errorProviderLicense.SetIconAlignment(this.sliderStimulusLevel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("sliderStimulusLevel.IconAlignment"))));
            this.errorProviderLicense.SetIconPadding(this.sliderStimulusLevel, ((int)(resources.GetObject("sliderStimulusLevel.IconPadding"))));
            this.sliderStimulusLevel.Maximum = 90;
            this.sliderStimulusLevel.Minimum = 30;
            this.sliderStimulusLevel.Name = "sliderStimulusLevel";
            this.sliderStimulusLevel.PaintType = ZALNERO.Common.UI.Slider.PaintTypes.WindowsTheme;
            this.sliderStimulusLevel.TabStop = true;
            this.sliderStimulusLevel.Value = 83;
            this.sliderStimulusLevel.ValueChanged += new System.EventHandler(this.sliderStimulusLevel_ValueChanged);
            // 
            // labelProbeWarning
            // 
            this.labelProbeWarning.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelProbeWarning.BorderWidth = 1F;
            this.labelProbeWarning.ForeColor = System.Drawing.Color.Yellow;
            resources.ApplyResources(this.labelProbeWarning, "labelProbeWarning");
            this.labelProbeWarning.Name = "labelProbeWarning";
            this.labelProbeWarning.PaintType = ZALNERO.Common.UI.Label.PaintTypes.DefaultEraseBackground;
            this.labelProbeWarning.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelProbeWarning.SubIndicatorItem01 = true;
            this.labelProbeWarning.SubText = "";
            this.labelProbeWarning.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelType
            // 
            this.labelType.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelType.BorderWidth = 1F;
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            this.labelType.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelType.SubIndicatorItem01 = true;
            this.labelType.SubText = "";
            this.labelType.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // comboxStimulusType
            // 
            this.comboxStimulusType.BackColor = System.Drawing.SystemColors.Control;
            this.comboxStimulusType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboxStimulusType, "comboxStimulusType");
            this.comboxStimulusType.FormattingEnabled = true;
            this.comboxStimulusType.Name = "comboxStimulusType";
            this.comboxStimulusType.SelectedIndexChanged += new System.EventHandler(this.comboxStimulusType_SelectedIndexChanged);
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
            // sliderNoiseLevel
            // 
            this.sliderNoiseLevel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderNoiseLevel, "sliderNoiseLevel");
            this.sliderNoiseLevel.ForeColor = System.Drawing.Color.White;
            this.sliderNoiseLevel.Maximum = 60;
            this.sliderNoiseLevel.Minimum = 30;
            this.sliderNoiseLevel.Name = "sliderNoiseLevel";
            this.sliderNoiseLevel.PaintType = ZALNERO.Common.UI.Slider.PaintTypes.WindowsTheme;
            this.sliderNoiseLevel.TabStop = true;
            this.sliderNoiseLevel.Value = 30;
            this.sliderNoiseLevel.ValueChanged += new System.EventHandler(this.sliderRejectionLevel_ValueChanged);
            // 
            // labelNoise
            // 
            resources.ApplyResources(this.labelNoise, "labelNoise");
            this.labelNoise.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelNoise.BorderWidth = 1F;
            this.labelNoise.Name = "labelNoise";
            this.labelNoise.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNoise.SubIndicatorItem01 = true;
            this.labelNoise.SubText = "";
            this.labelNoise.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // checkBoxRejection
            // 
            resources.ApplyResources(this.checkBoxRejection, "checkBoxRejection");
            this.checkBoxRejection.ForeColor = System.Drawing.Color.White;
            this.checkBoxRejection.Name = "checkBoxRejection";
            this.checkBoxRejection.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tabPage2.Controls.Add(this.checkBoxForcedStart);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.numericLevelTolerance);
            this.tabPage2.Controls.Add(this.labelTolerance);
            this.tabPage2.Controls.Add(this.sliderHiPass);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.labelHiPass);
            this.tabPage2.Controls.Add(this.checkBoxMeasureAtAmbientPressure);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            // 
            // checkBoxForcedStart
            // 
            resources.ApplyResources(this.checkBoxForcedStart, "checkBoxForcedStart");
            this.checkBoxForcedStart.ForeColor = System.Drawing.Color.White;
            this.checkBoxForcedStart.Name = "checkBoxForcedStart";
            this.checkBoxForcedStart.UseVisualStyleBackColor = false;
            this.checkBoxForcedStart.CheckedChanged += new System.EventHandler(this.checkBoxForcedStart_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label1.BorderWidth = 1F;
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.SubIndicatorItem01 = true;
            this.label1.SubText = "";
            this.label1.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // numericLevelTolerance
            // 
            resources.ApplyResources(this.numericLevelTolerance, "numericLevelTolerance");
            this.numericLevelTolerance.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericLevelTolerance.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericLevelTolerance.Name = "numericLevelTolerance";
            this.numericLevelTolerance.ReadOnly = true;
            this.toolTip1.SetToolTip(this.numericLevelTolerance, resources.GetString("numericLevelTolerance.ToolTip"));
            this.numericLevelTolerance.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericLevelTolerance.ValueChanged += new System.EventHandler(this.numericLevelTolerance_ValueChanged);
            // 
            // labelTolerance
            // 
            this.labelTolerance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelTolerance.BorderWidth = 1F;
            resources.ApplyResources(this.labelTolerance, "labelTolerance");
            this.labelTolerance.Name = "labelTolerance";
            this.labelTolerance.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelTolerance.SubIndicatorItem01 = true;
            this.labelTolerance.SubText = "";
            this.labelTolerance.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // sliderHiPass
            // 
            this.sliderHiPass.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderHiPass, "sliderHiPass");
            this.sliderHiPass.ForeColor = System.Drawing.Color.White;
            this.sliderHiPass.LargeChange = 50;
            this.sliderHiPass.Maximum = 1200;
            this.sliderHiPass.Minimum = 450;
            this.sliderHiPass.Name = "sliderHiPass";
            this.sliderHiPass.PaintType = ZALNERO.Common.UI.Slider.PaintTypes.WindowsTheme;
            this.sliderHiPass.SmallChange = 50;
            this.sliderHiPass.TabStop = true;
            this.sliderHiPass.Value = 450;
            this.sliderHiPass.ValueChanged += new System.EventHandler(this.sliderHiPass_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoEllipsis = true;
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label2.BorderWidth = 1F;
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.SubIndicatorItem01 = true;
            this.label2.SubText = "";
            this.label2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelHiPass
            // 
            resources.ApplyResources(this.labelHiPass, "labelHiPass");
            this.labelHiPass.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelHiPass.BorderWidth = 1F;
            this.labelHiPass.Name = "labelHiPass";
            this.labelHiPass.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelHiPass.SubIndicatorItem01 = true;
            this.labelHiPass.SubText = "";
            this.labelHiPass.SubTextColor = System.Drawing.Color.DarkGray;
            this.labelHiPass.UseCompatibleTextRendering = true;
            // 
            // checkBoxMeasureAtAmbientPressure
            // 
            resources.ApplyResources(this.checkBoxMeasureAtAmbientPressure, "checkBoxMeasureAtAmbientPressure");
            this.checkBoxMeasureAtAmbientPressure.ForeColor = System.Drawing.Color.White;
            this.checkBoxMeasureAtAmbientPressure.Name = "checkBoxMeasureAtAmbientPressure";
            this.checkBoxMeasureAtAmbientPressure.UseVisualStyleBackColor = true;
            this.checkBoxMeasureAtAmbientPressure.CheckedChanged += new System.EventHandler(this.checkBoxMeasureAtAmbientPressure_CheckedChanged);
            // 
            // label37
            // 
            resources.ApplyResources(this.label37, "label37");
            this.label37.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label37.BorderWidth = 1F;
            this.label37.Name = "label37";
            this.label37.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label37.SubIndicatorItem01 = true;
            this.label37.SubText = "";
            this.label37.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label38
            // 
            resources.ApplyResources(this.label38, "label38");
            this.label38.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label38.BorderWidth = 1F;
            this.label38.Name = "label38";
            this.label38.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label38.SubIndicatorItem01 = true;
            this.label38.SubText = "";
            this.label38.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // textBoxFrequency2
            // 
            this.textBoxFrequency2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxFrequency2.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxFrequency2, "textBoxFrequency2");
            this.textBoxFrequency2.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxFrequency2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxFrequency2.Name = "textBoxFrequency2";
            this.textBoxFrequency2.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxFrequency2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxFrequency2_KeyDown);
            // 
            // buttonCustomClear
            // 
            resources.ApplyResources(this.buttonCustomClear, "buttonCustomClear");
            this.buttonCustomClear.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCustomClear.Name = "buttonCustomClear";
            this.buttonCustomClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // textBoxFrequency
            // 
            this.textBoxFrequency.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxFrequency.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxFrequency, "textBoxFrequency");
            this.textBoxFrequency.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxFrequency.ForeColor = System.Drawing.SystemColors.WindowText;
            this.errorProviderLicense.SetIconAlignment(this.textBoxFrequency, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxFrequency.IconAlignment"))));
            this.textBoxFrequency.Name = "textBoxFrequency";
            this.textBoxFrequency.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxFrequency.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxFrequency_KeyDown);
            // 
            // buttonCostumAdd
            // 
            this.buttonCostumAdd.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonCostumAdd, "buttonCostumAdd");
            this.buttonCostumAdd.Name = "buttonCostumAdd";
            this.buttonCostumAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // nameOfSelectedTestLabel
            // 
            resources.ApplyResources(this.nameOfSelectedTestLabel, "nameOfSelectedTestLabel");
            this.nameOfSelectedTestLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.nameOfSelectedTestLabel.BorderWidth = 1F;
            this.nameOfSelectedTestLabel.Name = "nameOfSelectedTestLabel";
            this.nameOfSelectedTestLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nameOfSelectedTestLabel.SubIndicatorItem01 = true;
            this.nameOfSelectedTestLabel.SubText = "";
            this.nameOfSelectedTestLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // nameOfSelectedTestTextBox
            // 
            this.nameOfSelectedTestTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.nameOfSelectedTestTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.nameOfSelectedTestTextBox, "nameOfSelectedTestTextBox");
            this.nameOfSelectedTestTextBox.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.nameOfSelectedTestTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nameOfSelectedTestTextBox.Name = "nameOfSelectedTestTextBox";
            this.nameOfSelectedTestTextBox.RegularExpression = null;
            this.nameOfSelectedTestTextBox.TextBackColor = System.Drawing.SystemColors.Window;
            this.nameOfSelectedTestTextBox.TextChanged += new System.EventHandler(this.nameOfSelectedTestTextBox_TextChanged);
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.ForeColor = System.Drawing.Color.White;
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.Checked = true;
            this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox2.ForeColor = System.Drawing.Color.White;
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.ForeColor = System.Drawing.Color.White;
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoEllipsis = true;
            this.label10.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label10.BorderWidth = 1F;
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            this.label10.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label10.SubIndicatorItem01 = true;
            this.label10.SubText = "";
            this.label10.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label11.BorderWidth = 1F;
            this.label11.Name = "label11";
            this.label11.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label11.SubIndicatorItem01 = true;
            this.label11.SubText = "";
            this.label11.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // slider1
            // 
            this.slider1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.slider1, "slider1");
            this.slider1.ForeColor = System.Drawing.Color.White;
            this.slider1.Maximum = 120;
            this.slider1.Minimum = 30;
            this.slider1.Name = "slider1";
            this.slider1.PaintType = ZALNERO.Common.UI.Slider.PaintTypes.WindowsTheme;
            this.slider1.TabStop = true;
            this.slider1.Value = 30;
            // 
            // trackBar1
            // 
            this.trackBar1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.trackBar1, "trackBar1");
            this.trackBar1.ForeColor = System.Drawing.Color.White;
            this.trackBar1.LargeChange = 1;
            this.trackBar1.Maximum = 5;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Value = 2;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label14.BorderWidth = 1F;
            this.label14.Name = "label14";
            this.label14.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label14.SubIndicatorItem01 = true;
            this.label14.SubText = "";
            this.label14.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label15.BorderWidth = 1F;
            this.label15.Name = "label15";
            this.label15.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label15.SubIndicatorItem01 = true;
            this.label15.SubText = "";
            this.label15.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label16.BorderWidth = 1F;
            this.label16.Name = "label16";
            this.label16.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label16.SubIndicatorItem01 = true;
            this.label16.SubText = "";
            this.label16.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label17.BorderWidth = 1F;
            this.label17.Name = "label17";
            this.label17.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label17.RoundCorners = ((ZALNERO.Common.UI.Corners)((((ZALNERO.Common.UI.Corners.TopLeft | ZALNERO.Common.UI.Corners.TopRight)
                    | ZALNERO.Common.UI.Corners.BottomLeft)
                    | ZALNERO.Common.UI.Corners.BottomRight)));
            this.label17.SubIndicatorItem01 = true;
            this.label17.SubText = "";
            this.label17.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // errorProviderLicense
            // 
            this.errorProviderLicense.ContainerControl = this;
            // 
            // checkBoxCenter5600
            // 
            resources.ApplyResources(this.checkBoxCenter5600, "checkBoxCenter5600");
            this.checkBoxCenter5600.ForeColor = System.Drawing.Color.White;
            this.errorProviderLicense.SetIconAlignment(this.checkBoxCenter5600, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxCenter5600.IconAlignment"))));
            this.errorProviderLicense.SetIconPadding(this.checkBoxCenter5600, ((int)(resources.GetObject("checkBoxCenter5600.IconPadding"))));
            this.checkBoxCenter5600.Name = "checkBoxCenter5600";
            this.checkBoxCenter5600.Tag = "";
            this.checkBoxCenter5600.UseVisualStyleBackColor = false;
            this.checkBoxCenter5600.CheckedChanged += new System.EventHandler(this.checkBoxCenter5600_CheckedChanged);
            // 
            // checkBoxCenter4000
            // 
            resources.ApplyResources(this.checkBoxCenter4000, "checkBoxCenter4000");
            this.checkBoxCenter4000.ForeColor = System.Drawing.Color.White;
            this.errorProviderLicense.SetIconAlignment(this.checkBoxCenter4000, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxCenter4000.IconAlignment"))));
            this.errorProviderLicense.SetIconPadding(this.checkBoxCenter4000, ((int)(resources.GetObject("checkBoxCenter4000.IconPadding"))));
            this.checkBoxCenter4000.Name = "checkBoxCenter4000";
            this.checkBoxCenter4000.Tag = "4002";
            this.checkBoxCenter4000.UseVisualStyleBackColor = false;
            this.checkBoxCenter4000.CheckedChanged += new System.EventHandler(this.checkBoxCenter4000_CheckedChanged);
            // 
            // checkBoxCenter3000
            // 
            resources.ApplyResources(this.checkBoxCenter3000, "checkBoxCenter3000");
            this.checkBoxCenter3000.ForeColor = System.Drawing.Color.White;
            this.errorProviderLicense.SetIconAlignment(this.checkBoxCenter3000, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxCenter3000.IconAlignment"))));
            this.errorProviderLicense.SetIconPadding(this.checkBoxCenter3000, ((int)(resources.GetObject("checkBoxCenter3000.IconPadding"))));
            this.checkBoxCenter3000.Name = "checkBoxCenter3000";
            this.checkBoxCenter3000.Tag = "2830";
            this.checkBoxCenter3000.UseVisualStyleBackColor = false;
            this.checkBoxCenter3000.CheckedChanged += new System.EventHandler(this.checkBoxCenter3000_CheckedChanged);
            // 
            // checkBoxCenter2000
            // 
            resources.ApplyResources(this.checkBoxCenter2000, "checkBoxCenter2000");
            this.checkBoxCenter2000.ForeColor = System.Drawing.Color.White;
            this.errorProviderLicense.SetIconAlignment(this.checkBoxCenter2000, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxCenter2000.IconAlignment"))));
            this.errorProviderLicense.SetIconPadding(this.checkBoxCenter2000, ((int)(resources.GetObject("checkBoxCenter2000.IconPadding"))));
            this.checkBoxCenter2000.Name = "checkBoxCenter2000";
            this.checkBoxCenter2000.Tag = "2002";
            this.checkBoxCenter2000.UseVisualStyleBackColor = false;
            this.checkBoxCenter2000.CheckedChanged += new System.EventHandler(this.checkBoxCenter2000_CheckedChanged);
            // 
            // checkBoxCenter1500
            // 
            resources.ApplyResources(this.checkBoxCenter1500, "checkBoxCenter1500");
            this.checkBoxCenter1500.ForeColor = System.Drawing.Color.White;
            this.errorProviderLicense.SetIconAlignment(this.checkBoxCenter1500, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxCenter1500.IconAlignment"))));
            this.errorProviderLicense.SetIconPadding(this.checkBoxCenter1500, ((int)(resources.GetObject("checkBoxCenter1500.IconPadding"))));
            this.checkBoxCenter1500.Name = "checkBoxCenter1500";
            this.checkBoxCenter1500.Tag = "1415";
            this.checkBoxCenter1500.UseVisualStyleBackColor = false;
            this.checkBoxCenter1500.CheckedChanged += new System.EventHandler(this.checkBoxCenter1500_CheckedChanged);
            // 
            // checkBoxCenter1000
            // 
            resources.ApplyResources(this.checkBoxCenter1000, "checkBoxCenter1000");
            this.checkBoxCenter1000.ForeColor = System.Drawing.Color.White;
            this.errorProviderLicense.SetIconAlignment(this.checkBoxCenter1000, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxCenter1000.IconAlignment"))));
            this.errorProviderLicense.SetIconPadding(this.checkBoxCenter1000, ((int)(resources.GetObject("checkBoxCenter1000.IconPadding"))));
            this.checkBoxCenter1000.Name = "checkBoxCenter1000";
            this.checkBoxCenter1000.Tag = "1000";
            this.checkBoxCenter1000.UseVisualStyleBackColor = false;
            this.checkBoxCenter1000.CheckedChanged += new System.EventHandler(this.checkBoxCenter1000_CheckedChanged);
            // 
            // checkBoxHO2000
            // 
            resources.ApplyResources(this.checkBoxHO2000, "checkBoxHO2000");
            this.checkBoxHO2000.ForeColor = System.Drawing.Color.White;
            this.errorProviderLicense.SetIconAlignment(this.checkBoxHO2000, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxHO2000.IconAlignment"))));
            this.errorProviderLicense.SetIconPadding(this.checkBoxHO2000, ((int)(resources.GetObject("checkBoxHO2000.IconPadding"))));
            this.checkBoxHO2000.Name = "checkBoxHO2000";
            this.checkBoxHO2000.UseVisualStyleBackColor = false;
            this.checkBoxHO2000.CheckedChanged += new System.EventHandler(this.checkBoxHO2000_CheckedChanged);
            // 
            // checkBoxHO1410
            // 
            resources.ApplyResources(this.checkBoxHO1410, "checkBoxHO1410");
            this.checkBoxHO1410.ForeColor = System.Drawing.Color.White;
            this.errorProviderLicense.SetIconAlignment(this.checkBoxHO1410, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxHO1410.IconAlignment"))));
            this.errorProviderLicense.SetIconPadding(this.checkBoxHO1410, ((int)(resources.GetObject("checkBoxHO1410.IconPadding"))));
            this.checkBoxHO1410.Name = "checkBoxHO1410";
            this.checkBoxHO1410.UseVisualStyleBackColor = false;
            this.checkBoxHO1410.CheckedChanged += new System.EventHandler(this.checkBoxHO1410_CheckedChanged);
            // 
            // checkBoxHO1000
            // 
            resources.ApplyResources(this.checkBoxHO1000, "checkBoxHO1000");
            this.checkBoxHO1000.ForeColor = System.Drawing.Color.White;
            this.errorProviderLicense.SetIconAlignment(this.checkBoxHO1000, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxHO1000.IconAlignment"))));
            this.errorProviderLicense.SetIconPadding(this.checkBoxHO1000, ((int)(resources.GetObject("checkBoxHO1000.IconPadding"))));
            this.checkBoxHO1000.Name = "checkBoxHO1000";
            this.checkBoxHO1000.UseVisualStyleBackColor = false;
            this.checkBoxHO1000.CheckedChanged += new System.EventHandler(this.checkBoxHO1000_CheckedChanged);
            // 
            // checkBoxHO710
            // 
            resources.ApplyResources(this.checkBoxHO710, "checkBoxHO710");
            this.checkBoxHO710.ForeColor = System.Drawing.Color.White;
            this.errorProviderLicense.SetIconAlignment(this.checkBoxHO710, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxHO710.IconAlignment"))));
            this.errorProviderLicense.SetIconPadding(this.checkBoxHO710, ((int)(resources.GetObject("checkBoxHO710.IconPadding"))));
            this.checkBoxHO710.Name = "checkBoxHO710";
            this.checkBoxHO710.UseVisualStyleBackColor = false;
            this.checkBoxHO710.CheckedChanged += new System.EventHandler(this.checkBoxHO710_CheckedChanged);
            // 
            // checkBoxHO500
            // 
            resources.ApplyResources(this.checkBoxHO500, "checkBoxHO500");
            this.checkBoxHO500.ForeColor = System.Drawing.Color.White;
            this.errorProviderLicense.SetIconAlignment(this.checkBoxHO500, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxHO500.IconAlignment"))));
            this.errorProviderLicense.SetIconPadding(this.checkBoxHO500, ((int)(resources.GetObject("checkBoxHO500.IconPadding"))));
            this.checkBoxHO500.Name = "checkBoxHO500";
            this.checkBoxHO500.UseVisualStyleBackColor = false;
            this.checkBoxHO500.CheckedChanged += new System.EventHandler(this.checkBoxHO500_CheckedChanged);
            // 
            // checkBoxHO2820
            // 
            resources.ApplyResources(this.checkBoxHO2820, "checkBoxHO2820");
            this.checkBoxHO2820.ForeColor = System.Drawing.Color.White;
            this.errorProviderLicense.SetIconAlignment(this.checkBoxHO2820, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxHO2820.IconAlignment"))));
            this.errorProviderLicense.SetIconPadding(this.checkBoxHO2820, ((int)(resources.GetObject("checkBoxHO2820.IconPadding"))));
            this.checkBoxHO2820.Name = "checkBoxHO2820";
            this.checkBoxHO2820.UseVisualStyleBackColor = false;
            this.checkBoxHO2820.CheckedChanged += new System.EventHandler(this.checkBoxHO2820_CheckedChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // panelCenter
            // 
            this.panelCenter.Controls.Add(this.checkBoxCenter5600);
            this.panelCenter.Controls.Add(this.labelCenterFrequencies);
            this.panelCenter.Controls.Add(this.checkBoxCenter4000);
            this.panelCenter.Controls.Add(this.checkBoxCenter3000);
            this.panelCenter.Controls.Add(this.checkBoxCenter2000);
            this.panelCenter.Controls.Add(this.checkBoxCenter1500);
            this.panelCenter.Controls.Add(this.checkBoxCenter1000);
            resources.ApplyResources(this.panelCenter, "panelCenter");
            this.panelCenter.Name = "panelCenter";
            // 
            // labelCenterFrequencies
            // 
            this.labelCenterFrequencies.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelCenterFrequencies.BorderWidth = 1F;
            resources.ApplyResources(this.labelCenterFrequencies, "labelCenterFrequencies");
            this.labelCenterFrequencies.Name = "labelCenterFrequencies";
            this.labelCenterFrequencies.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelCenterFrequencies.SubIndicatorItem01 = true;
            this.labelCenterFrequencies.SubText = "";
            this.labelCenterFrequencies.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // panelHalfOctave
            // 
            this.panelHalfOctave.Controls.Add(this.checkBoxHO2820);
            this.panelHalfOctave.Controls.Add(this.label21);
            this.panelHalfOctave.Controls.Add(this.checkBoxHO2000);
            this.panelHalfOctave.Controls.Add(this.checkBoxHO1410);
            this.panelHalfOctave.Controls.Add(this.checkBoxHO1000);
            this.panelHalfOctave.Controls.Add(this.checkBoxHO710);
            this.panelHalfOctave.Controls.Add(this.checkBoxHO500);
            resources.ApplyResources(this.panelHalfOctave, "panelHalfOctave");
            this.panelHalfOctave.Name = "panelHalfOctave";
            // 
            // label21
            // 
            this.label21.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label21.BorderWidth = 1F;
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            this.label21.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label21.SubIndicatorItem01 = true;
            this.label21.SubText = "";
            this.label21.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // panelCostum
            // 
            this.panelCostum.Controls.Add(this.buttonCustomClear);
            this.panelCostum.Controls.Add(this.buttonCostumDel);
            this.panelCostum.Controls.Add(this.label37);
            this.panelCostum.Controls.Add(this.label38);
            this.panelCostum.Controls.Add(this.buttonCostumAdd);
            this.panelCostum.Controls.Add(this.textBoxFrequency2);
            this.panelCostum.Controls.Add(this.textBoxFrequency);
            resources.ApplyResources(this.panelCostum, "panelCostum");
            this.panelCostum.Name = "panelCostum";
            // 
            // buttonCostumDel
            // 
            this.buttonCostumDel.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonCostumDel, "buttonCostumDel");
            this.buttonCostumDel.Name = "buttonCostumDel";
            this.buttonCostumDel.Click += new System.EventHandler(this.RemoveFrequencyItems);
            // 
            // checkBoxAutorun
            // 
            resources.ApplyResources(this.checkBoxAutorun, "checkBoxAutorun");
            this.checkBoxAutorun.Checked = true;
            this.checkBoxAutorun.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutorun.ForeColor = System.Drawing.Color.White;
            this.checkBoxAutorun.Name = "checkBoxAutorun";
            this.checkBoxAutorun.UseVisualStyleBackColor = false;
            this.checkBoxAutorun.CheckedChanged += new System.EventHandler(this.checkBoxAutorun_CheckedChanged);
            // 
            // frequencyItem1
            // 
            resources.ApplyResources(this.frequencyItem1, "frequencyItem1");
            this.frequencyItem1.BackColor = System.Drawing.Color.Transparent;
            this.frequencyItem1.Checked = false;
            this.frequencyItem1.MinSNR = 6;
            this.frequencyItem1.Name = "frequencyItem1";
            this.frequencyItem1.Selected = false;
            testLineSetting1.CenterFrequency = 0;
            testLineSetting1.EndFrequency = 0;
            testLineSetting1.ExactEndFrequency = 0;
            testLineSetting1.ExactStartFrequency = 0;
            testLineSetting1.LineName = "0.00";
            testLineSetting1.Mandatory = false;
            testLineSetting1.MinSNR = 6;
            testLineSetting1.StartFrequency = 0;
            this.frequencyItem1.testLineSetting = testLineSetting1;
            // 
            // TEOAEControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.DimGray;
            this.Controls.Add(this.checkBoxAutorun);
            this.Controls.Add(this.panelHalfOctave);
            this.Controls.Add(this.panelCostum);
            this.Controls.Add(this.panelCenter);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxTESettings);
            this.Controls.Add(this.nameOfSelectedTestTextBox);
            this.Controls.Add(this.nameOfSelectedTestLabel);
            this.DoubleBuffered = true;
            resources.ApplyResources(this, "$this");
            this.Name = "TEOAEControl";
            this.Load += new System.EventHandler(this.TEOAEControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabControl2.ResumeLayout(false);
            this.tabPageStopCriteria.ResumeLayout(false);
            this.tabPageStopCriteria.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfPasses)).EndInit();
            this.tabPageTECriteria.ResumeLayout(false);
            this.tabPageTECriteria.PerformLayout();
            this.flowLayoutPanelFrequency.ResumeLayout(false);
            this.flowLayoutPanelFrequency.PerformLayout();
            this.tabPageWindow.ResumeLayout(false);
            this.tabPageWindow.PerformLayout();
            this.panelOldRecordingWindow.ResumeLayout(false);
            this.panelOldRecordingWindow.PerformLayout();
            this.tabPageDisplay.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBoxTESettings.ResumeLayout(false);
            this.groupBoxTESettings.PerformLayout();
            this.groupBoxBands.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericLevelTolerance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderLicense)).EndInit();
            this.panelCenter.ResumeLayout(false);
            this.panelCenter.PerformLayout();
            this.panelHalfOctave.ResumeLayout(false);
            this.panelHalfOctave.PerformLayout();
            this.panelCostum.ResumeLayout(false);
            this.panelCostum.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
