using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Franson.BlueTools;
using ZALNERO.Common.Logic.Tools;

namespace ZALNERO.Common.StandardCommunication.Bluetooth
{
	/// <summary>
	/// Bluetooth communication using the BlueTools stack.
	/// </summary>
	public class BluetoothCommunication : CommunicationBase
	{
		/////////////////////////////////////////////////////////////////////////
		//	Member Variables

		private readonly BluetoothManager manager;
		private RemoteDevice? device;
		private RemoteService? service;
		private int productId;
		/// <summary>
		/// GetBufferSizes waits up to this long for the first read to start before it gives up.
		/// </summary>
		const int connectTimeout = 10000;		// 10 seconds (some PAN-TIE device take this long to connect)

		static BluetoothCommunication()
		{
			// Bluetooth Class II (serialport - UART)
			//  SpecifiedTransferRate	3,360,000
			//  AvailableTransferRate	3,175,000
			//  EffectiveTransferRate	2,300,000
			//  SlowTransferRate		     18,000
			//  QuarterTransferRate		    500,000
			// Bluetooth Class II (serialport - USB)
			//  SpecifiedTransferRate	3,360,000
			//  AvailableTransferRate	3,175,000
			//  EffectiveTransferRate	3,180,000
			//  SlowTransferRate		     24,000
			//  QuarterTransferRate		    625,000
			// Bluetooth Class II (dialup networking)
			//  SpecifiedTransferRate	1,040,000
			//  AvailableTransferRate	1,000,000
			//  EffectiveTransferRate	   90,000
			//  SlowTransferRate		      7,950
			//  QuarterTransferRate		    200,000
			// Bluetooth Class III (serialport - UART)
			//  SpecifiedTransferRate	2,912,000
			//  AvailableTransferRate	2,750,000
			//  EffectiveTransferRate	2,740,000
			//  SlowTransferRate		     20,000
			//  QuarterTransferRate		    600,000
			// Bluetooth Class III (dialup networking)
			//  SpecifiedTransferRate	  720,000
			//  AvailableTransferRate	  690,000
			//  EffectiveTransferRate	   90,000
			//  SlowTransferRate		      9,250
			//  QuarterTransferRate		    250,000
			SlowestTransferRate = 20000;
		}

		/// <summary>
		/// Set by the first read of each connection and reset at the start of Connect.
		/// GetBufferSizes blocks on it.
		/// </summary>
		private readonly ManualResetEvent connectionReady = new ManualResetEvent(false);

		/////////////////////////////////////////////////////////////////////////
		//	Construction
		public BluetoothCommunication(int productId)
		{
			this.productId = productId;
			this.manager = new BluetoothManager(this.productId);
		}

		/////////////////////////////////////////////////////////////////////////
		//	Properties
		public override string HardwareTypeId => String.Format("BT, PID {0:X4}", 3);

		/////////////////////////////////////////////////////////////////////////
		//	Methods
		/// <summary>
		/// Returns the list of available bluetooth devices.
		/// </summary>
		public override IList<long> FindDevices() => manager.FindDevices();

