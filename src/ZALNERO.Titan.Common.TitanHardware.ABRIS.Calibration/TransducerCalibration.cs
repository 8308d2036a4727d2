/*
 * Runs a transducer level calibration on ABRIS hardware as a measurement, talking to the device
 * through the SetAbrChirpClickLevelCalibration command. Start picks a reference run or a
 * calibration run. Both switch the calibration on, and the calibration run also reads the device's
 * stored calibration, maximum and HL-to-SPL values from the reply. CalibrationValue is an offset
 * added to max and hlToSpl, and every set of it sends that sum to the device through
 * SendCalibration. Stop sends the same command with the off flag. Output must be set first, since
 * it fixes the transducer type that each parameter block carries.
 */
using System;
using System.IO;

using ZALNERO.Titan.Common.TitanHardware.Calibration;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.ABRIS;
using ZALNERO.Common.GeneralHardware.ABRIS.Calibration;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.ABRIS.Calibration
{
    internal class TransducerCalibration : MeasurementBase, ITransducerCalibration
    {
        /// <summary>
        /// The output starts as ProbeIpsi, but transducerType stays Undefined until the Output
        /// setter runs.
        /// </summary>
        private OutputTransducer output = OutputTransducer.ProbeIpsi;
        private TransducerType transducerType = TransducerType.Undefined;
        private SignalType signal = SignalType.Click;
        private int frequency = 500;
        /// <summary>
        /// The base for the reference run: with no level set, it plays at 115 - 20 = 95.
        /// </summary>
        private double referenceLevel = 115;
        /// <summary>
        /// NaN or Double.MinValue means no level was set. In that case the getter and both start
        /// paths fall back to a computed level.
        /// </summary>
        private double calibrationLevel = Double.NaN;
        /// <summary>
        /// The level put in every parameter header, scaled by 10 (for example, 95 is written as
        /// 950).
        /// </summary>
        private double currentCalibrationLevel = 0;
        private double calibrationValue = 0;
        /// <summary>
        /// max and hlToSpl are read back from the device in a calibration run, or reset in a
        /// reference run; SendCalibration adds both to calibrationValue.
        /// </summary>
        private double max = 0;
        private double hlToSpl = 0;

        /// <summary>
        /// Both interfaces are fetched once in the constructor and reused for every start.
        /// </summary>
        IAbrisSetup setup;
        IAbrisStandard standard;

        public TransducerCalibration(IHardware hardware) :
            base(hardware)
        {
            setup = hardware.GetInterface<IAbrisSetup>();
            standard = hardware.GetInterface<IAbrisStandard>();
        }

        public OutputTransducer Output
        {
            get { return output; }
            set
            {
                output = value;
                // Setting the output asks setup for its transducer type at once, so a device
                // exchange happens here and not at Start.
                transducerType = setup[output];
            }
        }

        public SignalType Signal
        {
            get { return signal; }
            set { signal = value; }
        }

        public int Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }

        public double CalibrationLevel
        {
            get
            {
                // Before a start with no level set, this returns 0, the initial
                // currentCalibrationLevel; after a start, it returns the level that start chose.
                if (Double.IsNaN(calibrationLevel) || calibrationLevel == Double.MinValue)
                    return currentCalibrationLevel;
                else
                    return calibrationLevel;
            }
            set { calibrationLevel = value; }
        }

        public void UpdateConfiguration()
        {
        }

        public double CalibrationValue
        {
            get
            {
                return calibrationValue;
            }
            set
            {
                calibrationValue = value;
                // The new value goes out immediately. While transducerType is still Undefined,
                // GetParameters(true) throws NotSupportedException here.
                SendCalibration();
            }
        }

        public double MinCalibrationValue
        {
            get
            {
                return 0;
            }
        }

        public double MaxCalibrationValue
        {
            get
            {
                return 30;
            }
        }

        /// <summary>
        /// Only these six names give true; any other name, Output included, gives false.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            switch (name)
            {
                case "Signal":
                case "Frequency":
                case "CalibrationLevel":
                case "CalibrationValue":
                case "MinCalibrationValue":
                case "MaxCalibrationValue":
                    return true;
            }

            return false;
        }

        public override Type GetInterfaceType
        {
            get { return typeof(ITransducerCalibration); }
        }

        public override int MeasurementId
        {
            get { return 1074069505; }
        }

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            // A reference run neither applies the output setup nor asks the standard for a default
            // level.
            if (signal == SignalType.Reference)
                StartReference(comm);
            else
                StartCalibration(comm);
        }

        protected override void Stop(IStandardCommunication comm)
        {
            // The off command goes out only while running and connected; otherwise Stop sends
            // nothing.
            if (running && comm.Connected)
            {
                Parameters param = GetParametersOnOff(Flags.Off);
                // The handler waits up to 2000 ms on the wait handle. It is set only around this
                // one command and reset to null afterwards.
                comm.TimeoutHandler = handle => handle.WaitOne(2000);
                comm.SendCommand((ushort)Command.SetAbrChirpClickLevelCalibration, ref param);
                comm.TimeoutHandler = null;
            }
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        private void StartReference(IStandardCommunication comm)
        {
            if (Double.IsNaN(calibrationLevel) || calibrationLevel == Double.MinValue)
                currentCalibrationLevel = referenceLevel - 20;
            else
                currentCalibrationLevel = calibrationLevel;
            // no need to set calibration level here for we should
            // set it after we know what maximum is

            Parameters param = GetParametersOnOff(Flags.On);
            comm.TimeoutHandler = handle => handle.WaitOne(2000);
            comm.SendCommand((ushort)Command.SetAbrChirpClickLevelCalibration, ref param);
            comm.TimeoutHandler = null;
            // With max = 115 and hlToSpl = 0, the call below sends 30 + 115 + 0 = 145, written as
            // 1450.
            max = referenceLevel;
            hlToSpl = 0;

            calibrationValue = 30;
            SendCalibration();
        }

        private void StartCalibration(IStandardCommunication comm)
        {
            // Writes the transducer type for this output to the device before a default level is
            // looked up.
            setup.Apply(output);
            if (Double.IsNaN(calibrationLevel) || calibrationLevel == Double.MinValue)
                currentCalibrationLevel = standard.GetDefaultCalibrationLevel(transducerType, output, signal, frequency);
            else
                currentCalibrationLevel = calibrationLevel;

            Parameters param = GetParametersOnOff(Flags.On);
            comm.TimeoutHandler = handle => handle.WaitOne(2000);
            comm.SendCommand((ushort)Command.SetAbrChirpClickLevelCalibration, ref param);
            comm.TimeoutHandler = null;

            // The reply comes back in param. Its first two shorts are skipped, and the next three
            // are in tenths.
            param.ReadInt16();
            param.ReadInt16();

            double calibration = param.ReadInt16() / 10.0;
            max = param.ReadInt16() / 10.0;
            hlToSpl = param.ReadInt16() / 10.0;
            // A stored calibration is kept only in (50, 150]. For example, a reply of 1200, 1100,
            // 50 gives 120, 110 and 5, so calibrationValue = 120 - 110 - 5 = 5. A reply of 400
            // gives 40, so the offset resets to 30 and 30 + max + hlToSpl is sent.
            if (calibration <= 50 || calibration > 150)
            {
                calibration = max;
                calibrationValue = 30;
                SendCalibration();
            }
            else
                calibrationValue = calibration - max - hlToSpl;
        }

        private void SendCalibration()
        {
            // For example, with calibrationValue 5, max 110 and hlToSpl 5, the total is 120,
            // written as 1200.
            double total = calibrationValue + max + hlToSpl;
            Parameters param = GetParameters(true);
            // After the four header shorts come the HlToSpl type code, the total scaled by 10, the
            // MaxLevel type code and the Set flag.
            param.Write<short>(CalibrationDataType.HlToSpl);
            param.Write<short>(total * 10);
            param.Write<short>(CalibrationDataType.MaxLevel);
            param.Write<short>(Flags.Set);
            // There is no comm argument here because the CalibrationValue setter also calls this,
            // so the hardware's own communication is used.
            hardware.Communication.TimeoutHandler = handle => handle.WaitOne(2000);
            hardware.Communication.SendCommand((ushort)Command.SetAbrChirpClickLevelCalibration, ref param);
            hardware.Communication.TimeoutHandler = null;
        }

        private Parameters GetParametersOnOff(short onOffFlag)
        {
            // false lets the on/off commands go out even when the transducer type is Undefined.
            Parameters param = GetParameters(false);
            param.Write<short>(0); // bandwidth, not used
            param.Write<short>(0); // stimulus parameter, not used
            param.Write<short>(0); // level, not used
            param.Write<short>(onOffFlag); // control
            return param;
        }

        private Parameters GetParameters(bool throwException)
        {
            // The header is four shorts: hardware type, hardware output, stimulus code and level ×
            // 10. The output and stimulus converters can throw on values they do not map.
            HwTransducerType type = AbrisSetup.ToHardwareType(transducerType);
            // Sending calibration data requires a real hardware type, so Undefined or Unknown throws in
            // that case only.
            if (type == HwTransducerType.Undefined || type == HwTransducerType.Unknown)
            {
                if (throwException)
                    throw new NotSupportedException();
            }
            Parameters param = new Parameters();
            param.Write<short>(type);
            param.Write<short>(AbrisSetup.ToHardwareOutput(output));
            param.Write<short>(AbrisSetup.GetStimulusParameter(signal, frequency));
            param.Write<short>(currentCalibrationLevel * 10);
            return param;
        }
    }
}
