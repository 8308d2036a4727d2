/*
 * Edits one tympanometry test's settings: the constructor copies the stored values into scroll
 * bars, lists, radio buttons and checkboxes, and Save writes the control values back into the same
 * settings object. Loading runs the controls' change handlers, but they all funnel into
 * PropertyChanged, which ignores them until doneInitializing is set. As a result, only later user
 * edits raise TestPropertyChangedEvent and set settingsChanged. Save writes only once that flag is
 * set, snapping start, stop and manual pressures to steps of 25 and turning the tenth-based volume
 * bars back into decimals. Paired min and max bars push each other to keep min at or below max,
 * and the probe tone choice sets the normative volume limit, unit and visibility.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Common.UI;
using ImpCommon.Properties;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    public partial class TympanometrySetupControl : IaUserControl, SetupFormInterface
    {
        /// <summary>
        /// Raised with null event args after each user edit, and only once loading is done.
        /// </summary>
        public event EventHandler TestPropertyChangedEvent;
        /// <summary>
        /// Holds the settings object passed to the constructor; Save writes into it directly, so
        /// the caller's object changes in place and Save returns only a flag.
        /// </summary>
        private readonly TympanometrySettings tympanometrySettings;

        /// <summary>
        /// Common end point of every edit handler, including those called directly with null
        /// arguments; it relabels the gradient button, notifies listeners and marks the control as
        /// changed.
        /// </summary>
        private void PropertyChanged()
        {
            // SetupUserInterface assigns control values, and that fires the change handlers before
            // the constructor finishes. This guard keeps loading from counting as an edit, so Save
            // does nothing until the user changes something.
            if (doneInitializing == false)
                return;
            // The compliance gradient option is relabelled to follow the chosen view term, so it
            // reads as admittance while admittance is selected.
            complianceRadioButton.Text = complianceSelectRadioBtn.Checked ?
                                                            global::ImpCommon.Properties.Resources.StringCompliance :
                                                            global::ImpCommon.Properties.Resources.StringAdmittance;
            TestPropertyChangedEvent?.Invoke(this, null);
            settingsChanged = true;
        }

        public TympanometrySetupControl(TestSettings testSettings)
        {
            // Creates the controls and wires their handlers, so every later line that sets a
            // control value can already run those handlers.
            InitializeComponent();
            // The cast throws InvalidCastException if the settings are of another type.
            tympanometrySettings = (TympanometrySettings)testSettings;
            // Any TextChanged this raises reaches PropertyChanged, which returns at once, and
            // NameChanged, which has no subscriber yet, so nothing leaves the control.
            nameOfSelectedTestTextBox.Text = tympanometrySettings.TestName;
            probeToneFreqComboBox.DataSource = ProbeToneFrequencyDictionary.GetProbeToneFrequencyTextList();
            // Any selection change here runs probeToneFreqComboBox_SelectedIndexChanged, which
            // checks the normative box and caps the volume bars at 50 before the stored values
            // arrive.
            probeToneFreqComboBox.SelectedIndex = 0;
            pumpSpeedComboBox.DataSource = PumpSpeedDictionary.GetPumpSpeedTextList();
            // Must follow both DataSource assignments, since it selects list entries by their
            // text.
            SetupUserInterface();
            // This must come after SetupUserInterface. Setting it earlier would mark
            // settingsChanged while the stored values are being loaded.
            doneInitializing = true;
            // Only captions are set here and no wired handler reacts to them, so calling it after
            // doneInitializing marks nothing as changed.
            UpdateResources();
        }
        private void UpdateResources()
        {
            nameOfSelectedTestLabel.Text = global::ImpCommon.Properties.Resources.String_SetupTestName;
            groupBox1.Text = global::ImpCommon.Properties.Resources.StringSetupTympParameters;
            probeToneFreqLabel.Text = global::ImpCommon.Properties.Resources.StringProbeToneFrequency;
            pumpSpeedLabel.Text = global::ImpCommon.Properties.Resources.StringPumpSpeed;
            addReversedSweepCheckBox.Text = global::ImpCommon.Properties.Resources.StringTympSetupAddReverse;
            label1.Text = global::ImpCommon.Properties.Resources.StringGradient;
            // Here the label comes from the stored view term rather than the buttons, because
            // PropertyChanged only relabels after loading.
            complianceRadioButton.Text = tympanometrySettings.TympViewTerm == TympViewTerm.Compliance ?
                                                            global::ImpCommon.Properties.Resources.StringCompliance :
                                                            global::ImpCommon.Properties.Resources.StringAdmittance;
            pressureRadioButton.Text = global::ImpCommon.Properties.Resources.StringPressure;
            radioButtonRatio.Text = global::ImpCommon.Properties.Resources.TympSettingRatio;
            checkBoxNormativeBoxVisable.Text = global::ImpCommon.Properties.Resources.StringShowNormData;
            TympViewTermLabel.Text = global::ImpCommon.Properties.Resources.StringTympViewTerm;
            complianceSelectRadioBtn.Text = global::ImpCommon.Properties.Resources.StringCompliance;
            admittanceSelectRadioBtn.Text = global::ImpCommon.Properties.Resources.StringAdmittance;
        }

        /// <summary>
        /// Copies every stored value into its control in a fixed order; the order matters because
        /// the probe tone selection sets the volume limits and several assignments run handlers
        /// that move other bars.
        /// </summary>
        private void SetupUserInterface()
        {
            // The item is matched by text, so the list entries must read as the frequency followed
            // by " Hz". This selection runs probeToneFreqComboBox_SelectedIndexChanged, which sets
            // the normative visibility and the volume maximum. The stored normative values are
            // applied further down, so they override what that handler set.
            probeToneFreqComboBox.SelectedItem = tympanometrySettings.ProbeToneFrequency + " Hz";
            // The text comes from PumpSpeedDictionary, so it has to match an entry of the list set
            // as DataSource in the constructor.
            pumpSpeedComboBox.SelectedItem = PumpSpeedDictionary.GetPumpSpeedText(tympanometrySettings.PumpSpeed);
            // The gradient buttons report edits only through MouseClick, so these Checked
            // assignments run no handler; a stored value other than pressure or ratio shows as
            // compliance.
            if (tympanometrySettings.Gradient == Gradient.Pressure)
            {
                pressureRadioButton.Checked = true;
            }
            else if (tympanometrySettings.Gradient == Gradient.Ratio)
            {
                radioButtonRatio.Checked = true;
            }
            else
            {
                complianceRadioButton.Checked = true;
            }
            // With AutoCheck off on both view-term buttons, only the one set here becomes checked
            // and the other keeps its unchecked designer state.
            if (tympanometrySettings.TympViewTerm == TympViewTerm.Compliance)
            {
                complianceSelectRadioBtn.Checked = true;
            }
            else
            {
                admittanceSelectRadioBtn.Checked = true;
            }
            addReversedSweepCheckBox.Checked = tympanometrySettings.AddReversedSweep;
            // Stored pressures go in unrounded; the designer gives these bars a range of -600 to
            // 300.
            startPressureScrollBar.Value = tympanometrySettings.StartPressure;
            stopPressureScrollBar.Value = tympanometrySettings.StopPressure;
            // The manual range handlers run here as values are loaded, so a stored min above the
            // stored max pulls the other bar to match.
            setupScrollBarMinPressure.Value = tympanometrySettings.ManualModeMinPressure;
            setupScrollBarMaxPressure.Value = tympanometrySettings.ManualModeMaxPressure;
            // The labels are written here as well as by the bar handlers, so they are filled
            // whether or not the assignments above raised ValueChanged; they show the stored value
            // as is.
            startPressureLabel.Text = global::ImpCommon.Properties.Resources.StringStartPressure + " = " +
                                      tympanometrySettings.StartPressure.ToString() + " " + global::ImpCommon.Properties.Resources.StringDapa;
            stopPressureLabel.Text = global::ImpCommon.Properties.Resources.StringStopPressure + " = " +
                                     tympanometrySettings.StopPressure.ToString() + " " + global::ImpCommon.Properties.Resources.StringDapa;
            labelManualModeMin.Text = global::ImpCommon.Properties.Resources.StringTympSetupManualMinPressure + " = " + tympanometrySettings.ManualModeMinPressure + " " + global::ImpCommon.Properties.Resources.StringDapa;
            labelManualModeMax.Text = global::ImpCommon.Properties.Resources.StringTympSetupManualMaxPressure + " = " + tympanometrySettings.ManualModeMaxPressure + " " + global::ImpCommon.Properties.Resources.StringDapa;

            // Runs checkBoxNormativeBoxVisable_CheckedChanged when this differs from the state the
            // probe tone selection left, enabling or disabling the normative bars and labels.
            checkBoxNormativeBoxVisable.Checked = tympanometrySettings.NormativeBoxVisable;
            // Normative pressures are shown and stored without rounding to 25, unlike the sweep
            // and manual pressures.
            setupScrollBarNormativeMinPressure.Value = tympanometrySettings.NormativeBoxMinPRessure;
            setupScrollBarNormativeMaxPressure.Value = tympanometrySettings.NormativeBoxMaxPressure;
            // The bar works in tenths: 0.5 ml becomes 5, and Save divides by 10.0 to get 0.5 back.
            // The cast truncates, so any precision finer than 0.1 is dropped.
            setupScrollBarNormativeMinVolume.Value = (int) (tympanometrySettings.NormativeBoxMinVolume*10);
            setupScrollBarNormativeMaxVolume.Value = (int) (tympanometrySettings.NormativeBoxMaxVolume*10);
            // These labels use the TympNormDataSettings resource texts and always the ml unit,
            // while the volume handlers write the NormativeBoxMinVolume or NormativeBoxMaxVolume
            // texts and switch to mmho; whichever ran last decides what is shown.
            labelNormativeMinPressure.Text = global::ImpCommon.Properties.Resources.StringTympNormDataSettingsMinPressure + " = " + tympanometrySettings.NormativeBoxMinPRessure + " " +
                                        global::ImpCommon.Properties.Resources.StringDapa;
            labelNormativeMinVolume.Text = global::ImpCommon.Properties.Resources.StringTympNormDataSettingsMinVolume + " = " + tympanometrySettings.NormativeBoxMinVolume + " " +
                                      global::ImpCommon.Properties.Resources.Ml;
            labelNormativeMaxPressure.Text = global::ImpCommon.Properties.Resources.StringTympNormDataSettingsMaxPressure + " = " + tympanometrySettings.NormativeBoxMaxPressure + " " +
                                         global::ImpCommon.Properties.Resources.StringDapa;
            labelNormativeMaxVolume.Text = global::ImpCommon.Properties.Resources.StringTympNormDataSettingsMaxVolume + " = " + tympanometrySettings.NormativeBoxMaxVolume + " " +
                                      global::ImpCommon.Properties.Resources.Ml;


            // Captions of the three graph checkboxes are set here, before their stored states,
            // rather than in UpdateResources.
            checkBoxY.Text = global::ImpCommon.Properties.Resources.StringShowY;
            checkBoxG.Text = global::ImpCommon.Properties.Resources.StringShowG;
            checkBoxB.Text = global::ImpCommon.Properties.Resources.StringShowB;
            checkBoxY.Checked = tympanometrySettings.GraphY;
            checkBoxG.Checked = tympanometrySettings.GraphG;
            checkBoxB.Checked = tympanometrySettings.GraphB;

        }
        private void startPressureScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // The label shows the rounded value while the bar keeps its raw position. Save rounds
            // the same way, so the shown value is the one that gets stored.
            var value = round(startPressureScrollBar.Value, scrollround);
            startPressureLabel.Text = global::ImpCommon.Properties.Resources.StringStartPressure + " = " +
                                      value + " " + global::ImpCommon.Properties.Resources.StringDapa;
            PropertyChanged();
        }
        /// <summary>
        /// Same as the start handler, for the stop bar; a raw 190 shows as 200 because 190 % 25 is
        /// 15, low is 175 and 190 is above mid 187.
        /// </summary>
        private void stopPressureScrollBar_ValueChanged(object sender, EventArgs e)
        {
            var value = round(stopPressureScrollBar.Value, scrollround);
            stopPressureLabel.Text = global::ImpCommon.Properties.Resources.StringStopPressure + " = " +
                                     value + " " + global::ImpCommon.Properties.Resources.StringDapa;
            PropertyChanged();
        }

        /// <summary>
        /// The same 25 is set as SmallChange and LargeChange on every pressure bar in the designer.
        /// </summary>
        const int scrollround = 25; //verdiene i scrollbaren avrundes till närmast detta värde.

        /// <summary>
        /// Snaps a value to the nearest multiple of rounding. The double modulo keeps remainder in
        /// 0..rounding-1 even for negative input, so low is always the multiple at or below value.
        /// Example with 25: -410 % 25 is -10, so remainder is 15, low is -425, high is -400 and mid is
        /// -413; since -410 &gt; -413 the result is -400.
        /// </summary>
        private int round(int value, int rounding)
        {
            // rounding must not be zero, since the integer % would throw DivideByZeroException;
            // every caller here passes scrollround.
            var remainder = ((value % rounding) + rounding) % rounding;
            // Positive example: 290 % 25 is 15, so low is 275, high is 300 and mid is 287; 290 is
            // above mid and becomes 300.
            var low = value - remainder;
            var high = low + rounding;
            // rounding/2 is integer division, so for 25 mid is low + 12. A value exactly 12 above
            // low rounds down and one 13 above rounds up (12 gives 0, 13 gives 25).
            float mid = low + rounding/2;
            if (value > mid) { return high; } else { return low; }
        }

        /// <summary>
        /// Wired to Click, not CheckedChanged, so the Checked assignment in SetupUserInterface
        /// never reaches here.
        /// </summary>
        private void addReversedSweepCheckBox_Click(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// The gradient buttons are wired to MouseClick, so a mouse click on one of them is what
        /// marks an edit from this group.
        /// </summary>
        private void complianceRadioButton_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            PropertyChanged();
        }

        private void pressureRadioButton_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Wired in InitializeComponent to the MouseClick of radioButtonRatio.
        /// </summary>
        private void radioButtonPercentage_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            PropertyChanged();
        }

        private void probeToneFreqComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs before the normative updates below, and the checkbox handler and each volume
            // handler call PropertyChanged again, so one selection can raise
            // TestPropertyChangedEvent several times.
            PropertyChanged();
            // Changing the probe tone shows the normative box only for the first entry and hides
            // it otherwise, replacing the previous choice.
            checkBoxNormativeBoxVisable.Checked = probeToneFreqComboBox.SelectedIndex == 0;
            if (probeToneFreqComboBox.SelectedIndex == 0) //226Hz
            {
                // The volume bars hold tenths, so 50 means 5.0 ml. Each bar is either clamped,
                // which fires its own handler, or a handler is called directly, so both labels are
                // redrawn with the ml unit.
                setupScrollBarNormativeMinVolume.Maximum = 50; 
                setupScrollBarNormativeMaxVolume.Maximum = 50;
                if (setupScrollBarNormativeMinVolume.Value > 50)
                    setupScrollBarNormativeMinVolume.Value = 50;
                else setupScrollBarNormativeMaxVolume_ValueChanged(null, null);
                if (setupScrollBarNormativeMaxVolume.Value > 50)
                    setupScrollBarNormativeMaxVolume.Value = 50;
                else setupScrollBarNormativeMinVolume_ValueChanged(null, null);

            }
            else
            {
                // Other frequencies allow up to 150 (15.0), and the labels show mmho instead of
                // ml. Both handlers are called so the unit switches.
                setupScrollBarNormativeMinVolume.Maximum = 150;
                setupScrollBarNormativeMaxVolume.Maximum = 150;
                setupScrollBarNormativeMaxVolume_ValueChanged(null, null);
                setupScrollBarNormativeMinVolume_ValueChanged(null, null);
            }


        }

        private void pumpSpeedComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void nameOfSelectedTestTextBox_TextChanged(object sender, EventArgs e)
        {
            PropertyChanged();
            // Listeners get the text on every change, before Save copies it into the settings.
            NameChanged?.Invoke(nameOfSelectedTestTextBox.Text);
        }

        /// <summary>
        /// Always true; no control value is checked, not even an empty test name.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }

        public bool Save()
        {
            // Returns false and writes nothing when nothing changed. Nothing in this class clears
            // settingsChanged, so once it is set, every later Save writes again.
            if (!settingsChanged)
                return false;
            tympanometrySettings.TestName = nameOfSelectedTestTextBox.Text;
            // A raw bar value of 290 is stored as 300, following the steps traced in round.
            tympanometrySettings.StartPressure = round(startPressureScrollBar.Value, scrollround);
            tympanometrySettings.StopPressure = round(stopPressureScrollBar.Value, scrollround);
            // Both combo boxes need a selected item here, because the values are parsed back from
            // the shown text.
            tympanometrySettings.ProbeToneFrequency = ProbeToneFrequencyDictionary.GetFrequencyFromText(probeToneFreqComboBox.SelectedItem.ToString());
            tympanometrySettings.PumpSpeed = PumpSpeedDictionary.GetPumpSpeedEnum(pumpSpeedComboBox.SelectedItem.ToString());
            // Any state other than pressure or ratio falls back to compliance, matching how
            // SetupUserInterface loads the gradient.
            if (pressureRadioButton.Checked)
            {
                tympanometrySettings.Gradient = Gradient.Pressure;
            }
            else if (radioButtonRatio.Checked)
            {
                tympanometrySettings.Gradient = Gradient.Ratio;
            }
            else
            {
                tympanometrySettings.Gradient = Gradient.Compliance;
            }
            // Loading always checks one of the two view-term buttons, and any state other than
            // compliance saves as admittance.
            if (complianceSelectRadioBtn.Checked)
            {
                tympanometrySettings.TympViewTerm = TympViewTerm.Compliance;
            }
            else
            {
                tympanometrySettings.TympViewTerm = TympViewTerm.Admittance;
            }
            tympanometrySettings.AddReversedSweep = addReversedSweepCheckBox.Checked;
            tympanometrySettings.ManualModeMinPressure = round(setupScrollBarMinPressure.Value, scrollround);
            tympanometrySettings.ManualModeMaxPressure = round(setupScrollBarMaxPressure.Value, scrollround);


            // The normative values are written even when the box is unchecked and its bars are
            // disabled.
            tympanometrySettings.NormativeBoxVisable=checkBoxNormativeBoxVisable.Checked;
            tympanometrySettings.NormativeBoxMinPRessure=setupScrollBarNormativeMinPressure.Value;
            tympanometrySettings.NormativeBoxMaxPressure=setupScrollBarNormativeMaxPressure.Value;
            // A bar at 37 is stored as 3.7.
            tympanometrySettings.NormativeBoxMinVolume=setupScrollBarNormativeMinVolume.Value/10.0;
            tympanometrySettings.NormativeBoxMaxVolume=setupScrollBarNormativeMaxVolume.Value/10.0;

            tympanometrySettings.GraphY = checkBoxY.Checked;
            tympanometrySettings.GraphG = checkBoxG.Checked;
            tympanometrySettings.GraphB = checkBoxB.Checked;
            return true;
        }

        /// <summary>
        /// Exposes the flag Save tests, so a caller can know in advance whether Save will write.
        /// </summary>
        public bool ControlChanged()
        {
            return settingsChanged;
        }

        public void SetReadOnly(bool isReadOnly)
        {
            // Disabling the control also disables every child, so the user cannot change any
            // value.
            Enabled = !isReadOnly;
        }

        /// <summary>
        /// Not held back by doneInitializing, unlike TestPropertyChangedEvent; the constructor's
        /// name assignment happens before any handler can subscribe.
        /// </summary>
        public event NameChangedDelegate NameChanged;
        /// <summary>
        /// Set once at the end of the constructor and never cleared.
        /// </summary>
        private bool doneInitializing;
        /// <summary>
        /// Set by PropertyChanged on the first edit after loading; Save and ControlChanged read it.
        /// </summary>
        private bool settingsChanged;

        private void setupScrollBarMinPressure_ValueChanged(object sender, EventArgs e)
        {
            var value = round(setupScrollBarMinPressure.Value, scrollround);
            labelManualModeMin.Text = global::ImpCommon.Properties.Resources.StringTympSetupManualMinPressure + " = " + value + " " +
                                      global::ImpCommon.Properties.Resources.StringDapa;
            // Keeps min <= max by moving the other bar along. That assignment fires the other
            // handler, whose own check then finds the two values equal and stops. The comparison
            // uses raw bar values, not rounded ones.
            if (setupScrollBarMinPressure.Value > setupScrollBarMaxPressure.Value)
                setupScrollBarMaxPressure.Value = setupScrollBarMinPressure.Value;
            PropertyChanged();

        }
        /// <summary>
        /// Mirror of the min handler: dragging max from 100 to 50 with min at 100 pulls min to 50,
        /// and the min handler's check then finds 50 &gt; 50 false.
        /// </summary>
        private void setupScrollBarMaxPressure_ValueChanged(object sender, EventArgs e)
        {
            var value = round(setupScrollBarMaxPressure.Value, scrollround);
            labelManualModeMax.Text = global::ImpCommon.Properties.Resources.StringTympSetupManualMaxPressure + " = " + value + " " +
                                      global::ImpCommon.Properties.Resources.StringDapa;
            if (setupScrollBarMinPressure.Value > setupScrollBarMaxPressure.Value)
                setupScrollBarMinPressure.Value = setupScrollBarMaxPressure.Value;
            PropertyChanged();
        }

        private void setupScrollBarNormativeMinPressure_ValueChanged(object sender, EventArgs e)
        {
            labelNormativeMinPressure.Text = global::ImpCommon.Properties.Resources.StringTympNormDataSettingsMinPressure + " = " + setupScrollBarNormativeMinPressure.Value + " " +
                                        global::ImpCommon.Properties.Resources.StringDapa;
            // Same min <= max rule for the normative pressure range.
            if (setupScrollBarNormativeMinPressure.Value > setupScrollBarNormativeMaxPressure.Value)
                setupScrollBarNormativeMaxPressure.Value = setupScrollBarNormativeMinPressure.Value;
            PropertyChanged();
        }

        private void setupScrollBarNormativeMaxPressure_ValueChanged(object sender, EventArgs e)
        {
            labelNormativeMaxPressure.Text = global::ImpCommon.Properties.Resources.StringTympNormDataSettingsMaxPressure + " = " + setupScrollBarNormativeMaxPressure.Value + " " +
                                         global::ImpCommon.Properties.Resources.StringDapa;
            if (setupScrollBarNormativeMinPressure.Value > setupScrollBarNormativeMaxPressure.Value)
                setupScrollBarNormativeMinPressure.Value = setupScrollBarNormativeMaxPressure.Value;
            PropertyChanged();
            
        }

        /// <summary>
        /// Also called directly with null sender and arguments by other handlers; it reads only the
        /// controls, so the nulls are never touched. The value is shown in decimal form, so 5
        /// appears as 0.5.
        /// </summary>
        private void setupScrollBarNormativeMinVolume_ValueChanged(object sender, EventArgs e)
        {
            if (probeToneFreqComboBox.SelectedIndex == 0)
                labelNormativeMinVolume.Text = global::ImpCommon.Properties.Resources.NormativeBoxMinVolume + " = " + setupScrollBarNormativeMinVolume.Value/10.0 + " " +
                                        global::ImpCommon.Properties.Resources.Ml;
            else
                labelNormativeMinVolume.Text = global::ImpCommon.Properties.Resources.NormativeBoxMinVolume + " = " + setupScrollBarNormativeMinVolume.Value/10.0 + " " +
                                        global::ImpCommon.Properties.Resources.Mmho;

            // Same min <= max rule for the normative volume range, in tenths.
            if (setupScrollBarNormativeMinVolume.Value > setupScrollBarNormativeMaxVolume.Value)
                setupScrollBarNormativeMaxVolume.Value = setupScrollBarNormativeMinVolume.Value;
            PropertyChanged();
            
        }

        /// <summary>
        /// Same as the min volume handler, with the clamp pulling min down instead of pushing max
        /// up.
        /// </summary>
        private void setupScrollBarNormativeMaxVolume_ValueChanged(object sender, EventArgs e)
        {
            if (probeToneFreqComboBox.SelectedIndex == 0)
                labelNormativeMaxVolume.Text = global::ImpCommon.Properties.Resources.NormativeBoxMaxVolume + " = " + setupScrollBarNormativeMaxVolume.Value / 10.0 + " " +
                                         global::ImpCommon.Properties.Resources.Ml;
            else
                labelNormativeMaxVolume.Text = global::ImpCommon.Properties.Resources.NormativeBoxMaxVolume + " = " + setupScrollBarNormativeMaxVolume.Value / 10.0 + " " +
                                         global::ImpCommon.Properties.Resources.Mmho;

            if (setupScrollBarNormativeMinVolume.Value > setupScrollBarNormativeMaxVolume.Value)
                setupScrollBarNormativeMinVolume.Value = setupScrollBarNormativeMaxVolume.Value;
            PropertyChanged();

        }

        /// <summary>
        /// Enabled follows the checkbox for all eight normative controls, and the volume labels are
        /// redrawn so their unit follows the current probe tone.
        /// </summary>
        private void checkBoxNormativeBoxVisable_CheckedChanged(object sender, EventArgs e)
        {
            var check = checkBoxNormativeBoxVisable.Checked;
            labelNormativeMinPressure.Enabled = check;
            labelNormativeMaxPressure.Enabled = check;
            labelNormativeMinVolume.Enabled = check;
            labelNormativeMaxVolume.Enabled = check;
            setupScrollBarNormativeMinPressure.Enabled = check;
            setupScrollBarNormativeMaxPressure.Enabled = check;
            setupScrollBarNormativeMinVolume.Enabled = check;
            setupScrollBarNormativeMaxVolume.Enabled = check;
            setupScrollBarNormativeMaxVolume_ValueChanged(null, null); // Let the textBox become updated
            setupScrollBarNormativeMinVolume_ValueChanged(null, null); // Let the textBox become updated
            PropertyChanged();


        }

        /// <summary>
        /// The three graph checkboxes only mark an edit; Save reads their states.
        /// </summary>
        private void checkBoxY_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void checkBoxG_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void checkBoxB_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Both view-term buttons have AutoCheck off, so checking is done here by hand. They share
        /// groupBox1 with the three gradient buttons, and only buttons with AutoCheck on clear each
        /// other, so the two groups stay independent.
        /// </summary>
        private void complianceSelectRadioBtn_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            complianceSelectRadioBtn.Checked = true;
            admittanceSelectRadioBtn.Checked = false;
            PropertyChanged();
        }

        private void admittanceSelectRadioBtn_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            admittanceSelectRadioBtn.Checked = true;
            complianceSelectRadioBtn.Checked = false;
            PropertyChanged();
        }
        #region Windows Forms Designer generated code

        private IContainer components;

        /// <summary>
        /// Releases the component container only on an explicit Dispose, not from a finalizer,
        /// before the base class's own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TympanometrySetupControl));
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.groupBox1 = new ZALNERO.Common.UI.GroupBox();
            this.TympViewTermLabel = new ZALNERO.Common.UI.Label();
            this.admittanceSelectRadioBtn = new ZALNERO.Common.UI.RadioButton();
            this.complianceSelectRadioBtn = new ZALNERO.Common.UI.RadioButton();
            this.radioButtonRatio = new ZALNERO.Common.UI.RadioButton();
            this.checkBoxB = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxY = new ZALNERO.Common.UI.CheckBox();
            this.checkBoxG = new ZALNERO.Common.UI.CheckBox();
            this.label2 = new ZALNERO.Common.UI.Label();
            this.checkBoxNormativeBoxVisable = new ZALNERO.Common.UI.CheckBox();
            this.setupScrollBarNormativeMaxVolume = new ZALNERO.Common.UI.SetupScrollBar();
            this.setupScrollBarNormativeMinVolume = new ZALNERO.Common.UI.SetupScrollBar();
            this.setupScrollBarNormativeMaxPressure = new ZALNERO.Common.UI.SetupScrollBar();
            this.setupScrollBarNormativeMinPressure = new ZALNERO.Common.UI.SetupScrollBar();
            this.setupScrollBarMaxPressure = new ZALNERO.Common.UI.SetupScrollBar();
            this.setupScrollBarMinPressure = new ZALNERO.Common.UI.SetupScrollBar();
            this.label1 = new ZALNERO.Common.UI.Label();
            this.stopPressureScrollBar = new ZALNERO.Common.UI.SetupScrollBar();
            this.pressureRadioButton = new ZALNERO.Common.UI.RadioButton();
            this.addReversedSweepCheckBox = new ZALNERO.Common.UI.CheckBox();
            this.startPressureScrollBar = new ZALNERO.Common.UI.SetupScrollBar();
            this.complianceRadioButton = new ZALNERO.Common.UI.RadioButton();
            this.probeToneFreqComboBox = new ZALNERO.Common.UI.ComboBox();
            this.pumpSpeedComboBox = new ZALNERO.Common.UI.ComboBox();
            this.startPressureLabel = new ZALNERO.Common.UI.Label();
            this.stopPressureLabel = new ZALNERO.Common.UI.Label();
            this.pumpSpeedLabel = new ZALNERO.Common.UI.Label();
            this.probeToneFreqLabel = new ZALNERO.Common.UI.Label();
            this.labelManualModeMin = new ZALNERO.Common.UI.Label();
            this.labelManualModeMax = new ZALNERO.Common.UI.Label();
            this.labelNormativeMaxVolume = new ZALNERO.Common.UI.Label();
            this.labelNormativeMinVolume = new ZALNERO.Common.UI.Label();
            this.labelNormativeMaxPressure = new ZALNERO.Common.UI.Label();
            this.labelNormativeMinPressure = new ZALNERO.Common.UI.Label();
            this.nameOfSelectedTestTextBox = new ZALNERO.Common.UI.TextBox();
            this.nameOfSelectedTestLabel = new ZALNERO.Common.UI.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestLabel, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZALNERO.Common.UI.Wrap.NoWrap;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.TympViewTermLabel);
            this.groupBox1.Controls.Add(this.admittanceSelectRadioBtn);
            this.groupBox1.Controls.Add(this.complianceSelectRadioBtn);
            this.groupBox1.Controls.Add(this.radioButtonRatio);
            this.groupBox1.Controls.Add(this.checkBoxB);
            this.groupBox1.Controls.Add(this.checkBoxY);
            this.groupBox1.Controls.Add(this.checkBoxG);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.checkBoxNormativeBoxVisable);
            this.groupBox1.Controls.Add(this.setupScrollBarNormativeMaxVolume);
            this.groupBox1.Controls.Add(this.setupScrollBarNormativeMinVolume);
            this.groupBox1.Controls.Add(this.setupScrollBarNormativeMaxPressure);
            this.groupBox1.Controls.Add(this.setupScrollBarNormativeMinPressure);
            this.groupBox1.Controls.Add(this.setupScrollBarMaxPressure);
            this.groupBox1.Controls.Add(this.setupScrollBarMinPressure);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.stopPressureScrollBar);
            this.groupBox1.Controls.Add(this.pressureRadioButton);
            this.groupBox1.Controls.Add(this.addReversedSweepCheckBox);
            this.groupBox1.Controls.Add(this.startPressureScrollBar);
            this.groupBox1.Controls.Add(this.complianceRadioButton);
            this.groupBox1.Controls.Add(this.probeToneFreqComboBox);
            this.groupBox1.Controls.Add(this.pumpSpeedComboBox);
            this.groupBox1.Controls.Add(this.startPressureLabel);
            this.groupBox1.Controls.Add(this.stopPressureLabel);
            this.groupBox1.Controls.Add(this.pumpSpeedLabel);
            this.groupBox1.Controls.Add(this.probeToneFreqLabel);
            this.groupBox1.Controls.Add(this.labelManualModeMin);
            this.groupBox1.Controls.Add(this.labelManualModeMax);
            this.groupBox1.Controls.Add(this.labelNormativeMaxVolume);
            this.groupBox1.Controls.Add(this.labelNormativeMinVolume);
            this.groupBox1.Controls.Add(this.labelNormativeMaxPressure);
            this.groupBox1.Controls.Add(this.labelNormativeMinPressure);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MakeRoomForImage = false;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // TympViewTermLabel
            // 
            resources.ApplyResources(this.TympViewTermLabel, "TympViewTermLabel");
            this.TympViewTermLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.TympViewTermLabel.BorderWidth = 1F;
            this.TympViewTermLabel.Name = "TympViewTermLabel";
            this.TympViewTermLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.TympViewTermLabel.SubIndicatorItem01 = true;
            this.TympViewTermLabel.SubText = "";
            this.TympViewTermLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // admittanceSelectRadioBtn
            // 
            resources.ApplyResources(this.admittanceSelectRadioBtn, "admittanceSelectRadioBtn");
            this.admittanceSelectRadioBtn.AutoCheck = false;
            this.admittanceSelectRadioBtn.ForeColor = System.Drawing.Color.White;
            this.admittanceSelectRadioBtn.Name = "admittanceSelectRadioBtn";
            this.admittanceSelectRadioBtn.UseVisualStyleBackColor = false;
            this.admittanceSelectRadioBtn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.admittanceSelectRadioBtn_MouseClick);
            // 
            // complianceSelectRadioBtn
            // 
            resources.ApplyResources(this.complianceSelectRadioBtn, "complianceSelectRadioBtn");
            this.complianceSelectRadioBtn.AutoCheck = false;
            this.complianceSelectRadioBtn.ForeColor = System.Drawing.Color.White;
            this.complianceSelectRadioBtn.Name = "complianceSelectRadioBtn";
            this.complianceSelectRadioBtn.UseVisualStyleBackColor = false;
            this.complianceSelectRadioBtn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.complianceSelectRadioBtn_MouseClick);
            // 
            // radioButtonRatio
            // 
            resources.ApplyResources(this.radioButtonRatio, "radioButtonRatio");
            this.radioButtonRatio.ForeColor = System.Drawing.Color.White;
            this.radioButtonRatio.Name = "radioButtonRatio";
            this.radioButtonRatio.TabStop = true;
            this.radioButtonRatio.UseVisualStyleBackColor = false;
            this.radioButtonRatio.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioButtonPercentage_MouseClick);
            // 
            // checkBoxB
            // 
            resources.ApplyResources(this.checkBoxB, "checkBoxB");
            this.checkBoxB.ForeColor = System.Drawing.Color.White;
            this.checkBoxB.Name = "checkBoxB";
            this.checkBoxB.UseVisualStyleBackColor = false;
            this.checkBoxB.CheckedChanged += new System.EventHandler(this.checkBoxB_CheckedChanged);
            // 
            // checkBoxY
            // 
            resources.ApplyResources(this.checkBoxY, "checkBoxY");
            this.checkBoxY.ForeColor = System.Drawing.Color.White;
            this.checkBoxY.Name = "checkBoxY";
            this.checkBoxY.UseVisualStyleBackColor = false;
            this.checkBoxY.CheckedChanged += new System.EventHandler(this.checkBoxY_CheckedChanged);
            // 
            // checkBoxG
            // 
            resources.ApplyResources(this.checkBoxG, "checkBoxG");
            this.checkBoxG.ForeColor = System.Drawing.Color.White;
            this.checkBoxG.Name = "checkBoxG";
            this.checkBoxG.UseVisualStyleBackColor = false;
            this.checkBoxG.CheckedChanged += new System.EventHandler(this.checkBoxG_CheckedChanged);
            // 
            // label2
            // 
            this.label2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label2.BorderWidth = 1F;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.SubIndicatorItem01 = true;
            this.label2.SubText = "";
            this.label2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // checkBoxNormativeBoxVisable
            // 
            resources.ApplyResources(this.checkBoxNormativeBoxVisable, "checkBoxNormativeBoxVisable");
            this.checkBoxNormativeBoxVisable.ForeColor = System.Drawing.Color.White;
            this.checkBoxNormativeBoxVisable.Name = "checkBoxNormativeBoxVisable";
            this.checkBoxNormativeBoxVisable.UseVisualStyleBackColor = true;
            this.checkBoxNormativeBoxVisable.CheckedChanged += new System.EventHandler(this.checkBoxNormativeBoxVisable_CheckedChanged);
            // 
            // setupScrollBarNormativeMaxVolume
            // 
            resources.ApplyResources(this.setupScrollBarNormativeMaxVolume, "setupScrollBarNormativeMaxVolume");
            this.setupScrollBarNormativeMaxVolume.BackColor = System.Drawing.Color.Transparent;
            this.setupScrollBarNormativeMaxVolume.ForeColor = System.Drawing.Color.White;
            this.setupScrollBarNormativeMaxVolume.Maximum = 50;
            this.setupScrollBarNormativeMaxVolume.Name = "setupScrollBarNormativeMaxVolume";
            this.setupScrollBarNormativeMaxVolume.TabStop = true;
            this.setupScrollBarNormativeMaxVolume.Value = 25;
            this.setupScrollBarNormativeMaxVolume.ValueChanged += new System.EventHandler(this.setupScrollBarNormativeMaxVolume_ValueChanged);
            // 
            // setupScrollBarNormativeMinVolume
            // 
            resources.ApplyResources(this.setupScrollBarNormativeMinVolume, "setupScrollBarNormativeMinVolume");
            this.setupScrollBarNormativeMinVolume.BackColor = System.Drawing.Color.Transparent;
            this.setupScrollBarNormativeMinVolume.ForeColor = System.Drawing.Color.White;
            this.setupScrollBarNormativeMinVolume.Maximum = 50;
            this.setupScrollBarNormativeMinVolume.Name = "setupScrollBarNormativeMinVolume";
            this.setupScrollBarNormativeMinVolume.TabStop = true;
            this.setupScrollBarNormativeMinVolume.Value = 5;
            this.setupScrollBarNormativeMinVolume.ValueChanged += new System.EventHandler(this.setupScrollBarNormativeMinVolume_ValueChanged);
            // 
            // setupScrollBarNormativeMaxPressure
            // 
            resources.ApplyResources(this.setupScrollBarNormativeMaxPressure, "setupScrollBarNormativeMaxPressure");
            this.setupScrollBarNormativeMaxPressure.BackColor = System.Drawing.Color.Transparent;
            this.setupScrollBarNormativeMaxPressure.ForeColor = System.Drawing.Color.White;
            this.setupScrollBarNormativeMaxPressure.LargeChange = 25;
            this.setupScrollBarNormativeMaxPressure.Maximum = 300;
            this.setupScrollBarNormativeMaxPressure.Minimum = -600;
            this.setupScrollBarNormativeMaxPressure.Name = "setupScrollBarNormativeMaxPressure";
            this.setupScrollBarNormativeMaxPressure.SmallChange = 25;
            this.setupScrollBarNormativeMaxPressure.TabStop = true;
            this.setupScrollBarNormativeMaxPressure.Value = -400;
            this.setupScrollBarNormativeMaxPressure.ValueChanged += new System.EventHandler(this.setupScrollBarNormativeMaxPressure_ValueChanged);
            // 
            // setupScrollBarNormativeMinPressure
            // 
            resources.ApplyResources(this.setupScrollBarNormativeMinPressure, "setupScrollBarNormativeMinPressure");
            this.setupScrollBarNormativeMinPressure.BackColor = System.Drawing.Color.Transparent;
            this.setupScrollBarNormativeMinPressure.ForeColor = System.Drawing.Color.White;
            this.setupScrollBarNormativeMinPressure.LargeChange = 25;
            this.setupScrollBarNormativeMinPressure.Maximum = 300;
            this.setupScrollBarNormativeMinPressure.Minimum = -600;
            this.setupScrollBarNormativeMinPressure.Name = "setupScrollBarNormativeMinPressure";
            this.setupScrollBarNormativeMinPressure.SmallChange = 25;
            this.setupScrollBarNormativeMinPressure.TabStop = true;
            this.setupScrollBarNormativeMinPressure.Value = -400;
            this.setupScrollBarNormativeMinPressure.ValueChanged += new System.EventHandler(this.setupScrollBarNormativeMinPressure_ValueChanged);
            // 
            // setupScrollBarMaxPressure
            // 
            resources.ApplyResources(this.setupScrollBarMaxPressure, "setupScrollBarMaxPressure");
            this.setupScrollBarMaxPressure.BackColor = System.Drawing.Color.Transparent;
            this.setupScrollBarMaxPressure.ForeColor = System.Drawing.Color.White;
            this.setupScrollBarMaxPressure.LargeChange = 25;
            this.setupScrollBarMaxPressure.Maximum = 300;
            this.setupScrollBarMaxPressure.Minimum = -600;
            this.setupScrollBarMaxPressure.Name = "setupScrollBarMaxPressure";
            this.setupScrollBarMaxPressure.SmallChange = 25;
            this.setupScrollBarMaxPressure.TabStop = true;
            this.setupScrollBarMaxPressure.Value = 300;
            this.setupScrollBarMaxPressure.ValueChanged += new System.EventHandler(this.setupScrollBarMaxPressure_ValueChanged);
            // 
            // setupScrollBarMinPressure
            // 
            resources.ApplyResources(this.setupScrollBarMinPressure, "setupScrollBarMinPressure");
            this.setupScrollBarMinPressure.BackColor = System.Drawing.Color.Transparent;
            this.setupScrollBarMinPressure.ForeColor = System.Drawing.Color.White;
            this.setupScrollBarMinPressure.LargeChange = 25;
            this.setupScrollBarMinPressure.Maximum = 300;
            this.setupScrollBarMinPressure.Minimum = -600;
            this.setupScrollBarMinPressure.Name = "setupScrollBarMinPressure";
            this.setupScrollBarMinPressure.SmallChange = 25;
            this.setupScrollBarMinPressure.TabStop = true;
            this.setupScrollBarMinPressure.Value = -600;
            this.setupScrollBarMinPressure.ValueChanged += new System.EventHandler(this.setupScrollBarMinPressure_ValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label1.BorderWidth = 1F;
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.SubIndicatorItem01 = true;
            this.label1.SubText = "";
            this.label1.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // stopPressureScrollBar
            // 
            this.stopPressureScrollBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.stopPressureScrollBar, "stopPressureScrollBar");
            this.stopPressureScrollBar.ForeColor = System.Drawing.Color.White;
            this.stopPressureScrollBar.LargeChange = 25;
            this.stopPressureScrollBar.Maximum = 300;
            this.stopPressureScrollBar.Minimum = -600;
            this.stopPressureScrollBar.Name = "stopPressureScrollBar";
            this.stopPressureScrollBar.SmallChange = 25;
            this.stopPressureScrollBar.TabStop = true;
            this.stopPressureScrollBar.Value = 200;
            this.stopPressureScrollBar.ValueChanged += new System.EventHandler(this.stopPressureScrollBar_ValueChanged);
            // 
            // pressureRadioButton
            // 
            resources.ApplyResources(this.pressureRadioButton, "pressureRadioButton");
            this.pressureRadioButton.ForeColor = System.Drawing.Color.White;
            this.pressureRadioButton.Name = "pressureRadioButton";
            this.pressureRadioButton.TabStop = true;
            this.pressureRadioButton.UseVisualStyleBackColor = false;
            this.pressureRadioButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pressureRadioButton_MouseClick);
            // 
            // addReversedSweepCheckBox
            // 
            resources.ApplyResources(this.addReversedSweepCheckBox, "addReversedSweepCheckBox");
            this.addReversedSweepCheckBox.ForeColor = System.Drawing.Color.White;
            this.addReversedSweepCheckBox.Name = "addReversedSweepCheckBox";
            this.addReversedSweepCheckBox.UseVisualStyleBackColor = false;
            this.addReversedSweepCheckBox.Click += new System.EventHandler(this.addReversedSweepCheckBox_Click);
            // 
            // startPressureScrollBar
            // 
            resources.ApplyResources(this.startPressureScrollBar, "startPressureScrollBar");
            this.startPressureScrollBar.BackColor = System.Drawing.Color.Transparent;
            this.startPressureScrollBar.ForeColor = System.Drawing.Color.White;
            this.startPressureScrollBar.LargeChange = 25;
            this.startPressureScrollBar.Maximum = 300;
            this.startPressureScrollBar.Minimum = -600;
            this.startPressureScrollBar.Name = "startPressureScrollBar";
            this.startPressureScrollBar.SmallChange = 25;
            this.startPressureScrollBar.TabStop = true;
            this.startPressureScrollBar.Value = -400;
            this.startPressureScrollBar.ValueChanged += new System.EventHandler(this.startPressureScrollBar_ValueChanged);
            // 
            // complianceRadioButton
            // 
            resources.ApplyResources(this.complianceRadioButton, "complianceRadioButton");
            this.complianceRadioButton.ForeColor = System.Drawing.Color.White;
            this.complianceRadioButton.Name = "complianceRadioButton";
            this.complianceRadioButton.TabStop = true;
            this.complianceRadioButton.UseVisualStyleBackColor = false;
            this.complianceRadioButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.complianceRadioButton_MouseClick);
            // 
            // probeToneFreqComboBox
            // 
            this.probeToneFreqComboBox.BackColor = System.Drawing.Color.Transparent;
            this.probeToneFreqComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.probeToneFreqComboBox, "probeToneFreqComboBox");
            this.probeToneFreqComboBox.Name = "probeToneFreqComboBox";
            this.probeToneFreqComboBox.TabStop = false;
            this.probeToneFreqComboBox.SelectedIndexChanged += new System.EventHandler(this.probeToneFreqComboBox_SelectedIndexChanged);
            // 
            // pumpSpeedComboBox
            // 
            this.pumpSpeedComboBox.BackColor = System.Drawing.Color.Transparent;
            this.pumpSpeedComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.pumpSpeedComboBox, "pumpSpeedComboBox");
            this.pumpSpeedComboBox.Name = "pumpSpeedComboBox";
            this.pumpSpeedComboBox.SelectedIndexChanged += new System.EventHandler(this.pumpSpeedComboBox_SelectedIndexChanged);
            // 
            // startPressureLabel
            // 
            resources.ApplyResources(this.startPressureLabel, "startPressureLabel");
            this.startPressureLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.startPressureLabel.BorderWidth = 1F;
            this.startPressureLabel.Name = "startPressureLabel";
            this.startPressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.startPressureLabel.SubIndicatorItem01 = true;
            this.startPressureLabel.SubText = "";
            this.startPressureLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // stopPressureLabel
            // 
            resources.ApplyResources(this.stopPressureLabel, "stopPressureLabel");
            this.stopPressureLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.stopPressureLabel.BorderWidth = 1F;
            this.stopPressureLabel.Name = "stopPressureLabel";
            this.stopPressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.stopPressureLabel.SubIndicatorItem01 = true;
            this.stopPressureLabel.SubText = "";
            this.stopPressureLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // pumpSpeedLabel
            // 
            resources.ApplyResources(this.pumpSpeedLabel, "pumpSpeedLabel");
            this.pumpSpeedLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.pumpSpeedLabel.BorderWidth = 1F;
            this.pumpSpeedLabel.Name = "pumpSpeedLabel";
            this.pumpSpeedLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.pumpSpeedLabel.SubIndicatorItem01 = true;
            this.pumpSpeedLabel.SubText = "";
            this.pumpSpeedLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // probeToneFreqLabel
            // 
            resources.ApplyResources(this.probeToneFreqLabel, "probeToneFreqLabel");
            this.probeToneFreqLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.probeToneFreqLabel.BorderWidth = 1F;
            this.probeToneFreqLabel.Name = "probeToneFreqLabel";
            this.probeToneFreqLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.probeToneFreqLabel.SubIndicatorItem01 = true;
            this.probeToneFreqLabel.SubText = "";
            this.probeToneFreqLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelManualModeMin
            // 
            resources.ApplyResources(this.labelManualModeMin, "labelManualModeMin");
            this.labelManualModeMin.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelManualModeMin.BorderWidth = 1F;
            this.labelManualModeMin.Name = "labelManualModeMin";
            this.labelManualModeMin.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelManualModeMin.SubIndicatorItem01 = true;
            this.labelManualModeMin.SubText = "";
            this.labelManualModeMin.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelManualModeMax
            // 
            resources.ApplyResources(this.labelManualModeMax, "labelManualModeMax");
            this.labelManualModeMax.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelManualModeMax.BorderWidth = 1F;
            this.labelManualModeMax.Name = "labelManualModeMax";
            this.labelManualModeMax.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelManualModeMax.SubIndicatorItem01 = true;
            this.labelManualModeMax.SubText = "";
            this.labelManualModeMax.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelNormativeMaxVolume
            // 
            resources.ApplyResources(this.labelNormativeMaxVolume, "labelNormativeMaxVolume");
            this.labelNormativeMaxVolume.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelNormativeMaxVolume.BorderWidth = 1F;
            this.labelNormativeMaxVolume.Name = "labelNormativeMaxVolume";
            this.labelNormativeMaxVolume.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNormativeMaxVolume.SubIndicatorItem01 = true;
            this.labelNormativeMaxVolume.SubText = "";
            this.labelNormativeMaxVolume.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelNormativeMinVolume
            // 
            resources.ApplyResources(this.labelNormativeMinVolume, "labelNormativeMinVolume");
            this.labelNormativeMinVolume.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelNormativeMinVolume.BorderWidth = 1F;
            this.labelNormativeMinVolume.Name = "labelNormativeMinVolume";
            this.labelNormativeMinVolume.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNormativeMinVolume.SubIndicatorItem01 = true;
            this.labelNormativeMinVolume.SubText = "";
            this.labelNormativeMinVolume.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelNormativeMaxPressure
            // 
            resources.ApplyResources(this.labelNormativeMaxPressure, "labelNormativeMaxPressure");
            this.labelNormativeMaxPressure.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelNormativeMaxPressure.BorderWidth = 1F;
            this.labelNormativeMaxPressure.Name = "labelNormativeMaxPressure";
            this.labelNormativeMaxPressure.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNormativeMaxPressure.SubIndicatorItem01 = true;
            this.labelNormativeMaxPressure.SubText = "";
            this.labelNormativeMaxPressure.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelNormativeMinPressure
            // 
            this.labelNormativeMinPressure.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelNormativeMinPressure.BorderWidth = 1F;
            resources.ApplyResources(this.labelNormativeMinPressure, "labelNormativeMinPressure");
            this.labelNormativeMinPressure.Name = "labelNormativeMinPressure";
            this.labelNormativeMinPressure.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNormativeMinPressure.SubIndicatorItem01 = true;
            this.labelNormativeMinPressure.SubText = "";
            this.labelNormativeMinPressure.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // nameOfSelectedTestTextBox
            // 
            this.nameOfSelectedTestTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.nameOfSelectedTestTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.nameOfSelectedTestTextBox, "nameOfSelectedTestTextBox");
            this.nameOfSelectedTestTextBox.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.nameOfSelectedTestTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nameOfSelectedTestTextBox.Name = "nameOfSelectedTestTextBox";
            this.nameOfSelectedTestTextBox.TextBackColor = System.Drawing.SystemColors.Window;
            this.nameOfSelectedTestTextBox.TextChanged += new System.EventHandler(this.nameOfSelectedTestTextBox_TextChanged);
            // 
            // nameOfSelectedTestLabel
            // 
            resources.ApplyResources(this.nameOfSelectedTestLabel, "nameOfSelectedTestLabel");
            this.nameOfSelectedTestLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.nameOfSelectedTestLabel.BorderWidth = 1F;
            this.nameOfSelectedTestLabel.Name = "nameOfSelectedTestLabel";
            this.nameOfSelectedTestLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.nameOfSelectedTestLabel.SubIndicatorItem01 = true;
            this.nameOfSelectedTestLabel.SubText = "";
            this.nameOfSelectedTestLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // TympanometrySetupControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "TympanometrySetupControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Controls created and configured by InitializeComponent as ZALNERO.Common.UI types.
        /// </summary>
        private ComboBox probeToneFreqComboBox;
        private RadioButton pressureRadioButton;
        private CheckBox addReversedSweepCheckBox;
        private Label probeToneFreqLabel;
        private ComboBox pumpSpeedComboBox;
        private Label pumpSpeedLabel;
        /// <summary>
        /// Designer range -600 to 300 with an initial value of 200; the start bar below has the
        /// same range and starts at -400.
        /// </summary>
        private SetupScrollBar stopPressureScrollBar;
        private Label stopPressureLabel;
        private SetupScrollBar startPressureScrollBar;
        private Label nameOfSelectedTestLabel;
        private Label startPressureLabel;
        private TextBox nameOfSelectedTestTextBox;
        private RadioButton complianceRadioButton;
        private Label label1;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Holds both radio button groups; the view-term click handlers explain how the groups stay
        /// apart.
        /// </summary>
        private GroupBox groupBox1;

        private Label labelManualModeMax;
        private Label labelManualModeMin;
        /// <summary>
        /// The manual range bars start at the full -600 to 300 span, so a stored min within that
        /// range never exceeds the max while it is loaded first.
        /// </summary>
        private SetupScrollBar setupScrollBarMaxPressure;
        private SetupScrollBar setupScrollBarMinPressure;
        /// <summary>
        /// Volume bars count tenths: designer values 25 and 5 stand for 2.5 and 0.5, under a
        /// designer Maximum of 50 that the probe tone handler may raise to 150.
        /// </summary>
        private SetupScrollBar setupScrollBarNormativeMaxVolume;
        private SetupScrollBar setupScrollBarNormativeMinVolume;
        /// <summary>
        /// Both normative pressure bars start at -400 within -600 to 300.
        /// </summary>
        private SetupScrollBar setupScrollBarNormativeMaxPressure;
        private SetupScrollBar setupScrollBarNormativeMinPressure;
        private Label labelNormativeMaxVolume;
        private Label labelNormativeMinVolume;
        private Label labelNormativeMaxPressure;
        private Label labelNormativeMinPressure;
        private CheckBox checkBoxNormativeBoxVisable;
        private Label label2;
        private CheckBox checkBoxB;
        private CheckBox checkBoxY;
        private CheckBox checkBoxG;
        private RadioButton radioButtonRatio;
        private RadioButton admittanceSelectRadioBtn;
        private RadioButton complianceSelectRadioBtn;
        private Label TympViewTermLabel;
    }
}
