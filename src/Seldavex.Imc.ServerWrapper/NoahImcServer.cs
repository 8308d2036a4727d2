    /*
     * Adapts an IMC control object to the IIMCServerEx interface that an IMC client calls, in both
     * directions. Events raised by the control object are wrapped as DataReady or ErrorInfo
     * objects, logged, queued and delivered to the client one at a time by a background task.
     * Commands from the client enter through CommandEx, which either hands them to the reduced
     * first-protocol handler CommandEx1 or casts the data and dispatches to the control object,
     * writing replies back through the ref parameters. ConnectToClient has to be called before
     * ImcControlServer is assigned, because the setter immediately starts a thread that calls the
     * client.
     */
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text.Json;
    using System.Threading;
    using System.Threading.Tasks;
    using Himsa.IMC2.DataDefinitions;
    using Himsa.IMC2.DataDefinitions.Options;
    using Himsa.Noah.IMC;
    using Microsoft.Extensions.Logging;

namespace Seldavex.Imc.ServerWrapper
{
    /// <summary>
    /// Derives from MarshalByRefObject so the client can reach it by reference across a remoting
    /// boundary rather than receiving a copy.
    /// </summary>
    internal class NoahImcServer : MarshalByRefObject, IIMCServerEx
    {
        private IIMCClient _imcClient = null;
        private IImcControlServer _imcControl = null;
        /// <summary>
        /// Producer-consumer queue: every event handler adds to it through SendDataReady and
        /// SendDataTask takes from it. Take blocks while it is empty, so items are delivered in the
        /// order they were added.
        /// </summary>
        private readonly BlockingCollection<object> _dataReadyItems = new BlockingCollection<object>();
        /// <summary>
        /// Consumer task for the queue; a new one is started only when none exists yet or the
        /// previous one has completed.
        /// </summary>
        private Task _task;
        /// <summary>
        /// Starts in first-protocol mode. It is cleared only when oc_SetProtocolNo arrives with
        /// ProgressiveProtocol, and nothing shown sets it back to true.
        /// </summary>
        private bool _isRunningProtocol1 = true;
        internal ILogger Logger { get; set; } = null;
        /// <summary>
        /// Serializer settings used only by Log to render command data; they are built once in the
        /// constructor.
        /// </summary>
        private readonly JsonSerializerOptions _options;
        
        public NoahImcServer()
        {
            _options = new JsonSerializerOptions();
            _options.WriteIndented = true;
            // IncludeFields makes public fields part of the log output, not just properties;
            // string enum conversion prints enum names instead of numbers.
            _options.IncludeFields = true;
            _options.Converters.Add(new System.Text.Json.Serialization.JsonStringEnumConverter());
            _options.Converters.Add(new ShowModuleExConverter());
        }

        public IImcControlServer ImcControlServer
        {
            // Subscribes every control event to a handler that forwards it to the client, then
            // announces readiness. Assigning null only clears the stored reference.
            set
            {
                _imcControl = value;
                if (_imcControl != null)
                {
                    _imcControl.Heartbeat += ImcControlHeartbeat;
                    _imcControl.InSituCalibrationEnded += ImcControlCalibrateOpenFitEnded;
                    _imcControl.NewCurveReady += ImcControlOnNewCurveReady;
                    _imcControl.TubeCalibrationEnded += ImcControlOnTubeCalibrationEnded;
                    _imcControl.ErrorOccurred += ImcControlErrorOccurred;
                    _imcControl.MeasurementEnded += ImcControlOnMeasurementEnded;
                    _imcControl.PrepareSystemEnded += ImcControlPrepareSystemEnded;
                    _imcControl.ExternalEventOccured += ImcExternalEvent;
                    // ServerReady runs on its own thread, so the setter returns without waiting
                    // for the client. If no client has been connected by then, the call on that
                    // thread fails on a null _imcClient.
                    Thread serverReadyThread = new Thread(SetServerReady);
                    serverReadyThread.Start();
                }
            }
        }

        private void SetServerReady()
        {
            // ServerReady takes its argument by ref as object, so this server is first placed in a
            // local object variable.
            object myClientObject = this;
            _imcClient.ServerReady(ref myClientObject);
        }

