/*
 * Lets the user check the instrument's Bluetooth setup and clear its pairings, with the outcome in
 * a status label; in service mode it also sets the module's baud rate from a fixed list and sends
 * typed commands, appending what the module's buffer returns to an answer box. Activate fetches
 * the Bluetooth setup from the hardware and every handler acts on it, so the controls work only
 * after Activate. The updating flag stops the rate shown on activation from being written back to
 * the module.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.UI.CalibrationUi;
using Button = ZALNERO.Common.UI.Button;
using ComboBox = ZALNERO.Common.UI.ComboBox;
using Label = ZALNERO.Common.UI.Label;
using TextBox = ZALNERO.Common.UI.TextBox;

namespace Seldavex.Titan.TitanPlatformCalibration.Miscellaneous
{
    /// <summary>
    /// The instrument's Bluetooth module: its setup is tested and its pairings cleared; in service
    /// mode the module's baud rate is set and commands are sent to it, with its answer shown.
    /// </summary>
    public class BlueToothSettings : CalibrationControl, ICalibrationControl
    {
        /// <summary>
        /// The items are boxed ints, so the rate read from the module matches an entry by value and
        /// a selection casts straight back to int.
        /// </summary>
        private static readonly int[] BaudRates = { 9600, 19200, 38400, 57600, 115200 };

        private readonly bool serviceMode;
        private readonly Button buttonTest = new Button { Text = "Test setup", Width = 140, Height = 28 };
        private readonly Button buttonClearPairing = new Button { Text = "Clear pairing", Width = 140, Height = 28 };
        private readonly ComboBox comboBoxBaudRate = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly TextBox textBoxCommand = new TextBox { Width = 220 };
        private readonly Button buttonSend = new Button { Text = "Send", Width = 140, Height = 28 };
        private readonly TextBox textBoxAnswer = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Width = 320, Height = 120 };
        private readonly Label labelStatus = new Label { AutoSize = true };
        private IBluetoothSetup bluetoothSetup;
        private bool updating;

        public event ValuesChangedDelegate ValuesChanged = () => { };

        /// <summary>
        /// Creates the page; <paramref name="serviceMode"/> adds the baud rate and the module
        /// commands.
        /// </summary>
        public BlueToothSettings(bool serviceMode)
        {
            this.serviceMode = serviceMode;
            foreach (int baudRate in BaudRates)
                comboBoxBaudRate.Items.Add(baudRate);

            // Outside service mode the rate, command and answer controls stay off the page, though
            // their handlers are still attached.
            if (serviceMode)
            {
                LayoutPage(null,
                    (null, buttonTest),
                    (null, buttonClearPairing),
                    ("Status", labelStatus),
                    ("Baud rate", comboBoxBaudRate),
                    ("Command", textBoxCommand),
                    (null, buttonSend),
                    ("Answer", textBoxAnswer));
            }
            else
            {
                LayoutPage(null,
                    (null, buttonTest),
                    (null, buttonClearPairing),
                    ("Status", labelStatus));
            }

            // TestSetup's true or false becomes one of two status texts.
            buttonTest.Click += (sender, e) => labelStatus.Text = bluetoothSetup.TestSetup() ? "The Bluetooth setup works." : "The Bluetooth setup fails.";
            buttonClearPairing.Click += (sender, e) =>
            {
                bluetoothSetup.ClearPairing();
                labelStatus.Text = "Pairing cleared.";
            };
            comboBoxBaudRate.SelectedIndexChanged += (sender, e) =>
            {
                // A rate picked by the user is written to the module at once; a null selection is
                // ignored.
                if (!updating && comboBoxBaudRate.SelectedItem != null)
                    bluetoothSetup.BaudRate = (int)comboBoxBaudRate.SelectedItem;
            };
            buttonSend.Click += buttonSend_Click;
        }

        public void Activate(IGeneralHardware hardware)
        {
            bluetoothSetup = Activate<IBluetoothSetup>(hardware);
            // Status and answer text from an earlier activation are cleared.
            labelStatus.Text = string.Empty;
            textBoxAnswer.Clear();

            if (serviceMode)
            {
                updating = true;
                comboBoxBaudRate.SelectedItem = bluetoothSetup.BaudRate;
                updating = false;
            }
        }

        public override string ToString()
        {
            return "Bluetooth Settings";
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            // One command, one read: the buffer is read right after sending, and each answer goes
            // on its own line below the earlier ones.
            bluetoothSetup.SendCommand(textBoxCommand.Text);
            textBoxAnswer.AppendText(bluetoothSetup.ReadBuffer() + Environment.NewLine);
        }
    }
}
