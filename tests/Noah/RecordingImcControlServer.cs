/*
 * Implements the IMC control server for the wrapper tests: every command returns Success, and
 * chosen ones append a "Name argument" string to Calls for the tests to find. Out parameters get
 * new empty objects, so the wrapper always has something to pass on. StoreData can be made to
 * throw through StoreDataFailure. EndMeasurement and NewCurve raise the module events so the test
 * can drive messages toward the IMC client. Wrapper callbacks for unhandled commands and send
 * errors are also recorded.
 */
using System;
using System.Collections.Generic;
using Himsa.IMC2.DataDefinitions;
using Seldavex.Imc.ServerWrapper;

namespace Tests.Noah
{
    /// <summary>
    /// A module's IMC control that answers every command with success, notes what it was asked,
    /// and lets the test raise the module's events.
    /// </summary>
    internal class RecordingImcControlServer : IImcControlServer
    {
        /// <summary>
        /// Tests look up entries with Contains, so the text of each entry must stay as written,
        /// such as "StartMeasurement 3".
        /// </summary>
        public List<string> Calls { get; } = new List<string>();

        /// <summary>
        /// When set, StoreData throws this exact exception after recording the call.
        /// </summary>
        public Exception StoreDataFailure { get; set; }

        public IMC2RetParam SetProtocolNo(IMC2CmdParamProtocolNo protocolNo) { Calls.Add("SetProtocolNo " + protocolNo); return IMC2RetParam.Success; }
        /// <summary>
        /// Records the requested mode, giving "SetShowModule Show" for a show request.
        /// </summary>
        public IMC2RetParam SetShowModule(ShowModuleEX data, out ShowModule returnValue) { Calls.Add("SetShowModule " + data.ShowMode); returnValue = new ShowModule(); return IMC2RetParam.Success; }
        public IMC2RetParam GetCouplerCodes(out CouplerCodes couplerCodes) { couplerCodes = new CouplerCodes(); return IMC2RetParam.Success; }
        public IMC2RetParam GetMeasurementTypes(out MeasurementTypes measurementTypes) { measurementTypes = new MeasurementTypes(); return IMC2RetParam.Success; }
        public IMC2RetParam GetSignalTypes(out SignalProperties signalProperties) { signalProperties = new SignalProperties(); return IMC2RetParam.Success; }
        /// <summary>
        /// An empty jagged array: no unaveraged curves.
        /// </summary>
        public IMC2RetParam GetUnaveragedData(out IEnumerable<IEnumerable<MeasurementPoint>> unaveragedData) { unaveragedData = new MeasurementPoint[0][]; return IMC2RetParam.Success; }
        public IMC2RetParam GetTargetCurve(out TargetCurve targetCurve) { targetCurve = new TargetCurve(); return IMC2RetParam.Success; }
        /// <summary>
        /// Answers a fixed "90" whatever level is asked.
        /// </summary>
        public IMC2RetParam SetMaxSoundLevel(SoundLevel data, out string returnValue) { returnValue = "90"; return IMC2RetParam.Success; }
        public IMC2RetParam SetMeasurementConditions(ref MeasurementConditions measurementConditions) { return IMC2RetParam.Success; }
        public IMC2RetParam SetComment(string comment) { Calls.Add("SetComment " + comment); return IMC2RetParam.Success; }
        public IMC2RetParam MeasurementMode(TMeasurementCalibrationMode measurementCalibrationMode) { return IMC2RetParam.Success; }
        public IMC2RetParam SetTargetCurve(TargetCurve targetCurve) { return IMC2RetParam.Success; }
        public IMC2RetParam ClearCurve(ClearCurves clearCurves) { return IMC2RetParam.Success; }
        public IMC2RetParam ShowSide(TSide earSide) { return IMC2RetParam.Success; }
        public IMC2RetParam StartTubeCalibration(ProbeCalibration probeCalibration) { return IMC2RetParam.Success; }
        public IMC2RetParam PerformInSituCalibration(int info) { return IMC2RetParam.Success; }
        public IMC2RetParam PrepareSystem(PrepareSystem prepareSystem) { return IMC2RetParam.Success; }
        public IMC2RetParam StartMeasurement(int index) { Calls.Add("StartMeasurement " + index); return IMC2RetParam.Success; }
        public IMC2RetParam StopMeasurement(int index) { return IMC2RetParam.Success; }
        /// <summary>
        /// The call is recorded before throwing, so it shows in Calls even when the command fails.
        /// </summary>
        public IMC2RetParam StoreData() { Calls.Add("StoreData"); if (StoreDataFailure != null) throw StoreDataFailure; return IMC2RetParam.Success; }
        public void Stop() { Calls.Add("Stop"); }
        public IMC2RetParam SuppressInSituCalibration(int info) { return IMC2RetParam.Success; }
        public IMC2RetParam GetSignalProperties(out SignalProperties signalProperties) { signalProperties = new SignalProperties(); return IMC2RetParam.Success; }
        public IMC2RetParam CustomCommand(ref object data) { return IMC2RetParam.Success; }

        /// <summary>
        /// Each event starts with an empty handler, so raising it with no subscriber does not throw
        /// NullReferenceException.
        /// </summary>
        public event Action<string> InSituCalibrationEnded = delegate { };
        public event Action Heartbeat = delegate { };
        public event Action<IEnumerable<MeasurementPoint>, MeasurementConditions, string> NewCurveReady = delegate { };
        public event Action<string> MeasurementEnded = delegate { };
        public event Action<string> ExternalEventOccured = delegate { };
        public event Action<TSide, string> TubeCalibrationEnded = delegate { };
        public event Action<IMCErrorType, string> ErrorOccurred = delegate { };
        public event Action PrepareSystemEnded = delegate { };

        public void EndMeasurement(string statusText)
        {
            MeasurementEnded(statusText);
        }

        public void NewCurve(IEnumerable<MeasurementPoint> curve)
        {
            // Sends the curve with new default conditions and empty text.
            NewCurveReady(curve, new MeasurementConditions(), "");
        }

        /// <summary>
        /// Records only the command id; result and data are left as the wrapper set them, so its
        /// answer stands.
        /// </summary>
        public void UnhandledByWrapperCommand(int commandId, int info, ref object data, ref int result)
        {
            Calls.Add("Unhandled " + commandId);
        }

        /// <summary>
        /// Records that the wrapper reported a failed data send, which the test waits for.
        /// </summary>
        public void HandleDataSendError()
        {
            Calls.Add("HandleDataSendError");
        }
    }
}