        /// <summary>
        /// Common path for all outgoing notifications. It logs the object as "ToGenie" with the
        /// ic_Reserved command and info -1, then throws before queuing if no client is connected.
        /// This means the exception surfaces in the event handler that raised the item.
        /// </summary>
        private void SendDataReady(object data)
        {
            int result = -1;
            Log("ToGenie", (int)IMCCommandEnum.ic_Reserved, -1, ref data, ref result);
            CheckIfImcClientOk();
            _dataReadyItems.Add(data);
            if (_task == null || _task.IsCompleted) _task = Task.Factory.StartNew(SendDataTask);
        }

        /// <summary>
        /// The loop condition stays true unless the queue is marked complete, which nothing shown
        /// does, so the task blocks in Take between items instead of ending. A delivery failure is
        /// reported to the control object and the loop moves on to the next item, so one failed
        /// send drops only that item.
        /// </summary>
        private void SendDataTask()
        {
            while (!_dataReadyItems.IsCompleted)
            {
                object data = _dataReadyItems.Take();
                try
                {
                    // _imcClient is read at send time; after Stop clears it, this call throws and
                    // lands in the catch like any other send failure.
                    _imcClient.DataReady(data);
                }
                catch (Exception)
                {
                    _imcControl.HandleDataSendError();
                }
            }
        }

        /// <summary>
        /// Data may be null; events without a curve pass null here. A null status text is stored as
        /// an empty string.
        /// </summary>
        private DataReady CreateDataReady(IEnumerable<MeasurementPoint> data, DataReadyType type,
            string optionalStatusText)
        {
            return new DataReady { Data = data, Status = type, StatusText = optionalStatusText ?? "" };
        }

        /// <summary>
        /// Same as the overload above, with the ear side copied from the measurement conditions.
        /// </summary>
        private DataReady CreateDataReady(IEnumerable<MeasurementPoint> data, DataReadyType type,
            MeasurementConditions measurementConditions, string optionalStatusText)
        {
            DataReady dataReady = CreateDataReady(data, type, optionalStatusText);
            dataReady.Side = measurementConditions.Side;
            return dataReady;
        }

        /// <summary>
        /// Thrown explicitly, so queuing fails with a clear message when no client is connected.
        /// </summary>
        private void CheckIfImcClientOk()
        {
            if (_imcClient == null) throw new NullReferenceException("IMC client is uninitialized.");
        }

        public void ConnectToClient(IIMCClient imcClient)
        {
            _imcClient = imcClient;
        }

        /// <summary>
        /// A null lease means the remoting infrastructure never expires this object, so it stays
        /// reachable for as long as the client holds it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Each control event handler below builds one notification with its own DataReadyType and
        /// queues it through SendDataReady.
        /// </summary>
        private void ImcControlCalibrateOpenFitEnded(string optionalStatusText)
        {
            DataReady dataReady = CreateDataReady(null, DataReadyType.OpenFit, optionalStatusText);
            SendDataReady(dataReady);
        }

        private void ImcControlHeartbeat()
        {
            DataReady dataReady = CreateDataReady(null, DataReadyType.Heartbeat, "");
            SendDataReady(dataReady);
        }

        private void ImcExternalEvent(string statusText)
        {
            DataReady dataReady = CreateDataReady(null, DataReadyType.ExternalEvent, statusText);
            SendDataReady(dataReady);
        }

        private void ImcControlOnMeasurementEnded(string optionalStatusText)
        {
            DataReady dataReady = CreateDataReady(null, DataReadyType.MeasurementEnd, optionalStatusText);
            SendDataReady(dataReady);
        }

        /// <summary>
        /// The side comes from the event arguments here, since tube calibration has no measurement
        /// conditions.
        /// </summary>
        private void ImcControlOnTubeCalibrationEnded(TSide earSide, string optionalStatusText)
        {
            DataReady dataReady = CreateDataReady(null, DataReadyType.TubeCalib, optionalStatusText);
            dataReady.Side = earSide;
            SendDataReady(dataReady);
        }

