/*
 * Calibrates the click-monitor output and reads back the probe microphone gain. Start registers a
 * gain event receiver, reads the transducer type from the calibration setup, and then takes either
 * the reference path or the calibration path. Every exchange with the device goes through
 * SendCommand, which writes six shorts: level, set flag, total output, gain flag, stimulus and
 * on/off flag. The calibrationValue and transducerType fields are shared, so Start must run before
 * CalibrationValue is set while running or CalculateGain is called. Stop removes the receiver and
 * switches the output off.
 */
#region Using Directives

using System;
using ZALNERO.Common.GeneralHardware.Auxiliary.Calibration;
using ZALNERO.Common.GeneralHardware.Common;
using ZALNERO.Common.StandardCommunication;
using HwTransducerType = ZALNERO.Titan.Common.TitanHardware.Common.TransducerType;

using ZALNERO.Titan.Common.TitanHardware.Calibration;
using System.IO;

#endregion

namespace ZALNERO.Titan.Common.TitanHardware.Auxiliary
{
    /// <summary>
    /// Calibrates the click-monitor output against a fixed level of 95 and reads back the probe
    /// microphone gain.
    /// </summary>
    class ClickMonitorCalibration : MeasurementBase, IClickMonitorCalibration
    {
        #region Private Fields

        /// <summary>
        /// Chooses the Start path and maps to stimulus parameter 0 or 1; any other value makes
        /// GetStimulusParameter throw ArgumentException.
        /// </summary>
        private SignalType signal;

        private readonly CalibrationSetup calibrationSetup;

        /// <summary>
        /// Read afresh from the calibration setup on every Start; SendCommand checks it before each
        /// command.
        /// </summary>
        private TransducerType transducerType;

        /// <summary>
        /// Offset above the fixed level of 95. For example, 30 gives a total output of 125, which
        /// is sent as 1250.
        /// </summary>
        private double calibrationValue;

        private double gain;

        /// <summary>
        /// Supplies the minimum and maximum gain bounds that CalculateGain checks against.
        /// </summary>
        private readonly ICalibrationNorms calibrationNorms = CalibrationNorms.Instance;

        #endregion

        #region Constructor

        public ClickMonitorCalibration(TitanHardware hardware)
            : base(hardware)
        {
            this.calibrationSetup = hardware.CalibrationSetup;
        }

        #endregion

        public SignalType Signal
        {
            get { return signal; }
            set { signal = value; }
        }

        public double CalibrationValue
        {
            get { return calibrationValue; }
            set
            {
                calibrationValue = value;
                // A new value is sent to the device right away only while the measurement is
                // running.
                if (this.running == true)
                {
                    SendCalibration();
                }
            }
        }

        public double CalibrationLevel
        {
            // Fixed base level, written as the first short of every command and added to the
            // offset to form the total.
            get { return 95; }
        }

        #region Public Methods

        /// <summary>
        /// Sends a command with gain calculation and output on, and without setting a value. It
        /// throws NotSupportedException when the transducer type maps to Undefined.
        /// </summary>
        public void CalculateGain()
        {
            Parameters reply = SendCommand(false, true, true);
            // The reply holds one more short before the float gain, and that short is not used.
            reply.ReadInt16();
            gain = reply.ReadSingle();

            // The result event fires before the range checks, so listeners get the gain even when
            // it is out of range.
            if (this.ProbeMichrophoneResult != null)
                this.ProbeMichrophoneResult(gain);

            double minMicrophoneGain;
            minMicrophoneGain = calibrationNorms.GetProbeMicrophoneGainNormMin();
            if (gain < minMicrophoneGain)
            {
                if (this.ProbeMichrophoneGainOutOfRange != null)
                    this.ProbeMichrophoneGainOutOfRange(ErrorRange.Low, minMicrophoneGain);
            }
            double maxMicrophoneGain;
            maxMicrophoneGain = calibrationNorms.GetProbeMicrophoneGainNormMax();
            // Each bound is checked on its own, and the event reports the bound that was crossed.
            if (gain > maxMicrophoneGain)
            {
                if (this.ProbeMichrophoneGainOutOfRange != null)
                    this.ProbeMichrophoneGainOutOfRange(ErrorRange.High, maxMicrophoneGain);
            }
        }

        public double Gain
        {
            get { return gain; }
        }

        public event MichrophoneResultDelegate ProbeMichrophoneResult;

        public event MichrophoneRangeDelegate ProbeMichrophoneGainOutOfRange;

        #endregion

        #region MeasurementBase Overrides

        public override bool GetFeatureSupported(string name)
        {
            return false;
        }

        public override Type GetInterfaceType
        {
            get { return typeof(IClickMonitorCalibration); }
        }

