/*
 * Runs a wide-band reflex test on Titan hardware: Start registers handlers for the device's reflex
 * events and sends one start command that carries the configured pressure, levels and stimulus
 * frequency. The device then streams data blocks, which the handlers collect in cycles of five,
 * with absorbanceCounter choosing which of five slots each time-domain and absorbance block lands
 * in. When the fifth absorbance block arrives, the difference between the last and first slot
 * becomes a time trace and an octave-averaged, smoothed absorbance curve, raised through
 * NewMeasurement and EndOfSubReflex. Wave-acquisition blocks feed NewMeasuredSignal and step the
 * reported level, and the done event or Stop resets the counters and ends the measurement.
 */
using System;
using System.Linq;
using ZALNERO.Common.GeneralHardware.Impedance.WBT;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.GeneralHardware;
using System.IO;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.WBT
{
    using ReflexType = ZALNERO.Common.GeneralHardware.Impedance.WBT.ReflexType;
    partial class WideBandReflexMeasurement : MeasurementBase, IWideBandReflexMeasurement
    {

        /// <summary>
        /// Constructor for Wide Band Reflex measurement.
        /// </summary>
        /// <param name="hardware">TitanHardware instance.</param>
        /// <remarks>The frequencies are calculated just one time if the resolution is not been change.</remarks>
        public WideBandReflexMeasurement(TitanHardware hardware) 
            : base(hardware)
        {
            // Field initializers run before this body, so sizeOfEventData is already 140 and each
            // buffer starts with 140 elements; the handlers later replace rawAbsorbanceDifference
            // and reflexData with arrays sized from the incoming blocks.
            this.frequencies = new double[sizeOfEventData];
            this.reflexAbsorbance = new double[sizeOfEventData];
            this.reflexData = new double[sizeOfEventData];
            this.rawAbsorbanceDifference = new double[sizeOfEventData];

            // Frequencies depend only on resolution, so they are computed once here, and the out
            // parameter replaces the array allocated just above; they are not recomputed when a
            // measurement starts.
            frequencyConverter.CalculateFrequenciesForOctaveAveraging(resolution, out frequencies);
        }

        private ReflexType reflexType;

        private SignalType stimulusType;

        private StartStopMode startStopMode;

        private int stimulusFrequency = 1000;

        private int testPressure;

        /// <summary>
        /// startLevel, maxLevel and levelStep are in whole units; Start sends each multiplied by
        /// 10, while the level stepping in Event_WaveAcquisition compares them directly.
        /// </summary>
        private int startLevel = 80;

        private int maxLevel = 90; 

        private int levelStep = 5;

        private OutputType outputType;

        private int resolution = 24;

        private int smoothFactor = 8;

        /// <summary>
        /// Level reported with each wave signal; Start resets it to startLevel and
        /// Event_WaveAcquisition raises it in levelStep steps up to maxLevel.
        /// </summary>
        private int currentLevel;

        private bool extendedRange;

        /// <summary>
        /// Set once the first five-block absorbance cycle completes, after which wave events may
        /// raise currentLevel; only Start clears it.
        /// </summary>
        private bool changeCurrentLevel;

        private Age clientAge;

        private bool autoRun;

        /// <summary>
        /// Per-record minimum and maximum of the latest wave block, scaled by 1/10000.
        /// </summary>
        private double[] waveDataMax;
        private double[] waveDataMin;
        private int waveCounter;
        private byte[] packet16bit = new byte[2];

        /// <summary>
        /// timeData collects every time sample of a cycle in arrival order at timeCounter, while
        /// timeData1 to timeData5 each hold one block, chosen by absorbanceCounter.
        /// </summary>
        private int[] timeData;
        private int[] timeData1;
        private int[] timeData2;
        private int[] timeData3;
        private int[] timeData4;
        private int[] timeData5;
        private int timeCounter;
        private byte[] packet32bit = new byte[4];
        private byte[] packet8bit = new byte[1];
        
        /// <summary>
        /// Five absorbance blocks of one cycle, one byte value per element; the slot is chosen by
        /// absorbanceCounter, which also selects the time slot, so the two streams stay paired.
        /// </summary>
        private int[] absData1;
        private int[] absData2;
        private int[] absData3;
        private int[] absData4;
        private int[] absData5;
        private int absorbanceCounter;
        
        private double[] frequencies;
        private double[] reflexAbsorbance;
        private double[] rawAbsorbanceDifference;
        private double[] reflexData;

        /// <summary>
        /// Header values from the last event of each kind; -1000 marks that no event has been read
        /// yet.
        /// </summary>
        private int waveD1 = -1000;
        private int waveD2 = -1000;
        private int wavePressure = -1000;
        private double waveOffset = -1000;
        private bool firstWave = true;

        private int timeD1 = -1000;
        private int timeD2 = -1000;
        private int timePressure = -1000;
        private int timeLevel = -1000;
        private int timeReflexDetect = -1000;
        private bool firstTime = true;

        private int absD1 = -1000;
        private int absD2 = -1000;
        private double absPressure = -1000;
        private int absLevel = -1000;
        private int absReflexDetect = -1000;
        /// <summary>
        /// Read by the constructor for the initial buffer sizes.
        /// </summary>
        private int sizeOfEventData = 140;

        private WideBandAbsorbanceAndFrequencyConverter frequencyConverter
            = new WideBandAbsorbanceAndFrequencyConverter();

        #region Hardware Version

        public override int MeasurementId
        {
            get { return 131082; }
        }

        public override bool GetFeatureSupported(string name)
        {
            // The match is exact and case-sensitive; the fourteen names listed return true, and
            // any other name, including null, falls to default and returns false.
            switch (name)
            {
                case "ReflexType":
                case "StimulusType":
                case "StartMode":
                case "StopMode":
                case "ExtRange":
                case "StimulusFrequency":
                case "TestPressure":
                case "PressureMode":
                case "StartLevel":
                case "MaxLevel":
                case "LevelStep":
                case "ReflexDetectionIndex":
                case "ReflexDetectionThreshold":
                case "WBClickLevel":
                    return true;
                default:
                    return false;
            }
        }

        public override Type GetInterfaceType
        {
            get { return typeof(IWideBandReflexMeasurement); }
        }

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            // Resetting these makes each run begin at startLevel, with level stepping off until
            // the first cycle completes.
            currentLevel = startLevel;
            changeCurrentLevel = false;

            // Registration comes before the start command, so the handlers are in place when the
            // device begins sending; ReflexStart and SubReflexDone use comm, while the rest use
            // hardware.Communication.
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandReflexAbsFrequencyDomain,
                Event_AbsFrequencyDomain);

            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandReflexDone,
                Event_ReflexDone);

            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandReflexTimeDomainData,
                Event_TimeDomainData);

            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandReflexWaveAcquisition,
                Event_WaveAcquisition);

            TitanHardware.SetEventReceiver(comm, Events.ReflexStart,
                Event_ReflexStart);

            TitanHardware.SetEventReceiver(comm, Events.SubReflexDone,
                Event_SubReflexDone);

            TitanHardware.SetEventReceiver(hardware.Communication, Events.DspStatusMode,
                Event_DspStatus);

            // The order of the Write calls is the byte layout of the start command's payload, so
            // fields must not be reordered or change type; the level fields carry tenths, e.g.
            // startLevel 80 goes out as 800.
            Parameters parameters = new Parameters();

            parameters.Write<ushort>((ushort)0);

            parameters.Write<byte>((byte)2);            //_acousticStimulusContralateralMode**

            parameters.Write<byte>((byte)0);            //_ABRDataCapture**

            parameters.Write<byte>((byte)0);            //_TympanogramMeasurement**

            parameters.Write<byte>((byte)0);            //_DitherConfiguration**

            parameters.Write<byte>((byte)0);            //_AbsorbanceSPLDisplayMode

            parameters.Write<byte>((byte)0);            //_ProbeToneLevelAttenuation**

            parameters.Write<byte>((byte)0);            //reserved


            parameters.Write<byte>(this.outputType);          //_outputBoard

            parameters.Write<ushort>(stimulusFrequency);          //_FrequencyTone1

            // This sends the testPressure field, not the Pressure property, which maps to
            // absPressure.
            parameters.Write<ushort>(this.testPressure);          //_TestPressure = 0

            parameters.Write<ushort>(startLevel * 10);                       //_StartLevel

            parameters.Write<ushort>(maxLevel * 10);            //_MaxLevel

            parameters.Write<ushort>(levelStep * 10);            //_LevelStep

            parameters.Write<short>((short)0);           //_TemperatureReferenceValue

            parameters.Write<short>((short)0);            //_ProbeToneLevelAboveEarCanal

            parameters.Write<short>((short)0);            //_ProbeToneLevelOffsetFromEarCanal

            parameters.Write<short>((short)0);            //_ReflexThreshold

            parameters.Write<short>((short)0);//_DitherVoltage

            TitanHardware.SendCommand(comm, Command.StartWideBandReflexTest, ref parameters);
        }

        private void Event_AbsFrequencyDomain(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // Slot 0 also reallocates rawAbsorbanceDifference to the block length, so the
            // difference loop below writes one value per absorbance byte; the counter stays within
            // 0 to 4 because it wraps at 5.
            switch (absorbanceCounter)
            {
                case 0:
                    this.absData1 = new int[dataLength];
                    this.rawAbsorbanceDifference = new double[dataLength];
                    break;
                case 1:
                    this.absData2 = new int[dataLength];
                    break;
                case 2:
                    this.absData3 = new int[dataLength];
                    break;
                case 3:
                    this.absData4 = new int[dataLength];
                    break;
                case 4:
                    this.absData5 = new int[dataLength];
                    break;
            }

            int dataSize = dataLength;

            // bytes in data...
            int index = 0;

            // Reads one byte per element, so dataLength bytes become dataLength values from 0 to
            // 255.
            while (dataSize >= 1)
            {
                data.Read(this.packet8bit, 0, 1);

                Byte absorbancePacket = this.packet8bit[0];

                switch (absorbanceCounter)
                {
                    case 0:
                        this.absData1[index] = absorbancePacket;
                        break;
                    case 1:
                        this.absData2[index] = absorbancePacket;
                        break;
                    case 2:
                        this.absData3[index] = absorbancePacket;
                        break;
                    case 3:
                        this.absData4[index] = absorbancePacket;
                        break;
                    case 4:
                        this.absData5[index] = absorbancePacket;
                        break;
                }
                dataSize -= 1;
                index++;
            }

            // Header fields follow the block and are read in payload order; absLevel is in tenths,
            // matching the division by 10 below.
            this.absD1 = parameters.ReadUInt16();
            this.absD2 = parameters.ReadUInt16();
            this.absPressure = parameters.ReadInt16();
            this.absLevel = parameters.ReadUInt16();
            this.absReflexDetect = parameters.ReadInt16();

            bool reflex;

            // Any nonzero reflex-detect value counts as a reflex.
            if (this.absReflexDetect == 0)
            {
                reflex = false;
            }
            else
            {
                reflex = true;
            }

            this.absorbanceCounter++;

            // Resetting all three counters starts the next cycle in slot 0 and rewinds timeData,
            // whose room for eight blocks of the first block's size holds the five blocks of a
            // cycle.
            if (this.absorbanceCounter == 5)
            {
                this.absorbanceCounter = 0;
                this.timeCounter = 0;
                this.waveCounter = 0;

                int i = 0;
                double maximumAverageAbsorbance = 0;

                //Diffenrece between Time data
                for (i = 0; i < 512; i++)
                {
                    // Indexes 0 to 511 are read from reflexData, timeData1 and timeData5, so each
                    // time block must hold at least 512 samples (2048 bytes); e.g. samples 1000000
                    // in slot 1 and 400000 in slot 5 give -600000/200000 = -3.
                    this.reflexData[i] = ((double)(this.timeData5[i] - this.timeData1[i])) / 200000;

                    if (Math.Abs(this.reflexData[i]) > maximumAverageAbsorbance)
                    {
                        maximumAverageAbsorbance = Math.Abs(this.reflexData[i]);
                    }
                }

                for (i = 0; i < this.absData1.Length; i++)
                {
                    // Slot 5 minus slot 1, scaled by 65535; with byte values the result lies
                    // within about ±0.0039, e.g. 200 - 50 gives 150/65535 ≈ 0.00229.
                    this.rawAbsorbanceDifference[i] = ((double)(this.absData5[i] - this.absData1[i])) / 65535;
                }

                // Entries from index 160 on are cleared before averaging; for blocks of 160 bytes
                // or fewer this loop does nothing.
                for (i = 160; i < this.absData1.Length; i++)
                {
                    this.rawAbsorbanceDifference[i] = 0;
                }

                // Both stay zero and are passed as they are to EndOfSubReflex below.
                double averageAbsorbanceChangeAbsolute = 0;

                double averageAbsorbanceChange = 0;
                            
                // Reduces the raw differences to octave-averaged values at the same resolution as
                // frequencies, replacing reflexAbsorbance.
                frequencyConverter.CalculateOctaveAveragedAbsorbances(resolution, rawAbsorbanceDifference, out reflexAbsorbance);

                // Smooth the averaged absorbance.
                double[] smoothReflexAbsorbance;
                SmoothData(reflexAbsorbance, smoothFactor, out smoothReflexAbsorbance);

                if (this.NewMeasurement != null)
                {
                    // Sends the frequency axis, the smoothed absorbance change, the constants -2
                    // and 21, the time trace and the level in whole units, e.g. absLevel 850
                    // becomes 85 by integer division.
                    this.NewMeasurement(frequencies, smoothReflexAbsorbance, -2, 21, reflexData, absLevel / 10);
                }
                
                if (this.EndOfSubReflex != null)
                {
                    this.EndOfSubReflex(reflex, averageAbsorbanceChangeAbsolute, averageAbsorbanceChange);
                }

                // From here on, wave events may step currentLevel.
                this.changeCurrentLevel = true;
            }

        }

        /// <summary>
        /// Centered moving average over up to 2*smoothingFactor+1 values, with the window clipped
        /// at both ends; with factor 8 on 140 values, index 0 averages 0..8 (9 values) and index 20
        /// averages 12..28 (17 values). An empty input gives an empty output, and a factor of 0
        /// copies the input.
        /// </summary>
        private void SmoothData(double[] reflexAbsorbance, int smoothingFactor, out double[] smoothReflex)
        {
            int numElements = reflexAbsorbance.Length;
            smoothReflex = new double[numElements];
            int upper, lower;
            double sum;

            for (int i = 0; i < numElements; i++)
            {
                upper = Math.Min(i + smoothingFactor, numElements - 1);
                lower = Math.Max(0, i - smoothingFactor);
                sum = 0;
                for (int x = lower; x <= upper; x++)
                {
                    sum += reflexAbsorbance[x];
                }
                // The divisor counts only the elements actually summed, so edge values are not
                // pulled toward zero.
                sum /= upper - lower + 1;
                smoothReflex[i] = sum;
            }
        }

        /// <summary>
        /// Event raised when hardware sends command to indicate the test has finished.
        /// </summary>
        private void Event_ReflexDone(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // Counters are reset so a later run starts in slot 0; the event receivers stay
            // registered.
            this.absorbanceCounter = 0;
            this.timeCounter = 0;
            this.waveCounter = 0;

            this.MeasurementEnded(ErrorCode.NoError);
        }

        private void Event_TimeDomainData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // firstTime is cleared here and nowhere else in this file, so timeData and reflexData
            // are sized only from the first block; e.g. 2048 bytes give 512 samples per block and
            // 4096 timeData entries, room for eight blocks.
            if (this.firstTime)
            {
                this.timeData = new int[dataLength * 2];
                this.timeCounter = 0;
                this.firstTime = false;
                this.reflexData = new double[dataLength / 4];
            }

            switch (this.absorbanceCounter)
            {
                case 0:
                    this.timeData1 = new int[dataLength / 4];
                    break;
                case 1:
                    this.timeData2 = new int[dataLength / 4];
                    break;
                case 2:
                    this.timeData3 = new int[dataLength / 4];
                    break;
                case 3:
                    this.timeData4 = new int[dataLength / 4];
                    break;
                case 4:
                    this.timeData5 = new int[dataLength / 4];
                    break;
            }
            
            int dataSize = dataLength;

            int index = 0;

            // Each 4-byte group is one Int32 in the machine's byte order; trailing bytes fewer
            // than four are not read.
            while (dataSize >= 4)
            {
                //Reflex Data
                data.Read(this.packet32bit, 0, 4);

                int timePacket = System.BitConverter.ToInt32(this.packet32bit, 0);
   
                switch (this.absorbanceCounter)
                {
                    case 0:
                        this.timeData1[index] = timePacket;
                        break;
                    case 1:
                        this.timeData2[index] = timePacket;
                        break;
                    case 2:
                        this.timeData3[index] = timePacket;
                        break;
                    case 3:
                        this.timeData4[index] = timePacket;
                        break;
                    case 4:
                        this.timeData5[index] = timePacket;
                        break;
                }

                // The same sample also goes to the running buffer at timeCounter, which advances
                // across blocks until the cycle end, ReflexDone or Stop resets it.
                this.timeData[this.timeCounter] = timePacket;

                dataSize -= 4;
                this.timeCounter++;
                index++;
            }
            
            // Header fields follow the block and are read in payload order.
            this.timeD1 = parameters.ReadUInt16();
            this.timeD2 = parameters.ReadUInt16();
            this.timePressure = parameters.ReadInt16();
            this.timeLevel = parameters.ReadInt16();
            this.timeReflexDetect = parameters.ReadInt16();
        }

        private void Event_WaveAcquisition(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // Buffers are reallocated when firstWave is set or the block length changes; each
            // record is four bytes, giving dataLength/4 records.
            if (this.firstWave || this.waveDataMax.Length != (dataLength / 4))
            {
                this.waveDataMin = new double[(dataLength / 4)];
                this.waveDataMax = new double[(dataLength / 4)];
            }

            int dataSize = dataLength;

            int index = 0;

            while (dataSize >= 4)
            {
                //Min Data
                data.Read(this.packet16bit, 0, 2);

                int wavePacket = System.BitConverter.ToInt16(this.packet16bit, 0);

                this.waveDataMin[index] = (wavePacket / 10000.0);

                //Max Data
                data.Read(this.packet16bit, 0, 2);

                wavePacket = System.BitConverter.ToInt16(this.packet16bit, 0);

                this.waveDataMax[index] = (wavePacket / 10000.0);

                dataSize -= 4;
                this.waveCounter++;
                index++;
            }
            this.waveD1 = parameters.ReadUInt16();
            this.waveD2 = parameters.ReadUInt16();
            this.wavePressure = parameters.ReadInt16();
            // The unsigned offset is stored as a double and drives both the level step and the
            // signal position below.
            this.waveOffset = parameters.ReadUInt16();

            // Stepping happens only after the first completed cycle and only when waveOffset is 0;
            // with the defaults, 80 goes to 85 and then 90, and 90 stays because 95 would exceed
            // maxLevel.
            if (changeCurrentLevel)
            {
                if (waveOffset == 0 && (currentLevel + levelStep) <= maxLevel)
                {
                    currentLevel = currentLevel + levelStep;
                }
            }

            if (this.NewMeasuredSignal != null)
            {
                // Both position arguments get the same value, offset / 22.05 * 16 truncated to
                // int, e.g. an offset of 441 gives 320.
                this.NewMeasuredSignal((int)(waveOffset / 22.05 * 16), (int)(waveOffset / 22.05 * 16), waveDataMin, waveDataMax, currentLevel);
            }
        }

        /// <summary>
        /// Registered so DspStatusMode events have a receiver during the test; it reads nothing
        /// from them.
        /// </summary>
        private void Event_DspStatus(ushort command, Parameters parameters, Stream data, int dataLength)
        {
        }

        /// <summary>
        /// Forwards the device's own sub-reflex result: two header words are skipped, then the
        /// reflex flag and the two absorbance changes are read in that order.
        /// </summary>
        private void Event_SubReflexDone(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            parameters.ReadUInt16();
            parameters.ReadUInt16();
            bool reflex = parameters.ReadBoolean();
            int averageAbsorbanceChangeAbsolute = parameters.ReadUInt16();
            int averageAbsorbanceChange = parameters.ReadUInt16();

            if (this.EndOfSubReflex != null)
            {
                this.EndOfSubReflex(reflex, averageAbsorbanceChangeAbsolute, averageAbsorbanceChange);
            }
        }
        /// <summary>
        /// Skips two header words, then forwards the level and pressure as read.
        /// </summary>
        private void Event_ReflexStart(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            parameters.ReadUInt16();
            parameters.ReadUInt16();
            int level = parameters.ReadUInt16();
            int pressure = parameters.ReadUInt16();

            if (this.NewReflexStart != null)
            {
                this.NewReflexStart(level, pressure);
            }
        }

        protected override void Stop(IStandardCommunication comm)
        {
            // Receivers are cleared before the base stop; the counters are then reset so a later
            // Start begins in slot 0, and MeasurementEnded reports NoError.
            this.UnsubscribeEvents();

            base.Stop(comm);
            this.absorbanceCounter = 0;
            this.timeCounter = 0;
            this.waveCounter = 0;
            this.MeasurementEnded(ErrorCode.NoError);
        }

        /// <summary>
        /// Clears the five receivers that Start set on hardware.Communication by passing null.
        /// </summary>
        private void UnsubscribeEvents()
        {
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandReflexAbsFrequencyDomain, null);

            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandReflexDone, null);

            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandReflexTimeDomainData, null);

            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandReflexWaveAcquisition, null);

            TitanHardware.SetEventReceiver(hardware.Communication, Events.DspStatusMode, null);
        }

        #endregion
       
        public ReflexType ReflexType { get { return reflexType; } set { reflexType = value; } }

        public SignalType SignalType { get { return stimulusType; } set { stimulusType = value; } }

        /// <summary>
        /// StartMode and StopMode share startStopMode, so setting either one changes both.
        /// </summary>
        public StartStopMode StartMode { get { return startStopMode; } set { startStopMode = value; } }

        public StartStopMode StopMode { get { return startStopMode; } set { startStopMode = value; } }

        public bool Extendedrange { get { return extendedRange; } set { extendedRange = value; } }

        public OutputType Output { get { return outputType; } set { outputType = value; } }

        public int StimulusFrequency { get { return stimulusFrequency; } set { stimulusFrequency = value; } }

        public int StartLevel { get { return startLevel; } set { startLevel = value; } }

        /// <summary>
        /// StopLevel and MaxLevel both read and write maxLevel.
        /// </summary>
        public int StopLevel { get { return maxLevel; } set { maxLevel = value; } }

        public int LevelStep { get { return levelStep; } set { levelStep = value; } }

        /// <summary>
        /// Backed by absPressure, which each absorbance block overwrites with the device's reported
        /// pressure; Start sends testPressure instead.
        /// </summary>
        public double Pressure { get { return absPressure; } set { absPressure = value; } }

        /// <summary>
        /// Each event is checked for null before it is raised, so having no subscriber is allowed.
        /// </summary>
        public event NewWideBandReflexMeasurement NewMeasurement;

        public event NewWideBandRefelxSignal NewMeasuredSignal;

        public event ReflexStartDelegate NewReflexStart;

        public event EndOfSubReflexDelegate EndOfSubReflex;

        #region IWideBandReflexMeasurement Members

        /// <summary>
        /// Same field as StopLevel.
        /// </summary>
        public int MaxLevel { get { return maxLevel; } set { maxLevel = value; } }

        #endregion

        #region IWideBandReflexMeasurement Members


        public Age ClientAge
        {
            get { return clientAge; }
            set { clientAge = value; }
        }

        public bool AutoStart
        {
            get
            {
                return autoRun;
            }
            set
            {
                autoRun = value;
            }
        }

        #endregion
    }
}
