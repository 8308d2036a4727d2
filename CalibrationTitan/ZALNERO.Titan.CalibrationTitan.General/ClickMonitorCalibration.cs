/*
 * Provides the click monitor calibration page. The user picks a signal, either the reference tone
 * or a click, and the page restarts the measurement with that signal. It then shows the stored
 * gain and calibration level and lets the user adjust the calibration value in 0.1 steps between 0
 * and 30. Activate must run before the signal combo box is used, because every handler works on
 * the measurement it obtains. Edits to the value are written back to the measurement and raise
 * ValuesChanged; live microphone gain feeds the meter, and out-of-range gain events show a message
 * box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Auxiliary.Calibration;
using ZALNERO.Common.GeneralHardware.Auxiliary.DataObjects;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.UI;
using ZALNERO.Common.UI.CalibrationUi;
using Seldavex.Titan.TitanPlatformCalibration;

namespace ZALNERO.Titan.CalibrationTitan.General
{
    public partial class ClickMonitorCalibration : CalibrationControl, ICalibrationControl
    {
        private IClickMonitorCalibration measurement;
        private readonly string calibrationLevelText;
        /// <summary>
        /// Set while code itself assigns adjustControlDamping.Value, so that
        /// adjustControlDamping_ValueChanged skips writing the value back to the measurement and
        /// skips raising ValuesChanged.
        /// </summary>
        private bool updating;
        private readonly string storedMicFormat;
        /// <summary>
        /// Starts with an empty handler, so ValuesChanged() can be invoked without a null check.
        /// </summary>
        public event ValuesChangedDelegate ValuesChanged = () => { };

        static ClickMonitorCalibration()
        {
			// Gives EnumWrapper<SignalType> the calibration UI resource manager, so the combo box
			// items show localized signal names.
			EnumWrapper<SignalType>.SetResourceManager(ZALNERO.Common.UI.CalibrationUi.Properties.Resources.ResourceManager);
        }

        public ClickMonitorCalibration()
        {
            // After any user change to the calibration value, shows the warning text with an
            // information icon. Activate clears both again.
            ValuesChanged += () =>
            {
                warningLabel.Text = Seldavex.Titan.TitanPlatformCalibration.Properties.Resources.MonitorClickWbtWarning;
                pictureBoxIcon.Image = SystemIcons.Information.ToBitmap();
            };
            InitializeComponent();
            // The label texts set in the designer serve as format strings, so they must be read
            // after InitializeComponent. They are later filled with the calibration level and the
            // gain.
            calibrationLevelText = labelCalibrationLevel.Text;
            storedMicFormat= labelStoredMic.Text;
            RegisterAutoSelectComboBoxes(adjustControlDamping, comboBoxSignal);
            // Item 0 is the reference tone, which Activate selects by default.
            comboBoxSignal.Items.Add(new EnumWrapper<SignalType>(SignalType.ReferenceTone));
            comboBoxSignal.Items.Add(new EnumWrapper<SignalType>(SignalType.Click));
        }

        public void Activate(IGeneralHardware hardware)
        {
            // Clears any warning left from an earlier session on this page.
            warningLabel.Text = string.Empty;
            pictureBoxIcon.Image = null;
            // The measurement must be assigned before the signal handler runs below, because that
            // handler calls Stop and Start on it.
            measurement = Activate<IClickMonitorCalibration>(hardware);
			hardware.GetInterface<IProbeShoulderBoxStatus>().ProbeShoulderBoxStatusChanged += Setup_ShoulderBoxStatusChanged;
            measurement.ProbeMichrophoneResult += measurement_ProbeMichrophoneResult;
            measurement.ProbeMichrophoneGainOutOfRange += measurement_ProbeMichrophoneGainOutOfRangeDelegate;
            adjustControlDamping.Select();
            // Setting SelectedIndex to its current value raises no event, so when index 0 is
            // already selected the handler is called directly to start the measurement.
            if (comboBoxSignal.SelectedIndex != 0)
            {
                comboBoxSignal.SelectedIndex = 0;
            }
            else
            {
                comboBoxSignal_SelectedIndexChanged(null, null);
            }
        }

        public override void Deactivate()
        {
			if (hardware != null)
			{
				hardware.GetInterface<IProbeShoulderBoxStatus>().ProbeShoulderBoxStatusChanged -= Setup_ShoulderBoxStatusChanged;
			}
            if (measurement != null)
            {
                measurement.ProbeMichrophoneGainOutOfRange -= measurement_ProbeMichrophoneGainOutOfRangeDelegate;
            }
            base.Deactivate();
        }

        public override string ToString()
        {
            return "Click Monitor Calibration";
        }

        /// <summary>
        /// Before the automatic combo box selection proceeds, stores a freshly calculated gain.
        /// This happens only while the gain button is enabled, which is only for non-reference
        /// signals.
        /// </summary>
        protected override void BeforeAutoSelectComboBox()
        {
            if (buttonCalculateGain.Enabled)
            {
                CalculateGain();
            }
        }

        private void Setup_ShoulderBoxStatusChanged(bool probeStatusOn, bool shoulderBoxStatusOn)
        {
			// Status events can arrive off the UI thread, so the call is re-posted with
			// BeginInvoke before any control is touched.
			if (InvokeRequired)
			{
				BeginInvoke(new ProbeShoulderBoxStatusChangedDelegate(Setup_ShoulderBoxStatusChanged), probeStatusOn, shoulderBoxStatusOn);
				return;
			}
			// The whole page is disabled while the probe is off. The shoulder box flag is not
			// used.
			Enabled = probeStatusOn;
        }

        private void comboBoxSignal_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxSignal.SelectedItem == null)
            {
                return;
            }
            SignalType signal = (SignalType)(EnumWrapper<SignalType>)comboBoxSignal.SelectedItem;
            // The running measurement is stopped before the signal changes and started again
            // afterwards with the new signal.
            measurement.Stop();
            measurement.Signal = signal;
            try
            {
                measurement.Start();
                labelStoredMic.Text=string.Format(storedMicFormat, measurement.Gain);
                // Guards the assignment so the value read from the device is not echoed back as a
                // user edit.
                updating = true;
                adjustControlDamping.Value = measurement.CalibrationValue;
                updating = false;
                labelCalibrationLevel.Text = string.Format(calibrationLevelText, measurement.CalibrationLevel);
                labelCalibrationLevel.Visible = signal == SignalType.ReferenceTone;
            }
            catch (ArgumentOutOfRangeException)
            {
                updating = false;
                // Clamps a device value outside the control's range. For example, a
                // CalibrationValue of 35 becomes 30 and -2 becomes 0. The measurement keeps its
                // own value, because updating suppresses the write-back.
                double min = adjustControlDamping.Minimum;
                double max = adjustControlDamping.Maximum;
                double value = measurement.CalibrationValue;
                if (value > max)
                {
                    value = max;
                }
                else if (value < min)
                {
                    value = min;
                }
                else
                {
                    // A value already within range means the exception came from elsewhere, so it
                    // is rethrown.
                    throw;
                }
                updating = true;
                adjustControlDamping.Value = value;
                updating = false;
                labelCalibrationLevel.Text = string.Format(calibrationLevelText, measurement.CalibrationLevel);
                labelCalibrationLevel.Visible = signal == SignalType.ReferenceTone;
            }
            // Gain calculation is offered only for the click signal, not the reference tone.
            buttonCalculateGain.Enabled = signal != SignalType.ReferenceTone;
        }

        private void adjustControlDamping_ValueChanged(object sender, EventArgs e)
        {
            if (updating)
            {
                return;
            }
            double newValue = adjustControlDamping.Value;
            // Changes of 0.0001 or less are ignored. For example, 12.30004 against a stored 12.3
            // neither writes nor raises ValuesChanged.
            if (Math.Abs(newValue - measurement.CalibrationValue) > 0.0001)
            {
                measurement.CalibrationValue = newValue;
                ValuesChanged();
            }
        }

        private void buttonCalculateGain_Click(object sender, EventArgs e)
        {
            CalculateGain();
        }

        private void measurement_ProbeMichrophoneResult(double gain)
        {
            meterControlMicLevel.Value = gain;
        }

        private static void measurement_ProbeMichrophoneGainOutOfRangeDelegate(ErrorRange errorRange, double limit)
        {
            // The resource text for the error direction is formatted with the limit reported by
            // the measurement.
            ZALNERO.Common.UI.MessageBox.Show(string.Format(GetMessage(errorRange), limit), ZALNERO.Common.UI.CalibrationUi.Properties.Resources.Warning);
        }

        private static string GetMessage(ErrorRange errorRange)
        {
            switch (errorRange)
            {
                case ErrorRange.ToLow:
                    return ZALNERO.Common.UI.CalibrationUi.Properties.Resources.WarningGainIsToLow;
                case ErrorRange.ToHigh:
                    return ZALNERO.Common.UI.CalibrationUi.Properties.Resources.WarningGainIsToHigh;
                // Any ErrorRange other than ToLow or ToHigh throws ArgumentException.
                default:
                    throw new ArgumentException();
            }
        }

        private void CalculateGain()
        {
            // After the measurement computes the new gain, the label is refreshed with that gain.
            measurement.CalculateGain();
            labelStoredMic.Text = string.Format(storedMicFormat, measurement.Gain);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
