/*
 * Process-wide TCP remoting server. Instance lazily creates one shared TcpServerConnection, and
 * Start opens a TCP channel on the given port through which Host<T> then exposes types.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Security.Permissions;

namespace ZALNERO.Common.OtoAccessModuleProxyNext.Common
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class TcpServerConnection : BaseServerConnection
    {
        private static TcpServerConnection serverConnection;

        public static BaseServerConnection Instance
        {
            get
            {
                // This instance is kept apart from the IPC one, so both kinds of server can exist
                // side by side.
                return serverConnection ?? (serverConnection = new TcpServerConnection());
            }
        }

        /// <summary>
        /// Start connection server
        /// </summary>
        /// <param name="serviceName">New service to be made</param>
        /// <param name="applicationName">Application owner of the service</param>
        /// <param name="portNumber">On which port to start the tcp</param>
        public override void Start(string applicationName, string serviceName, int portNumber)
        {
            try
            {
                this.serviceAddress = serviceName;    
                // The Full filter level lets clients pass object references and delegates, which
                // the default Low level rejects.
                var provider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
                
                IDictionary channelProperties = new Hashtable();

                channelProperties["port"] = portNumber;
                channelProperties["typeFilterLevel"] = TypeFilterLevel.Full;
                this.Channel = new TcpChannel(channelProperties, null, provider);

                // Passing false registers the channel without requesting authentication or
                // encryption.
                ChannelServices.RegisterChannel(this.Channel, false);
                this.IsRunning = true;
            }
            catch (Exception exc)
            {
                // A failure leaves IsRunning false, so Host will register nothing afterwards.
                this.IsRunning = false;
                Trace.WriteLine($"{typeof(TcpServerConnection).Name}: Remoting exception occured: {exc}");
            }
        }
    }
}
