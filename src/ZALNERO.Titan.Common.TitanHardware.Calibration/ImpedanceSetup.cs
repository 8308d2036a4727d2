/*
 * Sends impedance calibration values for the Signal and Speaker outputs to the hardware. The
 * transducer fitted on an output is read from the CalibrationSetup indexer and mapped into the
 * impedance enumerations. The calibration table for that transducer and output comes from an
 * IImpedanceStandard, which is fetched once from the hardware in the constructor.
 * SetDefaultCalibrations and Apply both split that table into three signal groups: binaural,
 * monaural, and steady tone with ultra short pulse and multitone. Each group is packed as tenths
 * into a Parameters buffer and sent with SetMaxAndHltosplLevelCalibrationValues, and the send is
 * skipped when no entry matched.
 */
using ZALNERO.Common.GeneralHardware.Common;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using ZALNERO.Common.StandardCommunication;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
	using Common = ZALNERO.Common.GeneralHardware.Common;
	using OutputTransducer = ZALNERO.Common.GeneralHardware.Impedance.Calibration.OutputTransducer;
	using TransducerType = ZALNERO.Common.GeneralHardware.Impedance.Calibration.TransducerType;

	internal class ImpedanceSetup : IImpedanceSetup
	{
		/// <summary>
		/// Must stay sorted ascending, because SetDefaultCalibrations searches it with
		/// Array.BinarySearch. In SendValues a frequency's position here is its slot; for example,
		/// 1000 Hz is index 4.
		/// </summary>
		private static readonly int[] StandardFrequencies = { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };
		private readonly CalibrationSetup calibrationSetup;
		private readonly IImpedanceStandard standard;
		private readonly IHardware hardware;

		public ImpedanceSetup(CalibrationSetup calibrationSetup, IHardware hardware)
		{
			this.calibrationSetup = calibrationSetup;
			this.hardware = hardware;
			standard = hardware.GetInterface<IImpedanceStandard>();
		}

		public IEnumerable<OutputTransducer> SupportedOutputs
		{
			get
			{
				yield return OutputTransducer.Signal;
				yield return OutputTransducer.Speaker;
			}
		}

		/// <summary>
		/// Maps the impedance output to the general one (Signal to Phone, Speaker to ContraPhone),
		/// reads the transducer configured there and maps it back. Types with no impedance
		/// counterpart become None, and outputs other than Signal or Speaker throw
		/// NotSupportedException.
		/// </summary>
		public TransducerType this[OutputTransducer outputTransducer] => ConvertTransducerType(calibrationSetup[ConvertTransducer(outputTransducer)]);

		public void SetDefaultCalibrations(OutputTransducer outputTransducer)
		{
			TransducerType transducerType = this[outputTransducer];

			// No transducer means there is nothing to calibrate, so no command is sent.
			if (transducerType == TransducerType.None)
			{
				return;
			}

			CalibrationInfo[] calibrationInfos = standard.GetCalibrationInfos(transducerType, outputTransducer).ToArray();
		
			// The numbers 1, 2 and 4 are written as the third value of each payload. The same
			// array is filtered three times, once per group.
			SetDefaultCalibrations(transducerType, calibrationInfos, 1, SignalType.BinauralSignal);
			SetDefaultCalibrations(transducerType, calibrationInfos, 2, SignalType.MonauralSignal);
			SetDefaultCalibrations(transducerType, calibrationInfos, 4, SignalType.SteadyTone, SignalType.UltraShortPulse, SignalType.Multitone);
		}

		public void Apply(OutputTransducer outputTransducer)
		{
			TransducerType transducerType = this[outputTransducer];
			// Sends both the max HL levels and the HL-to-SPL conversion factors for every signal
			// group.
			SendValues(outputTransducer, standard.GetCalibrationInfos(transducerType, outputTransducer).ToArray());
		}

		#region Conversions

		private static Common.OutputTransducer ConvertTransducer(OutputTransducer outputTransducer)
		{
			switch (outputTransducer)
			{
				case OutputTransducer.Signal:
					return Common.OutputTransducer.Phone;
				case OutputTransducer.Speaker:
					return Common.OutputTransducer.ContraPhone;
				default:
					throw new NotSupportedException("Transducer not supported by impedance: " + outputTransducer);
			}
		}

		/// <summary>
		/// Returns None instead of throwing, so Apply(IEnumerable) can skip outputs the impedance
		/// side does not handle.
		/// </summary>
		private static OutputTransducer ConvertTransducer(Common.OutputTransducer outputTransducer)
		{
			switch (outputTransducer)
			{
				case Common.OutputTransducer.Phone:
					return OutputTransducer.Signal;
				case Common.OutputTransducer.ContraPhone:
					return OutputTransducer.Speaker;
				default:
					return OutputTransducer.None;
			}
		}

		public static TransducerType ConvertTransducerType(Common.TransducerType transducerType)
		{
			switch (transducerType)
			{
				case Common.TransducerType.Probe:
					return TransducerType.Probe;
				case Common.TransducerType.DD45:
					return TransducerType.DD45;
				case Common.TransducerType.TDH39:
					return TransducerType.TDH39;
				case Common.TransducerType.IowaProbe:
					return TransducerType.IowaProbe;
				case Common.TransducerType.IP30:
					return TransducerType.IP30;
				case Common.TransducerType.CIR55:
					return TransducerType.CIR55;
				case Common.TransducerType.EarTone3A:
					return TransducerType.EarTone3A;
				case Common.TransducerType.EarTone5A:
					return TransducerType.EarTone5A;
				default:
					return TransducerType.None;
			}
		}

		/// <summary>
		/// Probe maps to IowProbe, which is separate from IowaProbe. Any value not listed throws
		/// ArgumentException.
		/// </summary>
		internal static HwTransducerType ToHardwareType(TransducerType transducerType)
		{
			switch (transducerType)
			{
				case TransducerType.Unknown:
					return HwTransducerType.Unknown; 
				case TransducerType.None:
					return HwTransducerType.Undefined;
				case TransducerType.DD45:
					return HwTransducerType.DD45; 
				case TransducerType.Probe:
					return HwTransducerType.IowProbe; 
				case TransducerType.TDH39:
					return HwTransducerType.TDH39; 
				case TransducerType.CIR55:
					return HwTransducerType.CIR55; 
				case TransducerType.EarTone3A:
					return HwTransducerType.EarTone3A; 
				case TransducerType.HDA200:
					return HwTransducerType.HDA200; 
				case TransducerType.HDA280:
					return HwTransducerType.HDA280; 
				case TransducerType.IP30:
					return HwTransducerType.IP30;
				case TransducerType.IowaProbe:
					return HwTransducerType.IowaProbe;
				default:
					throw new ArgumentException();
			}
		}

		internal static HwOutputTransducer ToHardwareOutput(OutputTransducer outputTransducer)
		{
			switch (outputTransducer)
			{
				case OutputTransducer.Signal:
					return HwOutputTransducer.ProbeIpsi; 
				case OutputTransducer.Speaker:
					return HwOutputTransducer.ContraPhone; 
				default:
					throw new NotSupportedException("Transducer not supported by impedance: " + outputTransducer);
			}
		}

		#endregion

		/// <summary>
		/// The payload is a leading 2, the hardware transducer type and the signal group, then one
		/// short per matching entry in table order. Values are scaled by 10, so a default of 95.5
		/// is written as 955.
		/// </summary>
		private void SetDefaultCalibrations(TransducerType transducerType, IEnumerable<CalibrationInfo> calibrationInfos, short signalGroup, params SignalType[] signals)
		{
			Parameters parameters = new Parameters();
			parameters.Write<short>((short)2);
			parameters.Write<short>(ToHardwareType(transducerType));
			parameters.Write<short>(signalGroup);
			bool isSendingNeeded = false;

			foreach (CalibrationInfo calibrationInfo in calibrationInfos)
			{
				SignalType signalType = calibrationInfo.Signal;

				// Entries whose signal is not in this group are skipped entirely.
				if (Array.IndexOf(signals, signalType) >= 0)
				{
					int frequency = calibrationInfo.Frequency;

					// An entry is kept when its frequency is 0 or is one of StandardFrequencies.
					// For example, 1000 Hz is kept and 1250 Hz is dropped.
					if (frequency == 0 || Array.BinarySearch(StandardFrequencies, frequency) >= 0)
					{
						parameters.Write<short>(calibrationInfo.DefaultCalibrationValue * 10d);
						isSendingNeeded = true;
					}
				}
			}

			// If no entry matched, the header-only buffer is never sent.
			if (isSendingNeeded)
			{
				hardware.Communication.SendCommand((ushort)Command.SetMaxAndHltosplLevelCalibrationValues, ref parameters);
			}
		}

		private void SendValues(OutputTransducer output, CalibrationInfo[] calibrationInfos)
		{
			SendValues(output, calibrationInfos, 1, SignalType.BinauralSignal);
			SendValues(output, calibrationInfos, 2, SignalType.MonauralSignal);
			SendValues(output, calibrationInfos, 4, SignalType.SteadyTone, SignalType.UltraShortPulse, SignalType.Multitone);
		}

		/// <summary>
		/// Builds two buffers from CalibrationSetup.GetParameters for the same output and group:
		/// selector 0 holds max levels and selector 1 holds conversion factors. Each matching value
		/// is written at a fixed slot, not appended, so slots with no entry keep whatever
		/// GetParameters put there.
		/// </summary>
		private void SendValues(OutputTransducer output, IEnumerable<CalibrationInfo> calibrationInfos, short calDataType, params SignalType[] signals)
		{
			HwOutputTransducer outputTransducer = ToHardwareOutput(output);
			Parameters maxLevels = CalibrationSetup.GetParameters(outputTransducer, 0, calDataType);
			Parameters conversionFactor = CalibrationSetup.GetParameters(outputTransducer, 1, calDataType);
			// Position just after the header that GetParameters wrote. Both buffers are assumed to
			// share it, because the same index is used for each.
			int pointer = maxLevels.Position;
			bool isSendingNeeded = false;

			foreach (CalibrationInfo calibrationInfo in calibrationInfos)
			{
				int index;
				SignalType signalType = calibrationInfo.Signal;
				int frequency = calibrationInfo.Frequency;

				// With several signals, the slot is the signal's index in signals, for example
				// Multitone is 2. With a single signal, the slot is the frequency's index in
				// StandardFrequencies.
				if (signals.Length > 1)
				{
					index = Array.IndexOf(signals, signalType);
				}
				else if (signals[0] == signalType)
				{
					// A frequency that is not in the table gives -1, so that entry is skipped.
					index = Array.IndexOf(StandardFrequencies, frequency);
				}
				else
				{
					index = -1;
				}

				if (index >= 0)
				{
					// Each short takes two positions. For example, with pointer 6, MonauralSignal
					// at 2000 Hz gets index 6 and is written at position 18.
					index = index * 2 + pointer;
					maxLevels.Position = index;
					conversionFactor.Position = index;
					maxLevels.Write<short>(calibrationInfo.MaxLevelHL * 10d);
					conversionFactor.Write<short>(calibrationInfo.HlSplConversion * 10d);
					isSendingNeeded = true;
				}
			}

			if (isSendingNeeded)
			{
				IStandardCommunication communication = hardware.Communication;
				// While these two commands are sent, each reply wait is limited to 2000 ms. The
				// handler is cleared afterwards.
				communication.TimeoutHandler = (System.Threading.WaitHandle handle) => handle.WaitOne(2000);
				communication.SendCommand((ushort)Command.SetMaxAndHltosplLevelCalibrationValues, ref maxLevels);
				communication.SendCommand((ushort)Command.SetMaxAndHltosplLevelCalibrationValues, ref conversionFactor);
				communication.TimeoutHandler = null;
			}
		}

		/// <summary>
		/// Applies every output in the list that maps to Signal or Speaker and ignores the rest.
		/// </summary>
		internal void Apply(IEnumerable<Common.OutputTransducer> outputs)
		{
			foreach (Common.OutputTransducer output in outputs)
			{
				OutputTransducer outputEnum = ConvertTransducer(output);
				if (outputEnum != OutputTransducer.None)
				{
					Apply(outputEnum);
				}
			}
		}
	}
}
