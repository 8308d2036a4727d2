/*
 * Edits one ReflexLatencySettings object through the controls built by InitializeComponent. The
 * constructor copies the settings into the controls via SetupUserInterface, and Save copies the
 * controls' state back into the same object. Every designer-wired change event funnels into the
 * parameterless PropertyChanged, which raises TestPropertyChangedEvent and sets the dirty flag,
 * but only once construction has finished. The host reads that flag through ControlChanged and
 * validity through IsValid.
 */
using System;
using System.Windows.Forms;
using ResourcesCommon = ImpCommon.Properties.Resources;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Setup control for the reflex latency test settings.
    /// </summary>
    public partial class ReflexLatencySetupControl : ZALNERO.Common.UI.IaUserControl, SetupFormInterface
    {
        #region Declarations
        /// <summary>
        /// Raised with the current text each time the test name box changes, after the generic
        /// property-change handling has run.
        /// </summary>
        public event NameChangedDelegate NameChanged;

        /// <summary>
        /// Raised with this control as sender for user edits, and with a null sender after Save.
        /// </summary>
        public event System.EventHandler TestPropertyChangedEvent;

        private readonly            ReflexLatencySettings               reflexLatencySettings;
        /// <summary>
        /// Set only at the end of the constructor; until then PropertyChanged ignores events raised
        /// while SetupUserInterface and the name assignment load values, so loading never marks the
        /// control dirty.
        /// </summary>
        private readonly            bool                                doneInitializing;
        /// <summary>
        /// Once set to true it is never cleared by this class, even by Save.
        /// </summary>
        private                     bool                                settingsChanged;

        #endregion Declarations

        #region Constructor

        public ReflexLatencySetupControl(TestSettings rlSettings)
        {
            InitializeComponent();

            // The cast throws InvalidCastException if a different TestSettings subtype is passed
            // in.
            reflexLatencySettings = (ReflexLatencySettings)rlSettings;
            // This raises TextChanged, but doneInitializing is still false and nothing can have
            // subscribed to NameChanged yet, so no notification leaves the control.
            nameOfSelectedTestTextBox.Text = reflexLatencySettings.TestName;

            SetupUserInterface();

            menuGroupBox1.Minimized = false;

            // Overrides the designer's StartStopLevelVisible = true; stop levels are not edited
            // here because Save forces them to their maximum.
            subReflexesControl.StartStopLevelVisible = false;
            subReflexesControl.StopLevelVisible = false;

            doneInitializing = true;

            subReflexesControl.CanMeasureIpsi = true;

            // Runs last so the localized resource strings replace the texts applied from the
            // designer resources.
            UpdateResources();
        }

        private void UpdateResources()
        {
            LnameOfSelectedTestabel.Text                    = ResourcesCommon.String_SetupTestName;
            groupBox3.Text                                  = ResourcesCommon.StringReflexLatencyParameters;
            showWarningLabel.Text                           = ResourcesCommon.StringReflexSetupShowWarning;
            label2.Text                                     = ResourcesCommon.StringReflexSetupSetStimulusLevel;
            noPressureCompensationCheckBox.Text             = ResourcesCommon.StringReflexSetupNoPressureCompensation;
            radioButtonManual.Text                          = SuiteCommon.SuiteResources.Properties.Resources.RadioButtonManual;
            radioButtonAutomatict.Text                      = SuiteCommon.SuiteResources.Properties.Resources.StringAutomatic;
            groupBox4.Text                                  = ResourcesCommon.StringReflexSetupStimuliParameters;
            menuGroupBox1.Text                              = SuiteCommon.SuiteResources.Properties.Resources.AdvancedSettings;
            groupBox6.Text                                  = ResourcesCommon.StringDisplayReflexAs;
            DisplayPositiveRB.Text                          = ResourcesCommon.StringPositive;
            DisplayNegativeRadioButton.Text                 = ResourcesCommon.StringNegative;
            DisplayMode.Text                                = SuiteCommon.SuiteResources.Properties.Resources.StringScale;
            Display_0_15_RB.Text                            = ResourcesCommon.StringReflexScale0_15;
            Display_0_25_RB.Text                            = ResourcesCommon.StringReflexScale0_25;
            groupBox7.Text                                  = ResourcesCommon.StringReflexSetupAGCHeader;   
            AGCcheckBox.Text                                = ResourcesCommon.StringReflexSetupAGCOnStimulus;
        }

        #endregion Constructor

        #region Methods

        // [IsValid]
		public bool IsValid()
        {
            // Validity is taken wholly from the sub-reflex control; the name, display and warning
            // fields are not checked here.
            return subReflexesControl.IsValid;
        }

        #region PropertyChanged

        // [PropertyChanged]
        private void PropertyChanged()
        {
            // Swallows changes fired during construction; see doneInitializing.
            if (doneInitializing == false)
            {
                return;
            }

            TestPropertyChangedEvent?.Invoke(this, null);

            settingsChanged = true;
        }

        #endregion PropertyChanged

        // [SetupUserInterface]
        private void SetupUserInterface()
        {
            subReflexesControl.CanMeasureIpsi = true;

            // Each boolean setting selects one radio button of its pair, so exactly one button per
            // pair starts checked.
            if (reflexLatencySettings.DisplayPositive)
            {
                DisplayPositiveRB.Checked = true;
            }
            else
            {
                DisplayNegativeRadioButton.Checked = true;
            }

            if (reflexLatencySettings.DisplayAs_0_15)
            {
                Display_0_15_RB.Checked = true;
            }
            else
            {
                Display_0_25_RB.Checked = true;
            }

            // The list must be bound before SelectedItem is assigned below, otherwise the level
            // string has no item to match.
            showWarningComboBox.DataSource              = ShowWarningDictionary.GetShowWarningList();
            AGCcheckBox.Checked                         = reflexLatencySettings.AGC;
            noPressureCompensationCheckBox.Checked      = reflexLatencySettings.NoPressureCompensation;
            subReflexesControl.ReflexSettingsList       = reflexLatencySettings.SubReflexSettingsList;

            // True selects Manual; false selects Automatic, and Save stores the Manual button's
            // state back.
            if( reflexLatencySettings.ManualIntensitySelection == true )
            {
                radioButtonManual.Checked = true;
            }
            else
            {
                radioButtonAutomatict.Checked = true;
            }
            
            // The stored integer level is converted to its display string so it can match an item
            // of the bound list.
            showWarningComboBox.SelectedItem            = ShowWarningDictionary.GetLevelAsString( reflexLatencySettings.ShowWarningLevel ); 
        }

         // [nameOfSelectedTestTextBox_TextChanged]
        private void nameOfSelectedTestTextBox_TextChanged(object sender, System.EventArgs e)
        {
            PropertyChanged();

            if (NameChanged != null)
            {
                NameChanged(nameOfSelectedTestTextBox.Text);
            }
        }
        
        // [PropertyChanged]
        private void PropertyChanged(object sender, System.EventArgs e)
        {
            PropertyChanged();
        }

        // [ControlChanged]
		public bool ControlChanged()
        {
            return settingsChanged;
        }

        // [Save]
		public bool Save()
        {
            reflexLatencySettings.TestName                  = nameOfSelectedTestTextBox.Text;
            reflexLatencySettings.NoPressureCompensation    = noPressureCompensationCheckBox.Checked;
            reflexLatencySettings.SubReflexSettingsList     = subReflexesControl.ReflexSettingsList;
            reflexLatencySettings.ManualIntensitySelection  = radioButtonManual.Checked;
            reflexLatencySettings.DisplayPositive           = DisplayPositiveRB.Checked;
            reflexLatencySettings.DisplayAs_0_15            = Display_0_15_RB.Checked;
            reflexLatencySettings.AGC                       = AGCcheckBox.Checked;
            // Requires a selected item, since SelectedItem is dereferenced before the string is
            // converted back to an integer level.
            reflexLatencySettings.ShowWarningLevel          = ShowWarningDictionary.GetLevelAsInt(showWarningComboBox.SelectedItem.ToString());
            // Called after the sub-reflex list is copied back, so the stop levels of the newly
            // saved list are the ones raised to maximum.
            reflexLatencySettings.SetStopLevelsToMaxValue();

            TestPropertyChangedEvent?.Invoke(null, null);

            // Always reports success; no validation happens during Save.
            return true;
        }

        public void SetReadOnly(bool isReadOnly)
        {
            if (isReadOnly)
            {
                // Expands the advanced settings group so its values stay visible while everything
                // is disabled; clearing read-only does not minimize it again.
                menuGroupBox1.Minimized = false;
            }
            this.Enabled = !isReadOnly;
        }

        #endregion Methods
    }
}
