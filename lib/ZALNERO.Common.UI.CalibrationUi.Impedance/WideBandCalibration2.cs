/*
 * Runs the step-by-step wideband calibration. Activate loads temperature and altitude from the
 * measurement into the adjust controls, subscribes to its status and end events, and starts it.
 * Later user edits of temperature or altitude are written straight back. Measure tube calls
 * Continue, and Start over resets the measurement and clears the status. Status lines and the
 * final outcome are appended on the UI thread, and only a successful end tells subscribers the
 * values changed.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;

namespace ZALNERO.Common.UI.CalibrationUi.Impedance
{
    /// <summary>
    /// The wideband calibration with the calibration tubes measured one after another: the room's
    /// temperature and altitude are entered, each tube is measured when the probe is in it, and
    /// the measurement's status is shown.
    /// </summary>
    public class WideBandCalibration2 : CalibrationControl, ICalibrationControl
    {
        /// <summary>
        /// 15 to 35 in 0.5 steps; a stored temperature outside this range is clamped when loaded.
        /// </summary>
        private readonly AdjustControl adjustTemperature = new AdjustControl { Minimum = 15, Maximum = 35, StepSize = 0.5, LargeStep = 5 };
        /// <summary>
        /// 0 to 2500 in steps of 10, with large steps of 100; a stored altitude outside this range
        /// is clamped when loaded.
        /// </summary>
        private readonly AdjustControl adjustAltitude = new AdjustControl { Minimum = 0, Maximum = 2500, StepSize = 10, LargeStep = 100 };
        private readonly Button buttonMeasure = new Button { Text = "Measure tube", Width = 140, Height = 28 };
        private readonly Button buttonReset = new Button { Text = "Start over", Width = 140, Height = 28 };
        private readonly TextBox textBoxStatus = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Width = 320, Height = 160 };
        private IWideBandCalibration2 measurement;
        /// <summary>
        /// Set while Activate loads the stored values, so they are not written back to the
        /// measurement.
        /// </summary>
        private bool updating;

        public event ValuesChangedDelegate ValuesChanged = () => { };

        public WideBandCalibration2()
        {
            LayoutPage("Enter the room's temperature and altitude. Put the probe in the tube named in the status and measure it.",
                ("Temperature (°C)", adjustTemperature),
                ("Altitude (m)", adjustAltitude),
                (null, buttonMeasure),
                (null, buttonReset),
                ("Status", textBoxStatus));
            // Each user change goes straight to the measurement, while the values loaded in
            // Activate are skipped by the updating flag.
            adjustTemperature.ValueChanged += (sender, e) =>
            {
                if (!updating)
                    measurement.Temperature = adjustTemperature.Value;
            };
            adjustAltitude.ValueChanged += (sender, e) =>
            {
                if (!updating)
                    measurement.Altitude = adjustAltitude.Value;
            };
            buttonMeasure.Click += (sender, e) => measurement.Continue();
            buttonReset.Click += (sender, e) =>
            {
                // The measurement is reset first, then the log is cleared so the new run begins
                // with an empty box.
                measurement.Reset();
                textBoxStatus.Clear();
            };
        }

        public void Activate(IGeneralHardware hardware)
        {
            measurement = Activate<IWideBandCalibration2>(hardware);
            measurement.OnUpdateStatus += measurement_OnUpdateStatus;
            measurement.EndMeasurement += measurement_EndMeasurement;

            // Loading the stored values fires ValueChanged, and the flag keeps those values from
            // being sent back.
            updating = true;
            adjustTemperature.Value = Clamp(adjustTemperature, measurement.Temperature);
            adjustAltitude.Value = Clamp(adjustAltitude, measurement.Altitude);
            updating = false;

            textBoxStatus.Clear();
            // Started only after the values are loaded and the log is cleared, so the first status
            // line appears in an empty box.
            measurement.Start();
        }

        public override void Deactivate()
        {
            if (measurement != null)
            {
                measurement.OnUpdateStatus -= measurement_OnUpdateStatus;
                measurement.EndMeasurement -= measurement_EndMeasurement;
            }
            base.Deactivate();
        }

        public override string ToString()
        {
            return "Wideband Calibration 2";
        }

        private void measurement_OnUpdateStatus(string status)
        {
            OnUiThread(() => textBoxStatus.AppendText(status + Environment.NewLine));
        }

        private void measurement_EndMeasurement(int errorCode)
        {
            OnUiThread(() =>
            {
                // The outcome line is chosen by the measurement's IsSuccess.
                textBoxStatus.AppendText((measurement.IsSuccess ? "Calibration succeeded." : "Calibration failed.") + Environment.NewLine);
                if (measurement.IsSuccess)
                    ValuesChanged();
            });
        }
    }
}
