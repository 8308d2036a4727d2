// Stand-in for InTheHand 32feet.NET (Bluetooth sockets), which no package registry here serves: a system without a Bluetooth radio.
using System;
using System.IO;
using System.Net.Sockets;

namespace InTheHand.Net.Sockets
{
    /// <summary>
    /// A Bluetooth socket client. This system has no Bluetooth radio, so a connection cannot be made.
    /// </summary>
    public class BluetoothClient : IDisposable
    {
        /// <summary>Gets whether the client is connected (never, without a radio).</summary>
        public bool Connected
        {
            get { return false; }
        }

        /// <summary>Gets the client's socket (none while not connected).</summary>
        public Socket Client
        {
            get { return null; }
        }

        /// <summary>
        /// Connects to the end point; without a radio it fails.
        /// </summary>
        public void Connect(BluetoothEndPoint endPoint)
        {
            throw new SocketException((int)SocketError.NetworkDown);
        }

        /// <summary>
        /// Gets the connection's stream; there is none while not connected.
        /// </summary>
        public Stream GetStream()
        {
            throw new InvalidOperationException("The Bluetooth client is not connected.");
        }

        /// <summary>Releases the client.</summary>
        public void Dispose()
        {
        }
    }
}
