/*
 * Configures a reflex measurement on the hardware and decodes recorded reflex data. Start first
 * checks the firmware version. It then sends the reflex graph settings, then the forced-start flag
 * when not in command-log mode, and last a packed parameter block under the caller's command.
 * ProcessHardwareData resets the level and the end flag, then keeps calling the base processing.
 * ProcessHardwareMeasurement decodes one block into the fields, raises ReflexStart and passes each
 * sample and any aux level to the derived class's abstract sinks. It also advances the level and
 * sets lastReflex once that passes maxLevel, which ends the loop.
 */
using System;
using System.IO;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware.Impedance;

namespace ZALNERO.Titan.Common.TitanHardware
{
    /// <summary>
    /// Base class for reflex measurements.
    /// </summary>
    abstract class ReflexMeasurementBase : MeasurementBase
    {
        /// <summary>
        /// The reflex start measured tymp pressure, should be uses instead of manual start.
        /// <seealso cref="IReflex.SetPressureBeforeMeasuring"/>
        /// </summary>
        public const ushort UseLastTympPressure = 32700;
        /// <summary>
        /// When true, and Start is not in command-log mode, testPressure is sent as the start
        /// pressure; otherwise the UseLastTympPressure sentinel is sent. Decoding a recorded block
        /// sets it to true.
        /// </summary>
        protected bool setPressureBeforeMeasuring;
        /// <summary>
        /// <seealso cref="IReflex.TestPressure"/>
        /// </summary>
        protected double testPressure;
        /// <summary>
        /// Sent as a single byte in Start and overwritten by the byte read from each recorded
        /// block.
        /// </summary>
        protected ReflexType reflexType;
        protected ReflexStimulusType stimulusType;
        // Default no compensation. Override in derrived classes.
        protected PressureDriftCompensation driftCompensation;
        /// <summary>
        /// Bitwise-ORed with driftCompensation into one byte in Start; the PressureCompensation
        /// property exposes it only as On/Off.
        /// </summary>
        protected PressureDriftCompensation pressureCompensation;
        /// <summary>
        /// Start writes StartMode.Manual when this is true and StartMode.Auto when it is false.
        /// </summary>
        protected bool autoStop;
        protected OutputType outputType;
        /// <summary>
        /// Stimulus level of the block being decoded, in the same units as startLevel. It is reset
        /// to 0 per ProcessHardwareData call, replaced by each block's value and then advanced by
        /// levelIncrement.
        /// </summary>
        protected double currentLevel;
        /// <summary>
        /// Non-zero ends the loop in ProcessHardwareData; each block sets it from its own byte, and
        /// it is forced to 1 when the level passes maxLevel.
        /// </summary>
        protected byte lastReflex;
        protected bool agc;
        /// <summary>
        /// Kept as the enum rather than a bool because its numeric value is ORed directly into the
        /// flags byte in Start.
        /// </summary>
        private PumpActiveBetweenReflexes pumpActiveBetweenreflexes;
        /// <summary>
        /// Sentinel aux value in a recorded block; blocks carrying it, or UseLastTympPressure, do
        /// not produce a SendAuxLevel call.
        /// </summary>
        protected const short WarningLevelReached = 32701;
        private readonly IVersionInfo versionInfo;
        /// <summary>
        /// Sent with Command.SetForcedStart only outside command-log mode; this class only reads
        /// it.
        /// </summary>
        protected bool forcedstart = false;


        /// <summary>
        /// Recieves the measured data.
        /// </summary>
        protected abstract void SendNewMeasurement(int time, double impedance, double stimulusLevel, double pressureLevel);
        /// <summary>
        /// Recieves the aux level data.
        /// </summary>
        protected abstract void SendAuxLevel(double level, double deflectionValue);

        /// <summary>
        /// Initializes a new instance of the ReflexMeasurementBase class.
        /// </summary>
        protected ReflexMeasurementBase(TitanHardware hardware) : base(hardware)
        {
            // Level defaults are in the units that Start multiplies by 10 before sending, e.g.
            // startLevel 80 goes out as 800.
            tympFrequency = 226;
            stimulusFrequency = 1000;
            multiReflexDisplay = new ReflexDisplay();
            sensitivity = AutoReflexSensitivity.HighlySensitive;
            startLevel = 80;
            maxLevel = 100;
            levelIncrement = 5;
            probeLevel = 85;
            useIntegrationInReflexdetection = UseIntegrationInReflexDetection.ReflexArea;
            warningLevel = 200;
            smoothingIndex = 2;
            // Fetched once here; Start reads its FirmwareVersion on every call.
            versionInfo = hardware.GetInterface<IVersionInfo>();
        }

