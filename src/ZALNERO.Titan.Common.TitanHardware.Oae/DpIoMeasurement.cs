/*
 * Runs a DP I/O measurement on Titan hardware through the standard-communication event and command
 * channel. Callers queue points with AddMeasurePoint, and Start then registers event handlers and
 * sends one SetDPIOTestPoint command per queued point, an optional forced-start setting and the
 * SetDPIOTest command. As the device reports, SetDpioTestPointEvent stores bin positions on the
 * matching ExecutionPoint. DpioDoneEvent clears the running state, removes every handler and
 * raises the end of the measurement. The handler set registered in Start and removed in
 * UnsubscribeEvents must stay identical.
 */
using System;
using System.IO;
using System.Linq;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.OAE;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Oae
{
    class DpIoMeasurement : DpCommonMeasurement
    {
        public DpIoMeasurement(IHardware hardware)
            : base(hardware)
        {
        }

        /// <summary>
        /// The first queued point starts a new sequence and every later one is appended to it.
        /// Timing, minimum level and reliability come from the measurement, not from the point. F2
        /// is left at 0 because DPIO points send L1 as their key.
        /// </summary>
        public override void AddMeasurePoint(DPIoPoint point)
        {
            ExecutionPoint executionPoint = new ExecutionPoint
            {
                Guid = point.LevelGuid,
                L1 = point.L1,
                Mandatory = point.Mandatory,
                MinimumResidualNoise = point.ResidualNoise,
                MaximumTestPointTime = MaxTestPointTime,
                MinimumLevel = MinimumLevel,
                ReliabilityToHardware = ReliabilityToHardware,
                SignalNoiseRelation = point.SignalNoiseRelation,
                Stability = point.Stability,
                TestSequence = this.ExecutionPoints.Count > 0 ? ExecutionPoint.Sequence.AddPoint : ExecutionPoint.Sequence.NewSequence,
                PointType = ExecutionPoint.Type.DPIO
            };
            this.ExecutionPoints.Add(executionPoint);
        }

        private void DpioStartEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            this.InvokeBeginMeasurement();
        }
        
        private static void DpioResultsEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
        }

        /// <summary>
        /// The payload is read as two Int16 values in this order: test result, then error code. The
        /// state flags are set and the handlers removed before InvokeEndMeasurement. This way
        /// listeners see HasRun already true and no further device events reach this instance.
        /// </summary>
        private void DpioDoneEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            parameters.ResetPosition();
            int testResult = parameters.ReadInt16();
            int errorCode = parameters.ReadInt16();
            this.running = false;
            this.HasRun = true;
            if (this.standardCommunication != null)
            {
                this.UnsubscribeEvents(this.standardCommunication);
            }

            this.InvokeEndMeasurement((TestStatusType)testResult, errorCode, false);
        }

        /// <summary>
        /// The five Int16 fields must be read in the order the device sends them.
        /// </summary>
        private void SetDpioTestPointEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            parameters.ResetPosition();
            int level = parameters.ReadInt16();
            int dpBin = parameters.ReadInt16();
            int f1Bin = parameters.ReadInt16();
            int f2Bin = parameters.ReadInt16();
            int binWidthMilliHertz = parameters.ReadInt16();

            // Points are matched by L1 level only, so the first point with that level wins. A
            // report for an unknown level is ignored.
            ExecutionPoint executionPoint = this.ExecutionPoints.Find(p => p.L1 == level);
            if (executionPoint == null)
            {
                return;
            }

            executionPoint.DpBin = dpBin;
            executionPoint.F1Bin = f1Bin;
            executionPoint.F2Bin = f2Bin;
            // The device reports bin width in millihertz. For example, 5383 becomes 5.383 Hz.
            executionPoint.BinWidth = binWidthMilliHertz / 1000.0f;
        }

        #region MeasurementBase

        public override int MeasurementId => 196610;

        public override Type GetInterfaceType => typeof(IDpIoMeasurement);

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            // Handlers are registered before any command goes out, so replies the device sends
            // during setup have a receiver.
            base.Start(comm, commandLogMode);

            // Setup event listeners.
            TitanHardware.SetEventReceiver(comm, Events.DPIOStart, this.DpioStartEvent);
            TitanHardware.SetEventReceiver(comm, Events.DPIOResults, DpioResultsEvent);
            TitanHardware.SetEventReceiver(comm, Events.DPIODone, this.DpioDoneEvent);
            TitanHardware.SetEventReceiver(comm, Events.SetDPIOTestPoint, this.SetDpioTestPointEvent);
            TitanHardware.SetEventReceiver(comm, Events.CompressedDPIOSpectrum, this.CompressedDPSpectrumEvent);

            // Send commands to setup measurement.
            foreach (ExecutionPoint executionPoint in this.ExecutionPoints)
            {
                Parameters parameters = executionPoint.GetParameters();
                TitanHardware.SendCommand(comm, Command.SetDPIOTestPoint, ref parameters);
            }

            // The forced-start command is skipped in command-log mode, and Calibrating is only
            // updated when it is sent.
            if (!commandLogMode)
            {
                Parameters forcedStartParameters = new Parameters();
                forcedStartParameters.Write((ushort)(this.ForcedStart ? 1 : 0));
                TitanHardware.SendCommand(comm, Command.SetForcedStart, ref forcedStartParameters);
                this.Calibrating = !this.ForcedStart;
            }

            {
                Parameters parameters = new Parameters();
                parameters.Write((short)this.F2);
                // 127 is the value sent when rejection is switched off; otherwise the configured
                // level is sent.
                parameters.Write((sbyte)(this.RejectionLevelOff ? 127 : this.RejectionLevel));
                parameters.Write((sbyte)this.L1L2Relation);
                // The ratio is sent in hundredths. For example, 1.22 becomes 122. The byte cast
                // truncates and holds at most 255.
                parameters.Write((byte)(this.F2F1Ratio * 100));
                parameters.Write((byte)this.Tolerance);
                parameters.Write((ushort)MaxTestTime);
                // The point count is sent as a byte, so it must match the number of
                // SetDPIOTestPoint commands sent above.
                parameters.Write((byte)ExecutionPoints.Count);
                parameters.Write((byte)MinNumberOfPassedTestPoints);
                parameters.Write((byte)(UseSimpleView ? 1 : 0));
                parameters.Write((byte)(UseDualView ? 1 : 0));
                parameters.Write((byte)(RunInLoops ? 1 : 0));
                parameters.Write((byte)(RunDescending ? 1 : 0));
                parameters.Write((byte)AgcMode.On);
                parameters.Write((byte)(UsePeakPressure ? 1 : 0));
                parameters.Write((byte)this.StopCondition);
                parameters.Write((byte)(this.EnablePassRefer ? 1 : 0));
                parameters.Write((short)(this.TargetPressure));
                StartMode startModeFlags = this.ForcedStart ? StartMode.ForcedStart : StartMode.Default;
                // Manual is always set, and ForcedStart is added only when forced start is on.
                parameters.Write((short)(StartMode.Manual | startModeFlags));
                parameters.Write((byte)0);
                parameters.Write((byte)(DisableMicrophoneCompensation ? 1 : 0));

                TitanHardware.SendCommand(comm, Command.SetDPIOTest, ref parameters);
            }
        }

        protected override void UnsubscribeEvents(IStandardCommunication comm)
        {
            base.UnsubscribeEvents(comm);
            TitanHardware.RemoveEventReceiver(comm, Events.DPIOStart);
            TitanHardware.RemoveEventReceiver(comm, Events.DPIOResults);
            TitanHardware.RemoveEventReceiver(comm, Events.DPIODone);
            TitanHardware.RemoveEventReceiver(comm, Events.SetDPIOTestPoint);
            TitanHardware.RemoveEventReceiver(comm, Events.CompressedDPIOSpectrum);

        }
        #endregion
    }
}
