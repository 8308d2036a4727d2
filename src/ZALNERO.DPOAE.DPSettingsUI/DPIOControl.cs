/*
 * Edits the DP I/O part of one test's settings: the test name, auto-run, F2 frequency, noise
 * rejection, run order, a sorted list of stimulus levels and the advanced and common sub-controls.
 * SetTest loads a TestSettings object into the controls while the initializing flag is set; after
 * that, each control handler writes its value straight back into that object and calls
 * OnHasChanged. OnHasChanged raises PropertyChanged, marks the control dirty, copies the advanced
 * sub-control's values into the settings and re-checks the levels against the frequency's maximal
 * table. Events from the two embedded sub-controls are forwarded through the same path.
 */
namespace ZALNERO.DPOAE.DPSettingsUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using DPOAE.DPCommon;

    using ZALNERO.Common.UI;

    using ZALNERO.SuiteCommon.SuiteResources;
    
    using ZALNERO.DPOAE.Data.DPSettings;

    using MessageBox = ZALNERO.Common.UI.MessageBox;

    public partial class DPIOControl : UserControl, INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised by OnHasChanged for every edit made after SetTest has finished, and for changes
        /// forwarded from the two embedded settings controls.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Private Members

        /// <summary>
        /// Settings being edited; null until SetTest is called, and handlers write directly into
        /// it.
        /// </summary>
        private TestSettings testSettings;
        
        /// <summary>
        /// Represents the level values in this control.
        /// </summary>
        private SortedBindingList<Level> levels;

        /// <summary>
        /// True from construction until the end of SetTest; while set, OnHasChanged neither raises
        /// PropertyChanged nor marks the control dirty, so loading values into the controls is not
        /// reported as a user edit.
        /// </summary>
        private bool initializing;

        /// <summary>
        /// When true, selection changes in the level list leave the Remove button's enabled state
        /// untouched.
        /// </summary>
        private bool ignoreSelection;

        /// <summary>
        /// Passed on to the common settings control each time it is refreshed.
        /// </summary>
        private bool isSessionProtocol;
        #endregion

        #region Public Properties

        /// <summary>
        /// Set by OnHasChanged and by dirty changes from the common settings control; cleared at
        /// the end of SetTest.
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Enables or disables the levels list box.
        /// </summary>
        public bool EnableListView
        {
            // With more than nine levels, a request to disable keeps the list enabled but sets
            // ignoreSelection; for example, 10 levels and value false leave Enabled true with
            // ignoreSelection true, while 5 levels and false disable the list.
            set
            {
                if (listBoxLevels.Items.Count > 9 && !value)
                {
                    this.ignoreSelection = true;
                    this.listBoxLevels.Enabled = true;
                }
                else
                {
                    this.ignoreSelection = false;
                    this.listBoxLevels.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Forwards to the advanced settings control, which holds the value.
        /// </summary>
        public bool HasPressure
        {
            get
            {
                return this.advancedFeaturesControl1.HasPressure;
            }
            set
            {
                this.advancedFeaturesControl1.HasPressure = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The initializing flag is raised before InitializeComponent, so value changes fired while
        /// the designer sets up controls do not reach subscribers.
        /// </summary>
        public DPIOControl()
        {
            this.IsDirty = false;
            this.initializing = true;
            this.InitializeComponent();
            this.UpdateResources();
            this.BackColor = Color.Transparent;

            // The common control's dirty state is ORed in, so a later clean event from it never
            // clears a dirty flag this control already holds.
            this.commonDPSettingsControl1.PropertyChanged += (sender, e) =>
            {
                this.IsDirty |= this.commonDPSettingsControl1.IsDirty;
                this.OnHasChanged(e);
            };

            this.advancedFeaturesControl1.PropertyChanged += (sender, e) => this.OnHasChanged(e);

            // A positive configured maximum replaces the slider's designer maximum; zero or a
            // negative value keeps the designer's limit.
            if (DpSettingsDefaultValues.MaxFrequency > 0)
            {
                sliderFrequency.Maximum = DpSettingsDefaultValues.MaxFrequency;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Update all visual strings with their localized equivalents. 
        /// </summary>
        private void UpdateResources()
        {
            this.nameOfSelectedTestLabel.Text = SuiteCommon.SuiteResources.Properties.Resources.NameOfSelectedTest;
            this.checkBoxAutoRun.Text = SuiteCommon.SuiteResources.Properties.Resources.CheckBoxAutorun;
            // Temporary caption; the frequency slider handler replaces it with the formatted
            // caption that includes the frequency.
            this.groupBoxDPIOSettings.Text = "DP I/O Settings";
            this.labelLevel.Text = DPCommon.Properties.Resources.LevelL1;
            this.buttonAdd.Text = SuiteCommon.SuiteResources.Properties.Resources.ButtonAdd;
            this.buttonRemove.Text = SuiteCommon.SuiteResources.Properties.Resources.ButtonRemove;
            this.buttonAuto.Text = DPCommon.Properties.Resources.ButtonAddSeries;
            this.basic.Text = SuiteCommon.SuiteResources.Properties.Resources.BasicSettings;
            this.tabPage2.Text = SuiteCommon.SuiteResources.Properties.Resources.AdvancedSettings;
            this.labelFrequency.Text = DPCommon.Properties.Resources.FrequencyF2;
            this.labelRejectionLevel.Text = SuiteCommon.SuiteResources.Properties.Resources.AcceptableNoiseLevel;
            this.checkBoxRejectionLevelOff.Text = DPCommon.Properties.Resources.AcceptableNoiseLevelOff;
            this.checkBoxRunDescending.Text = DPCommon.Properties.Resources.RunDescending;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Ordinary control values are assigned first, then the level list is bound and the common
        /// control refreshed; initializing stays true the whole time so none of these assignments
        /// raise PropertyChanged.
        /// </summary>
        public void SetTest(TestSettings settings, bool issessionprotocol)
        {
            this.isSessionProtocol = issessionprotocol;
            this.testSettings = settings;
            // Set again here because an earlier SetTest call will already have cleared it.
            this.initializing = true;
            this.checkBoxAutoRun.Checked = testSettings.CommonSettings.AutoRun;
            this.nameOfSelectedTestTextBox.Text = testSettings.TestName;

            this.sliderFrequency.Value = testSettings.CommonSettings.Frequency.Value;
            this.sliderRejectionLevel.Value = testSettings.CommonSettings.RejectionLevel;
            this.checkBoxRejectionLevelOff.Checked = testSettings.CommonSettings.RejectionLevelOff;
            this.checkBoxRunDescending.Checked = testSettings.CommonSettings.RunDescending;

            this.advancedFeaturesControl1.SetValues(
                testSettings.CommonSettings.LevelRelation, 
                testSettings.CommonSettings.FrequencyRatio, 
                testSettings.CommonSettings.DpPressureType, 
                testSettings.CommonSettings.Tolerance,
                testSettings.CommonSettings.DisableMicrophoneCompensation,
                testSettings.CommonSettings.ForcedStart);

            // The level list is rebuilt from the settings on each call and becomes the list box's
            // data source, so the add, remove and series handlers work on it.
            this.levels = new SortedBindingList<Level>(settings.CommonSettings.Levels);
            this.listBoxLevels.DataSource = this.levels;
            this.UpdateCommonDPSettingsControl();
            // Reset after UpdateCommonDPSettingsControl, because the common control's change event
            // can set IsDirty during the refresh.
            this.IsDirty = false;
            this.initializing = false;
            // Needed explicitly because OnHasChanged skips the maximal check while initializing
            // was true.
            this.CheckMaximals(this.sliderFrequency.Value);
        }

        #endregion

        #region Control Events

        /// <summary>
        /// The null check lets this run before SetTest has supplied settings.
        /// </summary>
        private void sliderFrequency_ValueChanged(object sender, System.EventArgs e)
        {
            if (this.testSettings != null)
            {
                this.testSettings.CommonSettings.Frequency.Value = this.sliderFrequency.Value;
            }

            this.groupBoxDPIOSettings.Text = string.Format(DPCommon.Properties.Resources.DPIOSettings, this.sliderFrequency.Value.ToString() + " " + SuiteCommon.SuiteResources.Properties.Resources.Hz);
            // Plain value text; when not initializing, OnHasChanged then calls CheckMaximals,
            // which may rewrite it with an asterisk.
            this.labelFrequencyValue.Text = string.Format(this.sliderFrequency.Value.ToString() + " " + SuiteCommon.SuiteResources.Properties.Resources.Hz);
            this.OnHasChanged(new PropertyChangedEventArgs("Frequency"));
        }

        private void textBoxLevel_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Passes null event args so the mouse-button guard in buttonAdd_Click lets the
                // keyboard path through.
                this.buttonAdd_Click(this, null);
            }
        }

        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            // Right or middle clicks arriving as MouseEventArgs are ignored; null or plain
            // EventArgs pass.
            if ((e != null) && (e.GetType() == typeof(MouseEventArgs)) && (((MouseEventArgs)e).Button != MouseButtons.Left))
            {
                return;
            }

            int value;
            // Text that is not an integer is reset to 0 without a message here;
            // textBoxLevel_Validated shows the warning when focus leaves.
            if (!int.TryParse(this.textBoxLevel.Text, out value))
            {
                this.ResetLevelTextBox();
                return;
            }
            // Both bounds are inclusive: a value equal to MinLevel or MaxLevel is accepted.
            if (value < DpSettingsDefaultValues.MinLevel || value > DpSettingsDefaultValues.MaxLevel)
            {
                MessageBox.Show(
                    this,
                    string.Format(DPCommon.Properties.Resources.NotInValidRange, DpSettingsDefaultValues.MinLevel, DpSettingsDefaultValues.MaxLevel) + " " + SuiteCommon.SuiteResources.Properties.Resources.dB, 
                    DPStatic.MessageCaption, 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Warning);
                this.ResetLevelTextBox();
                return;
            }

            Level level = new Level { Value = value };

            // A value already in the list ends the method early, without resetting the text box or
            // raising a change.
            foreach (Level existingLevel in this.levels)
            {
                if (existingLevel.Equals(value))
                {
                    return;
                }
            }

            this.levels.Add(level);
            // Sorting after each add keeps the list ordered, which CheckMaximals needs because it
            // takes the last item as the top level.
            this.levels.Sort();
            this.listBoxLevels.SelectedItem = level;
            this.ResetLevelTextBox();
            this.OnHasChanged(new PropertyChangedEventArgs("Levels"));
            // Also disables Add once the list reaches MaximumMeasurementPoints.
            this.UpdateCommonDPSettingsControl();
        }

        private void buttonRemove_Click(object sender, System.EventArgs e)
        {
            if ((e != null) && (e.GetType() == typeof(MouseEventArgs)) && (((MouseEventArgs)e).Button != MouseButtons.Left))
            {
                return;
            }

            // Removes whatever item is selected; Remove is disabled when nothing is selected, as
            // listBoxLevels_SelectedIndexChanged shows.
            this.levels.Remove((Level)this.listBoxLevels.SelectedItem);
            this.ResetLevelTextBox();
            this.OnHasChanged(new PropertyChangedEventArgs("Levels"));
            this.UpdateCommonDPSettingsControl();
        }

        private void listBoxLevels_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ignoreSelection)
            {
                return;
            }
            // An index of -1 means nothing is selected, so there is nothing for Remove to act on.
            if (this.listBoxLevels.SelectedIndex == -1)
            {
                this.buttonRemove.Enabled = false;
            }
            else
            {
                this.buttonRemove.Enabled = true;
            }
        }

        private void AutoRunEnabled_CheckedChanged(object sender, System.EventArgs e)
        {
            this.testSettings.CommonSettings.AutoRun = this.checkBoxAutoRun.Checked;
            this.OnHasChanged(new PropertyChangedEventArgs("AutoRun"));
        }

        private void nameOfSelectedTestTextBox_TextChanged(object sender, System.EventArgs e)
        {
            this.testSettings.TestName = this.nameOfSelectedTestTextBox.Text;
            this.OnHasChanged(new PropertyChangedEventArgs("TestName"));
        }

        private void sliderRejectionLevel_ValueChanged(object sender, System.EventArgs e)
        {
            this.testSettings.CommonSettings.RejectionLevel = this.sliderRejectionLevel.Value;
            this.labelRejectionLevelValue.Text = this.sliderRejectionLevel.Value.ToString() + " " + SuiteCommon.SuiteResources.Properties.Resources.dBSPL;
            this.OnHasChanged(new PropertyChangedEventArgs("RejectionLevel"));
        }

        private void textBoxLevel_Validated(object sender, System.EventArgs e)
        {
            try
            {
                // Only checks that the text parses; the value itself is not used here.
                int.Parse(this.textBoxLevel.Text);
            }
            catch
            {
                // Warns and resets the text to 0 when parsing throws, for example on empty text or
                // letters.
                MessageBox.Show(this, DPCommon.Properties.Resources.NotAValidNumber, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.ResetLevelTextBox();
            }
        }

        private void checkBoxRunDescending_CheckedChanged(object sender, System.EventArgs e)
        {
            this.testSettings.CommonSettings.RunDescending = this.checkBoxRunDescending.Checked;
            this.OnHasChanged(new PropertyChangedEventArgs("RunDescending"));
        }

        private void checkBoxRejectionLevelOff_CheckedChanged(object sender, System.EventArgs e)
        {
            this.testSettings.CommonSettings.RejectionLevelOff = this.checkBoxRejectionLevelOff.Checked;
            this.OnHasChanged(new PropertyChangedEventArgs("RejectionLevelOff"));
        }

        private void buttonAuto_Click(object sender, System.EventArgs e)
        {
            if ((e != null) && (e.GetType() == typeof(MouseEventArgs)) && (((MouseEventArgs)e).Button != MouseButtons.Left))
            {
                return;
            }

            // The dialog may generate at most the remaining capacity: with a maximum of 12 points
            // and 5 levels already present it is given 7. The level range is passed twice as both
            // allowed bounds.
            AutoFrequencies autoFrequencies = new AutoFrequencies(
                SeriesType.Levels, 
                DpSettingsDefaultValues.MaximumMeasurementPoints - this.levels.Count, 
                DpSettingsDefaultValues.MinLevel, 
                DpSettingsDefaultValues.MaxLevel, 
                DpSettingsDefaultValues.MinLevel, 
                DpSettingsDefaultValues.MaxLevel);
            if (autoFrequencies.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // Generated values that are already in the list are skipped, so the list holds no
            // duplicate values.
            foreach (int val in autoFrequencies.GeneratedList)
            {
                Level newLevel = new Level { Value = val };
                bool levelExists = false;

                foreach (Level existingLevel in this.levels)
                {
                    if (existingLevel.Equals(val))
                    {
                        levelExists = true;
                        break;
                    }
                }

                if (!levelExists)
                {
                    this.levels.Add(newLevel);
                    this.buttonRemove.Enabled = true;
                }
            }

            // Sorted once after all additions, then ResetBindings refreshes the list box, which
            // does not follow items added through the loop.
            this.levels.Sort();
            this.levels.ResetBindings();
            this.OnHasChanged(new PropertyChangedEventArgs("Levels"));
            this.UpdateCommonDPSettingsControl();
        }

        #endregion

        /// <summary>
        /// Runs for every edit: raises PropertyChanged before the settings copy below, so
        /// subscribers are notified before the advanced values are written into testSettings.
        /// </summary>
        protected virtual void OnHasChanged(PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null && !initializing)
            {
                this.PropertyChanged(this, e);
            }

            // During loading nothing further happens, so IsDirty and the settings object stay as
            // SetTest left them.
            if (initializing)
            {
                return;
            }

            this.IsDirty = true;

            // Each advanced value is copied only while the advanced control reports itself dirty;
            // otherwise the settings keep the values loaded by SetTest.
            if (advancedFeaturesControl1.IsDirty)
            {
                testSettings.CommonSettings.LevelRelation = this.advancedFeaturesControl1.Relation;
            }

            if (advancedFeaturesControl1.IsDirty)
            {
                testSettings.CommonSettings.FrequencyRatio = this.advancedFeaturesControl1.Ratio;
            }

            if (advancedFeaturesControl1.IsDirty)
            {
                testSettings.CommonSettings.Tolerance = this.advancedFeaturesControl1.Tolerance;
            }

            if (advancedFeaturesControl1.IsDirty)
            {
                testSettings.CommonSettings.DpPressureType = this.advancedFeaturesControl1.DpPressureType;
            }

            if (advancedFeaturesControl1.IsDirty)
            {
                testSettings.CommonSettings.ForcedStart = this.advancedFeaturesControl1.ForcedStart;
            }

            if (advancedFeaturesControl1.IsDirty)
            {
                testSettings.CommonSettings.DisableMicrophoneCompensation = this.advancedFeaturesControl1.DisableMicrophoneCompensation;
            }

            // A change to the levels or to the frequency can change whether the top level exceeds
            // the maximal for the current frequency.
            if (e.PropertyName == "Levels" || e.PropertyName == "Frequency")
            {
                this.CheckMaximals(this.sliderFrequency.Value);
            }

            if (e.PropertyName == "Frequency")
            {
                // Keeps the common control's frequency in step with the slider, which has just
                // written it into the settings.
                this.commonDPSettingsControl1.SetFrequency(this.testSettings.CommonSettings.Frequency);
            }
        }

        /// <summary>
        /// Marks the frequency label with an asterisk and a tooltip when the highest level exceeds
        /// the maximal allowed at the given frequency. For example, if GetMaximal returns 70 for
        /// the current frequency and the last level is 75, the label gets an asterisk; with a last
        /// level of 65 it shows the plain value.
        /// </summary>
        private void CheckMaximals(int sliderValue)
        {
            // If maximals table hasn't been set up there's nothing to do.
            if (DpSettingsDefaultValues.Maximals == null)
            {
                return;
            }
            
            if (this.listBoxLevels.Items.Count > 0)
            {
                // The last item is taken as the top level, relying on the list having been sorted
                // after each add.
                Level topLevel = (Level)this.listBoxLevels.Items[this.listBoxLevels.Items.Count - 1];
                if (DpSettingsDefaultValues.GetMaximal(sliderValue) < topLevel.Value)
                {
                    this.labelFrequencyValue.Text = string.Format(sliderValue.ToString() + " " + SuiteCommon.SuiteResources.Properties.Resources.Hz) + "*";
                    // Forces a repaint so the new text is drawn straight away.
                    this.labelFrequencyValue.Invalidate();
                    this.toolTip1.SetToolTip(this.labelFrequencyValue, DPCommon.Properties.Resources.MaximalsExceededIO);
                    return;
                }
            }
            
            this.labelFrequencyValue.Text = string.Format(sliderValue.ToString() + " " + SuiteCommon.SuiteResources.Properties.Resources.Hz);
            this.labelFrequencyValue.Invalidate();
            // An empty string clears the warning tooltip once the levels fit again.
            this.toolTip1.SetToolTip(this.labelFrequencyValue, string.Empty);
        }

        private void ResetLevelTextBox()
        {
            // Resets to 0 and moves focus back so the next level can be typed at once.
            this.textBoxLevel.Text = 0.ToString();
            this.textBoxLevel.Focus();
        }

        private void UpdateCommonDPSettingsControl()
        {
            this.commonDPSettingsControl1.SetValues(this.testSettings, this.isSessionProtocol);
            // Add is enabled only while the count is below MaximumMeasurementPoints, which also
            // limits the keyboard path through Return.
            this.buttonAdd.Enabled = this.levels.Count < DpSettingsDefaultValues.MaximumMeasurementPoints;
        }
    }
}
