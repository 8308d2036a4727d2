/*
 * Edits one TestSettings object in place. SetTest loads its values into the controls while the
 * initializing flag is set, and each control's change handler then writes back into the settings
 * and calls OnHasChanged. OnHasChanged raises PropertyChanged and marks the control dirty. When
 * the advanced child is dirty, it copies that child's values into the common settings. It then
 * refreshes the warning about frequencies whose levels exceed the instrument maxima. Adding,
 * removing or adding a series of frequencies also updates the per-frequency criteria shown in
 * CommonDPSettingsControl. Several handlers use testSettings without a null check, so SetTest must
 * run before the user edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using Button = ZALNERO.Common.UI.Button;
using CheckBox = ZALNERO.Common.UI.CheckBox;
using GroupBox = ZALNERO.Common.UI.GroupBox;
using Label = ZALNERO.Common.UI.Label;
using ListBox = ZALNERO.Common.UI.ListBox;
using MessageBox = ZALNERO.Common.UI.MessageBox;
using TabControl = ZALNERO.Common.UI.TabControl;
using TabPage = ZALNERO.Common.UI.TabPage;
using TableLayoutPanel = ZALNERO.Common.UI.TableLayoutPanel;
using TextBox = ZALNERO.Common.UI.TextBox;
using Resources = ZALNERO.DPOAE.DPCommon.Properties.Resources;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    /// <summary>
    /// Edits a DP-gram test: its name and auto run, the F2 frequencies (added one by one or as a
    /// series), L1, the rejection level, the advanced stimulus settings, and (below) the DP
    /// criteria of each frequency and the stop and display settings.
    /// </summary>
    public class DPGramControl : UserControl, INotifyPropertyChanged
    {
        private readonly TableLayoutPanel tableLayoutPanel;
        private readonly TextBox nameOfSelectedTestTextBox;
        private readonly CheckBox checkBoxAutoRun;
        private readonly GroupBox groupBoxDPGramSettings;
        private readonly ListBox listBoxFrequencies;
        private readonly TextBox textBoxFrequency;
        private readonly Button buttonAdd;
        private readonly Button buttonRemove;
        private readonly Button buttonAuto;
        private readonly Slider sliderLevel;
        private readonly Label labelLevelValue;
        private readonly Slider sliderRejectionLevel;
        private readonly Label labelRejectionLevelValue;
        private readonly CheckBox checkBoxRejectionLevelOff;
        private readonly CheckBox checkBoxRunDescending;
        private readonly Label labelMaximals;
        private readonly AdvancedFeaturesControl advancedFeaturesControl;
        private readonly CommonDPSettingsControl commonDPSettingsControl;
        /// <summary>
        /// Set once at construction. SetTest ORs it with its own argument, while AddSeries passes
        /// only this value to the criteria control.
        /// </summary>
        private readonly bool isSessionProtocol;
        private TestSettings testSettings;
        private SortedBindingList<Frequency> frequencies;
        /// <summary>
        /// Starts true and is set again for the length of each SetTest, so handlers fired while
        /// values are loaded raise no PropertyChanged and leave IsDirty alone.
        /// </summary>
        private bool initializing = true;
        /// <summary>
        /// Set by EnableListView when a long list is kept enabled for scrolling. While it is set,
        /// changing the selection leaves the Remove button as it is.
        /// </summary>
        private bool ignoreSelection;

        public DPGramControl(bool isSessionProtocol)
        {
            this.isSessionProtocol = isSessionProtocol;
            BackColor = Color.Transparent;
            Size = new Size(620, 720);

            tableLayoutPanel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3 };
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30));
            // The first row (34 px) holds the name and auto run, the second (260 px) the DP-gram
            // group, and the rest goes to the common DP settings.
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 34));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 260));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100));

            nameOfSelectedTestTextBox = new TextBox { Dock = DockStyle.Fill };
            nameOfSelectedTestTextBox.TextChanged += (sender, e) =>
            {
                testSettings.TestName = nameOfSelectedTestTextBox.Text;
                OnHasChanged(new PropertyChangedEventArgs("TestName"));
            };
            checkBoxAutoRun = new CheckBox { Text = SuiteResources.CheckBoxAutorun, Dock = DockStyle.Fill };
            checkBoxAutoRun.CheckedChanged += (sender, e) =>
            {
                testSettings.CommonSettings.AutoRun = checkBoxAutoRun.Checked;
                OnHasChanged(new PropertyChangedEventArgs("AutoRun"));
            };

            groupBoxDPGramSettings = new GroupBox { Dock = DockStyle.Fill, Text = "DP-Gram" };
            listBoxFrequencies = new ListBox { Name = "listBoxFrequencies", Location = new Point(10, 22), Size = new Size(120, 190) };
            listBoxFrequencies.SelectedIndexChanged += (sender, e) =>
            {
                if (!ignoreSelection)
                {
                    // Remove is enabled only while a frequency is selected; an index of -1 means
                    // no selection.
                    buttonRemove.Enabled = listBoxFrequencies.SelectedIndex != -1;
                }
            };
            textBoxFrequency = new TextBox { Location = new Point(140, 22), Size = new Size(70, 22), Text = "0" };
            textBoxFrequency.KeyDown += (sender, e) =>
            {
                // Enter in the box adds the typed frequency, the same as the Add button.
                if (e.KeyCode == Keys.Return)
                {
                    AddFrequency();
                }
            };
            buttonAdd = new Button { Text = SuiteResources.ButtonAdd, Location = new Point(140, 52), Size = new Size(90, 28) };
            buttonAdd.Click += (sender, e) => AddFrequency();
            buttonRemove = new Button { Text = SuiteResources.ButtonRemove, Location = new Point(140, 86), Size = new Size(90, 28), Enabled = false };
            buttonRemove.Click += (sender, e) => RemoveFrequency();
            buttonAuto = new Button { Text = Resources.ButtonAddSeries, Location = new Point(140, 120), Size = new Size(90, 28) };
            buttonAuto.Click += (sender, e) => AddSeries();
            labelMaximals = new Label { Location = new Point(10, 220), Size = new Size(230, 30), ForeColor = Color.DarkRed };

            var tabControl = new TabControl { Location = new Point(245, 16), Size = new Size(355, 236) };
            var basic = new TabPage { Text = SuiteResources.BasicSettings };
            var advanced = new TabPage { Text = SuiteResources.AdvancedSettings };
            tabControl.Controls.Add(basic);
            tabControl.Controls.Add(advanced);
            basic.Controls.Add(new Label { Text = Resources.LevelL1, Location = new Point(8, 10), Size = new Size(150, 20) });
            sliderLevel = new Slider { Location = new Point(8, 32), Size = new Size(230, 24), Minimum = DpSettingsDefaultValues.MinLevel, Maximum = DpSettingsDefaultValues.MaxLevel };
            sliderLevel.ValueChanged += (sender, e) =>
            {
                labelLevelValue.Text = sliderLevel.Value + " " + SuiteResources.dBSPL;
                if (testSettings != null)
                {
                    // Unlike the check-box handlers, this one checks for a loaded test, so the
                    // label is updated even when there is no settings object to write to.
                    testSettings.CommonSettings.Level.Value = sliderLevel.Value;
                }

                OnHasChanged(new PropertyChangedEventArgs("Level"));
            };
            labelLevelValue = new Label { Location = new Point(245, 32), Size = new Size(90, 20) };
            basic.Controls.Add(sliderLevel);
            basic.Controls.Add(labelLevelValue);
            basic.Controls.Add(new Label { Text = SuiteResources.AcceptableNoiseLevel, Location = new Point(8, 66), Size = new Size(200, 20) });
            sliderRejectionLevel = new Slider { Location = new Point(8, 88), Size = new Size(230, 24), Minimum = 0, Maximum = 100 };
            sliderRejectionLevel.ValueChanged += (sender, e) =>
            {
                labelRejectionLevelValue.Text = sliderRejectionLevel.Value + " " + SuiteResources.dBSPL;
                if (testSettings != null)
                {
                    testSettings.CommonSettings.RejectionLevel = sliderRejectionLevel.Value;
                }

                OnHasChanged(new PropertyChangedEventArgs("RejectionLevel"));
            };
            labelRejectionLevelValue = new Label { Location = new Point(245, 88), Size = new Size(90, 20) };
            checkBoxRejectionLevelOff = new CheckBox { Text = Resources.AcceptableNoiseLevelOff, Location = new Point(8, 120), Size = new Size(300, 22) };
            checkBoxRejectionLevelOff.CheckedChanged += (sender, e) =>
            {
                testSettings.CommonSettings.RejectionLevelOff = checkBoxRejectionLevelOff.Checked;
                OnHasChanged(new PropertyChangedEventArgs("RejectionLevelOff"));
            };
            checkBoxRunDescending = new CheckBox { Text = Resources.RunDescending, Location = new Point(8, 148), Size = new Size(300, 22) };
            checkBoxRunDescending.CheckedChanged += (sender, e) =>
            {
                testSettings.CommonSettings.RunDescending = checkBoxRunDescending.Checked;
                OnHasChanged(new PropertyChangedEventArgs("RunDescending"));
            };
            basic.Controls.Add(sliderRejectionLevel);
            basic.Controls.Add(labelRejectionLevelValue);
            basic.Controls.Add(checkBoxRejectionLevelOff);
            basic.Controls.Add(checkBoxRunDescending);
            advancedFeaturesControl = new AdvancedFeaturesControl { Dock = DockStyle.Fill };
            // Advanced edits go through OnHasChanged, which copies them into the common settings
            // once the child reports IsDirty.
            advancedFeaturesControl.PropertyChanged += (sender, e) => OnHasChanged(e);
            advanced.Controls.Add(advancedFeaturesControl);

            groupBoxDPGramSettings.Controls.Add(listBoxFrequencies);
            groupBoxDPGramSettings.Controls.Add(textBoxFrequency);
            groupBoxDPGramSettings.Controls.Add(buttonAdd);
            groupBoxDPGramSettings.Controls.Add(buttonRemove);
            groupBoxDPGramSettings.Controls.Add(buttonAuto);
            groupBoxDPGramSettings.Controls.Add(labelMaximals);
            groupBoxDPGramSettings.Controls.Add(tabControl);

            commonDPSettingsControl = new CommonDPSettingsControl { Dock = DockStyle.Fill };
            commonDPSettingsControl.PropertyChanged += (sender, e) =>
            {
                // The OR keeps this control dirty once the criteria child has reported a change.
                // This line runs even while initializing, which is why SetTest resets IsDirty
                // afterwards.
                IsDirty |= commonDPSettingsControl.IsDirty;
                OnHasChanged(e);
            };

            tableLayoutPanel.Controls.Add(nameOfSelectedTestTextBox, 0, 0);
            tableLayoutPanel.Controls.Add(checkBoxAutoRun, 1, 0);
            tableLayoutPanel.Controls.Add(groupBoxDPGramSettings, 0, 1);
            // The group and the criteria control span both columns, while the name and auto run
            // share the top row at 70/30.
            tableLayoutPanel.SetColumnSpan(groupBoxDPGramSettings, 2);
            tableLayoutPanel.Controls.Add(commonDPSettingsControl, 0, 2);
            tableLayoutPanel.SetColumnSpan(commonDPSettingsControl, 2);
            Controls.Add(tableLayoutPanel);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsDirty { get; set; }

        /// <summary>
        /// Enables or disables the frequency list; a long list stays scrollable but its selection
        /// no longer enables removing.
        /// </summary>
        public bool EnableListView
        {
            set
            {
                // With more than nine frequencies and value false, the list stays enabled and only
                // the Remove logic is muted. With 12 frequencies the list still scrolls; with 8 it
                // is simply disabled. Passing true clears ignoreSelection in either case.
                if (listBoxFrequencies.Items.Count > 9 && !value)
                {
                    ignoreSelection = true;
                    listBoxFrequencies.Enabled = true;
                }
                else
                {
                    ignoreSelection = false;
                    listBoxFrequencies.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Whether the instrument measures pressure (the pressure choice is offered).
        /// </summary>
        public bool HasPressure
        {
            get => advancedFeaturesControl.HasPressure;
            set => advancedFeaturesControl.HasPressure = value;
        }

        /// <summary>
        /// Shows the test's settings for editing; edits go straight into them.
        /// </summary>
        public void SetTest(TestSettings settings, bool issessionprotocol)
        {
            testSettings = settings;
            // Set before any control is touched, so the change handlers fired by the assignments
            // below do not report changes. It is cleared only after IsDirty has been reset.
            initializing = true;
            CommonSettings common = settings.CommonSettings;
            checkBoxAutoRun.Checked = common.AutoRun;
            nameOfSelectedTestTextBox.Text = settings.TestName;
            // The stored level is clamped to the slider range, so a level above Maximum shows as
            // Maximum. The ValueChanged handler writes back even while initializing, so the
            // clamped value also replaces the stored one.
            sliderLevel.Value = Math.Max(sliderLevel.Minimum, Math.Min(sliderLevel.Maximum, common.Level.Value));
            // Set here because ValueChanged does not fire when the slider already holds this
            // value, and the label would otherwise keep the text of the previous test.
            labelLevelValue.Text = sliderLevel.Value + " " + SuiteResources.dBSPL;
            sliderRejectionLevel.Value = Math.Max(sliderRejectionLevel.Minimum, Math.Min(sliderRejectionLevel.Maximum, common.RejectionLevel));
            labelRejectionLevelValue.Text = sliderRejectionLevel.Value + " " + SuiteResources.dBSPL;
            checkBoxRejectionLevelOff.Checked = common.RejectionLevelOff;
            checkBoxRunDescending.Checked = common.RunDescending;
            advancedFeaturesControl.SetValues(common.LevelRelation, common.FrequencyRatio, common.DpPressureType, common.Tolerance, common.DisableMicrophoneCompensation, common.ForcedStart);
            frequencies = new SortedBindingList<Frequency>(common.Frequencies);
            // The list is sorted in ascending order from the start. The neighbour lookup in
            // AddFrequency depends on this order.
            frequencies.Sort();
            listBoxFrequencies.DataSource = frequencies;
            // The criteria control treats the test as a session protocol when either the
            // constructor flag or this argument is true.
            commonDPSettingsControl.SetValues(settings, isSessionProtocol || issessionprotocol);
            // Add is offered only while fewer than the maximum number of measurement points are
            // listed.
            buttonAdd.Enabled = frequencies.Count < DpSettingsDefaultValues.MaximumMeasurementPoints;
            // Reset after loading, because the criteria control's PropertyChanged handler may have
            // set it during SetValues.
            IsDirty = false;
            initializing = false;
            // Called after initializing is cleared, so the warning reflects the loaded values.
            // CheckMaximals itself does not look at the flag.
            CheckMaximals();
        }

        private void AddFrequency()
        {
            // Non-numeric text is replaced by 0 without a message.
            if (!int.TryParse(textBoxFrequency.Text, out int value))
            {
                textBoxFrequency.Text = "0";
                return;
            }

            // An out-of-range value gives a warning and leaves the typed text in the box so it can
            // be corrected.
            if (value < DpSettingsDefaultValues.MinFrequency || value > DpSettingsDefaultValues.MaxFrequency)
            {
                MessageBox.Show(this, string.Format(Resources.NotInValidRange, DpSettingsDefaultValues.MinFrequency, DpSettingsDefaultValues.MaxFrequency) + " " + SuiteResources.Hz, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A frequency already in the list, or a full list, is ignored without a message, and
            // the typed text stays.
            if (frequencies.Any(existing => existing.Equals(value)) || frequencies.Count >= DpSettingsDefaultValues.MaximumMeasurementPoints)
            {
                return;
            }

            var frequency = new Frequency { Value = value };
            // The new point's values are interpolated from its nearest neighbours in the sorted
            // list. Adding 3000 between 2000 and 4000 passes 2000 and 4000. At either end of the
            // list, one neighbour is null.
            frequency.InterpolateValues(frequencies.LastOrDefault(item => item.Value < value), frequencies.FirstOrDefault(item => item.Value > value));
            frequencies.Add(frequency);
            // Re-sorting keeps the list ascending, which the next neighbour lookup relies on.
            frequencies.Sort();
            listBoxFrequencies.SelectedItem = frequency;
            // The criteria control is given the same Frequency object, so it can show the new
            // point's criteria.
            commonDPSettingsControl.AddFrequency(frequency);
            textBoxFrequency.Text = "0";
            // Adding the last free point disables Add. RemoveFrequency and AddSeries re-enable it
            // with the same test.
            buttonAdd.Enabled = frequencies.Count < DpSettingsDefaultValues.MaximumMeasurementPoints;
            OnHasChanged(new PropertyChangedEventArgs("Frequencies"));
        }

        private void RemoveFrequency()
        {
            // When nothing is selected, the list is left as it is.
            if (!(listBoxFrequencies.SelectedItem is Frequency frequency))
            {
                return;
            }

            // The criteria control drops the frequency first, then the frequency is removed from
            // the list.
            commonDPSettingsControl.RemoveFrequency(frequency);
            frequencies.Remove(frequency);
            buttonAdd.Enabled = frequencies.Count < DpSettingsDefaultValues.MaximumMeasurementPoints;
            OnHasChanged(new PropertyChangedEventArgs("Frequencies"));
        }

        private void AddSeries()
        {
            // The series dialog is offered only the points still free. If the maximum were 20 and
            // 5 frequencies were listed, it could generate at most 15.
            var series = new AutoFrequencies(SeriesType.Frequencies, DpSettingsDefaultValues.MaximumMeasurementPoints - frequencies.Count,
                DpSettingsDefaultValues.MinFrequency, DpSettingsDefaultValues.MaxFrequency, DpSettingsDefaultValues.MinFrequency, DpSettingsDefaultValues.MaxFrequency);
            if (series.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // Generated values already in the list are skipped, so a series that overlaps existing
            // points adds only the new ones. Unlike AddFrequency, these points get no interpolated
            // values.
            foreach (int value in series.GeneratedList.Where(value => !frequencies.Any(existing => existing.Equals(value))))
            {
                frequencies.Add(new Frequency { Value = value });
            }

            frequencies.Sort();
            // Instead of being told of each new frequency, the criteria control is reloaded from
            // the whole settings, using the constructor flag alone.
            commonDPSettingsControl.SetValues(testSettings, isSessionProtocol);
            buttonAdd.Enabled = frequencies.Count < DpSettingsDefaultValues.MaximumMeasurementPoints;
            OnHasChanged(new PropertyChangedEventArgs("Frequencies"));
        }

        private void OnHasChanged(PropertyChangedEventArgs e)
        {
            // While loading there is no event, no dirty flag, no advanced copy and no warning
            // refresh.
            if (initializing)
            {
                return;
            }

            PropertyChanged?.Invoke(this, e);
            IsDirty = true;
            // The advanced values are copied only when the child reports IsDirty, and then all six
            // are written together.
            if (advancedFeaturesControl.IsDirty)
            {
                CommonSettings common = testSettings.CommonSettings;
                common.LevelRelation = advancedFeaturesControl.Relation;
                common.FrequencyRatio = advancedFeaturesControl.Ratio;
                common.Tolerance = advancedFeaturesControl.Tolerance;
                common.DpPressureType = advancedFeaturesControl.DpPressureType;
                common.ForcedStart = advancedFeaturesControl.ForcedStart;
                common.DisableMicrophoneCompensation = advancedFeaturesControl.DisableMicrophoneCompensation;
            }

            // Every reported change refreshes the warning, since level, relation, ratio and
            // frequencies all feed it.
            CheckMaximals();
        }

        /// <summary>
        /// Lists the frequencies at which L1 (at F1) or L2 (at F2) is above what the instrument
        /// can give.
        /// </summary>
        private void CheckMaximals()
        {
            if (testSettings == null)
            {
                return;
            }

            CommonSettings common = testSettings.CommonSettings;
            int level1 = common.Level.Value;
            // L2 is L1 minus the level relation: L1 70 with relation 10 gives L2 60.
            int level2 = level1 - common.LevelRelation;
            // F1 is F2 divided by the ratio and truncated: F2 4000 with ratio 1.22 gives F1 3278.
            // L1 is checked against the maximal at F1, and L2 against the maximal at F2.
            string exceeded = string.Join(", ", common.Frequencies
                .Where(frequency => DpSettingsDefaultValues.GetMaximal((int)(frequency.Value / common.FrequencyRatio)) < level1 || DpSettingsDefaultValues.GetMaximal(frequency.Value) < level2)
                .Select(frequency => frequency.Value.ToString()));
            // When no frequency exceeds a maximum, the joined string is empty and the warning is
            // cleared.
            labelMaximals.Text = exceeded.Length == 0 ? string.Empty : string.Format(Resources.String_MaximalsEceeded, exceeded);
        }
    }
}
