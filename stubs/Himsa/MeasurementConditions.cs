// Stand-in for HIMSA's Noah IMC module-server library (IMC2 data definitions), which no registry serves:
// only the members the IMC server wrapper uses, written from its calls.
namespace Himsa.IMC2.DataDefinitions
{
    /// <summary>
    /// The conditions of a measurement.
    /// </summary>
    [System.Serializable]
    public class MeasurementConditions
    {
        public TSide Side { get; set; }
    }
}
