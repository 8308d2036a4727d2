/*
 * Runs the instrument's pressure calibration from a page. The user picks a sensor and a reference
 * pressure, and the Calibrate button passes both to the IPressureCalibration measurement and
 * starts it. The measurement's events then append each reported reading and the final outcome to
 * the result label. Activate must run before the button is used, because the click handler writes
 * to the measurement that Activate creates. Both events are moved onto the page's thread through
 * OnUiThread, and ValuesChanged fires only when the measurement ends with error code zero.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;

namespace ZALNERO.Common.UI.CalibrationUi.Impedance
{
    /// <summary>
    /// The pressure calibration: with the reference pressure (0 or -200 daPa) applied to a
    /// sensor, the instrument takes the sensor's reading as the calibration point and reports
    /// it; a reading outside the sensor's band ends the calibration with an error.
    /// </summary>
    public class PressureCalibration : CalibrationControl, ICalibrationControl
    {
        /// <summary>
        /// The reference pressures in daPa. comboBoxPressure lists them in this order, so its
        /// selected index picks the value here; for example, index 1 gives -200.
        /// </summary>
        private static readonly int[] CalibrationPressures = { 0, -200 };

        private readonly ComboBox comboBoxSensor = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly ComboBox comboBoxPressure = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly Button buttonCalibrate = new Button { Text = "Calibrate", Width = 140, Height = 28 };
        private readonly Label labelResult = new Label { AutoSize = true };
        private IPressureCalibration measurement;

        public event ValuesChangedDelegate ValuesChanged = () => { };

        public PressureCalibration()
        {
            // Lists every sensor type except None, in the enum's order, and the first one listed
            // becomes the default selection below.
            foreach (SensorType sensor in Enum.GetValues(typeof(SensorType)))
            {
                if (sensor != SensorType.None)
                    comboBoxSensor.Items.Add(sensor);
            }
            foreach (int pressure in CalibrationPressures)
                comboBoxPressure.Items.Add(pressure + " daPa");
            comboBoxSensor.SelectedIndex = 0;
            comboBoxPressure.SelectedIndex = 0;

            LayoutPage("Apply the reference pressure to the sensor and calibrate.",
                ("Sensor", comboBoxSensor),
                ("Reference pressure", comboBoxPressure),
                (null, buttonCalibrate),
                ("Result", labelResult));
            buttonCalibrate.Click += buttonCalibrate_Click;
        }

        public void Activate(IGeneralHardware hardware)
        {
            measurement = Activate<IPressureCalibration>(hardware);
            // Handlers are added on each activation and removed in Deactivate, so each Activate
            // and Deactivate pair leaves no handler behind on the measurement.
            measurement.PressureCalibrationResult += measurement_PressureCalibrationResult;
            measurement.EndMeasurement += measurement_EndMeasurement;
            labelResult.Text = string.Empty;
        }

        public override void Deactivate()
        {
            if (measurement != null)
            {
                // Handlers are removed before base.Deactivate stops the measurement and clears the
                // hardware.
                measurement.PressureCalibrationResult -= measurement_PressureCalibrationResult;
                measurement.EndMeasurement -= measurement_EndMeasurement;
            }
            base.Deactivate();
        }

        public override string ToString()
        {
            return "Pressure Calibration";
        }

        private void buttonCalibrate_Click(object sender, EventArgs e)
        {
            // Clears earlier results, because the event handlers append to the label rather than
            // replace its text.
            labelResult.Text = string.Empty;
            measurement.SensorType = (SensorType)comboBoxSensor.SelectedItem;
            // Maps the selection back to its number by index instead of parsing the " daPa" text.
            measurement.CalibrationPressure = CalibrationPressures[comboBoxPressure.SelectedIndex];
            measurement.Start();
        }

        private void measurement_PressureCalibrationResult(SensorType sensor, double reading)
        {
            // This may be raised more than once per run, and each sensor and reading pair is
            // appended followed by two spaces.
            OnUiThread(() => labelResult.Text += sensor + ": " + reading.ToString(CultureInfo.CurrentCulture) + "  ");
        }

        private void measurement_EndMeasurement(int errorCode)
        {
            OnUiThread(() =>
            {
                // Zero means success. Any other code is shown as a reading outside the sensor's
                // range, and no values-changed notice is raised.
                if (errorCode == 0)
                {
                    labelResult.Text += "(calibrated)";
                    ValuesChanged();
                }
                else
                {
                    labelResult.Text += "(outside the sensor's range: error " + errorCode + ")";
                }
            });
        }
    }
}
