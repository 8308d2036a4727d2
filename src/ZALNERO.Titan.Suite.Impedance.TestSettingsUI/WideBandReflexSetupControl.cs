/*
 * Shows the settings of one wide-band reflex test in a form and writes them back on request. The
 * constructor casts the given settings to WideBandReflexSettings and fills the combo boxes. It
 * then applies fixed defaults in SetDefaultValues and overwrites them with the stored values in
 * SetupUserInterface. Only after that does it set doneInitializing. The control events raised
 * during this load still run their handlers, but PropertyChanged ignores them. After construction,
 * edits go through PropertyChanged, which raises TestPropertyChangedEvent and sets the flag that
 * ControlChanged returns. Save copies the control state back into the settings object held in
 * wideBandReflexSettings.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;


namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// This class defines the control used to set up WideBandReflexes
    /// </summary>
    public partial class WideBandReflexSetupControl : IaUserControl, SetupFormInterface
    {
        #region Delegates and events
        /// <summary>
        /// Event handler for when the test property has changed
        /// </summary>
        public event System.EventHandler TestPropertyChangedEvent;

        /// <summary>
        /// Event handler for when the test name has changed
        /// </summary>
        public event NameChangedDelegate NameChanged;

        #endregion

        #region Private and protected member variables

        /// <summary>
        /// Containes the actual settings
        /// </summary>
        WideBandReflexSettings wideBandReflexSettings = null;
        /// <summary>
        /// true when initialization is done
        /// </summary>
        private bool doneInitializing = false;
        /// <summary>
        /// true if the settings have changed
        /// </summary>
        private bool settingsChanged = false;

        #endregion
        #region Constructor, destructor and initialization

        /// <summary>
        /// Initializes a new instance of the WideBandReflexSetupControl class.
        /// </summary>
        public WideBandReflexSetupControl(TestSettings wbrSettings)
        {
            // Every control used below is created here, so this call has to come first.
            InitializeComponent();

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            // SupportsTransparentBackColor must be set before the BackColor = Color.Transparent
            // assignment further down, because WinForms rejects a transparent back colour without
            // this style.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Throws InvalidCastException if the caller passes any other kind of TestSettings.
            wideBandReflexSettings = (WideBandReflexSettings)wbrSettings;
            string endAtAbrText = TestStopCriteriaDictionary.GetTestStopCriteriaText(TestStopCriteria.TestEndedAtABR);
            string endAtMaskText = TestStopCriteriaDictionary.GetTestStopCriteriaText(TestStopCriteria.EndAtMasking);
            string fixedLevelText = TestStopCriteriaDictionary.GetTestStopCriteriaText(TestStopCriteria.FixedLevel);

            nameOfSelectedTestTextBox.Text = wbrSettings.TestName;

            menuGroupBox1.Minimized = false;

            levelIncreaseComboBox.DataSource = LevelIncreaseDictionary.GetlevelIncreaseList();

            // The order of these three adds fixes the indices: index 0 is the fixed-level text,
            // and SetDefaultValues selects that entry as the default.
            testStopCriteriaComboBox.Items.Add(fixedLevelText);
            testStopCriteriaComboBox.Items.Add(endAtAbrText);
            testStopCriteriaComboBox.Items.Add(endAtMaskText);

            // Defaults are applied first so that any value SetupUserInterface does not set keeps a
            // defined state.
            SetDefaultValues();

            SetupUserInterface();

            // Set only after loading, so the CheckedChanged and SelectedIndexChanged events raised
            // while filling the controls do not mark the control as changed.
            doneInitializing = true;
            this.BackColor = Color.Transparent;
            radioButtonOldAgeCategory.Text = global::ImpCommon.Properties.Resources.ClientAgeLargerThan6Months;
            radioButtonYoungAgeCategory.Text = global::ImpCommon.Properties.Resources.ClientAgeSmallerThan6Months;
            // Replaces the designer's built-in English captions with the resource strings.
            UpdateResources();

        }

        /// <summary>
        /// Updates UI displayed resources
        /// </summary>
        private void UpdateResources()
        {

            nameOfSelectedTestLabel.Text = global::ImpCommon.Properties.Resources.String_SetupTestName;

            groupBox1.Text = global::ImpCommon.Properties.Resources.StringReflexParameters;

            //Default view
            groupBox3.Text = global::ImpCommon.Properties.Resources.StringDefaultView;
            radioButtonReflexTimeDomain.Text = global::ImpCommon.Properties.Resources.String_ReflexSetupReflexTimeDomain;
            checkBoxShowWavePanel.Text = global::ImpCommon.Properties.Resources.String_ReflexSetupShowWaweformPanel;
        }


        private void SetDefaultValues()
        {
           
            autoStopRadioButton.Checked = true;
            // Selects the fifth entry of the level-increase list, so that list needs at least five
            // entries. SetupUserInterface later replaces this with the stored level.
            levelIncreaseComboBox.SelectedIndex = 4;
            testStopCriteriaComboBox.SelectedIndex = 0;
            // If this changes the button state, its handler also runs: it hides the growth panel
            // and resets the level increase. The next line then reapplies the panel visibility
            // from the stored mode.
            fixedIntensitiesRadiioButton.Checked = true;
            UpdateReflexGrowthPanel(wideBandReflexSettings.IsReflexGrowthMode);


            WBReflexAdvancedSettings wbreflexAdvancedSettings = wideBandReflexSettings.WbreflexAdvancedSettings;
            // The designer limits the scroll bar to -50 through 50.
            peakPressureOffsetScrollBar.Value = wbreflexAdvancedSettings.PeakPressureOffset;
            // Builds the caption as resource text, " = ", the value, a space and the unit text.
            // For example, an offset of 20 gives "<offset text> = 20 <unit text>". The scroll
            // bar's ValueChanged handler repeats the same format.
            peakPressureOffsetLabel.Text = global::ImpCommon.Properties.Resources.peakPressureOffset + " = " + wbreflexAdvancedSettings.PeakPressureOffset.ToString() + " " + global::ImpCommon.Properties.Resources.StringDapa;
            noPressureCompensationCheckBox.Checked = wbreflexAdvancedSettings.NoPressureCompensation;

            comboBoxScale.DataSource = ZALNERO.Titan.Suite.Impedance.ImpSettingsData.WBRScaleDictionary.GetWBRScaleTextList();
            // Selects the second-to-last scale when the list has more than two entries; for
            // example, five entries give index 3. With two or fewer entries it selects index 0.
            if (ZALNERO.Titan.Suite.Impedance.ImpSettingsData.WBRScaleDictionary.GetWBRScaleTextList().Count > 2)
                comboBoxScale.SelectedIndex = ZALNERO.Titan.Suite.Impedance.ImpSettingsData.WBRScaleDictionary.GetWBRScaleTextList().Count -2;
            else
                comboBoxScale.SelectedIndex = 0;
            AGCcheckBox.Checked = wbreflexAdvancedSettings.AGC;
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Sets up the user interface with values from the settings class
        /// </summary>
        private void SetupUserInterface()
        {
            // The stop-criteria handlers overwrite the confirmation choice: Fixed number forces
            // None, and Auto stop forces At next level. A CheckedChanged raised by the following
            // calls can therefore change what this call selected.
            SetupConfirmationPanel(); //Must be before SetupTestTypeRadioButton
            SetUpDefaultViewRadiobutton(wideBandReflexSettings.ISReflexTimeDomain);
            SetupStopCriteriaRadioButton(wideBandReflexSettings.Stopcriteria);
            SetupTestTypeRadioButton(wideBandReflexSettings.IsReflexGrowthMode);
            // Selection is matched by text, so GetLevelAsString must return exactly the text that
            // appears in the data-bound list.
            levelIncreaseComboBox.SelectedItem = LevelIncreaseDictionary.GetLevelAsString(wideBandReflexSettings.LevelIncrease);
            // Matched against the three texts added in the constructor.
            testStopCriteriaComboBox.SelectedItem = TestStopCriteriaDictionary.GetTestStopCriteriaText(wideBandReflexSettings.TestStopCriteria);
            checkBoxPrintOnlyTwo.Checked = wideBandReflexSettings.ReduceNumberOfGraphsPrinted;

            checkBoxShowWavePanel.Checked = wideBandReflexSettings.ShowWaveformAcquisitionPanel;

            subReflexesControl.CanMeasureIpsi = true;
            subReflexesControl.IncreaseLevel = wideBandReflexSettings.LevelIncrease;

            // Hands the stored sub-reflex list to the sub control.
            subReflexesControl.ReflexSettingsList = wideBandReflexSettings.SubReflexSettingsList;

            comboBoxScale.SelectedItem = WBRScaleDictionary.GetWBRScaleText(wideBandReflexSettings.WbreflexAdvancedSettings.Scale);
            AGCcheckBox.Checked = wideBandReflexSettings.WbreflexAdvancedSettings.AGC;
            noPressureCompensationCheckBox.Checked = wideBandReflexSettings.WbreflexAdvancedSettings.NoPressureCompensation;
            peakPressureOffsetScrollBar.Value = wideBandReflexSettings.WbreflexAdvancedSettings.PeakPressureOffset;
        }

        private void SetupConfirmationPanel()
        {
            // Only AutoStop shows the panel with the stored confirmation. Any other stop criterion
            // hides the panel and forces None.
            if (wideBandReflexSettings.Stopcriteria == Titan.Suite.Impedance.Enums.StopCriteria.AutoStop)
            {
                confirmationPanel.Visible = true;
                SetupConfirmationRadioBotton(wideBandReflexSettings.Confirmation);
            }
            else
            {
                SetupConfirmationRadioBotton(Titan.Suite.Impedance.Enums.Confirmation.None);
                confirmationPanel.Visible = false;
            }
              
        }

        private void SetupConfirmationRadioBotton(ZALNERO.Titan.Suite.Impedance.Enums.Confirmation selectedEnum)
        {
            switch (selectedEnum)
            {
                case ZALNERO.Titan.Suite.Impedance.Enums.Confirmation.None:
                    radioButtonNone.Checked = true;
                    break;
                case ZALNERO.Titan.Suite.Impedance.Enums.Confirmation.AtSameLevel:
                    radioButtonAtSamelevel.Checked = true;
                    break;
                case ZALNERO.Titan.Suite.Impedance.Enums.Confirmation.AtNextLevel:
                    radioButtonAtNextlevel.Checked = true;
                    break;
                // Unknown enum values fall back to None.
                default:
                    radioButtonNone.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Checks the buttons in the order None, same level, next level. If none of them is
        /// checked, it returns None.
        /// </summary>
        private ZALNERO.Titan.Suite.Impedance.Enums.Confirmation GetConfirmationValue()
        {

            if (radioButtonNone.Checked)
                return ZALNERO.Titan.Suite.Impedance.Enums.Confirmation.None;

            if (radioButtonAtSamelevel.Checked)
                return ZALNERO.Titan.Suite.Impedance.Enums.Confirmation.AtSameLevel;

            if (radioButtonAtNextlevel.Checked)
                return ZALNERO.Titan.Suite.Impedance.Enums.Confirmation.AtNextLevel;
            else
                return ZALNERO.Titan.Suite.Impedance.Enums.Confirmation.None;
        }

        private void SetUpDefaultViewRadiobutton(bool isReflexTimeDomain)
        {
            if (isReflexTimeDomain)
                radioButtonReflexTimeDomain.Checked = true;
            else
                radioButtonReflexFrequencyDomain.Checked = true;
        }

        private bool GetIsReflexTimeDomain()
        {
            return radioButtonReflexTimeDomain.Checked;
        }

       /// <summary>
       /// Values other than these two leave the buttons as they are, which after SetDefaultValues
       /// means Auto stop.
       /// </summary>
       private void SetupStopCriteriaRadioButton(StopCriteria stopCriteria)
        {
            switch(stopCriteria)
            {
                case (StopCriteria.FixedNumberOfReflexes):
                    FixedNumberOfReflexesRadioButton.Checked = true;
                    break;
                case (StopCriteria.AutoStop):
                    autoStopRadioButton.Checked = true;
                    break;
            }
        }

        private void SetupTestTypeRadioButton(bool isReflexGrowthMode)
        {
            if(!isReflexGrowthMode)
                fixedIntensitiesRadiioButton.Checked = true;
            else
                reflexGrowthRadioButton.Checked = true;
        }

         private void UpdateReflexGrowthPanel(bool enable)
        {
            reflexGrowthParametersGroupBox.Visible = enable;
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Returns true if all of the settings are valid.
        /// </summary>
        /// <returns>true if valid</returns>
        public bool IsValid()
        {
            // Returns true for any state of the controls.
            return true;
        }

        /// <summary>
        /// Saves the settings
        /// </summary>
        /// <returns>true if save was successfull</returns>
        public bool Save()
        {
            // Writes into the settings object received by the constructor. Every SelectedItem read
            // below requires a selection, because a null SelectedItem throws on ToString.
            wideBandReflexSettings.TestName = this.nameOfSelectedTestTextBox.Text;
            wideBandReflexSettings.Testtype = TestType.wideBandReflexes;
            wideBandReflexSettings.LevelIncrease = LevelIncreaseDictionary.GetLevelAsInt(levelIncreaseComboBox.SelectedItem.ToString());
            // Uses the same rule as GetStopCriteria: anything other than the Fixed number button
            // counts as AutoStop.
            wideBandReflexSettings.Stopcriteria = GetStopCriteria();

            wideBandReflexSettings.TestStopCriteria = TestStopCriteriaDictionary.GetTestStopCriteriaEnum(testStopCriteriaComboBox.SelectedItem.ToString());
            wideBandReflexSettings.ReduceNumberOfGraphsPrinted = checkBoxPrintOnlyTwo.Checked;
            wideBandReflexSettings.ISReflexTimeDomain = GetIsReflexTimeDomain();
            wideBandReflexSettings.ShowWaveformAcquisitionPanel = checkBoxShowWavePanel.Checked;
            wideBandReflexSettings.Confirmation = GetConfirmationValue();
            // Stored from the growth button alone, so when neither mode button is checked the test
            // is saved as fixed intensities.
            wideBandReflexSettings.IsReflexGrowthMode = reflexGrowthRadioButton.Checked;
            WBReflexAdvancedSettings wbreflexAdvancedSettings = wideBandReflexSettings.WbreflexAdvancedSettings;
            wbreflexAdvancedSettings.PeakPressureOffset = peakPressureOffsetScrollBar.Value;
            wbreflexAdvancedSettings.NoPressureCompensation = noPressureCompensationCheckBox.Checked;
       
            wbreflexAdvancedSettings.AGC = AGCcheckBox.Checked;
            wbreflexAdvancedSettings.Scale = ZALNERO.Titan.Suite.Impedance.ImpSettingsData.WBRScaleDictionary.GetWBRScaleEnum(this.comboBoxScale.SelectedItem.ToString());
            // Always saved as k1; no control on this form sets the low cut.
            wbreflexAdvancedSettings.Lowcut = ZALNERO.Titan.Suite.Impedance.Enums.LowCut.k1;
            
            return true;
        }

        private StopCriteria GetStopCriteria()
        {
            if (FixedNumberOfReflexesRadioButton.Checked)
                return StopCriteria.FixedNumberOfReflexes;

            return StopCriteria.AutoStop;
        }

        #endregion

        #region Private event handlers

        /// <summary>
        /// Called when any of the settings has changed
        /// </summary>
        private void PropertyChanged()
        {
            // Ignores the events raised while the constructor fills the controls. This way
            // ControlChanged reports only edits made afterwards.
            if (!doneInitializing)
                return;
            if (TestPropertyChangedEvent != null)
                TestPropertyChangedEvent(this, null);

            // Nothing shown here sets this flag back to false.
            settingsChanged = true;
        }

        #endregion

       

        /// <summary>
        /// The handler does not read Checked, so it does the same work whenever the button's state
        /// flips, including when the button is cleared.
        /// </summary>
        private void fixedIntensitiesRadiioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateReflexGrowthPanel(false);

            levelIncreaseComboBox.SelectedIndex = 4;
            // Runs after the index change above, whose handler has already set IncreaseLevel from
            // the combo box. The sub control therefore keeps the value 5.
            subReflexesControl.IncreaseLevel = 5;
            subReflexesControl.Testtype = TestType.reflex;
            PropertyChanged();
        }

        private void reflexGrowthRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateReflexGrowthPanel(true);
            subReflexesControl.Testtype = TestType.reflexGrowth;
            PropertyChanged();
        }

        /// <summary>
        /// Also raised by programmatic changes to SelectedIndex, for example the resets to index 4,
        /// so the sub control follows every change.
        /// </summary>
        private void levelIncreaseComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            subReflexesControl.IncreaseLevel = GetLevelIncrease();
            PropertyChanged();
        }

        private int GetLevelIncrease()
        {
            // Converts the displayed text back into a number through the dictionary. Throws if
            // nothing is selected.
            return LevelIncreaseDictionary.GetLevelAsInt(levelIncreaseComboBox.SelectedItem.ToString());
        }


        private void nameOfSelectedTestTextBox_TextChanged(object sender, EventArgs e)
        {
            // Unlike the property event, NameChanged is not gated by doneInitializing. However, no
            // subscriber can be attached while the constructor is setting the text.
            PropertyChanged();
            if (NameChanged != null)
                NameChanged(nameOfSelectedTestTextBox.Text);
        }

        #region SetupFormInterface Members

        /// <summary>
        /// Returns true if the control has been changed.
        /// </summary>
        /// <returns></returns>
        public bool ControlChanged()
        {
            return settingsChanged;
        }

        /// <summary>
        /// Set the control to read-only if applicable
        /// </summary>
        /// <param name="isReadOnly">true = read-only</param>
        public void SetReadOnly(bool isReadOnly)
        {
            // Disabling the user control disables all of its child controls.
            Enabled = !isReadOnly;
        }

        #endregion

        private void radioButtonReflexTimeDomain_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void radioButtonReflexFrequencyDomain_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void checkBoxShowWavePanel_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

       private void FixedNumberOfReflexesRadioButton_CheckedChanged_1(object sender, EventArgs e)
        {
            // Choosing a fixed number of reflexes clears the confirmation to None and hides it.
            // The handler also runs when this button is cleared.
            radioButtonNone.Checked = true;
            confirmationPanel.Visible = false;
            PropertyChanged();
        }

        private void autoStopRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            confirmationPanel.Visible = true;
            // Every switch to auto stop resets the confirmation to At next level, discarding any
            // earlier choice.
            radioButtonAtNextlevel.Checked = true;
            PropertyChanged();
        }

        private void radioButtonNone_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void radioButtonAtSamelevel_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void radioButtonAtNextlevel_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void checkBoxPrintOnlyTwo_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// SelectionChangeCommitted is raised only when the user picks an entry, not when
        /// SelectedItem is set in code.
        /// </summary>
        private void comboBoxScale_SelectionChangeCommitted(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void noPressureCompensationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void AGCcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void testStopCriteriaComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void peakPressureOffsetScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the caption in step with the scroll bar, using the same format as
            // SetDefaultValues.
            peakPressureOffsetLabel.Text = global::ImpCommon.Properties.Resources.peakPressureOffset + " = " + peakPressureOffsetScrollBar.Value.ToString() + " " + global::ImpCommon.Properties.Resources.StringDapa;
            PropertyChanged();
        }

        private void subReflexesControl_Load(object sender, EventArgs e)
        {

        }
    }
}
