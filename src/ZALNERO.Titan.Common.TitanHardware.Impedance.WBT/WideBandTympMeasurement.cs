/*
 * Runs a wideband tympanometry test and turns the device's binary replies into events. Start
 * resets the per-run counters, registers one handler for each device event, sends the forced-start
 * flag and then the test setup with a short timeout. Results arrive later through the handlers:
 * each one reads a fixed layout from the Parameters block or the data stream and raises the
 * matching public event. Point data comes either as single-pressure samples or as bulk packages of
 * many points, and both paths turn byte absorbances into 24-per-octave averages through one shared
 * converter. A test-done event or an absorbance-stop command calls Stop, which ends the
 * measurement.
 */
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Impedance.WBT;
using ZALNERO.Common.StandardCommunication;
using System;
using System.Collections.Generic;
using System.IO;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.WBT
{
    /// <summary>
    /// Class for wide band tymp measurement.
    /// </summary>
    internal partial class WideBandTympMeasurement : MeasurementBase, IWideBandTympMeasurement
    {
        private WideBandTympFrequency tympFrequency;
        private PostMeasurementPressureMode postPressureMode;
        private double postPressure;
        /// <summary>
        /// saveCurve and forcedStart are read only in Start, where they go to the device, so
        /// changing them during a run takes effect on the next Start.
        /// </summary>
        private bool saveCurve;
        private bool autoRun;
        private bool forcedStart;
        /// <summary>
        /// Start creates this with 175 entries; each sample handler compares its length with the
        /// incoming dataLength and, on a mismatch, reallocates it and resets numberOfMeasurements.
        /// </summary>
        private double[] averageAbsorbance;
        /// <summary>
        /// Counts single-pressure samples since Start or since the last length change; only every
        /// fourth sample is decoded and raised.
        /// </summary>
        private int numberOfMeasurements;

        //Defaults
        private TympPumpSpeed pumpSpeed = TympPumpSpeed.Fast;
        /// <summary>
        /// Start writes the sweep bounds and the other defaults below as shorts in the start
        /// command, so they apply from the next Start.
        /// </summary>
        private double startPressure = -300;
        private double stopPressure = 300;
        private Age clientAge = Age.Adult;
        /// <summary>
        /// Sent in tenths: the default 65 goes out as 650.
        /// </summary>
        private double stimulusLevel = 65;
        /// <summary>
        /// Start does not send these four norm-box bounds; they are only stored and returned by
        /// their properties.
        /// </summary>
        private double minNormPressure = -100;
        private double maxNormPressure = 100;
        private double minNormCompliance = 0.5;
        private double maxNormCompliance = 3.0;
        private WbtViewingOption viewingOption = WbtViewingOption.Pressure;

        /// <summary>
        /// The decoding below always averages with a fixed 24 per octave, whatever value is stored
        /// here.
        /// </summary>
        private OctaveResolution octResolution = OctaveResolution.Fifth;
        /// <summary>
        /// Stays true from construction or Stop until the first bulk package arrives; that package
        /// raises ClearData once and sets it to false.
        /// </summary>
        private bool firstRightTympData = true;
        /// <summary>
        /// Shared by both point handlers to build the frequency grid and the octave-averaged
        /// absorbances.
        /// </summary>
        private readonly WideBandAbsorbanceAndFrequencyConverter absFreqConverter =
            new WideBandAbsorbanceAndFrequencyConverter();

        public WideBandTympMeasurement(TitanHardware hardware)
            : base(hardware)
        {
        }

        public WideBandTympFrequency TympFrequency { get => tympFrequency; set => tympFrequency = value; }

        public TympPumpSpeed PumpSpeed { get => pumpSpeed; set => pumpSpeed = value; }

        public double StartPressure { get => startPressure; set => startPressure = value; }

        public double StopPressure { get => stopPressure; set => stopPressure = value; }

        public Age ClientAge { get => clientAge; set => clientAge = value; }

        public double StimulusLevel { get => stimulusLevel; set => stimulusLevel = value; }

        public PostMeasurementPressureMode PostMeasurementpressureMode
        {
            get => postPressureMode;
            set => postPressureMode = value;
        }

        public double PostMeasurementPressure { get => postPressure; set => postPressure = value; }

        public OctaveResolution OctaveResolution { get => octResolution; set => octResolution = value; }

        public WbtViewingOption ViewingOption { get => viewingOption; set => viewingOption = value; }

        public double MinPressureNormBox { get => minNormPressure; set => minNormPressure = value; }
        public double MaxPressureNormBox { get => maxNormPressure; set => maxNormPressure = value; }
        public double MinComplianceNormBox { get => minNormCompliance; set => minNormCompliance = value; }
        public double MaxComplianceNormBox { get => maxNormCompliance; set => maxNormCompliance = value; }

        public bool SaveCurve { get => saveCurve; set => saveCurve = value; }
        public bool ForcedStart { get => forcedStart; set => forcedStart = value; }
        /// <summary>
        /// AutoStart reads and writes the autoRun field; Start does not send it.
        /// </summary>
        public bool AutoStart { get => autoRun; set => autoRun = value; }

        /// <summary>
        /// Occurs when a new measurement point is available.
        /// </summary>
        public event NewWideBandTympMeasurementDelegate NewMeasurement;

        /// <summary>
        /// Occurs when the ear volume is reported.
        /// </summary>
        public event TympEarVolumeDelegate EarVolume;

        /// <summary>
        /// Occurs when previously received data should be cleared.
        /// </summary>
        public event ClearWideBandTympData ClearData;

        /// <summary>
        /// Occurs when new tymp values are available.
        /// </summary>
        public event WideBandTymp3DtValueDelegate NewTympValues;

        /// <summary>
        /// Occurs when the test is done and its summary values are available.
        /// </summary>
        public event WideBandTympanometryDataDelegate NewWBTDataValues;

        /// <summary>
        /// Occurs when raw click data is available.
        /// </summary>
        public event WideBandTympanometryRawClickDelegate NewRawClick;

        /// <summary>
        /// Occurs when calibration click data is available.
        /// </summary>
        public event NewCalibrationClickData NewCalibrationClickData;

        /// <summary>
        /// Occurs when reflectance data is available.
        /// </summary>
        public event Action<List<Tuple<double, double>>> NewReflectanceData;

        /// <summary>
        /// Occurs when Zc calibration data is available.
        /// </summary>
        public event Action<List<Tuple<double, double>>> NewZcCalData;

        public override int MeasurementId
        {
            get
            {
                return 131081;
            }
        }

        /// <summary>
        /// Gets the type of this instance. Used to call GetInterface for the correct type.
        /// </summary>
        /// <value>The type of this instance.</value>
        public override Type GetInterfaceType
        {
            get
            {
                return typeof(IWideBandTympMeasurement);
            }
        }

        /// <summary>
        /// Starts new wide band tymp measurement.
        /// </summary>
        /// <param name="comm">The communication.</param>
        /// <param name="commandLogMode">logic value indicating cmd log mode.</param>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            // WIDEBAND TYMP STARTS HERE

            averageAbsorbance = new double[175];
            // Resetting the counter here makes the fourth single-pressure sample of the new run
            // the first one decoded.
            numberOfMeasurements = 0;

            // All receivers are registered before any command is sent, so events the device emits
            // right after starting already have a handler.
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandTympanometryTmpData,
                this.Event_TympTmpData);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandTympanometryDataPackage,
                this.Event_TympPackageData);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandTympanometryTestDone,
                this.Event_TympTestDone);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.VolumeData, Event_VolData);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.DspStatusMode, this.Event_DspStatus);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandTympValues,
                this.Event_TympValues);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandResonanceFreqTympValues,
                this.Event_ResonanceValues);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandReflectanceData,
                this.Event_ReflectanceData);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandZcCalData,
                this.Event_ZcCalData);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBand3DTRawClickBulkData,
                this.Event_RawClickBulk);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceResearchCalibData,
                this.Event_ResearchCalibData);

            // The forced-start flag goes out as its own command before the test setup.
            Parameters parameters = new Parameters();
            parameters.Write<ushort>(ForcedStart); // Forced start or not 
            TitanHardware.SendCommand(comm, Command.SetForcedStart, ref parameters);

            // The same Parameters object is reused; the nine shorts that follow are, in order:
            // save flag, pump speed, start pressure, stop pressure, age, a zero, stimulus level in
            // tenths, release-pressure flag (1) and delay (0).
            parameters.Clear();
            parameters.Write<short>(saveCurve);//save curve 
            parameters.Write<short>(pumpSpeed);//pump speed
            parameters.Write<short>(startPressure);
            parameters.Write<short>(stopPressure);
            parameters.Write<short>(clientAge);
            parameters.Write<short>(Convert.ToInt16(0));
            parameters.Write<short>(this.stimulusLevel * 10); //stimullevel 
            parameters.Write<short>(Convert.ToInt16(1));//releasePressue (0=FALSE,1=TRUE)  
            parameters.Write<short>(Convert.ToInt16(0));//DELAY

            try
            {
                // For this command only, the wait for a reply is limited to 2000 ms. A
                // TimeoutException is swallowed, so Start still returns and the results keep
                // arriving through the registered events.
                comm.TimeoutHandler = (handle) => { return handle.WaitOne(2000); };
                TitanHardware.SendCommand(comm, Command.StartWideBandTympTest, ref parameters);
            }
            catch (TimeoutException)
            {
            }
            finally
            {
                // Clearing the handler in finally means later commands, including ones sent after
                // a timeout, no longer use the 2000 ms wait.
                comm.TimeoutHandler = null;
            }
        }

        /// <summary>
        /// Registered in Start, but the payload is ignored.
        /// </summary>
        private void Event_DspStatus(ushort command, Parameters parameters, Stream data, int dataLength)
        {
        }

        /// <summary>
        /// The payload is seven Int16 words: frequency, peak pressure, one skipped word, gradient
        /// volume, gradient pressure, gradient ratio and compliance. Any word equal to NoData
        /// becomes NaN. Volume, ratio and compliance are sent in hundredths, so a raw 150 becomes
        /// 1.50; both pressures are taken as they are.
        /// </summary>
        private void Event_TympValues(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            WideBandTymp3DtValues tympValues = new WideBandTymp3DtValues();
            tympValues.TympFrequency = parameters.ReadInt16();
            short rawValue = parameters.ReadInt16();
            if (rawValue == NoData)
            {
                tympValues.PeakPressure = double.NaN;
            }
            else
            {
                tympValues.PeakPressure = rawValue;
            }
            // This word sits between peak pressure and gradient volume and is read only to move
            // past it.
            parameters.ReadInt16();
            rawValue = parameters.ReadInt16();
            if (rawValue == NoData)
            {
                tympValues.GradientVolume = double.NaN;
            }
            else
            {
                tympValues.GradientVolume = rawValue / 100.0;
            }

            rawValue = parameters.ReadInt16();
            if (rawValue == NoData)
            {
                tympValues.GradientPressure = double.NaN;
            }
            else
            {
                tympValues.GradientPressure = rawValue;
            }

            rawValue = parameters.ReadInt16();
            if (rawValue == NoData)
            {
                tympValues.GradientRatio = double.NaN;
            }
            else
            {
                tympValues.GradientRatio = rawValue / 100.0;
            }

            rawValue = parameters.ReadInt16();
            if (rawValue == NoData)
            {
                tympValues.Compliance = double.NaN;
            }
            else
            {
                tympValues.Compliance = rawValue / 100.0;
            }
            NewTympValues?.Invoke(tympValues);
        }

        /// <summary>
        /// The layout and scaling match Event_TympValues, with one difference: the first word is
        /// skipped and TympFrequency is set to a fixed constant. Listeners of NewTympValues
        /// therefore get resonance results through the same event.
        /// </summary>
        private void Event_ResonanceValues(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            WideBandTymp3DtValues tympValues = new WideBandTymp3DtValues();
            tympValues.TympFrequency = 123456;
            parameters.ReadInt16();
            short rawValue = parameters.ReadInt16();
            if (rawValue == NoData)
            {
                tympValues.PeakPressure = double.NaN;
            }
            else
            {
                tympValues.PeakPressure = rawValue;
            }
            parameters.ReadInt16();
            rawValue = parameters.ReadInt16();
            if (rawValue == NoData)
            {
                tympValues.GradientVolume = double.NaN;
            }
            else
            {
                tympValues.GradientVolume = rawValue / 100.0;
            }

            rawValue = parameters.ReadInt16();
            if (rawValue == NoData)
            {
                tympValues.GradientPressure = double.NaN;
            }
            else
            {
                tympValues.GradientPressure = rawValue;
            }

            rawValue = parameters.ReadInt16();
            if (rawValue == NoData)
            {
                tympValues.GradientRatio = double.NaN;
            }
            else
            {
                tympValues.GradientRatio = rawValue / 100.0;
            }

            rawValue = parameters.ReadInt16();
            if (rawValue == NoData)
            {
                tympValues.Compliance = double.NaN;
            }
            else
            {
                tympValues.Compliance = rawValue / 100.0;
            }
            NewTympValues?.Invoke(tympValues);

        }

        /// <summary>
        /// The first Int32 of the parameters is a byte count, and the stream holds that many bytes
        /// of float pairs (measured, norm) with 363 pairs per package. Each package is raised on
        /// its own. For example, 5808 bytes / 2904 gives 2 packages. Bytes beyond a whole package
        /// are dropped by the integer division.
        /// </summary>
        private void Event_ReflectanceData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            const int numberOfFrequencies = 363;

            int numOfPackages = parameters.ReadInt32();
            numOfPackages = numOfPackages / (numberOfFrequencies * 8); //numberOfFrequencies * 8; So that's the number of frequencies times 2 times 4 bytes per float.

            byte[] floatBuffer = new byte[4];

            for (int package = 0; package < numOfPackages; package++)
            {
                List<Tuple<double, double>> tuples = new List<Tuple<double, double>>();

                for (int i = 0; i < numberOfFrequencies; i++)
                {
                    data.Read(floatBuffer, 0, 4);
                    float measured = BitConverter.ToSingle(floatBuffer, 0);
                    data.Read(floatBuffer, 0, 4);
                    float norm = BitConverter.ToSingle(floatBuffer, 0);
                    tuples.Add(new Tuple<double, double>(measured, norm));
                }

                NewReflectanceData?.Invoke(tuples);
            }
        }

        /// <summary>
        /// Unlike reflectance data, no count is read from the parameters: exactly one block of 363
        /// float pairs (measured, norm) is taken from the stream and raised once.
        /// </summary>
        private void Event_ZcCalData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            const int numberOfFrequencies = 363;

            byte[] floatBuffer = new byte[4];

            List<Tuple<double, double>> tuples = new List<Tuple<double, double>>();

            for (int i = 0; i < numberOfFrequencies; i++)
            {
                data.Read(floatBuffer, 0, 4);
                double measured = BitConverter.ToSingle(floatBuffer, 0);
                data.Read(floatBuffer, 0, 4);
                double norm = BitConverter.ToSingle(floatBuffer, 0);
                tuples.Add(new Tuple<double, double>(measured, norm));
            }

            NewZcCalData?.Invoke(tuples);
        }

        /// <summary>
        /// Three header shorts come first. Side and cancelled are read only to reach testType,
        /// which is raised together with the 1024 Int32 samples that follow in the stream.
        /// </summary>
        private void Event_RawClickBulk(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            byte[] intBuffer = new byte[4];
            short side = parameters.ReadInt16();
            short cancelled = parameters.ReadInt16();
            short testType = parameters.ReadInt16();

            int[] rawVals = new int[1024];
            for (int i = 0; i < 1024; ++i)
            {
                data.Read(intBuffer, 0, 4);
                rawVals[i] = BitConverter.ToInt32(intBuffer, 0);
            }

            NewRawClick?.Invoke(rawVals, testType);
        }

        /// <summary>
        /// The header is five shorts, of which only the third and fourth are kept, then a float
        /// volume, an Int32 error, and two shorts for gain and tolerance. After that come 1024
        /// Int32 samples from the stream.
        /// </summary>
        private void Event_ResearchCalibData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            byte[] intBuffer = new byte[4];
            parameters.ReadInt16();
            parameters.ReadInt16();
            short raw = parameters.ReadInt16();
            short raw_EP = parameters.ReadInt16();
            parameters.ReadInt16();
            float volumeInPress = parameters.ReadSingle();
            int cavError = parameters.ReadInt32();
            short cavGainDB = parameters.ReadInt16();
            short cavGainTol = parameters.ReadInt16();
            // Any non-zero word counts as true; only 0 gives false.
            bool rawOrAbs = (raw == 0) ? false : true;
            bool rawOrEP = (raw_EP == 0) ? false : true;

            int[] rawVals = new int[1024];
            for (int i = 0; i < 1024; ++i)
            {
                data.Read(intBuffer, 0, 4);
                rawVals[i] = BitConverter.ToInt32(intBuffer, 0);
            }

            NewCalibrationClickData?.Invoke(rawVals, rawOrAbs, rawOrEP, volumeInPress, cavError, cavGainDB, cavGainTol);
        }

        /// <summary>
        /// The payload is clock ticks, the pressure gradient in thousandths (raw 250 gives 0.25),
        /// the stimulus level and a status word. The summary is raised first, and then the
        /// measurement is stopped from this handler.
        /// </summary>
        private void Event_TympTestDone(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            int clockTicks = parameters.Read<ushort>();
            double pressGrad = parameters.Read<ushort>() / 1000.0;
            int stimLevel = parameters.Read<short>();
            // A status word of 0 means the test is valid; any other value marks it invalid.
            bool valid = (0 == parameters.ReadInt16()) ? true : false;

            NewWBTDataValues?.Invoke(clockTicks, pressGrad, stimLevel, valid);

            Stop(hardware.Communication);
        }

        private void Event_VolData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // The payload is read in its full order (float, ushort, short) before EarVolume is
            // raised.
            float vol = parameters.Read<float>();
            parameters.Read<ushort>();
            parameters.Read<short>();

            EarVolume?.Invoke(1.0, true);
        }

        /// <summary>
        /// Handles one single-pressure sample whose stream carries dataLength absorbance bytes.
        /// Only every fourth call reads the stream and raises NewMeasurement: calls 1 to 3 are
        /// skipped and call 4 is decoded. The stop check at the end still runs on every call.
        /// </summary>
        private void Event_TympTmpData(UInt16 command, Parameters parameters, Stream data, int dataLength)
        {
            WideBandTympSinglePressure widebandData = new WideBandTympSinglePressure(dataLength);
            widebandData.BulkData = false;
            // The buffer is sized to dataLength, so a different sample length starts a new count.
            if (this.averageAbsorbance.Length != dataLength)
            {
                this.averageAbsorbance = new double[dataLength];
                this.numberOfMeasurements = 0;
            }
            this.numberOfMeasurements++;
            if (this.numberOfMeasurements % 4 == 0)
            {
                double[] absFrequencies;
                absFreqConverter.CalculateFrequenciesForOctaveAveraging(24, out absFrequencies);
                double[] averagedAbsorbances;
                double[] absorbances = new double[dataLength];
                byte[] byteBuffer = new byte[1];
                int remainingBytes = dataLength;
                int index = 0;
                int zeroAbsorbanceCount = 0;
                // One byte per frequency, scaled to 0 to 1: 255 gives 1.0 and 128 gives about
                // 0.502.
                while (remainingBytes >= 1)
                {
                    data.Read(byteBuffer, 0, 1);
                    absorbances[index] = byteBuffer[0] / 255.0;
                    if (absorbances[index] == 0)
                    {
                        zeroAbsorbanceCount++;
                    }
                    remainingBytes = remainingBytes - 1;
                    index++;
                }
                if (zeroAbsorbanceCount > 4)
                {
                    zeroAbsorbanceCount = 0;
                }
                // Two header words come before the pressure value.
                parameters.ReadUInt16();
                parameters.ReadUInt16();

                //scaling to avoid overflow
                double scaleFreq = 1000.0;
                // Compliance is sent in hundredths (raw 150 gives 1.50), phase in thousandths (raw
                // 1570 gives 1.570) and absorbance over 255.
                double scaleCompliance = 100.0;
                double scaleAbsorbance = 255.0;
                widebandData.Pressure = parameters.ReadInt16();

                widebandData.Compliance226Hz = parameters.ReadUInt16() / scaleCompliance;
                widebandData.Phase226Hz = parameters.ReadUInt16() / scaleFreq;
                widebandData.Compliance678Hz = parameters.ReadUInt16() / scaleCompliance;
                widebandData.Phase678Hz = parameters.ReadUInt16() / scaleFreq;
                widebandData.Compliance800Hz = parameters.ReadUInt16() / scaleCompliance;
                widebandData.Phase800Hz = parameters.ReadUInt16() / scaleFreq;
                widebandData.Compliance1000Hz = parameters.ReadUInt16() / scaleCompliance;
                widebandData.Phase1000Hz = parameters.ReadUInt16() / scaleFreq;

                widebandData.Absorbance226_2k = parameters.ReadUInt16() / scaleAbsorbance;
                // Only one wideband absorbance value is sent, so both absorbance properties get
                // it.
                widebandData.Absorbance795_2k = widebandData.Absorbance226_2k; //1k for G2

                parameters.ReadInt16(); //Not used
                widebandData.ComplianceResonanceFrequency = parameters.ReadUInt16() / scaleCompliance;
                widebandData.PhaseResonanceFrequency = parameters.ReadUInt16() / scaleFreq;

                absFreqConverter.CalculateOctaveAveragedAbsorbances(
                    24,
                    absorbances,
                    out averagedAbsorbances);

                // After averaging, the first grid frequency is replaced with 226.0 before the grid
                // is attached to the point.
                absFrequencies[0] = 226.0;
                widebandData.Frequencies = absFrequencies;
                widebandData.Absorbances = averagedAbsorbances;

                NewMeasurement?.Invoke(widebandData);
            }

            // If the event carries the absorbance-stop command, the measurement is stopped after
            // any decoding above.
            if (command == (ushort)Events.WideBandAbsorbanceStop)
            {
                this.Stop(this.hardware.Communication);
            }
        }

        /// <summary>
        /// Handles a bulk package of dataPoints points. Each point in the stream is 13 two-byte
        /// words (pressure, four compliance and phase pairs, wideband absorbance, one unused word,
        /// resonance compliance and phase), then 175 absorbance bytes and one trailing byte, which
        /// is 202 bytes per point. The first package after Start or Stop raises ClearData before
        /// any point.
        /// </summary>
        private void Event_TympPackageData(UInt16 command, Parameters parameters, Stream data, int dataLength)
        {
            if (this.firstRightTympData)
            {
                this.ClearData?.Invoke();
                this.firstRightTympData = false;
            }

            // A new object is created for each point in the loop, so a raised point is not
            // overwritten by the next one.
            WideBandTympSinglePressure widebandData = new WideBandTympSinglePressure(dataLength);
            widebandData.BulkData = true;
            // Does the same length check as the single-pressure path; here it only keeps
            // averageAbsorbance and the sample counter in step with dataLength.
            if (this.averageAbsorbance.Length != dataLength)
            {
                this.averageAbsorbance = new double[dataLength];
                this.numberOfMeasurements = 0;
            }
            double[] absFrequencies;
            // The frequency grid is computed once per package, and every point in it references
            // the same array; unlike the single-pressure path, its first entry is left as
            // computed.
            absFreqConverter.CalculateFrequenciesForOctaveAveraging(24, out absFrequencies);

            // One 175-entry buffer is reused for every point; the inner loop overwrites all 175
            // entries before each averaging call.
            double[] absorbances = new double[175];
            // Two header words come before the point count.
            parameters.ReadUInt16();
            parameters.ReadUInt16();

            ushort dataPoints = parameters.ReadUInt16();

            byte[] twoBuffer = new byte[2];
            byte[] byteBuffer = new byte[1];

            //scaling to avoid overflow
            double scaleFreq = 1000.0;
            double scaleCompliance = 100.0;
            double scaleAbsorbance = 255.0;

            for (int i = 0; i < dataPoints; i++)
            {
                widebandData = new WideBandTympSinglePressure(dataLength);
                widebandData.BulkData = true;
                data.Read(twoBuffer, 0, 2);
                // Pressure is the only signed word in a point; the rest are unsigned and scaled as
                // in the single-pressure path.
                widebandData.Pressure = BitConverter.ToInt16(twoBuffer, 0);

                data.Read(twoBuffer, 0, 2);
                widebandData.Compliance226Hz = BitConverter.ToUInt16(twoBuffer, 0) / scaleCompliance;
                data.Read(twoBuffer, 0, 2);
                widebandData.Phase226Hz = BitConverter.ToUInt16(twoBuffer, 0) / scaleFreq;
                data.Read(twoBuffer, 0, 2);
                widebandData.Compliance678Hz = BitConverter.ToUInt16(twoBuffer, 0) / scaleCompliance;
                data.Read(twoBuffer, 0, 2);
                widebandData.Phase678Hz = BitConverter.ToUInt16(twoBuffer, 0) / scaleFreq;
                data.Read(twoBuffer, 0, 2);
                widebandData.Compliance800Hz = BitConverter.ToUInt16(twoBuffer, 0) / scaleCompliance;
                data.Read(twoBuffer, 0, 2);
                widebandData.Phase800Hz = BitConverter.ToUInt16(twoBuffer, 0) / scaleFreq;
                data.Read(twoBuffer, 0, 2);
                widebandData.Compliance1000Hz = BitConverter.ToUInt16(twoBuffer, 0) / scaleCompliance;
                data.Read(twoBuffer, 0, 2);
                widebandData.Phase1000Hz = BitConverter.ToUInt16(twoBuffer, 0) / scaleFreq;

                data.Read(twoBuffer, 0, 2);
                widebandData.Absorbance226_2k = BitConverter.ToUInt16(twoBuffer, 0) / scaleAbsorbance;
                widebandData.Absorbance795_2k = widebandData.Absorbance226_2k; //1k for G2

                // Reading this unused word keeps the next two reads on the resonance values.
                data.Read(twoBuffer, 0, 2); //Not used
                data.Read(twoBuffer, 0, 2);
                widebandData.ComplianceResonanceFrequency = BitConverter.ToUInt16(twoBuffer, 0) / scaleCompliance;

                data.Read(twoBuffer, 0, 2);
                widebandData.PhaseResonanceFrequency = BitConverter.ToUInt16(twoBuffer, 0) / scaleFreq;

                for (int k = 0; k < 175; k++)
                {
                    data.Read(byteBuffer, 0, 1);
                    absorbances[k] = byteBuffer[0] / 255.0;
                }

                // This trailing byte after the 175 absorbances is read so the next point starts on
                // its pressure word.
                data.Read(byteBuffer, 0, 1);

                absFreqConverter.CalculateOctaveAveragedAbsorbances(
                    24,
                    absorbances,
                    out double[] averagedAbsorbances);

                widebandData.Frequencies = absFrequencies;
                widebandData.Absorbances = averagedAbsorbances;

                NewMeasurement?.Invoke(widebandData);
            }
        }

        /// <summary>
        /// Resets the first-package flag so the next run's first bulk package raises ClearData
        /// again. It then stops the base measurement and reports the end with ErrorCode.None. It is
        /// reached from the test-done handler and from the absorbance-stop check.
        /// </summary>
        protected override void Stop(IStandardCommunication comm)
        {
            firstRightTympData = true;
            base.Stop(comm);
            MeasurementEnded(ErrorCode.None);
        }
    }
}
