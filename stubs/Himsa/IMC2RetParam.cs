// Stand-in for HIMSA's Noah IMC module-server library (IMC2 data definitions), which no registry serves:
// only the members the IMC server wrapper uses, written from its calls.
namespace Himsa.IMC2.DataDefinitions
{
    /// <summary>
    /// The answer to an IMC2 command; 0 is success.
    /// </summary>
    public enum IMC2RetParam
    {
        Success = 0,
    }
}
