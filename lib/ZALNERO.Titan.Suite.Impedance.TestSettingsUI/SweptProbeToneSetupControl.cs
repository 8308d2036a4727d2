/*
 * Builds a two-column form of caption-and-editor rows from a swept probe tone test's settings and
 * writes the edited values back on Save. Each editor is hooked as it is added, so any change
 * raises TestPropertyChangedEvent and marks the form changed, but only after the constructor has
 * finished. Name edits also raise NameChanged with the new text. The pump speed list maps by
 * position onto PumpSpeeds, and the numeric boxes clamp stored values into their ranges. IsValid
 * checks the sweep ranges, and Save writes nothing and returns false when nothing was edited.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Sets up the swept probe tone test: its name, the pressure sweep (start, stop, pump speed)
    /// and probe tone of the tympanogram before it, whether a tympanogram follows (and its probe
    /// tone), the frequency sweep (start, stop, interval) and the curves drawn (Y, G, B) for the
    /// tympanograms and the sweep.
    /// </summary>
    public class SweptProbeToneSetupControl : ZALNERO.Common.UI.IaUserControl, SetupFormInterface
    {
        /// <summary>
        /// The order matches the combo items Fast, Medium, Slow and Very slow, so a selected index
        /// maps straight to a speed and back.
        /// </summary>
        private static readonly PumpSpeed[] PumpSpeeds = { PumpSpeed.Fast, PumpSpeed.Medium, PumpSpeed.Slow, PumpSpeed.VerySlow };

        private readonly SweptProbeToneSettings settings;
        /// <summary>
        /// Filled left to right in two columns: AddRow puts a caption and then its editor in one
        /// row, and AddCheckBox spans one box over both columns.
        /// </summary>
        private readonly TableLayoutPanel rows = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
        private readonly TextBox nameTextBox;
        private readonly NumericUpDown startPressureBox;
        private readonly NumericUpDown stopPressureBox;
        private readonly ComboBox pumpSpeedBox;
        private readonly NumericUpDown preProbeToneBox;
        private readonly CheckBox postTympBox;
        private readonly NumericUpDown postProbeToneBox;
        private readonly NumericUpDown startFrequencyBox;
        private readonly NumericUpDown stopFrequencyBox;
        private readonly ComboBox intervalBox;
        private readonly CheckBox tympYBox;
        private readonly CheckBox tympGBox;
        private readonly CheckBox tympBBox;
        private readonly CheckBox sweepYBox;
        private readonly CheckBox sweepGBox;
        private readonly CheckBox sweepBBox;
        /// <summary>
        /// False while the constructor sets the initial values, so the change events those
        /// assignments raise are ignored.
        /// </summary>
        private readonly bool doneInitializing;
        /// <summary>
        /// Set by the first edit; Save writes only while it is true.
        /// </summary>
        private bool settingsChanged;

        /// <summary>Raised when the test's name is edited.</summary>
        public event NameChangedDelegate NameChanged;

        /// <summary>Raised when a setting is edited.</summary>
        public event EventHandler TestPropertyChangedEvent;

        public SweptProbeToneSetupControl(TestSettings testSettings)
        {
            // The cast throws InvalidCastException when settings of another test type are passed
            // in.
            settings = (SweptProbeToneSettings)testSettings;
            Controls.Add(rows);

            nameTextBox = AddRow(Resources.String_SetupTestName, new TextBox { Width = 200, Text = settings.TestName });
            startPressureBox = AddRow(Resources.StringStartPressure, NewNumber(-600, 400, 10, settings.StartPressure));
            stopPressureBox = AddRow(Resources.StringStopPressure, NewNumber(-600, 400, 10, settings.StopPressure));
            pumpSpeedBox = AddRow(Resources.StringPumpSpeed, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            pumpSpeedBox.Items.AddRange(new object[] { Resources.Fast, Resources.Medium, Resources.Slow, Resources.Very_slow });
            // An unknown stored speed selects index 2, Slow. This selection fires
            // SelectedIndexChanged, which PropertyChanged ignores because doneInitializing is
            // still false.
            pumpSpeedBox.SelectedIndex = Array.IndexOf(PumpSpeeds, settings.PumpSpeed) < 0 ? 2 : Array.IndexOf(PumpSpeeds, settings.PumpSpeed);
            preProbeToneBox = AddRow(Resources.StringProbeToneFrequency, NewNumber(226, 2000, 1, settings.PreProbeToneFrequency));
            postTympBox = AddCheckBox(Resources.StringTymp, settings.PosttympanometTest);
            postProbeToneBox = AddRow(Resources.StringProbeToneFrequency, NewNumber(226, 2000, 1, settings.PostProbeToneFrequency));
            // The post-tympanogram tone can be edited only while the post tympanogram is checked,
            // but Save writes its value either way.
            postProbeToneBox.Enabled = postTympBox.Checked;
            postTympBox.CheckedChanged += (sender, e) => postProbeToneBox.Enabled = postTympBox.Checked;
            startFrequencyBox = AddRow(Resources.textStartFrequency, NewNumber(200, 2000, 10, settings.StartFreq));
            stopFrequencyBox = AddRow(Resources.textStopFrequency, NewNumber(200, 2000, 10, settings.StopFreq));
            intervalBox = AddRow(Resources.SPT, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            intervalBox.Items.AddRange(new object[] { SweptProbeToneFreqInterval.Norm, SweptProbeToneFreqInterval.Steps });
            intervalBox.SelectedItem = settings.SweptProbeToneFreqInterval;
            tympYBox = AddCheckBox(Resources.StringTymp + " " + Resources.StringY, settings.TympanometryTestYGraph);
            tympGBox = AddCheckBox(Resources.StringTymp + " " + Resources.StringG, settings.TympanometryTestGGraph);
            tympBBox = AddCheckBox(Resources.StringTymp + " " + Resources.StringB, settings.TympanometryTestBGraph);
            sweepYBox = AddCheckBox(Resources.SPT + " " + Resources.StringY, settings.SweepedProbeToneYGraph);
            sweepGBox = AddCheckBox(Resources.SPT + " " + Resources.StringG, settings.SweepedProbeToneGGraph);
            sweepBBox = AddCheckBox(Resources.SPT + " " + Resources.StringB, settings.SweepedProbeToneBGraph);

            // Hooked last so that the initial Text does not count as an edit. Each keystroke marks
            // the form changed and passes the whole name to NameChanged.
            nameTextBox.TextChanged += (sender, e) =>
            {
                PropertyChanged();
                NameChanged?.Invoke(nameTextBox.Text);
            };
            // From here on, editor events count as edits.
            doneInitializing = true;
        }

        private static NumericUpDown NewNumber(int minimum, int maximum, int increment, int value)
        {
            // NumericUpDown.Value throws outside Minimum to Maximum, so the stored value is
            // clamped; a start pressure of 500 opens as 400. The clamped value is written back
            // only if Save runs after an edit.
            return new NumericUpDown { Minimum = minimum, Maximum = maximum, Increment = increment, Value = Math.Min(maximum, Math.Max(minimum, value)), Width = 80 };
        }

        private T AddRow<T>(string caption, T control) where T : Control
        {
            rows.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            rows.Controls.Add(control);
            // Hooked after the control is created, so a numeric Value set in its initializer
            // raises no PropertyChanged.
            Hook(control);
            return control;
        }

        private CheckBox AddCheckBox(string caption, bool value)
        {
            CheckBox checkBox = new CheckBox { Text = caption, AutoSize = true, Checked = value };
            rows.Controls.Add(checkBox);
            rows.SetColumnSpan(checkBox, 2);
            Hook(checkBox);
            return checkBox;
        }

        private void Hook(Control control)
        {
            // Only these three editor types report edits here; the name box is hooked in the
            // constructor instead.
            if (control is NumericUpDown number)
            {
                number.ValueChanged += (sender, e) => PropertyChanged();
            }
            else if (control is ComboBox comboBox)
            {
                comboBox.SelectedIndexChanged += (sender, e) => PropertyChanged();
            }
            else if (control is CheckBox checkBox)
            {
                checkBox.CheckedChanged += (sender, e) => PropertyChanged();
            }
        }

        private void PropertyChanged()
        {
            if (!doneInitializing)
            {
                return;
            }

            // Raised with null event data, before the changed flag is set.
            TestPropertyChangedEvent?.Invoke(this, null);
            settingsChanged = true;
        }

        /// <summary>True once a setting was edited.</summary>
        public bool ControlChanged()
        {
            return settingsChanged;
        }

        /// <summary>
        /// Valid when the frequency sweep rises and the pressure sweep covers a range.
        /// </summary>
        public bool IsValid()
        {
            // Frequencies must rise strictly, so 200 to 2000 passes and 1000 to 1000 fails.
            // Pressures may run either way but must not be equal, so -400 to 200 and 200 to -400
            // both pass.
            return startFrequencyBox.Value < stopFrequencyBox.Value && startPressureBox.Value != stopPressureBox.Value;
        }

        /// <summary>Writes the edited settings; false (nothing written) without an edit.</summary>
        public bool Save()
        {
            if (!settingsChanged)
            {
                return false;
            }

            settings.TestName = nameTextBox.Text;
            settings.StartPressure = (int)startPressureBox.Value;
            settings.StopPressure = (int)stopPressureBox.Value;
            // Math.Max turns a selection of -1 into index 0, so Fast is written.
            settings.PumpSpeed = PumpSpeeds[Math.Max(0, pumpSpeedBox.SelectedIndex)];
            settings.PreProbeToneFrequency = (int)preProbeToneBox.Value;
            settings.PosttympanometTest = postTympBox.Checked;
            settings.PostProbeToneFrequency = (int)postProbeToneBox.Value;
            settings.StartFreq = (int)startFrequencyBox.Value;
            settings.StopFreq = (int)stopFrequencyBox.Value;
            // Without a selected item Norm is written; otherwise the cast unboxes the selected
            // enum value.
            settings.SweptProbeToneFreqInterval = (SweptProbeToneFreqInterval)(intervalBox.SelectedItem ?? SweptProbeToneFreqInterval.Norm);
            settings.TympanometryTestYGraph = tympYBox.Checked;
            settings.TympanometryTestGGraph = tympGBox.Checked;
            settings.TympanometryTestBGraph = tympBBox.Checked;
            settings.SweepedProbeToneYGraph = sweepYBox.Checked;
            settings.SweepedProbeToneGGraph = sweepGBox.Checked;
            settings.SweepedProbeToneBGraph = sweepBBox.Checked;
            return true;
        }

        /// <summary>Disables the whole control.</summary>
        public void SetReadOnly(bool isReadOnly)
        {
            // Disabling the container also disables every editor on it, so no edit can be made.
            Enabled = !isReadOnly;
        }
    }
}
