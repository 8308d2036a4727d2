/*
 * Accumulates command delays reported by the connection and turns them into a load figure.
 * StateValue is the average delay divided by TimeOut, capped at 1, and ResetStateValue clears all
 * of it.
 */
namespace ZALNERO.Common.StandardCommunication.Bluetooth
{
	internal class BluetoothConnectionState : IConnectionState
	{
		private int delaySumCount;
		private float stateValue;
		private long delaySum;

		/////////////////////////////////////////////////////////////////////////

		public BluetoothConnectionState(int slowLimit, int timeOut)
		{
			this.TimeOut = timeOut;
		}

		public int TimeOut { get; }

		public long DelaySum => this.delaySum;

		public int DelaySumCount => this.delaySumCount;

		public float StateValue
		{
			get
			{
				// The average is computed only when DelaySumCount is nonzero, so the division
				// cannot divide by zero.
				if (DelaySumCount != 0)
				{
					// The average uses integer division. A sum of 750 over 3 samples gives 250,
					// and with TimeOut 1000 the value is 0.25; an average of 1500 returns 1.
					var avg = DelaySum / DelaySumCount;
					this.stateValue = avg / (float)this.TimeOut;
					if (this.stateValue > 1)
					{
						return 1;
					}
				}
				// With no samples, the last stored or set value is returned.
				return this.stateValue;
			}

			set
			{
				this.stateValue = value;

			}
		}

		public void ResetStateValue()
		{
			this.delaySum = 0;
			this.delaySumCount = 0;
			this.stateValue = 0;
		}

		public void IncreaseDelaySum(long val)
		{
			this.delaySum = this.delaySum + val;
		}

		public void IncrementSumCount(int val)
		{
			this.delaySumCount = this.delaySumCount + val;
		}
	}

}
