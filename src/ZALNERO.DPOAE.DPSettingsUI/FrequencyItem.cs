/*
 * A user control row for editing one Frequency's settings: minimum level, residual noise,
 * signal-to-noise ratio, stability and mandatory flag, plus a selection checkbox. SetValues pushes
 * a Frequency into the controls, clamping numbers to each control's range, and writes the clamped
 * results back into the stored Frequency. The initializing flag mutes change handling while it
 * does so. After that, every control event goes through OnPropertyChanged, which copies all
 * control values into Frequency before raising PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPCommon.Properties;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.SuiteCommon.SuiteResources.Properties;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    using System.Windows.Forms; // for Controls

    public partial class FrequencyItem : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// True only while SetValues is filling the controls, so OnPropertyChanged neither copies
        /// half-updated controls into Frequency nor raises events.
        /// </summary>
        private bool initializing = false;

        /// <summary>
        /// The object that receives edits. SetValues and OnPropertyChanged write into this
        /// instance, not into the argument passed to SetValues.
        /// </summary>
        public Frequency Frequency { get; set; }

        public bool Selected
        {
            get { return checkBoxSelected.Checked; }
            set { checkBoxSelected.Checked = value; }
        }

        public bool ResidualNoiseEnabled
        {
            get { return numericUpDownResidualNoise.Enabled; }
            set { numericUpDownResidualNoise.Enabled = value; }
        }

        public bool IsMandatory
        {
            get { return checkBoxMandatory.Checked; }
        }

        /// <summary>
        /// Hides the base property with a pass-through, so behaviour is unchanged whether the
        /// control is reached as FrequencyItem or as Control.
        /// </summary>
        public new bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }


        public FrequencyItem
          (Frequency frequency,
           DPCommon.TestType testType)
        {
            Frequency = frequency;

            InitializeComponent();

            checkBoxMandatory.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.Mandatory;

            BackColor = Color.Transparent;

            // Item order must match the indices used in both switches: 0 is 2 dB, 1 is 4 dB and 2
            // is off.
            comboBoxStability.Items.Add(ZALNERO.DPOAE.DPCommon.Properties.Resources.Stability2dB);
            comboBoxStability.Items.Add(ZALNERO.DPOAE.DPCommon.Properties.Resources.Stability4dB);
            comboBoxStability.Items.Add( ZALNERO.DPOAE.DPCommon.Properties.Resources.StabilityOff);

            // Runs after the items exist, because selecting index 2 needs all three entries.
            SetValues(frequency);
            // For STS the mandatory box is hidden, but its checked state is still loaded and
            // copied into Frequency.
            if (testType == TestType.STS) 
            {
                checkBoxMandatory.Enabled = false;
                checkBoxMandatory.Visible = false;
            }
        }


        /// <summary>
        /// Propagates the frequency settings to the underlying controls
        /// </summary>
        public void SetValues(Frequency frequency)
        {
            // Passing false means the label is refreshed with the frequency value.
            SetValues(frequency, false);
        }

        /// <summary>
        /// Propagates the frequency settings to the underlying controls
        /// </summary>
        public void SetValues(Frequency frequency, bool omitFrequency)
        {
            initializing = true;
            this.SuspendLayout();

            // A level of -15 or above raises the lower bound from the designer's -25 to -15. A
            // lower level restores the designer's bound, so the value is not clamped.
            if (frequency.MinimumLevel >= -15) {
                numericUpDownMinimumLevel.Minimum = -15;
            } else {
                numericUpDownMinimumLevel.Minimum = -25;
            }

            // The bound is set first so each value is clamped against the right range. For
            // example, MinimumLevel -30 keeps Minimum at -25, the assignment throws, and the
            // control clamps to -25.
            SetNumericValue(numericUpDownMinimumLevel, frequency.MinimumLevel);
            SetNumericValue(numericUpDownResidualNoise, frequency.ResidualNoise);
            SetNumericValue(numericUpDownSignalNoiseRatio, frequency.SignalNoiseRelation);
            switch (frequency.Stability)
            {
                case DPCommon.DPStability.MM4dB:
                    comboBoxStability.SelectedIndex = 1;
                    break;

                case DPCommon.DPStability.MM2dB:
                    comboBoxStability.SelectedIndex = 0;
                    break;
                  default:
                    comboBoxStability.SelectedIndex = 2;
                    break;
            }
            checkBoxMandatory.Checked = frequency.Mandatory;
            if (!omitFrequency)
                labelFrequency.Text = frequency.Value.ToString();

            // Writes the clamped values back, so in the example above Frequency.MinimumLevel
            // becomes -25.
            Frequency.MinimumLevel = (int)numericUpDownMinimumLevel.Value;
            Frequency.ResidualNoise = (int)numericUpDownResidualNoise.Value;
            Frequency.SignalNoiseRelation = (int)numericUpDownSignalNoiseRatio.Value;
            // Copied from the argument rather than read from the combo box, so a stability other
            // than 2 dB or 4 dB shows as off but keeps its own value.
            Frequency.Stability = frequency.Stability;
            Frequency.Mandatory = checkBoxMandatory.Checked;
            
            this.ResumeLayout(false);
            this.PerformLayout();

            initializing = false;
        }



        private void numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(new PropertyChangedEventArgs("Frequency"));
        }

        private void checkBoxMandatory_CheckedChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(new PropertyChangedEventArgs("Frequency"));
        }

        private void checkBoxSelected_CheckStateChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(new PropertyChangedEventArgs("Selected"));
        }

        private void comboBoxStability_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(new PropertyChangedEventArgs("Frequency"));
        }

          protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
          {
            if (initializing)
              return;

            Frequency.MinimumLevel = (int)numericUpDownMinimumLevel.Value;
            Frequency.ResidualNoise = (int)numericUpDownResidualNoise.Value;
            Frequency.SignalNoiseRelation = (int)numericUpDownSignalNoiseRatio.Value;
            // A SelectedIndex of -1 matches no case and leaves Stability unchanged.
            switch (comboBoxStability.SelectedIndex)
            {
              case 0:
                Frequency.Stability = DPCommon.DPStability.MM2dB;
                break;

              case 1:
                Frequency.Stability = DPCommon.DPStability.MM4dB;
                break;
              case 2:
                Frequency.Stability = DPCommon.DPStability.Off;
                break;
            }
            Frequency.Mandatory = checkBoxMandatory.Checked;

            if (PropertyChanged != null)
              PropertyChanged(this, e);
          }

          /// <summary>
          /// Setting NumericUpDown.Value outside Minimum and Maximum throws
          /// ArgumentOutOfRangeException. The catch clamps to whichever bound was crossed instead.
          /// </summary>
          private static void SetNumericValue(NumericUpDown control, int value)
        {
            try
            {
                control.Value = value;
            }
            catch (ArgumentOutOfRangeException)
            {
                if (value < control.Minimum)
                    control.Value = control.Minimum;
                if (value > control.Maximum)
                    control.Value = control.Maximum;
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
    }
}
