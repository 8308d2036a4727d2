/*
 * Runs a DP measurement on the hardware and turns its events and bulk records into DataReady,
 * UpdateTime and EndTest notifications for listeners. Start stores the channel, sets Calibrating,
 * registers handlers for the pressure, AGC-done, noise-level and DSP-status events, and can open a
 * raw-data file. Stop and UnsubscribeEvents undo this and close that file. Execution points added
 * by the subclass are matched to incoming data by F2 for the gram measurement and by L1 otherwise.
 * The spectrum event reads each point's bin indexes, and ProcessHardwareMeasurement both writes
 * them into the point and reads them back. The control methods send short commands only while the
 * stored channel is connected.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.GeneralHardware.OAE;
using System.Diagnostics;

namespace ZALNERO.Titan.Common.TitanHardware.Oae
{

	/// <summary>
	/// Holds base DP functionality. Used both for the TEOAE and DPOAE Gram
	/// </summary>
	internal abstract class DpCommonMeasurement : MeasurementBase, IDpGramMeasurement, IDpGeneralMeasurement, ZALNERO.Common.GeneralHardware.IMeasurement, IDpIoMeasurement
	{
		#region Properties
		public bool AutoStart { get; set; }
        /// <summary>
        /// Set by Start; every control method and SetRejectionLevel does nothing while this is null
        /// or not connected, so they only reach the hardware during a run.
        /// </summary>
        protected IStandardCommunication standardCommunication;

        public bool ForcedStart { get; set; }

        public bool EnablePassRefer { get; set; }

		public bool Calibrating { get; protected set; }
		public bool AutomaticGainControl { get; set; }

        private int f2;

        public int F2 { get { return f2; } set { f2 = value; } }
		public double F2F1Ratio { get; set; }
		public bool HasRun { get; protected set; }

		/// <summary>
		/// True if measurement should be executed in automatic mode, false if manual
		/// </summary>
		public bool IsManualMode { get; set; }
		
		public int L1 { get; set; }
        public virtual void AddMeasurePoint(ZALNERO.Common.GeneralHardware.OAE.DPGramPoint newPoint) { }
        public int L1L2Relation { get; set; }

        /// <summary>
        /// Backing field compared in the setter, so assigning the same level again sends nothing to
        /// the hardware.
        /// </summary>
        protected int rejectionLevel;

		public int RejectionLevel
		{
            get { return rejectionLevel; }
			set
			{
                if (rejectionLevel == value)
					return;
                rejectionLevel = value;
				// Pushes the new level immediately; before Start there is no channel, so the value
				// only takes effect when the subclass sends it with the test setup.
				SetRejectionLevel();
			}
		}
        /// <summary>
        /// Unlike RejectionLevel, the setter below sends to the hardware on every assignment, even
        /// when the value is unchanged.
        /// </summary>
        protected bool rejectionLevelOff;

		public int MinimumLevel { protected get; set; }
        public virtual void AddMeasurePoint(ZALNERO.Common.GeneralHardware.OAE.DPIoPoint newPoint) { }





        public int MaxTestPointTime { protected get; set; }
		public int MaxTestTime { protected get; set; }
		public int MinNumberOfPassedTestPoints { protected get; set; }
		
		
		/// <summary>
		/// Target pressure in mm-H2O
		/// </summary>
		public double TargetPressure { get; set; }
		
		public bool RejectionLevelOff
		{
			protected get { return rejectionLevelOff; }
			set
			{
                rejectionLevelOff = value;
				SetRejectionLevel();
			}
		}

        /// <summary>
        /// The Reliability is 0 to 100 percent. The stopping Sequence is 
        /// 1. 95%
        /// 2. 98%
        /// 3. 99%
        /// 4. 99.9%
        /// 5. 99.99%
        /// 
        /// This is translated to a factor that fits the actual hardware.
        /// </summary>
        private float reliability;
        /// <summary>
        /// Expects the value in percent units and keeps only four exact steps. For example, 99.9
        /// times 100 rounds to 9990 and maps to the third constant, while any value that rounds to
        /// something else, including 95, leaves 0.
        /// </summary>
        public float ReliabilityToHardware { get { return reliability; } 
            set { 
                reliability = 0; 
                int convertedToPercent = Convert.ToInt32(value * 100d);
                if (convertedToPercent == 9800)
                    reliability = Convert.ToSingle(323.7847);
                if (convertedToPercent == 9900)
                    reliability = Convert.ToSingle(395.6732);
                if (convertedToPercent == 9990)
                    reliability = Convert.ToSingle(497.3768);
                if (convertedToPercent == 9999)
                    reliability = Convert.ToSingle(509.8897);
            } }

		public bool RunDescending { protected get; set; }
		public bool RunInLoops { protected get; set; }
		public StabilityStopCriteria StabilityStopCriteria { protected get; set; }
		public StopCondition StopCondition { protected get; set; }
		public int Tolerance { protected get; set; }
		public bool UsePeakPressure { get; set; }
		public bool UseSimpleView { get; set; }
		public bool UseDualView { get; set; }

		/// <summary>
		/// Filled by the subclass's AddMeasurePoint and searched by F2 or L1 whenever spectrum data
		/// arrives. The bin fields of its points are filled in later from hardware events and bulk
		/// records.
		/// </summary>
		public List<ExecutionPoint> ExecutionPoints { get; protected set; }
		#endregion

		/// <summary>
		/// Builds the frequency axis once from the spec's bin width: entry i is i times binWidth,
		/// so with a width of 10 Hz entry 3 is 30 Hz. The array covers half the FFT length.
		/// </summary>
		public DpCommonMeasurement(IHardware hardware) : base(hardware)
		{
			specs = new DPSpecs();
			binWidth = specs.BinWidth;
			halfFftLength = specs.FFTlength / 2;
			frequencyArray = new double[halfFftLength];
			ExecutionPoints = new List<ExecutionPoint>();
            SaveRawDataToFile = false;
			for (int i = 0; i < halfFftLength; i++)
				frequencyArray[i] = i * binWidth;
		}

		/// <summary>
		/// Initialised with an empty handler, so it is never null, unlike the other events, which
		/// are checked before they are raised.
		/// </summary>
		public event ProbeStatusChangedDelegate ProbeStatusChanged = status => { };

		public event NoiseLevelDelegate NoiseLevelChanged;
		/// <summary>
		/// Each Invoke method raises its event only when a handler is attached, so calling it with
		/// no subscribers does nothing.
		/// </summary>
		public void InvokeNoiseLevel(int level, int currentL1, int currentL2)
		{
			if (NoiseLevelChanged != null)
				NoiseLevelChanged(level, currentL1, currentL2);
		}

		public event BeginLevelAdjustmentDelegate BeginLevelAdjustment;
		public void InvokeBeginCalibration()
		{
			if (BeginLevelAdjustment != null)
				BeginLevelAdjustment();
		}

		public event BeginMeasurementDelegate BeginMeasurement;
		public void InvokeBeginMeasurement()
		{
			if (BeginMeasurement != null)
				BeginMeasurement(0);
		}

		public event DataReadyDelegate DataReady;
        /// <summary>
        /// Forwards its arguments unchanged, in the same order, so callers must supply them in the
        /// delegate's positional order.
        /// </summary>
        public void InvokeDataReady(	double[] x, 
										double[] y, 
										double avgNoise, 
										double dpFrequency, 
										double dpLevel, 
										double level1, 
										double level2, 
										double f1, 
										double f2, 
										bool dpFound, 
										bool resNoise, 
										bool stableSignal, 
										bool timeElapsed, 
										int snRelation, 
										string frequencyGuid, 
										int rejectCount, 
										int acceptCount, 
										bool calibrating, 
										double presentNoise, 
										bool rejected,
										double simpleViewProgressIndicator,
										DPCriteria failedCriteria,
                                        int pressure,
                                        int targetpressure,
                                        double reliability)
		{
			if (DataReady != null)
                DataReady(x, y, avgNoise, dpFrequency, dpLevel, level1, level2, f1, f2, dpFound, resNoise, stableSignal, timeElapsed, snRelation, frequencyGuid, rejectCount, acceptCount, calibrating, presentNoise, rejected, simpleViewProgressIndicator, failedCriteria, pressure, targetpressure, reliability);
		}

		public event EndLevelAdjustmentDelegate EndLevelAdjustment;
		public void InvokeEndCalibration(bool succeeded)
		{
			if (EndLevelAdjustment != null)
				EndLevelAdjustment(succeeded);
		}

		public event OnEndTestDelegate EndTest;
        /// <summary>
        /// The status enum is cast to int for the delegate.
        /// </summary>
        public void InvokeEndMeasurement(TestStatusType status, int probecorrelation, bool syncforcedstart)
		{
			if (EndTest != null)
                EndTest((int)status, probecorrelation, syncforcedstart);
		}

		public event LevelExceededDelegate LevelExceeded;
		public void InvokeLevelExceeded()
		{
			if (LevelExceeded != null)
				LevelExceeded();
		}

		public event UpdateTimeDelegate UpdateTime;
		public void InvokeUpdateTime(int timeLeft)
		{
			if (UpdateTime != null)
				UpdateTime(timeLeft);
		}

		/// <summary>
		/// Parameters are read strictly in the order the hardware writes them, so the ResetPosition
		/// below and the order of the reads must match that layout.
		/// </summary>
		protected virtual void CompressedDPSpectrumEvent(ushort command, Parameters parameters, Stream data, int dataLength)
		{
			parameters.ResetPosition();

			/* Parameters in event CompressedDPSpectrum(0x02cf):
		    * Time - Total time in seconds.
		    * F2 frequency of this spectrum
			* L1 in e-2 units
		    * F2 dB SPL in e-2 units
		    * L2 in e-2 units
		    * Points Done - Number of test points in this measure that has finished. Note - including freqencies that has failed or are rejectioned
		    * Test Point Length - Total number of test points in this measure.
		    * "DPIndex" - current DP gram X index.
		    * Artefacts index - shows % artefacts in relation to the number of samples averaged.
		    * Test point length in the current test.
		    */

			// Read away these value, they are not used/needed(yet)
			parameters.ReadInt16();
			// The first two 16-bit values are skipped; everything after them is read at fixed
			// positions.
			parameters.ReadInt16();
			
			// Holds F2 for the gram measurement and L1 for the other kind, which is why the lookup
			// below depends on the concrete type.
			int l1f2 = parameters.ReadInt16();
			int f2Intensity = parameters.ReadInt16();
			int l1Intensity = parameters.ReadInt16();
			int dpIndex = parameters.ReadInt16();
			int ptTime = parameters.ReadInt16();
			int ptDone = parameters.ReadInt16();
			int artefactsIndex = parameters.ReadByte();
			// The result byte is a bit set decoded by TestPointResult into found, noise, timeout
			// and failed-criteria flags.
			TestPointResult dpResult = new TestPointResult(parameters.ReadByte());
			int dpRnl = parameters.ReadByte();
			int dpNl = parameters.ReadByte();
			// Sent in hundredths: a raw value of 250 becomes 2.5.
			double deltaPArtefacts = parameters.ReadInt16() / 100f;

			//generating a insertion loss adjust factor
			double measPoint = 100;
			// Only values up to 5.1 go through the fourth-order polynomial below; larger ones keep
			// 100. At 0 the result is the first coefficient, about 56.18.
			double maxPoint = 5.1;
			if (deltaPArtefacts <= maxPoint)
				measPoint = new double[] { 56.1810147221109, 34.3583310097112, -10.7354636649190, 1.54002432967582, -0.0834728793085794 }
				.Select((c, i) => c * Math.Pow(deltaPArtefacts, i)).Sum();
			// Clamps the factor to the range 0 to 100 whatever the polynomial gives.
			if (measPoint < 0)
				measPoint = 0;
			if (measPoint > 100)
				measPoint = 100;
				
			int timeElapsed = parameters.ReadInt16();
			int userPresses = parameters.ReadInt16();

			ExecutionPoint point;
			// DpGramMeasurement matches points on F2, and every other subclass matches on L1.
			if (this is DpGramMeasurement)
				point = ExecutionPoints.Find(p => p.F2 == l1f2);
			else
				point = ExecutionPoints.Find(p => p.L1 == l1f2);

			// A point with DpBin 0 has not yet received its bins from the test-point event, so
			// both cases stop processing with an exception instead of reporting a zero frequency.
			if (point == null || point.DpBin == 0)
				throw new NullReferenceException("DPOAE - Test point not set from HW.");

			// The data stream holds 16-bit samples, so the sample count is half the byte length; a
			// stream that ends early leaves the remaining entries at 0.
			var samples = new double[dataLength / 2];
			var samplesRaw = new short[dataLength / 2];
			data.Seek(0, SeekOrigin.Begin);
			var reader = new BinaryReader(data);
			for (int i = 0; i < (dataLength / 2); i++)
				try
				{
					var rawSample = reader.ReadInt16();
					// Samples come in tenths of a unit: 123 becomes 12.3.
					samples[i] = rawSample / 10f;
				}
				catch (System.IO.EndOfStreamException)
				{
					break;
				}
			if (rawDataWriter != null)
				SaveData(samplesRaw);
			InvokeUpdateTime(timeElapsed);
			// Frequencies are bin index times the point's bin width. The two count slots receive
			// points done and the time minus points done, and the calibrating flag passed is the
			// current Calibrating property.
			InvokeDataReady(frequencyArray, samples, l1Intensity / 10f, point.DpBin * point.BinWidth, f2Intensity / 10f, dpRnl, dpNl, point.F1Bin * point.BinWidth, point.F2Bin * point.BinWidth, dpResult.DpFound, dpResult.ResidualNoise, false, dpResult.PointTimeout, dpIndex, point.Guid, ptDone, ptTime - ptDone, Calibrating, l1Intensity / 10f, false, artefactsIndex, dpResult.FailedCriteria, userPresses, (int)TargetPressure, measPoint);
		}

		protected virtual void SetDspStatusMode(ushort command, Parameters parameters, Stream data, int dataLength)
		{
		}

		/// <summary>
		/// Reads three 16-bit values, the noise level then current L1 and L2, and raises
		/// NoiseLevelChanged with them.
		/// </summary>
		protected virtual void NoiseLevelEvent(ushort command, Parameters parameters, Stream data, int dataLength)
		{
			parameters.ResetPosition();
			int noiseLevel = parameters.ReadInt16();
			int currentL1 = parameters.ReadInt16();
			int currentL2 = parameters.ReadInt16();
			InvokeNoiseLevel(noiseLevel, currentL1, currentL2);
		}

		protected virtual void DPPressureEvent(ushort command, Parameters parameters, Stream data, int dataLength)
		{
		}

		/// <summary>
		/// The hardware's AGC-done event is the only place that clears Calibrating during a run;
		/// Stop also clears it.
		/// </summary>
		protected virtual void DPAGCDoneEvent(ushort command, Parameters parameters, Stream data, int dataLength)
		{
			Calibrating = false;
		}

		public void ClearMeasurement()
		{
		}

		/// <summary>
		/// Sends a single zero short; it is silently skipped when there is no connected channel.
		/// </summary>
		public void GotoNextMeasurepoint()
		{
			if (standardCommunication == null || !standardCommunication.Connected)
				return;
			Parameters p = new Parameters();
			p.Write<short>(0);
			TitanHardware.SendCommand(standardCommunication, Command.GotoNextMeasurementPoint, ref p);
		}

		public void ResetLevelExceeded()
		{
		}

		public void ShutDownMeasurement()
		{
		}

		/// <summary>
		/// Sends a total test time of 0 and also zeroes MaxTestTime, so a later Start of the gram
		/// measurement sends 0 as well.
		/// </summary>
		public void DisengageTimer()
		{
			if (standardCommunication == null || !standardCommunication.Connected)
				return;
			Parameters p = new Parameters();
			p.Write<short>(0);
			TitanHardware.SendCommand(standardCommunication, Command.SetTotalTestTime, ref p);
			MaxTestTime = 0;
		}

		/// <summary>
		/// Same command as PauseMeasurement; the second value selects the action, 2 here and 1 for
		/// pause.
		/// </summary>
		public void ContinueMeasurement()
		{
			if (standardCommunication == null || !standardCommunication.Connected)
				return;
			Parameters p = new Parameters();
			p.Write<short>(0);
			p.Write<short>(2);
			TitanHardware.SendCommand(standardCommunication, Command.SetControlMeasurement, ref p);
		}

		public void DeleteMeasurePoints()
		{
			ExecutionPoints.Clear();
		}

		public void PauseMeasurement()
		{
			if (standardCommunication == null || !standardCommunication.Connected)
				return;
			Parameters p = new Parameters();
			p.Write<short>(0);
			p.Write<short>(1);
			TitanHardware.SendCommand(standardCommunication, Command.SetControlMeasurement, ref p);
		}

		/// <summary>
		/// Sends a command to the hardware to skip the current executing point, but not stop further execution of other points
		/// </summary>
		public void SkipPoint()
		{
			// Sends the skip command with empty parameters and does not check the channel first.
			Parameters p = new Parameters();
			TitanHardware.SendCommand(standardCommunication, Command.SetSkipPoint, ref p);
		}

        /// <summary>
        /// Fixed location overwritten on every Start while SaveRawDataToFile is set.
        /// </summary>
        string RawDataFileName {
            get
            {
                return "C:\\ProgramData\\Evrovex\\Titan Suite\\DPOAE\\Simulation\\RawSimData.tmp";
            }
        }

        /// <summary>
        /// specs, binWidth and halfFftLength are set once in the constructor. frequencyArray is
        /// replaced per record in ProcessHardwareMeasurement, so later spectrum events use the last
        /// point's bin width.
        /// </summary>
        DPSpecs specs;
        double binWidth;
        double[] frequencyArray;
        int halfFftLength;
        /// <summary>
        /// Non-null only between a Start with SaveRawDataToFile set and the next Stop or
        /// UnsubscribeEvents.
        /// </summary>
        System.IO.StreamWriter rawDataWriter;

        /// <summary>
        /// Writes one record per call as comma-separated values ending in ";" and a newline, so the
        /// file holds one line per received spectrum.
        /// </summary>
        private void SaveData(short[] samples)
        {
            // Write raw data to file to get them for saving
            for (int i = 0; i < samples.Length; i++)
            {
                rawDataWriter.Write(samples[i].ToString() + ",");
            }
            rawDataWriter.Write(";\n");
        }

        public bool SaveRawDataToFile { get; set; }

        #region Implementation of IDPSim
        /// <summary>
        /// Dummy method only needed by matlab simulator .
        /// </summary>
        public bool SimulationPass { get { return true; } set { } }

        /// <summary>
        /// Disables the microphone compensation
        /// </summary>
        public bool DisableMicrophoneCompensation { get; set; }

        #endregion

        /// <summary>
        /// Shared by both rejection properties, so it always sends the current combination of level
        /// and off flag.
        /// </summary>
        protected void SetRejectionLevel()
		{
			if (standardCommunication == null || !standardCommunication.Connected)
				return;
			Parameters p = new Parameters();
			// When rejection is off, the fixed value 127 is sent in place of the level.
			p.Write<short>(RejectionLevelOff ? 127 : RejectionLevel);
			// A failed send is caught and dropped, so a property setter never throws because of
			// it.
			try
			{
				TitanHardware.SendCommand(standardCommunication, Command.SetRejectionLevel, ref p);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Reports every feature name as supported.
		/// </summary>
		public override bool GetFeatureSupported(string name)
		{
			return true;
		}

		/// <summary>
		/// Writes a one-line trace of an event: its name and number, then the parameters, then the
		/// data words and the length.
		/// </summary>
		protected static void WriteEvent(string commandName, ushort command, Parameters parameters, Stream data,
										 int datalength)
		{
			Trace.Write("Event " + commandName + "(" + command + ") ");
			parameters.ResetPosition();
			string paramsString = "0x";
			bool keepReading = true;

			int maxLoopCounter = 0;
			// The post-increment lets at most 15 values be read; reading stops early when
			// Parameters throws. The values are appended as decimals with no separator after "0x".
			while (keepReading && maxLoopCounter++ < (16 - 1))
			{
				try
				{
					paramsString += parameters.ReadInt16().ToString();
				}
				catch
				{
					keepReading = false;
				}
			}

			Trace.Write("Parameters: " + paramsString + " ");
			Trace.Write("Data:");
			if (data != null)
			{
				data.Seek(0, SeekOrigin.Begin);
				var reader = new BinaryReader(data);
				// Each pair of bytes in the data stream is printed as one signed 16-bit value.
				for (int i = 0; i < (data.Length / 2); i++)
					Trace.Write(reader.ReadInt16().ToString() + ",");
			}
			Trace.WriteLine(" Length:" + datalength);
		}

		/// <summary>
		/// Decodes the per-point result byte from the hardware into flags.
		/// </summary>
		public class TestPointResult
		{
			public bool DpFound { get; set; }
			public bool ResidualNoise { get; set; }
			public bool PointTimeout { get; set; }
			public DPCriteria FailedCriteria { get; set; }

			/// <summary>
			/// Bits 0 to 2 give DpFound, ResidualNoise and PointTimeout; bits 3 to 6 add Snr, Sd,
			/// Rnl and Nl to FailedCriteria. For example, 0x49 gives DpFound with Snr and Nl
			/// failed.
			/// </summary>
			public TestPointResult(int resultFromHW)
			{
				DpFound = (resultFromHW & 0x01) == 0x01;
				ResidualNoise = (resultFromHW & 0x02) == 0x02;
				PointTimeout = (resultFromHW & 0x04) == 0x04;
				bool snr = (resultFromHW & 0x08) == 0x08;
				bool sd = (resultFromHW & 0x10) == 0x10;
				bool rnl = (resultFromHW & 0x20) == 0x20;
				bool dpnl = (resultFromHW & 0x40) == 0x40;
				// Starts from None, so a byte with bits 3 to 6 clear reports no failed criteria.
				FailedCriteria = DPCriteria.None;
				if (dpnl)
					FailedCriteria |= DPCriteria.Nl;
				if (snr)
					FailedCriteria |= DPCriteria.Snr;
				if (sd)
					FailedCriteria |= DPCriteria.Sd;
				if (rnl)
					FailedCriteria |= DPCriteria.Rnl;
			}
		}

        #region DPOAE






        /// <summary>
        /// Unsubscribes all known events when the run is done, and closes the raw-data writer
        /// </summary>
        /// <param name="comm"></param>
        protected virtual void UnsubscribeEvents(IStandardCommunication comm)
        {
            // Removes only the four handlers registered by the base Start; subclasses extend this
            // for their own events.
            TitanHardware.RemoveEventReceiver(comm, Events.DPPressure);  
            TitanHardware.RemoveEventReceiver(comm, Events.DPAGCDone);  
            TitanHardware.RemoveEventReceiver(comm, Events.NoiseLevel);
            TitanHardware.RemoveEventReceiver(comm, Events.DspStatusMode);
            CloseRawDataWriter();
        }

        /// <summary>
        /// Flushes before closing and nulls the field, so calling it twice, from Stop and from
        /// UnsubscribeEvents, is harmless.
        /// </summary>
        private void CloseRawDataWriter()
        {
            if (rawDataWriter != null)
            {
                rawDataWriter.Flush();  // Write to file to get raw data
                rawDataWriter.Close();
                rawDataWriter = null;
            }
        }

        /// <summary>
        /// HasRun and Calibrating are reset after the base stop. The raw-data writer is flushed and
        /// closed.
        /// </summary>
        protected override void Stop(IStandardCommunication comm)
        {
            // The base stop runs first; after it HasRun becomes true and Calibrating false.
            base.Stop(comm);
            HasRun = true;
            Calibrating = false;
            CloseRawDataWriter();
        }

        /// <summary>
        /// HasRun and Calibrating are reset and the channel is stored before any handler is
        /// registered, so events arriving right away see the new run's state.
        /// </summary>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            HasRun = false;

            Calibrating = true;
            standardCommunication = comm;
            TitanHardware.SetEventReceiver(comm, Events.DPPressure, new NewEventDelegate(DPPressureEvent));
            TitanHardware.SetEventReceiver(comm, Events.DPAGCDone, new NewEventDelegate(DPAGCDoneEvent));
            TitanHardware.SetEventReceiver(comm, Events.NoiseLevel, new NewEventDelegate(NoiseLevelEvent));
            TitanHardware.SetEventReceiver(comm, Events.DspStatusMode, new NewEventDelegate(SetDspStatusMode));
            // An existing file is deleted, then a new writer is created.
            if (SaveRawDataToFile == true)
            {
                if (System.IO.File.Exists(RawDataFileName))
                    System.IO.File.Delete(RawDataFileName);
                rawDataWriter = new System.IO.StreamWriter(RawDataFileName);
            }


        }

        /// <summary>
        /// Parses one bulk record whose layout depends on the version byte: fields are skipped or
        /// read in the hardware's exact order, and any change in that order breaks every later
        /// read.
        /// </summary>
        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            var samples = 0;
            reader.ReadInt16(); //job id
            reader.ReadSByte(); //status, not in use by crystal
            reader.ReadByte(); //channel flags, not in use by crystal
            reader.ReadByte(); //equal frequency, not in use by crystal
            reader.ReadByte(); //segment length, not in use by crystal
            reader.ReadUInt16(); //sample rate, not in use by crystal
            var calibrating = reader.ReadByte();
            reader.ReadByte(); //f2 intensity
            reader.ReadByte(); //l1 intensity
            // From version 4 a 16-bit sample count replaces the two single-byte fields.
            if (version > 3)
            {
                samples = reader.ReadInt16();
            }
            else
            {
                reader.ReadByte(); //averaged, not in use by crystal
                reader.ReadByte(); //rejected, not in use by crystal
            }
            reader.ReadByte(); //overload flags, not in use by crystal
            reader.ReadByte(); //f2 max peak, not in use by crystal
            reader.ReadByte(); //f2 presession, not in use by crystal
            reader.ReadByte(); //artefact percent
            reader.ReadByte(); //vm, not in use by crystal
            var dpi = reader.ReadInt16(); //DP index
            var state = reader.ReadByte();
            reader.ReadByte(); //user presses, not in use by crystal
            var testTime = reader.ReadUInt16();
            var testStatus = reader.ReadUInt16();
            var measurementState = reader.ReadUInt16();
            reader.ReadInt16(); //summary stability, not in use by crystal

            // Sets how many point records follow: the calibrating byte for version 0 and the state
            // byte from version 1, which also skips a 128-byte block.
            int counter = calibrating;
            int probeCorrelation = 0;
            if (version >= 1)
            {
                counter = state;
                reader.ReadBytes(128); //Now obsolete version 0 ran in crystal
            }
            if (version >= 2)
            {
                // From version 2 the measurement-state word is reported as the probe correlation
                // in EndTest.
                probeCorrelation = measurementState;
            }
            // From version 3 the forced-start flag is read and stored on the property; older
            // versions skip the same 2 bytes, so the alignment stays the same.
            if (version >= 3)
            {
                ForcedStart = reader.ReadInt16() == 1;//force start message received
            }
            else
            {
                reader.ReadBytes(2);
            }

            // Each record has a fixed header followed by half an FFT of signed bytes. If the
            // stream ends inside a header, the loop stops and the end notifications are still
            // raised.
            for (int i = 0; i < counter; i++)
            {
                try
                {
                    // Matched against F2 or L1 depending on the measurement type, as in the
                    // compressed spectrum event.
                    var l1f2 = reader.ReadUInt16(); //l1 level if all tp share the same level else f2 value of the freq that has just been sent
                    int f2Intensity = reader.ReadInt16();
                    int l1Intensity = reader.ReadInt16();
                    int dpIndex = reader.ReadInt16(); //this freq noise floor
                    int ptTime = reader.ReadInt16(); //time including all beeps and feedback of this "point"
                    int ptDone = reader.ReadInt16(); //time including all beeps and feedback of all "points"
                    int artefactsIndex = reader.ReadByte(); //summary stability
                    TestPointResult dpResult = new TestPointResult(reader.ReadByte()); //this freq success
                    int dpRnl = reader.ReadByte(); //this freq noise floor
                    int dpNl = reader.ReadByte();

                    double deltaPArtefacts = reader.ReadInt16() / 100f; //magnitude of delta P artefacts

                    //generating a insertion loss adjust factor
                    double measPoint = 100;
                    double maxPoint = 5.1;
                    // Same insertion-loss factor as in the spectrum event: a polynomial up to 5.1,
                    // 100 above it, then clamped to 0 to 100.
                    if (deltaPArtefacts <= maxPoint)
                        measPoint = new double[] { 56.1810147221109, 34.3583310097112, -10.7354636649190, 1.54002432967582, -0.0834728793085794 }
                        .Select((c, ix) => c * Math.Pow(deltaPArtefacts, ix)).Sum();
                    if (measPoint < 0)
                        measPoint = 0;
                    if (measPoint > 100)
                        measPoint = 100;



                    // The unnamed reads keep the position aligned with the hardware layout; only
                    // the dp, f1 and f2 bins are used.
                    reader.ReadInt16();
                    reader.ReadInt16();
                    var dpbin = reader.ReadInt16(); //exact frq of the dpoae created distortion product
                    var f1bin = reader.ReadInt16();
                    var f2bin = reader.ReadInt16();
                    reader.ReadInt16();
                    var skippedValues = new int[3] { reader.ReadInt16(), reader.ReadInt16(), reader.ReadInt16() };

                    ExecutionPoint point;
                    if (this is DpGramMeasurement)
                        point = ExecutionPoints.Find(p => p.F2 == l1f2);
                    else
                        point = ExecutionPoints.Find(p => p.L1 == l1f2);

                    // An unmatched record ends parsing with an exception that the EndOfStream
                    // handler does not catch.
                    if (point == null)
                        throw new NullReferenceException("DPOAE - Test point not found reading BULK data");
                    // The bins from the record overwrite those on the stored point, so later
                    // spectrum events for this point use them.
                    point.F2Bin = f2bin;
                    point.F1Bin = f1bin;
                    point.DpBin = dpbin;
                    // Replaces the shared axis using this point's bin width, so the axis changes
                    // with each record.
                    frequencyArray = new double[halfFftLength];
                    for (int f = 0; f < halfFftLength; f++)
                        frequencyArray[f] = f * point.BinWidth;
                   
                    // Spectrum values are single signed bytes. A truncated block leaves the rest
                    // at 0 and still reports the point.
                    double[] rawSamples = new double[specs.FFTlength / 2];
					try
					{							
						for (int j = 0; j < halfFftLength; j++)
						{
                            var sample = reader.ReadSByte();
							rawSamples[j] = sample;
						}
					}
					catch (EndOfStreamException)
					{
					}

                    // Unlike the spectrum event, the time slot gets ptTime directly, calibrating
                    // is always false, and the DP index and sample count fill the two pressure
                    // slots.
                    InvokeDataReady(frequencyArray, rawSamples, l1Intensity / 10f, point.DpBin * point.BinWidth, f2Intensity / 10f, dpRnl, dpNl, point.F1Bin * point.BinWidth, point.F2Bin * point.BinWidth, dpResult.DpFound, dpResult.ResidualNoise, false, dpResult.PointTimeout, dpIndex, point.Guid, ptDone, ptTime, false, l1Intensity / 10f, false, artefactsIndex, dpResult.FailedCriteria, dpi, samples, measPoint);
                }
                catch (EndOfStreamException)
                {
                    break;
                }
            }

            // Raised once per record after all points have been reported, followed by the
            // remaining test time.
            InvokeEndMeasurement((TestStatusType)testStatus, probeCorrelation, ForcedStart);
            InvokeUpdateTime(testTime);
        }
        #region Events handling

        #endregion //Events handling

        #endregion //DPOAE
    }
}
