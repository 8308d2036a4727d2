/*
 * Lets the user view and edit one StandardReflexSettings object through WinForms controls, then
 * writes the edits back into that same object. The constructor fills the controls in a fixed
 * order: designer setup, placeholder texts, defaults, stored values, then the stimulus list handed
 * to SubReflexesControl. Only after that does it turn on change tracking. Control events then pass
 * through PropertyChanged, which raises TestPropertyChangedEvent and sets the settingsChanged
 * flag. Picking a probe tone rebuilds the scale and stop-criteria texts and recomputes whether
 * ipsilateral stimuli are allowed. The host drives the page through SetupFormInterface: IsValid,
 * ControlChanged, Save and SetReadOnly.
 */
using System;
using System.ComponentModel;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ImpCommon.Properties;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Settings page for one acoustic reflex test. It edits the StandardReflexSettings passed in
    /// and writes back to that same object in Save.
    /// </summary>
    public class ReflexSetupControl : IaUserControl, SetupFormInterface
    {
        /// <summary>
        /// Cast from the constructor argument, so any TestSettings that is not a
        /// StandardReflexSettings throws InvalidCastException there.
        /// </summary>
        private readonly StandardReflexSettings standardReflexSettings;
        /// <summary>
        /// Readonly and set only at the end of the constructor. Control events raised while
        /// defaults and stored values are loaded are therefore not reported as user changes.
        /// </summary>
        private readonly bool doneInitializing;
        /// <summary>
        /// Never reset once set, so ControlChanged stays true after the first edit for the life of
        /// the control.
        /// </summary>
        private bool settingsChanged;

        /// <summary>
        /// Unit texts, read once in the constructor and reused to build the scale captions and
        /// stop-criteria items.
        /// </summary>
        private readonly string strMl;
        private readonly string strMmho;
        /// <summary>
        /// Criterion names looked up once. UpdatetestStopCriteriaComboBoxText builds the combo
        /// items from these with or without threshold values.
        /// </summary>
        private readonly string strNormal;
        private readonly string strRobust;
        private readonly string strSensitive;
        private readonly string strVerySensitive;
        
        /// <summary>
        /// Designer container, disposed in Dispose when it is not null.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Checked maps to TestType.Threshold in GetSelectedTestType. fixedIntensitiesRadiioButton
        /// is its partner and maps to TestType.Standard.
        /// </summary>
        private RadioButton reflexGrowthRadioButton;
        private RadioButton fixedIntensitiesRadiioButton;
        /// <summary>
        /// Checked maps to StopCriteria.MaxNumberOfStimuli. Any other state, including
        /// autoStopRadioButton checked, saves as AutoStop.
        /// </summary>
        private RadioButton FixedNumberOfReflexesRadioButton;
        private Label nameOfSelectedTestLabel;
        private TextBox nameOfSelectedTestTextBox;
        private Label levelIncreaseLabel;
        private ComboBox levelIncreaseComboBox;
        private RadioButton autoStopRadioButton;
        /// <summary>
        /// Owns the stimulus list. Its SettingsChanged event is forwarded to PropertyChanged, and
        /// its IsValid is the page's only validation.
        /// </summary>
        private SubReflexesControl subReflexesControl;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox reflexGrowthParametersGroupBox;
        /// <summary>
        /// Range -50..50. Its value is shown in peakPressureOffsetLabel and saved as
        /// PeakPressureOffset.
        /// </summary>
        private SetupScrollBar peakPressureOffsetScrollBar;
        private CheckBox checkBoxAmbientPressure;
        private CheckBox compensateCheckBox;
        private Label peakPressureOffsetLabel;
        private Label probeToneFreqLabel;
        private ComboBox probeToneFrequencyComboBox;
        private GroupBox groupBox6;
        private RadioButton DisplayNegativeRadioButton;
        private RadioButton DisplayPositiveRB;
        private GroupBox groupBoxDisplayAs;
        private RadioButton NumbersRB;
        private RadioButton GraphRB;
        private ZALNERO.Common.UI.GroupBox DisplayMode;
        private RadioButton Display_0_25_RB;
        private RadioButton Display_0_15_RB;
        private GroupBox groupBox7;
        private CheckBox AGCcheckBox;
        private MenuGroupBox menuGroupBox1;
        private GroupBox generalParametersGroupBox;
        private CheckBox checkBoxPrintOnlyTwo;
        private ComboBox testStopCriteriaComboBox;
        private Label testStopCriteriaLabel;
        private CheckBox checkBoxShowDeflection;
        private CheckBox checkBoxPump_active_between_reflexes;
        private Label smoothingIndexLabel;
        private SetupScrollBar smoothingIndexScrollBar;
        private ImpTestUI.GeneralReflexGraph generalReflexGraph1;
        private Label labelPrintOnlyLoudest;
        private Label label2;
        private RadioButton radioButtonPulsed;
        private RadioButton radioButtonContinuous;
        private Label label1;

        /// <summary>
        /// Raised by PropertyChanged with null args, and only after the constructor has finished.
        /// </summary>
        public event EventHandler TestPropertyChangedEvent;
        /// <summary>
        /// Raised with the current text box text on every text change. The constructor's own
        /// assignment has no listeners yet.
        /// </summary>
        public event NameChangedDelegate NameChanged;

        /// <summary>
        /// The settings object is kept by reference and never copied. Save writes into it, so the
        /// caller owns undoing unwanted edits.
        /// </summary>
        public ReflexSetupControl(TestSettings srSettings)
        {
            // Must run first: every control field is created here, and the designer checks
            // radioButtonContinuous and autoStopRadioButton.
            InitializeComponent();
            // Unit and criterion texts must be loaded before the placeholder items below are built
            // from them.
            strMl = Resources.StringMl;
            strMmho = Resources.StringMmho;
            strNormal = TestStopCriteriaDictionary.GetTestStopCriteriaText(TestStopCriteria.Normal);
            strRobust = TestStopCriteriaDictionary.GetTestStopCriteriaText(TestStopCriteria.Robust);
            strSensitive = TestStopCriteriaDictionary.GetTestStopCriteriaText(TestStopCriteria.Sensitive);
            strVerySensitive = TestStopCriteriaDictionary.GetTestStopCriteriaText(TestStopCriteria.VerySensitive);

            // Everything below reads this object, so the cast must come before any control is
            // filled from it.
            standardReflexSettings = (StandardReflexSettings) srSettings;

            // This raises TextChanged, but PropertyChanged ignores it because initialization is
            // not done. NameChanged cannot have subscribers before the constructor returns.
            nameOfSelectedTestTextBox.Text = standardReflexSettings.TestName;
            // Starts with the advanced settings group expanded.
            menuGroupBox1.Minimized = false;
            // Bound before SetDefaultValues, which selects index 4 of this list.
            levelIncreaseComboBox.DataSource = LevelIncreaseDictionary.GetlevelIncreaseList();


            // These first items let SetDefaultValues set SelectedIndex to 0 without an
            // out-of-range exception. SetupUserInterface later replaces them with texts that
            // depend on the probe tone.
            testStopCriteriaComboBox.Items.Add(strVerySensitive + " (0,02 " + strMl + ")");
            testStopCriteriaComboBox.Items.Add(strSensitive + " (0,03 " + strMl + ")");
            testStopCriteriaComboBox.Items.Add(strNormal + " (0,05 " + strMl + ")");
            testStopCriteriaComboBox.Items.Add(strRobust + " (0,08 " + strMl + ")");


            // Defaults go first so the stored values applied by SetupUserInterface override them.
            // Checking the fixed-intensities button here also runs its handler, which resets the
            // level step.
            SetDefaultValues();
            // Stored values go on top of the defaults. See SetupUserInterface for its own
            // ordering.
            SetupUserInterface();
            subReflexesControl.ReflexSettingsList = standardReflexSettings.SubReflexSettingsList;
            // Stop levels are shown only for reflex growth, so this follows the final test type
            // button.
            subReflexesControl.StopLevelVisible = ! fixedIntensitiesRadiioButton.Checked;
            // The extra refresh is only needed when the probe tone is not 226 Hz and the stimulus
            // is continuous.
            if (! CanMeasureIpsi) {
                subReflexesControl.UpdateOutputComboBox();
            }
            // Cleared only after the stimulus list has been assigned, so the list setup is still
            // seen as initialization.
            subReflexesControl.Initializing = false;
            // From here on, control events count as changes.
            doneInitializing = true;

            // Runs last, so these captions replace any control texts set earlier in the
            // constructor.
            UpdateResources();
        }

        /// <summary>
        /// Sets static captions from resources. Runs once, at the end of the constructor.
        /// </summary>
        private void UpdateResources()
        {
            nameOfSelectedTestLabel.Text = Resources.String_SetupTestName;
            groupBox3.Text = Resources.StringReflexParameters;
            fixedIntensitiesRadiioButton.Text = Resources.StringReflexSetupFixedIntensities;
            reflexGrowthRadioButton.Text = Resources.StringReflexSetupReflexGrowth;
            reflexGrowthParametersGroupBox.Text = Resources.StringReflexSetupReflexGrowthParameters;
            levelIncreaseLabel.Text = Resources.StringReflexSetupLevelIncrease;
            FixedNumberOfReflexesRadioButton.Text = Resources.StringReflexSetupFixedNumberOfReflexes;
            autoStopRadioButton.Text = Resources.StringReflexSetupAutoStop;
            generalParametersGroupBox.Text = Resources.StringSetupGeneralParameters;
            testStopCriteriaLabel.Text = Resources.StringReflexSetupThresholdCriteria;
            label2.Text = Resources.StringReflexSetupReflexStimulusType;
            radioButtonContinuous.Text = Resources.StringReflexSetupContinous;
            radioButtonPulsed.Text = Resources.StringReflexSetupPulsed;
            groupBox2.Text = Resources.StringReflexSetupStimuliParameters;
            // This caption comes from the shared suite resources, not the impedance resources used
            // above.
            menuGroupBox1.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.AdvancedSettings;
            probeToneFreqLabel.Text = Resources.StringProbeToneFrequency;
            compensateCheckBox.Text = Resources.StringReflexSetupCompensateForDrift;
            label1.Text = Resources.StringSetupMeasureAtAmbientPressure;
            checkBoxPump_active_between_reflexes.Text = Resources.StringReflexSetupPunpBetweenReflexes;
            checkBoxShowDeflection.Text = Resources.StringReflexSetupShowDeflection;
            labelPrintOnlyLoudest.Text = Resources.StringReflexSetupThermalPrintPrintOnlyLoudest;
            groupBox6.Text = Resources.StringDisplayReflexAs;
            DisplayPositiveRB.Text = Resources.StringPositive;
            DisplayNegativeRadioButton.Text = Resources.StringNegative;
            groupBoxDisplayAs.Text = Resources.StringReflexSetupRefelxViewAs;
            GraphRB.Text = Resources.StringGraphView;
            NumbersRB.Text = Resources.StringNumberView;
            DisplayMode.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.StringScale;
            // These two replace the probe-tone-dependent texts that UpdateScaleText set during
            // construction. A later probe tone pick sets them again.
            Display_0_15_RB.Text = Resources.StringReflexScale0_15;
            Display_0_25_RB.Text = Resources.StringReflexScale0_25;
            groupBox7.Text = Resources.StringReflexSetupAGCHeader;
            AGCcheckBox.Text = Resources.StringReflexSetupAGCOnStimulus;


        }


        /// <summary>
        /// Ipsilateral measurement is allowed only with a 226 Hz probe tone or a pulsed stimulus.
        /// The probe tone is read from the combo box text, not the selected item.
        /// </summary>
        private bool CanMeasureIpsi
        {
            // Example: a 1000 Hz probe tone with continuous stimulus gives false. The same tone
            // with pulsed stimulus gives true, and 226 Hz always gives true.
            get { return ProbeToneFrequencyDictionary.GetProbeToneFrequencyEnum(probeToneFrequencyComboBox.Text) == 
                ProbeToneFrequency.Frequency_226Hz || radioButtonPulsed.Checked; }
        }

        /// <summary>
        /// Shared handler for most controls. Sender and args are ignored, and the event is raised
        /// with null args.
        /// </summary>
        private void PropertyChanged(object sender, EventArgs e)
        {
            // Events raised while the constructor loads values stop here, so they neither notify
            // the host nor mark the page as changed.
            if (!doneInitializing)
            {
                return;
            }
            if (TestPropertyChangedEvent != null)
            {
                TestPropertyChangedEvent(this, null);
            }
            // Set after the event is raised, so a handler that calls ControlChanged sees the old
            // value on the first edit.
            settingsChanged = true;
        }

        /// <summary>
        /// Only changes visibility. Save still reads the level step and stop criterion from the
        /// hidden controls.
        /// </summary>
        private void UpdateReflexGrowthPanel(bool enable)
        {
            reflexGrowthParametersGroupBox.Visible = enable;
        }

        /// <summary>
        /// Sets the UI state used before stored settings are applied. Advanced options are read
        /// straight from the stored settings.
        /// </summary>
        private void SetDefaultValues()
        {
            // Default stop rule before stored values apply. SetupStopCriteriaRadioButoon may
            // change it.
            autoStopRadioButton.Checked = true;
            // Needs at least five entries in the level increase list.
            levelIncreaseComboBox.SelectedIndex = 4;
            // Index 0 is the very sensitive placeholder added in the constructor.
            testStopCriteriaComboBox.SelectedIndex = 0;
            fixedIntensitiesRadiioButton.Checked = true;
            // Hides the growth panel directly, whether or not the button's handler fired.
            UpdateReflexGrowthPanel(false);
            ReflexAdvancedSettings reflexAdvancedSettings = standardReflexSettings.ReflexAdvancedSettings;
            // The data source must be bound before Text and SelectedItem are set, or the stored
            // frequency text cannot match an item.
            probeToneFrequencyComboBox.DataSource = ProbeToneFrequencyDictionary.GetProbeToneFrequencyTextList();
            // Text and SelectedItem are both set from the same stored frequency. Later reads use
            // Text.
            probeToneFrequencyComboBox.Text = ProbeToneFrequencyDictionary.GetProbeToneFrequencyText(reflexAdvancedSettings.ProbeToneFrequency);
            probeToneFrequencyComboBox.SelectedItem = ProbeToneFrequencyDictionary.GetProbeToneFrequencyText(reflexAdvancedSettings.ProbeToneFrequency);
            // The designer limits this bar to -50..50, with a large change of 5.
            peakPressureOffsetScrollBar.Value = reflexAdvancedSettings.PeakPressureOffset;
            // The concatenated text is passed as a format string, so the resource texts must not
            // contain braces. Example: an offset of -10 shows as "<offset text> = -10 <unit
            // text>".
            peakPressureOffsetLabel.Text = string.Format(Resources.peakPressureOffset + " = " + 
                    reflexAdvancedSettings.PeakPressureOffset + " " + Resources.StringDapa);
            // The designer sets this bar's maximum to 4, with a large change of 1.
            smoothingIndexScrollBar.Value = reflexAdvancedSettings.SmoothingIndex;
            // Example: a stored index of 2 shows as "<smoothing text> 2". The designer caps the
            // bar at 4.
            smoothingIndexLabel.Text = string.Format(Resources.smoothingIndexstring + " " + reflexAdvancedSettings.SmoothingIndex);
            // Checked means NoPressureCompensation is true. Save stores it back under the same
            // flag.
            checkBoxAmbientPressure.Checked = reflexAdvancedSettings.NoPressureCompensation;
            compensateCheckBox.Checked = reflexAdvancedSettings.CompensateforGeneralDrifting;

            // Each stored flag picks one button of a radio pair. Checking one button unchecks its
            // partner in the same group box.
            if (reflexAdvancedSettings.DisplayAsGraph)
            {
                GraphRB.Checked = true;
            }
            else
            {
                NumbersRB.Checked = true;
            }

            if (reflexAdvancedSettings.DisplayPositive)
            {
                DisplayPositiveRB.Checked = true;
            }
            else
            {
                DisplayNegativeRadioButton.Checked = true;
            }

            if (reflexAdvancedSettings.DisplayAs_0_15)
            {
                Display_0_15_RB.Checked = true;
            }
            else
            {
                Display_0_25_RB.Checked = true;
            }

            // Loads the stored AGC flag. Save writes the check state back to AGC.
            AGCcheckBox.Checked = reflexAdvancedSettings.AGC;
        }

        /// <summary>
        /// Called only from the level increase handler, to pass the chosen step to the stimulus
        /// list.
        /// </summary>
        private int GetLevelIncrease()
        {
            // Throws NullReferenceException if nothing is selected in the level increase combo
            // box.
            return LevelIncreaseDictionary.GetLevelAsInt(levelIncreaseComboBox.SelectedItem.ToString());
        }

        /// <summary>
        /// Applies the stored settings to the controls. This must run after SetDefaultValues.
        /// </summary>
        private void SetupUserInterface()
        {
            // Scale captions depend on the stored probe tone, such as mmho texts for 678, 800 and
            // 1000 Hz.
            UpdateScaleText(standardReflexSettings.ReflexAdvancedSettings.ProbeToneFrequency);
            // Clears and refills the stop criteria items, then reselects the stored criterion.
            UpdatetestStopCriteriaComboBoxText(standardReflexSettings.ReflexAdvancedSettings.ProbeToneFrequency);
            SetupStopCriteriaRadioButoon(standardReflexSettings.Stopcriteria);
            // For Threshold, checking reflex growth unchecks fixed intensities. Its handler then
            // resets the level combo to index 4, so the stored level must be selected afterwards,
            // as the next line does.
            SetupTestTypeRadioButton(standardReflexSettings.Testtype);
            levelIncreaseComboBox.SelectedItem = LevelIncreaseDictionary.GetLevelAsString(standardReflexSettings.LevelIncrease);
            UpdateTestStopCriteriaComboBox();
            checkBoxPrintOnlyTwo.Checked = standardReflexSettings.ReduceNumberOfGraphsPrinted;
            // Uses the probe tone and stimulus buttons as they stand now. If the stored stimulus
            // is pulsed, checking Pulsed below runs radioButtonPulsed_CheckedChanged, which
            // recomputes this.
            subReflexesControl.CanMeasureIpsi = CanMeasureIpsi;
            // Replaces the placeholder step of 5 that the fixed intensities handler may have set.
            subReflexesControl.IncreaseLevel = standardReflexSettings.LevelIncrease;
            subReflexesControl.ReflexSettingsList = standardReflexSettings.SubReflexSettingsList;
            subReflexesControl.StopLevelVisible = ! fixedIntensitiesRadiioButton.Checked;

            checkBoxPump_active_between_reflexes.Checked = standardReflexSettings.ReflexAdvancedSettings.PumpActiveBetweenReflexes;
            checkBoxShowDeflection.Checked = standardReflexSettings.ReflexAdvancedSettings.ShowMeanNumberOnGraph;

            // The designer starts with Continuous checked, so a stored Continuous raises no
            // CheckedChanged here.
            radioButtonContinuous.Checked = standardReflexSettings.ReflexAdvancedSettings.ReflexStimulusType == ReflexStimulusType.Continuous;
            // Any stored stimulus type other than Continuous is shown as Pulsed.
            radioButtonPulsed.Checked = ! radioButtonContinuous.Checked;
        }

        /// <summary>
        /// The indices must follow the item order VerySensitive, Sensitive, Normal, Robust used
        /// when the items are filled. An unknown value selects index 0.
        /// </summary>
        private void UpdateTestStopCriteriaComboBox()
        {
            // Example: a stored Robust selects index 3, the fourth item added.
            int index;
            switch (standardReflexSettings.TestStopCriteria)
            {
                case TestStopCriteria.VerySensitive:
                    index = 0;
                    break;
                case TestStopCriteria.Sensitive:
                    index = 1;
                    break;
                case TestStopCriteria.Normal:
                    index = 2;
                    break;
                case TestStopCriteria.Robust:
                    index = 3;
                    break;
                default:
                    index = 0;
                    break;
            }
            // Setting SelectedIndex in code does not raise SelectionChangeCommitted, the only
            // event wired to this combo. It therefore reports no change.
            testStopCriteriaComboBox.SelectedIndex = index;
        }

        /// <summary>
        /// Inverse of UpdateTestStopCriteriaComboBox. An index of -1 (no selection) or any index
        /// out of range maps to Sensitive.
        /// </summary>
        private TestStopCriteria GetTestStopCriteriaEnumFromComboBoxIndex(int itemindex)
        {
            // Example: index 2 returns Normal, and -1 returns Sensitive.
            switch (itemindex)
            {
                case 0:
                    return TestStopCriteria.VerySensitive;
                case 1:
                    return TestStopCriteria.Sensitive;
                case 2:
                    return TestStopCriteria.Normal;
                case 3:
                    return TestStopCriteria.Robust;
                default:
                    return TestStopCriteria.Sensitive;
            }
        }

        /// <summary>
        /// Returns AutoStop whenever the fixed number button is unchecked, even if neither stop
        /// button is checked.
        /// </summary>
        private StopCriteria GetStopCriteria()
        {
            if (FixedNumberOfReflexesRadioButton.Checked)
            {
                return StopCriteria.MaxNumberOfStimuli;
            }
            return StopCriteria.AutoStop;
        }

        /// <summary>
        /// Any other value leaves the radio buttons as they are.
        /// </summary>
        private void SetupStopCriteriaRadioButoon(StopCriteria stopCriteria)
        {
            switch (stopCriteria)
            {
                case StopCriteria.MaxNumberOfStimuli:
                    FixedNumberOfReflexesRadioButton.Checked = true;
                    break;
                case StopCriteria.AutoStop:
                    autoStopRadioButton.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Returns Standard whenever reflex growth is unchecked.
        /// </summary>
        private TestType GetSelectedTestType()
        {
            if (reflexGrowthRadioButton.Checked)
            {
                return TestType.Threshold;
            }
            return TestType.Standard;
        }

        /// <summary>
        /// Other TestType values leave both buttons as they are.
        /// </summary>
        private void SetupTestTypeRadioButton(TestType testType)
        {
            switch (testType)
            {
                case TestType.Standard:
                    fixedIntensitiesRadiioButton.Checked = true;
                    break;
                case TestType.Threshold:
                    reflexGrowthRadioButton.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Runs during construction too. PropertyChanged returns early then, but the NameChanged
        /// check still runs.
        /// </summary>
        void nameOfSelectedTestTextBox_TextChanged(object sender, EventArgs e)
        {
            // Notify client to change content on TestNameLabel.
            PropertyChanged(null, null);
            if (NameChanged != null)
            {
                NameChanged(nameOfSelectedTestTextBox.Text);
            }
        }

        #region SetupFormInterface

        /// <summary>
        /// Overwrites every edited field in the shared settings object. Validity is reported by
        /// IsValid, not by this return value.
        /// </summary>
        public bool Save()
        {
            // Fields are written straight into the shared object, with no copy and no rollback if
            // a later line throws.
            standardReflexSettings.TestName = nameOfSelectedTestTextBox.Text;
            standardReflexSettings.Testtype = GetSelectedTestType();
            // Reads the level step the same way GetLevelIncrease does, so it also needs a selected
            // item.
            standardReflexSettings.LevelIncrease = LevelIncreaseDictionary.GetLevelAsInt(levelIncreaseComboBox.SelectedItem.ToString());
            standardReflexSettings.Stopcriteria = GetStopCriteria();
            // Example: a selected index of 0 is stored as VerySensitive.
            standardReflexSettings.TestStopCriteria = GetTestStopCriteriaEnumFromComboBoxIndex(testStopCriteriaComboBox.SelectedIndex);
            // Stores whatever list object the stimulus control exposes.
            standardReflexSettings.SubReflexSettingsList = subReflexesControl.ReflexSettingsList;
            standardReflexSettings.ReduceNumberOfGraphsPrinted = checkBoxPrintOnlyTwo.Checked;
            ReflexAdvancedSettings reflexAdvancedSettings = standardReflexSettings.ReflexAdvancedSettings;
            // Read from the combo text, as CanMeasureIpsi does.
            reflexAdvancedSettings.ProbeToneFrequency = ProbeToneFrequencyDictionary.GetProbeToneFrequencyEnum(probeToneFrequencyComboBox.Text);
            reflexAdvancedSettings.PeakPressureOffset = peakPressureOffsetScrollBar.Value;
            reflexAdvancedSettings.SmoothingIndex = smoothingIndexScrollBar.Value;
            reflexAdvancedSettings.CompensateforGeneralDrifting = compensateCheckBox.Checked;
            reflexAdvancedSettings.NoPressureCompensation = checkBoxAmbientPressure.Checked;
            reflexAdvancedSettings.DisplayPositive = DisplayPositiveRB.Checked;
            reflexAdvancedSettings.DisplayAs_0_15 = Display_0_15_RB.Checked;
            reflexAdvancedSettings.DisplayAsGraph = GraphRB.Checked;
            reflexAdvancedSettings.AGC = AGCcheckBox.Checked;
            // Always stored as false from this page.
            reflexAdvancedSettings.IndividualReflexSelection = false;
            reflexAdvancedSettings.PumpActiveBetweenReflexes = checkBoxPump_active_between_reflexes.Checked;
            reflexAdvancedSettings.ShowMeanNumberOnGraph = checkBoxShowDeflection.Checked;
            // Pulsed is saved whenever the continuous button is not checked.
            reflexAdvancedSettings.ReflexStimulusType = radioButtonContinuous.Checked ? ReflexStimulusType.Continuous :
                ReflexStimulusType.Pulsed;
            // Always true. Failures show up as exceptions, not as false.
            return true;
        }

        /// <summary>
        /// The advanced group is expanded before the control is disabled, so its contents stay
        /// visible while read-only.
        /// </summary>
        public void SetReadOnly(bool isReadOnly)
        {
            // Passing false does not minimize the advanced group again.
            if (isReadOnly)
            {
                this.menuGroupBox1.Minimized = false;
            }
            // Disabling the user control also disables every child control. Passing false enables
            // them again.
            this.Enabled = !isReadOnly;
        }

        #endregion

        /// <summary>
        /// At 226 Hz the scale choices are in ml. At 678, 800 and 1000 Hz they are in mmho, for
        /// example "0,30 &lt;mmho text&gt;" and "0,50 &lt;mmho text&gt;". Any other frequency falls
        /// back to ml.
        /// </summary>
        private void UpdateScaleText(ProbeToneFrequency probeToneFre)
        {
            // Initial texts match the 226 Hz and default cases. Each switch branch sets both
            // texts.
            string decayText = "0,15 " + strMl;
            string growthText = "0,25 " + strMl;
            switch (probeToneFre)
            {
                case ProbeToneFrequency.Frequency_226Hz :
                    decayText = "0,15 " + strMl;
                    growthText = "0,25 " + strMl;
                    break;
                case ProbeToneFrequency.Frequency_678Hz:
                case ProbeToneFrequency.Frequency_800Hz:
                case ProbeToneFrequency.Frequency_1000Hz:
                    decayText = "0,30 " + strMmho;
                    growthText = "0,50 " + strMmho;
                    break;
                default:
                    decayText = "0,15 " + strMl;
                    growthText = "0,25 " + strMl;
                    break;
            }
            // Only the captions change. Which scale button is checked stays the same.
            Display_0_15_RB.Text = decayText;
            Display_0_25_RB.Text = growthText;
        }

        /// <summary>
        /// Clearing the items loses the selection. The combo box is then reset to the stored
        /// criterion, not to an unsaved choice the user made.
        /// </summary>
        private void UpdatetestStopCriteriaComboBoxText(ProbeToneFrequency probeToneFre)
        {
            // All four texts are assigned in every branch before they are added as items.
            string verySensitiveText;
            string sensitiveText;
            string normalText;
            string robustText;
            switch (probeToneFre)
            {
                case ProbeToneFrequency.Frequency_226Hz:
                    {
                        verySensitiveText = strVerySensitive + " (0,02 " + strMl + ")";
                        sensitiveText = strSensitive + " (0,03 " + strMl + ")";
                        normalText = strNormal + " (0,05 " + strMl + ")";
                        robustText = strRobust + " (0,08 " + strMl + ")";

                        break;
                    }
                case ProbeToneFrequency.Frequency_678Hz:
                case ProbeToneFrequency.Frequency_800Hz:
                case ProbeToneFrequency.Frequency_1000Hz:
                    {
                        // For these probe tones the criteria are listed without threshold values.
                        verySensitiveText = strVerySensitive;
                        sensitiveText = strSensitive;
                        normalText = strNormal;
                        robustText = strRobust;
                        break;
                    }
                // Unlisted frequencies keep the 226 Hz values, but only the first item shows the
                // unit text.
                default:
                    {
                        verySensitiveText = strVerySensitive + " (0,02 " + strMl + ")";
                        sensitiveText = strSensitive + " (0,03)";
                        normalText = strNormal + " (0,05)";
                        robustText = strRobust + " (0,08)";
                        break;
                    }
            }
            // Items must be added in the order VerySensitive, Sensitive, Normal, Robust to match
            // the index mappings.
            testStopCriteriaComboBox.Items.Clear();
            testStopCriteriaComboBox.Items.Add(verySensitiveText);
            testStopCriteriaComboBox.Items.Add(sensitiveText);
            testStopCriteriaComboBox.Items.Add(normalText);
            testStopCriteriaComboBox.Items.Add(robustText);
            // Restores the selection that Clear dropped, using the stored criterion.
            UpdateTestStopCriteriaComboBox();
        }

        /// <summary>
        /// CheckedChanged also fires when this button is unchecked. Choosing reflex growth
        /// therefore also runs this handler and resets the level step.
        /// </summary>
        private void fixedIntensitiesRadiioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateReflexGrowthPanel(false);
            // Setting the index in code does not raise SelectionChangeCommitted, so the level
            // handler does not run. The stimulus control's step is set directly on the next line.
            levelIncreaseComboBox.SelectedIndex = 4; // level increase of 10 shown
            subReflexesControl.IncreaseLevel = 5; // used to hide the table. The actual value is never used in standard reflex testing.
            subReflexesControl.StopLevelVisible = false;
            subReflexesControl.Testtype = TestType.Standard;
            PropertyChanged(null, null);
        }

        private void reflexGrowthRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The growth panel holds the level step and stop rule, so it is shown only for this
            // test type.
            UpdateReflexGrowthPanel(true);
            subReflexesControl.StopLevelVisible = true;
            subReflexesControl.Testtype = TestType.Threshold;
            PropertyChanged(null, null);
        }

        private void levelIncreaseComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Wired to SelectionChangeCommitted, so only user picks reach here. Code that selects
            // a level must update IncreaseLevel itself.
            subReflexesControl.IncreaseLevel = GetLevelIncrease();
            PropertyChanged(null, null);
        }

        private void peakPressureOffsetScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // Example: a value of 25 shows as "<offset text> = 25 <unit text>". The label is
            // rebuilt on every value change.
            peakPressureOffsetLabel.Text = string.Format(Resources.peakPressureOffset + " = " + 
                                            peakPressureOffsetScrollBar.Value + " " + Resources.StringDapa);
            PropertyChanged(null, null);

        }

        /// <summary>
        /// Not reported as a change here. The continuous button flips at the same time, and its
        /// CheckedChanged goes through PropertyChanged.
        /// </summary>
        private void radioButtonPulsed_CheckedChanged(object sender, EventArgs e)
        {
          // Also runs during construction whenever the stored stimulus checks or unchecks Pulsed.
          subReflexesControl.CanMeasureIpsi = CanMeasureIpsi;
        }

        #region SetupFormInterface Members
        /// <summary>
        /// Only the stimulus list is validated. The other fields on this page are not checked.
        /// </summary>
        public bool IsValid()
        {
            // Reads the stimulus control's current state. Nothing is cached here.
            return subReflexesControl.IsValid;
        }

      

        #endregion

        /// <summary>
        /// Stays false until a change event arrives after initialization.
        /// </summary>
        public bool ControlChanged()
        {
            return settingsChanged;
        }

        /// <summary>
        /// Stimulus list edits are reported like any other control change.
        /// </summary>
        private void subReflexesControl_SettingsChanged()
        {
            PropertyChanged(null, null);
        }

        /// <summary>
        /// Wired to SelectionChangeCommitted, so it runs for user picks only and not when the data
        /// source or text is set in code.
        /// </summary>
        private void probeToneFrequencyComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Uses the newly committed text, which is also what Save and CanMeasureIpsi read.
            ProbeToneFrequency probeToneFre = ProbeToneFrequencyDictionary.GetProbeToneFrequencyEnum(probeToneFrequencyComboBox.Text);
            UpdateScaleText(probeToneFre);
            // Rebuilding the stop criteria items here resets that selection to the stored value.
            UpdatetestStopCriteriaComboBoxText(probeToneFre);
            // Ipsilateral availability depends on the probe tone, so the stimulus list must be
            // updated after every frequency change.
            subReflexesControl.CanMeasureIpsi = CanMeasureIpsi; 
            // SelectedIndexChanged on this combo is also wired to PropertyChanged, so one user
            // pick reports the change twice.
            PropertyChanged(null, null);
        }

        private void smoothingIndexScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // Example: moving the bar to 3 shows "<smoothing text> 3".
            smoothingIndexLabel.Text = string.Format(Resources.smoothingIndexstring + " " + smoothingIndexScrollBar.Value);
            PropertyChanged(null, null);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not during finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReflexSetupControl));
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.groupBox2 = new ZALNERO.Common.UI.GroupBox();
            this.subReflexesControl = new ZALNERO.Titan.Suite.Impedance.TestSettingsUI.SubReflexesControl();
            this.nameOfSelectedTestTextBox = new ZALNERO.Common.UI.TextBox();
            this.groupBox3 = new ZALNERO.Common.UI.GroupBox();
            this.generalParametersGroupBox = new ZALNERO.Common.UI.GroupBox();
            this.label2 = new ZALNERO.Common.UI.Label();
            this.radioButtonPulsed = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonContinuous = new ZALNERO.Common.UI.RadioButton();
            this.testStopCriteriaComboBox = new ZALNERO.Common.UI.ComboBox();
            this.testStopCriteriaLabel = new ZALNERO.Common.UI.Label();
            this.reflexGrowthParametersGroupBox = new ZALNERO.Common.UI.GroupBox();
            this.levelIncreaseComboBox = new ZALNERO.Common.UI.ComboBox();
            this.levelIncreaseLabel = new ZALNERO.Common.UI.Label();
            this.autoStopRadioButton = new ZALNERO.Common.UI.RadioButton();
            this.FixedNumberOfReflexesRadioButton = new ZALNERO.Common.UI.RadioButton();
            this.fixedIntensitiesRadiioButton = new ZALNERO.Common.UI.RadioButton();
            this.reflexGrowthRadioButton = new ZALNERO.Common.UI.RadioButton();
            this.menuGroupBox1 = new ZALNERO.Common.UI.MenuGroupBox();
            this.label1 = new ZALNERO.Common.UI.Label();
            this.checkBoxPrintOnlyTwo = new ZALNERO.Common.UI.CheckBox();
            this.labelPrintOnlyLoudest = new ZALNERO.Common.UI.Label();
            this.generalReflexGraph1 = new ImpTestUI.GeneralReflexGraph();
            this.smoothingIndexLabel = new ZALNERO.Common.UI.Label();
            this.smoothingIndexScrollBar = new ZALNERO.Common.UI.SetupScrollBar();
            this.checkBoxShowDeflection = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxPump_active_between_reflexes = new ZALNERO.Common.UI.CheckBox();
            this.groupBox7 = new ZALNERO.Common.UI.GroupBox();
            this.AGCcheckBox = new ZALNERO.Common.UI.CheckBox();
            this.probeToneFreqLabel = new ZALNERO.Common.UI.Label();
            this.DisplayMode = new ZALNERO.Common.UI.GroupBox();
            this.Display_0_25_RB = new ZALNERO.Common.UI.RadioButton();
            this.Display_0_15_RB = new ZALNERO.Common.UI.RadioButton();
            this.probeToneFrequencyComboBox = new ZALNERO.Common.UI.ComboBox();
            this.groupBoxDisplayAs = new ZALNERO.Common.UI.GroupBox();
            this.NumbersRB = new ZALNERO.Common.UI.RadioButton();
            this.GraphRB = new ZALNERO.Common.UI.RadioButton();
            this.peakPressureOffsetLabel = new ZALNERO.Common.UI.Label();
            this.groupBox6 = new ZALNERO.Common.UI.GroupBox();
            this.DisplayNegativeRadioButton = new ZALNERO.Common.UI.RadioButton();
            this.DisplayPositiveRB = new ZALNERO.Common.UI.RadioButton();
            this.compensateCheckBox = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxAmbientPressure = new ZALNERO.Common.UI.CheckBox();
            this.peakPressureOffsetScrollBar = new ZALNERO.Common.UI.SetupScrollBar();
            this.nameOfSelectedTestLabel = new ZALNERO.Common.UI.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.generalParametersGroupBox.SuspendLayout();
            this.reflexGrowthParametersGroupBox.SuspendLayout();
            this.menuGroupBox1.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.DisplayMode.SuspendLayout();
            this.groupBoxDisplayAs.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.menuGroupBox1, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestLabel, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.CaptionFormat = ZALNERO.Common.UI.Wrap.NoWrap;
            this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox2, 2);
            this.groupBox2.Controls.Add(this.subReflexesControl);
            this.groupBox2.MakeRoomForImage = false;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // subReflexesControl
            // 
            this.subReflexesControl.BackColor = System.Drawing.Color.Transparent;
            this.subReflexesControl.CanMeasureIpsi = false;
            resources.ApplyResources(this.subReflexesControl, "subReflexesControl");
            this.subReflexesControl.IncreaseLevel = 10;
            this.subReflexesControl.Name = "subReflexesControl";
            this.subReflexesControl.StartStopLevelVisible = true;
            this.subReflexesControl.Testtype = ZALNERO.Titan.Suite.Impedance.Enums.TestType.Threshold;
            this.subReflexesControl.SettingsChanged += new ZALNERO.Titan.Suite.Impedance.TestSettingsUI.SubReflexesControl.SettingsChangedHandler(this.subReflexesControl_SettingsChanged);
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
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.CaptionFormat = ZALNERO.Common.UI.Wrap.NoWrap;
            this.groupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox3, 2);
            this.groupBox3.Controls.Add(this.generalParametersGroupBox);
            this.groupBox3.Controls.Add(this.reflexGrowthParametersGroupBox);
            this.groupBox3.Controls.Add(this.fixedIntensitiesRadiioButton);
            this.groupBox3.Controls.Add(this.reflexGrowthRadioButton);
            this.groupBox3.MakeRoomForImage = false;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // generalParametersGroupBox
            // 
            this.generalParametersGroupBox.CaptionFormat = ZALNERO.Common.UI.Wrap.NoWrap;
            this.generalParametersGroupBox.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.generalParametersGroupBox.Controls.Add(this.label2);
            this.generalParametersGroupBox.Controls.Add(this.radioButtonPulsed);
            this.generalParametersGroupBox.Controls.Add(this.radioButtonContinuous);
            this.generalParametersGroupBox.Controls.Add(this.testStopCriteriaComboBox);
            this.generalParametersGroupBox.Controls.Add(this.testStopCriteriaLabel);
            resources.ApplyResources(this.generalParametersGroupBox, "generalParametersGroupBox");
            this.generalParametersGroupBox.MakeRoomForImage = false;
            this.generalParametersGroupBox.Name = "generalParametersGroupBox";
            this.generalParametersGroupBox.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label2.BorderWidth = 1F;
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.SubIndicatorItem01 = true;
            this.label2.SubText = "";
            this.label2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // radioButtonPulsed
            // 
            resources.ApplyResources(this.radioButtonPulsed, "radioButtonPulsed");
            this.radioButtonPulsed.ForeColor = System.Drawing.Color.White;
            this.radioButtonPulsed.Name = "radioButtonPulsed";
            this.radioButtonPulsed.UseVisualStyleBackColor = true;
            this.radioButtonPulsed.CheckedChanged += new System.EventHandler(this.radioButtonPulsed_CheckedChanged);
            // 
            // radioButtonContinuous
            // 
            resources.ApplyResources(this.radioButtonContinuous, "radioButtonContinuous");
            this.radioButtonContinuous.Checked = true;
            this.radioButtonContinuous.ForeColor = System.Drawing.Color.White;
            this.radioButtonContinuous.Name = "radioButtonContinuous";
            this.radioButtonContinuous.TabStop = true;
            this.radioButtonContinuous.UseVisualStyleBackColor = true;
            this.radioButtonContinuous.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // testStopCriteriaComboBox
            // 
            this.testStopCriteriaComboBox.BackColor = System.Drawing.Color.Transparent;
            this.testStopCriteriaComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.testStopCriteriaComboBox, "testStopCriteriaComboBox");
            this.testStopCriteriaComboBox.FormattingEnabled = true;
            this.testStopCriteriaComboBox.Name = "testStopCriteriaComboBox";
            this.testStopCriteriaComboBox.SelectionChangeCommitted += new System.EventHandler(this.PropertyChanged);
            // 
            // testStopCriteriaLabel
            // 
            resources.ApplyResources(this.testStopCriteriaLabel, "testStopCriteriaLabel");
            this.testStopCriteriaLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.testStopCriteriaLabel.BorderWidth = 1F;
            this.testStopCriteriaLabel.Name = "testStopCriteriaLabel";
            this.testStopCriteriaLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.testStopCriteriaLabel.SubIndicatorItem01 = true;
            this.testStopCriteriaLabel.SubText = "";
            this.testStopCriteriaLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // reflexGrowthParametersGroupBox
            // 
            this.reflexGrowthParametersGroupBox.CaptionFormat = ZALNERO.Common.UI.Wrap.NoWrap;
            this.reflexGrowthParametersGroupBox.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.reflexGrowthParametersGroupBox.Controls.Add(this.levelIncreaseComboBox);
            this.reflexGrowthParametersGroupBox.Controls.Add(this.levelIncreaseLabel);
            this.reflexGrowthParametersGroupBox.Controls.Add(this.autoStopRadioButton);
            this.reflexGrowthParametersGroupBox.Controls.Add(this.FixedNumberOfReflexesRadioButton);
            resources.ApplyResources(this.reflexGrowthParametersGroupBox, "reflexGrowthParametersGroupBox");
            this.reflexGrowthParametersGroupBox.MakeRoomForImage = false;
            this.reflexGrowthParametersGroupBox.Name = "reflexGrowthParametersGroupBox";
            this.reflexGrowthParametersGroupBox.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.ActiveAppearance;
            this.reflexGrowthParametersGroupBox.TabStop = false;
            // 
            // levelIncreaseComboBox
            // 
            this.levelIncreaseComboBox.BackColor = System.Drawing.Color.Transparent;
            this.levelIncreaseComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.levelIncreaseComboBox, "levelIncreaseComboBox");
            this.levelIncreaseComboBox.FormattingEnabled = true;
            this.levelIncreaseComboBox.Name = "levelIncreaseComboBox";
            this.levelIncreaseComboBox.SelectionChangeCommitted += new System.EventHandler(this.levelIncreaseComboBox_SelectedIndexChanged);
            // 
            // levelIncreaseLabel
            // 
            resources.ApplyResources(this.levelIncreaseLabel, "levelIncreaseLabel");
            this.levelIncreaseLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.levelIncreaseLabel.BorderWidth = 1F;
            this.levelIncreaseLabel.Name = "levelIncreaseLabel";
            this.levelIncreaseLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.levelIncreaseLabel.SubIndicatorItem01 = true;
            this.levelIncreaseLabel.SubText = "";
            this.levelIncreaseLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // autoStopRadioButton
            // 
            resources.ApplyResources(this.autoStopRadioButton, "autoStopRadioButton");
            this.autoStopRadioButton.Checked = true;
            this.autoStopRadioButton.ForeColor = System.Drawing.Color.White;
            this.autoStopRadioButton.Name = "autoStopRadioButton";
            this.autoStopRadioButton.TabStop = true;
            this.autoStopRadioButton.UseVisualStyleBackColor = true;
            this.autoStopRadioButton.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            this.autoStopRadioButton.MouseClick +=  this.PropertyChanged;
            // 
            // FixedNumberOfReflexesRadioButton
            // 
            resources.ApplyResources(this.FixedNumberOfReflexesRadioButton, "FixedNumberOfReflexesRadioButton");
            this.FixedNumberOfReflexesRadioButton.ForeColor = System.Drawing.Color.White;
            this.FixedNumberOfReflexesRadioButton.Name = "FixedNumberOfReflexesRadioButton";
            this.FixedNumberOfReflexesRadioButton.UseVisualStyleBackColor = true;
            this.FixedNumberOfReflexesRadioButton.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            this.FixedNumberOfReflexesRadioButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PropertyChanged);
            // 
            // fixedIntensitiesRadiioButton
            // 
            resources.ApplyResources(this.fixedIntensitiesRadiioButton, "fixedIntensitiesRadiioButton");
            this.fixedIntensitiesRadiioButton.ForeColor = System.Drawing.Color.White;
            this.fixedIntensitiesRadiioButton.Name = "fixedIntensitiesRadiioButton";
            this.fixedIntensitiesRadiioButton.UseVisualStyleBackColor = false;
            this.fixedIntensitiesRadiioButton.CheckedChanged += new System.EventHandler(this.fixedIntensitiesRadiioButton_CheckedChanged);
            // 
            // reflexGrowthRadioButton
            // 
            resources.ApplyResources(this.reflexGrowthRadioButton, "reflexGrowthRadioButton");
            this.reflexGrowthRadioButton.ForeColor = System.Drawing.Color.White;
            this.reflexGrowthRadioButton.Name = "reflexGrowthRadioButton";
            this.reflexGrowthRadioButton.UseVisualStyleBackColor = false;
            this.reflexGrowthRadioButton.CheckedChanged += new System.EventHandler(this.reflexGrowthRadioButton_CheckedChanged);
            // 
            // menuGroupBox1
            // 
            resources.ApplyResources(this.menuGroupBox1, "menuGroupBox1");
            this.menuGroupBox1.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox1.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.NoWrap;
            this.menuGroupBox1.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.Left;
            this.menuGroupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.tableLayoutPanel1.SetColumnSpan(this.menuGroupBox1, 2);
            this.menuGroupBox1.Controls.Add(this.label1);
            this.menuGroupBox1.Controls.Add(this.checkBoxPrintOnlyTwo);
            this.menuGroupBox1.Controls.Add(this.labelPrintOnlyLoudest);
            this.menuGroupBox1.Controls.Add(this.generalReflexGraph1);
            this.menuGroupBox1.Controls.Add(this.smoothingIndexLabel);
            this.menuGroupBox1.Controls.Add(this.smoothingIndexScrollBar);
            this.menuGroupBox1.Controls.Add(this.checkBoxShowDeflection);
            this.menuGroupBox1.Controls.Add(this.checkBoxPump_active_between_reflexes);
            this.menuGroupBox1.Controls.Add(this.groupBox7);
            this.menuGroupBox1.Controls.Add(this.probeToneFreqLabel);
            this.menuGroupBox1.Controls.Add(this.DisplayMode);
            this.menuGroupBox1.Controls.Add(this.probeToneFrequencyComboBox);
            this.menuGroupBox1.Controls.Add(this.groupBoxDisplayAs);
            this.menuGroupBox1.Controls.Add(this.peakPressureOffsetLabel);
            this.menuGroupBox1.Controls.Add(this.groupBox6);
            this.menuGroupBox1.Controls.Add(this.compensateCheckBox);
            this.menuGroupBox1.Controls.Add(this.checkBoxAmbientPressure);
            this.menuGroupBox1.Controls.Add(this.peakPressureOffsetScrollBar);
            this.menuGroupBox1.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox1.HideControlsInCaption = false;
            this.menuGroupBox1.Name = "menuGroupBox1";
            this.menuGroupBox1.RoundedCorners = ZALNERO.Common.UI.Corners.TopAll;
            // 
            // label1
            // 
            this.label1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label1.BorderWidth = 1F;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.SubIndicatorItem01 = true;
            this.label1.SubText = "";
            this.label1.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // checkBoxPrintOnlyTwo
            // 
            resources.ApplyResources(this.checkBoxPrintOnlyTwo, "checkBoxPrintOnlyTwo");
            this.checkBoxPrintOnlyTwo.ForeColor = System.Drawing.Color.White;
            this.checkBoxPrintOnlyTwo.Name = "checkBoxPrintOnlyTwo";
            this.checkBoxPrintOnlyTwo.UseVisualStyleBackColor = true;
            this.checkBoxPrintOnlyTwo.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // labelPrintOnlyLoudest
            // 
            this.labelPrintOnlyLoudest.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelPrintOnlyLoudest.BorderWidth = 1F;
            resources.ApplyResources(this.labelPrintOnlyLoudest, "labelPrintOnlyLoudest");
            this.labelPrintOnlyLoudest.Name = "labelPrintOnlyLoudest";
            this.labelPrintOnlyLoudest.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelPrintOnlyLoudest.SubIndicatorItem01 = true;
            this.labelPrintOnlyLoudest.SubText = "";
            this.labelPrintOnlyLoudest.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // generalReflexGraph1
            // 
            this.generalReflexGraph1.BackColor = System.Drawing.Color.Transparent;
            this.generalReflexGraph1.DisplayAs_0_15 = false;
            this.generalReflexGraph1.DisplayPositive = true;
            this.generalReflexGraph1.GraphToolTip = null;
            this.generalReflexGraph1.IsDecay = true;
            resources.ApplyResources(this.generalReflexGraph1, "generalReflexGraph1");
            this.generalReflexGraph1.Name = "generalReflexGraph1";
            // 
            // smoothingIndexLabel
            // 
            resources.ApplyResources(this.smoothingIndexLabel, "smoothingIndexLabel");
            this.smoothingIndexLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.smoothingIndexLabel.BorderWidth = 1F;
            this.smoothingIndexLabel.Name = "smoothingIndexLabel";
            this.smoothingIndexLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.smoothingIndexLabel.SubIndicatorItem01 = true;
            this.smoothingIndexLabel.SubText = "";
            this.smoothingIndexLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // smoothingIndexScrollBar
            // 
            this.smoothingIndexScrollBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.smoothingIndexScrollBar, "smoothingIndexScrollBar");
            this.smoothingIndexScrollBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.smoothingIndexScrollBar.LargeChange = 1;
            this.smoothingIndexScrollBar.Maximum = 4;
            this.smoothingIndexScrollBar.Name = "smoothingIndexScrollBar";
            this.smoothingIndexScrollBar.TabStop = true;
            this.smoothingIndexScrollBar.ValueChanged += new System.EventHandler(this.smoothingIndexScrollBar_ValueChanged);
            // 
            // checkBoxShowDeflection
            // 
            resources.ApplyResources(this.checkBoxShowDeflection, "checkBoxShowDeflection");
            this.checkBoxShowDeflection.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowDeflection.Name = "checkBoxShowDeflection";
            this.checkBoxShowDeflection.UseVisualStyleBackColor = true;
            this.checkBoxShowDeflection.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // checkBoxPump_active_between_reflexes
            // 
            resources.ApplyResources(this.checkBoxPump_active_between_reflexes, "checkBoxPump_active_between_reflexes");
            this.checkBoxPump_active_between_reflexes.ForeColor = System.Drawing.Color.White;
            this.checkBoxPump_active_between_reflexes.Name = "checkBoxPump_active_between_reflexes";
            this.checkBoxPump_active_between_reflexes.UseVisualStyleBackColor = true;
            this.checkBoxPump_active_between_reflexes.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // groupBox7
            // 
            this.groupBox7.CaptionFormat = ZALNERO.Common.UI.Wrap.NoWrap;
            this.groupBox7.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox7.Controls.Add(this.AGCcheckBox);
            this.groupBox7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.MakeRoomForImage = false;
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.ActiveAppearance;
            this.groupBox7.TabStop = false;
            // 
            // AGCcheckBox
            // 
            resources.ApplyResources(this.AGCcheckBox, "AGCcheckBox");
            this.AGCcheckBox.ForeColor = System.Drawing.Color.White;
            this.AGCcheckBox.Name = "AGCcheckBox";
            this.AGCcheckBox.UseVisualStyleBackColor = true;
            this.AGCcheckBox.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // probeToneFreqLabel
            // 
            this.probeToneFreqLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.probeToneFreqLabel.BorderWidth = 1F;
            resources.ApplyResources(this.probeToneFreqLabel, "probeToneFreqLabel");
            this.probeToneFreqLabel.Name = "probeToneFreqLabel";
            this.probeToneFreqLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.probeToneFreqLabel.SubIndicatorItem01 = true;
            this.probeToneFreqLabel.SubText = "";
            this.probeToneFreqLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // DisplayMode
            // 
            this.DisplayMode.CaptionFormat = ZALNERO.Common.UI.Wrap.NoWrap;
            this.DisplayMode.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.DisplayMode.Controls.Add(this.Display_0_25_RB);
            this.DisplayMode.Controls.Add(this.Display_0_15_RB);
            this.DisplayMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            resources.ApplyResources(this.DisplayMode, "DisplayMode");
            this.DisplayMode.MakeRoomForImage = false;
            this.DisplayMode.Name = "DisplayMode";
            this.DisplayMode.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.ActiveAppearance;
            this.DisplayMode.TabStop = false;
            // 
            // Display_0_25_RB
            // 
            resources.ApplyResources(this.Display_0_25_RB, "Display_0_25_RB");
            this.Display_0_25_RB.ForeColor = System.Drawing.Color.White;
            this.Display_0_25_RB.Name = "Display_0_25_RB";
            this.Display_0_25_RB.TabStop = true;
            this.Display_0_25_RB.UseVisualStyleBackColor = true;
            this.Display_0_25_RB.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // Display_0_15_RB
            // 
            resources.ApplyResources(this.Display_0_15_RB, "Display_0_15_RB");
            this.Display_0_15_RB.ForeColor = System.Drawing.Color.White;
            this.Display_0_15_RB.Name = "Display_0_15_RB";
            this.Display_0_15_RB.TabStop = true;
            this.Display_0_15_RB.UseVisualStyleBackColor = true;
            this.Display_0_15_RB.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // probeToneFrequencyComboBox
            // 
            this.probeToneFrequencyComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.probeToneFrequencyComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.probeToneFrequencyComboBox, "probeToneFrequencyComboBox");
            this.probeToneFrequencyComboBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.probeToneFrequencyComboBox.Name = "probeToneFrequencyComboBox";
            this.probeToneFrequencyComboBox.SelectedIndexChanged += new System.EventHandler(this.PropertyChanged);
            this.probeToneFrequencyComboBox.SelectionChangeCommitted += new System.EventHandler(this.probeToneFrequencyComboBox_SelectionChangeCommitted);
            // 
            // groupBoxDisplayAs
            // 
            this.groupBoxDisplayAs.CaptionFormat = ZALNERO.Common.UI.Wrap.NoWrap;
            this.groupBoxDisplayAs.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxDisplayAs.Controls.Add(this.NumbersRB);
            this.groupBoxDisplayAs.Controls.Add(this.GraphRB);
            this.groupBoxDisplayAs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            resources.ApplyResources(this.groupBoxDisplayAs, "groupBoxDisplayAs");
            this.groupBoxDisplayAs.MakeRoomForImage = false;
            this.groupBoxDisplayAs.Name = "groupBoxDisplayAs";
            this.groupBoxDisplayAs.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.ActiveAppearance;
            this.groupBoxDisplayAs.TabStop = false;
            // 
            // NumbersRB
            // 
            resources.ApplyResources(this.NumbersRB, "NumbersRB");
            this.NumbersRB.ForeColor = System.Drawing.Color.White;
            this.NumbersRB.Name = "NumbersRB";
            this.NumbersRB.TabStop = true;
            this.NumbersRB.UseVisualStyleBackColor = true;
            this.NumbersRB.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // GraphRB
            // 
            resources.ApplyResources(this.GraphRB, "GraphRB");
            this.GraphRB.ForeColor = System.Drawing.Color.White;
            this.GraphRB.Name = "GraphRB";
            this.GraphRB.TabStop = true;
            this.GraphRB.UseVisualStyleBackColor = true;
            this.GraphRB.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // peakPressureOffsetLabel
            // 
            resources.ApplyResources(this.peakPressureOffsetLabel, "peakPressureOffsetLabel");
            this.peakPressureOffsetLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.peakPressureOffsetLabel.BorderWidth = 1F;
            this.peakPressureOffsetLabel.Name = "peakPressureOffsetLabel";
            this.peakPressureOffsetLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.peakPressureOffsetLabel.SubIndicatorItem01 = true;
            this.peakPressureOffsetLabel.SubText = "";
            this.peakPressureOffsetLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // groupBox6
            // 
            this.groupBox6.CaptionFormat = ZALNERO.Common.UI.Wrap.NoWrap;
            this.groupBox6.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox6.Controls.Add(this.DisplayNegativeRadioButton);
            this.groupBox6.Controls.Add(this.DisplayPositiveRB);
            this.groupBox6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.MakeRoomForImage = false;
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.ActiveAppearance;
            this.groupBox6.TabStop = false;
            // 
            // DisplayNegativeRadioButton
            // 
            resources.ApplyResources(this.DisplayNegativeRadioButton, "DisplayNegativeRadioButton");
            this.DisplayNegativeRadioButton.ForeColor = System.Drawing.Color.White;
            this.DisplayNegativeRadioButton.Name = "DisplayNegativeRadioButton";
            this.DisplayNegativeRadioButton.TabStop = true;
            this.DisplayNegativeRadioButton.UseVisualStyleBackColor = true;
            this.DisplayNegativeRadioButton.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // DisplayPositiveRB
            // 
            resources.ApplyResources(this.DisplayPositiveRB, "DisplayPositiveRB");
            this.DisplayPositiveRB.ForeColor = System.Drawing.Color.White;
            this.DisplayPositiveRB.Name = "DisplayPositiveRB";
            this.DisplayPositiveRB.TabStop = true;
            this.DisplayPositiveRB.UseVisualStyleBackColor = true;
            this.DisplayPositiveRB.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // compensateCheckBox
            // 
            resources.ApplyResources(this.compensateCheckBox, "compensateCheckBox");
            this.compensateCheckBox.ForeColor = System.Drawing.Color.White;
            this.compensateCheckBox.Name = "compensateCheckBox";
            this.compensateCheckBox.UseVisualStyleBackColor = false;
            this.compensateCheckBox.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // checkBoxAmbientPressure
            // 
            resources.ApplyResources(this.checkBoxAmbientPressure, "checkBoxAmbientPressure");
            this.checkBoxAmbientPressure.ForeColor = System.Drawing.Color.White;
            this.checkBoxAmbientPressure.Name = "checkBoxAmbientPressure";
            this.checkBoxAmbientPressure.UseVisualStyleBackColor = false;
            this.checkBoxAmbientPressure.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // peakPressureOffsetScrollBar
            // 
            this.peakPressureOffsetScrollBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.peakPressureOffsetScrollBar, "peakPressureOffsetScrollBar");
            this.peakPressureOffsetScrollBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.peakPressureOffsetScrollBar.LargeChange = 5;
            this.peakPressureOffsetScrollBar.Maximum = 50;
            this.peakPressureOffsetScrollBar.Minimum = -50;
            this.peakPressureOffsetScrollBar.Name = "peakPressureOffsetScrollBar";
            this.peakPressureOffsetScrollBar.TabStop = true;
            this.peakPressureOffsetScrollBar.ValueChanged += new System.EventHandler(this.peakPressureOffsetScrollBar_ValueChanged);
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
            // ReflexSetupControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "ReflexSetupControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.generalParametersGroupBox.ResumeLayout(false);
            this.generalParametersGroupBox.PerformLayout();
            this.reflexGrowthParametersGroupBox.ResumeLayout(false);
            this.reflexGrowthParametersGroupBox.PerformLayout();
            this.menuGroupBox1.ResumeLayout(false);
            this.menuGroupBox1.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.DisplayMode.ResumeLayout(false);
            this.DisplayMode.PerformLayout();
            this.groupBoxDisplayAs.ResumeLayout(false);
            this.groupBoxDisplayAs.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
