/*
 * Finds nearby Bluetooth devices through the BlueTools library and keeps those that pass a
 * device-class or address check and a serial-port service check, keyed by a serial number.
 * DiscoverAsync first replays devices the network already knows, then starts an asynchronous
 * search whose discovered and completed events feed the same DeviceDiscovered path; a
 * pending-discovery counter decides when DiscoverDone is raised. FindDevices is a synchronous scan
 * of known devices only. Accepted devices live in foundDevices under a lock, and GetDeviceInfo
 * reads them back by serial. Dispose detaches the network handlers and releases the manager.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using Franson.BlueTools;
using ZALNERO.Common.Logic.Tools;

namespace ZALNERO.Common.StandardCommunication.Bluetooth
{
	internal class BluetoothManager : IBluetoothManager, IDisposable
	{
		/// <summary>
		/// Device class that on its own qualifies a device in ValidDevice, and that is required
		/// when a device lists no services.
		/// </summary>
		const DeviceClass MedicalDeviceClass = (DeviceClass)0x0900;
		#region variables
		private Manager manager;
		private Network network;
        /// <summary>
        /// Discoveries still running: DiscoverAsync sets it to 1, and OnDiscoveryDone decrements it
        /// and raises DiscoverDone only when it reaches zero.
        /// </summary>
        private int pendingDiscoveries;
		private readonly int productId;
		/// <summary>
		/// Accepted devices by serial; a later device with the same serial replaces the earlier
		/// one.
		/// </summary>
		private readonly Dictionary<long, RemoteDevice> foundDevices = new Dictionary<long, RemoteDevice>();

		/// <summary>
		/// Runs from the start of DiscoverAsync until the pending count reaches zero.
		/// </summary>
		private readonly Stopwatch stopWatch = new Stopwatch();
		#endregion

		#region init
		internal BluetoothManager(int productId)
		{
			this.productId = productId;
			
			// Registered with AutoDispose before anything can fail, so the instance is registered
			// even when manager setup throws.
			this.autoDisposeId = AutoDispose.Add(this);
			try
			{
				this.manager = Manager.GetManager();

				Franson.BlueTools.License myFransonLicence = new Franson.BlueTools.License();
				myFransonLicence.LicenseKey = "FRANSON_LICENSE_KEY_PLACEHOLDER";

				// Only the first network is used; with none, network stays null and
				// IsBluetoothAvailable is false.
				if (this.manager.Networks.Length > 0)
				{
					this.network = manager.Networks[0];
					
				}
			}
			catch (Exception exc)
			{
			    // A setup failure is only traced; the object stays usable but reports no
			    // Bluetooth.
			    Trace.WriteLine(GetError(exc));
			}
		}

		/// <summary>
		/// Builds the message and stack of exc, then appends each inner exception the same way
		/// through recursion, so a chain of three exceptions yields three blocks.
		/// </summary>
		private static string GetError(Exception exc)
		{
			string error = String.Format("Error: {0}\nStack:\n{1}", exc.Message, exc.StackTrace);
			if (exc.InnerException == null) return error;
			error += "\n\nInner Excception:\n";
			error += GetError(exc.InnerException);
			return error;
		}

		
		public bool IsBluetoothAvailable
		{
			get { return this.network != null && this.network.IsHardwareAvailable; }
		}
		#endregion
		#region function

        public void DiscoverAsync()
        {
			// Without a network or hardware, DiscoverDone is raised at once on the caller's thread
			// and no search starts.
			if(this.network == null || !this.network.IsHardwareAvailable)
			{
				if (this.DiscoverDone != null)
				{
					this.DiscoverDone();
				}
				return;
			}

        	this.stopWatch.Reset();
			this.stopWatch.Start();

			// Devices the network already knows are reported first, so DeviceFound can fire before
			// the search returns anything.
			foreach (RemoteDevice device in this.network.Devices)
				this.DeviceDiscovered(device);
			
			// If a search is already running, no new one starts and the handlers are not attached
			// a second time.
			if(this.network.DiscoveryPending) 
				return;

			// Exchange then Increment leaves the counter at exactly 1 for this search, whatever an
			// earlier run left behind.
			Interlocked.Exchange(ref this.pendingDiscoveries, 0);
			Interlocked.Increment(ref this.pendingDiscoveries);
			// Handlers are attached before the search starts so no early event is lost;
			// network_DeviceDiscoveryCompleted removes them again.
			this.network.DeviceDiscovered += this.network_DeviceDiscovered;
			this.network.DeviceDiscoveryCompleted += this.network_DeviceDiscoveryCompleted;
			
			this.network.DiscoverDevicesAsync();
		}

        public void AbortDiscover()
        {
			if (this.network == null || !this.network.DiscoveryPending) return;
			// Handlers are removed before cancelling, so the cancelled search raises neither
			// DeviceFound nor DiscoverDone through them.
			this.network.DeviceDiscovered -= this.network_DeviceDiscovered;
			this.network.DeviceDiscoveryCompleted -= this.network_DeviceDiscoveryCompleted;
			this.network.CancelDeviceDiscovery();
        }
		#endregion
		#region interface properities
        public event DeviceStatusDelegate DeviceRemoved;
        public event DeviceFoundDelegate DeviceFound;
        public event DiscoverDoneDelegate DiscoverDone;
		#endregion
		#region properties
		internal Network Network { get { return this.network; } }
		#endregion
		#region Functions called from LocateComminicateDlg

		/// <summary>
		/// Synchronous scan of devices the network already knows: clears foundDevices, adds each
		/// device that passes ValidDeviceAndService, and returns their serials in network order. It
		/// raises no events and starts no search; with no network the list is empty.
		/// </summary>
		internal IList<long> FindDevices()
		{
			lock(this.foundDevices)
			{
				this.foundDevices.Clear();
			}

			var deviceList = new List<long>();
			if (this.network == null) return deviceList;
			foreach (var device in this.network.Devices)
			{
				long serial;
				if (!this.ValidDeviceAndService(device, out serial)) continue;
				this.AddDevice(device, serial);
				deviceList.Add(serial);
			}
			return deviceList;
		}

		/// <summary>
		/// Accepts the device class constant outright; otherwise the NAP part of the address must
		/// equal 0x0007.
		/// </summary>
		static private bool ValidDevice(RemoteDevice device)
		{
            if (device.DeviceClass == MedicalDeviceClass)
                return true;
			return (device.Address.NAP == 0x0007);
		}

		/// <summary>
		/// Returns true and a serial in two cases. With no listed services, only the device-class
		/// constant qualifies and the serial comes from GetSerial. With exactly one service,
		/// ValidDevice must pass and ValidService decides, possibly replacing the serial with one
		/// from the service name. Two or more services, or any exception, give false.
		/// </summary>
		internal bool ValidDeviceAndService(RemoteDevice device, out long serialNumber)
		{
			serialNumber = -1;
			try
			{
				// Services are refreshed only for a device that already lists some; a failure here
				// is ignored and the cached list is used.
				if(device.Services.Length > 0) 
					device.DiscoverServices(ServiceType.SerialPort);
			}
			catch(Exception) {}

			try
			{
				switch(device.Services.Length)
				{
					case 0:
						if(device.DeviceClass != MedicalDeviceClass)
							return false;
						serialNumber = GetSerial(device);
						return serialNumber != -1;
					case 1:
						if(!ValidDevice(device)) return false;
						serialNumber = GetSerial(device);
						return this.ValidService(device.Services[0], ref serialNumber);
					default: 
						break;
				}
			} 
			catch(Exception) {}
			return false;
		}

		/// <summary>
		/// Requires a serial-port service. A name lacking PID# or SN# is accepted with the serial
		/// left as passed in. Otherwise the four characters after PID# are read as hex and must
		/// equal productId, e.g. PID#00FF gives 255, and the digits between SN# and the next #
		/// become the serial. A missing closing # or fewer than four PID characters make Substring
		/// throw, which the caller's catch turns into false.
		/// </summary>
		private bool ValidService(Service service, ref long serialNumber)
		{
			if(service.ServiceType != ServiceType.SerialPort) return false;
			var name = service.Name;
			if(!name.Contains("PID#") || !name.Contains("SN#")) 
				return true;

			int pid;
			int pidStart = name.IndexOf("PID#", StringComparison.Ordinal) + 4;
			if(!Int32.TryParse(name.Substring(pidStart, 4), NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out pid)) 
				return false;
			if(pid != this.productId) return false;

			pidStart = name.IndexOf("SN#", StringComparison.Ordinal) + 3;
			int pidEnd = name.IndexOf('#', pidStart);
			if(!Int64.TryParse(name.Substring(pidStart, pidEnd - pidStart), out serialNumber)) 
				return false;

			return true;
		}
		

		/// <summary>
		/// Library callback during a search; the discovered object is cast to a RemoteDevice and
		/// checked like any replayed device.
		/// </summary>
		private void network_DeviceDiscovered(object sender, BlueToolsEventArgs eventArgs)
		{
			this.DeviceDiscovered((RemoteDevice)((DiscoveryEventArgs)eventArgs).Discovery);
		}

		/// <summary>
		/// Shared by replayed and newly discovered devices: checks, stores, and raises DeviceFound
		/// with the device name and serial. Any exception, including one from a DeviceFound
		/// handler, is swallowed, so later devices are still processed.
		/// </summary>
		private void DeviceDiscovered(RemoteDevice device)
		{
			 
			try
			{
				if (!ValidDevice(device)) return;

				long serial;
				if (!this.ValidDeviceAndService(device, out serial)) return;

				this.AddDevice(device, serial);
				if (this.DeviceFound != null)
				{
					this.DeviceFound(device.Name, serial);
				}
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Detaches both search handlers so a later DiscoverAsync attaches them only once, then
		/// counts this search as finished.
		/// </summary>
		private void network_DeviceDiscoveryCompleted(object sender, BlueToolsEventArgs eventArgs)
		{
			this.network.DeviceDiscovered -= this.network_DeviceDiscovered;
			this.network.DeviceDiscoveryCompleted -= this.network_DeviceDiscoveryCompleted;
			this.OnDiscoveryDone();
		}

		private static void OnServiceDiscovered(object sender, BlueToolsEventArgs eventArgs)
		{
			Console.WriteLine("Service found: {1} on {0}", sender, ((DiscoveryEventArgs)eventArgs).Discovery);
		}

		/// <summary>
		/// Counts as one finished discovery whether or not the device is accepted, so every call
		/// moves the pending counter down by one.
		/// </summary>
		private void device_ServiceDiscoveryCompleted(object sender, BlueToolsEventArgs eventArgs)
		{
			long serial;
			var remoteDevice = sender as RemoteDevice;
			if(this.ValidDeviceAndService(remoteDevice, out serial))
			{
				this.AddDevice(remoteDevice, serial);
				if (this.DeviceFound != null && remoteDevice != null)
				{
					this.DeviceFound(remoteDevice.Name, serial);
				}
			}
			this.OnDiscoveryDone();
		}

		private void network_DeviceLost(object sender, BlueToolsEventArgs eventArgs)
		{
			RemoteDevice remoteDevice = (RemoteDevice)((DiscoveryEventArgs)eventArgs).Discovery;
			this.LostDevice(remoteDevice);
		}


		/// <summary>
		/// Decrements the pending counter and returns unless it reached zero; a counter set to 1 by
		/// DiscoverAsync reaches zero on the first completion. Then it stops the stopwatch,
		/// detaches the service handlers from every known device, and raises DiscoverDone.
		/// </summary>
		private void OnDiscoveryDone()
		{
			Interlocked.Decrement(ref this.pendingDiscoveries);
			if(this.pendingDiscoveries != 0)	
				return;

			this.stopWatch.Stop();

			if (this.network != null)
			{
				foreach (RemoteDevice rd in this.network.Devices)
				{
					rd.ServiceDiscovered -= new BlueToolsEventHandler(OnServiceDiscovered);
					rd.ServiceDiscoveryCompleted -= new BlueToolsEventHandler(this.device_ServiceDiscoveryCompleted);
				}
			}
			if (this.DiscoverDone != null)
                this.DiscoverDone();
		}
	
		/// <summary>
		/// Adds or overwrites, so the latest device seen for a serial wins.
		/// </summary>
		private void AddDevice(RemoteDevice device, long serial)
		{
			lock(this.foundDevices)
			{
				if(this.foundDevices.ContainsKey(serial)) 
					this.foundDevices[serial] = device;
				else 
				    this.foundDevices.Add(serial, device);	
			}
        }

		/// <summary>
		/// The key is recomputed with GetSerial from the name or address, not from a service name,
		/// before DeviceRemoved gets the name-and-address string.
		/// </summary>
		private void LostDevice(RemoteDevice device)
		{
			lock(this.foundDevices)
			{
				this.foundDevices.Remove(GetSerial(device));
			}
			if(DeviceRemoved!=null)
				DeviceRemoved(DeviceInfo.ToString(device));
		}

		/// <summary>
		/// Takes the last space-separated word of the name as the serial, e.g. "Meter 4711" gives
		/// 4711; a name ending in a non-number, such as "Meter", falls back to the address. A null
		/// name throws.
		/// </summary>
		private static long GetSerial(RemoteDevice device)
		{
			string[] results = device.Name.Split(' ');
			long serialNr;
			if(!Int64.TryParse(results[results.Length-1], out serialNr))
				return GetSerialFromAddress(device.Address);
			return serialNr;
		}


		/// <summary>
		/// Puts NAP in the upper 32 bits and SAP in the lower ones: NAP 0x0001 and SAP 0x00000002
		/// give 0x0000000100000002. The cast to uint makes the widening to ulong fill with zeros,
		/// so SAP cannot spill into the NAP bits.
		/// </summary>
		internal static long GetSerialFromAddress(Address address)
		{
			ulong nap = (ulong)address.NAP <<32;
			ulong sap = (uint)address.SAP;
			return (long)(nap | sap);
		}
		#endregion

		/// <summary>
		/// The count is read outside the lock. Serial 0 gives the first found device.
		/// </summary>
		internal DeviceInfo GetDeviceInfo(
			long serial)
		{
			// An empty dictionary and an unknown serial both give a DeviceInfo with null name and
			// address.
			if(this.foundDevices.Count==0) 
				return new DeviceInfo(null, null);
			RemoteDevice rd;
			lock (this.foundDevices)
			{
				if (serial == 0)
				{
					rd = this.foundDevices.Values.First();
				}
				else if (!this.foundDevices.TryGetValue(serial, out rd))
				{
					return new DeviceInfo(null, null);
				}
			}
		    return new DeviceInfo(rd.Name, rd.Address);
		}

        #region Dispose function and autodispose variables
        /// <summary>
        /// Handle returned by AutoDispose.Add and handed back to AutoDispose.Remove.
        /// </summary>
        private readonly int autoDisposeId;

        public void Dispose()
        {
			AutoDispose.Remove(this.autoDisposeId);
            if (this.network != null)
            {
                // Cancels any search and detaches every network handler before the network is
                // dropped; afterwards IsBluetoothAvailable is false and DiscoverAsync only raises
                // DiscoverDone.
                this.network.CancelDeviceDiscovery();
                this.network.DeviceDiscovered -= this.network_DeviceDiscovered;
                this.network.DeviceDiscoveryCompleted -= this.network_DeviceDiscoveryCompleted;
                this.network.DeviceLost -= this.network_DeviceLost;
                this.network = null;
            }

            // The null check makes a second Dispose skip the manager.
            if (this.manager == null) return;
            this.manager.Dispose();
            this.manager = null;
        }
        #endregion

	}
}
