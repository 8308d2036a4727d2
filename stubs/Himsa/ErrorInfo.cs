// Stand-in for HIMSA's Noah IMC module-server library (IMC2 data definitions), which no registry serves:
// only the members the IMC server wrapper uses, written from its calls.
namespace Himsa.IMC2.DataDefinitions
{
    /// <summary>
    /// An error the server reports to the client.
    /// </summary>
    [System.Serializable]
    public class ErrorInfo
    {
        public IMCErrorType ErrorType { get; set; }

        public string StatusText { get; set; }
    }
}
