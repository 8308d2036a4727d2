using System;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;

namespace ZALNERO.Common.UI.CalibrationUi.Test
{
    /// <summary>
    /// The diode test: sets a colored diode of the instrument to a state and color, sets the
    /// diodes' intensity, and clears them.
    /// </summary>
    public class ColoredDiodeTest : CalibrationControl, ICalibrationControl
    {
        private readonly ComboBox comboBoxDiode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly ComboBox comboBoxColor = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly ComboBox comboBoxState = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly AdjustControl adjustIntensity = new AdjustControl { Minimum = 0, Maximum = 100, StepSize = 1, LargeStep = 10 };
        private readonly Button buttonSet = new Button { Text = "Set diode", Width = 140, Height = 28 };
        private readonly Button buttonClear = new Button { Text = "Clear all", Width = 140, Height = 28 };
        private ILedControl ledControl;
        private bool updating;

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
                (null, buttonSet),
                ("Intensity", adjustIntensity),
                (null, buttonClear));
            buttonSet.Click += buttonSet_Click;
            buttonClear.Click += (sender, e) => ledControl.Clear();
            adjustIntensity.ValueChanged += (sender, e) =>
            {
                if (!updating)
                    ledControl.Intensity = (short)adjustIntensity.Value;
            };
        }

        public void Activate(IGeneralHardware hardware)
        {
            ledControl = Activate<ILedControl>(hardware);

            updating = true;
            comboBoxDiode.Items.Clear();
            foreach (int index in ledControl.ColoredDiodeIndexes)
                comboBoxDiode.Items.Add(index);
            comboBoxColor.Items.Clear();
            foreach (int color in ledControl.SupportedColors)
                comboBoxColor.Items.Add(color);
            if (comboBoxDiode.Items.Count > 0)
                comboBoxDiode.SelectedIndex = 0;
            if (comboBoxColor.Items.Count > 0)
                comboBoxColor.SelectedIndex = 0;
            adjustIntensity.Value = Clamp(adjustIntensity, ledControl.Intensity);
            updating = false;

            buttonSet.Enabled = comboBoxDiode.Items.Count > 0 && comboBoxColor.Items.Count > 0;
        }

        public override void Deactivate()
        {
            if (ledControl != null && hardware != null && hardware.Connected)
                ledControl.Clear();
            base.Deactivate();
        }

        public override string ToString()
        {
            return "Diode Test";
        }

        private void buttonSet_Click(object sender, EventArgs e)
        {
            ledControl.SetSingleColoredDiode((int)comboBoxDiode.SelectedItem, (LedState)comboBoxState.SelectedItem, (int)comboBoxColor.SelectedItem);
        }
    }
}
