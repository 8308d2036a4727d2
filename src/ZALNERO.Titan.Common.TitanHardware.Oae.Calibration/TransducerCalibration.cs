/*
 * Runs a probe transducer calibration through one hardware command,
 * OaEMeasureHardwareTransducerCalibration. Its parameters are the output, the frequency index and
 * the level, followed by five shorts whose meaning depends on the call. Callers set Output,
 * Signal, Frequency and CalibrationLevel and then start the measurement. The Start override looks
 * up limits from the DPOAE standard, switches the measurement on and derives CalibrationValue from
 * the reply. Setting CalibrationValue sends a new desired level immediately, while CalculateGain
 * asks the hardware for the probe microphone gain and checks it against the norms. Gain readings
 * reach ProbeMichrophoneResult both from command replies and from hardware events while running.
 */
using System;
using System.IO;
using ZALNERO.Common.CommonTools.MarshalTools;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.OAE;
using ZALNERO.Common.GeneralHardware.OAE.Calibration;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware.Calibration;
using ZALNERO.Titan.Common.TitanHardware.Oae.Structures;

namespace ZALNERO.Titan.Common.TitanHardware.Oae.Calibration
{
    internal class TransducerCalibration : MeasurementBase, ITransducerCalibration
    {
        private const double ReferenceLevel = 105;

        private OutputTransducer output;
        /// <summary>
        /// The default is the first entry of StandardFrequencies, so GetParameters finds index 0
        /// before Frequency is ever set.
        /// </summary>
        private int frequency = 125;
        private TransducerType transducerType;
        private SignalType signal;
        /// <summary>
        /// NaN means not set yet; Start then fills it with the standard's default level.
        /// </summary>
        private double calibrationLevel = double.NaN;
        private double calibrationValue;

        /// <summary>
        /// Maximum level for the current setup. It comes first from the standard's MaxLevelSPL and
        /// is then replaced by the value the hardware returns in Start; it is sent in tenths with
        /// every command.
        /// </summary>
        private double max;
        /// <summary>
        /// Offset between CalibrationValue and the level actually sent: SendCalibration sends
        /// CalibrationValue + calibrationMax, and Start derives CalibrationValue as received -
        /// calibrationMax.
        /// </summary>
        private double calibrationMax;
        private double gain;
        private readonly IDpoaeSetup setup;
        private readonly IDpoaeStandard standard;
        private readonly ICalibrationNorms calibrationNorms;

        public event MichrophoneRangeDelegate CalibrationValueRangeChanged = delegate { };

        public TransducerCalibration(IHardware hardware) : base(hardware)
        {
            setup = hardware.GetInterface<IDpoaeSetup>();
            standard = hardware.GetInterface<IDpoaeStandard>();
            calibrationNorms = hardware.GetInterface<ICalibrationNorms>();
        }

