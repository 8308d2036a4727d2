/*
 * A settings page that edits a WideBandAbsorbanceSettings object: the constructor copies the
 * stored values into the controls and fills the age list, and Save later writes the control values
 * back. Control events go through PropertyChanged, which raises TestPropertyChangedEvent and sets
 * the flag that ControlChanged reports. The doneInitializing flag silences those events while the
 * constructor is still filling the controls.
 */
#region


using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZALNERO.SuiteCommon.SuiteResources;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;


#endregion

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    ///     Setup page for the settings of a Wide Band Absorbance test.
    /// </summary>
    public partial class WideBandAbsorbanceSetupControl : ZALNERO.Common.UI.IaUserControl, SetupFormInterface
    {
        /// <summary>
        /// Stays false until the end of the constructor, so the CheckedChanged and TextChanged
        /// events caused by filling the controls are not reported as user edits.
        /// </summary>
        readonly bool doneInitializing;
        private bool settingsChanged;

        private readonly WideBandAbsorbanceSettings wbaSettings;

        /// <summary>
        /// The cast throws InvalidCastException if tSettings is not a WideBandAbsorbanceSettings.
        /// The transparent back color replaces the Maroon set by InitializeComponent.
        /// </summary>
        public WideBandAbsorbanceSetupControl(TestSettings tSettings)
        {
            InitializeComponent();
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = System.Drawing.Color.Transparent;

            wbaSettings = (WideBandAbsorbanceSettings) tSettings;

            SetupUserInterface();
            InitializeAgeSelector();
            UpdateResources();

            // Set last, so every control change before this line is ignored by PropertyChanged.
            doneInitializing = true;
        }
      

        private void UpdateResources()
        {
            nameOfSelectedTestLabel.Text = ImpCommon.Properties.Resources.String_SetupTestName;
            groupBoxAnalysis.Text = ImpCommon.Properties.Resources.String_WBASetupAnalysisRange;

            label1.Text = ImpCommon.Properties.Resources.String_WBASetupRunAtPeak;

            checkBoxSaveAbsCurve.Text = ImpCommon.Properties.Resources.StringSetupSaveToResearchFile;

            labeldefaultAge.Text = ImpCommon.Properties.Resources.String_WBASetupDefaultAge;
            labelSaveFolder.Text = ImpCommon.Properties.Resources.StringSetupSaveToFolder; 
            groupBoxNormativeData.Text = SuiteCommon.SuiteResources.Properties.Resources.StringNormativeData;
            checkBoxShowNormDataFor_10_90_Range.Text = ImpCommon.Properties.Resources.String_WBASetup10_90Range;
            checkBoxcheckBoxShowNormDataFor_5_95_Range.Text = ImpCommon.Properties.Resources.String_WBASetup5_95Range;

            checkBoxShowWBAExamples.Text = ImpCommon.Properties.Resources.String_WBASetupShowExamples;
        }



        /// <summary>
        /// Lists the age labels in dictionary order and selects the one whose key equals the stored
        /// AgeCategory; if no key matches, nothing is selected. The combo box's
        /// SelectedIndexChanged is wired to a handler that calls PropertyChanged, which is ignored
        /// here because this runs inside the constructor.
        /// </summary>
        private void InitializeAgeSelector()
        {
            comboBoxDefaultAge.Items.Clear();
            
            foreach(KeyValuePair<AgeCategory, string> k in WBTAgeGroupDictionary.GetDictionary())
            { 
                comboBoxDefaultAge.Items.Add(k.Value);

                if (k.Key == wbaSettings.AgeCategory)
                {
                    comboBoxDefaultAge.SelectedItem = k.Value;
                }                    
                
            }
 
        }

   
        private void SetupUserInterface()
        {
            nameOfSelectedTestTextBox.Text = wbaSettings.TestName;
            checkBoxRunTestAtPeakPressure.Checked = wbaSettings.RunTestAtPeakPressure;    
            checkBoxShowNormDataFor_10_90_Range.Checked = wbaSettings.ShowNormDataFor_10_To_90_Percent_Range;
            checkBoxcheckBoxShowNormDataFor_5_95_Range.Checked = wbaSettings.ShowNormDataFor_5_To_95_Percent_Range;
            checkBoxShowWBAExamples.Checked = wbaSettings.ShowWBAExamples;
            checkBoxSaveAbsCurve.Checked = wbaSettings.SaveAbsorbanceCurve;
            textBoxDirectory.Text = wbaSettings.SaveDirectory;
        }

        /// <summary>
        /// Always returns true, so no input is rejected before Save.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// Copies every control value back into the shared settings object and always returns true.
        /// </summary>
        public bool Save()
        {           
            wbaSettings.TestName = nameOfSelectedTestTextBox.Text;
            wbaSettings.RunTestAtPeakPressure = checkBoxRunTestAtPeakPressure.Checked;

            // For now, these don't support updates through the UI
            wbaSettings.StartFrequency = 226;
            wbaSettings.StopFrequency = 8000;
            
            wbaSettings.ShowNormDataFor_10_To_90_Percent_Range = checkBoxShowNormDataFor_10_90_Range.Checked;
            wbaSettings.ShowNormDataFor_5_To_95_Percent_Range = checkBoxcheckBoxShowNormDataFor_5_95_Range.Checked;
            wbaSettings.ShowWBAExamples = checkBoxShowWBAExamples.Checked;
            wbaSettings.SaveAbsorbanceCurve = checkBoxSaveAbsCurve.Checked;
            wbaSettings.SaveDirectory = textBoxDirectory.Text;
            // Turns the selected display text back into an AgeCategory through the same dictionary
            // that filled the list.
            wbaSettings.AgeCategory = WBTAgeGroupDictionary.GetAgeCategoryEnum(comboBoxDefaultAge.SelectedItem.ToString());

            wbaSettings.SettingsJustChanged = true;
            
            return true;
        }

        /// <summary>
        /// Once set, settingsChanged stays true for the life of the control, because nothing in the
        /// class sets it back to false.
        /// </summary>
        public bool ControlChanged()
        {
            return settingsChanged;
        }
        /// <summary>
        /// Disabling the user control also disables all of its child controls.
        /// </summary>
        public void SetReadOnly(Boolean isReadOnly)
        {
            Enabled = !isReadOnly;
        }
    

        #region Event Handlers

        // When a property of the test has changed, raise that event for external listeners...
        public event EventHandler TestPropertyChangedEvent;
        /// <summary>
        /// Listeners receive null EventArgs.
        /// </summary>
        private void PropertyChanged()
        {
            if (!doneInitializing)
            {
                return;
            }
            // Let the external listeners know...
            TestPropertyChangedEvent?.Invoke(this, null);
            // And remember for yourself too...
            settingsChanged = true;
        }


        public event NameChangedDelegate NameChanged;
        private void nameOfSelectedTestTextBox_TextChanged(object sender, EventArgs e)
        {
            // Raised on every keystroke, before the general change notification.
            NameChanged?.Invoke(nameOfSelectedTestTextBox.Text);
            PropertyChanged();
        }

        /// <summary>
        /// Clamps a negative NewValue to zero and runs again. For example, -5 becomes 0, the second
        /// call passes the check, and it reports a change. A null sender lets a caller clamp the
        /// value without raising a notification.
        /// </summary>
        private void stopFrequencySelectorScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            var MINIMUM_DIFFERENCE_BETWEEN_START_AND_STOP = 0;
            if (e.NewValue < MINIMUM_DIFFERENCE_BETWEEN_START_AND_STOP)
            {
                e.NewValue = MINIMUM_DIFFERENCE_BETWEEN_START_AND_STOP;
                stopFrequencySelectorScrollBar_Scroll(sender, e);
                return;
            }

            if (sender != null) PropertyChanged();
        }

        /// <summary>
        /// The mirror of the stop handler: any positive NewValue is clamped to zero. For example,
        /// 12 becomes 0, and the second call then reports the change if sender is non-null.
        /// </summary>
        private void startFrequencySelectorScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            var MINIMUM_DIFFERENCE_BETWEEN_START_AND_STOP = 0;
            if (e.NewValue > MINIMUM_DIFFERENCE_BETWEEN_START_AND_STOP)
            {
                e.NewValue = MINIMUM_DIFFERENCE_BETWEEN_START_AND_STOP;
                startFrequencySelectorScrollBar_Scroll(sender, e);
                return;
            }

            if (sender != null) PropertyChanged();
        }




        private void checkBoxRunTestAtPeakPressure_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }


        private void checkBoxShowNormDataFor_10_90_Range_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void checkBoxcheckBoxShowNormDataFor_5_95_Range_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void comboBoxNormativeData_SelectionChangeCommitted(object sender, EventArgs e)
        {
            PropertyChanged();
        }




        private void checkBoxSaveAbsCurve_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Mouse clicks with a button other than the left one are ignored. Keyboard activation
        /// passes plain EventArgs and goes through.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if (((MouseEventArgs)e).Button != MouseButtons.Left) return;

            // The process working directory is saved here and restored after the dialog closes,
            // whether or not a folder was chosen.
            string currentDirectory = System.IO.Directory.GetCurrentDirectory();
            {
                FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
                DialogResult result = folderBrowser.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Changing the text also fires textBoxDirectory_TextChanged, which notifies
                    // listeners when the path differs from the old one.
                    textBoxDirectory.Text = folderBrowser.SelectedPath;
                    settingsChanged = true;
                }
                System.IO.Directory.SetCurrentDirectory(currentDirectory);
            }
        }

        private void radioButtonYoungAgeCategory_CheckedChanged(object sender, EventArgs e)
        {
          PropertyChanged();
        }

        /// <summary>
        /// Selecting an item may already trigger PropertyChanged through SelectedIndexChanged. The
        /// explicit call still reports a change when the selection stays the same.
        /// </summary>
        public void SetDefaultAge(string ageText)
        {
            comboBoxDefaultAge.SelectedItem = ageText;
            PropertyChanged();
        }

        private void checkBoxShowWBAExamples_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Fires only for selections the user commits, not for programmatic changes.
        /// </summary>
        private void comboBoxDefaultAge_SelectionChangeCommitted(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void textBoxDirectory_TextChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }


        #endregion

    }

    
}
