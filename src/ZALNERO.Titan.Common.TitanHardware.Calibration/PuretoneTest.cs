/*
 * Turns a pure tone on and off on the device and routes it through the shoulder box output switch.
 * Start sends OutputPure with the on flag and the current channel, frequency, dampning and
 * extended-range settings. Stop sends the same settings with the off flag. Changing any setting
 * while running calls Start again, so the tone is re-sent with the new values. The running state
 * is tracked here in isRunning, and a switch position, once set, is re-sent after every Start.
 */
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    class PuretoneTest : IPuretoneTest
    {
        bool isRunning;
        int channel;
        int frequency;
        int dampning;
        bool extendedRange;
        IHardware hardware;
        /// <summary>
        /// Stays null until the switch is first set. After that, Start re-sends this position
        /// following each tone command.
        /// </summary>
        ShoulderBoxOutputSwitch? shoulderBoxOutputSwitch = null;

        public PuretoneTest(IHardware hardware)
        {
            this.hardware = hardware;
        }

        #region IPuretoneTest Members

        public int Channel
        {
            get
            {
                return channel;
            }

            set
            {
                // Each setter acts only on a real change, and while running it calls Start so the
                // tone restarts with the new value.
                if (channel != value)
                {
                    channel = value;
                    if (isRunning)
                    {
                        Start();
                    }
                }
            }
        }

        public int Frequency
        {
            get
            {
                return frequency;
            }
            set
            {
                if (frequency != value)
                {
                    frequency = value;
                    if (isRunning)
                    {
                        Start();
                    }
                }
            }
        }

        public int Dampning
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
        public bool ExtendedRange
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

        public void Start()
        {
            Parameters parameters = new Parameters();

            // The word order is on flag 1, channel, frequency, dampning, then the extended range
            // as 0 or 1.
            parameters.Write((short)1);
            parameters.Write((short)channel);
            parameters.Write((short)frequency);
            parameters.Write((short)dampning);
            parameters.Write((short)(extendedRange ? 1 : 0));

            hardware.Communication.SendCommand((ushort)OtoAction.OutputPure, ref parameters);
            if (shoulderBoxOutputSwitch != null)
            {
                // Assigning through the property sends UserSetSBExtSwitch again.
                ShoulderBoxOutputSwitch = shoulderBoxOutputSwitch.Value;
            }
            isRunning = true;
        }

        public void Stop()
        {
            Parameters parameters = new Parameters();

            // Uses the same layout with flag 0, so the current settings go along with the off
            // request.
            parameters.Write((short)0);
            parameters.Write((short)channel);
            parameters.Write((short)frequency);
            parameters.Write((short)dampning);
            parameters.Write((short)(extendedRange ? 1 : 0));

            hardware.Communication.SendCommand((ushort)OtoAction.OutputPure, ref parameters);
            isRunning = false;
        }

        public bool IsRunning()
        {
            return isRunning;
        }

        /// <summary>
        /// Write-only. The command is sent before the value is stored, so if SendCommand throws,
        /// the stored position is left unchanged.
        /// </summary>
        public ShoulderBoxOutputSwitch ShoulderBoxOutputSwitch
        {
            set
            {
                Parameters parameters = new Parameters();

                parameters.Write((short)value);

                hardware.Communication.SendCommand((ushort)OtoAction.UserSetSBExtSwitch, ref parameters);

                shoulderBoxOutputSwitch = value;
            }
        }

        #endregion
    }
}
