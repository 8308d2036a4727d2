/*
 * Drives the probe speaker calibration page. A list of four probe tones selects the frequency the
 * measurement plays, and the adjust control writes the calibration value straight to the
 * measurement. Selecting a tone stops any running measurement, sets its frequency and starts it
 * again, then reads back the stored calibration value and level for display. Gain is calculated by
 * the button or just before Enter moves to the next tone. Gain results and out-of-range warnings
 * come back through the measurement's events, which Activate subscribes and Deactivate removes.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Common.UI.CalibrationUi.Impedance
{
    /// <summary>
    /// The probe speaker calibration: for each probe tone the probe, in its coupler, plays the
    /// calibration level; the calibration value is adjusted until the sound level meter reads
    /// it, then the probe microphone's gain is calculated and shown.
    /// </summary>
    public class ProbeSpeakerCalibration : CalibrationControl, ICalibrationControl
    {
        /// <summary>
        /// Probe tones in list order. The frequency list holds one entry per element, so a selected
        /// index maps straight to its frequency; for example, index 2 gives 800.
        /// </summary>
        private static readonly int[] ProbeToneFrequencies = { 226, 678, 800, 1000 };

        private readonly ComboBox comboBoxFrequency = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        /// <summary>
        /// The range is 0 to 105 in 0.1 steps, and a stored calibration value outside it is clamped
        /// before it is shown.
        /// </summary>
        private readonly AdjustControl adjustValue = new AdjustControl { Minimum = 0, Maximum = 105, StepSize = 0.1, LargeStep = 1 };
        private readonly Label labelLevel = new Label { AutoSize = true };
        private readonly Button buttonCalculateGain = new Button { Text = "Calculate gain", Width = 140, Height = 28 };
        private readonly MeterControl meterGain = new MeterControl { Minimum = -5, Maximum = 5, Resolution = 0.01, Width = 220 };
        private IProbeSpeakerCalibration measurement;
        /// <summary>
        /// Set while the adjust control is loaded from the measurement, so the resulting
        /// ValueChanged is not written back or reported as a user change.
        /// </summary>
        private bool updating;

        /// <summary>
        /// Starts as an empty delegate so it can be raised without a null check when nothing
        /// subscribes.
        /// </summary>
        public event ValuesChangedDelegate ValuesChanged = () => { };

        public ProbeSpeakerCalibration()
        {
            foreach (int frequency in ProbeToneFrequencies)
                comboBoxFrequency.Items.Add(frequency + " Hz");

            LayoutPage("Put the probe in the 2 cc coupler. Adjust the calibration value until the sound level meter reads the calibration level, then calculate the microphone gain; Enter goes to the next frequency.",
                ("Probe tone", comboBoxFrequency),
                ("Calibration level", labelLevel),
                ("Calibration value", adjustValue),
                (null, buttonCalculateGain),
                ("Microphone gain", meterGain));
            // Links the adjust control to the frequency list for the Enter step that the page text
            // describes.
            RegisterAutoSelectComboBoxes(adjustValue, comboBoxFrequency);

            comboBoxFrequency.SelectedIndexChanged += comboBoxFrequency_SelectedIndexChanged;
            adjustValue.ValueChanged += adjustValue_ValueChanged;
            // Any gain this produces is shown through the ProbeMichrophoneResult handler.
            buttonCalculateGain.Click += (sender, e) => measurement.CalculateGain();
        }

        public void Activate(IGeneralHardware hardware)
        {
            // Handlers are added here and removed in Deactivate, so each activation must pair with
            // one deactivation or the handlers run twice.
            measurement = Activate<IProbeSpeakerCalibration>(hardware);
            measurement.ProbeMichrophoneResult += measurement_ProbeMichrophoneResult;
            measurement.ProbeMichrophoneGainOutOfRange += measurement_ProbeMichrophoneGainOutOfRange;

            // Going to -1 first makes setting 0 raise SelectedIndexChanged even when 0 was already
            // selected, so activation always restarts at 226 Hz; the handler ignores the -1
            // change.
            comboBoxFrequency.SelectedIndex = -1;
            comboBoxFrequency.SelectedIndex = 0;
        }

        public override void Deactivate()
        {
            // Null when the page was never activated, so there is nothing to unsubscribe.
            if (measurement != null)
            {
                measurement.ProbeMichrophoneResult -= measurement_ProbeMichrophoneResult;
                measurement.ProbeMichrophoneGainOutOfRange -= measurement_ProbeMichrophoneGainOutOfRange;
            }
            base.Deactivate();
        }

        public override string ToString()
        {
            return "Probe Speaker Calibration";
        }

        /// <summary>
        /// The gain of the probe tone is kept before Enter goes to the next one.
        /// </summary>
        protected override void BeforeAutoSelectComboBox()
        {
            measurement.CalculateGain();
        }

        private void comboBoxFrequency_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The -1 comes from the reset in Activate, and before Activate there is no measurement
            // to drive.
            if (comboBoxFrequency.SelectedIndex < 0 || measurement == null)
                return;

            // The measurement is stopped before its frequency changes and then started again at
            // the new tone.
            if (measurement.Running)
                measurement.Stop();
            measurement.Frequency = ProbeToneFrequencies[comboBoxFrequency.SelectedIndex];
            measurement.Start();

            updating = true;
            // Reading after Start shows the value held for this tone, and Clamp keeps it within 0
            // to 105.
            adjustValue.Value = Clamp(adjustValue, measurement.CalibrationValue);
            updating = false;
            // One decimal in the user's culture; for example, a level of 90 shows as "90.0 dB
            // SPL".
            labelLevel.Text = measurement.CalibrationLevel.ToString("F1", CultureInfo.CurrentCulture) + " dB SPL";
        }

        private void adjustValue_ValueChanged(object sender, EventArgs e)
        {
            if (updating || measurement == null)
                return;

            measurement.CalibrationValue = adjustValue.Value;
            ValuesChanged();
        }

        private void measurement_ProbeMichrophoneResult(double gain)
        {
            // The meter spans -5 to 5 at 0.01 resolution.
            meterGain.Value = gain;
        }

        private void measurement_ProbeMichrophoneGainOutOfRange(ErrorRange errorRange, double limit)
        {
            // Only ErrorRange.High picks the too-high text, and any other range shows the too-low
            // text. The limit is formatted into the chosen text, and the box is shown through
            // OnUiThread.
            OnUiThread(() => MessageBox.Show(string.Format(
                errorRange == ErrorRange.High ? Properties.Resources.WarningGainIsToHigh : Properties.Resources.WarningGainIsToLow, limit),
                Properties.Resources.Warning));
        }
    }
}
