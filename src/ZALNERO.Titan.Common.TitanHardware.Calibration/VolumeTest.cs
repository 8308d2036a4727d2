/*
 * Runs a device ear-volume test over a standard communication link. Start sends the TestVolume
 * command with an enable flag of 1 and the probe frequency, then routes VolumeData events to
 * newVolumeData; Stop sends the same command with flag 0. Each event is decoded into ear volume,
 * frequency and a device probe status, which is mapped onto the general auxiliary ProbeStatus and
 * raised through EarVolumeMeasurement. Frequency is the shared state: it starts at 226 and
 * Start(int) overwrites it before calling the parameterless Start.
 */
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using ZALNERO.Common.StandardCommunication;
using System;
using System.IO;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    internal class VolumeTest : MeasurementBase, IVolumeTest
    {
        public int Frequency {get; set;}
        #region Public members
        /// <summary>
        /// Both events start with a no-op handler, so they are non-null even with no subscribers.
        /// </summary>
        public event VolumeDataDelegate EarVolumeMeasurement = (earVolume, frequency, probeStatus) => { };
        public event Action<double> PhaseMeasurement = (x) => { };

        public VolumeTest(IHardware hardware) : base(hardware)
        {
            Frequency = 226;
        }

        public override bool GetFeatureSupported(string name)
        {
            return false;
        }

        public override Type GetInterfaceType
        {
            get { return typeof(IVolumeTest); }
        }

        public override int MeasurementId
        {
            get { return 1073872902; }
        }

        public void Start(int frequency)
        {
            // Set before Start so the command built in Start(comm, ...) carries the new frequency.
            Frequency = frequency;
            Start();
        }

        #endregion

        #region Private members

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            Parameters parameters = new Parameters();
            // The first short is the on/off flag: 1 starts the test here, and Stop sends 0 with
            // the same command id.
            parameters.Write((short)1);
            // The frequency travels as a 16-bit value.
            parameters.Write((short)this.Frequency);
            comm.SendCommand((ushort)Command.TestVolume, ref parameters);

            comm.SetEventReceiver((ushort)Events.VolumeData, new NewEventDelegate(newVolumeData));
        }

        protected override void Stop(IStandardCommunication comm)
        {
            Parameters parameters = new Parameters();
            parameters.Write((short)0);
            comm.SendCommand((ushort)Command.TestVolume, ref parameters);
        }

        /// <summary>
        /// Data for this test arrives only through the VolumeData event handler, so the base-class
        /// processing path throws NotSupportedException.
        /// </summary>
        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        private void newVolumeData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // Fields are read in payload order: volume as a float divided by 1000 (1500 becomes
            // 1.5), then frequency as a float, then a 16-bit status.
            double earVolume = parameters.Read<float>() / 1000.0;
            double frequency = parameters.Read<float>();
            var status = (ProbeStatus)parameters.ReadUInt16();

            ZALNERO.Common.GeneralHardware.Auxiliary.ProbeStatus probeStatus;

            switch (status)
            {
                // Error and TestEnd produce no event at all.
                case ProbeStatus.Error:
                case ProbeStatus.TestEnd:
                    return;

                case ProbeStatus.Blocked:
                    probeStatus = ZALNERO.Common.GeneralHardware.Auxiliary.ProbeStatus.Blocked;
                    break;

                // Any in-ear or testing state is reported as OK.
                case ProbeStatus.InEar:
                case ProbeStatus.InEarAndSeal:
                case ProbeStatus.Testing:
                    probeStatus = ZALNERO.Common.GeneralHardware.Auxiliary.ProbeStatus.OK;
                    break;

                case ProbeStatus.InEarLeaking:
                    probeStatus = ZALNERO.Common.GeneralHardware.Auxiliary.ProbeStatus.Leak;
                    break;

                case ProbeStatus.EarWax:
                    probeStatus = ZALNERO.Common.GeneralHardware.Auxiliary.ProbeStatus.Wax;
                    break;

                // Any other status value, including numbers with no named member, is reported as
                // Open.
                default:
                    probeStatus = ZALNERO.Common.GeneralHardware.Auxiliary.ProbeStatus.Open;
                    break;
            }

            EarVolumeMeasurement?.Invoke(earVolume, frequency, probeStatus);
        }

        #endregion
    }
}
