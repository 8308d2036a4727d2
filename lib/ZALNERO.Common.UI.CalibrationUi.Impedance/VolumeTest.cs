/*
 * Shows live volume readings for a probe in a cavity. Choosing a probe tone restarts the
 * measurement at that frequency. Each EarVolumeMeasurement event updates the label on the UI
 * thread with volume, frequency and probe status. Activate subscribes the event and preselects the
 * measurement's current frequency, and Deactivate unsubscribes it.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;

namespace ZALNERO.Common.UI.CalibrationUi.Impedance
{
    /// <summary>
    /// The volume test: the probe measures the volume of the cavity it is in at the chosen probe
    /// tone, and each reading is shown with the probe's status.
    /// </summary>
    public class VolumeTest : CalibrationControl, ICalibrationControl
    {
        private static readonly int[] ProbeToneFrequencies = { 226, 678, 800, 1000 };

        private readonly ComboBox comboBoxFrequency = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly Label labelVolume = new Label { AutoSize = true };
        private IVolumeTest measurement;

        public event ValuesChangedDelegate ValuesChanged = () => { };

        public VolumeTest()
        {
            foreach (int frequency in ProbeToneFrequencies)
                comboBoxFrequency.Items.Add(frequency + " Hz");

            LayoutPage("Put the probe in a cavity; its measured volume is shown.",
                ("Probe tone", comboBoxFrequency),
                ("Volume", labelVolume));
            comboBoxFrequency.SelectedIndexChanged += comboBoxFrequency_SelectedIndexChanged;
        }

        public void Activate(IGeneralHardware hardware)
        {
            measurement = Activate<IVolumeTest>(hardware);
            measurement.EarVolumeMeasurement += measurement_EarVolumeMeasurement;
            labelVolume.Text = string.Empty;
            comboBoxFrequency.SelectedIndex = -1;
            // A frequency not in the list gives IndexOf -1, which Math.Max turns into 0, that is
            // 226 Hz. Going to -1 first makes the change fire even if that index was already
            // selected.
            comboBoxFrequency.SelectedIndex = Math.Max(0, Array.IndexOf(ProbeToneFrequencies, measurement.Frequency));
        }

        public override void Deactivate()
        {
            if (measurement != null)
                measurement.EarVolumeMeasurement -= measurement_EarVolumeMeasurement;
            base.Deactivate();
        }

        public override string ToString()
        {
            return "Volume Test";
        }

        private void comboBoxFrequency_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The -1 comes from the reset in Activate.
            if (comboBoxFrequency.SelectedIndex < 0 || measurement == null)
                return;

            // Stopped before the frequency changes, then started again at the new tone.
            if (measurement.Running)
                measurement.Stop();
            measurement.Frequency = ProbeToneFrequencies[comboBoxFrequency.SelectedIndex];
            measurement.Start();
        }

        private void measurement_EarVolumeMeasurement(double earVolume, double frequency, ProbeStatus probeStatus)
        {
            // The frequency comes from the event rather than the list, so the label shows the
            // frequency the reading was taken at.
            OnUiThread(() => labelVolume.Text = earVolume.ToString("F2", CultureInfo.CurrentCulture) + " ml at "
                + frequency.ToString(CultureInfo.CurrentCulture) + " Hz (" + probeStatus + ")");
        }
    }
}
