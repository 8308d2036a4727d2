/*
 * Builds a page that lists every value of the instrument's IHardwareSetup as a label and a text
 * box, and in service mode writes edited values back. Activate gets the setup from the hardware,
 * loads it and builds the rows. The write button parses each changed text box to the type that
 * ValueTypes gives for its key and assigns it through the setup indexer. It then saves, reloads
 * and rebuilds the rows. Format and Parse are the two directions of one text form, so a value left
 * untouched compares equal and is not written again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;

namespace ZALNERO.Common.UI.CalibrationUi.Hardware
{
    /// <summary>
    /// The instrument's setup values (language, power times, printer, versions ...): shown, and in
    /// service mode changed and written to the instrument.
    /// </summary>
    public class HardwareService : CalibrationControl, ICalibrationControl
    {
        /// <summary>
        /// Decides both whether the write button is visible and whether the text boxes accept
        /// edits.
        /// </summary>
        private readonly bool serviceMode;
        private readonly Panel panelValues = new Panel { Width = 420, Height = 420, AutoScroll = true };
        private readonly Button buttonWrite = new Button { Text = "Write to instrument", Width = 160, Height = 28 };
        /// <summary>
        /// The text box of each setup value, keyed by the value's name; ShowValues fills it and the
        /// write button reads it back.
        /// </summary>
        private readonly Dictionary<string, TextBox> textBoxes = new Dictionary<string, TextBox>();
        private IHardwareSetup setup;

        public event ValuesChangedDelegate ValuesChanged = () => { };

        /// <summary>
        /// Creates the page; in <paramref name="serviceMode"/> the values can be changed.
        /// </summary>
        public HardwareService(bool serviceMode)
        {
            this.serviceMode = serviceMode;
            buttonWrite.Visible = serviceMode;
            buttonWrite.Click += buttonWrite_Click;
            LayoutPage(null, ("Setup", panelValues), (null, buttonWrite));
        }

        public void Activate(IGeneralHardware hardware)
        {
            setup = Activate<IHardwareSetup>(hardware);
            // Load runs before ShowValues because ShowValues reads each value through the setup
            // indexer.
            setup.Load();
            ShowValues();
        }

        public override string ToString()
        {
            return "Hardware Service";
        }

        private void ShowValues()
        {
            panelValues.SuspendLayout();
            // The rows are rebuilt from scratch on every call, and the dictionary is cleared with
            // them so it never holds boxes that are no longer shown.
            panelValues.Controls.Clear();
            textBoxes.Clear();

            int top = 0;
            foreach (KeyValuePair<string, Type> value in setup.ValueTypes)
            {
                // Each row is 28 pixels high; the label sits 3 pixels lower than its text box.
                var label = new Label { Text = value.Key, Left = 0, Top = top + 3, AutoSize = true };
                var textBox = new TextBox
                {
                    Left = 180,
                    Top = top,
                    Width = 220,
                    Text = Format(setup[value.Key]),
                    ReadOnly = !serviceMode,
                };
                panelValues.Controls.Add(label);
                panelValues.Controls.Add(textBox);
                // Dictionary.Add throws ArgumentException if ValueTypes yields the same key twice.
                textBoxes.Add(value.Key, textBox);
                top += 28;
            }
            panelValues.ResumeLayout();
        }

        private void buttonWrite_Click(object sender, EventArgs e)
        {
            foreach (KeyValuePair<string, Type> value in setup.ValueTypes)
            {
                string text = textBoxes[value.Key].Text;
                // Skips values whose text still equals the formatted current value, so only edited
                // values are parsed and assigned.
                if (text == Format(setup[value.Key]))
                    continue;

                try
                {
                    setup[value.Key] = Parse(text, value.Value);
                }
                catch (Exception exception) when (exception is FormatException || exception is OverflowException
                    || exception is ArgumentException || exception is NotSupportedException)
                {
                    // Parsing stops at the first bad value and Save is not called; values assigned
                    // earlier in this loop stay set on the setup object.
                    MessageBox.Show(value.Key + ": " + exception.Message, ToString());
                    return;
                }
            }

            // Reloading and rebuilding after Save makes the page show what the setup holds after
            // the write, not what was typed.
            setup.Save();
            setup.Load();
            ShowValues();
        }

        /// <summary>
        /// A byte array shows as hexadecimal bytes separated by colons, a date in the current
        /// culture, anything else by its text.
        /// </summary>
        private static string Format(object value)
        {
            switch (value)
            {
                case null:
                    return string.Empty;
                case byte[] bytes:
                    // For example, bytes 0x0A and 0xFF show as "0A:FF".
                    return string.Join(":", bytes.Select(part => part.ToString("X2", CultureInfo.InvariantCulture)));
                case IFormattable formattable:
                    // Current culture here matches the culture Parse uses, so numbers and dates
                    // round-trip between the two methods.
                    return formattable.ToString(null, CultureInfo.CurrentCulture);
                default:
                    return value.ToString();
            }
        }

        private static object Parse(string text, Type type)
        {
            if (type == typeof(byte[]))
                return text.Split(':').Select(part => byte.Parse(part, NumberStyles.HexNumber, CultureInfo.InvariantCulture)).ToArray();
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.CurrentCulture);

            return Convert.ChangeType(text, type, CultureInfo.CurrentCulture);
        }
    }
}
