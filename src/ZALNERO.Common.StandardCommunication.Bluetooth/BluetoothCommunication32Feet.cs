/*
 * Talks to a Bluetooth serial-port device through a 32feet.NET BluetoothClient. Connect pairs with
 * the device using the fixed Pin, opens a socket to port 1, starts pinging and then hands over to
 * CommunicationBase. Outgoing commands pass from the public SendCommand overloads to the circuit
 * breaker, then the retry handler, then the base send that matches SendCommandAction.
 * ConnectionStatusUpdate feeds each result back as a delay sample and as a success or failure
 * event for those layers. Read and Write move raw bytes through the client stream under
 * bluetoothClientLock, and a lost stream or radio ends in Disconnect.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using InTheHand.Net;
using InTheHand.Net.Sockets;
using ZALNERO.Common.StandardCommunication.Bluetooth.Patterns;
using InTheHand.Net.Bluetooth;

namespace ZALNERO.Common.StandardCommunication.Bluetooth
{
	/// <summary>
	/// Bluetooth Communication using 32feet.NET windows sockets,
	/// </summary>
	public sealed class BluetoothCommunication32Feet : CommunicationBase
	{
		/////////////////////////////////////////////////////////////////////////
		//	Member Variables
		private readonly BluetoothManager32Feet manager;
		private BluetoothClient? bluetoothClient;
		private BluetoothEndPoint? bluetoothEndPoint;
		private readonly BluetoothWin32Events bluetoothWin32Events;		
		private BluetoothCircuitBreaker? bluetoothCircuitBreaker;
		private BluetoothRetryHandler? bluetoothRetryHandler;
		private int reAttemptConnection;
		private const int MaxConnectionAttempts = 1;
		private const string Pin = "1234";
		private readonly object bluetoothClientLock = new object();
		private bool isPaired;
		private int bytesread;	
		private readonly IPing ping;
		private readonly IConnectionState connectionState;
		/// <summary>
		/// These events are raised by ConnectionStatusUpdate and passed by ref to the pattern
		/// factory, which is how the pattern layers can hear send results.
		/// </summary>
		private event System.Action? sendSuccessAction;
		private event System.Action? sendFailedAction;
		/// <summary>
		/// This is the entry point of the pattern chain, and all three public SendCommand overloads
		/// forward here.
		/// </summary>
		private SendCommandAction sendCommandTargetAction;
		private FactoryBluetoothPatterns factoryBluetoothPatterns;

		/////////////////////////////////////////////////////////////////////////

		public BluetoothCommunication32Feet(int productId)
		{
			this.manager = new BluetoothManager32Feet(productId);
			// This is set before the availability check, so it holds even when Bluetooth is
			// missing.
			SlowestTransferRate = 38000; 
			if (!this.manager.IsBluetoothAvailable)
			{
				Trace.WriteLine("Bluetooth is not supported, the device might need to enable bluetooth.");
				// Returning here leaves the event source, connection state, ping and pattern
				// layers unset. Connect stops on the same availability check before it uses any of
				// them.
				return;
			}
		
			this.bluetoothWin32Events = new BluetoothWin32Events();

			this.connectionState = new BluetoothConnectionState(this.slowLimit, this.commandTimeOut);

			SetupBluetoothPatternLayers();
			
			this.ping = new BluetoothPing(this, this.connectionState);
			
		}

		private void SetupBluetoothPatternLayers()
		{
			factoryBluetoothPatterns = new FactoryBluetoothPatterns();
			// The chain is built inner-first: the retry handler wraps the base send, then the
			// circuit breaker wraps the retry handler. As a result, a command passes the breaker
			// before any retry happens.
			this.bluetoothRetryHandler = factoryBluetoothPatterns.GetPattern<BluetoothRetryHandler>(ref sendSuccessAction, ref sendFailedAction, SendCommand);
			this.bluetoothCircuitBreaker = factoryBluetoothPatterns.GetPattern<BluetoothCircuitBreaker>(ref sendSuccessAction, ref sendFailedAction, this.bluetoothRetryHandler.SendCommand);

			sendCommandTargetAction = this.bluetoothCircuitBreaker.SendCommand;
		}

		/////////////////////////////////////////////////////////////////////////
		//	Properties
		public override string HardwareTypeId => string.Format("BT, PID {0:X4}", 3);

		/////////////////////////////////////////////////////////////////////////
		//	Methods

		/// <summary>
		/// Returns the list of available bluetooth devices
		/// </summary>
		public override IList<long> FindDevices()
		{
			return this.manager == null ? new List<long>() : this.manager.FindDevices();
		}

		/// <summary>
		/// Open a connection with the Bluetooth device with the specified serial number
		/// </summary>
		/// <param name="serial">Serial number of device (zero means connect to first available device)</param>
		/// <returns>True if connection is successful</returns>	
		public override bool Connect(long serial)
		{
			// Test if bluetooth is available for this connection
			if (!this.manager.IsBluetoothAvailable)
			{
				return false;
			}

			// Do not attempt to connect to socket value
			if (serial == -1)
			{
				return false;
			}

			// A client that is already connected is not reconnected, so Disconnect must run first.
			if (this.Connected)
			{
				return false;
			}

			if (this.manager.DiscoveredDevicesInverse.Count <= 0) 
			{
				return false;
			}

			// Only serials held in the manager's discovered-devices map can be connected.
			if (!this.manager.DiscoveredDevices.ContainsValue(serial))
			{
				return false;
			}
			// This is reset so BluetoothPairAndConnect counts socket failures from zero for each
			// Connect call.
			this.reAttemptConnection = 0;
			if (!this.BluetoothPairAndConnect(serial))
			{
				return false;
			}

			return base.Connect(serial);
		
		}

		private bool BluetoothPairAndConnect(long serial)
		{
			BluetoothAddress address = this.manager.GetDeviceInfo(serial).DeviceAddress;

			try
			{
				lock (this.bluetoothClientLock)
				{
					this.isPaired = BluetoothSecurity.PairRequest(address, Pin);
				}
			}
			catch (Exception)
			{
				return false;
			}

			// A refused pairing ends the attempt before any socket is created.
			if (this.isPaired == false) return false;

			try
			{
				lock (this.bluetoothClientLock)
				{
					this.bluetoothClient = new InTheHand.Net.Sockets.BluetoothClient();
					this.bluetoothEndPoint = new BluetoothEndPoint(address, BluetoothService.SerialPort, 1);
					this.bluetoothClient.Connect(this.bluetoothEndPoint);
				}
			}
			catch (SocketException)
			{
				// MaxConnectionAttempts is 1, so the first SocketException raises the count to 1,
				// which is not below 1. A new SocketException then propagates out of Connect
				// instead of a retry.
				this.reAttemptConnection++;
				if (this.reAttemptConnection < MaxConnectionAttempts)
				{
					this.BluetoothPairAndConnect(serial);
				}
				else
				{
					throw new SocketException();
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Connect: Couldnt connect: " + ex);
				throw new Exception();
			}

			// Only a connected client gets the out-of-range handler and the ping; otherwise
			// Connect returns false.
			if (this.bluetoothClient != null && this.bluetoothClient.Connected)
			{
				this.bluetoothWin32Events.OutOfRange += this.DeviceOutOfRange;
				this.ping.BeginPing();
				return true;
			}

			return false;
		}

		private void DeviceOutOfRange(object sender, BluetoothWin32RadioOutOfRangeEventArgs args)
		{
			this.PerformSurpriceRemoved();
		}

		/// <summary>
		/// Close the currently open bluetooth connection.
		/// </summary>
		public override void Disconnect()
		{
			// The ping and retry handler are stopped before the socket closes. The pattern layers
			// are rebuilt so the next connection starts with new pattern instances.
			this.StopPing();
			this.bluetoothRetryHandler?.Abort();
			SetupBluetoothPatternLayers();


			lock (this)
			{
				try
				{
					if (this.Connected)
					{
						lock (this.bluetoothClientLock)
						{
							if (this.bluetoothClient?.GetStream() != null)
							{
								if (this.bluetoothClient.GetStream().CanRead || this.bluetoothClient.GetStream().CanWrite)
								{
									this.bluetoothClient.GetStream().Close();
								}
							}

							if (this.bluetoothClient!.Client.IsBound)
							{
								this.bluetoothClient!.Client.Close();
							}
						}
					}
					this.bluetoothClient?.Dispose();
				}
				catch (ObjectDisposedException)
				{
					throw new ObjectDisposedException("BTClient");
				}
				catch (Exception)
				{
					throw new Exception();
				}

				// base.Disconnect runs whenever a client object exists, even if that client was no
				// longer connected.
				if (this.bluetoothClient != null)
				{
					base.Disconnect();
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
				lock (this.bluetoothClientLock)
				{
					return this.bluetoothClient?.Connected ?? false;
				}
			}
		}

		/// <summary>
		/// Called when the device is surprised removed, cleansup the network connections, pattern layers etc
		/// </summary>
		protected override void PerformSurpriceRemoved()
		{
			// This layer is torn down first, then the base reports the removal.
			this.Disconnect();
			base.PerformSurpriceRemoved();
		}

		/// <summary>
		/// Read the required amount of bytes from the connection
		/// </summary>
		/// <param name="buffer">buffer to read into</param>
		/// <param name="size">size to read</param>
		protected override bool Read(byte[] buffer, int size)
		{
			try
			{
				int positionForReading = 0;
				while (size > 0)
				{
					// The connection is rechecked before each chunk, so a drop between partial
					// reads ends the loop. Example: for size 10, reads of 6 and then 4 bytes fill
					// positions 0-5 and 6-9.
					if (this.manager == null || this.bluetoothClient == null || !this.Connected)
					{
						return false;
					}

					lock (this.bluetoothClientLock)
					{
						if (!this.bluetoothClient.Connected
						    || this.bluetoothClient.Client == null
						    || !this.bluetoothClient.GetStream().CanRead)
						{
							return false;
						}
					}
					IAsyncResult result;
					lock (this.bluetoothClientLock) { result = this.bluetoothClient.GetStream().BeginRead(buffer, positionForReading, size, null, null); }

					// EndRead waits outside bluetoothClientLock, so Write and Connected can take
					// the lock while a read is pending.
					this.bytesread = this.bluetoothClient.GetStream().EndRead(result);
					// Zero bytes means the remote end closed the stream.
					if (this.bytesread == 0)
					{
						return false;
					}

					size -= this.bytesread;
					positionForReading += this.bytesread;
				}
			}
			catch (System.IO.IOException)
			{
				if (this.bluetoothClient == null)
				{
					return true;
				}

				// A stream failure while a client exists is treated as the device being removed.
				this.PerformSurpriceRemoved();
				return false;
			}
			catch (ObjectDisposedException)
			{
				lock (this)
				{
					// Connected is tested before the client is cleared, so a removal while
					// connected is reported here.
					if (this.Connected)
					{
						this.PerformSurpriceRemoved();
					}
					this.bluetoothClient = null;
					return false;
				}

			}
			catch (Exception ex)
			{
				// Any other failure is rethrown, wrapped with the original exception text.
				throw new Exception("read() unexpected exception +" + ex);
			}

			return true;
		}

		/// <summary>
		/// Write the required amount of bytes to the connection
		/// </summary>
		/// <param name="buffer">buffer to write from</param>
		/// <param name="size">size of data to write</param>
		protected override bool Write(byte[] buffer, int size)
		{
			if (!this.Connected) return false;

			try
			{
				if (this.bluetoothClient == null)
				{
					return false;
				}
				lock (this.bluetoothClientLock) { this.bluetoothClient.GetStream().Write(buffer, 0, size); }
			}
			catch (System.IO.IOException)
			{
				// A write failure closes the whole connection instead of leaving a broken socket
				// open.
				this.Disconnect();
				return false;
			}

			return true;
		}

		/// <summary>
		/// Obtain Bluetooth manager interface
		/// </summary>
		public override T? GetInterface<T>() where T : class
		{
			if (typeof(T) == typeof(IBluetoothManager))
				return (T)(object)this.manager;
			// The ping and the connection state are exposed here so callers can drive and watch
			// link quality.
			if (typeof(T) == typeof(IPing))
				return (T)(object)this.ping;
			if (typeof(T) == typeof(IConnectionState))
				return (T)(object)this.connectionState;

			return base.GetInterface<T>();
		}

		/// <summary>
		/// Adds the command delay to the connection state and notifies the pattern layers of the send result
		/// </summary>
		protected override void ConnectionStatusUpdate(long value, bool sendSuccess)
		{
			// Each call adds one delay sample: two calls with 100 and 300 leave DelaySum at 400
			// and DelaySumCount at 2.
			connectionState.IncreaseDelaySum(value);
			connectionState.IncrementSumCount(1);			
			if (sendSuccess)
				this.sendSuccessAction?.Invoke();
			else
				this.sendFailedAction?.Invoke();
		}

		private void StopPing()
		{
			this.ping?.StopPing();
		}

		public override void SendCommand(ushort command, ref Parameters parameters)
		{
			this.sendCommandTargetAction?.Invoke(command, ref parameters, null, null, 0);
		}

		public override void SendCommand(ushort command, ref Parameters parameters, System.IO.Stream sendData, int dataLength)
		{
			this.sendCommandTargetAction?.Invoke(command, ref parameters, null, sendData, dataLength);
		}

		public override void SendCommand(ushort command, ref Parameters parameters, System.IO.Stream receiveData)
		{
			this.sendCommandTargetAction?.Invoke(command, ref parameters, receiveData, null, 0);
		}
	}

}