        /// <summary>
        /// Errors travel as ErrorInfo rather than DataReady, through the same queue. CommandEx also
        /// calls this method to report exceptions raised while executing a command.
        /// </summary>
        private void ImcControlErrorOccurred(IMCErrorType errorType, string optionalText)
        {
            ErrorInfo errorInfo = new ErrorInfo { ErrorType = errorType, StatusText = optionalText };
            SendDataReady(errorInfo);
        }

        /// <summary>
        /// Only curve notifications carry measurement points and take their side from the
        /// measurement conditions.
        /// </summary>
        private void ImcControlOnNewCurveReady(IEnumerable<MeasurementPoint> curve,
            MeasurementConditions measurementConditions, string optionalStatusText)
        {
            DataReady dataReady = CreateDataReady(curve, DataReadyType.NewCurve, measurementConditions,
                optionalStatusText);
            SendDataReady(dataReady);
        }

        private void ImcControlPrepareSystemEnded()
        {
            DataReady dataReady = CreateDataReady(null, DataReadyType.PrepareSystem, "");
            SendDataReady(dataReady);
        }

        /// <summary>
        /// Command numbers of the first protocol, decoded by CommandEx1; CommandEx uses
        /// IMCCommandEnum instead.
        /// </summary>
        public enum TIGCmdNo
        {
            oc_SetProtocolNo = 1,
            oc_ShowModule = 2,
            ic_GetCSignalLevel = 17,
            ic_GetCSignalTypes = 18,
            ic_GetCSFreqRange = 19,
            ic_GetCSCCodes = 20,
            ic_GetCMeasTypes = 21,
            ic_GetCSignalName = 22,
            ic_SetSignalLevel = 33,
            ic_SetSignalType = 34,
            ic_SetFreqRange = 35,
            ic_SetCouplerCode = 36,
            ic_SetMeasurement = 37,
            ic_SetTargetCurve = 38,
            ic_ClrCurve = 39,
            ic_ShowSide = 40,
            ic_Calibration = 48,
            ic_StartMeas = 49,
            ic_StopMeas = 50,
            ic_StoreData = 51,
            ic_Reserved = 255
        };

        /// <summary>
        /// Result codes returned by CommandEx1.
        /// </summary>
        public enum TIGResult
        {
            ocer_Running = 3,
            // command executed without errors but measurement started or still in progress,
            // parameter result will re returned via OnControl
            ocer_NotSupported = 4, // command not supported
            ocer_Communication = 5, // communication with server interrupted
            ocer_Other = 6 // general error, not listed
        };

        /// <summary>
        /// Ignores info and always returns the command id unchanged, with a fixed greeting string
        /// as data.
        /// </summary>
        public int Command(int commandId, int info, out object data)
        {
            data = "Hello World from IMCServer";
            return commandId;
        }

        /// <summary>
        /// Serializes data to JSON for the message and falls back to naming the object's type when
        /// serialization throws. Output goes to the logger only when a Logger is set and Debug
        /// level is enabled; otherwise it goes to Debug.WriteLine. commandId is cast to
        /// IMCCommandEnum so the log shows the command name.
        /// </summary>
        private void Log(string type, int commandId, int info, ref object data, ref int result)
        {
            string msg = String.Empty;
            try
            {
                msg = JsonSerializer.Serialize(data, _options);
            }
            catch (Exception)
            {
                msg = "Can not serialize object of type " + data.GetType().Name;
            }

            if (Logger == null || !Logger.IsEnabled(LogLevel.Debug))
                Debug.WriteLine("{0}: {1}, info: {2}, result: {3}{4}", type, (IMCCommandEnum)commandId, info, result,
                    msg);
            else
                Logger.LogDebug("{0}: {1}, info: {2}, result: {3}\r\n{4}", type, (IMCCommandEnum)commandId, info,
                    result, msg);
        }

