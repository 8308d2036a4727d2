/*
 * Process-wide IPC remoting server. Instance lazily creates one shared IpcServerConnection, and
 * Start opens a named-pipe channel through which Host<T> then exposes types.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Security.Permissions;

namespace ZALNERO.Common.OtoAccessModuleProxyNext.Common
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class IpcServerConnection : BaseServerConnection
    {
        private static IpcServerConnection serverConnection;

        public static BaseServerConnection Instance
        {
            get
            {
                // This static field is separate from the TCP class's, so the IPC and TCP servers
                // each keep their own single instance.
                return serverConnection ?? (serverConnection = new IpcServerConnection());
            }
        }

        /// <summary>
        /// Start connection server
        /// </summary>
        /// <param name="serviceName">New service to be made</param>
        /// <param name="applicationName"></param>
        /// <param name="portNumber">Number used in the IPC port name</param>
        public override void Start(string applicationName, string serviceName, int portNumber)
        {
            try
            {
                this.serviceAddress = serviceName;

                // The Full filter level lets clients send object references and delegates, such as
                // event handlers, which the default Low level rejects; it is set both on the sink
                // provider and in the channel properties.
                var provider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
                IDictionary channelProperties = new Hashtable();

                channelProperties["portName"] = "OtoAccess" + portNumber;
                channelProperties["typeFilterLevel"] = TypeFilterLevel.Full;
                this.Channel = new IpcChannel(channelProperties, null, provider);

                ChannelServices.RegisterChannel(this.Channel, false);
                this.IsRunning = true;
            }
            catch (Exception exc)
            {
                // On any failure the server is left not running, which turns later Host calls into
                // no-ops.
                this.IsRunning = false;
                Trace.WriteLine($"{typeof (IpcServerConnection).Name}: Remoting exception occured: {exc}");
            }
        }
    }
}
