/*
 * Base for singleton .NET Remoting servers. A subclass's Start builds and registers a channel,
 * sets serviceAddress and sets IsRunning. Only after that can Host<T> publish types at that
 * address. Stop removes every registered channel and clears IsRunning, after which Host calls
 * return without registering anything.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;

namespace ZALNERO.Common.OtoAccessModuleProxyNext.Common
{
    public abstract class BaseServerConnection
    {
        /// <summary>
        /// Picks the WellKnownObjectMode used in Host: Singleton serves every call from one shared
        /// instance, while SingleCall creates a new instance for each call.
        /// </summary>
        public enum InstanceType
        {
            Singleton,
            SingleCall
        };

        /// <summary>
        /// Object URI that Host registers types under; set by the subclass's Start.
        /// </summary>
        protected string serviceAddress;

        public bool IsRunning { get; protected set; }

        public IChannel Channel { get; protected set; }

        protected BaseServerConnection()
        {
            this.IsRunning = false;
        }

        public abstract void Start(string applicationName, string serviceName, int portNumber);

        /// <summary>
        /// Skips types that are already registered and does nothing before a successful Start.
        /// Registration errors are traced rather than thrown, so the caller gets no sign that
        /// hosting failed.
        /// </summary>
        public void Host<T>(InstanceType instanceType)
        {
            if (RemotingConfiguration.GetRegisteredWellKnownServiceTypes().FirstOrDefault(o => o.ObjectType == typeof(T)) != null)
                return;

            if (!IsRunning)
                return;

            if (RemotingConfiguration.GetRegisteredWellKnownServiceTypes().Count(o => o.ObjectType == typeof (T)) == 0)
            {
                try
                {
                    RemotingConfiguration.RegisterWellKnownServiceType(typeof (T), this.serviceAddress,
                        instanceType == InstanceType.Singleton
                            ? WellKnownObjectMode.Singleton
                            : WellKnownObjectMode.SingleCall);
                }
                catch (Exception exc)
                {
                    Trace.WriteLine("Hosting type: " + typeof(T) + " failed with exception: " + exc);
                }
            }
        }

        public void Stop()
        {
            try
            {
                // Unregisters every channel in the AppDomain, not only Channel, so channels
                // registered by other code are removed too.
                foreach (IChannel channel in ChannelServices.RegisteredChannels)
                {
                    ChannelServices.UnregisterChannel(channel);
                }
            }
            catch (InvalidCastException exc)
            {
                if (Debugger.IsAttached)
                    Debugger.Break();

                Trace.WriteLine("Invalid cast exception during TcpServerConnection.Stop() " + exc.Message);
            }

            this.IsRunning = false;
        }
    }
}