        /// <summary>
        /// The protocol switch is checked before dispatch, so the switching command itself already
        /// takes the full path. For example, oc_SetProtocolNo with ProgressiveProtocol clears the
        /// flag and reaches the oc_SetProtocolNo case below, while any other info leaves the flag
        /// unchanged.
        /// </summary>
        public void CommandEx(int commandId, int info, ref object data, ref int result)
        {
            Log("Start", commandId, info, ref data, ref result);
            if (commandId == (int)IMCCommandEnum.oc_SetProtocolNo)
            {
                if (info == (int)IMC2CmdParamProtocolNo.ProgressiveProtocol)
                    _isRunningProtocol1 = false;
            }

            if (_isRunningProtocol1)
            {
                CommandEx1(commandId, info, ref data, ref result);
                return;
            }

            // Without a control object, the full protocol answers with result 2 and leaves data
            // untouched.
            if (_imcControl == null)
            {
                result = 2;
                return;
            }

            // Any exception, including an InvalidCastException when data is not the type a case
            // expects, sets result 4, queues a GenericServerError with the exception message and
            // is logged as "Error".
            try
            {
                // Setter cases cast data to the type the control object expects. Getter cases
                // replace data with the out value, so the caller reads the reply through the ref
                // parameter.
                switch ((IMCCommandEnum)commandId)
                {
                    case IMCCommandEnum.ic_Calibration:
                        {
                            ProbeCalibration probeCalibration = (ProbeCalibration)data;
                            result = (int)_imcControl.StartTubeCalibration(probeCalibration);
                        }
                        break;
                    case IMCCommandEnum.ic_ClrCurve:
                        {
                            ClearCurves clearCurve = (ClearCurves)data;
                            result = (int)_imcControl.ClearCurve(clearCurve);
                        }
                        break;
                    case IMCCommandEnum.ic_Comment:
                        {
                            string comment = (string)data;
                            result = (int)_imcControl.SetComment(comment);
                        }
                        break;
                    case IMCCommandEnum.ic_GetCMeasTypes:
                        {
                            MeasurementTypes measurementTypes;
                            result = (int)_imcControl.GetMeasurementTypes(out measurementTypes);
                            data = measurementTypes;
                        }
                        break;
                    case IMCCommandEnum.ic_GetCSCCodes:
                        {
                            CouplerCodes couplerCodes;
                            result = (int)_imcControl.GetCouplerCodes(out couplerCodes);
                            data = couplerCodes;
                        }
                        break;
                    case IMCCommandEnum.ic_GetCSignalLevel:
                        {
                            SignalProperties signalProperty;
                            result = (int)_imcControl.GetSignalProperties(out signalProperty);
                            data = signalProperty;
                        }
                        break;
                    case IMCCommandEnum.ic_GetData:
                        {
                            IEnumerable<IEnumerable<MeasurementPoint>> unaveragedData;
                            result = (int)_imcControl.GetUnaveragedData(out unaveragedData);
                            data = unaveragedData;
                        }
                        break;
                    case IMCCommandEnum.ic_GetTargetCurve:
                        {
                            TargetCurve targetCurve;
                            result = (int)_imcControl.GetTargetCurve(out targetCurve);
                            data = targetCurve;
                        }
                        break;
                    case IMCCommandEnum.ic_MeasureMode:
                        {
                            TMeasurementCalibrationMode mode = (TMeasurementCalibrationMode)data;
                            result = (int)_imcControl.MeasurementMode(mode);
                        }
                        break;
                    // Result and data stay as the caller passed them.
                    case IMCCommandEnum.ic_Reserved:
                        // Nothing to do here, ignore the data
                        break;
                    // The control object may adjust the requested level; the adjusted level comes
                    // back to the caller as a string in data.
                    case IMCCommandEnum.ic_SetSignalLevel:
                        {
                            SoundLevel level = (SoundLevel)data;
                            string adaptedSoundLevel;
                            result = (int)_imcControl.SetMaxSoundLevel(level, out adaptedSoundLevel);
                            data = adaptedSoundLevel;
                        }
                        break;
                    // The conditions go in by ref, so any adjustment made by the control object is
                    // copied back to the caller.
                    case IMCCommandEnum.ic_SetSignalType:
                        {
                            MeasurementConditions condition = (MeasurementConditions)data;
                            result = (int)_imcControl.SetMeasurementConditions(ref condition);
                            data = condition;
                        }
                        break;
                    case IMCCommandEnum.ic_SetTargetCurve:
                        {
                            result = (int)_imcControl.SetTargetCurve((TargetCurve)data);
                        }
                        break;
                    case IMCCommandEnum.ic_ShowSide:
                        {
                            result = (int)_imcControl.ShowSide((TSide)data);
                        }
                        break;
                    // info is passed through unchanged for start and stop, and likewise to the
                    // in-situ calibration calls below.
                    case IMCCommandEnum.ic_StartMeas:
                        result = (int)_imcControl.StartMeasurement(info);
                        break;
                    case IMCCommandEnum.ic_StopMeas:
                        result = (int)_imcControl.StopMeasurement(info);
                        break;
                    case IMCCommandEnum.ic_StoreData:
                        result = (int)_imcControl.StoreData();
                        break;
                    case IMCCommandEnum.ic_SuppressInSituCal:
                        result = (int)_imcControl.SuppressInSituCalibration(info);
                        break;
                    case IMCCommandEnum.oc_SetProtocolNo:
                        result = (int)_imcControl.SetProtocolNo((IMC2CmdParamProtocolNo)info);
                        break;
                    // When data is not a ShowModuleEX, the control object is not called and result
                    // keeps its incoming value, but data is still replaced with a default
                    // ShowModule.
                    case IMCCommandEnum.oc_ShowModule:
                        {
                            ShowModule returnValue = default(ShowModule);
                            if (data is ShowModuleEX showModuleEx)
                                result = (int)_imcControl.SetShowModule(showModuleEx, out returnValue);
                            data = returnValue;
                        }
                        break;
                    case IMCCommandEnum.oc_StartInSituCal:
                        result = (int)_imcControl.PerformInSituCalibration(info);
                        break;
                    case IMCCommandEnum.oc_SystemState:
                        result = (int)_imcControl.PrepareSystem((PrepareSystem)data);
                        break;
                    case IMCCommandEnum.wc_CustomCommand:
                        result = (int)_imcControl.CustomCommand(ref data);
                        break;
                    // Unknown commands go to the control object with both refs, so it decides the
                    // result and the reply data itself.
                    default:
                        _imcControl.UnhandledByWrapperCommand(commandId, info, ref data, ref result);
                        break;
                }

                // Reached only when the dispatch does not throw; failures are logged as "Error"
                // instead.
                Log("End", commandId, info, ref data, ref result);
            }
            catch (Exception e)
            {
                result = 4;
                ImcControlErrorOccurred(IMCErrorType.GenericServerError, e.Message);
                Log("Error", commandId, info, ref data, ref result);
            }
        }

