/*
 * Adds the DP-gram specifics on top of the common DP measurement: points are matched by F2, sent
 * to the hardware one by one, and then followed by one test-setup command. Start calls the base
 * first, registers the gram start, results, done, test-point and compressed-spectrum handlers, and
 * then sends the forced-start flag and the test parameters. The test-point event fills in each
 * point's bins and bin width, and the done event unsubscribes everything and raises EndTest.
 */
using System;
using System.IO;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.OAE;



namespace ZALNERO.Titan.Common.TitanHardware.Oae
{
	/// <summary>
	/// Holds DP Gram functionality.
	/// </summary>
	internal class DpGramMeasurement : DpCommonMeasurement
	{
		public DpGramMeasurement(IHardware hardware)
			: base(hardware)
		{
		}

        /// <summary>
        /// Copies MaxTestPointTime, ReliabilityToHardware and F2F1Ratio at the moment of the call,
        /// so those must be set before points are added. The first point starts a new sequence and
        /// later points are appended to it.
        /// </summary>
        public override void AddMeasurePoint(ZALNERO.Common.GeneralHardware.OAE.DPGramPoint point)
        {
            var executionPoint = new ExecutionPoint
            {
                Guid = point.FrequencyGuid,
                F2 = point.F2,
                Mandatory = point.Mandatory,
                MinimumResidualNoise = point.ResidualNoise,
                MaximumTestPointTime = MaxTestPointTime,
                MinimumLevel = point.MinimumLevel,
                ReliabilityToHardware = ReliabilityToHardware,
                F2F1Ratio = F2F1Ratio,
                SignalNoiseRelation = point.SignalNoiseRelation,
                Stability = point.Stability,
                TestSequence = ExecutionPoints.Count > 0 ? ExecutionPoint.Sequence.AddPoint : ExecutionPoint.Sequence.NewSequence,
                PointType = ExecutionPoint.Type.DPGram
            };
            ExecutionPoints.Add(executionPoint);
        }

        #region Events handling

        /// <summary>
        /// Only raises BeginMeasurement, which always passes 0.
        /// </summary>
        private void DpGramStartEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            InvokeBeginMeasurement();
        }