        /// <summary>
        /// Tymp tone frequency
        /// </summary>
        protected int tympFrequency;
        /// <summary>
        /// Ipsi tone frequency
        /// </summary>
        protected int stimulusFrequency;
        /// <summary>
        /// Created once in the constructor and exposed through DisplayOptions; Start reads its
        /// settings into the SetReflexGraph command.
        /// </summary>
        private readonly ReflexDisplay multiReflexDisplay;
        protected AutoReflexSensitivity sensitivity;
        //the start stimuli level
        protected double startLevel;
        //max stimuli level
        protected double maxLevel;
        //incremental step
        protected double levelIncrement;
        //Probe level
        protected double probeLevel;
        /// <summary>
        /// Stored as the enum so its value can be ORed straight into the flags byte; the bool
        /// property maps only ReflexArea to true.
        /// </summary>
        private UseIntegrationInReflexDetection useIntegrationInReflexdetection;
        protected double warningLevel;
        /// <summary>
        /// Index 0–4, turned into flag bits by ConvertSmoothingsIndexToHWFormat; any other value
        /// contributes no smoothing bits.
        /// </summary>
        protected int smoothingIndex;

        #region IReflex Members

        /// <summary>
        /// If true only one measurement of the measuring takes the pressure should match the test pressure
        /// <seealso cref="TestPressure"/>
        /// </summary>
        public bool SetPressureBeforeMeasuring
        {
            get { return setPressureBeforeMeasuring; }
            set { setPressureBeforeMeasuring = value; }
        }

        /// <summary>
        /// <seealso cref="IReflex.TestPressure"/>
        /// </summary>
        public double TestPressure
        {
            get { return testPressure; }

            set
            {
                // Valid range is -600 to 300 inclusive; Start sends the value as a signed short.
                if (value < -600) throw new ArgumentOutOfRangeException();
                if (value > 300) throw new ArgumentOutOfRangeException();
                testPressure = value;
            }
        }

        /// <summary>
        /// <seealso cref="IReflex.TympFrequency"/>
        /// </summary>
        public int TympFrequency
        {
            get { return tympFrequency; }
            set
            {
                // Accepts 226 to 2000 inclusive; the default of 226 is the lowest allowed value.
                if (value < 226) throw new ArgumentOutOfRangeException();
                if (value > 2000) throw new ArgumentOutOfRangeException();
                tympFrequency = value;
            }
        }

        /// <summary>
        /// <seealso cref="IReflex.UseIntegrationInReflexdetection"/>
        /// </summary>
        public bool UseIntegrationInReflexdetection
        {
            get { return useIntegrationInReflexdetection == UseIntegrationInReflexDetection.ReflexArea; }
            set { useIntegrationInReflexdetection = value ? UseIntegrationInReflexDetection.ReflexArea : UseIntegrationInReflexDetection.Off; }
        }

        /// <summary>
        /// <seealso cref="IReflex.PumpActiveBetweenreflexes"/>
        /// </summary>
        public bool PumpActiveBetweenreflexes
        {
            get { return pumpActiveBetweenreflexes == PumpActiveBetweenReflexes.PressureAdjust; }
            set { pumpActiveBetweenreflexes = value ? PumpActiveBetweenReflexes.PressureAdjust : PumpActiveBetweenReflexes.Off; }
        }

        /// <summary>
        /// <seealso cref="IReflex.StimulusType"/>
        /// </summary>
        public ReflexStimulusType StimulusType
        {
            get { return stimulusType; }
            set { stimulusType = value; }
        }

        /// <summary>
        /// <seealso cref="IReflex.StimulusFrequency"/>
        /// </summary>
        public int StimulusFrequency
        {
            get { return stimulusFrequency; }
            set
            {
                if (value < 125) throw new ArgumentOutOfRangeException();
                if (value > 8000) throw new ArgumentOutOfRangeException();
                stimulusFrequency = value;
            }
        }

        /// <summary>
        /// <seealso cref="IReflex.PressureCompensation"/>
        /// </summary>
        public bool PressureCompensation
        {
            // Any stored value other than Off reads as true, while the setter only ever stores On
            // or Off.
            get { return pressureCompensation != PressureDriftCompensation.Off; }
            set { pressureCompensation = value ? PressureDriftCompensation.On : PressureDriftCompensation.Off; }
        }

