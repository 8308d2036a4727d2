/*
 * Routes microphone input to an output through the SetInputToOutput command. Start sends enable
 * flag 1 with channel, dampning, input gain, extended range and the -20 dB flag. Stop sends flag 0
 * with only the first three of those values. Every setter except CmBit stores its value and, if a
 * routing is running, calls Start again so the hardware gets the full updated payload. CmBit sends
 * SetCMSwitch at once, whether or not a routing is running. isRunning only reflects this
 * instance's last Start or Stop call.
 */
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using ZALNERO.Common.GeneralHardware.Common;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
	internal class MicrophoneTest : IMicrophoneTest
	{
		private bool isRunning;
		private int channel;
		private int inputGain;
		private int dampning;
		private int extendedRange = 0;
		private int minus20dbInputGain = 0;
		private IHardware hardware;

		public MicrophoneTest(IHardware hardware)
		{
			this.hardware = hardware;
		}

		public int Channel
		{
			get
			{
				return channel;
			}
			set
			{
				if (channel != value)
				{
					channel = value;

					if (isRunning)
					{
						// Setting the same value again sends nothing, because of the inequality
						// check above.
						Start();
					}
				}
			}
		}

		public int OutputDampning
		{
			get
			{
				return dampning;
			}
			set
			{
				if (dampning != value)
				{
					dampning = value;

					if (isRunning)
					{
						Start();
					}
				}
			}
		}

		public int InputGain
		{
			get
			{
				return inputGain;
			}
			set
			{
				if (inputGain != value)
				{
					inputGain = value;

					if (isRunning)
					{
						Start();
					}
				}
			}
		}

		public void Start()
		{
			Parameters parameters = new Parameters();

			parameters.Write<short>((short)1);
			parameters.Write<short>(channel);
			parameters.Write<short>(dampning);
			parameters.Write<short>(inputGain);
			parameters.Write<short>(extendedRange);
			parameters.Write<short>(minus20dbInputGain);
			hardware.Communication.SendCommand((ushort)Command.SetInputToOutput, ref parameters);
			isRunning = true;
		}

		public void Stop()
		{
			Parameters parameters = new Parameters();

			// Extended range and the -20 dB flag are left out of the stop payload.
			parameters.Write<short>((short)0);
			parameters.Write<short>(channel);
			parameters.Write<short>(dampning);
			parameters.Write<short>(inputGain);
			hardware.Communication.SendCommand((ushort)Command.SetInputToOutput, ref parameters);
			isRunning = false;
		}

		public bool IsRunning()
		{
			return isRunning;
		}

		/// <summary>
		/// Write-only and not stored, so nothing is resent when Start runs again.
		/// </summary>
		public int CmBit
		{
			set
			{
				Parameters parameters = new Parameters();

				parameters.Write<short>(value);
				hardware.Communication.SendCommand((ushort)Command.SetCMSwitch, ref parameters);
			}
		}

		public int ExtendedRang
		{
			get 
			{
				return extendedRange;
			}

			set
			{
				if (extendedRange != value)
				{
					extendedRange = value;

					if (isRunning)
					{
						Start();
					}
				}
			}
		}

		public int Minus20dbInputGain
		{
			get
			{
				return minus20dbInputGain;
			}
			set
			{
				int gainValue;
				// The flag is inverted: setting 1 stores 0 and any other value stores 1. After
				// setting 1, the getter returns 0.
				if (value == 1)
				{
					gainValue = 0;
				}
				else
				{
					gainValue = 1;
				}

				if (minus20dbInputGain != gainValue)
				{
					minus20dbInputGain = gainValue;

					if (isRunning)
					{
						Start();
					}
				}
			}
		}
	}
}
