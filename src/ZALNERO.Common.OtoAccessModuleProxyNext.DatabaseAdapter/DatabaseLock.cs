/*
 * Turns a ModuleWrapper's activation and deactivation into the lock state and client events of
 * IDatabaseLock. Activation locks the client and raises CurrentClientChanged. Deactivation first
 * asks the CurrentClientClosing handlers whether to cancel; only if cancel ends up false does it
 * unlock and raise CurrentClientChanged. Handlers are called one at a time, so a handler that
 * throws is dropped from its event without stopping the others.
 */
using ZALNERO.Common.DatabaseExtensions;
using System;
using System.Diagnostics;

namespace ZALNERO.Common.OtoAccessModuleProxyNext.DatabaseAdapter
{
    /// <summary>
    /// Fakes MIA's DatabaseLock.
    /// Relays function calls from the real MIA's DatabaseLock.
    /// </summary>
    public class DatabaseLock : MarshalByRefObject, IDatabaseLock
    {
        public DatabaseLock(ModuleWrapper moduleWrapper)
        {
            moduleWrapper.Activated += OnActivated;
            moduleWrapper.Deactivating += OnDeactivating;
        }

        public bool IsClientLocked
        {
            get; private set;
        }

        /// <summary>
        /// Both events start with a no-op handler, so they are never null and GetInvocationList
        /// always has at least one entry.
        /// </summary>
        public event CurrentClientChangingDelegate CurrentClientClosing = (ref bool cancel) => { };

        public event CurrentClientChangedDelegate CurrentClientChanged = () => { };

        // Called when module is activated
        private void OnActivated()
        {
            this.IsClientLocked = true;
            InvokeCurrentClientChanged();
        }

        // Called when module is deactivating. action can be canceled
        private void OnDeactivating(ref bool cancel)
        {
            // cancel is shared by reference across all handlers, so a later handler can overwrite
            // an earlier one's choice; the value left after the last handler decides.
            InvokeCurrentClientClosing(ref cancel);
            if (cancel == true)
            {
                // A cancelled deactivation leaves the client locked and raises no change event.
                return;
            }

            this.IsClientLocked = false;
            InvokeCurrentClientChanged();
        }

        private void InvokeCurrentClientChanged()
        {
            // GetInvocationList returns a copy, so removing a handler inside the loop does not
            // disturb the iteration.
            foreach (var handler in CurrentClientChanged.GetInvocationList())
            {
                CurrentClientChangedDelegate currentClientHandler = null;
                try
                {
                    currentClientHandler = (CurrentClientChangedDelegate)handler;
                    Trace.WriteLine("Called delegate (CurrentClientChanged)");
                    currentClientHandler();
                }
                catch (Exception)
                {
                    // Remove inactive handlers from the delegate chain.
                    this.CurrentClientChanged = (CurrentClientChangedDelegate)Delegate.Remove(this.CurrentClientChanged, currentClientHandler);
                }
            }
        }

        private void InvokeCurrentClientClosing(ref bool cancel)
        {
            foreach (var handler in CurrentClientClosing.GetInvocationList())
            {
                CurrentClientChangingDelegate currentClientHandler = null;
                try
                {
                    currentClientHandler = (CurrentClientChangingDelegate)handler;
                    Trace.WriteLine("Called delegate (ClientChangingDelegate)");
                    currentClientHandler(ref cancel);
                }
                catch (Exception)
                {
                    // Remove inactive handlers from the delegate chain.
                    this.CurrentClientClosing = (CurrentClientChangingDelegate)Delegate.Remove(this.CurrentClientClosing, currentClientHandler);
                }
            }
        }
    }
}