        /// <summary>
        /// <seealso cref="IReflex.DisplayOptions"/>
        /// </summary>
        public IMultiReflexDisplay DisplayOptions
        {
            get { return multiReflexDisplay; }
        }

        /// <summary>
        /// <seealso cref="IReflex.OutputType"/>
        /// </summary>
        public OutputType OutputType
        {
            get { return outputType; }
            set { outputType = value; }
        }

        /// <summary>
        /// <seealso cref="IReflex.AutomaticGainControl"/>
        /// </summary>
        public bool AutomaticGainControl
        {
            get { return agc; }
            set { agc = value; }
        }

        /// <summary>
        /// <seealso cref="IReflex.SmoothingIndex"/>
        /// </summary>
        public int SmoothingIndex
        {
            // Not range-checked here; values outside 0–4 are sent as no smoothing.
            get { return smoothingIndex; }
            set { smoothingIndex = value; }
        }

        /// <summary>
        /// <seealso cref="IReflex.OnTime"/>
        /// </summary>
        public int OnTime { get; set; }

        /// <summary>
        /// <seealso cref="IReflex.OffTime"/>
        /// </summary>
        public int OffTime { get; set; }

        /// <summary>
        /// Occurs when the reflex starts. This event is only fired when the SetPressureBeforeMeasuring 
        /// property is false and the reflex has not necesarily started. If the starting pressure is not 
        /// inside the pump range when the test is started the pump will go to the start pressure before 
        /// starting the reflex and the event will be fired at this point.
        /// </summary>
        public event ReflexStartDelegate ReflexStart;

        /// <summary>
        /// Sends, in order, the graph settings, the forced-start flag and the main parameter block.
        /// The shared Parameters buffer is cleared between commands. In command-log mode the
        /// forced-start command is skipped, the start pressure is always the sentinel, and autoRun
        /// picks the second start-mode byte.
        /// </summary>
        protected void Start(IStandardCommunication comm, Command command, bool commandLogMode, bool autoRun)
        {
            // Checked before anything is sent, so firmware older than 1.5.0 gets an exception and
            // no commands.
            if (versionInfo.FirmwareVersion < RequiredVersion)
            {
                throw new NotSupportedByFirmwareException(RequiredVersion);
            }

            var parameters = new Parameters();
            // Reflex Graph
            parameters.Write<byte>(Convert.ToByte(((IReflexDisplay)this.DisplayOptions).MaxScale * 100));
            // Inverted flag: a positive display is sent as 0 and a negative one as 1.
            parameters.Write<byte>(((IReflexDisplay)this.DisplayOptions).DisplayPositive ? 0 : 1);
            parameters.Write<byte>(DisplayOptions.ReduceNumberOfGraphsPrinted ? 1 : 0);
            parameters.Write<byte>(DisplayOptions.ShowReflexValue ? 1 : 0);

            TitanHardware.SendCommand(comm, Command.SetReflexGraph, ref parameters);
            // The buffer is reused, so without clearing it the graph bytes would prefix the next
            // command's payload.
            parameters.Clear();

            if (!commandLogMode)
            {
                parameters.Write<ushort>(forcedstart);
                TitanHardware.SendCommand(comm, Command.SetForcedStart, ref parameters);
            }

            // Both compensation settings are merged bitwise into the single byte written below.
            var compensationType = driftCompensation | pressureCompensation;

            parameters.Clear();
            // The order and width of each write define the payload layout, so reordering or
            // changing a type shifts every later field.
            parameters.Write<ushort>(tympFrequency);
            parameters.Write<byte>(reflexType);
            parameters.Write<byte>(
                ConvertReflexStimulusTypeToHWFormat(this.stimulusType));
            parameters.Write<byte>(compensationType);
            parameters.Write<byte>(sensitivity);
            parameters.Write<byte>(autoStop ? StartMode.Manual : StartMode.Auto);
            // Only command-log mode lets autoRun choose this byte; a normal start always writes
            // StartMode.Auto.
            if (commandLogMode)
                parameters.Write<byte>(autoRun ? StartMode.Manual : StartMode.Auto);
            else
                parameters.Write<byte>(StartMode.Auto);
            parameters.Write<byte>(0);
            parameters.Write<byte>(outputType);
            parameters.Write<ushort>(stimulusFrequency);
            // Command-log mode always sends the sentinel 32700. Otherwise testPressure is sent as
            // a signed short only when setPressureBeforeMeasuring is set, and the sentinel is sent
            // when it is not.
            if (commandLogMode)
                parameters.Write<ushort>(UseLastTympPressure);
            else if (setPressureBeforeMeasuring)
                parameters.Write<short>(testPressure);
            else
                parameters.Write<ushort>(UseLastTympPressure);
            // Levels go out in tenths: with the defaults, 80, 100, 5 and 85 become 800, 1000, 50
            // and 850.
            parameters.Write<ushort>(startLevel * 10);
            parameters.Write<ushort>(maxLevel * 10);
            parameters.Write<ushort>(levelIncrement * 10);
            parameters.Write<ushort>(OnTime);
            parameters.Write<ushort>(OffTime);
            parameters.Write<ushort>(0);
            parameters.Write<ushort>(probeLevel * 10);
            parameters.Write<byte>(warningLevel);
            // One flags byte: bit 0x01 is AGC, the two enum values are ORed in as they are, and
            // the smoothing index adds 0x08–0x20. For example, AGC on with index 2 contributes
            // 0x01 | 0x10 = 0x11 before the enum bits.
            parameters.Write<byte>((agc ? 0x01 : 0x00) | ((int)useIntegrationInReflexdetection) |
                                    ((int)pumpActiveBetweenreflexes) | ConvertSmoothingsIndexToHWFormat(smoothingIndex));

            // The final block goes out under whichever command the caller passed in.
            TitanHardware.SendCommand(comm, command, ref parameters);
        }

