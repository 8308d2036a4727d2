/*
 * Runs the ESRT test on Titan hardware. Start registers handlers for the data, done and DSP-status
 * events, then sends StartESRTTest with the probe settings. Each data packet is unpacked into
 * three (time, Fr, Cm) samples that are raised through NewMeasurement. A zero DSP status raises
 * ESTRMeasurementStart. Either the device's done event or a Stop call ends the run and raises
 * ESRTMeasurementStop with the last sample time.
 */
using System;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware.Impedance;

namespace ZALNERO.Titan.Common.TitanHardware
{
    internal class ESRTMeasurement : MeasurementBase, IESRTMeasurement
    {
        
        /// <summary>
        /// Time of the third sample in the latest data packet, reported by ESRTMeasurementStop; it
        /// changes only while running with a NewMeasurement subscriber.
        /// </summary>
        private int lastTime;

        public event NewESTRMeasurementDelegate NewMeasurement;
        public event ESTRMeasurementStartDelegate ESTRMeasurementStart;
        public event ESRTMeasurementStopDelegate ESRTMeasurementStop;

        public ESRTMeasurement(TitanHardware hardware)
            : base(hardware)
        {
        }

        public override int MeasurementId
        {
            get { return 131084; }
        }

        public override Type GetInterfaceType
        {
            get { return typeof(IESRTMeasurement); }
        }

        public override bool GetFeatureSupported(string name)
        {
            // Every feature name is reported as supported, whatever its value.
            return true;
        }

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            // Receivers are registered before the start command is sent, so events the device
            // emits in reply already have a handler.
            TitanHardware.SetEventReceiver(comm, Events.ESRTData, Event_Data);
            TitanHardware.SetEventReceiver(comm, Events.EtfPatulousDone, Event_Done);
            TitanHardware.SetEventReceiver(comm, Events.DspStatusMode, Event_Start);

            // The start command carries six Int16 values in this order: probe frequency, a fixed
            // 850, start pressure, two zeros and SmoothinIndex. The three properties must be set
            // before starting.
            Parameters parameters = new Parameters();
            parameters.Clear();
            parameters.Write<Int16>(ProbeFrequency);
            parameters.Write((Int16)850);
            parameters.Write<Int16>(StartPressure);
            parameters.Write((Int16)0);
            parameters.Write((Int16)0);
            parameters.Write<Int16>(SmoothinIndex);
            TitanHardware.SendCommand(comm, Command.StartESRTTest, ref parameters);
        }

        protected override void Stop(IStandardCommunication comm)
        {
            // Only the DSP status receiver is removed here before the base stop runs; the stop
            // event then reports the last sample time seen.
            TitanHardware.RemoveEventReceiver(comm, Events.DspStatusMode);
            base.Stop(comm);
            if (ESRTMeasurementStop != null)
                ESRTMeasurementStop(lastTime);
        }

        public int ProbeFrequency
        {
            get;
            set;
        }

        public int StartPressure
        {
            get;
            set;
        }

        public int SmoothinIndex
        {
            get;
            set;
        }

        private void Event_Data(UInt16 command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            // Nothing is read from the packet unless the measurement is running and someone
            // listens, so lastTime stays unchanged otherwise.
            if (NewMeasurement != null && Running)
            {
                int lowWord = parameters.ReadUInt16();
                int highWord = parameters.ReadUInt16();
                // Time arrives as two 16-bit words, low first: low 0x0010 and high 0x0001 give
                // 65536 + 16 = 65552. A high word of 0x8000 or more makes the int negative.
                int time = (highWord << 16) + lowWord;
                Int16 Fr = parameters.ReadInt16();
                Int16 Cm = parameters.ReadInt16();
                NewMeasurement(time, Fr, Cm);
                lowWord = parameters.ReadUInt16();
                highWord = parameters.ReadUInt16();
                time = (highWord << 16) + lowWord;
                Fr = parameters.ReadInt16();
                Cm = parameters.ReadInt16();
                NewMeasurement(time, Fr, Cm);
                lowWord = parameters.ReadUInt16();
                highWord = parameters.ReadUInt16();
                time = (highWord << 16) + lowWord;
                Fr = parameters.ReadInt16();
                Cm = parameters.ReadInt16();
                NewMeasurement(time, Fr, Cm);

                lastTime = time;
            }
        }

        private void Event_Done(UInt16 command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            // The DSP status receiver is set to null before MeasurementEnded reports success, and
            // listeners then get the last sample time.
            TitanHardware.SetEventReceiver(hardware.Communication, Events.DspStatusMode, null);
            MeasurementEnded(ErrorCode.None);
            if (ESRTMeasurementStop != null)
                ESRTMeasurementStop(lastTime);
        }

        private void Event_Start(UInt16 command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            int status = parameters.Read<Int16>();
            // Only a status of zero raises the start event; other values are read and ignored.
            if (0 == status && ESTRMeasurementStart != null)
                ESTRMeasurementStart();
        }

        protected override void ProcessHardwareMeasurement(System.IO.BinaryReader reader, byte version)
        {
            // Processing a stored hardware measurement is not available for ESRT, and any call
            // throws.
            throw new NotSupportedException();
        }
    }
}
