// Stand-in for HIMSA's Noah IMC module-server library (IMC2 data definitions), which no registry serves:
// only the members the IMC server wrapper uses, written from its calls.
namespace Himsa.IMC2.DataDefinitions
{
    /// <summary>
    /// A target curve the client sends or asks for.
    /// </summary>
    [System.Serializable]
    public class TargetCurve
    {
    }
}
