/*
 * A calibration page that plays a pure tone on the instrument at a frequency picked from a fixed
 * list. Activate gets the tone through the base class's Activate<T>, moves the combo box to the
 * tone's current frequency and shows whether it runs. After that, each change of the combo box
 * writes the new frequency to the tone, and the button starts or stops it. Deactivate stops a
 * running tone on a connected instrument before the base class lets go of the instrument.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;

namespace ZALNERO.Common.UI.CalibrationUi.Test
{
    /// <summary>
    /// The pure tone test: the instrument plays a pure tone of the chosen frequency until it is
    /// stopped.
    /// </summary>
    public class PuretoneTest : CalibrationControl, ICalibrationControl
    {
        /// <summary>
        /// Items are added in this order, so a combo box index is also an index into this array.
        /// </summary>
        private static readonly int[] Frequencies = { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };

        private readonly ComboBox comboBoxFrequency = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly Button buttonPlay = new Button { Text = "Play", Width = 140, Height = 28 };
        private readonly Label labelStatus = new Label { AutoSize = true };
        private IPuretoneTest puretoneTest;

        public event ValuesChangedDelegate ValuesChanged = () => { };

        public PuretoneTest()
        {
            foreach (int frequency in Frequencies)
                comboBoxFrequency.Items.Add(frequency + " Hz");

            LayoutPage("Plays a pure tone on the output; listen for a clean tone.",
                ("Frequency", comboBoxFrequency),
                (null, buttonPlay),
                ("Status", labelStatus));
            // Handlers are attached after the items are filled. Until Activate sets puretoneTest,
            // the frequency handler returns at once.
            comboBoxFrequency.SelectedIndexChanged += comboBoxFrequency_SelectedIndexChanged;
            buttonPlay.Click += buttonPlay_Click;
        }

        public void Activate(IGeneralHardware hardware)
        {
            puretoneTest = Activate<IPuretoneTest>(hardware);
            // A frequency not in the list gives IndexOf -1, so the first entry (125 Hz) is
            // selected. When the index changes, SelectedIndexChanged writes that frequency back to
            // the tone.
            comboBoxFrequency.SelectedIndex = Math.Max(0, Array.IndexOf(Frequencies, puretoneTest.Frequency));
            ShowStatus();
        }

        public override void Deactivate()
        {
            if (puretoneTest != null && puretoneTest.IsRunning() && hardware != null && hardware.Connected)
                puretoneTest.Stop();
            base.Deactivate();
        }

        public override string ToString()
        {
            return "Pure Tone Test";
        }

        private void comboBoxFrequency_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns before activation, or when no item is selected.
            if (puretoneTest == null || comboBoxFrequency.SelectedIndex < 0)
                return;

            puretoneTest.Frequency = Frequencies[comboBoxFrequency.SelectedIndex];
        }

        private void buttonPlay_Click(object sender, EventArgs e)
        {
            // The tone's own IsRunning decides, not the button text. ShowStatus then brings the
            // text and label in line with it.
            if (puretoneTest.IsRunning())
                puretoneTest.Stop();
            else
                puretoneTest.Start();
            ShowStatus();
        }

        private void ShowStatus()
        {
            bool running = puretoneTest.IsRunning();
            buttonPlay.Text = running ? "Stop" : "Play";
            labelStatus.Text = running ? "Playing" : "Stopped";
        }
    }
}
