/*
 * Shows three live impedance readings as one calibration step. Activate blanks the readings, gets
 * the measurement and status interface from the hardware, subscribes to their events, then runs
 * the status handler once so the measurement starts. Both handlers move themselves onto the UI
 * thread before touching controls. Deactivate removes both subscriptions and stops the
 * measurement, so Activate must come first.
 */
using System;

using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.ABRIS.Calibration;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.UI.CalibrationUi;

using ZALNERO.Common.UI;
using ZALNERO.Titan.CalibrationTitan.Properties;

namespace ZALNERO.Titan.CalibrationTitan.Test
{
    public partial class ElectrodeImpedanceTest : UserControlBase, ICalibrationControl
    {
        private IElectrodeImpedanceTest measurement;
        private IProbeShoulderBoxStatus probeShoulderBoxStatus;
        /// <summary>
        /// Designer label texts kept as format templates; each reading fills placeholder {0}, and a
        /// template without one shows no value.
        /// </summary>
        private readonly String label1Text;
        private readonly String label2Text;
        private readonly String label3Text;

        public ElectrodeImpedanceTest()
        {
            InitializeComponent();
            label1Text = label1.Text;
            label2Text = label2.Text;
            label3Text = label3.Text;
        }

        #region ICalibrationControl

        public void Activate(IGeneralHardware hardware)
        {
            // Sets every label to 0 before any measurement exists; the handler never reads the
            // measurement field, so it can run this early.
            measurement_NewImpedanceMeasured(0, 0, 0);

            measurement = hardware.CreateMeasurement<IElectrodeImpedanceTest>();
            probeShoulderBoxStatus = hardware.GetInterface<IProbeShoulderBoxStatus>();

            probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged += new ProbeShoulderBoxStatusChangedDelegate(Setup_ProbeShoulderBoxStatusChanged);
            measurement.NewImpedanceMeasured += new NewImpedanceMeasuredDelegate(measurement_NewImpedanceMeasured);

            Setup_ProbeShoulderBoxStatusChanged(probeShoulderBoxStatus.ProbeStatusOn, probeShoulderBoxStatus.ShoulderBoxStatusOn);
        }

        public void Deactivate()
        {
            // A new delegate instance still removes the subscription, since delegates compare
            // equal by target and method.
            probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged -= new ProbeShoulderBoxStatusChangedDelegate(Setup_ProbeShoulderBoxStatusChanged);
            measurement.NewImpedanceMeasured -= new NewImpedanceMeasuredDelegate(measurement_NewImpedanceMeasured);

            measurement.Stop();
        }

        public void Save() { }

        public System.Windows.Forms.Control Ui { get { return this; } }

        public event ValuesChangedDelegate ValuesChanged;

        public override string ToString()
        {
            return "Electrode Imp. Test";
        }

        #endregion

        #region Stellaris Calibration 2.0

        private void measurement_NewImpedanceMeasured(double r1, double r2, double r3)
        {
            // Events can arrive off the UI thread; BeginInvoke queues the same call on the UI
            // thread without waiting, and this call returns.
            if (InvokeRequired)
            {
                BeginInvoke(new NewImpedanceMeasuredDelegate(measurement_NewImpedanceMeasured), new object[] { r1, r2, r3 });
                return;
            }

            // 32767 in any one channel shows "-" on all three, so (12.5, 32767, 8) displays "-",
            // "-", "-".
            if (r1 == 32767 || r2 == 32767 || r3 == 32767)
            {
                label1.Text = String.Format(label1Text, "-");
                label2.Text = String.Format(label2Text, "-");
                label3.Text = String.Format(label3Text, "-");
            }
            else
            {
                label1.Text = String.Format(label1Text, r1);
                label2.Text = String.Format(label2Text, r2);
                label3.Text = String.Format(label3Text, r3);
            }
        }

        #endregion

        #region Setup

        private void Setup_ProbeShoulderBoxStatusChanged(bool probeStatusOn, bool shoulderBoxStatusOn)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ProbeShoulderBoxStatusChangedDelegate(Setup_ProbeShoulderBoxStatusChanged), new object[] { probeStatusOn, shoulderBoxStatusOn });
                return;
            }

            ShoulderBoxStatus shoulderBoxStatus = probeShoulderBoxStatus.ShoulderBoxStatus;

            Enabled = true;
            // Starts only if not already running, so repeated status events never restart the
            // measurement.
            if (!measurement.Running) measurement.Start();
        }

        #endregion
    }
}
