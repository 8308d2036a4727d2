// Stand-in for HIMSA's Noah IMC module-server library (IMC2 data definitions), which no registry serves:
// only the members the IMC server wrapper uses, written from its calls.
namespace Himsa.IMC2.DataDefinitions
{
    /// <summary>
    /// How the module's window is to be shown.
    /// </summary>
    public enum ShowMode
    {
        Show,
    }
}
