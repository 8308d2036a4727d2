/*
 * Edits an ESRT test's settings object through a setup panel. The constructor fills the controls
 * from the settings; user edits raise change notifications and set a dirty flag; Save copies the
 * control values back into the settings only when that flag is set. The probe tone and threshold
 * combo boxes are coupled, because changing the probe tone rebuilds the threshold list with a unit
 * chosen by the tone. The test name is the exception to this flow: it is written to the settings
 * on every text change. Probe tone and threshold values map to fixed combo indices in both
 * directions, so the two mappings must stay in step.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using System.Globalization;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    public partial class ESRTSetupControl : IaUserControl, SetupFormInterface
    {
        /// <summary>
        /// Indicates that the settings have been changed since control example
        /// </summary>
        private bool settingsChanged = false;

        /// <summary>
        /// Threshold steps offered after the leading "None" entry. The combo therefore holds ten
        /// items, and positions 1 to 9 must match the index chains in InitializeFromSettings and
        /// SetSettingsFromDialog.
        /// </summary>
        readonly private double[] thresholditems = { 0.02, 0.03, 0.04, 0.05, 0.06, 0.07, 0.08, 0.09, 0.1 };

        /// <summary>
        /// The ESRT settings that the control presents
        /// </summary>
        readonly private ESRTSettings esrtSettings;

        /// <summary>
        /// ESRT setup control constructor
        /// </summary>
        /// <param name="testSettings"></param>
        public ESRTSetupControl(TestSettings testSettings)
        {
            InitializeComponent();
            // A TestSettings object that is not an ESRTSettings makes this cast throw.
            esrtSettings = (ESRTSettings)testSettings;

            // Fills the threshold list before InitializeFromSettings assigns a threshold index,
            // which needs the items to exist. The probe tone has no selection yet, so the unit
            // here is the one for the tones other than 226; the list is rebuilt when the probe
            // tone is selected.
            ReloadThresholdCombo();
            InitializeFromSettings();
            // Filling the controls fires their change handlers, such as name text and probe tone,
            // which set the flag. Resetting it here makes a freshly opened control count as
            // unchanged. No outside handler can be attached while the constructor runs.
            settingsChanged = false;
            UpdateResources();
        }

        /// <summary>
        /// Update resource dependent texts
        /// </summary>
        private void UpdateResources()
        {
            this.nameOfSelectedTestLabel.Text = global::ImpCommon.Properties.Resources.String_SetupTestName;
            this.groupBoxParameters.Text = global::ImpCommon.Properties.Resources.StringEsrtParameters;
            this.groupBoxThresholdIndicationParameters.Text = global::ImpCommon.Properties.Resources.StringThresholdIndication;
            this.label1.Text = global::ImpCommon.Properties.Resources.StringSetupMeasureAtAmbientPressure;
            this.groupBox7.Text = global::ImpCommon.Properties.Resources.StringESRTSetupSmoothingIndex;
            this.groupBoxProbeToneFrequency.Text = global::ImpCommon.Properties.Resources.StringProbeToneFrequency;
            this.groupBoxDisplay.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.DisplaySettings;
            this.groupBoxDisplayReflexesAs.Text = global::ImpCommon.Properties.Resources.StringDisplayReflexAs;            
            this.radioPositive.Text = global::ImpCommon.Properties.Resources.StringPositive;
            this.radioNegative.Text = global::ImpCommon.Properties.Resources.StringNegative;
            this.groupBoxThresholdIndicationDisplay.Text = global::ImpCommon.Properties.Resources.StringThresholdIndication;
        }

        private void InitializeFromSettings()
        {
            this.textBoxName.Text = esrtSettings.TestName;

            // Maps the stored frequency to a combo position, so the combo's resource items must be
            // in the order 226, 678, 800, 1000. Any other frequency selects 226, and a later Save
            // would then store 226.
            switch (esrtSettings.ProbetoneFrequency)
            {
                case 226: this.comboBoxProbetone.SelectedIndex = 0; break;
                case 678: this.comboBoxProbetone.SelectedIndex = 1; break;
                case 800: this.comboBoxProbetone.SelectedIndex = 2; break;
                case 1000: this.comboBoxProbetone.SelectedIndex = 3; break;
                default: this.comboBoxProbetone.SelectedIndex = 0; break;
            }

            // Rounds the stored threshold up to the next offered step: for example, 0.045 selects
            // index 4 and is saved back as 0.05. Zero or a negative value selects "None". Anything
            // above 0.1 falls back to index 4, the 0.05 step.
            if (this.esrtSettings.ThresholdIndication <= 0) this.comboBoxThreshold.SelectedIndex = 0;
            else if (this.esrtSettings.ThresholdIndication <= 0.02) this.comboBoxThreshold.SelectedIndex = 1;
            else if (this.esrtSettings.ThresholdIndication <= 0.03) this.comboBoxThreshold.SelectedIndex = 2;
            else if (this.esrtSettings.ThresholdIndication <= 0.04) this.comboBoxThreshold.SelectedIndex = 3;
            else if (this.esrtSettings.ThresholdIndication <= 0.05) this.comboBoxThreshold.SelectedIndex = 4;
            else if (this.esrtSettings.ThresholdIndication <= 0.06) this.comboBoxThreshold.SelectedIndex = 5;
            else if (this.esrtSettings.ThresholdIndication <= 0.07) this.comboBoxThreshold.SelectedIndex = 6;
            else if (this.esrtSettings.ThresholdIndication <= 0.08) this.comboBoxThreshold.SelectedIndex = 7;
            else if (this.esrtSettings.ThresholdIndication <= 0.09) this.comboBoxThreshold.SelectedIndex = 8;
            else if (this.esrtSettings.ThresholdIndication <= 0.1) this.comboBoxThreshold.SelectedIndex = 9;
            else this.comboBoxThreshold.SelectedIndex = 4;

            this.checkBoxAmbientPressure.Checked = esrtSettings.MeasureAtAmbientpressure;
            this.radioPositive.Checked = esrtSettings.DisplayReflexAsPositive;
            // Only the positive flag is stored, so the negative button is always set to its
            // inverse.
            this.radioNegative.Checked = !esrtSettings.DisplayReflexAsPositive;
            this.scrollbarSmoothingIndex.Value = esrtSettings.SmoothingIndex;
        }

        /// <summary>
        /// Save the changes in the dialog
        /// </summary>
        private void SetSettingsFromDialog()
        {

            // Inverse of the mapping in InitializeFromSettings. An index with no match, such as -1
            // for no selection, stores 226.
            switch (comboBoxProbetone.SelectedIndex)
            {
                case 0: esrtSettings.ProbetoneFrequency = 226; break;
                case 1: esrtSettings.ProbetoneFrequency = 678; break;
                case 2: esrtSettings.ProbetoneFrequency = 800; break;
                case 3: esrtSettings.ProbetoneFrequency = 1000; break;
                default: esrtSettings.ProbetoneFrequency = 226; break;
            }

            // Index 0 ("None") stores 0, and indices 1 to 9 store the thresholditems values in
            // order. Any other index stores 0.05.
            if (this.comboBoxThreshold.SelectedIndex == 0) esrtSettings.ThresholdIndication = 0;
            else if (this.comboBoxThreshold.SelectedIndex == 1) esrtSettings.ThresholdIndication = 0.02;
            else if (this.comboBoxThreshold.SelectedIndex == 2) esrtSettings.ThresholdIndication = 0.03;
            else if (this.comboBoxThreshold.SelectedIndex == 3) esrtSettings.ThresholdIndication = 0.04;
            else if (this.comboBoxThreshold.SelectedIndex == 4) esrtSettings.ThresholdIndication = 0.05;
            else if (this.comboBoxThreshold.SelectedIndex == 5) esrtSettings.ThresholdIndication = 0.06;
            else if (this.comboBoxThreshold.SelectedIndex == 6) esrtSettings.ThresholdIndication = 0.07;
            else if (this.comboBoxThreshold.SelectedIndex == 7) esrtSettings.ThresholdIndication = 0.08;
            else if (this.comboBoxThreshold.SelectedIndex == 8) esrtSettings.ThresholdIndication = 0.09;
            else if (this.comboBoxThreshold.SelectedIndex == 9) esrtSettings.ThresholdIndication = 0.1;
            else esrtSettings.ThresholdIndication = 0.05;

            esrtSettings.MeasureAtAmbientpressure = this.checkBoxAmbientPressure.Checked;
            // radioNegative is not read here; its state is taken as the opposite of radioPositive.
            esrtSettings.DisplayReflexAsPositive = this.radioPositive.Checked;
            esrtSettings.SmoothingIndex = this.scrollbarSmoothingIndex.Value;
        }

        #region SetupFormInterface Members

        public bool IsValid()
        {
            return true;
        }

        public bool Save()
        {
            // Returning false means nothing was written, not a failure, so callers can tell a
            // no-op from a save.
            if (!settingsChanged)       // Nothing to save, but no error
                return false;

            SetSettingsFromDialog();
            return true;
        }

        public bool ControlChanged()
        {
            return settingsChanged;
        }

        /// <summary>
        /// Set the control to read-only mode. The settings can NOT be changed.
        /// </summary>
        public void SetReadOnly(bool isReadOnly)
        {
            // Disabling the control also disables every child control, so no setting can be
            // edited.
            Enabled = !isReadOnly;
        }

        #endregion

        #region event handling

        /// <summary>
        /// Known event that notifies the listener that all the settings in the settings window has been changed.
        /// </summary>
        public event EventHandler TestPropertyChangedEvent;


        // Generic delegate to notify user of change in test name
        public event NameChangedDelegate NameChanged;

        /// <summary>
        /// Handle scroll bar scrolling
        /// </summary>
        private void scrollbarSmoothingIndex_ValueChanged(object sender, EventArgs e)
        {
            // The label mirrors the scroll position; for example, value 2 shows "2".
            this.labelSmoothingIndex.Text = this.scrollbarSmoothingIndex.Value.ToString();
            PropertyChanged(sender, e);
        }


        /// <summary>
        /// Handle property changed events of the controls
        /// </summary>
        private void PropertyChanged(object sender, EventArgs e)
        {
            if (TestPropertyChangedEvent != null)
                TestPropertyChangedEvent(sender, e);

            // Every edit handler ends up setting this flag, and it is the only thing Save checks.
            settingsChanged = true;
        }

        /// <summary>
        /// Handle Name Changed
        /// </summary>
        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            // The name goes straight into the settings object without waiting for Save, so it is
            // kept even if Save is never called.
            esrtSettings.TestName = this.textBoxName.Text;

            if (NameChanged != null)
                NameChanged(this.textBoxName.Text);

            PropertyChanged(sender, e);
        }

        #endregion

        private void comboBoxProbetone_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the threshold list first, so its unit text matches the new tone before
            // listeners are told. This handler repeats PropertyChanged's work instead of calling
            // it.
            ReloadThresholdCombo();

            if (TestPropertyChangedEvent != null)
                TestPropertyChangedEvent(sender, e);

            settingsChanged = true;
        }

        private void ReloadThresholdCombo()
        {
            // The list always has ten entries, so the previous index stays valid after the rebuild
            // and the chosen threshold step survives a probe tone change. An index of -1 (nothing
            // chosen) is restored as no selection.
            int prevSelected = comboBoxThreshold.SelectedIndex;

            this.comboBoxThreshold.Items.Clear();

            string unit = global::ImpCommon.Properties.Resources.Mmho;
            // Index 0 is the 226 tone, which uses the Ml unit. Every other tone, and no selection,
            // uses Mmho.
            if (comboBoxProbetone.SelectedIndex == 0)
            {
                unit = global::ImpCommon.Properties.Resources.Ml;
            }

            this.comboBoxThreshold.Items.Add(global::ImpCommon.Properties.Resources.String_None);
            foreach (double threshold in thresholditems)
            {
                // Invariant culture keeps the decimal separator as "." whatever the UI culture,
                // giving for example "0.02 " followed by the unit.
                this.comboBoxThreshold.Items.Add(threshold.ToString(CultureInfo.InvariantCulture) + " " + unit);
            }
            
            this.comboBoxThreshold.SelectedIndex = prevSelected;
        }

    }
}
