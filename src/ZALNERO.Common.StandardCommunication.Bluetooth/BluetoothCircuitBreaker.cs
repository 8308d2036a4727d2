/*
 * Gates commands through a three-state circuit breaker: while Closed it forwards each SendCommand
 * to whatever is attached to SendCommandTargetAction, while Open it drops them, and while
 * Half_Open it lets one trial command through. Callers report outcomes through SendSuccess and
 * SendFailed, which update the counters and let CheckThreshold trip the breaker. Tripping starts a
 * background thread that waits halfOpenDelay milliseconds, clears both counters and moves to
 * Half_Open. Exceptions thrown by the target are caught and kept in previousException rather than
 * rethrown.
 */
using ZALNERO.Common.StandardCommunication.Bluetooth.Patterns;
using System;
using System.IO;

namespace ZALNERO.Common.StandardCommunication.Bluetooth
{
	internal class BluetoothCircuitBreaker : IBluetoothPattern
	{		
		/// <summary>
		/// The timer thread sets this and the first Half_Open send clears it, so only one trial
		/// command passes per timeout.
		/// </summary>
		private volatile bool retryHalfOpen;
		private volatile Exception previousException;
		private int faultCount;
		private int faultCountMax;
		private int successCount;
		private int successCountThreshold;
		private CircuitState state;
		private int halfOpenDelay;
		public event SendCommandAction? SendCommandTargetAction;

		public CircuitState State
		{
			get { return state; }
		}

		/// <summary>
		/// With these defaults, reaching 2 faults while fewer than 8 successes are counted opens
		/// the breaker for 2000 ms.
		/// </summary>
		public BluetoothCircuitBreaker()
		{
			state = CircuitState.Closed;
			faultCountMax = 2;
			faultCount = 0;
			successCount = 0;
			halfOpenDelay = 2000;
			successCountThreshold = 8;
		}

		public BluetoothCircuitBreaker(CircuitState state, int faultCountMax, int successCountThreshold, int halfOpenDelayMiliSec)
		{
			this.state = state;
			this.faultCountMax = faultCountMax;
			faultCount = 0;
			successCount = 0;
			this.halfOpenDelay = halfOpenDelayMiliSec;
			this.successCountThreshold = successCountThreshold;
		}

		public void SendCommand(ushort command, ref Parameters parameters, Stream? receiveData, Stream? sendData, int dataLength)
		{
			switch (State)
			{
				case CircuitState.Closed:
					SendCatch(command, ref parameters, receiveData, sendData, dataLength);
					break;
				case CircuitState.Half_Open:
					CheckConnection(command, ref parameters, receiveData, sendData, dataLength);
					break;
				// An Open breaker drops the command without calling the target or reporting any
				// outcome.
				case CircuitState.Open:
					break;
			}
		}

		private void CheckConnection(ushort command, ref Parameters parameters, Stream? receiveData, Stream? sendData, int dataLength)
		{

			if (retryHalfOpen)
			{
				retryHalfOpen = false;
				SendCatch(command, ref parameters, receiveData, sendData, dataLength);
			}
		}		

		public void SendSuccess()
		{
			// Any reported success closes the breaker, including the success of a Half_Open trial.
			state = CircuitState.Closed;	
			System.Threading.Interlocked.Increment(ref successCount);
			CheckThreshold();
		}

		public void SendFailed()
		{
			System.Threading.Interlocked.Increment(ref faultCount);
			CheckThreshold();
		}

		private void SendCatch(ushort command, ref Parameters parameters, Stream? receiveData, Stream? sendData, int dataLength)
		{
			try
			{
				Send(command, ref parameters, receiveData, sendData, dataLength);
			}

			catch (Exception ex)
			{
				previousException = ex;
			}
		}
		private void CheckThreshold()
		{
			// Example with the defaults: a 2nd failure after 3 successes opens the breaker, but
			// with 8 or more successes counted it stays closed. Once successes exceed 8 while
			// faults are below 2, both counters start over.
			if (faultCount >= faultCountMax)
			{
				if (successCount < successCountThreshold)
				{
					state = CircuitState.Open;
					SetTimerForHalfOpen();
				}
			}
			else if (successCount > successCountThreshold)
			{
				System.Threading.Interlocked.Exchange(ref faultCount, 0);
				System.Threading.Interlocked.Exchange(ref successCount, 0);
			}
		}

		private void SetTimerForHalfOpen()
		{
			// The delay runs on a new thread, so the caller reporting the failure is not blocked
			// for halfOpenDelay.
			System.Threading.Thread performThread = new System.Threading.Thread(new System.Threading.ThreadStart(TimeOutConnection));
			performThread.Start();
		}

		private void TimeOutConnection()
		{
			System.Threading.Thread.Sleep(halfOpenDelay);
			System.Threading.Interlocked.Exchange(ref faultCount, 0);
			System.Threading.Interlocked.Exchange(ref successCount, 0);
			state = CircuitState.Half_Open;
			retryHalfOpen = true;
		}

		private void Send(ushort command, ref Parameters parameters, Stream? receiveData, Stream? sendData, int dataLength)
		{
			SendCommandTargetAction?.Invoke(command, ref parameters, receiveData, sendData, dataLength);
		}
	}
}
