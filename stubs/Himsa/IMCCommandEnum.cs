// Stand-in for HIMSA's Noah IMC module-server library (IMC2 data definitions), which no registry serves:
// only the members the IMC server wrapper uses, written from its calls.
namespace Himsa.IMC2.DataDefinitions
{
    /// <summary>
    /// The IMC commands a client sends to a module server.
    /// </summary>
    public enum IMCCommandEnum
    {
        oc_SetProtocolNo = 1,
        oc_ShowModule = 2,
        oc_StartInSituCal = 3,
        oc_SystemState = 4,
        ic_GetCSignalLevel = 17,
        ic_GetCSCCodes = 20,
        ic_GetCMeasTypes = 21,
        ic_SetSignalLevel = 33,
        ic_SetSignalType = 34,
        ic_SetTargetCurve = 38,
        ic_ClrCurve = 39,
        ic_ShowSide = 40,
        ic_Calibration = 48,
        ic_StartMeas = 49,
        ic_StopMeas = 50,
        ic_StoreData = 51,
        ic_GetData = 52,
        ic_GetTargetCurve = 53,
        ic_MeasureMode = 54,
        ic_Comment = 55,
        ic_SuppressInSituCal = 56,
        ic_Reserved = 255,
        wc_CustomCommand = 256,
    }
}
