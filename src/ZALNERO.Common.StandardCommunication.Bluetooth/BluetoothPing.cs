/*
 * Checks a connection in the background by sending command 0x00 at a fixed interval and reporting
 * a quality value. BeginPing starts a thread running Ping, which sleeps, sends while comm is
 * connected, and raises PingValueReciever with 1 minus connectionState.StateValue before resetting
 * that state. StopPing clears the shared flag that ends the loop.
 */
using System;
using System.Threading;

namespace ZALNERO.Common.StandardCommunication.Bluetooth
{
    public class BluetoothPing : IPing
    {
        #region properties
        public event Action<float> PingValueReciever;
        public int PingInterval { get; set; }
        #endregion

        #region variables
        private bool pingActive;
        private Thread pingThread;
        private IStandardCommunication comm;
        private IConnectionState connectionState;
        #endregion

        #region Constructors
        public BluetoothPing(IStandardCommunication comm, IConnectionState connectionState)
        {
            this.comm = comm;
            // Default of 1000 ms between pings.
            PingInterval = 1000; 
            this.connectionState = connectionState;
        }
        public BluetoothPing(IStandardCommunication comm, IConnectionState connectionState, int pingIntervalMillisec)
        {
            this.comm = comm;
            PingInterval = pingIntervalMillisec;
            this.connectionState = connectionState;

        }
        #endregion
        #region interface functions

        /// <summary>
        /// Each call starts a new thread; an exception while starting is rethrown wrapped, with its
        /// text in the message.
        /// </summary>
        public void BeginPing()
        {
            try
            {
                this.pingActive = true;
                this.pingThread = new Thread(Ping);
                this.pingThread.Name = "Communication ping thread.";
                this.pingThread.Priority = ThreadPriority.Normal;
                this.pingThread.Start();
            }

            catch (Exception exception)
            {
                throw new Exception("BluetoothPing: SetupPinging() unexpected exception: " + exception);
            }
        }

        /// <summary>
        /// Only clears the flag; the thread leaves its loop after its current sleep and send, up to
        /// one PingInterval later.
        /// </summary>
        public void StopPing()
        {
            this.pingActive = false;
        }
        #endregion

        #region private functions
        private void Ping()
        {
            while (this.pingActive)
            {
                // Sleeping first delays the first ping by one interval after BeginPing.
                Thread.Sleep(this.PingInterval);
                if(comm.Connected)
                {

                    var nullParams = new Parameters();

                    // The previous TimeoutHandler is kept and restored right after the send, so
                    // only this ping's timeout goes to PingDisconnected.
                    var timeoutHandlerFunc = comm.TimeoutHandler;
                    this.comm.TimeoutHandler = response =>
                        {
                            return PingDisconnected();
                        };
                    this.comm.SendCommand(0x00, ref nullParams);
                    this.comm.TimeoutHandler = timeoutHandlerFunc;
                    InvokePingEvents();
                    connectionState.ResetStateValue();
                }
            }
        }
        /// <summary>
        /// The value is 1 minus StateValue: 0.25 gives 0.75, and after a timeout sets 1.0 it gives
        /// 0. Nothing is raised once stopped or disconnected.
        /// </summary>
        public void InvokePingEvents()
        {
            if (!pingActive || !comm.Connected)
                return;
            var pingValue = 1.0f - connectionState.StateValue;
            if (this.PingValueReciever != null)
                this.PingValueReciever(pingValue);
        }
        private bool PingDisconnected()
        {
            this.connectionState.StateValue = 1.0f;
            this.InvokePingEvents();
            return true;
        }
        #endregion
    }
}
