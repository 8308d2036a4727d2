/*
 * Presents the DPOAE view of the probe: two outputs, ProbeIpsi and ProbeIpsiMagnitude, both backed
 * by the general ProbeIpsi entry of CalibrationSetup, with only the Iow and Iowa probe types
 * recognised. SetDefaultCalibrations takes calibration entries from the IDpoaeStandard interface
 * obtained from the hardware. It sends one SetDpPuretoneLevelCalibration command per entry, then a
 * closing command of zeros for the same output.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware.Common;
using ZALNERO.Common.GeneralHardware.Common.Calibration;
using ZALNERO.Common.GeneralHardware.OAE.Calibration;
using ZALNERO.Common.StandardCommunication;
using OutputTransducer = ZALNERO.Common.GeneralHardware.OAE.Calibration.OutputTransducer;
using TransducerType = ZALNERO.Common.GeneralHardware.OAE.Calibration.TransducerType;
using CalibrationInfo = ZALNERO.Common.GeneralHardware.OAE.Calibration.CalibrationInfo;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    class DpoaeSetup : IDpoaeSetup
    {
        /// <summary>
        /// Kept in ascending order, which Array.BinarySearch in GetStartParameters requires.
        /// </summary>
        private static readonly int[] StandardFrequencies = { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };

        private readonly CalibrationSetup calibrationSetup;
        private readonly IDpoaeStandard standard;
        private readonly IHardware hardware;

        public DpoaeSetup(CalibrationSetup calibrationSetup, IHardware hardware)
        {
            this.calibrationSetup = calibrationSetup;
            this.hardware = hardware;
            this.standard = hardware.GetInterface<IDpoaeStandard>();
        }

        public IEnumerable<OutputTransducer> SupportedOutputs
        {
            get
            {
                yield return OutputTransducer.ProbeIpsi;
                yield return OutputTransducer.ProbeIpsiMagnitude;
            }
        }

        /// <summary>
        /// Both outputs read the same underlying ProbeIpsi type; any type other than IowProbe or
        /// IowaProbe reads as Unknown, and CalibrationSetup's getter throws if ProbeIpsi has not
        /// been loaded.
        /// </summary>
        public TransducerType this[OutputTransducer outputTransducer]
        {
            get
            {
                return ConvertTransducerType(calibrationSetup[ConvertTransducer(outputTransducer)]);
            }
        }

        /// <summary>
        /// An Unknown type returns early, so no command is sent at all.
        /// </summary>
        public void SetDefaultCalibrations(OutputTransducer outputTransducer)
        {
            var transducerType = this[outputTransducer];
            if (transducerType == TransducerType.Unknown)
                return;
            var calibrationInfos = standard.GetCalibrationInfos(transducerType, outputTransducer);
            SetDefaultCalibrations(outputTransducer, transducerType, calibrationInfos);
        }

        public void Apply(OutputTransducer outputTransducer)
        {
            //No need on Titan
        }

        /// <summary>
        /// Both DPOAE outputs map to the same general output; any other value throws
        /// NotSupportedException.
        /// </summary>
        private static ZALNERO.Common.GeneralHardware.Common.OutputTransducer ConvertTransducer(OutputTransducer outputTransducer)
        {
            if (outputTransducer == OutputTransducer.ProbeIpsi || outputTransducer == OutputTransducer.ProbeIpsiMagnitude)
                return ZALNERO.Common.GeneralHardware.Common.OutputTransducer.ProbeIpsi;
            throw new NotSupportedException("Transducer not supported by impedance: " + outputTransducer);
        }

        private static TransducerType ConvertTransducerType(ZALNERO.Common.GeneralHardware.Common.TransducerType transducerType)
        {
            switch (transducerType)
            {
                case ZALNERO.Common.GeneralHardware.Common.TransducerType.IowProbe:
                    return TransducerType.IowProbe;
                case ZALNERO.Common.GeneralHardware.Common.TransducerType.IowaProbe:
                    return TransducerType.IowaProbe;
                default:
                    return TransducerType.Unknown;
            }
        }

        internal static HwTransducerType ToHardwareType(TransducerType transducerType)
        {
            switch (transducerType)
            {
                case TransducerType.Unknown:
                    return HwTransducerType.Undefined;
                case TransducerType.IowProbe:
                    return HwTransducerType.IowProbe;
                case TransducerType.IowaProbe:
                    return HwTransducerType.IowaProbe;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Unlike ConvertTransducer, this gives the magnitude output its own hardware channel,
        /// ProbeCh2.
        /// </summary>
        internal static HwOutputTransducer ToHardwareOutput(OutputTransducer outputTransducer)
        {
            switch (outputTransducer)
            {
                case OutputTransducer.ProbeIpsi:
                    return HwOutputTransducer.ProbeIpsi;
                case OutputTransducer.ProbeIpsiMagnitude:
                    return HwOutputTransducer.ProbeCh2;
                default:
                    throw new NotSupportedException("Transducer not supported by impedance: " + outputTransducer);
            }
        }

        /// <summary>
        /// Both conversions run before any command, so an unsupported output or type throws with
        /// nothing sent; an empty calibrationInfos still sends the closing command.
        /// </summary>
        private void SetDefaultCalibrations(OutputTransducer outputTransducer, TransducerType transducerType, IEnumerable<CalibrationInfo> calibrationInfos)
        {
            var output = ToHardwareOutput(outputTransducer);
            var type = ToHardwareType(transducerType);
            foreach (var calibrationInfo in calibrationInfos)
            {
                var parameters = GetStartParameters(output, type, calibrationInfo);
                hardware.Communication.SendCommand((ushort)Command.SetDpPuretoneLevelCalibration, ref parameters);
            }
            var stopParameters = GetStopParameters(output);
            hardware.Communication.SendCommand((ushort)Command.SetDpPuretoneLevelCalibration, ref stopParameters);
        }

        /// <summary>
        /// Builds eight words: output, frequency index, level, 1, default calibration value, 0,
        /// level again, 1. Levels are multiplied by ten before Write&lt;short&gt;, so a MaxLevelSPL
        /// of 65.5 becomes 655.
        /// </summary>
        private static Parameters GetStartParameters(HwOutputTransducer output, HwTransducerType transducerType, CalibrationInfo calibrationInfo)
        {
            if ((short)transducerType == 0 || transducerType == HwTransducerType.Unknown)
                throw new NotSupportedException();
            Parameters parameters = new Parameters();
            parameters.Write((short)output);
            // Example: 1000 is at index 4. A frequency missing from the table gives BinarySearch's
            // negative complement of the insertion point, so 1200 gives -6.
            parameters.Write((short)Array.BinarySearch(StandardFrequencies, calibrationInfo.Frequency)); // ActEarFrequency
            parameters.Write<short>(calibrationInfo.MaxLevelSPL * 10d); // ActEarLevel
            parameters.Write((short)1);

            parameters.Write<short>(calibrationInfo.DefaultCalibrationValue * 10d); // SplFreqResponse

            parameters.Write((short)0);
            parameters.Write<short>(calibrationInfo.MaxLevelSPL * 10d); // SplPeq
            parameters.Write((short)1);
            
            
            return parameters;
        }

        /// <summary>
        /// Same eight-word length as the start parameters, with every word after the output zero.
        /// </summary>
        private static Parameters GetStopParameters(HwOutputTransducer output)
        {
            var parameters = new Parameters();
            parameters.Write((short)output);
            parameters.Write((short)0);
            parameters.Write((short)0);
            parameters.Write((short)0);
            parameters.Write((short)0);
            parameters.Write((short)0);
            parameters.Write((short)0);
            parameters.Write((short)0);
            return parameters;
        }
    }
}
