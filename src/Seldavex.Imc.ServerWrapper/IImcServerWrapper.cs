using Himsa.Noah.IMC;
using Microsoft.Extensions.Logging;

namespace Seldavex.Imc.ServerWrapper
{
    /// <summary>
    /// Provides methods to initialize and manage the IMC server wrapper.
    /// </summary>
    public interface IImcServerWrapper
    {
        /// <summary>
        /// Initializes the internal Noah IMC server companion of the server wrapper.
        /// </summary>
        /// <param name="imcClient">The imc client object provided by the Noah application instance.</param>
        /// <returns><c>True</c> if imcClient is not null, <c>False</c> otherwise.</returns>
        bool InitNoahImcServerSide(IIMCClient imcClient);

        /// <summary>
        /// Connects the server wrapper to a locally running IMC client in a standalone setting.
        /// </summary>
        /// <returns>True if a client object was obtained.</returns>
        bool ConnectStandalone();
        /// <summary>
        /// Call only after InitNoahImcServerSide or ConnectStandalone, since the server companion
        /// is created there. A non-null control server gets its events subscribed and triggers the
        /// ServerReady call to the client.
        /// </summary>
        void InitImcControlServer(IImcControlServer imcControl);

        /// <summary>
        /// Initialize logging for IMC server wrapper.
        /// </summary>
        /// <param name="logger">The logger to use for tracing</param>
        void InitLogging(ILogger logger);
    }
}
