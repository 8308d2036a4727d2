/*
 * Settings editor for one TE OAE test, hosted as a user control in a settings panel. The
 * constructor builds the controls, loads localized texts, fills the stimulus type list according
 * to the hardware flag and the license, copies values from the TestSettings object into the
 * controls, then enables or locks them according to the read-only flag. While the user edits, the
 * controls' state and the band lists live in this control. Only OnOK writes frequency items back
 * into testsettings.TestLineData, after checking the name and the pass count. License limits are
 * looked up through the shared LicenseManager instance each time they are needed.
 */
using System.ComponentModel;
using System.Linq;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.SuiteCommon.SuiteResources;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;
using TESettingsUI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources;
using Control = System.Windows.Forms.Control;
using Label = ZALNERO.Common.UI.Label;
using TextBox = ZALNERO.Common.UI.TextBox;
using GroupBox = ZALNERO.Common.UI.GroupBox;
using Button = ZALNERO.Common.UI.Button;
using CheckBox = ZALNERO.Common.UI.CheckBox;
using ComboBox = ZALNERO.Common.UI.ComboBox;
using TrackBar = ZALNERO.Common.UI.TrackBar;
using TabControl = ZALNERO.Common.UI.TabControl;
using TabPage = System.Windows.Forms.TabPage;
using RadioButton = ZALNERO.Common.UI.RadioButton;
using ToolTip = ZALNERO.Common.UI.ToolTip;
using Panel = ZALNERO.Common.UI.Panel;
using LicenseManager = ZALNERO.TEOAE.TECommon.LicenseManager;

namespace ZALNERO.TEOAE.TESettingsUI
{
    /// <summary>
    /// Implements the TE test control to be used in the main form settings panel. To create
    /// a new control object you must only instatiate the control and add it to a control with Controls.add
    /// </summary>
    public sealed partial class TEOAEControl : UserControl, TestControlInterface
    {
        /// <summary>
        /// Set once in the constructor; decides whether the editing controls and each FrequencyItem
        /// are enabled.
        /// </summary>
        private readonly bool isReadOnly;
        private readonly bool hasPressure;
        private readonly bool hasPressureLicense;

        /// <summary>
        /// The settings object being edited, kept by reference; the Enabled setter reads
        /// PassReferEnable from it and OnOK rewrites its TestLineData.
        /// </summary>
        private readonly TestSettings testsettings;

        private bool Checked;

        #region InitializeComponent
        private IContainer components;