		/// <summary>
		/// Open a connection with the Bluetooth device with the specified serial number
		/// </summary>
		/// <param name="serial">Serial number of device (zero means connect to first available device)</param>
		/// <returns>True if connection is successful</returns>
		public override bool Connect(long serial)
		{
			// Do not attempt to connect to socket value
			if (serial == -1)
				return false;

			// Reset first, so GetBufferSizes waits for a read on the new link and not one from an
			// earlier link.
			connectionReady.Reset();
			// Test if bluetooth is available for this connection
			if (!manager.IsBluetoothAvailable)
			{
				if (manager.Network == null)
					Trace.WriteLine("[BluetoothCommunication] Error: Bluetooth not available");
				else
					Trace.WriteLine($"[BluetoothCommunication] Error: Bluetooth not available on {manager.Network.Name}");

				return false;
			}
			// Close the service for any previously connected devices before reconnecting
			lock (this)
			{
				// Closing the old stream first means Connected reports false during reconnection,
				// and a leftover service cannot be read by mistake.
				if (service != null)
				{
					lock (service)
						service.Stream.Close();

					service = null;
				}
			}

			IList<long> devices = FindDevices();

			if (devices.Count < 1)
			{
				Trace.WriteLine("[BluetoothCommunication] Warning: No devices found");
				return false;
			}

			// Attempt to auto-connect to first available device if serial number is zero
			if (serial == 0)
				serial = devices[0];
			else
			{
				// A nonzero serial must be in the device list that was just found. Only zero falls
				// back to the first device.
				if (!devices.Contains(serial))
				{
					Trace.WriteLine(String.Format("[BluetoothCommunication] Warning: Specified device ({0}) not found", serial));
					return false;
				}
			}

			// Connect to device
			try
			{
				// Get the device information for the serial number
				DeviceInfo info = manager.GetDeviceInfo(serial);

				// Connect to the device
				if (info.Address == null)
					return false;

				device = manager.Network!.ConnectDevice(info.Address, info.Name);

				// A device is bonded with a fixed PIN the first time it connects.
				if (!device.Bonded)
					device.Bond("1234");

				// When no service is known yet, a serial port discovery is run. If it then finds
				// exactly one service, the serial is checked again because the address may have
				// changed.
				if (device.Services.Length == 0)
				{
					// Some devices (BT_ALL) require a little more encouragement to connect to their service
					device.DiscoverServices(ServiceType.SerialPort);

					if (device.Services.Length == 1)
					{
						// Check to see if the device address has changed
						if (!manager.ValidDeviceAndService(device, out long newSerial))
						{
							Trace.WriteLine("[BluetoothCommunication] Error: Device not valid");
							return false;
						}

						if (newSerial != serial)
						{
							// A changed serial is only accepted if the original address still maps
							// to the requested serial.
							if (BluetoothManager.GetSerialFromAddress(info.Address) != serial)
								return false;
							serial = newSerial;
						}
					}
				}

				// Exactly one service is required, because ConnectService below always uses
				// Services[0]. Discovery is started again so that a later attempt may succeed.
				if (device.Services.Length != 1)
				{
					Trace.WriteLine("[BluetoothCommunication] Error: Invalid number of services: " + device.Services.Length.ToString());
					device.DiscoverServices(ServiceType.SerialPort);
					return false;
				}

				// These handlers are attached on every successful Connect and Disconnect never
				// detaches DeviceLost, so repeated connects add more subscriptions.
				device.Error += this.device_Error;
				manager.Network.DeviceLost += this.Network_DeviceLost;

				// Connect to serial port service 
				lock (this)
				{
					service = device.ConnectService(1, device.Services[0].Name);

					// A service that is not a serial port is cleared, so Connected stays false.
					if (service.ServiceType != ServiceType.SerialPort)
					{
						Trace.WriteLine("[BluetoothCommunication] Error: Service type incorrect: " + service.ServiceType.Description);
						service = null;
						return false;
					}
				}

				device.Error += this.device_Error;
				manager.DeviceRemoved += this.manager_DeviceRemoved;

				return base.Connect(serial);

			}
			catch (Exception ex)
			{
				Trace.WriteLine(ErrorLogger.GetError("[BluetoothCommunication] Error:", ex));
				return false;
			}
		}

