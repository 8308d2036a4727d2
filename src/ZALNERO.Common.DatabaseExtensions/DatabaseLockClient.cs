using System;

namespace ZALNERO.Common.DatabaseExtensions
{
	/// <summary>
	/// Synchonizes available access to CurrentClient with a remote DatabaseService
	/// CurrentCl1ient keeps state of current client. If we want to get it, we have to 
	/// receive it with remote service and then keep in actualness with IDatabase Interface
	/// </summary>
	public class DatabaseLockClient: MarshalByRefObject, IDatabaseLock, IDisposable
	{
        /// <summary>
        /// Remote proxy whose events are relayed to local listeners; unsubscribed again in Dispose.
        /// </summary>
        private readonly IDatabaseLock remoteLock;
        private readonly object threadLock = new object();

        public DatabaseLockClient(IDatabaseLock remoteLock)
        {
            this.remoteLock = remoteLock;
            remoteLock.CurrentClientChanged += OnCurrentClientChanged;
            remoteLock.CurrentClientClosing += OnCurrentClientClosing;
        }

        #region IDatabaseLock Members
        /// <summary>
        /// Initialized with empty handlers so raising never needs a null check, even with no
        /// subscribers.
        /// </summary>
        public event CurrentClientChangingDelegate CurrentClientClosing = (ref bool cancel) => {};
        public event CurrentClientChangedDelegate CurrentClientChanged = () => {};
        
        public bool IsClientLocked {
            get
            {
                // Serializes remote calls from several threads onto the one proxy.
                lock (threadLock)
                {
                    try
                    {
                        return remoteLock.IsClientLocked;
                    }
                    catch (Exception)
                    { 
                        return false; 
                    }
                }

            }
        }
        #endregion

        /// <summary>
        /// Returning null gives an infinite remoting lease, so the remote service can keep calling
        /// back into this object.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void OnCurrentClientChanged()
        {
            CurrentClientChanged();
        }

        /// <summary>
        /// The same ref flag passes through every local handler, so any one can set it to cancel.
        /// </summary>
        public void OnCurrentClientClosing(ref bool cancel)
        {
            CurrentClientClosing(ref cancel);
        }

        public void Dispose()
        {
            // Unsubscribing needs the remote service; failures are swallowed so Dispose never
            // throws.
            try
            {
                remoteLock.CurrentClientChanged -= OnCurrentClientChanged;
                remoteLock.CurrentClientClosing -= OnCurrentClientClosing;
            }
            catch { }
        }
	}
}