        private static void DpGramResultsEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
        }

        /// <summary>
        /// Reads the status then the probe feedback, marks the run finished, removes all handlers
        /// (which also closes the raw-data writer) and reports EndTest with forced start false.
        /// </summary>
        private void DpGramDoneEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            parameters.ResetPosition();
            int measurementStatus = parameters.ReadInt16();
            int probeFeedback = parameters.ReadInt16();
            running = false;
            HasRun = true;
            if (standardCommunication != null)
                UnsubscribeEvents(standardCommunication);
            InvokeEndMeasurement((TestStatusType)measurementStatus, probeFeedback, false);
        }

        /// <summary>
        /// Points whose F2 is not in the list are ignored.
        /// </summary>
        private void SetDpGramTestPointEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            parameters.ResetPosition();
            Int32 testFrequency = parameters.ReadInt16();
            Int32 dpBin = parameters.ReadInt16();
            Int32 f1Bin = parameters.ReadInt16();
            Int32 f2Bin = parameters.ReadInt16();
            Int32 binWidthMilliHertz = parameters.ReadInt16();
            ExecutionPoint point = ExecutionPoints.Find(p => p.F2 == testFrequency);
            if (point == null)
                return;
            point.DpBin = dpBin;
            point.F1Bin = f1Bin;
            point.F2Bin = f2Bin;
            // The hardware sends bin width in millihertz: 23438 becomes 23.438 Hz. Until this
            // arrives a point's DpBin stays 0 and its spectrum events throw.
            point.BinWidth = binWidthMilliHertz / 1000f;
        }
        #endregion

        /// <summary>
        /// The base removes its handlers first and closes the writer; this removes the five
        /// gram-specific ones.
        /// </summary>
        protected override void UnsubscribeEvents(IStandardCommunication comm)
        {
            base.UnsubscribeEvents(comm);
            TitanHardware.RemoveEventReceiver(comm, Events.DPGramStart);
            TitanHardware.RemoveEventReceiver(comm, Events.DPGramResults);
            TitanHardware.RemoveEventReceiver(comm, Events.DPGramDone);
            TitanHardware.RemoveEventReceiver(comm, Events.SetDPGramTestPoint);
            TitanHardware.RemoveEventReceiver(comm, Events.CompressedDPGramSpectrum);
        }

        public override int MeasurementId
        {
            get { return (int)Feature.DPGram; }
        }

        public override System.Type GetInterfaceType
        {
            get { return typeof(ZALNERO.Common.GeneralHardware.OAE.IDpGramMeasurement); }
        }

        /// <summary>
        /// The base Start must run first so the channel and raw-data writer are ready before the
        /// gram handlers and commands.
        /// </summary>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            base.Start(comm, commandLogMode);
            TitanHardware.SetEventReceiver(comm, Events.DPGramStart, new NewEventDelegate(DpGramStartEvent));
            TitanHardware.SetEventReceiver(comm, Events.DPGramResults, new NewEventDelegate(DpGramResultsEvent));
            TitanHardware.SetEventReceiver(comm, Events.DPGramDone, new NewEventDelegate(DpGramDoneEvent));
            TitanHardware.SetEventReceiver(comm, Events.SetDPGramTestPoint, new NewEventDelegate(SetDpGramTestPointEvent));
            TitanHardware.SetEventReceiver(comm, Events.CompressedDPGramSpectrum, new NewEventDelegate(CompressedDPSpectrumEvent));
            // Each point is sent as its own command before the test setup, which carries the point
            // count.
            foreach (ExecutionPoint executionPoint in ExecutionPoints)
            {
                Parameters pointParameters = executionPoint.GetParameters();
                TitanHardware.SendCommand(comm, Command.SetDPGramTestPoint, ref pointParameters);
            }

            Parameters param = new Parameters();
            // In command-log mode the forced-start command is skipped and Calibrating stays as the
            // base set it.
            if (!commandLogMode)
            {
                param.Write<ushort>(ForcedStart);
                TitanHardware.SendCommand(comm, Command.SetForcedStart, ref param);

                Calibrating = !ForcedStart;
            }


            // The setup is written field by field in the order the hardware expects, so inserting
            // or reordering writes shifts every later field.
            param.Clear();
            param.Write<short>(L1);
            param.Write<sbyte>(RejectionLevelOff ? 127 : RejectionLevel);
            param.Write<sbyte>(L1L2Relation);
            // The ratio is sent in hundredths as a byte: 1.22 becomes 122.
            param.Write<byte>(F2F1Ratio * 100);
            param.Write<byte>(Tolerance);
            param.Write<ushort>(MaxTestTime);
            param.Write<byte>(ExecutionPoints.Count);
            param.Write<byte>(MinNumberOfPassedTestPoints);
            param.Write<byte>(UseSimpleView ? 1 : 0);
            param.Write<byte>(UseDualView ? 1 : 0);
            param.Write<byte>(RunInLoops ? 1 : 0);
            param.Write<byte>(RunDescending ? 1 : 0);
            param.Write<byte>(AgcMode.On);
            param.Write<byte>(UsePeakPressure ? 1 : 0);
            param.Write<byte>((int)StopCondition);
            param.Write<byte>(EnablePassRefer ? 1 : 0);
            param.Write<short>(TargetPressure);
            // Forced start selects the half-automatic mode, otherwise automatic; either is
            // combined with the Manual flag.
            StartMode mode = ForcedStart ? StartMode.HalfAutomaticAnd6OutOf7 : StartMode.Automatic;
            param.Write<short>(StartMode.Manual | mode);
            param.Write<byte>(0);
            param.Write<byte>(DisableMicrophoneCompensation ? 1 : 0); //disable ara/mma
            TitanHardware.SendCommand(comm, Command.SetDPGramTest, ref param);
        }
    }
}
