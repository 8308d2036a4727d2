/*
 * Repeats a command until the send target reports success or the failure count reaches a limit.
 * FactoryBluetoothPatterns wires SendCommandTargetAction to the real send, and SendSuccess and
 * SendFailed to the caller's result delegates. SendCommand then loops through Send, checking the
 * msgRecieved flag those callbacks set.
 */
using System.IO;
using System.Threading;
using ZALNERO.Common.StandardCommunication.Bluetooth.Patterns;

// ReSharper disable RedundantNameQualifier

namespace ZALNERO.Common.StandardCommunication.Bluetooth
{
    internal class BluetoothRetryHandler : ZALNERO.Common.StandardCommunication.Bluetooth.Patterns.IBluetoothPattern
    {
        #region variables
        /// <summary>
        /// Defaults to 10 attempts with 500 ms between them; Abort sets it to 0 for good.
        /// </summary>
        private int maxRetries;
        private int currentRetry;
        private volatile bool msgRecieved = false;
        private int waitDelay;

        #endregion

        #region Constructors
        public BluetoothRetryHandler()
        {
            this.maxRetries = 10;
            currentRetry = 0;
            this.waitDelay = 500;
        }

        public BluetoothRetryHandler(int maxRetries)
        {
            this.maxRetries = maxRetries;
            currentRetry = 0;
            this.waitDelay = 500;
        }
        #endregion

        #region interface functions
        public void SendCommand(ushort command, ref Parameters parameters, Stream receiveData, Stream sendData, int dataLength)
        {
            Parameters initParameters = parameters;
            // Every command starts with the full number of attempts, also after one whose send threw.
            currentRetry = 0;
            // Only SendFailed advances currentRetry, so with the default limit the loop ends after
            // 10 failures and about 5 s of waiting.
            while (currentRetry < maxRetries)
            {

                lock (sendLockInner)
                {
                    // Each attempt starts again from the parameters passed in, not from what a
                    // failed attempt left.
                    parameters = initParameters;
                    Send(command, ref parameters, receiveData, sendData, dataLength);
                    if (msgRecieved)
                    {
                        msgRecieved = false;
                        break;
                    }
                    else
                    {
                        // The sleep runs inside the lock, so another thread's attempt on this
                        // instance waits through it too.
                        Thread.Sleep(this.waitDelay);
                    }

                }
            }
            return;
        }
        public event SendCommandAction SendCommandTargetAction;
        public void Send(ushort command, ref Parameters parameters, Stream receiveData, Stream sendData, int dataLength)
        {
            if (SendCommandTargetAction != null)
                SendCommandTargetAction(command, ref parameters, receiveData, sendData, dataLength);
        }
        public void SendSuccess()
        {
            // Also resets the counter, so a success ends the loop through the flag, not the count.
            this.msgRecieved = true;
            this.currentRetry = 0;
        }
        public void Abort()
        {
            this.maxRetries = 0;
        }
        public void SendFailed()
        {
            System.Threading.Interlocked.Add(ref this.currentRetry, 1);
            this.msgRecieved = false;
        }
        private object sendLockInner = new object();
        private object sendLockOuther = new object();
        #endregion
    }
}
