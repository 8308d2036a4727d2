/*
 * Lets the user step through an ABRIS instrument's outputs and the calibration points of each
 * output's transducer, adjusting a calibration value for each point. Activate fetches the
 * measurement, setup and standard interfaces and fills the output list. Choosing an output refills
 * the point list through CalibrationPoints. Choosing a point stops the measurement, loads that
 * point's output, signal, frequency and default level, and starts it again. Changes in the adjust
 * control go straight to the measurement's calibration value, and the shared updating flag keeps
 * values the code copies into the controls from being sent back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.ABRIS.Calibration;

namespace ZALNERO.Common.UI.CalibrationUi.Abris
{
    /// <summary>
    /// The ABRIS transducer calibration: for each output and each calibration point of its
    /// transducer (signal and frequency, from the ABRIS standard) the instrument plays the
    /// calibration level and the calibration value is adjusted until the coupler reads it. Enter
    /// steps on to the next point.
    /// </summary>
    public class TransducerCalibration : CalibrationControl, ICalibrationControl
    {
        private readonly ComboBox comboBoxOutput = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly ComboBox comboBoxPoint = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly AdjustControl adjustValue = new AdjustControl { StepSize = 0.1, LargeStep = 1 };
        private readonly Label labelLevel = new Label { AutoSize = true };
        private ITransducerCalibration measurement;
        private IAbrisSetup setup;
        private IAbrisStandard standard;
        /// <summary>
        /// True while the code itself fills or sets controls; the change handlers then return at
        /// once, so a list rebuild or a value read from the instrument is neither written back nor
        /// reported as a change.
        /// </summary>
        private bool updating;

        public event ValuesChangedDelegate ValuesChanged = () => { };

        public TransducerCalibration()
        {
            LayoutPage("Put the transducer on the coupler. Adjust the calibration value until the sound level meter reads the calibration level; Enter goes to the next point.",
                ("Output", comboBoxOutput),
                ("Signal and frequency", comboBoxPoint),
                ("Calibration level", labelLevel),
                ("Calibration value", adjustValue));
            RegisterAutoSelectComboBoxes(adjustValue, comboBoxOutput, comboBoxPoint);

            comboBoxOutput.SelectedIndexChanged += comboBoxOutput_SelectedIndexChanged;
            comboBoxPoint.SelectedIndexChanged += comboBoxPoint_SelectedIndexChanged;
            adjustValue.ValueChanged += adjustValue_ValueChanged;
        }

        public void Activate(IGeneralHardware hardware)
        {
            measurement = Activate<ITransducerCalibration>(hardware);
            setup = hardware.GetInterface<IAbrisSetup>();
            standard = hardware.GetInterface<IAbrisStandard>();
            adjustValue.Minimum = measurement.MinCalibrationValue;
            adjustValue.Maximum = measurement.MaxCalibrationValue;

            updating = true;
            comboBoxOutput.Items.Clear();
            // Only outputs other than None whose transducer has at least one calibration point are
            // listed, so setup[output] is known to succeed for every listed output; the point
            // handler relies on this.
            foreach (OutputTransducer output in Enum.GetValues(typeof(OutputTransducer)).Cast<OutputTransducer>().Where(output => output != OutputTransducer.None && HasCalibrationPoints(output)))
                comboBoxOutput.Items.Add(output);
            updating = false;

            // An instrument with no such output can't be calibrated on this page, so Activate
            // throws instead of showing empty lists.
            if (comboBoxOutput.Items.Count == 0)
                throw new NotSupportedException("No ABRIS output has a transducer to calibrate.");

            // Going through -1 makes the index really change even when it was already 0 from an
            // earlier activation, so the output handler runs and rebuilds the points; at -1 that
            // handler returns because nothing is selected.
            comboBoxOutput.SelectedIndex = -1;
            comboBoxOutput.SelectedIndex = 0;
        }

        public override string ToString()
        {
            return "Transducer Calibration";
        }

        private bool HasCalibrationPoints(OutputTransducer output)
        {
            return CalibrationPoints(output).Any();
        }

        /// <summary>
        /// The calibration points of the transducer on <paramref name="output"/>; none when the
        /// output has no known transducer.
        /// </summary>
        private IEnumerable<CalibrationInfo> CalibrationPoints(OutputTransducer output)
        {
            TransducerType transducerType;
            // An output the setup has no entry for throws KeyNotFoundException and yields no
            // points instead of failing.
            try
            {
                transducerType = setup[output];
            }
            catch (KeyNotFoundException)
            {
                return Enumerable.Empty<CalibrationInfo>();
            }

            // Undefined and Unknown transducers, and a null answer from the standard, also give an
            // empty sequence, so callers never receive null.
            if (transducerType == TransducerType.Undefined || transducerType == TransducerType.Unknown)
                return Enumerable.Empty<CalibrationInfo>();

            return standard.GetCalibrationInfos(transducerType, output) ?? Enumerable.Empty<CalibrationInfo>();
        }

        private void comboBoxOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (updating || comboBoxOutput.SelectedItem == null)
                return;

            // Selecting the first new point starts its measurement; an output without points
            // leaves nothing selected, and the measurement keeps its old settings.
            comboBoxPoint.Items.Clear();
            foreach (CalibrationInfo info in CalibrationPoints((OutputTransducer)comboBoxOutput.SelectedItem))
                comboBoxPoint.Items.Add(new Point(info));
            if (comboBoxPoint.Items.Count > 0)
                comboBoxPoint.SelectedIndex = 0;
        }

        private void comboBoxPoint_SelectedIndexChanged(object sender, EventArgs e)
        {
            var point = comboBoxPoint.SelectedItem as Point;
            if (point == null)
                return;

            // The measurement is stopped before output, signal, frequency and level change, and is
            // started only after all four are set.
            if (measurement.Running)
                measurement.Stop();
            var output = (OutputTransducer)comboBoxOutput.SelectedItem;
            measurement.Output = output;
            measurement.Signal = point.Info.Signal;
            measurement.Frequency = point.Info.Frequency;
            // setup[output] can't throw here, because only outputs whose transducer lookup
            // succeeded were added to the list.
            measurement.CalibrationLevel = standard.GetDefaultCalibrationLevel(setup[output], output, point.Info.Signal, point.Info.Frequency);
            measurement.Start();

            // The instrument's current value is shown under the updating flag, so the adjust
            // handler neither writes it back nor raises ValuesChanged.
            updating = true;
            adjustValue.Value = Clamp(adjustValue, measurement.CalibrationValue);
            updating = false;
            // One decimal in the current culture, e.g. a level of 70 shows as 70.0 dB.
            labelLevel.Text = measurement.CalibrationLevel.ToString("F1", CultureInfo.CurrentCulture) + " dB";
        }

        private void adjustValue_ValueChanged(object sender, EventArgs e)
        {
            if (updating || measurement == null)
                return;

            // Each change the user makes goes to the instrument at once, and then ValuesChanged
            // tells the host.
            measurement.CalibrationValue = adjustValue.Value;
            ValuesChanged();
        }

        /// <summary>
        /// A calibration point in the list: its signal and frequency.
        /// </summary>
        private sealed class Point
        {
            public Point(CalibrationInfo info)
            {
                Info = info;
            }

            public CalibrationInfo Info { get; }

            public override string ToString()
            {
                // A frequency of 0 shows only the signal; a point at 1000 Hz shows the signal
                // followed by " 1000 Hz".
                return Info.Frequency == 0 ? Info.Signal.ToString() : Info.Signal + " " + Info.Frequency + " Hz";
            }
        }
    }
}
