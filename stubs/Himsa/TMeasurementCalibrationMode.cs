// Stand-in for HIMSA's Noah IMC module-server library (IMC2 data definitions), which no registry serves:
// only the members the IMC server wrapper uses, written from its calls.
namespace Himsa.IMC2.DataDefinitions
{
    /// <summary>
    /// Whether the module measures or calibrates.
    /// </summary>
    public enum TMeasurementCalibrationMode
    {
    }
}