		/// <summary>
		/// Close the currently open bluetooth connection.
		/// </summary>
		public override void Disconnect()
		{
			if (device != null)
				device.Error -= this.device_Error;

			manager.DeviceRemoved -= this.manager_DeviceRemoved;

			base.Disconnect();

			// The service field is cleared under the lock before the stream closes, so other
			// threads see the link as closed at once.
			lock (this)
			{
				RemoteService? comPort = service;
				service = null;
				// Close the service
				if (comPort != null)
				{
					try
					{
						lock (comPort)
							comPort.Stream.Close();
					}
					catch (Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// Test if connection is open (or closed)
		/// </summary>
		public override bool Connected
		{
			get
			{
				lock (this)
				{
					return service == null ? false : true;
				}
			}
		}

		/// <summary>
		/// Closes the stream without calling Disconnect and then lets the base class handle the
		/// removal.
		/// </summary>
		protected override void PerformSurpriceRemoved()
		{
			// Release the communications link

			// Close the communications without the DeviceLock
			lock (this)
			{
				if (service != null)
				{
					try
					{
						lock (service)
							service.Stream.Close();
					}
					catch (Exception)
					{
					}

					service = null;
				}
			}

			base.PerformSurpriceRemoved();
		}

		/// <summary>
		/// Suspend execution until the recipient device has had a chance to respond to the connection
		/// and to realize the characteristics of the connection
		/// Without this, the initial commands can result in incorrect responses
		/// In fact it may not be needed if a ready state cab be determined elsewhere
		/// I suspect that the buffer sizes may not be available until the remote device is ready
		/// hence the existing order so that buffer sizes wait if necessary)
		/// </summary>
		protected override void GetBufferSizes()
		{
			// Throws DeviceNotFoundException if no read has started within connectTimeout, because
			// the remote device never became ready.
			if (!connectionReady.WaitOne(connectTimeout, false))
				throw new DeviceNotFoundException();

			base.GetBufferSizes();
		}

		/////////////////////////////////////
		// CommunicationBase abstract methods

		protected override bool Read(byte[] buffer, int size)
		{
			try
			{
				// Loops until exactly size bytes have arrived, since one EndRead may return fewer
				// bytes than requested.
				for (int pos = 0; size > 0;)
				{
					IAsyncResult result;

					lock (service!)
						result = service!.Stream.BeginRead(buffer, pos, size, null, null);

					// Only the BeginRead call is locked, so a long EndRead does not block writers
					// on the same service.
					connectionReady.Set();

					int bytesRead = service!.Stream.EndRead(result);
					if (bytesRead == 0)
						return false;
					size -= bytesRead;
					pos += bytesRead;
				}
			}
			catch (BlueToolsException)
			{
				// A stack error drops the service reference, so Connected then reports false.
				lock (this)
					service = null;

				return false;
			}
			catch (System.IO.IOException)
			{
				lock (service!)
					service!.Stream.Close();

				return false;
			}
			catch (System.ObjectDisposedException)
			{
				lock (this)
				{
					// Surprise removal runs only on the first failure. Later reads find service
					// already null and skip it.
					bool wasConnected = Connected;

					service = null;

					if (wasConnected)
						PerformSurpriceRemoved();

					return false;
				}
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		protected override bool Write(byte[] buffer, int size)
		{
			try
			{
				if (service == null)
					return false;

				lock (service)
					service.Stream.Write(buffer, 0, size);
			}
			catch (System.IO.IOException)
			{
				return false;
			}

			return true;
		}

		/////////////////////////////////////////////////////////////////////////
		//	IStandardCommunication Members
		public override T? GetInterface<T>() where T: class
		{
			if (typeof(T) == typeof(IBluetoothManager))
				return (T)(Object)this.manager;

			return base.GetInterface<T>();
		}

		/////////////////////////////////////////////////////////////////////////
		//	Helper

		private void manager_DeviceRemoved(string name)
		{
		}

		private void Network_DeviceLost(object sender, BlueToolsEventArgs eventArgs)
		{
			// Only loss of the device connected here triggers removal. Loss of other discovered
			// devices is ignored.
			if (eventArgs.EventType == EventType.DeviceLost && ((DiscoveryEventArgs)eventArgs).Discovery == device)
				PerformSurpriceRemoved();
		}

		private void device_Error(object sender, BlueToolsEventArgs eventArgs)
		{

		}
	}

}
