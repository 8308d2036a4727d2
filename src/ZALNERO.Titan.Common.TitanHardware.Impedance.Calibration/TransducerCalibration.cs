/*
 * Sets the output level calibration for one transducer output and stimulus. Setting Output looks
 * up the transducer type. Start sends a switch-on command and turns the reply into a calibration
 * value in dB, and setting CalibrationValue sends a new value straight back. Both conversions use
 * max and hlToSpl from the last Start reply, so Start must run before a value is sent. Signal
 * picks the command and stimulus field of every message.
 */
using System;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware.Calibration;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.Calibration
{
    class TransducerCalibration :MeasurementBase, ITransducerCalibration
    {
        OutputTransducer output;
        TransducerType transducerType;
        double calibrationValue;
        double max;
        double hlToSpl;
        readonly IImpedanceSetup setup;
        readonly IImpedanceStandard standard;


        public TransducerCalibration(IHardware hardware) 
            :base(hardware)
        {
            // The defaults are a 125 tone. NaN in CalibrationLevel tells Start to fill in the
            // standard's default level.
            Frequency = 125;
            Signal = ZALNERO.Common.GeneralHardware.Impedance.SignalType.Tone;
            CalibrationLevel = double.NaN;

            setup = hardware.GetInterface<IImpedanceSetup>();
            standard = hardware.GetInterface<IImpedanceStandard>();
        }


        public OutputTransducer Output
        {
            get { return output; }
            set 
            { 
                output = value;
                // The transducer type is cached here and refreshed only when Output is set again.
                transducerType = setup[output];
            }
        }
        public SignalType Signal
        {
            get;
            set;
        }
        public int Frequency
        {
            get;
            set;
        }
        public double CalibrationLevel
        {
            get;
            set;
        }
        public void UpdateConfiguration()
        {
            Start();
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
                // Setting the value sends it to the hardware at once through SendCalibration.
                SendCalibration();
            }
        }
        public double MinCalibrationValue
        {
            get { return 0; }
        }
        public double MaxCalibrationValue
        {
            get { return 30; }
        }

        public override bool GetFeatureSupported(string name)
        {
            if (name == "Signal" ||
                name == "Frequency" ||
                name == "CalibrationLevel" ||
                name == "CalibrationValue" ||
                name == "MinCalibrationValue" ||
                name == "MaxCalibrationValue")
            {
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
            get { return 0x40020001; }
        }

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            setup.Apply(output);

            // A NaN or double.MinValue level is replaced by the standard's default for the current
            // transducer, output, signal and frequency.
            if (double.IsNaN(CalibrationLevel) || CalibrationLevel == double.MinValue)
            {
                CalibrationLevel = standard.GetDefaultCalibrationLevel(transducerType, output, Signal, Frequency);
            }

            Parameters param = GetParametersOnOff(1);
            comm.SendCommand(GetCommand(), ref param);

            // The reply holds five shorts in tenths of a dB. The first two are skipped, then come
            // the hardware calibration value, max and hlToSpl.
            param.ReadInt16();
            param.ReadInt16();
            double calVal = param.ReadInt16() / 10.0;
            max = param.ReadInt16() / 10.0;
            hlToSpl = param.ReadInt16() / 10.0;

            // A hardware value of 50 or less, or above 150, is replaced by a calibration value of
            // 30, which equals MaxCalibrationValue. That value is sent back using the max and
            // hlToSpl just read.
            if (calVal <= 50 || calVal > 150)
            {
                // Invalid calibration value. Set default.
                calibrationValue = 30;
                SendCalibration();
                return;
            }

            // For a reply of 1000, 900 and 50 tenths, calVal = 100, max = 90 and hlToSpl = 5,
            // giving a calibration value of 5.
            calibrationValue = calVal - max - hlToSpl;
        }

        protected override void Stop(IStandardCommunication comm)
        {
            // The off command is only sent while the measurement is running and the link is
            // connected.
            if (running && comm.Connected)
            {
                Parameters param = GetParametersOnOff(0);
                comm.SendCommand(GetCommand(), ref param);
            }
        }

        protected override void ProcessHardwareMeasurement(System.IO.BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        void SendCalibration()
        {
            // Conversion from calibration value in dB to hardware value
            double calVal = calibrationValue + max + hlToSpl;

            Parameters param = GetParameters(true);
            param.Write((short)1);
            param.Write((short)(calVal * 10));
            param.Write((short)0);
            param.Write((short)1);
            
            hardware.Communication.SendCommand(GetCommand(), ref param);
        }

        Parameters GetParametersOnOff(short onOffFlag)
        {
            Parameters param = GetParameters(false);
            param.Write((short)0);
            param.Write((short)0);
            param.Write((short)0);
            param.Write(onOffFlag);
            return param;
        }

        Parameters GetParameters(bool throwException)
        {
            HwTransducerType hardwareTransducer = ImpedanceSetup.ToHardwareType(transducerType);

            // With throwException false, an unknown transducer type is still sent, so switching on
            // or off does not throw here. SendCalibration passes true and throws
            // NotSupportedException instead.
            if (hardwareTransducer == 0 || hardwareTransducer == HwTransducerType.Unknown)
            {
                if (throwException)
                    throw new NotSupportedException();
            }

            Parameters param = new Parameters();
            param.Write((short)hardwareTransducer);
            param.Write((short)ImpedanceSetup.ToHardwareOutput(output));
            param.Write(GetStimulusParameter());
            // The level is sent in tenths, truncated by the cast.
            param.Write((short)(CalibrationLevel * 10));
            return param;
        }

        short GetStimulusParameter()
        {
            // Tone and sweep carry Frequency, and the other signals carry a fixed code. Any other
            // signal throws ArgumentException.
            switch (Signal)
            {
                case SignalType.Tone:
                case SignalType.Sweep:
                    return (short)Frequency;
                case SignalType.Warble:
                    return 2;
                case SignalType.Wideband:
                    return 4;
                case SignalType.Click:
                    return 1;
                default:
                    throw new ArgumentException();
            }
        }

        ushort GetCommand()
        {
            // Tone uses the pure tone command and sweep the narrow band noise command, while
            // warble, click and wideband share one command.
            switch (Signal)
            {
                case SignalType.Tone:
                    return (ushort)Command.SetPureToneLevelCalibration;
                case SignalType.Sweep:
                    return (ushort)Command.SetNarrowBandNoiseLevelCalibration;
                case SignalType.Warble:
                case SignalType.Click:
                case SignalType.Wideband:
                    return (ushort)Command.SetNoiseAndOtherStimulusLevelCalibration;
                default:
                    throw new ArgumentException();
            }
        }

    }
}
