using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.HardwareTools.AccessoryHardware;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Auxiliary
{
    #region class DratelioLedGroup

    /// <summary>
    /// группа LEDов прибора ТимпанМай
    /// </summary>
    internal class DratelioLedGroup : ILedGroup
    {
        #region constructor

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="hardware">аппаратные средства</param>
        public DratelioLedGroup(IHardware hardware)
        {
            this.hardware = hardware;
        }

        #endregion

        #region ILedGroup Members

        /// <summary>
        /// количество светодиодов
        /// </summary>
        public int DiodeCount
        {
            // Fixed at three, matching the three bits that BitPattern reads; bits above 0x04 are
            // ignored.
            get { return 3; }
        }

        /// <summary>
        /// установка состояния светодиодов
        /// </summary>
        public int BitPattern
        {
            set
            {
                // Each call sends one command per diode, three in all, and every diode is set
                // explicitly so a cleared bit turns its light off. Bit 0 drives diode 1, so a
                // pattern of 5 (binary 101) lights diodes 1 and 3 and turns off 2.
                if ((value & 0x01) == 0x01)
                    SetDiode(LedState.On, 1);
                else
                    SetDiode(LedState.Off, 1);

                if ((value & 0x02) == 0x02)
                    SetDiode(LedState.On, 2);
                else
                    SetDiode(LedState.Off, 2);

                if ((value & 0x04) == 0x04)
                    SetDiode(LedState.On, 3);
                else
                    SetDiode(LedState.Off, 3);
            }
        }
        
        #endregion

        #region private members

        /// <summary>
        /// команда установки состояния светодиода
        /// </summary>
        private const ushort SetLightCommand = 1865;

        /// <summary>
        /// аппаратная поддержка
        /// </summary>
        private IHardware hardware;

        /// <summary>
        /// состояние светодиода
        /// </summary>
        private enum LedState
        {
            /// <summary>
            /// светодиод выключен
            /// </summary>
            Off = 0,
            /// <summary>
            /// светодиод включен
            /// </summary>
            On = 1
        }

        /// <summary>
        /// установка состояния светодиода
        /// </summary>
        /// <param name="ledState">состояние светодиода</param>
        /// <param name="ledNumber">номер светодиода</param>
        private void SetDiode(LedState ledState, int ledNumber)
        {
            // The payload is two shorts, the state first and then the 1-based diode number; the
            // state values 0 and 1 are what the enum casts to.
            Parameters parameters = new Parameters();
            parameters.Write((short)ledState);
            parameters.Write((short)ledNumber);

            hardware.Communication.SendCommand(SetLightCommand, ref parameters);
        }

        #endregion
    }

    #endregion
}