        private Label nameOfSelectedTestLabel;
        private TextBox nameOfSelectedTestTextBox;
        private GroupBox groupBoxTESettings;
        private Label labelNoise;
        private Label labelRejectionLevel;
        private Slider sliderNoiseLevel;
        private Label labelStimulus;
        private Slider sliderStimulusLevel;
        private Label labelLevel;
        private GroupBox groupBox1;
        private TextBox textBoxFrequency;
        private Button buttonCostumAdd;
        private Button buttonCustomClear;
        private CheckBox checkBoxSelected;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private Label label10;
        private NumericUpDown numericUpDown1;
        private Label label11;
        private Slider slider1;
        private ComboBox comboxStimulusType;
        private Label labelType;
        private TrackBar trackBar1;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label label17;
        private TextBox textBoxFrequency2;
        private CheckBox checkBoxMeasureAtAmbientPressure;
        private TabControl tabControl2;
        private Label labelMaxTestTime;
        private CheckBox checkBoxEnablePassRefer;
        private Label labelMinbandtoPass;
        private NumericUpDown numericUpDownNumberOfPasses;
        private Label labelMaxTestTimeValue;
        private Slider sliderMaxDurationTime;
        private TabPage tabPageWindow;
        private Label label22;
        private ZALNERO.Common.UI.TabPage tabPageDisplay;
        private GroupBox groupBox4;
        private CheckBox checkBoxTEandClick;
        private CheckBox checkBoxWaveform;
        private GroupBox groupBox2;
        private RadioButton radioButtonAdvancedView;
        private RadioButton radioButtonBasicView;
        private GroupBox groupBox3;
        private RadioButton radioButtonSingleEar;
        private RadioButton radioButtonBothEar;
        private CheckBox checkShowSNRLabels;
        private Label label20;
        private Label labelHiPass;
        private Label label2;
        private Slider sliderHiPass;
        private RadioButton radioButtonSweeps;
        private RadioButton radioButtonSeconds;
        private ErrorProvider errorProviderLicense;
        private Label label37;
        private Label label38;
        private Label label40;
        private Label labelMandatory;
        private FlowLayoutPanel flowLayoutPanelFrequency;
        private Label label9;
        private FlowLayoutPanel flowLayoutPanelSmall;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPageStopCriteria;
        private TabPage tabPageTECriteria;
        private Slider sliderMaxDurationSweep;
        private Label labelMaxTestSweepValue;
        private Label label32;
        private Label label4;
        private CheckBox checkBoxStopCriteria;
        private Label labelSBandFrequency;
        private CheckBox checkBoxSummaryView;
        private ToolTip toolTip1;
        private Label labelTotalOAE;
        private Label label33;
        private Slider sliderTotalOAE;
        private Label labelMinSweeps;
        private Label label7;
        private Slider sliderMinSweeps;
        private Label labelWave;
        private Label labelMinRepro;
        private Slider sliderWave;
        private ComboBox comboBoxBandMethod;
        private Panel panelCostum;
        private Panel panelHalfOctave;
        private Panel panelCenter;
        private GroupBox groupBoxBands;
        private Label labelProbeWarning;
        private Label labelCommonTabError;
        private Label labelAdvancedTabError;
        private Button buttonCostumDel;
        private Label label1;
        private NumericUpDown numericLevelTolerance;
        private Label labelTolerance;
        private FrequencyItem frequencyItem1;
        private Label label21;
        private CheckBox checkBoxHO2000;
        private CheckBox checkBoxHO1410;
        private CheckBox checkBoxHO1000;
        private CheckBox checkBoxHO710;
        private CheckBox checkBoxHO500;
        private Label labelCenterFrequencies;
        private CheckBox checkBoxCenter4000;
        private CheckBox checkBoxCenter3000;
        private CheckBox checkBoxCenter2000;
        private CheckBox checkBoxCenter1500;
        private CheckBox checkBoxCenter1000;
        private CheckBox checkBoxCenter5600;
        private CheckBox checkBoxAutorun;
        private Label label23;
        private Label labelClickrate;
        private Label labelMinTE;
        private Label label34;
        private Slider sliderMinTE;
        private CheckBox checkBoxHO2820;
        private RadioButton radioButtonShortWindow;
        private RadioButton radioButtonLongWindow;
        private CheckBox checkBoxRejection;
        private Panel panelOldRecordingWindow;
        private Label labelOldReproWindow;
        private Label labelOldRecWindow;
        private Label label24;
        private Label label13;
        private CheckBox checkBoxForcedStart;

        /// <summary>
        /// Fetched from LicenseManager.Instance() on every access rather than cached, so each check
        /// sees that instance's current license state.
        /// </summary>
        private LicenseManager License
        {
            get { return LicenseManager.Instance(); }
        }

        public bool IsDirty
        {
            get;
            set;
        }

