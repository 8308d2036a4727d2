// Stand-in for the IMC client inside Noah, HIMSA's host program, which can't be had here: it
// publishes itself where a module server that starts on its own looks for it
// (tcp://localhost:11162/GalmeriaImcClient), takes the server the module hands it, sends it
// commands and keeps the messages the server sends back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;

namespace Himsa.Noah.IMC
{
    /// <summary>
    /// Noah's end of the IMC link.
    /// </summary>
    public class NoahImcClient : MarshalByRefObject, IIMCClient
    {
        public const int StandalonePort = 11162;
        public const string StandaloneName = "GalmeriaImcClient";

        private readonly List<object> received = new List<object>();
        private readonly ManualResetEvent serverReady = new ManualResetEvent(false);
        private TcpChannel channel;

        /// <summary>
        /// The module server, once it has said it is ready.
        /// </summary>
        public IIMCServerEx Server { get; private set; }

        /// <summary>
        /// The messages the server has sent, oldest first.
        /// </summary>
        public IList<object> Received
        {
            get
            {
                lock (received)
                {
                    return received.ToArray();
                }
            }
        }

        public void ServerReady(ref object server)
        {
            Server = (IIMCServerEx)server;
            serverReady.Set();
        }

        public void DataReady(object data)
        {
            lock (received)
            {
                received.Add(data);
            }
        }

        public bool WaitForServer(int milliseconds)
        {
            return serverReady.WaitOne(milliseconds);
        }

        /// <summary>
        /// Sends a command to the server and returns the server's result code.
        /// </summary>
        public int Send(int commandId, int info, ref object data)
        {
            int result = 0;
            Server.CommandEx(commandId, info, ref data, ref result);
            return result;
        }

        /// <summary>
        /// Makes the client reachable on the loopback port a standalone module server connects to.
        /// </summary>
        public void Publish()
        {
            IDictionary properties = new Hashtable();
            properties["name"] = "NoahImcClient";
            properties["port"] = StandalonePort;
            properties["bindTo"] = "127.0.0.1";
            var provider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            channel = new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), provider);
            ChannelServices.RegisterChannel(channel, false);
            RemotingServices.Marshal(this, StandaloneName, typeof(IIMCClient));
        }

        /// <summary>
        /// Takes the client off the port again.
        /// </summary>
        public void Unpublish()
        {
            RemotingServices.Disconnect(this);
            if (channel != null)
            {
                ChannelServices.UnregisterChannel(channel);
                channel = null;
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
