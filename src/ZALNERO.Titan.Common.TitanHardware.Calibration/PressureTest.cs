/*
 * Drives the pump to a requested pressure and streams the pressure readings the device pushes
 * back. Start sends a SetPressure request with the on flag and registers GetPressure for
 * NewPressurePump events, which raise NewMeasurement. Stop sends the off request and unregisters
 * the receiver. While running, a new DesiredPressure is sent at once. CurrentPressure polls one
 * sensor, but only while stopped. The sensor it polls follows the shoulder box status reported
 * through IProbeShoulderBoxStatus.
 */
using System;
using System.IO;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    class PressureTest : MeasurementBase, IPressureTest
    {
        double desiredPressure;
        IStandardCommunication comm;
        /// <summary>
        /// Holds 1 or 2. CurrentPressure sends it as the sensor selector, and the status-changed
        /// handler keeps it up to date.
        /// </summary>
        int currentSensor;

        /// <summary>
        /// Starts as an empty delegate, so GetPressure can raise it without a null check.
        /// </summary>
        public event Action<double> NewMeasurement = delegate { };

        public PressureTest(IHardware hardware) : base(hardware)
        {
            IProbeShoulderBoxStatus probeShoulderBoxStatus = hardware.GetInterface<IProbeShoulderBoxStatus>();
            probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged += new ProbeShoulderBoxStatusChangedDelegate(probeShoulderBoxStatus_ProbeShoulderBoxStatusChanged);
            // Starts at 1 when the shoulder box status has its default value, and at 2 otherwise.
            currentSensor = (probeShoulderBoxStatus.ShoulderBoxStatus == default(ShoulderBoxStatus)) ? 1 : 2;
            // Taken from the hardware so CurrentPressure works before the first Start. Start
            // replaces it with the connection it is given.
            comm = hardware.Communication;
        }

        private void probeShoulderBoxStatus_ProbeShoulderBoxStatusChanged(bool probeStatusOn, bool shoulderBoxStatusOn)
        {
            currentSensor = (shoulderBoxStatusOn) ? 2 : 1;
        }

        #region IPressureTest Members
        public TympPumpSpeed PumpSpeed { get; set; }

        public double DesiredPressure
        {
            set
            {
                desiredPressure = value;

                // While stopped, the value is only stored, and Start sends it later.
                if (running)
                {
                    Parameters parameters = new Parameters();
                    parameters.Write((short)0x1);
                    // The cast to short drops the fraction, so 150.7 is sent as 150.
                    parameters.Write((short)desiredPressure);
                    parameters.Write((short)PumpSpeed);

                    comm.SendCommand((ushort)OtoAction.SetPressure, ref parameters);
                }
            }
            get
            {
                return desiredPressure;
            }
        }

        public int CurrentPressure
        {
            get
            {
                if (running)
                {
                    throw new Exception("Can not be read while the measurement is running.");
                }
                
                Parameters parameters = new Parameters();
                // The request is the sensor selector and then 1. The pressure is the 16-bit value
                // at byte offset 4 of the reply, which is the third word.
                parameters.Write((ushort)currentSensor);
                parameters.Write((ushort)1);

                comm.SendCommand((ushort)OtoAction.ReadSensorStatus, ref parameters);
                parameters.Position = 4;
                return parameters.ReadInt16();
            }
        }

        public bool UseExpansionChamber
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public void Ventilate()
        {
            throw new NotSupportedException();
        }
		#endregion

		public override bool GetFeatureSupported(string name)
		{
			if(name == "SensorType")
				return true;

			return false;
		}

        #region IMeasurement Members

        public override Type GetInterfaceType
        {
            get
            {
                return typeof(IPressureTest);
            }
        }

        public override int MeasurementId
        {
            get
            {
                return (int)MeasurementIds.PressureTest;
            }
        }

        #endregion

        #region MeasurementBase

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            this.comm = comm;

            Parameters parameters = new Parameters();
            parameters.Write((short)0x1);
            parameters.Write((short)desiredPressure);
            parameters.Write((short)PumpSpeed);

            comm.SendCommand((ushort)OtoAction.SetPressure, ref parameters);
            // Pushed readings reach GetPressure from here until Stop clears the receiver.
            comm.SetEventReceiver((ushort)OtoAction.NewPressurePump, this.GetPressure);

            // A non-zero first reply word means failure, and the word after it is put into the
            // exception message.
            if (parameters.ReadInt16() != 0)
            {
                throw new Exception("Failer in start of presssureTest: "+parameters.ReadInt16().ToString());
            }

            running = true;
		}

        protected override void Stop(IStandardCommunication comm)
        {
            // Sends flag 0 and pressure 0 to switch the pump request off, keeping the current pump
            // speed.
            Parameters parameters = new Parameters();
            parameters.Write((short)0x00);
            parameters.Write((short)0x00);
            parameters.Write((short)PumpSpeed);

            comm.SendCommand((ushort)OtoAction.SetPressure, ref parameters);
            comm.SetEventReceiver((ushort)OtoAction.NewPressurePump, null);

            running = false;
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        private void GetPressure(ushort command, Parameters parameters, Stream stream, int length)
        {
            // Reads one short from the pushed data and raises NewMeasurement with it.
            NewMeasurement(parameters.Read<short>());
        }

        #endregion
    }
}
