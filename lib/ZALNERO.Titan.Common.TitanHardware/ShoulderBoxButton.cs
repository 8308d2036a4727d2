using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware
{
    /// <summary>
    /// The shoulder box push button: the instrument's ShoulderBoxPushButton event carries the
    /// button's code as its first value.
    /// </summary>
    internal class ShoulderBoxButton : IShoulderBoxButton
    {
        private readonly TitanHardware hardware;

        /// <summary>
        /// Creates the button of an instrument.
        /// </summary>
        public ShoulderBoxButton(TitanHardware hardware)
        {
            this.hardware = hardware;
        }

        /// <summary>Raised when the button is pushed, with the button's code.</summary>
        public event ShoulderBoxButtonPushedDeletage ShoulderBoxButtonPushed;

        /// <summary>
        /// Listens for the button on a new connection.
        /// </summary>
        public void Connect()
        {
            hardware.SetEventReceiver(Events.ShoulderBoxPushButton, ButtonPushed);
        }

        private void ButtonPushed(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            parameters.ResetPosition();
            ShoulderBoxButtonPushed?.Invoke(parameters.ReadInt16());
        }
    }
}
