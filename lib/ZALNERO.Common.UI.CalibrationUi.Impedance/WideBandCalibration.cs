/*
 * Drives the two-tube wideband calibration. Measure stops any running measurement, tells it from
 * the radio buttons whether the long or short tube is in place, and starts it again. Each
 * NewMeasurement message is appended to the message box on the UI thread. Once the measurement
 * reports CalibrationDone, the final chi and RMS error are shown and subscribers are told the
 * values changed. Activate subscribes and clears the display, and Deactivate unsubscribes.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;

namespace ZALNERO.Common.UI.CalibrationUi.Impedance
{
    /// <summary>
    /// The wideband calibration: the probe measures the long and the short calibration tube and
    /// the instrument calculates the wideband calibration from both; the measurement's messages
    /// and the fit (chi and RMS error) are shown.
    /// </summary>
    public class WideBandCalibration : CalibrationControl, ICalibrationControl
    {
        private readonly RadioButton radioButtonLongTube = new RadioButton { Text = "Long tube", Checked = true, AutoSize = true };
        private readonly RadioButton radioButtonShortTube = new RadioButton { Text = "Short tube", AutoSize = true };
        private readonly Button buttonMeasure = new Button { Text = "Measure", Width = 140, Height = 28 };
        private readonly TextBox textBoxMessages = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Width = 320, Height = 160 };
        private readonly Label labelResult = new Label { AutoSize = true };
        private IWideBandCalibration measurement;

        public event ValuesChangedDelegate ValuesChanged = () => { };

        public WideBandCalibration()
        {
            LayoutPage("Put the probe in the long tube and measure, then in the short tube and measure.",
                ("Tube", radioButtonLongTube),
                (null, radioButtonShortTube),
                (null, buttonMeasure),
                ("Messages", textBoxMessages),
                ("Result", labelResult));
            buttonMeasure.Click += buttonMeasure_Click;
        }

        public void Activate(IGeneralHardware hardware)
        {
            measurement = Activate<IWideBandCalibration>(hardware);
            measurement.NewMeasurement += measurement_NewMeasurement;
            // Cleared so messages and results from an earlier activation are not shown.
            textBoxMessages.Clear();
            labelResult.Text = string.Empty;
        }

        public override void Deactivate()
        {
            if (measurement != null)
                measurement.NewMeasurement -= measurement_NewMeasurement;
            base.Deactivate();
        }

        public override string ToString()
        {
            return "Wideband Calibration";
        }

        private void buttonMeasure_Click(object sender, EventArgs e)
        {
            // A run already in progress is stopped before the tube setting changes.
            if (measurement.Running)
                measurement.Stop();
            // Only the long tube button is read, so unchecked means the short tube.
            measurement.LongTube = radioButtonLongTube.Checked;
            measurement.Start();
        }

        private void measurement_NewMeasurement(string message)
        {
            OnUiThread(() =>
            {
                textBoxMessages.AppendText(message + Environment.NewLine);
                // Messages that arrive before the calibration completes are only logged.
                if (!measurement.CalibrationDone)
                    return;

                // Four decimals each in the user's culture; for example, chi 0.5 shows as "Chi
                // 0.5000".
                labelResult.Text = "Chi " + measurement.FinalChi.ToString("F4", CultureInfo.CurrentCulture)
                    + ", RMS error " + measurement.FinalErrorRMS.ToString("F4", CultureInfo.CurrentCulture);
                ValuesChanged();
            });
        }
    }
}
