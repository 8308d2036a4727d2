/*
 * Edits a ReflexDecaySettings object through the designer-built panel. The constructor casts the
 * passed settings, fills every control from them and only afterwards sets doneInitializing, so the
 * change events raised while filling are ignored. Each designer-wired event, including the
 * sub-reflex control's SettingsChanged, ends in the parameterless PropertyChanged, which raises
 * TestPropertyChangedEvent and sets settingsChanged for ControlChanged to report. Save writes the
 * control values back into the same settings object that was passed in. Edits to the test name
 * also raise NameChanged with the new text.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Common.UI;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    public partial class ReflexDecaySetupControl : IaUserControl, SetupFormInterface
    {
        /// <summary>
        /// The object passed to the constructor; Save changes it in place rather than building a
        /// copy.
        /// </summary>
        private ReflexDecaySettings reflexDecaySettings;

        /// <summary>
        /// Stays false until the controls have been filled, so PropertyChanged ignores the events
        /// that SetupUserInterface triggers.
        /// </summary>
        private bool doneInitializing;
        /// <summary>
        /// Set by the first user edit after construction and never cleared here.
        /// </summary>
        private bool settingsChanged;
        public event EventHandler TestPropertyChangedEvent;
        public event NameChangedDelegate NameChanged;

        public ReflexDecaySetupControl(TestSettings rdSettings)
        {
            InitializeComponent();
            // Throws InvalidCastException if the caller passes any other TestSettings type.
            this.reflexDecaySettings = (ReflexDecaySettings)rdSettings;
            this.nameOfSelectedTestTextBox.Text = this.reflexDecaySettings.TestName;

            this.SetupUserInterface();
            this.menuGroupBox1.Minimized = false;
            // Overrides the designer's StartStopLevelVisible = true, so start and stop levels are
            // not edited here; Save later calls SetStopLevelsToMaxValue on the settings.
            this.subReflexesControl.StartStopLevelVisible = false;
            this.subReflexesControl.StopLevelVisible = false;
            // Must come after SetupUserInterface; set earlier, loading the settings would mark the
            // panel as changed.
            this.doneInitializing = true;
            this.subReflexesControl.CanMeasureIpsi = true;
            this.UpdateResources();
            
        }

        private void UpdateResources()
        {
            this.nameOfSelectedTestLabel.Text = ImpCommon.Properties.Resources.String_SetupTestName;
            this.groupBox2.Text = ImpCommon.Properties.Resources.StringReflexSetupDecayParameters;
            this.label1.Text = ImpCommon.Properties.Resources.StringTestDuration;
            this.showWarninglabel.Text = ImpCommon.Properties.Resources.StringReflexSetupShowWarning;
            this.label2.Text = ImpCommon.Properties.Resources.StringReflexSetupSetStimulusLevel;
            this.noPressureCompensationCheckBox.Text = ImpCommon.Properties.Resources.StringReflexSetupNoPressureCompensation;
            this.radioButtonManual.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.RadioButtonManual;
            this.radioButtonAutomatict.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.StringAutomatic;
            this.groupBox3.Text = ImpCommon.Properties.Resources.StringReflexSetupStimuliParameters;
            this.menuGroupBox1.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.AdvancedSettings;
            this.groupBox6.Text = ImpCommon.Properties.Resources.StringDisplayReflexAs;
            this.DisplayPositiveRB.Text = ImpCommon.Properties.Resources.StringPositive;
            this.DisplayNegativeRadioButton.Text = ImpCommon.Properties.Resources.StringNegative;
            this.DisplayMode.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.StringScale;
            this.Display_0_15_RB.Text = ImpCommon.Properties.Resources.StringReflexScale0_15;
            this.Display_0_25_RB.Text = ImpCommon.Properties.Resources.StringReflexScale0_25;
            this.groupBox7.Text = ImpCommon.Properties.Resources.StringReflexSetupAGCHeader;
            this.AGCcheckBox.Text = ImpCommon.Properties.Resources.StringReflexSetupAGCOnStimulus;

        }

        /// <summary>
        /// Raises the event with null EventArgs, so subscribers must not read e.
        /// </summary>
        private void PropertyChanged()
        {
            if (!doneInitializing)
                return;
            if (TestPropertyChangedEvent != null)
                this.TestPropertyChangedEvent(this, null);
            this.settingsChanged = true;

        }

        public bool IsValid()
        {
            // Only the sub-reflex control is checked; the name, duration and warning level are not
            // validated here.
            return this.subReflexesControl.IsValid;
        }

        private void SetupUserInterface()
        {
            this.subReflexesControl.CanMeasureIpsi = true;
            this.SetupRadionButton();
            this.noPressureCompensationCheckBox.Checked = this.reflexDecaySettings.NoPressureCompensation;
            // The list is bound first so that the SelectedItem assignment at the end can find its
            // match among the bound items.
            this.showWarningComboBox.DataSource = ShowWarningDictionary.GetShowWarningList();
            this.subReflexesControl.ReflexSettingsList = this.reflexDecaySettings.SubReflexSettingsList;
            if (this.reflexDecaySettings.ManualIntensitySelection)
            {
                this.radioButtonManual.Checked = true;
                
            }
            else
            {
                this.radioButtonAutomatict.Checked = true;
            }
            // The stored integer level is turned into its display string to pick the combo item;
            // Save reverses this with GetLevelAsInt.
            this.showWarningComboBox.SelectedItem = ShowWarningDictionary.GetLevelAsString(this.reflexDecaySettings.ShowWarningLevel);
            
        }

        private void SetupRadionButton()
        {
            // The designer limits the slider to 10 through 30 in steps of 5.
            this.sliderDuration.Value = this.reflexDecaySettings.TestDuration;


            if (this.reflexDecaySettings.DisplayPositive)
            {
                this.DisplayPositiveRB.Checked = true;
            }
            else
            {
                this.DisplayNegativeRadioButton.Checked = true;
            }

            if (this.reflexDecaySettings.DisplayAs_0_15)
            {
                this.Display_0_15_RB.Checked = true;
            }
            else
            {
                this.Display_0_25_RB.Checked = true;
            }

            this.AGCcheckBox.Checked = this.reflexDecaySettings.AGC;
        }

        private void nameOfSelectedTestTextBox_TextChanged(object sender, EventArgs e)
        {
            this.PropertyChanged();
            // Raised on every keystroke, after the general change notification.
            if (NameChanged != null)
                NameChanged(this.nameOfSelectedTestTextBox.Text);
        }

        /// <summary>
        /// Adapter with the EventHandler signature so the designer can wire control events to the
        /// parameterless method.
        /// </summary>
        private void PropertyChanged(object sender, EventArgs e)
        {
            this.PropertyChanged();
        }

        public bool ControlChanged()
        {
            return this.settingsChanged;
        }

        public bool Save()
        {
            this.reflexDecaySettings.TestName = this.nameOfSelectedTestTextBox.Text;
            // For example a slider value of 23 gives 23 - 3 = 20.
            this.reflexDecaySettings.TestDuration = this.sliderDuration.Value - (this.sliderDuration.Value % 5); //Round down to a multiple of 5
            this.reflexDecaySettings.NoPressureCompensation = this.noPressureCompensationCheckBox.Checked;
            this.reflexDecaySettings.SubReflexSettingsList = this.subReflexesControl.ReflexSettingsList;
            this.reflexDecaySettings.ManualIntensitySelection = this.radioButtonManual.Checked;
            this.reflexDecaySettings.DisplayPositive = this.DisplayPositiveRB.Checked;
            this.reflexDecaySettings.DisplayAs_0_15 = this.Display_0_15_RB.Checked;
            this.reflexDecaySettings.AGC = AGCcheckBox.Checked;
            // Expects an item to be selected, since ToString is called on SelectedItem directly.
            this.reflexDecaySettings.ShowWarningLevel = ShowWarningDictionary.GetLevelAsInt(this.showWarningComboBox.SelectedItem.ToString());
            this.reflexDecaySettings.SetStopLevelsToMaxValue();

            return true;
        }

        public void SetReadOnly(bool isReadOnly)
        {
            // The advanced group is expanded before disabling, so its values stay visible while
            // read-only; enabling again leaves it expanded.
            if (isReadOnly)
                this.menuGroupBox1.Minimized = false;
            this.Enabled = !isReadOnly;
        }

        private void sliderDuration_ValueChanged(object sender, EventArgs e)
        {
            // Shows the same rounded value that Save stores, e.g. 23 is shown as 20 followed by
            // the seconds unit.
            this.labelTimeDuration.Text = (this.sliderDuration.Value - (this.sliderDuration.Value % 5)).ToString() + " " + ImpCommon.Properties.Resources.shortsec;
            this.PropertyChanged();
        }
    }
}
