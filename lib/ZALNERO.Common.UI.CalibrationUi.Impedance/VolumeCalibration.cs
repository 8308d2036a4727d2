/*
 * Runs the volume calibration page. The probe tone and cavity size chosen in two lists are only
 * written to the measurement when Calibrate is pressed, and the measurement is then started. The
 * result arrives through VolumeCalibrationResult, which Activate subscribes and Deactivate
 * removes. It is shown in millilitres on the UI thread, after which subscribers are told the
 * calibration values changed.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;

namespace ZALNERO.Common.UI.CalibrationUi.Impedance
{
    /// <summary>
    /// The volume calibration: with the probe in a calibration cavity the instrument measures the
    /// cavity at the probe tone and takes it as the calibration point; the measured volume is
    /// shown.
    /// </summary>
    public class VolumeCalibration : CalibrationControl, ICalibrationControl
    {
        /// <summary>
        /// Index-aligned with the probe tone list, so SelectedIndex maps straight to a frequency.
        /// </summary>
        private static readonly int[] ProbeToneFrequencies = { 226, 678, 800, 1000 };

        private readonly ComboBox comboBoxFrequency = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly ComboBox comboBoxCavity = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly Button buttonCalibrate = new Button { Text = "Calibrate", Width = 140, Height = 28 };
        private readonly Label labelResult = new Label { AutoSize = true };
        private IVolumeCalibration measurement;

        public event ValuesChangedDelegate ValuesChanged = () => { };

        public VolumeCalibration()
        {
            foreach (int frequency in ProbeToneFrequencies)
                comboBoxFrequency.Items.Add(frequency + " Hz");
            // Every CavitySize value is offered in enum order, and the first is preselected when
            // the enum has any.
            foreach (CavitySize cavity in Enum.GetValues(typeof(CavitySize)))
                comboBoxCavity.Items.Add(cavity);
            // Preset here so the frequency index read by Calibrate is 0 or above.
            comboBoxFrequency.SelectedIndex = 0;
            if (comboBoxCavity.Items.Count > 0)
                comboBoxCavity.SelectedIndex = 0;

            LayoutPage("Put the probe in the calibration cavity and calibrate.",
                ("Probe tone", comboBoxFrequency),
                ("Cavity", comboBoxCavity),
                (null, buttonCalibrate),
                ("Measured volume", labelResult));
            buttonCalibrate.Click += buttonCalibrate_Click;
        }

        public void Activate(IGeneralHardware hardware)
        {
            measurement = Activate<IVolumeCalibration>(hardware);
            measurement.VolumeCalibrationResult += measurement_VolumeCalibrationResult;
            // Cleared so a result from an earlier activation is not shown.
            labelResult.Text = string.Empty;
        }

        public override void Deactivate()
        {
            if (measurement != null)
                measurement.VolumeCalibrationResult -= measurement_VolumeCalibrationResult;
            base.Deactivate();
        }

        public override string ToString()
        {
            return "Volume Calibration";
        }

        private void buttonCalibrate_Click(object sender, EventArgs e)
        {
            // The old result is blanked before the new run, so only this run's volume appears.
            labelResult.Text = string.Empty;
            measurement.Frequency = ProbeToneFrequencies[comboBoxFrequency.SelectedIndex];
            if (comboBoxCavity.SelectedItem != null)
                measurement.CavitySize = (CavitySize)comboBoxCavity.SelectedItem;
            measurement.Start();
        }

        private void measurement_VolumeCalibrationResult(double volume)
        {
            OnUiThread(() =>
            {
                // Two decimals in the user's culture; for example, a volume of 2 shows as "2.00
                // ml".
                labelResult.Text = volume.ToString("F2", CultureInfo.CurrentCulture) + " ml";
                ValuesChanged();
            });
        }
    }
}
