/*
 * Drives an IOutputCalibration from a page with two drop-down lists and three adjust controls.
 * Activate fills the channel list, selects the instrument's current channel and level, starts the
 * measurement and shows the channel's offset, gain and distortion. After that, every user change
 * goes straight to the measurement. A channel change also reloads the shown values, a level change
 * only sets the level, and each adjust change passes through Send, which then raises
 * ValuesChanged. While the updating flag is set the page is changing its own controls, and those
 * changes are not sent back to the instrument.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.HardwareCalibration;

namespace ZALNERO.Common.UI.CalibrationUi.Hardware
{
    /// <summary>
    /// The output calibration: while the instrument plays on an output channel, the offset, gain
    /// and distortion of the channel are adjusted until the channel's measuring point shows the
    /// calibration voltage. Each change goes to the instrument at once.
    /// </summary>
    public class OutputCalibration2 : CalibrationControl, ICalibrationControl
    {
        /// <summary>
        /// Item i of the level list stands for Levels[i]; index 0 is "0 dB" and index 1 is "-20
        /// dB".
        /// </summary>
        private static readonly int[] Levels = { 0, -20 };

        private readonly ComboBox comboBoxChannel = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly ComboBox comboBoxLevel = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly AdjustControl adjustOffset = new AdjustControl { Minimum = 0, Maximum = 8191, StepSize = 1, LargeStep = 50 };
        private readonly AdjustControl adjustGain = new AdjustControl { Minimum = -20, Maximum = 20, StepSize = 0.01, LargeStep = 0.1 };
        private readonly AdjustControl adjustThd = new AdjustControl { Minimum = 0, Maximum = 4096, StepSize = 1, LargeStep = 50 };
        private readonly InstructionsControl instructions;
        private IOutputCalibration measurement;
        /// <summary>
        /// True while the page sets controls itself; the change handlers and Send return early
        /// while it is set.
        /// </summary>
        private bool updating;

        public event ValuesChangedDelegate ValuesChanged = () => { };

        public OutputCalibration2()
        {
            foreach (int level in Levels)
                comboBoxLevel.Items.Add(level + " dB");

            instructions = LayoutPage(string.Empty,
                ("Output channel", comboBoxChannel),
                ("Level", comboBoxLevel),
                ("Offset", adjustOffset),
                ("Gain", adjustGain),
                ("Distortion (THD)", adjustThd));

            comboBoxChannel.SelectedIndexChanged += comboBoxChannel_SelectedIndexChanged;
            comboBoxLevel.SelectedIndexChanged += comboBoxLevel_SelectedIndexChanged;
            // Offset and distortion are sent as short and gain as float; a gain of 1.25 is sent as
            // 1.25f.
            adjustOffset.ValueChanged += (sender, e) => Send(() => measurement.Offset = (short)adjustOffset.Value);
            adjustGain.ValueChanged += (sender, e) => Send(() => measurement.Gain = (float)adjustGain.Value);
            adjustThd.ValueChanged += (sender, e) => Send(() => measurement.Thd = (short)adjustThd.Value);
        }

        public void Activate(IGeneralHardware hardware)
        {
            measurement = Activate<IOutputCalibration>(hardware);

            updating = true;
            comboBoxChannel.Items.Clear();
            for (int channel = 0; channel < measurement.ChannelCount; channel++)
                comboBoxChannel.Items.Add(ChannelName(channel));
            // A channel past the list is shown as the last one: channel 3 with two channels
            // selects index 1. With no channels this is -1, which clears the selection.
            comboBoxChannel.SelectedIndex = Math.Min(measurement.Channel, comboBoxChannel.Items.Count - 1);
            // A level that is not in Levels gives IndexOf -1, so 0 dB is shown. The instrument's
            // level is not changed, because updating is still true.
            comboBoxLevel.SelectedIndex = Math.Max(0, Array.IndexOf(Levels, measurement.Level));
            updating = false;

            measurement.Start();
            ShowValues();
        }

        public override string ToString()
        {
            return "Output Calibration";
        }

        private static string ChannelName(int channel)
        {
            string[] measuringPoints = HardwareNames.OutputMps;
            // Falls back to a one-based name when OutputMps is null or too short: channel 2 with
            // two names becomes "Channel 3".
            if (measuringPoints != null && channel < measuringPoints.Length)
                return measuringPoints[channel];

            return "Channel " + (channel + 1);
        }

        /// <summary>
        /// Shows the values the instrument holds for the channel.
        /// </summary>
        private void ShowValues()
        {
            // Keeps the three ValueChanged handlers from sending these shown values straight back
            // through Send.
            updating = true;
            adjustOffset.Value = Clamp(adjustOffset, measurement.Offset);
            adjustGain.Value = Clamp(adjustGain, measurement.Gain);
            adjustThd.Value = Clamp(adjustThd, measurement.Thd);
            updating = false;

            instructions.Text = "Measure the output at " + ChannelName(measurement.Channel)
                + " and adjust offset, gain and distortion until it shows " + HardwareNames.OutputVoltage + " V.";
        }

        private void comboBoxChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 after the list is cleared or when there are no channels.
            if (updating || comboBoxChannel.SelectedIndex < 0)
                return;

            measurement.Channel = comboBoxChannel.SelectedIndex;
            // After switching channels, the controls are refreshed from the new channel's stored
            // values.
            ShowValues();
        }

        private void comboBoxLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (updating || comboBoxLevel.SelectedIndex < 0)
                return;

            // Setting the level does not reload the offset, gain or distortion.
            measurement.Level = Levels[comboBoxLevel.SelectedIndex];
        }

        /// <summary>
        /// Sends a changed value to the instrument, unless the page is only showing values.
        /// </summary>
        private void Send(Action send)
        {
            // The measurement is null until Activate has run, so adjust changes made before then
            // are dropped.
            if (updating || measurement == null)
                return;

            send();
            ValuesChanged();
        }
    }
}
