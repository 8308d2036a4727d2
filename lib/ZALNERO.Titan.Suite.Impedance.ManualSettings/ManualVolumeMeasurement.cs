/*
 * Lets the tester pick a probe pressure on a slider and run the logic singleton's shared manual
 * volume measurement, showing each volume it reports. The slider follows the chosen test. Setting
 * CurrentIndex loads a reflex test's pressure onto the slider, and every slider move sends the
 * pressure to the measurement and writes it back into that test's settings. The button toggles the
 * measurement, but its text returns to Start only when the measurement reports that it has
 * stopped. Volume and stop events are moved onto the UI thread, and Dispose detaches them from the
 * singleton.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using Resources = ImpCommon.Properties.Resources;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    /// <summary>
    /// The ear canal measurement of a manual reflex, decay or latency panel: it measures the
    /// volume at the chosen pressure while the tester wants (the instrument's manual volume
    /// measurement), and the chosen pressure is the one the test then runs at.
    /// </summary>
    public class ManualVolumeMeasurement : ZALNERO.Common.UI.IaUserControl
    {
        private readonly TrackBar pressureBar;
        private readonly Label pressureLabel;
        private readonly Label volumeLabel;
        private readonly Button measureButton;
        /// <summary>
        /// Probe tone in Hz sent to the measurement on each start; it stays 226 until
        /// ProbeFrequency is set.
        /// </summary>
        private int probeFrequency = 226;
        /// <summary>
        /// The test whose settings the slider reads and writes; -1 until CurrentIndex is set.
        /// </summary>
        private int currentIndex = -1;

        public ManualVolumeMeasurement()
        {
            BackColor = Color.Transparent;
            // Two columns by three rows: the pressure text and the slider each take a full row,
            // and the volume text and the button share the last one.
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3, BackColor = Color.Transparent };
            pressureLabel = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
            // The slider runs from -600 to 300 daPa in steps of 10, so a stored test pressure
            // outside that range is clamped when it is loaded.
            pressureBar = new TrackBar { Minimum = -600, Maximum = 300, SmallChange = 10, LargeChange = 50, TickFrequency = 100, Dock = DockStyle.Fill };
            volumeLabel = new Label { AutoSize = true, Anchor = AnchorStyles.Left, Text = Resources.StringVolume + ": -" };
            measureButton = new Button { Text = SuiteResources.Start, AutoSize = true };
            layout.Controls.Add(pressureLabel, 0, 0);
            layout.SetColumnSpan(pressureLabel, 2);
            layout.Controls.Add(pressureBar, 0, 1);
            layout.SetColumnSpan(pressureBar, 2);
            layout.Controls.Add(volumeLabel, 0, 2);
            layout.Controls.Add(measureButton, 1, 2);
            Controls.Add(layout);

            pressureBar.ValueChanged += (sender, e) => PressureChanged();
            measureButton.Click += (sender, e) => ToggleMeasurement();
            // These handlers sit on the singleton's test and live as long as it does, so Dispose
            // removes both.
            LogicManager.Instance().ManualVolumeTest.newVolumeDataEvent += NewVolume;
            LogicManager.Instance().ManualVolumeTest.TestHasStoppedEvent += MeasurementStopped;
            // Filled once here because the slider's starting value raises no ValueChanged.
            ShowPressure();
        }

        /// <summary>
        /// The test of the panel; its pressure (for reflex tests) becomes the chosen one.
        /// </summary>
        public int CurrentIndex
        {
            get
            {
                return currentIndex;
            }
            set
            {
                // Stored before the slider moves, so the PressureChanged raised by that move
                // writes into the new test's settings rather than the previous one's.
                currentIndex = value;
                if (LogicManager.Instance().GetTestSettings(value) is ReflexSettings settings)
                {
                    // Clamped because TrackBar.Value throws outside its range. A stored 400 shows
                    // as 300, and the resulting ValueChanged writes 300 back into the settings; no
                    // event fires when the value is unchanged.
                    pressureBar.Value = Math.Max(pressureBar.Minimum, Math.Min(pressureBar.Maximum, (int)settings.TestPressure));
                }
            }
        }

        /// <summary>The probe tone (Hz) the volume is measured with.</summary>
        public int ProbeFrequency
        {
            get
            {
                return probeFrequency;
            }
            set
            {
                probeFrequency = value;
                // Passed to the measurement right away, as well as again on each start.
                LogicManager.Instance().ManualVolumeTest.SetProbeToneFrequency(value);
            }
        }

        /// <summary>Whether the pressure may be chosen (not while the test runs).</summary>
        public bool EnablePressureSelection
        {
            get { return pressureBar.Enabled; }
            set { pressureBar.Enabled = value; }
        }

        /// <summary>
        /// The chosen pressure goes to the running measurement and to the test's settings.
        /// </summary>
        private void PressureChanged()
        {
            ShowPressure();
            // Sent on every slider step, including while the measurement runs.
            LogicManager.Instance().ManualVolumeTest.SetPressureLevel(pressureBar.Value);
            if (LogicManager.Instance().GetTestSettings(currentIndex) is ReflexSettings settings)
            {
                settings.TestPressure = pressureBar.Value;
            }
        }

        private void ShowPressure()
        {
            pressureLabel.Text = Resources.StringPressure + ": " + pressureBar.Value.ToString(CultureInfo.CurrentCulture) + " " + Resources.StringDapa;
        }

        /// <summary>Starts the volume measurement, or stops it while it runs.</summary>
        private void ToggleMeasurement()
        {
            // While the measurement runs, only Stop is requested; the button text goes back to
            // Start in MeasurementStopped once the test reports it.
            ManualTympanometryTest test = LogicManager.Instance().ManualVolumeTest;
            if (test.IsRunnig())
            {
                test.Stop();
                return;
            }

            // The tone is sent before RunTest and the pressure after it, so the measurement
            // receives them in that order.
            test.SetProbeToneFrequency(probeFrequency);
            test.RunTest(false);
            test.SetPressureLevel(pressureBar.Value);
            measureButton.Text = SuiteResources.Stop;
        }

        private void NewVolume(double volume)
        {
            if (IsDisposed)
            {
                return;
            }

            // The events can arrive from another thread; BeginInvoke queues the call on the UI
            // thread without blocking the sender.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<double>(NewVolume), volume);
                return;
            }

            // Shown with two decimals in the user's culture, so 1.234 appears as 1.23.
            volumeLabel.Text = Resources.StringVolume + ": " + volume.ToString("0.00", CultureInfo.CurrentCulture);
        }

        private void MeasurementStopped()
        {
            if (IsDisposed)
            {
                return;
            }

            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(MeasurementStopped));
                return;
            }

            measureButton.Text = SuiteResources.Start;
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribed before base disposal so the singleton no longer holds this control.
            LogicManager.Instance().ManualVolumeTest.newVolumeDataEvent -= NewVolume;
            LogicManager.Instance().ManualVolumeTest.TestHasStoppedEvent -= MeasurementStopped;
            base.Dispose(disposing);
        }
    }
}