        public override int MeasurementId
        {
            get { return (int)QueryType.ClickMonitorCalibration; }
        }

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            // Gains that the device reports unasked while the output is on arrive through
            // MicrophoneGainMeasured.
            comm.SetEventReceiver(EventCode.ClickMonitorMeasured, MicrophoneGainMeasured);
            this.transducerType = this.calibrationSetup[OutputTransducer.ClickMonitorTransducer];

            if (this.signal == SignalType.Reference)
            {
                this.StartReference();
            }
            else
            {
                this.StartCalibration();
            }
        }

        protected override void Stop(IStandardCommunication comm)
        {
            // The receiver is removed even when the measurement is not running or the link is
            // down.
            comm.RemoveEventReceiver(EventCode.ClickMonitorMeasured);
            if (this.running && comm.Connected)
            {
                // With all flags false, this only switches the output off. The type check lets it
                // through even for an unknown transducer.
                this.SendCommand(false, false, false);
            }
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new System.NotSupportedException("The method or operation is not supported.");
        }

        #endregion

        #region Private Methods

        private void StartReference()
        {
            // The reply is ignored here; the offset is simply forced to the default.
            SendCommand(false, false, true);
            this.calibrationValue = 30;
            this.SendCalibration();
        }

        private void StartCalibration()
        {
            Parameters reply = SendCommand(false, false, true);

            // The device reports the level in tenths, so 1250 means 125.0, and the offset would
            // then be 30.0.
            double currentCalibrationLevel = reply.ReadInt16() / 10.0;
            this.gain = reply.ReadSingle();

            // For example, a reported 125.0 minus 95 gives an offset of 30.
            this.calibrationValue = currentCalibrationLevel - this.CalibrationLevel;

            // An implausible gain or an offset that is not positive is replaced by the default
            // offset of 30, and that default is sent.
            if (gain <= -500 || gain > 500 || calibrationValue <= 0)
            {
                gain = 0;
                calibrationValue = 30;
                SendCalibration();
            }
        }

        private void SendCalibration()
        {
            SendCommand(true, false, true);
        }

        /// <summary>
        /// Throws when the transducer type is unknown and a value is being set or a gain
        /// calculated. Switching the output on or off alone is still allowed.
        /// </summary>
        private Parameters SendCommand(bool setValue, bool calculateGain, bool turnOn)
        {
            if (ToHardwareType(this.transducerType) == HwTransducerType.Undefined
                && (setValue || calculateGain))
            {
                throw new NotSupportedException();
            }

            // The total is computed and sent on every command, including off and gain requests, so
            // the device always receives the current offset.
            double totalOutput = this.calibrationValue + this.CalibrationLevel;

            var parameters = new Parameters();
            // Levels are sent in tenths; for example, 95 is sent as 950.
            parameters.Write<short>(this.CalibrationLevel * 10.0);
            parameters.Write(setValue ? (short)1 : (short)0);
            parameters.Write<short>(totalOutput * 10.0);
            parameters.Write(calculateGain ? (short)1 : (short)0);
            parameters.Write(this.GetStimulusParameter());
            parameters.Write(turnOn ? (short)1 : (short)0);
            // Parameters is passed by ref, and the reads after this call take the reply from it.
            this.hardware.Communication.SendCommand(HardwareCommand.SetupClickMonitor, ref parameters);

            // Skips the two leading shorts of the reply, so callers start reading at their own
            // fields.
            parameters.ReadInt16();
            parameters.ReadInt16();
            return parameters;
        }

        private short GetStimulusParameter()
        {
            switch (signal)
            {
                case SignalType.Reference:
                    return 0;
                case SignalType.Calibration:
                    return 1;
                default:
                    // A signal other than Reference or Calibration makes every command fail after
                    // the type check.
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Unknown maps to Undefined, which blocks only set and gain commands. Any type other than
        /// CM01, CM10 or Unknown throws ArgumentException, even for plain on and off.
        /// </summary>
        private static HwTransducerType ToHardwareType(TransducerType transducerType)
        {
            switch (transducerType)
            {
                case TransducerType.Unknown: return HwTransducerType.Undefined;
                case TransducerType.CM01: return HwTransducerType.IowProbe;
                case TransducerType.CM10: return HwTransducerType.IowaProbe;
                default: throw new ArgumentException();
            }
        }

        private void MicrophoneGainMeasured(ushort command, Parameters parameters, Stream stream, int length)
        {
            // The event-driven reading carries only a float, and unlike CalculateGain it is passed
            // on without a range check or storing it in gain.
            double microphoneGain = parameters.ReadSingle();
            if (ProbeMichrophoneResult != null)
                ProbeMichrophoneResult(microphoneGain);
        }

        #endregion
    }
}
