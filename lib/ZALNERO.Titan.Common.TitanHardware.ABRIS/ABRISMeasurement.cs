using System;
using System.IO;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.ABRIS;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.ABRIS
{
    /// <summary>
    /// The ABRIS screening test on the instrument. Start sends the test's settings
    /// (SetABRISTest) in the layout the instrument stores them at the head of an ABRIS record
    /// (output, stimulus, the four intensities of each channel, AGC, rejection level, stop time)
    /// and starts it (StartABRISTest). While it runs the instrument reports the electrode
    /// impedances (tenths of kΩ), the detection points (time in tenths of a second, the percent of
    /// each channel's four stimuli, as in a record's points, and the residual noise) and the EEG;
    /// the test ends with ABRISTestDone, or with an error when the electrodes fall off. Stored
    /// ABRIS records are read by the <see cref="AbrisParser"/>, not by the measurement.
    /// </summary>
    internal class ABRISMeasurement : MeasurementBase, IABRISMeasurement
    {
        /// <summary>A stimulus percent the instrument sends for a stimulus the test does not use.</summary>
        private const int NotAvailable = 32700;

        private const double TimeScale = 10.0;
        private const double ImpedanceScale = 10.0;

        private double rejectionLevel;

        /// <summary>
        /// Creates the test on an instrument.
        /// </summary>
        public ABRISMeasurement(IHardware hardware)
            : base(hardware)
        {
        }

        /// <summary>How the test ended, as the EndMeasurement event reports it.</summary>
        private enum EndReason
        {
            Completed = 0,
            ElectrodesOff = 1,
        }

        public event ElectrodeImpedanceDelegate ElectrodeImpedance;

        public event DetectionDelegate Detection;

        public event EegDelegate Eeg;

        /// <summary>Gets the measurement id (the ABRIS module's records).</summary>
        public override int MeasurementId => 0x50000;

        /// <summary>Gets the interface the measurement is made for.</summary>
        public override Type GetInterfaceType => typeof(IABRISMeasurement);

        public int Stimulus { get; set; }

        public int IntensityHigh { get; set; }

        public int IntensityLow { get; set; }

        public bool Simultaneous { get; set; }

        public Ear EarSide { get; set; }

        public int TestDuration { get; set; }

        /// <summary>
        /// Gets or sets the rejection level (µV); while the test runs a new level goes to the
        /// instrument at once (SetABRISRejectionLevel).
        /// </summary>
        public double RejectionLevel
        {
            get
            {
                return rejectionLevel;
            }

            set
            {
                rejectionLevel = value;
                if (Running && hardware.Communication != null && hardware.Communication.Connected)
                {
                    var parameters = new Parameters();
                    parameters.Write<short>((short)Math.Round(value));
                    TitanHardware.SendCommand(hardware.Communication, Command.SetABRISRejectionLevel, ref parameters);
                }
            }
        }

        /// <summary>
        /// Returns false: the test has no optional features.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return false;
        }

        /// <summary>
        /// Sends the settings and starts the test (in command log mode only the commands are
        /// written).
        /// </summary>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            if (!commandLogMode)
            {
                TitanHardware.SetEventReceiver(comm, Events.ABRISElectrodeImpOK, ElectrodeImpedanceEvent);
                TitanHardware.SetEventReceiver(comm, Events.ABRISTimeAndLevel, TimeAndLevelEvent);
                TitanHardware.SetEventReceiver(comm, Events.ABRISRawEEGBulk, RawEegEvent);
                TitanHardware.SetEventReceiver(comm, Events.ABRISElectrodesFallOFF, ElectrodesOffEvent);
                TitanHardware.SetEventReceiver(comm, Events.ABRISTestDone, TestDone);
            }

            // Output: 0 left, 1 right, 2 both; the first channel is the tested ear.
            int output = Simultaneous ? 2 : EarSide == Ear.Right || EarSide == Ear.OtosuiteRight ? 1 : 0;
            var parameters = new Parameters();
            parameters.Write<byte>((byte)output);
            parameters.Write<byte>((byte)Stimulus);
            WriteIntensities(parameters, true);
            WriteIntensities(parameters, Simultaneous);
            parameters.Write<byte>((byte)1);
            parameters.Write<byte>((byte)0);
            parameters.Write<short>((short)Math.Round(rejectionLevel));
            parameters.Write<short>((short)TestDuration);
            TitanHardware.SendCommand(comm, Command.SetABRISTest, ref parameters);

            parameters = new Parameters();
            TitanHardware.SendCommand(comm, Command.StartABRISTest, ref parameters);
        }

        /// <summary>
        /// Stops the test and stops listening for its events.
        /// </summary>
        protected override void Stop(IStandardCommunication comm)
        {
            base.Stop(comm);
            RemoveReceivers(comm);
        }

        /// <summary>
        /// Always throws: ABRIS records are read by the ABRIS parser.
        /// </summary>
        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("ProcessHardwareData is not supported for this measurement type.");
        }

        private void WriteIntensities(Parameters parameters, bool used)
        {
            // A single intensity is stimulus 1; two are stimulus 1 (low) and 2 (high).
            bool two = IntensityLow > 0;
            parameters.Write<byte>((byte)(!used ? 0 : two ? IntensityLow : IntensityHigh));
            parameters.Write<byte>((byte)(used && two ? IntensityHigh : 0));
            parameters.Write<byte>((byte)0);
            parameters.Write<byte>((byte)0);
        }

        private Ear ChannelEar(int channel)
        {
            if (Simultaneous)
            {
                return channel == 1 ? Ear.Left : Ear.Right;
            }

            return EarSide;
        }

        private void ElectrodeImpedanceEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            parameters.ResetPosition();
            double vertex = parameters.ReadInt16() / ImpedanceScale;
            double leftOrMastoid = parameters.ReadInt16() / ImpedanceScale;
            double ground = parameters.ReadInt16() / ImpedanceScale;
            ElectrodeImpedance?.Invoke(vertex, ground, leftOrMastoid);
        }

        private void TimeAndLevelEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            parameters.ResetPosition();
            double time = parameters.ReadInt16() / TimeScale;
            var percents = new short[8];
            for (int i = 0; i < percents.Length; i++)
            {
                percents[i] = parameters.ReadInt16();
            }

            int noise = parameters.ReadInt16();
            ReportChannel(1, time, percents[0], percents[1], noise);
            if (Simultaneous)
            {
                ReportChannel(2, time, percents[4], percents[5], noise);
            }
        }

        private void ReportChannel(int channel, double time, short stimulus1, short stimulus2, int noise)
        {
            // With two intensities stimulus 2 is the high one and stimulus 1 the low one.
            bool two = stimulus2 != NotAvailable && IntensityLow > 0;
            double high = two ? stimulus2 : stimulus1;
            double low = two ? stimulus1 : -1;
            Detection?.Invoke(ChannelEar(channel), time, high, low, noise);
        }

        private void RawEegEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            parameters.ResetPosition();
            int channel = parameters.ReadInt16();
            bool rejected = parameters.ReadInt16() != 0;
            var samples = new double[dataLength / 2];
            var reader = new BinaryReader(data);
            for (int i = 0; i < samples.Length; i++)
            {
                // Samples come in tenths of a microvolt.
                samples[i] = reader.ReadInt16() / 10.0;
            }

            Eeg?.Invoke(ChannelEar(channel == 2 ? 2 : 1), samples, rejected);
        }

        private void ElectrodesOffEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            RemoveReceivers(hardware.Communication);
            MeasurementEnded(EndReason.ElectrodesOff);
        }

        private void TestDone(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            RemoveReceivers(hardware.Communication);
            MeasurementEnded(EndReason.Completed);
        }

        private static void RemoveReceivers(IStandardCommunication comm)
        {
            if (comm == null || !comm.Connected)
            {
                return;
            }

            TitanHardware.RemoveEventReceiver(comm, Events.ABRISElectrodeImpOK);
            TitanHardware.RemoveEventReceiver(comm, Events.ABRISTimeAndLevel);
            TitanHardware.RemoveEventReceiver(comm, Events.ABRISRawEEGBulk);
            TitanHardware.RemoveEventReceiver(comm, Events.ABRISElectrodesFallOFF);
            TitanHardware.RemoveEventReceiver(comm, Events.ABRISTestDone);
        }
    }
}
