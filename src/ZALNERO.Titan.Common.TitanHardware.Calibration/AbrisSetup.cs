/*
 * Converts between the general hardware enums and this namespace's output and transducer enums,
 * then sends ABRIS calibration data for three outputs. Both public paths start from the indexer,
 * which looks up the output's transducer type in calibrationSetup, and then ask the standard for
 * that type's calibration infos. SetDefaultCalibrations sends one run command per info, then one
 * stop command, under a 2 s timeout handler. Apply instead patches two 32-slot tables fetched
 * through CalibrationSetup.GetParameters at slots chosen by GetIndex, then writes both tables
 * back.
 */
using System;
using System.Collections.Generic;

using System.Threading;
using ZALNERO.Common.GeneralHardware.ABRIS.Calibration;
using ZALNERO.Common.GeneralHardware.ABRIS;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.StandardCommunication;


namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    /// <summary>
    /// Maps between the general and the Titan enum types and writes ABRIS calibration tables for
    /// the three supported outputs.
    /// </summary>
    class AbrisSetup : IAbrisSetup
    {
        /// <summary>
        /// Used only by the indexer to find which transducer type is set for an output.
        /// </summary>
        readonly CalibrationSetup calibrationSetup;
        readonly ZALNERO.Common.GeneralHardware.ABRIS.Calibration.IAbrisStandard standard;
        readonly IHardware hardware;

        public AbrisSetup(CalibrationSetup calibrationSetup, IHardware hardware)
        {
            this.calibrationSetup = calibrationSetup;
            this.hardware = hardware;
            // The standard is resolved once here and shared by SetDefaultCalibrations and Apply.
            standard = hardware.GetInterface<IAbrisStandard>();
        }

        #region implemented members of IAbrisSetup
        /// <summary>
        /// These three values are exactly the cases that ConvertTransducer and ToHardwareOutput
        /// accept. Any other output throws in both.
        /// </summary>
        public IEnumerable<OutputTransducer> SupportedOutputs
        {
            get
            {
                yield return OutputTransducer.TipMicPhilipsTdh;
                yield return OutputTransducer.HeadSetShure3A;
                yield return OutputTransducer.HeadSetShure3B;
            }
        }
        /// <summary>
        /// Round trip: HeadSetShure3B becomes the general HeadSetShure3B, calibrationSetup returns
        /// its general type (say Shure3B), and that maps back to Shure3B. A general type with no
        /// case in ConvertTransducerType comes back as Unknown.
        /// </summary>
        public TransducerType this[OutputTransducer outputTransducer]
        {
            get
            {
                return ConvertTransducerType(calibrationSetup[ConvertTransducer(outputTransducer)]);
            }
        }

        public void SetDefaultCalibrations(OutputTransducer outputTransducer)
        {
            TransducerType transducerType = this[outputTransducer];

            // An unknown transducer has no default table, so nothing is written to the device.
            if (transducerType == TransducerType.Unknown)
                return;

            // The same info sequence is passed on unchanged. The private overload converts the
            // output and type to hardware enums before anything is sent.
            var calibrationInfos = standard.GetCalibrationInfos(transducerType, outputTransducer);

            SetDefaultCalibrations(outputTransducer, transducerType, calibrationInfos);
        }

        /// <summary>
        /// Unlike SetDefaultCalibrations, this writes stored table values (max level and HL-to-SPL
        /// conversion) rather than running calibration commands.
        /// </summary>
        public void Apply(OutputTransducer outputTransducer)
        {

            // No Unknown check is made here, so the standard decides what an unknown type yields.
            TransducerType transducerType = this[outputTransducer];

            var calibrationInfos = standard.GetCalibrationInfos(transducerType, outputTransducer);

            SendValues(outputTransducer, calibrationInfos);
        }

        #endregion
        #region Convert
        private static ZALNERO.Common.GeneralHardware.Common.OutputTransducer ConvertTransducer(OutputTransducer outputTransducer)
        {
            switch (outputTransducer)
            {
                case OutputTransducer.TipMicPhilipsTdh:
                    return ZALNERO.Common.GeneralHardware.Common.OutputTransducer.TipMicPhilipsTdh;
                case OutputTransducer.HeadSetShure3A:
                    return ZALNERO.Common.GeneralHardware.Common.OutputTransducer.HeadSetShure3A;
                case OutputTransducer.HeadSetShure3B:
                    return ZALNERO.Common.GeneralHardware.Common.OutputTransducer.HeadSetShure3B;
                default:
                    // Only the three outputs in SupportedOutputs can be converted; any other
                    // output throws.
                    throw new NotSupportedException("Transducer not supported by impedance: " + outputTransducer);
            }
        }

        /// <summary>
        /// Reverse of the conversion above, used by the list form of Apply to filter out outputs
        /// this class cannot handle.
        /// </summary>
        private static OutputTransducer ConvertTransducer(ZALNERO.Common.GeneralHardware.Common.OutputTransducer outputTransducer)
        {
            switch (outputTransducer)
            {
                case ZALNERO.Common.GeneralHardware.Common.OutputTransducer.TipMicPhilipsTdh:
                    return OutputTransducer.TipMicPhilipsTdh;
                case ZALNERO.Common.GeneralHardware.Common.OutputTransducer.HeadSetShure3A:
                    return OutputTransducer.HeadSetShure3A;
                case ZALNERO.Common.GeneralHardware.Common.OutputTransducer.HeadSetShure3B:
                    return OutputTransducer.HeadSetShure3B;
            }

            // Unsupported outputs map to None, and Apply over a list skips them.
            return OutputTransducer.None;
        }

        /// <summary>
        /// Both IP30 and Shure3B map to the hardware IP30 type. Unknown maps to Undefined instead
        /// of throwing. Any value not listed throws ArgumentException.
        /// </summary>
        internal static HwTransducerType ToHardwareType(TransducerType transducerType)
        {
            switch (transducerType)
            {
                case TransducerType.Unknown:
                    return HwTransducerType.Undefined;
                case TransducerType.TDH39:
                    return HwTransducerType.TDH39;
                case TransducerType.IowProbe:
                    return HwTransducerType.IowProbe;
                case TransducerType.IowaProbe:
                    return HwTransducerType.IowaProbe;
                case TransducerType.Cir55:
                    return HwTransducerType.CIR55;
                case TransducerType.EarCupSanibel8:
                    return HwTransducerType.EarCupSanibel;
                case TransducerType.DD45:
                    return HwTransducerType.DD45;
                case TransducerType.Etymotics3A:
                    return HwTransducerType.EarTone3A;
                case TransducerType.IP30:
                case TransducerType.Shure3B:
                    return HwTransducerType.IP30;
                case TransducerType.Shure3BEarCupsSanibel8:
                    return HwTransducerType.IP30EarCupsSanibel;

                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Fixes which physical channel each output uses: TipMicPhilipsTdh goes to ProbeCh2, and
        /// the two headset outputs go to the left and right channels of headset 1.
        /// </summary>
        internal static HwOutputTransducer ToHardwareOutput(OutputTransducer outputTransducer)
        {
            switch (outputTransducer)
            {
                case OutputTransducer.TipMicPhilipsTdh:
                    return HwOutputTransducer.ProbeCh2;
                case OutputTransducer.HeadSetShure3A:
                    return HwOutputTransducer.Headset1Left;
                case OutputTransducer.HeadSetShure3B:
                    return HwOutputTransducer.Headset1Right;
                default:
                    throw new NotSupportedException("Transducer not supported by impedance: " + outputTransducer.ToString());
            }
        }

        /// <summary>
        /// These stimulus codes differ from the ones TransducerCalibration sends: here Tone is
        /// coded by frequency instead of sending the Hz value.
        /// </summary>
        internal static short GetStimulusParameter(SignalType signal, int frequency)
        {
            // Example: Tone at 2000 Hz gives code 7, and Wideband gives 4. Note that Tone250To500
            // (3) and Wideband (4) are not in the same order as their slots in GetIndex.
            switch(signal)
            {
                case SignalType.Click:
                    return 1;
                case SignalType.Warble:
                    return 2;
                case SignalType.Wideband:
                    return 4;
                case SignalType.Tone250To500:
                    return 3;
                case SignalType.Tone:
                    switch(frequency)
                    {
                        case 500:
                            return 5;
                        case 1000:
                            return 6;
                        case 2000:
                            return 7;
                        case 4000:
                            return 8;
                    }
                    // A tone frequency other than 500, 1000, 2000 or 4000 falls through to the
                    // exception.
                    break;

                case SignalType.Sweep:
                    if (frequency == 1000) // Currently only 1000 Hz give valid responses
                        return 0;
                    else
                        break;
            }

            // Reached for a Tone at an unlisted frequency, for a Sweep at any frequency but 1000,
            // and for any signal type without a case.
            throw new ArgumentException();
        }



        /// <summary>
        /// Any general type not listed becomes Unknown. So Etymotics3A, which ToHardwareType
        /// accepts, is never produced by this lookup.
        /// </summary>
        static TransducerType ConvertTransducerType(ZALNERO.Common.GeneralHardware.Common.TransducerType transducerType)
        {
            switch (transducerType)
            {
                case ZALNERO.Common.GeneralHardware.Common.TransducerType.IowProbe:
                    return TransducerType.IowProbe;
                case ZALNERO.Common.GeneralHardware.Common.TransducerType.IowaProbe:
                    return TransducerType.IowaProbe;
                case ZALNERO.Common.GeneralHardware.Common.TransducerType.TDH39:
                    return TransducerType.TDH39;
                case ZALNERO.Common.GeneralHardware.Common.TransducerType.Cir55:
                    return TransducerType.Cir55;
                case ZALNERO.Common.GeneralHardware.Common.TransducerType.EarCupSanibel8:
                    return TransducerType.EarCupSanibel8;
                case ZALNERO.Common.GeneralHardware.Common.TransducerType.Shure3B:
                    return TransducerType.Shure3B;
                case ZALNERO.Common.GeneralHardware.Common.TransducerType.DD45:
                    return TransducerType.DD45;
                case ZALNERO.Common.GeneralHardware.Common.TransducerType.IP30:
                    return TransducerType.IP30;
                case ZALNERO.Common.GeneralHardware.Common.TransducerType.Shure3BEarCupsSanibel8:
                    return TransducerType.Shure3BEarCupsSanibel8;
                default:
                    return TransducerType.Unknown;
            }
        }
        #endregion

        #region Save Default calibration
        /// <summary>
        /// Both conversions run before the timeout handler is set. An unsupported output therefore
        /// throws without changing the communication settings.
        /// </summary>
        void SetDefaultCalibrations(OutputTransducer outputTransducer, TransducerType transducerType, IEnumerable<CalibrationInfo> calibrationInfos)
        {
            var output = ToHardwareOutput(outputTransducer);
            var tType = ToHardwareType(transducerType);

            // Each calibration run can take up to 2 s; the handler is reset to null afterwards,
            // but an exception in the loop leaves it set.
            hardware.Communication.TimeoutHandler = (WaitHandle handle) => { return handle.WaitOne(2000); };

            // With an empty info sequence, no run command is sent, but the stop command below
            // still is.
            foreach (var calibrationInfo in calibrationInfos)
            {
                // One run command is sent per table entry; a single stop command follows all of
                // them.
                Parameters param = GetStartParameters(output, tType, calibrationInfo);
                // The command takes param by reference, and param is not read again after the
                // call.
                hardware.Communication.SendCommand((ushort)Command.SetProbeToneAndMicLevelCalibration, ref param); // Run calibration
            }

            // A single stop for the output ends the whole run sequence, so it is sent after the
            // loop rather than per entry.
            Parameters paramStop = GetStopParameters(output);
            hardware.Communication.SendCommand((ushort)Command.SetProbeToneAndMicLevelCalibration, ref paramStop); // Stop calibration

            // Clearing the handler restores the default wait for later commands on the shared
            // communication object.
            hardware.Communication.TimeoutHandler = null;
        }
        /// <summary>
        /// Builds eight 16-bit fields in this order: hardware type, output, stimulus code, max SPL
        /// level ×10, constant 1, default value ×10, constant 0, constant 1. A level of 100 dB is
        /// sent as 1000.
        /// </summary>
        static Parameters GetStartParameters(
            HwOutputTransducer output, 
            HwTransducerType transducerType,
            CalibrationInfo calibrationInfo)
        {
            // A zero value is refused as well as Unknown, so no run command is ever sent without a
            // real transducer type.
            if (transducerType == 0 || transducerType == HwTransducerType.Unknown)
                throw new NotSupportedException();

            Parameters param = new Parameters();
            param.Write((short)transducerType);
            param.Write((short)output);
            param.Write(GetStimulusParameter(calibrationInfo.Signal, calibrationInfo.Frequency));
            // Level and default value are sent in tenths of dB.
            param.Write((short)(calibrationInfo.MaxLevelSPL * 10));
            param.Write((short)1);
            param.Write((short)(calibrationInfo.DefaultCalibrationValue * 10));
            param.Write((short)0);
            param.Write((short)1);
            return param;
        }
        /// <summary>
        /// Keeps the eight-field layout of the start command, with the type field set to 0 and only
        /// the output filled in.
        /// </summary>
        static Parameters GetStopParameters(HwOutputTransducer output)
        {
            Parameters param = new Parameters();
            param.Write((short)0);
            param.Write((short)output);
            param.Write((short)0);
            param.Write((short)0);
            param.Write((short)0);
            param.Write((short)0);
            param.Write((short)0);
            param.Write((short)0);
            return param;
        }
        #endregion

        #region Send ABRIS data in abris calibration
        void SendValues(OutputTransducer output, IEnumerable<CalibrationInfo> calibrationInfos)
        {
            var hwOutput = ToHardwareOutput(output);
            // Both 32-slot tables are read from the device, patched in place, and written back
            // whole, so entries not listed keep their stored values.
            Parameters parametersMaxLevel = CalibrationSetup.GetParameters(hwOutput, 0, 32);
            Parameters parametersHlSplConversion = CalibrationSetup.GetParameters(hwOutput, 1, 32);

            // One offset base taken from the max-level table is used for both tables, so both must
            // be positioned identically by GetParameters.
            int pos = parametersMaxLevel.Position;


            bool changes = false;
            foreach (var calibrationInfo in calibrationInfos)
            {
                int frequency = calibrationInfo.Frequency;
                // GetIndex throws for Sweep and for unlisted tones. One such entry aborts the
                // method before either table is sent, discarding the patches already made.
                int index = GetIndex(calibrationInfo.Signal, frequency);
                // Each slot is a 16-bit value, so index 4 (Tone 1000 Hz) sits 8 bytes past the
                // start of the table.
                int offset = 2 * index + pos;
                parametersMaxLevel.Position = offset;
                // Values are written in tenths of dB: a max level of 90 becomes 900 in the slot.
                parametersMaxLevel.Write((short)(calibrationInfo.MaxLevelHL * 10));

                parametersHlSplConversion.Position = offset;
                parametersHlSplConversion.Write((short)(calibrationInfo.HlSplConversion * 10));
                // Marks that at least one slot was patched, which is what allows the two tables to
                // be sent.
                changes = true;
            }
            // With no calibration infos, nothing is sent to the device.
            if (!changes)
                return;
            IStandardCommunication comm = hardware.Communication;
            // The max-level table is sent before the conversion table, each as a separate command
            // of the same type.
            comm.SendCommand((ushort)Command.SetMaxAndHltosplLevelCalibrationValues, ref parametersMaxLevel);
            comm.SendCommand((ushort)Command.SetMaxAndHltosplLevelCalibrationValues, ref parametersHlSplConversion);
        }

        /// <summary>
        /// The slot order here is separate from the stimulus codes; both must be updated when a
        /// signal is added.
        /// </summary>
        static int GetIndex(SignalType signalType, int frequency)
        {
            // Slots run from 0 (Warble) to 7 (Click). Click goes to slot 7, so its value sits 14
            // bytes past the table start. Sweep has no slot even though GetStimulusParameter
            // accepts Sweep at 1000 Hz.
            switch(signalType)
            {

                case SignalType.Warble:
                    return 0;
                case SignalType.Wideband:
                    return 1;
                case SignalType.Tone250To500:
                    return 2;
                case SignalType.Tone:
                    switch(frequency)
                    {
                        case 500:
                            return 3;
                        case 1000:
                            return 4;
                        case 2000:
                            return 5;
                        case 4000:
                            return 6;
                    }
                    break;
                case SignalType.Click:
                    return 7;
            }

            throw new ArgumentException();
        }

        /// <summary>
        /// Each supported output gets its own full read, patch and write cycle. Outputs repeated in
        /// the list are applied again.
        /// </summary>
        internal void Apply(IEnumerable<ZALNERO.Common.GeneralHardware.Common.OutputTransducer> outputs)
        {
            foreach (ZALNERO.Common.GeneralHardware.Common.OutputTransducer output in outputs)
            {
                // Outputs that convert to None are skipped rather than thrown on, unlike the
                // single-output Apply.
                OutputTransducer convertedOutput = ConvertTransducer(output);
                if (convertedOutput == OutputTransducer.None)
                    continue;
                Apply(convertedOutput);
            }

        }
        #endregion
    }
}
