/*
 * Runs a TEOAE probe calibration over the hardware link, with every request going through
 * SendCommand. SendCommand packs the fixed calibration level, the current signal level, and set,
 * calculate and on/off flags, sends them, and returns the reply with two echoed values skipped.
 * Start registers an asynchronous gain receiver and then, depending on the signal, either turns on
 * sound with a reference value or reads back a measured level and derives the calibration value.
 * The calibration value is an offset above the fixed level of 95, and setting it while running
 * sends it straight to the hardware. Stop unregisters the receiver and turns the sound off.
 */
using System;
using System.IO;
using ZALNERO.Common.GeneralHardware.Common;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.GeneralHardware.TEOAE.Calibration;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.Tools;

namespace ZALNERO.Titan.Common.TitanHardware.TEOAE.Calibration
{
	internal class TeoaeCalibration : MeasurementBase, ITeoaeCalibration
	{
		private SignalType signal;
		private readonly ZALNERO.Titan.Common.TitanHardware.Calibration.CalibrationSetup calibrationSetup;
		private readonly ICalibrationNorms calibrationNorms = ZALNERO.Titan.Common.TitanHardware.Calibration.CalibrationNorms.Instance;
		private TransducerType transducerType;
		private double calibrationValue;
		private double gain;

		public TeoaeCalibration(GenericHardware hardware)
			: base(hardware)
		{
			calibrationSetup = hardware.CalibrationSetup;
		}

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
				// Outside a run the value is only stored; Start's paths overwrite it.
				if (running) SendCalibration();
			}
		}

		public double CalibrationLevel => 95;

		public void CalculateGain()
		{
			// Asks the hardware to compute the gain. The first returned short is skipped and the
			// second is the gain in tenths, so 123 gives 12.3.
			Parameters results = SendCommand(false, true, true);

			results.ReadInt16();
			gain = results.ReadInt16() / 10.0;
			if (ProbeMichrophoneResult != null) ProbeMichrophoneResult(gain);

			// The min and max checks are independent, so with min below max at most one
			// out-of-range event fires.
			double gainLimit = calibrationNorms.GetProbeMicrophoneGainNormMin(signal);
			if (gain < gainLimit && ProbeMichrophoneGainOutOfRange != null) ProbeMichrophoneGainOutOfRange(ErrorRange.Min, gainLimit);

			gainLimit = calibrationNorms.GetProbeMicrophoneGainNormMax(signal);
			if (gain > gainLimit && ProbeMichrophoneGainOutOfRange != null) ProbeMichrophoneGainOutOfRange(ErrorRange.Max, gainLimit);
		}

		public event MichrophoneResultDelegate ProbeMichrophoneResult;
		public event MichrophoneRangeDelegate ProbeMichrophoneGainOutOfRange;

		public double Gain => gain;

		/// <summary>
		/// For dual speakers the range is fixed at 0 to 1 instead of coming from the norms.
		/// </summary>
		public double MinGain => signal == SignalType.DualSpeakers ? 0 : calibrationNorms.GetProbeMicrophoneGainNormMin(signal);

		public double MaxGain => signal == SignalType.DualSpeakers ? 1 : calibrationNorms.GetProbeMicrophoneGainNormMax(signal);

		public override bool GetFeatureSupported(string name)
		{
			return false;
		}

		public override Type GetInterfaceType => typeof(ITeoaeCalibration);

		public override int MeasurementId => (int)MeasurementType.TeoaeCalibration;

		protected override void Start(IStandardCommunication comm, bool commandLogMode)
		{
			comm.SetEventReceiver((ushort)CommandNumbersHigh.TeProbeMicrophoneChecked, MicrophoneGainMeasured);

			// Must be read before any SendCommand, because SendCommand converts it and rejects
			// unusable types.
			transducerType = calibrationSetup[OutputTransducer.IowProbe];
			switch (signal)
			{
				case SignalType.DualSpeakers:
					StartReference();
					break;
				default:
					StartCalibration();
					break;
			}
		}

		protected override void Stop(IStandardCommunication comm)
		{
			// The receiver is removed even when the measurement is not running or the link is
			// down.
			comm.RemoveEventReceiver((ushort)CommandNumbersHigh.TeProbeMicrophoneChecked);
			if (!running || !comm.Connected) return;

			// Stop
			SendCommand(false, false, false);
		}

		protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
		{
			throw new System.NotSupportedException("The method or operation is not supported.");
		}

		private void StartReference()
		{
			// Turn on sound
			SendCommand(false, false, true);

			// Set calibration value in hardware
			calibrationValue = 30;
			SendCalibration();
		}

		private void StartCalibration()
		{
			Parameters results = SendCommand(false, false, true);

			// The reply carries the measured signal level and the gain, both in tenths. For
			// example, 1250 gives 125.0 and a calibration value of 125.0 − 95 = 30.
			double signalLevel = results.ReadInt16() / 10.0;
			gain = results.ReadInt16() / 10.0;

			calibrationValue = signalLevel - CalibrationLevel;

			// If gain and level isn't sane, use reference values instead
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

		private Parameters SendCommand(bool setValue, bool calculateGain, bool turnOn)
		{
			HwTransducerType hardwareTransducerType = ToHardwareType(transducerType);

			// An undefined transducer is tolerated only for plain on/off commands, not for setting
			// a value or computing gain.
			if ((hardwareTransducerType == HwTransducerType.Undefined || hardwareTransducerType == HwTransducerType.Unknown) &&
				(setValue || calculateGain))
				throw new System.NotSupportedException();

			double signalLevel = calibrationValue + CalibrationLevel;

			// Tell hardware to set calibration level and save it
			Parameters parameters = new Parameters();
			// Levels are sent in tenths, so 95 goes as 950 and a signal level of 125 as 1250. The
			// field order is the command layout.
			parameters.Write<short>(CalibrationLevel * 10);
			parameters.Write<short>(setValue ? (short)1 : (short)0);
			parameters.Write<short>(signalLevel * 10);
			parameters.Write<short>(calculateGain ? (short)1 : (short)0);
			parameters.Write<SignalType>(signal);
			parameters.Write<short>(turnOn ? (short)1 : (short)0);
			hardware.Communication.SendCommand((ushort)CommandNumbersHigh.TeProbeMicrophoneCheck, ref parameters);

			// The reply is read from the same parameters object passed by ref; the two echoed
			// levels are consumed so the caller starts at the payload.
			parameters.ReadInt16(); // CalibrationLevel (95)
			parameters.ReadInt16(); // CalibrationSignalLevel (CalibrationLevel + CalibrationValue)
			return parameters;
		}

		private static HwTransducerType ToHardwareType(TransducerType transducerType)
		{
			switch (transducerType)
			{
				case TransducerType.None:
					return HwTransducerType.Undefined;
				case TransducerType.IowProbe:
					return HwTransducerType.IowProbe;
				case TransducerType.IowaProbe:
					return HwTransducerType.IowaProbe;
				default:
					// Any transducer other than None, IowProbe and IowaProbe throws.
					throw new System.ArgumentException();
			}
		}

		private void MicrophoneGainMeasured(ushort command, Parameters parameters, Stream stream, int length)
		{
			// Gain arrives unsolicited in tenths and is forwarded as decibel-style units without
			// updating the stored gain.
			double gainTenths = parameters.ReadInt16();
			if (ProbeMichrophoneResult != null) ProbeMichrophoneResult(gainTenths / 10);
		}

	}
}
