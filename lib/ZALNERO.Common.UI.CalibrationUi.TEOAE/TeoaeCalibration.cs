/*
 * Drives the TEOAE probe calibration page. One list entry per SignalType value selects the signal
 * the measurement plays, and the adjust control writes the calibration value straight to it.
 * Activate gets the measurement, subscribes its gain events and then checks the calibration setup
 * for an OAE probe on the probe output, throwing NotSupportedException when there is none.
 * Selecting a signal stops and restarts the measurement, then loads its stored calibration value,
 * level and gain into the controls. Gain is calculated by the button or before Enter steps to the
 * next signal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Common;
using ZALNERO.Common.GeneralHardware.TEOAE.Calibration;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Common.UI.CalibrationUi.TEOAE
{
    /// <summary>
    /// The TEOAE calibration: the probe, in its coupler, plays the TEOAE signal; the calibration
    /// value (the level above the calibration level) is adjusted until the sound level meter
    /// reads the level, and the probe microphone's gain is calculated. An instrument with no OAE
    /// probe set up has no TEOAE calibration.
    /// </summary>
    public class TeoaeCalibration : CalibrationControl, ICalibrationControl
    {
        private readonly ComboBox comboBoxSignal = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        /// <summary>
        /// 0 to 40 in 0.1 steps; stored values outside this range are clamped when loaded.
        /// </summary>
        private readonly AdjustControl adjustValue = new AdjustControl { Minimum = 0, Maximum = 40, StepSize = 0.1, LargeStep = 1 };
        private readonly Label labelLevel = new Label { AutoSize = true };
        private readonly Button buttonCalculateGain = new Button { Text = "Calculate gain", Width = 140, Height = 28 };
        /// <summary>
        /// -5 to 5 at 0.1 resolution. It is set from gain results and also from the stored gain on
        /// each signal change.
        /// </summary>
        private readonly MeterControl meterGain = new MeterControl { Minimum = -5, Maximum = 5, Resolution = 0.1, Width = 220 };
        private ITeoaeCalibration measurement;
        private bool updating;

        public event ValuesChangedDelegate ValuesChanged = () => { };

        public TeoaeCalibration()
        {
            // Every SignalType value is offered, in enum order.
            foreach (SignalType signal in Enum.GetValues(typeof(SignalType)))
                comboBoxSignal.Items.Add(signal);

            LayoutPage("Put the probe in the coupler. Adjust the calibration value until the sound level meter reads the calibration level, then calculate the microphone gain.",
                ("Signal", comboBoxSignal),
                ("Calibration level", labelLevel),
                ("Calibration value", adjustValue),
                (null, buttonCalculateGain),
                ("Microphone gain", meterGain));
            // Links the adjust control to the signal list for the Enter step, with the gain kept
            // first by BeforeAutoSelectComboBox.
            RegisterAutoSelectComboBoxes(adjustValue, comboBoxSignal);

            comboBoxSignal.SelectedIndexChanged += comboBoxSignal_SelectedIndexChanged;
            adjustValue.ValueChanged += adjustValue_ValueChanged;
            buttonCalculateGain.Click += (sender, e) => measurement.CalculateGain();
        }

        public void Activate(IGeneralHardware hardware)
        {
            measurement = Activate<ITeoaeCalibration>(hardware);
            measurement.ProbeMichrophoneResult += measurement_ProbeMichrophoneResult;
            measurement.ProbeMichrophoneGainOutOfRange += measurement_ProbeMichrophoneGainOutOfRange;

            // Throws before any signal is selected, so nothing is started on an instrument without
            // an OAE probe.
            if (!HasOaeProbe(hardware))
                throw new NotSupportedException(hardware.ProductName + " has no OAE probe set up for the TEOAE calibration.");

            // Going to -1 and then 0 forces a change event even if index 0 was already selected,
            // which starts the first signal.
            comboBoxSignal.SelectedIndex = -1;
            comboBoxSignal.SelectedIndex = 0;
        }

        /// <summary>
        /// Whether the instrument's probe output holds an OAE probe, the transducer the TEOAE
        /// calibration plays on.
        /// </summary>
        private static bool HasOaeProbe(IGeneralHardware hardware)
        {
            TransducerType probe;
            try
            {
                // The calibration setup throws KeyNotFoundException when it has no entry for the
                // probe output, and that counts as having no probe.
                probe = hardware.GetInterface<ICalibrationSetup>()[OutputTransducer.IowProbe];
            }
            catch (KeyNotFoundException)
            {
                return false;
            }

            // Only these two probe types pass, and any other transducer on the output fails the
            // check.
            return probe == TransducerType.IowProbe || probe == TransducerType.IowaProbe;
        }

        public override void Deactivate()
        {
            if (measurement != null)
            {
                measurement.ProbeMichrophoneResult -= measurement_ProbeMichrophoneResult;
                measurement.ProbeMichrophoneGainOutOfRange -= measurement_ProbeMichrophoneGainOutOfRange;
            }
            base.Deactivate();
        }

        public override string ToString()
        {
            return "TEOAE Calibration";
        }

        /// <summary>
        /// The gain of the signal is kept before Enter goes to the next one.
        /// </summary>
        protected override void BeforeAutoSelectComboBox()
        {
            measurement.CalculateGain();
        }

        private void comboBoxSignal_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Null during the -1 reset in Activate.
            if (comboBoxSignal.SelectedItem == null || measurement == null)
                return;

            // Stopped before the signal changes, then started again with the new signal.
            if (measurement.Running)
                measurement.Stop();
            measurement.Signal = (SignalType)comboBoxSignal.SelectedItem;
            measurement.Start();

            updating = true;
            adjustValue.Value = Clamp(adjustValue, measurement.CalibrationValue);
            updating = false;
            labelLevel.Text = measurement.CalibrationLevel.ToString("F1", CultureInfo.CurrentCulture) + " dB SPL";
            // The stored gain is shown as well, so the meter matches the selected signal before
            // any new calculation.
            meterGain.Value = measurement.Gain;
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
            meterGain.Value = gain;
        }

        private void measurement_ProbeMichrophoneGainOutOfRange(ErrorRange errorRange, double limit)
        {
            // ExceededMaximum, High and Max count as too high, and every other range shows the
            // too-low text. The limit is formatted into whichever text is chosen.
            bool tooHigh = errorRange == ErrorRange.ExceededMaximum || errorRange == ErrorRange.High || errorRange == ErrorRange.Max;
            OnUiThread(() => MessageBox.Show(string.Format(
                tooHigh ? Properties.Resources.WarningGainIsToHigh : Properties.Resources.WarningGainIsToLow, limit),
                Properties.Resources.Warning));
        }
    }
}