        #endregion

        /// <summary>
        /// The null check means a block with no ReflexStart subscribers is still processed
        /// normally.
        /// </summary>
        protected void SendReflexStart(double currentLevel, double pressure)
        {
            if (ReflexStart != null)
            {
                ReflexStart(currentLevel, pressure);
            }
        }

        #region IMeasurement Members

        /// <summary>
        /// <seealso cref="MeasurementBase.ProcessHardwareData(BinaryReader)"/>
        /// </summary>
        public override void ProcessHardwareData(BinaryReader reader)
        {
            // Resetting lastReflex to 0 is what lets the loop run. It stops when a block sets
            // lastReflex or when the stream is exhausted.
            Stream stream = reader.BaseStream;
            currentLevel = 0;
            this.lastReflex = 0;

            while (this.lastReflex == 0 && stream.Position != stream.Length)
            {
                base.ProcessHardwareData(reader);
            }

            // Reported with NoError after the loop, whether it stopped on lastReflex or on the end
            // of the stream.
            MeasurementEnded(ZALNERO.Common.GeneralHardware.Impedance.ErrorCode.NoError);
        }

        /// <summary>
        /// Reads one block in a fixed layout: Int16 header fields, then bytes, then times and
        /// counts, then, for version above 2, a deflection and padding. After that come
        /// numberOfMeasurements samples of three Int16 each. Every read must stay in step, or later
        /// blocks are misread.
        /// </summary>
        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            tympFrequency = reader.ReadInt16();
            stimulusType = (ReflexStimulusType)reader.ReadInt16();
            stimulusFrequency = reader.ReadInt16();

            // Levels arrive in tenths, e.g. 850 becomes 85.0, matching the scaling Start uses when
            // sending.
            currentLevel = reader.ReadInt16() / 10.0;
            maxLevel = reader.ReadInt16() / 10.0;
            levelIncrement = reader.ReadInt16() / 10.0;

            // The recorded pressure replaces the configured one and marks it as a set start
            // pressure.
            testPressure = reader.ReadInt16();
            setPressureBeforeMeasuring = true;

            lastReflex = reader.ReadByte();
            this.reflexType = (ReflexType)reader.ReadByte();
            this.outputType = (OutputType)reader.ReadByte();
            // Three bytes are read and discarded only to keep the stream position aligned.
            reader.ReadByte();
            reader.ReadByte();
            reader.ReadByte();
            OnTime = reader.ReadInt16();
            OffTime = reader.ReadInt16();
            // May hold the WarningLevelReached or UseLastTympPressure sentinel instead of a real
            // aux level.
            double auxValue = reader.ReadInt16();
            short numberOfMeasurements = reader.ReadInt16();

