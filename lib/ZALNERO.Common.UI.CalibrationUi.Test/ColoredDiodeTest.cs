/*
 * Lets a tester drive a colored diode of the instrument. On activation, the diode and color lists
 * are filled from the instrument's ILedControl, and the Set button sends the chosen diode, state
 * and color code to it. The state list is fixed from LedState at construction, while diodes and
 * colors are reread on each activation. On deactivation, if the instrument is still connected,
 * each listed diode is set to Off with black. The override runs this loop before calling
 * base.Deactivate, which clears the hardware it checks.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;

namespace ZALNERO.Common.UI.CalibrationUi.Test
{
    /// <summary>
    /// The diode test: sets a colored diode of the instrument to a state and color, to see that
    /// it shows them; the diodes are switched off when the page is left.
    /// </summary>
    public class ColoredDiodeTest : CalibrationControl, ICalibrationControl
    {
        private readonly ComboBox comboBoxDiode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly ComboBox comboBoxColor = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly ComboBox comboBoxState = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly Button buttonSet = new Button { Text = "Set diode", Width = 140, Height = 28 };
        private ILedControl ledControl;

        public event ValuesChangedDelegate ValuesChanged = () => { };

        public ColoredDiodeTest()
        {
            foreach (LedState state in Enum.GetValues(typeof(LedState)))
                comboBoxState.Items.Add(state);
            comboBoxState.SelectedIndex = 0;

            LayoutPage("Set a diode and check that it shows the state and color.",
                ("Diode", comboBoxDiode),
                ("Color", comboBoxColor),
                ("State", comboBoxState),
                (null, buttonSet));
            buttonSet.Click += buttonSet_Click;
        }

        public void Activate(IGeneralHardware hardware)
        {
            ledControl = Activate<ILedControl>(hardware);

            // Clears before refilling, so a second activation does not list the previous
            // instrument's diodes as well.
            comboBoxDiode.Items.Clear();
            foreach (int index in ledControl.ColoredDiodeIndexes)
                comboBoxDiode.Items.Add(index);
            comboBoxColor.Items.Clear();
            foreach (int color in ledControl.SupportedColors)
                comboBoxColor.Items.Add(new ColorItem(color));
            // An instrument with no diodes or no colors leaves a list empty. The button is then
            // disabled below, so the click handler never casts a missing selection.
            if (comboBoxDiode.Items.Count > 0)
                comboBoxDiode.SelectedIndex = 0;
            if (comboBoxColor.Items.Count > 0)
                comboBoxColor.SelectedIndex = 0;

            buttonSet.Enabled = comboBoxDiode.Items.Count > 0 && comboBoxColor.Items.Count > 0;
        }

        public override void Deactivate()
        {
            if (ledControl != null && hardware != null && hardware.Connected)
            {
                // Goes through the diodes already listed rather than asking the instrument again.
                foreach (int index in comboBoxDiode.Items)
                    ledControl.SetSingleColoredDiode(index, LedState.Off, Color.Black.ToArgb());
            }
            base.Deactivate();
        }

        public override string ToString()
        {
            return "Diode Test";
        }

        private void buttonSet_Click(object sender, EventArgs e)
        {
            ledControl.SetSingleColoredDiode((int)comboBoxDiode.SelectedItem, (LedState)comboBoxState.SelectedItem, ((ColorItem)comboBoxColor.SelectedItem).Code);
        }

        /// <summary>
        /// A color in the list: its ARGB code, shown by its name.
        /// </summary>
        private sealed class ColorItem
        {
            public ColorItem(int code)
            {
                Code = code;
            }

            public int Code { get; }

            public override string ToString()
            {
                // Finds the first non-system known color with the same ARGB value; for example,
                // FFFF0000 gives Red. If none matches, FirstOrDefault yields the empty Color, and
                // the code is shown as eight hex digits.
                Color named = Enum.GetValues(typeof(KnownColor)).Cast<KnownColor>().Select(Color.FromKnownColor)
                    .FirstOrDefault(color => !color.IsSystemColor && color.ToArgb() == Code);
                return named.IsEmpty ? Code.ToString("X8") : named.Name;
            }
        }
    }
}
