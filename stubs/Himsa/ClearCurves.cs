// Stand-in for HIMSA's Noah IMC module-server library (IMC2 data definitions), which no registry serves:
// only the members the IMC server wrapper uses, written from its calls.
namespace Himsa.IMC2.DataDefinitions
{
    /// <summary>
    /// Which curves the client wants cleared.
    /// </summary>
    [System.Serializable]
    public class ClearCurves
    {
    }
}
