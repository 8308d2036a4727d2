using ZALNERO.Common.GeneralHardware;

namespace ZALNERO.DPOAE.DPTestLogic
{
    /// <summary>
    /// The instrument the DPOAE module measures with, shared by its logic, and the notice that
    /// the instrument's connection was lost.
    /// </summary>
    public class HardwareConnection
    {
        private static HardwareConnection instance;

        private IGeneralHardware generalHardware;

        private HardwareConnection()
        {
        }

        /// <summary>
        /// The instrument's connection was lost.
        /// </summary>
        public event HardwareDisconnected Disconnected;

        public static HardwareConnection Instance()
        {
            return instance ?? (instance = new HardwareConnection());
        }

        /// <summary>
        /// The instrument; a new one is watched for a lost connection.
        /// </summary>
        public IGeneralHardware GeneralHardware
        {
            get => generalHardware;
            set
            {
                if (ReferenceEquals(generalHardware, value))
                {
                    return;
                }

                if (generalHardware != null)
                {
                    generalHardware.ConnectionLost -= OnConnectionLost;
                }

                generalHardware = value;
                if (generalHardware != null)
                {
                    generalHardware.ConnectionLost += OnConnectionLost;
                }
            }
        }

        public bool HasGeneralHardware => generalHardware != null;

        /// <summary>
        /// Whether there is an instrument and it is connected.
        /// </summary>
        public bool Connected => generalHardware != null && generalHardware.Connected;

        private void OnConnectionLost()
        {
            Disconnected?.Invoke();
        }
    }
}
