using System.IO;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware
{
    /// <summary>
    /// The keys of the hand-held unit. The instrument's KeyPressed event carries the key code and
    /// whether the key went up: key 1 is F3, key 2 the left ear key, key 3 the right ear key. The
    /// F3 text is sent with the SetFKeyText command.
    /// </summary>
    internal class TitanButtons : ITitanButtons
    {
        private const short KeyF3 = 1;
        private const short KeyLeftEar = 2;
        private const short KeyRightEar = 3;

        private readonly TitanHardware hardware;
        private TitanF3Text f3Text = TitanF3Text.Empty;

        /// <summary>
        /// Creates the keys of an instrument.
        /// </summary>
        public TitanButtons(TitanHardware hardware)
        {
            this.hardware = hardware;
        }

        /// <summary>Raised when an ear key selects another ear.</summary>
        public event TitanButtonEarChangedDelegate TitanButtonEarChanged;

        /// <summary>Raised when the F3 key goes down or up, with the text it showed.</summary>
        public event TitanF3ButtonPushedDelegate TitanF3ButtonPushed;

        /// <summary>
        /// Sets the text the F3 key shows; it is sent at once when an instrument is connected.
        /// </summary>
        public TitanF3Text F3Text
        {
            set
            {
                f3Text = value;
                if (hardware.Connected)
                {
                    var parameters = new Parameters();
                    parameters.Write((short)value);
                    hardware.SendCommand(Command.SetFKeyText, ref parameters);
                }
            }
        }

        /// <summary>
        /// Listens for the keys on a new connection.
        /// </summary>
        public void Connect()
        {
            hardware.SetEventReceiver(Events.KeyPressed, KeyPressed);
        }

        private void KeyPressed(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            parameters.ResetPosition();
            short key = parameters.ReadInt16();
            bool up = parameters.ReadInt16() != 0;
            switch (key)
            {
                case KeyF3:
                    TitanF3ButtonPushed?.Invoke(f3Text, up);
                    break;
                case KeyLeftEar:
                    if (!up)
                    {
                        TitanButtonEarChanged?.Invoke(Ear.Left);
                    }

                    break;
                case KeyRightEar:
                    if (!up)
                    {
                        TitanButtonEarChanged?.Invoke(Ear.Right);
                    }

                    break;
            }
        }
    }
}