        public OutputTransducer Output
        {
            get { return output; }
            // Also looks up the transducer type for the new output, which Start and GetParameters
            // rely on, so Output must be set before starting.
            set
            {
                output = value;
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
            get { return calibrationLevel; }
            set { calibrationLevel = value; }
        }

        /// <summary>
        /// Restarting is how changes to Output, Signal, Frequency or CalibrationLevel reach the
        /// hardware, since Start reads them.
        /// </summary>
        public void UpdateConfiguration()
        {
            Stop();
            Start();
        }

        public double CalibrationValue
        {
            get { return calibrationValue; }
            // Sends the new value to the hardware straight away through SendCalibration.
            set
            {
                calibrationValue = value;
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

        /// <summary>
        /// Needs a transducer type the hardware supports: GetParameters(true) throws
        /// NotSupportedException for NotUsed or Unknown. The fifth short of the reply, in tenths,
        /// is the gain. It is reported first, then compared with the norm limits for the current
        /// frequency, and ProbeMichrophoneGainOutOfRange is raised with whichever limit was
        /// crossed.
        /// </summary>
        public void CalculateGain()
        {
            Parameters parameters = GetParameters(true);
            parameters.Write((short)0);
            // Convert.ToInt16 rounds to the nearest short and throws OverflowException if the
            // result is out of range. For example, a calibration value of 15 gives (105 - 15) * 10
            // = 900.
            parameters.Write(Convert.ToInt16((ReferenceLevel - calibrationValue) * 10));
            parameters.Write((short)1);
            parameters.Write((short)(max * 10));
            parameters.Write((short)1);
            hardware.Communication.SendCommand((ushort)Command.OaEMeasureHardwareTransducerCalibration,
                ref parameters);
            parameters.ReadInt16();
            parameters.ReadInt16();
            parameters.ReadInt16();
            parameters.ReadInt16();
            gain = parameters.ReadInt16() / 10.0;

            ProbeMichrophoneResult?.Invoke(gain);

            var normMin = calibrationNorms.GetProbeMicrophoneGainNormMin(frequency);
            if (gain < normMin)
                ProbeMichrophoneGainOutOfRange?.Invoke(ErrorRange.ExceededMinimum, normMin);
            var normMax = calibrationNorms.GetProbeMicrophoneGainNormMax(frequency);
            if (gain > normMax)
                ProbeMichrophoneGainOutOfRange?.Invoke(ErrorRange.ExceededMaximum, normMax);
        }
        public double Gain
        {
            get { return gain; }
        }
        public event MichrophoneResultDelegate ProbeMichrophoneResult;
        public event MichrophoneRangeDelegate ProbeMichrophoneGainOutOfRange;

        /// <summary>
        /// Only these six settings are reported as supported; any other name gives false.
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
            get { return 1073938433; }
        }

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            // Registered before the on command, so hardware gain events reach
            // MicrophoneGainMeasured; Stop removes it.
            comm.SetEventReceiver((ushort)Command.OaEHardwareTransducerCalibration, MicrophoneGainMeasured);
            CalibrationInfo calibrationInfo = standard.GetCalibrationInfo(transducerType, output, signal, frequency);
            max = calibrationInfo.MaxLevelSPL;
            calibrationMax = calibrationInfo.CalibrationMax;
            // A level left at NaN or double.MinValue counts as unset and is replaced by the
            // standard's default for this transducer, output, signal and frequency.
            if (double.IsNaN(calibrationLevel) || calibrationLevel == double.MinValue)
                calibrationLevel = standard.GetDefaultCalibrationLevel(transducerType, output, signal, frequency);
            Parameters parameters = GetParametersOnOff(1);
            comm.SendCommand((ushort)Command.OaEMeasureHardwareTransducerCalibration, ref parameters);

            // The reply holds two skipped shorts, then the received level, the max level and the
            // gain, each in tenths.
            parameters.ReadInt16();
            parameters.ReadInt16();
            var received = parameters.ReadInt16() / 10.0;
            max = parameters.ReadInt16() / 10.0;
            gain = parameters.ReadInt16() / 10.0;
            if (ProbeMichrophoneResult != null)
                ProbeMichrophoneResult(gain);
            // A received level of 50 or less, or above 150, is not used: CalibrationValue falls
            // back to MaxCalibrationValue (30) and is sent. Otherwise it is received minus
            // calibrationMax, e.g. 100 - 85 = 15, and nothing is sent.
            if (received <= 50 || received > 150)
            {
                calibrationValue = MaxCalibrationValue;
                SendCalibration();
            }
            else
            {
                calibrationValue = received - calibrationMax;
            }
        }
        /// <summary>
        /// Must stay sorted ascending for Array.BinarySearch in GetParameters; the index is sent,
        /// not the frequency.
        /// </summary>
        private static readonly int[] StandardFrequencies = { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };

        protected override void Stop(IStandardCommunication comm)
        {
            comm.RemoveEventReceiver((ushort)Command.OaEHardwareTransducerCalibration);
            // The receiver is removed even when the measurement is not running or the connection
            // is down; the off command is sent only while running on a live connection.
            if (!running || !comm.Connected) return;
            Parameters parameters = GetParametersOnOff(0);
            comm.SendCommand((ushort)Command.OaEMeasureHardwareTransducerCalibration, ref parameters);
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        /// <summary>
        /// Writes the prefix shared by every command: the hardware output code, the frequency index
        /// and the calibration level in tenths (70.5 gives 705). A frequency not in
        /// StandardFrequencies gives BinarySearch's negative complement, e.g. 600 gives -4. With
        /// throwException false, an unsupported transducer type is not rejected.
        /// </summary>
        private Parameters GetParameters(bool throwException)
        {
            var type = DpoaeSetup.ToHardwareType(transducerType);
            if (type == HwTransducerType.NotUsed || type == HwTransducerType.Unknown)
            {
                if (throwException) throw new NotSupportedException();
            }
            
            Parameters parameters = new Parameters();
            parameters.Write(DpoaeSetup.ToHardwareOutput(output));
            parameters.Write((short)Array.BinarySearch(StandardFrequencies, frequency));
            parameters.Write((short)(calibrationLevel * 10));
            return parameters;
        }

        /// <summary>
        /// Used by Start with flag 1 to switch the calibration measurement on, and by Stop with 0
        /// to switch it off.
        /// </summary>
        private Parameters GetParametersOnOff(short onOffFlag)
        {
            Parameters parameters = GetParameters(false);
            parameters.Write((short)0);
            parameters.Write((short)0);
            parameters.Write((short)0);
            parameters.Write((short) (max*10));
            parameters.Write(onOffFlag);
            return parameters;
        }

        /// <summary>
        /// Sends the desired level, CalibrationValue + calibrationMax, in tenths: CalibrationValue
        /// 15 with calibrationMax 85 sends 1000.
        /// </summary>
        private void SendCalibration()
        {
            var desired = calibrationValue + calibrationMax;
            Parameters parameters = GetParameters(false);
            parameters.Write((short)1);
            parameters.Write((short)(desired * 10));
            parameters.Write((short)0);
            parameters.Write((short)(max * 10));
            parameters.Write((short)1);
            hardware.Communication.SendCommand((ushort)Command.OaEMeasureHardwareTransducerCalibration,
                ref parameters);
        }

        /// <summary>
        /// Handles hardware calibration events: the first short, in tenths, is passed to
        /// ProbeMichrophoneResult as the latest reading.
        /// </summary>
        private void MicrophoneGainMeasured(ushort command, Parameters parameters, Stream stream, int length)
        {
            var received = parameters.ReadInt16() / 10.0;
            if (ProbeMichrophoneResult != null)
                ProbeMichrophoneResult(received);
        }
    }
}
