// Stand-in for HIMSA's Noah IMC module-server library (IMC2 data definitions), which no registry serves:
// only the members the IMC server wrapper uses, written from its calls.
namespace Himsa.IMC2.DataDefinitions
{
    /// <summary>
    /// The IMC protocol a client asks for with SetProtocolNo; the first protocol is the default.
    /// </summary>
    public enum IMC2CmdParamProtocolNo
    {
        ProgressiveProtocol = 2,
    }
}
