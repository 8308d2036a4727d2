/*
 * Sets up the server side of the IMC link by connecting a NoahImcServer to a client object,
 * obtained either from the host or as a remoting proxy to a local TCP endpoint. The control server
 * and logger are then attached to that instance, so one of the two connect methods must run before
 * either init method.
 */
using System.Collections;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;
using Microsoft.Extensions.Logging;
using System;

namespace Seldavex.Imc.ServerWrapper
{
    public class ImcServerWrapper : IImcServerWrapper
    {
        private NoahImcServer noahImcServerSide;
        
        public bool InitNoahImcServerSide(Himsa.Noah.IMC.IIMCClient imcClient)
        {
            // A new server is created even when imcClient is null, so the later init methods still
            // have an instance to configure.
            noahImcServerSide = new NoahImcServer();
            if (imcClient != null)
            {
                noahImcServerSide.ConnectToClient(imcClient);
                return true;
            }
            else
                return false;
        }

        public bool ConnectStandalone()
        {
            BinaryClientFormatterSinkProvider customProvider = new BinaryClientFormatterSinkProvider();
            BinaryServerFormatterSinkProvider remotingProvider =
                new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            IDictionary channelProperties = new Hashtable();
            // Port 0 lets the system choose a free listening port for callbacks.
            channelProperties["port"] = 0;
            // Only connections from the local machine are accepted.
            channelProperties["rejectRemoteRequests"] = true;
            channelProperties["machineName"] = "localhost";
            // Full type filtering lets the channel deserialize every type passed across it, not
            // only a restricted set.
            channelProperties["typeFilterLevel"] = TypeFilterLevel.Full;
            TcpChannel newChannel = new TcpChannel(channelProperties, null, remotingProvider);
            ChannelServices.RegisterChannel(newChannel, false);
            // This yields a proxy for the fixed endpoint; a missing client only shows up on the
            // first call.
            Himsa.Noah.IMC.IIMCClient imcClient =
                (Himsa.Noah.IMC.IIMCClient)Activator.GetObject(typeof(Himsa.Noah.IMC.IIMCClient),
                    "tcp://localhost:11162/GalmeriaImcClient");
            return InitNoahImcServerSide(imcClient);
        }

        public void InitImcControlServer(IImcControlServer imcControl)
        {
            noahImcServerSide.ImcControlServer = imcControl;
        }

        public void InitLogging(ILogger logger)
        {
            noahImcServerSide.Logger = logger;
        }
    }
}
