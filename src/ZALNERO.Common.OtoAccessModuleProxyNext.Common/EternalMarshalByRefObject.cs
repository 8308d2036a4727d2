/*
 * Base for remoted objects whose lease never expires, so they stay reachable until Dispose
 * disconnects them and any NestedMarshalByRefObjects from remoting.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Security.Permissions;
using MarshalByRefObject = System.MarshalByRefObject;

namespace ZALNERO.Common.OtoAccessModuleProxyNext.Common
{
	public abstract class EternalMarshalByRefObject : MarshalByRefObject, IDisposable
	{
		private bool _disposed;
		
		protected virtual IEnumerable<MarshalByRefObject> NestedMarshalByRefObjects
		{
			get { yield break; }
		}

		private void Disconnect()
		{
			RemotingServices.Disconnect(this);
			foreach (var nested in NestedMarshalByRefObjects)
			{
				RemotingServices.Disconnect(nested);
			}
		}

		/// <summary>
		/// A null lease means no expiry; the method is sealed so subclasses cannot bring back a
		/// timeout.
		/// </summary>
		public sealed override object InitializeLifetimeService()
		{
			return null;
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this); 
			Dispose(true);
		}

		virtual protected void Dispose(bool disposing)
		{
			if (_disposed)
			{
				return;
			}

			Disconnect();
            // Set only after Disconnect returns, so a Dispose that threw can be retried.
            _disposed = true;
        }
	}
}
