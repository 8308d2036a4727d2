/*
 * Declares the contract that a measurement implementation fulfils so the server wrapper can pass
 * it commands and receive notifications back; an instance is handed over through
 * InitImcControlServer. Most commands report their outcome as an IMC2RetParam, return query
 * results through out parameters, and receive inputs that may be updated through ref. The events
 * let the implementation push curves, completion notices, heartbeats and errors back to the
 * caller.
 */
using System.Collections.Generic;
using Himsa.IMC2.DataDefinitions;

namespace Seldavex.Imc.ServerWrapper
{
    public interface IImcControlServer
    {
        // Command methods
        IMC2RetParam SetProtocolNo(IMC2CmdParamProtocolNo protocolNo);
        /// <summary>
        /// Besides the status, the resulting ShowModule is returned through returnValue.
        /// </summary>
        IMC2RetParam SetShowModule(ShowModuleEX data, out ShowModule returnValue);
        IMC2RetParam GetCouplerCodes(out CouplerCodes couplerCodes);
        IMC2RetParam GetMeasurementTypes(out MeasurementTypes measurementTypes);
        IMC2RetParam GetSignalTypes(out SignalProperties signalProperties);
        /// <summary>
        /// Nested sequences: each inner sequence is one group of measurement points.
        /// </summary>
        IMC2RetParam GetUnaveragedData(out IEnumerable<IEnumerable<MeasurementPoint>> unaveragedData);
        IMC2RetParam GetTargetCurve(out TargetCurve targetCurve);
        IMC2RetParam SetMaxSoundLevel(SoundLevel data, out string returnValue);
        /// <summary>
        /// Passed by ref, so the implementation may adjust the conditions and the caller sees the
        /// adjusted values.
        /// </summary>
        IMC2RetParam SetMeasurementConditions(ref MeasurementConditions measurementConditions);
        IMC2RetParam SetComment(string comment);
        IMC2RetParam MeasurementMode(TMeasurementCalibrationMode measurementCalibrationMode);
        IMC2RetParam SetTargetCurve(TargetCurve targetCurve);
        IMC2RetParam ClearCurve(ClearCurves clearCurves);
        IMC2RetParam ShowSide(TSide earSide);
        IMC2RetParam StartTubeCalibration(ProbeCalibration probeCalibration);
        IMC2RetParam PerformInSituCalibration(int info);
        IMC2RetParam PrepareSystem(PrepareSystem prepareSystem);
        IMC2RetParam StartMeasurement(int index);
        IMC2RetParam StopMeasurement(int index);
        IMC2RetParam StoreData();
        /// <summary>
        /// Unlike most commands, Stop returns no status.
        /// </summary>
        void Stop();
        IMC2RetParam SuppressInSituCalibration(int info);
        IMC2RetParam GetSignalProperties(out SignalProperties signalProperties);
        /// <summary>
        /// The object is passed by ref, so the implementation may replace it with reply data.
        /// </summary>
        IMC2RetParam CustomCommand(ref object data);

        // Callback methods
        event System.Action<string> InSituCalibrationEnded;
        event System.Action Heartbeat;
        /// <summary>
        /// Carries the curve points together with the conditions they were measured under and a
        /// string.
        /// </summary>
        event System.Action<IEnumerable<MeasurementPoint>,MeasurementConditions,string> NewCurveReady;
        event System.Action<string> MeasurementEnded;
        event System.Action<string> ExternalEventOccured;
        event System.Action<TSide, string> TubeCalibrationEnded;
        event System.Action<IMCErrorType, string> ErrorOccurred;
        event System.Action PrepareSystemEnded;
        /// <summary>
        /// Both data and result are ref, so the implementation fills in the reply and status for
        /// commands the wrapper does not map itself.
        /// </summary>
        void UnhandledByWrapperCommand(int commandId, int info, ref object data, ref int result);
        /// <summary>
        /// Handle the failure to send the measurement completion message.
        /// </summary>
        /// <remarks>
        /// There are occasions when the IMC client suddenly ends the communication
        /// when it decides to stop sending.
        /// In this case it is important to first shutdown the server and send failure messages.
        /// </remarks>
        void HandleDataSendError();
    }
}
