// Stand-in for HIMSA's Noah IMC module-server library (IMC2 data definitions), which no registry serves:
// only the members the IMC server wrapper uses, written from its calls.
namespace Himsa.IMC2.DataDefinitions
{
    /// <summary>
    /// What a DataReady message tells the client.
    /// </summary>
    public enum DataReadyType
    {
        OpenFit,
        Heartbeat,
        ExternalEvent,
        MeasurementEnd,
        TubeCalib,
        NewCurve,
        PrepareSystem,
    }
}
