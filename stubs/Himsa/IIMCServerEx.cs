// Stand-in for HIMSA's Noah IMC library (Himsa.Noah.IMC), which no registry serves: the module
// server's side of the IMC link, written from the IMC server wrapper's implementation.
namespace Himsa.Noah.IMC
{
    /// <summary>
    /// A module server the IMC client sends its commands to.
    /// </summary>
    public interface IIMCServerEx
    {
        int Command(int commandId, int info, out object data);

        void CommandEx(int commandId, int info, ref object data, ref int result);

        void Stop();
    }
}