        /// <summary>
        /// Stops the control object and then clears the client, so any notification queued
        /// afterwards throws in SendDataReady. _imcControl must be set before this is called.
        /// </summary>
        public void Stop()
        {
            _imcControl.Stop();
            _imcClient = null;
        }

        /// <summary>
        /// Handles only three first-protocol commands and maps everything else to ocer_Other. When
        /// called from CommandEx, it writes no "End" or "Error" log entry.
        /// </summary>
        public void CommandEx1(int commandId, int info, ref object data, ref int result)
        {
            if (_imcControl == null)
            {
                // Without a control object, the answer is ocer_NotSupported (4), not the 2 used by
                // the full protocol.
                result = (int)TIGResult.ocer_NotSupported;
                return;
            }

            try
            {
                switch ((TIGCmdNo)commandId)
                {
                    case TIGCmdNo.oc_SetProtocolNo:
                        result = (int)_imcControl.SetProtocolNo((IMC2CmdParamProtocolNo)info);
                        break;
                    case TIGCmdNo.oc_ShowModule:
                        {
                            // Incoming data is ignored and the module is always shown. A control
                            // result of 0 is answered with 1; any other value becomes
                            // ocer_NotSupported (4).
                            ShowModuleEX showModule = new ShowModuleEX { ShowMode = ShowMode.Show };
                            ShowModule returnValue;
                            int showResult = (int)_imcControl.SetShowModule(showModule, out returnValue);
                            if (showResult == 0)
                                result = 1;
                            else
                                result = (int)TIGResult.ocer_NotSupported;
                        }
                        break;
                    case TIGCmdNo.ic_StoreData:
                        result = (int)_imcControl.StoreData();
                        break;
                    default:
                        // Thrown only to reach the catch below, so unknown command numbers end
                        // with result ocer_Other (6).
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception)
            {
                result = (int)TIGResult.ocer_Other;
            }
        }
    }
}