        /// <summary>
        /// Write-only switch that enables or disables every editing control in one step; it is
        /// private and has no getter, so reading Enabled elsewhere still reaches the inherited
        /// Control property.
        /// </summary>
        private bool Enabled
        {
            set
            {
                buttonCostumAdd.Enabled = value;
                buttonCustomClear.Enabled = value;
                buttonCostumDel.Enabled = value;

                nameOfSelectedTestTextBox.Enabled = value;

                sliderStimulusLevel.Enabled = value;

                numericLevelTolerance.Enabled = value;

                sliderNoiseLevel.Enabled = value;

                comboxStimulusType.Enabled = value;

                radioButtonSeconds.Enabled = value;
                radioButtonSweeps.Enabled = value;

                sliderMinSweeps.Enabled = value;
                sliderTotalOAE.Enabled = value;
                sliderMinTE.Enabled = value;
                sliderWave.Enabled = value;
                sliderHiPass.Enabled = value;

                checkBoxStopCriteria.Enabled = value;
                checkBoxMeasureAtAmbientPressure.Enabled = value;
                checkBoxForcedStart.Enabled = value;

                // Disabling always applies, but enabling only applies when pass/refer is on in the
                // settings; with PassReferEnable false the pass count keeps whatever enabled state
                // it already had.
                if (!value || testsettings.PassReferEnable)
                    numericUpDownNumberOfPasses.Enabled = value;

                radioButtonLongWindow.Enabled = value;
                radioButtonShortWindow.Enabled = value;

                radioButtonSingleEar.Enabled = value;
                radioButtonBasicView.Enabled = value;
                radioButtonAdvancedView.Enabled = value;

                // The three extra-view checkboxes are enabled only when advanced view is selected,
                // and are disabled whatever the view.
                if ((value && radioButtonAdvancedView.Checked) || (!value))
                {
                    checkBoxTEandClick.Enabled = value;
                    checkBoxWaveform.Enabled = value;
                    checkShowSNRLabels.Enabled = value;
                }
                checkBoxSummaryView.Enabled = value;
                checkBoxSelected.Enabled = value;
                // Pass/refer can be enabled only when stop criteria are checked: value true with
                // the stop-criteria box unchecked still gives false.
                checkBoxEnablePassRefer.Enabled = checkBoxStopCriteria.Checked & value;
                flowLayoutPanelSmall.Enabled = value;
                flowLayoutPanelFrequency.Enabled = value;
                groupBoxBands.Enabled = value;

                // On enable, the duration-mode handler is run with null arguments to set the two
                // duration sliders from the radio selection, and ValidateLicense then applies
                // license checks; on disable both sliders are simply turned off.
                if (value)
                {
                    radioButtonDuration_CheckedChanged(null, null);
                    ValidateLicense();
                }
                else
                {
                    sliderMaxDurationTime.Enabled = false;
                    sliderMaxDurationSweep.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Converts the license-dependent maximum in seconds into a slider position through
        /// GetSliderPosFromSeconds, so the return value is in slider steps, not seconds.
        /// </summary>
        private int MaxSecondsSliderSteps
        {
            get
            {
                return GetSliderPosFromSeconds(License.HasLicense(LicenseType.ExtendedDuration) ? TEConstants.MaxMeasurementSecondsExtended : TEConstants.MaxMeasurementSeconds);
            }
        }

        /// <summary>
        /// Unlike the seconds version, the sweep maximum is returned directly with no conversion,
        /// so sweeps map one to one to slider steps.
        /// </summary>
        private int MaxSweepsSliderSteps
        {
            get
            {
                return License.HasLicense(LicenseType.ExtendedDuration) ? TEConstants.MaxMeasurementSweepsExtended : TEConstants.MaxMeasurementSweeps;
            }
        }

        /// <summary>
        /// Separate band lists for the center, custom and half-octave band methods; the custom list
        /// count is compared against TEConstants.HHUBandLimit in the constructor.
        /// </summary>
        private readonly List<BandItem> centerBands = new List<BandItem>();
        private readonly List<BandItem> costumBands = new List<BandItem>();
        private readonly List<BandItem> halfOctaveBands = new List<BandItem>();

        private readonly List<int> selectedFrequencyItems = new List<int>();

        /// <summary>
        /// The Constructor
        /// </summary>
        /// <param name="settings">The settings object to display in the UI</param>
        /// <param name="isreadonly">Used to specify if the UI is readonly or not</param>
        /// <param name="haspressure">True if hardware Supports Pressure.</param>
        /// <param name="haspressurelicense">True if license to use Pressure is available</param>
        /// <param name="hasEclipseSupport">Indicates if the software is running on an Eclipse</param>
        public TEOAEControl(TestSettings settings, bool isreadonly, bool haspressure, bool haspressurelicense, bool hasEclipseSupport)
        {
            // The flags are stored before InitializeComponent so they are available to everything
            // called later in the constructor.
            isReadOnly = isreadonly;
            hasPressure = haspressure;
            hasPressureLicense = haspressurelicense;

            // Double buffering, painting only in WM_PAINT and user painting reduce flicker;
            // transparent back color support is required for the BackColor = Color.Transparent
            // assignment below, which WinForms rejects otherwise.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Assigned before ReadFromSettings and before Enabled is set, both of which read it.
            testsettings = settings;

            InitializeComponent();
            // Runs after InitializeComponent because it writes Text on controls that only exist
            // once that call has created them.
            UpdateResources();

            sliderMaxDurationTime.Minimum = TEConstants.MinMeasurementSeconds;
            sliderMaxDurationSweep.Minimum = TEConstants.MinMeasurementSweeps;

            BackColor = Color.Transparent;

            textBoxFrequency.Text = License.MinFrequency.ToString(CultureInfo.InvariantCulture);
            textBoxFrequency2.Text = "";

            // Set after UpdateResources on purpose: UpdateResources gives this radio button a
            // fixed millisecond range, and this assignment replaces it with one of two resource
            // strings chosen by hasEclipseSupport.
            radioButtonLongWindow.Text = hasEclipseSupport ? TECommon.Properties.Resources.LongRecordingWindowMillisecondsForEclipse : TECommon.Properties.Resources.LongRecordingWindowMilliseconds;

            // Periodic is always offered; Click is added only when hasEclipseSupport is false and
            // either the license allows linear click or the settings belong to a session protocol.
            comboxStimulusType.Items.Add(new EnumWrapper<StimulusType>(StimulusType.Periodic));

            // With hasEclipseSupport true the high-pass label, value and slider are hidden, and
            // Click is not offered even if the license would allow it.
            if (hasEclipseSupport)
            {
                label2.Visible = false;
                labelHiPass.Visible = false;
                sliderHiPass.Visible = false;
            }
            else if (License.LinearClick || settings.IsSessionProtocol)
            {
                comboxStimulusType.Items.Add(new EnumWrapper<StimulusType>(StimulusType.Click));
            }

            ReadFromSettings();

            // Runs after ReadFromSettings because the setter reads testsettings and the checked
            // state of the stop-criteria and advanced-view controls, so it must see the loaded
            // values.
            Enabled = !isReadOnly;

            // The panel is re-enabled after Enabled may have turned it off, because a disabled
            // parent disables all its children in WinForms; keeping it enabled lets the loop below
            // set each FrequencyItem from isReadOnly.
            flowLayoutPanelFrequency.Enabled = true;

            foreach (Control control in flowLayoutPanelFrequency.Controls)
            {
                // The exact type check skips any child that is not a FrequencyItem, including
                // subclasses.
                if (control.GetType() == typeof(FrequencyItem))
                    control.Enabled = !isReadOnly;
            }

            // At this point isHHUCompatible still holds its initializer true, so Add is disabled
            // once the custom band count reaches the limit; for example a limit of 4 with 4 custom
            // bands turns the button off.
            if (isHHUCompatible && costumBands.Count >= TEConstants.HHUBandLimit)
            {
                buttonCostumAdd.Enabled = false;
            }

        }

        /// <summary>
        /// Fills visible texts from the two resource sets; frequency checkboxes use the XHz format
        /// string with either a number or a range such as 500-710 for the half-octave bands.
        /// </summary>
        private void UpdateResources()
        {
            buttonCostumAdd.Text = SuiteResources.Properties.Resources.ButtonAdd;
            buttonCostumDel.Text = SuiteResources.Properties.Resources.ButtonDelete;
            buttonCustomClear.Text = SuiteResources.Properties.Resources.ButtonClear;
            checkBox1.Text = TECommon.Properties.Resources.CheckBoxIncludeResidualNoiseAsStopCriteria;
            checkBox2.Text = TECommon.Properties.Resources.CheckBoxIncludeTeCriteriaAsStopCriteria;
            checkBox3.Text = SuiteResources.Properties.Resources.CheckBoxEnablePassRefer;
            checkBoxAutorun.Text = SuiteResources.Properties.Resources.CheckBoxAutorun;
            checkBoxCenter1000.Text = String.Format(SuiteResources.Properties.Resources.XHz, 1000);
            checkBoxCenter1500.Text = String.Format(SuiteResources.Properties.Resources.XHz, 1500);
            checkBoxCenter2000.Text = String.Format(SuiteResources.Properties.Resources.XHz, 2000);
            checkBoxCenter3000.Text = String.Format(SuiteResources.Properties.Resources.XHz, 3000);
            checkBoxCenter4000.Text = String.Format(SuiteResources.Properties.Resources.XHz, 4000);
            checkBoxCenter5600.Text = String.Format(SuiteResources.Properties.Resources.XHz, 5600);
            checkBoxEnablePassRefer.Text = SuiteResources.Properties.Resources.CheckBoxEnablePassRefer;
            checkBoxHO1000.Text = String.Format(SuiteResources.Properties.Resources.XHz, "1000-1410");
            checkBoxHO1410.Text = String.Format(SuiteResources.Properties.Resources.XHz, "1410-2000");
            checkBoxHO2000.Text = String.Format(SuiteResources.Properties.Resources.XHz, "2000-2820");
            checkBoxHO2820.Text = String.Format(SuiteResources.Properties.Resources.XHz, "2820-4000");
            checkBoxHO500.Text = String.Format(SuiteResources.Properties.Resources.XHz, "500-710");
            checkBoxHO710.Text = String.Format(SuiteResources.Properties.Resources.XHz, "710-1000");
            checkBoxMeasureAtAmbientPressure.Text = SuiteResources.Properties.Resources.CheckBoxMeasureAtAmbientPressure;
            checkBoxRejection.Text = TECommon.Properties.Resources.CheckBoxAcceptableNoiseLevelOff;
            checkBoxStopCriteria.Text = TECommon.Properties.Resources.CheckBoxIncludeTeCriteriaAsStopCriteria;
            checkBoxSummaryView.Text = SuiteResources.Properties.Resources.CheckBoxSummaryView;
            checkBoxTEandClick.Text = TECommon.Properties.Resources.CheckBoxStimuliAndProbeCheck;
            checkBoxWaveform.Text = TECommon.Properties.Resources.CheckBoxResponseWaveform;
            checkShowSNRLabels.Text = TECommon.Properties.Resources.CheckBoxShowSnrLabels;
            groupBox1.Text = SuiteResources.Properties.Resources.GroupBoxHeaderCommonTestSettings;
            groupBox2.Text = TECommon.Properties.Resources.GroupBoxHeaderViewTe;
            groupBox3.Text = SuiteResources.Properties.Resources.GroupBoxHeaderEars;
            groupBox4.Text = TECommon.Properties.Resources.GroupBoxHeaderAdditionalViews;
            groupBoxBands.Text = TECommon.Properties.Resources.GroupBoxHeaderMethod;
            groupBoxTESettings.Text = TECommon.Properties.Resources.GroupBoxHeaderBandSettings;
            label1.Text = SuiteResources.Properties.Resources.dB;
            label10.Text = TECommon.Properties.Resources.LabelMinimumNumberOfBandsThatNeedsToPass;
            label13.Text = TECommon.Properties.Resources.RecordingWindow;
            label16.Text = "-";
            label2.Text = TECommon.Properties.Resources.LabelHighPassFilter;
            label20.Text = SuiteResources.Properties.Resources.SelectAll;
            label22.Text = TECommon.Properties.Resources.RecordingWindow;
            label23.Text = SuiteResources.Properties.Resources.StimulusRate;
            label32.Text = TECommon.Properties.Resources.MaxTestDuration;
            label33.Text = TECommon.Properties.Resources.MinTotalOae;
            label34.Text = TECommon.Properties.Resources.MinimumTeLevelAbbreviated;
            label37.Text = SuiteResources.Properties.Resources.Stop;
            label38.Text = SuiteResources.Properties.Resources.Start;
            label40.Text = SuiteResources.Properties.Resources.Frequency;
            label7.Text = TECommon.Properties.Resources.MinimumSweepsAbbreviated;
            // These numeric labels start as "0" placeholders until other code writes values into
            // them.
            labelClickrate.Text = "0";
            labelHiPass.Text = String.Format(SuiteResources.Properties.Resources.XHz, 1200);
            labelLevel.Text = SuiteResources.Properties.Resources.StimulusLevel;
            labelMandatory.Text = SuiteResources.Properties.Resources.Mandatory;
            labelMinbandtoPass.Text = TECommon.Properties.Resources.MinimumNumberOfBandsRequiredForAPass;
            labelMinRepro.Text = TECommon.Properties.Resources.MinimumReproducibilityAbbreviated;
            labelMinTE.Text = SuiteResources.Properties.Resources.dBSPL;
            labelNoise.Text = String.Format(SuiteResources.Properties.Resources.XdBSPL, 30);
            labelOldRecWindow.Text = "0";
            labelOldReproWindow.Text = "0";
            labelProbeWarning.Text = TECommon.Properties.Resources.ProbeCheckDisabledDuringTesting;
            labelRejectionLevel.Text = SuiteResources.Properties.Resources.AcceptableNoiseLevel;
            labelSBandFrequency.Text = SuiteResources.Properties.Resources.Frequencies;
            labelStimulus.Text = String.Format(SuiteResources.Properties.Resources.XdBpeSPL, 0);
            labelTolerance.Text = SuiteResources.Properties.Resources.LevelTolerance;
            labelType.Text = SuiteResources.Properties.Resources.StimulusType;
            labelWave.Text = SuiteResources.Properties.Resources.PercentUnit;
            nameOfSelectedTestLabel.Text = SuiteResources.Properties.Resources.NameOfSelectedTest;
            toolTip1.SetToolTip(numericLevelTolerance, TECommon.Properties.Resources.ToolTipToleranceOfTheLevels);
            radioButtonAdvancedView.Text = SuiteResources.Properties.Resources.AdvancedView;
            radioButtonBasicView.Text = SuiteResources.Properties.Resources.BasicView;
            radioButtonBothEar.Text = SuiteResources.Properties.Resources.BinauralView;
            // This long-window text is replaced later in the constructor, so it only stands while
            // UpdateResources is called on its own.
            radioButtonLongWindow.Text = String.Format(SuiteResources.Properties.Resources.Xms, "4 - 23");
            radioButtonSeconds.Text = TECommon.Properties.Resources.RadioButtonInSeconds;
            radioButtonShortWindow.Text = String.Format(SuiteResources.Properties.Resources.Xms, "4 - 12.5");
            radioButtonSingleEar.Text = SuiteResources.Properties.Resources.MonauralView;
            radioButtonSweeps.Text = TECommon.Properties.Resources.RadioButtonInSweeps;
            tabPage1.Text = SuiteResources.Properties.Resources.BasicSettings;
            tabPage2.Text = SuiteResources.Properties.Resources.AdvancedSettings;
            tabPageDisplay.Text = SuiteResources.Properties.Resources.DisplaySettings;
            tabPageStopCriteria.Text = SuiteResources.Properties.Resources.StopCriteriaSettings;
            tabPageTECriteria.Text = TECommon.Properties.Resources.TeCriteriaSettings;
            tabPageWindow.Text = TECommon.Properties.Resources.RecordingWindowSettings;
            labelCenterFrequencies.Text = TECommon.Properties.Resources.TESettingsCenterFrequencies;
            labelMaxTestTime.Text = TECommon.Properties.Resources.TESettingsStopCriteriaMaxTestTime;
            checkBoxForcedStart.Text = TECommon.Properties.Resources.String_TESettingsOverrideInEar;
            toolTip1.SetToolTip(checkBoxForcedStart, SuiteResources.Properties.Resources.String_ForcedStartTooltip);
        }

        public event onProtocolNameChangedDelegate onProtocolNameChanged;

        /// <summary>
        /// Raised when a property is changed in this settings control
        /// </summary>
        public event onPropertyChangedDelegate onPropertyChanged;

        /// <summary>
        /// This method is to be invoked when OK is pressed in the main form. 
        /// This way all the settings will be written to the settings object before the test is
        /// executed on hardware or saved.
        /// </summary>
        /// <returns>true if all correct, false otherwise.</returns>
        public bool OnOK()
        {
            // A name made only of spaces counts as empty because it is trimmed first; the user is
            // told and false is returned before anything is written to the settings.
            if (nameOfSelectedTestTextBox.Text.Trim().Length < 1)
            {
                TEMessageBox.Show(this, TECommon.Properties.Resources.String_SpecifyName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            // The required pass count may not exceed the number of frequency items: for example 3
            // passes with 2 items shows the band count warning and returns false.
            if (numericUpDownNumberOfPasses.Value > flowLayoutPanelFrequency.Controls.Count)
            {
                TEMessageBox.Show(this, TECommon.Properties.Resources.String_BandCountSmall, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Both checks come before the clear, so a failed OnOK leaves TestLineData as it was;
            // on success the list is rebuilt in the panel's display order.
            testsettings.TestLineData.Clear();
            // The loop casts every child of the panel to FrequencyItem, so the panel must hold
            // only FrequencyItem controls at this point.
            foreach (FrequencyItem item in flowLayoutPanelFrequency.Controls)
                testsettings.TestLineData.Add(item.testLineSetting);

            return true;
        }

        /// <summary>
        /// Explicit interface implementation, so the interface's TabIndex maps to the selected page
        /// of tabControl2 without clashing with the inherited Control.TabIndex.
        /// </summary>
        int TestControlInterface.TabIndex
        {
            get { return tabControl2.SelectedIndex; }
            set { tabControl2.SelectedIndex = value; }
        }

        private bool isHHUCompatible = true;
        /// <summary>
        /// The getter does not return the stored field; it recomputes from the current item count,
        /// true while the panel holds no more than TEConstants.HHUBandLimit items.
        /// </summary>
        public bool IsHHUCompatible
        {
            set { isHHUCompatible = value; }
            get { return flowLayoutPanelFrequency.Controls.Count <= TEConstants.HHUBandLimit; }
        }

        /// <summary>
        /// Valid only while flowLayoutPanelSmall holds at least one control; an empty panel gives
        /// false.
        /// </summary>
        public bool IsValid
        {
            get { return flowLayoutPanelSmall.Controls.Count > 0; }
        }

        private void TEOAEControl_Load(object sender, System.EventArgs e)
        {
            // The height is fixed at 515 pixels on load, replacing whatever size the designer or
            // host gave.
            Height = 515;
        }

        /// <summary>
        /// Returns band edges for the five listed center frequencies; neighboring bands share an
        /// edge, for example 1000 spans 840 to 1189 and 1500 starts at 1189. Only the 1000 band
        /// gets 8 as the sixth argument, the others 6. Any other CenterBand value throws an
        /// Exception.
        /// </summary>
        private BandItem GetDefaultCenterBand(CenterBand band)
        {
            switch (band)
            {
                case CenterBand._1000:
                    return new BandItem(840, 1189, -1, -1, 1000, 8, false);
                case CenterBand._1500:
                    return new BandItem(1189, 1682, -1, -1, 1500, 6, false);
                case CenterBand._2000:
                    return new BandItem(1682, 2379, -1, -1, 2000, 6, false);
                case CenterBand._3000:
                    return new BandItem(2379, 3365, -1, -1, 3000, 6, false);
                case CenterBand._4000:
                    return new BandItem(3365, 4759, -1, -1, 4000, 6, false);
                default:
                    throw new Exception("Wrong center band selection");
            }
        }

        #endregion

        /// <summary>
        /// Starts true when the control is created.
        /// </summary>
        private bool initializing = true;
        private bool disregardBandComboChange;
    }
}
