/*
 * Lets the user set a wanted pump pressure and speed and watch the measured pressure. Activate
 * copies the instrument's current values into the controls under the updating flag. After that,
 * every change in the controls is sent to the measurement, and each NewMeasurement event updates
 * the label until Deactivate unsubscribes.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;

namespace ZALNERO.Common.UI.CalibrationUi.Impedance
{
    /// <summary>
    /// The pressure test: the pump drives to the wanted pressure at the chosen speed and the
    /// measured pressure is shown as it comes.
    /// </summary>
    public class PressureTest : CalibrationControl, ICalibrationControl
    {
        private readonly AdjustControl adjustPressure = new AdjustControl { Minimum = -600, Maximum = 400, StepSize = 10, LargeStep = 100 };
        private readonly ComboBox comboBoxSpeed = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly Label labelPressure = new Label { AutoSize = true };
        private IPressureTest measurement;
        private bool updating;

        public event ValuesChangedDelegate ValuesChanged = () => { };

        public PressureTest()
        {
            // Every value the pump speed enum defines is offered, in the enum's order.
            foreach (TympPumpSpeed speed in Enum.GetValues(typeof(TympPumpSpeed)))
                comboBoxSpeed.Items.Add(speed);

            LayoutPage("Set the pressure the pump drives to; the measured pressure follows.",
                ("Wanted pressure (daPa)", adjustPressure),
                ("Pump speed", comboBoxSpeed),
                ("Measured pressure", labelPressure));
            adjustPressure.ValueChanged += (sender, e) =>
            {
                if (!updating)
                    measurement.DesiredPressure = adjustPressure.Value;
            };
            comboBoxSpeed.SelectedIndexChanged += (sender, e) =>
            {
                if (!updating && comboBoxSpeed.SelectedItem != null)
                    measurement.PumpSpeed = (TympPumpSpeed)comboBoxSpeed.SelectedItem;
            };
        }

        public void Activate(IGeneralHardware hardware)
        {
            measurement = Activate<IPressureTest>(hardware);
            // Each Activate adds this handler again, which is why Deactivate removes it.
            measurement.NewMeasurement += measurement_NewMeasurement;

            // While the flag is set, the two change handlers don't send these copied values
            // straight back to the instrument.
            updating = true;
            adjustPressure.Value = Clamp(adjustPressure, measurement.DesiredPressure);
            comboBoxSpeed.SelectedItem = measurement.PumpSpeed;
            updating = false;
            // The old reading is cleared until the first new measurement arrives.
            labelPressure.Text = string.Empty;

            measurement.Start();
        }

        public override void Deactivate()
        {
            if (measurement != null)
                measurement.NewMeasurement -= measurement_NewMeasurement;
            base.Deactivate();
        }

        public override string ToString()
        {
            return "Pressure Test";
        }

        private void measurement_NewMeasurement(double pressure)
        {
            // The label is set through OnUiThread with no decimals in the current culture, e.g.
            // -123.6 shows as -124 daPa.
            OnUiThread(() => labelPressure.Text = pressure.ToString("F0", CultureInfo.CurrentCulture) + " daPa");
        }
    }
}