            double auxDeflection = 0;
            // Blocks of version 2 or lower carry no deflection field, so auxDeflection stays 0 for
            // them.
            if (version > 2)
            {
                auxDeflection = reader.ReadInt16() / 1000.0;
                reader.ReadInt16(); // Read padding
            }

            // Notify measurement start.
            SendReflexStart(this.currentLevel, testPressure);

            // Read measured data.
            for (int measurement = 0; measurement < numberOfMeasurements; ++measurement)
            {
                int time = reader.ReadInt16();
                // Impedance arrives in thousandths, e.g. 1250 becomes 1.25; every sample is
                // forwarded with the block's level and a pressure of 0.
                double impedance = reader.ReadInt16() / 1000.0;
                reader.ReadInt16(); // Read padding

                SendNewMeasurement(time, impedance, currentLevel, 0);
            }

            // Either sentinel means there is no aux level to report for this block.
            if (auxValue != WarningLevelReached && auxValue != UseLastTympPressure)
            {
                SendAuxLevel(auxValue, auxDeflection);
            }

            // With maxLevel 100 and an increment of 5, a block at 95 advances to 100 and
            // processing continues. A block at 100 reaches 105, which sets lastReflex and ends the
            // loop.
            currentLevel += levelIncrement;

            if (currentLevel > maxLevel)
            {
                this.lastReflex = 1;
            }
        }

        #endregion

        /// <summary>
        /// converts index to proper HW format
        /// </summary>
        /// <param name="smoothingIndex">requested setting, indexes 0-4, 0 off, 2 for normal</param>
        /// <returns>integer cast for hw parameter</returns>
        private int ConvertSmoothingsIndexToHWFormat(int smoothingIndex)
        {
            // Maps index n in 0–4 to n × 8, placing it in the bits above the AGC bit; any other
            // index maps to 0.
            switch (smoothingIndex)
            {
                case 0: return 0x00;
                case 1: return 0x08;
                case 2: return 0x10;
                case 3: return 0x18;
                case 4: return 0x20;
                default: return 0x00;
            }
        }

        /// <summary>
        /// Unlisted types fall to 0x00, the same code as Diotic. Every pulsed type returned here
        /// has bit 0x80 set, and they are the same seven types that Pulsed reports as true.
        /// </summary>
        private int ConvertReflexStimulusTypeToHWFormat(ReflexStimulusType type)
        {
            switch (type)
            {
                case ReflexStimulusType.Diotic:
                    return 0x00;
                case ReflexStimulusType.Ipsilateral:
                    return 0x01;
                case ReflexStimulusType.Contralateral:
                    return 0x02;
                case ReflexStimulusType.Noise:
                    return 0x04;
                case ReflexStimulusType.ToneTTE1000:
                    return 0x08;
                case ReflexStimulusType.TemporalGlideTTE1000:
                    return 0b00001010;
                case ReflexStimulusType.Chirp100:
                    return 0b00010100;
                case ReflexStimulusType.ToneTTE226:
                    return 0b00101000;
                case ReflexStimulusType.ToneTTE200:
                    return 0b01010000;
                case ReflexStimulusType.DioticPulse:
                    return 0b10000000;
                case ReflexStimulusType.IpsilateralPulse:
                    return 0b10000001;
                case ReflexStimulusType.ContralateralPulse:
                    return 0b10000010;
                case ReflexStimulusType.NoisePulse:
                    return 0b10000100;
                case ReflexStimulusType.ToneTTE1000Pulse:
                    return 0b10001000;
                case ReflexStimulusType.TemporalGlideTTE1000Pulse:
                    return 0b10010000;
                case ReflexStimulusType.Chirp100Pulse:
                    return 0b10010001;
                default:
                    return 0x00;
            }
        }

        /// <summary>
        /// True only for the seven pulse stimulus types, read from the current StimulusType.
        /// </summary>
        public bool Pulsed
        {
            get
            {
                switch (this.StimulusType)
                {
                    case ReflexStimulusType.DioticPulse:
                    case ReflexStimulusType.IpsilateralPulse:
                    case ReflexStimulusType.ContralateralPulse:
                    case ReflexStimulusType.NoisePulse:
                    case ReflexStimulusType.ToneTTE1000Pulse:
                    case ReflexStimulusType.TemporalGlideTTE1000Pulse:
                    case ReflexStimulusType.Chirp100Pulse:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Minimum firmware version checked by Start before any command is sent.
        /// </summary>
        private static readonly Version RequiredVersion = new Version(1, 5, 0);
    }
}
