/*
 * Shows one row per output the calibration setup supports, each with a drop-down of the transducer
 * types that output accepts and the one currently set. Activate fetches the setup from the
 * hardware, loads it and rebuilds the rows. In service mode the drop-downs are enabled, and a pick
 * is written into the setup, applied at once and announced through ValuesChanged. The updating
 * flag keeps the selections made while building the rows from being sent back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Common;
using ZALNERO.Common.UI.CalibrationUi;
using ComboBox = ZALNERO.Common.UI.ComboBox;
using Label = ZALNERO.Common.UI.Label;
using Panel = ZALNERO.Common.UI.Panel;

namespace Seldavex.Titan.TitanPlatformCalibration.General
{
    /// <summary>
    /// The transducer on each of the instrument's outputs: shown, and in service mode chosen from
    /// the transducers the output supports and sent to the instrument.
    /// </summary>
    public class TransducerSetup : CalibrationControl, ICalibrationControl
    {
        private readonly bool serviceMode;
        private readonly Panel panelOutputs = new Panel { Width = 420, Height = 240, AutoScroll = true };
        private ICalibrationSetup setup;
        private bool updating;

        public event ValuesChangedDelegate ValuesChanged = () => { };

        /// <summary>
        /// Creates the page; in <paramref name="serviceMode"/> the transducers can be changed.
        /// </summary>
        public TransducerSetup(bool serviceMode)
        {
            this.serviceMode = serviceMode;
            LayoutPage("The transducer connected to each output. The calibration values of the outputs belong to these transducers.",
                ("Outputs", panelOutputs));
        }

        public void Activate(IGeneralHardware hardware)
        {
            setup = Activate<ICalibrationSetup>(hardware);
            setup.Load();
            ShowOutputs();
        }

        public override string ToString()
        {
            return "Transducer Setup";
        }

        private void ShowOutputs()
        {
            updating = true;
            panelOutputs.SuspendLayout();
            // Clearing first lets each Activate rebuild the rows instead of adding to the old
            // ones.
            panelOutputs.Controls.Clear();

            int top = 0;
            foreach (OutputTransducer output in setup.SupportedOutputs)
            {
                // The output rides in Tag so the shared change handler knows which output to set.
                var comboBox = new ComboBox
                {
                    DropDownStyle = ComboBoxStyle.DropDownList,
                    Left = 180,
                    Top = top,
                    Width = 220,
                    Tag = output,
                    Enabled = serviceMode,
                };
                foreach (TransducerType transducerType in setup.GetSupportedTransducerTypes(output))
                    comboBox.Items.Add(transducerType);

                // An output the setup has no entry for, signalled by KeyNotFoundException, shows
                // as Unknown.
                TransducerType current;
                try
                {
                    current = setup[output];
                }
                catch (KeyNotFoundException)
                {
                    current = TransducerType.Unknown;
                }
                // A current type missing from the supported list is added so it can still be
                // selected and shown, such as Unknown above.
                if (!comboBox.Items.Contains(current))
                    comboBox.Items.Add(current);
                comboBox.SelectedItem = current;
                comboBox.SelectedIndexChanged += comboBoxTransducer_SelectedIndexChanged;

                panelOutputs.Controls.Add(new Label { Text = output.ToString(), Left = 0, Top = top + 3, AutoSize = true });
                panelOutputs.Controls.Add(comboBox);
                // Rows sit 30 pixels apart and each label 3 lower to line up with its box: the
                // third row's box is at 60, its label at 63.
                top += 30;
            }

            panelOutputs.ResumeLayout();
            updating = false;
        }

        private void comboBoxTransducer_SelectedIndexChanged(object sender, EventArgs e)
        {
            var comboBox = (ComboBox)sender;
            if (updating || comboBox.SelectedItem == null)
                return;

            setup[(OutputTransducer)comboBox.Tag] = (TransducerType)comboBox.SelectedItem;
            setup.Apply();
            ValuesChanged();
        }
    }
}
