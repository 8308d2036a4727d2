// Stand-in for HIMSA's Noah IMC library (Himsa.Noah.IMC), which no registry serves: the client side
// of the IMC link as a module server sees it, written from the IMC server wrapper's calls.
namespace Himsa.Noah.IMC
{
    /// <summary>
    /// The IMC client (the Noah side): told when the module server is ready and handed its messages.
    /// </summary>
    public interface IIMCClient
    {
        void ServerReady(ref object server);

        void DataReady(object data);
    }
}
