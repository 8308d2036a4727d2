using System;
using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Auxiliary
{
    #region class SerialNumber

    /// <summary>
    /// Интерфейс доступа к серийному номеру прибора
    /// </summary>
    internal class SerialNumber : ISerialNumber
    {
        #region constructor

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="hardware">аппаратные средства</param>
        public SerialNumber(IHardware hardware)
        {
            this.hardware = hardware;
        }

        #endregion

        #region ISerialNumber Members

        /// <summary>
        /// получение серийного номера
        /// </summary>
        /// <param name="unitType">тип узла</param>
        /// <returns>серийный номер</returns>
        public string GetSerialNumber(UnitType unitType)
        {
            Parameters parameters = new Parameters();
            // One read returns every unit's serial number in a single reply; the position below
            // selects which 32-bit field to read.
            hardware.Communication.SendCommand(GetDeviceIdCommand, ref parameters);
            // Unit types not listed here, including Titan, leave the position where it is, so the
            // read starts from the current position of the reply.
            switch (unitType)
            {
                case UnitType.SC:
                    parameters.Position = 4;
                    break;

                case UnitType.Messager:
                    parameters.Position = 8;
                    break;

                case UnitType.Interchanger:
                    parameters.Position = 12;
                    break;
            }

            // The value is read as a signed 32-bit integer, so the text can be negative.
            return parameters.ReadInt32().ToString();
        }

        /// <summary>
        /// установка серийного номера
        /// </summary>
        /// <param name="unitType">тип узла</param>
        /// <param name="serialNumber">серийный номер</param>
        public void SetSerialNumber(UnitType unitType, string serialNumber)
        {
            Parameters parameters = new Parameters();

            // Convert.ToInt32 throws on text that is not a 32-bit integer; a null string becomes
            // 0.
            parameters.Write(Convert.ToInt32(serialNumber));
            parameters.Write((short)unitType);

            hardware.Communication.SendCommand(SetDeviceIdCommand, ref parameters);
        }

        /// <summary>
        /// получение списка узлов, для которых поддерживается установка серийного номера
        /// </summary>
        public IEnumerable<UnitType> GetUnitList()
        {
            yield return UnitType.Titan;
            yield return UnitType.SC;
            yield return UnitType.Messager;
            yield return UnitType.Interchanger;
        }

        /// <summary>
        /// генерация серийного номера
        /// </summary>
        /// <returns>новый серийный номер</returns>
        public string GenerateSerialNumber()
        {
            // The current date is packed to a raw value and then hashed; the hash of a uint is
            // that uint's bits, so the result is the packed date value itself.
            uint serial = TitanHardware.WriteRawDate(DateTime.Now);
            serial = (uint)serial.GetHashCode();

            return serial.ToString();
        }

        #endregion

        #region private members

        /// <summary>
        /// команда установки серийного номера
        /// </summary>
        private const ushort SetDeviceIdCommand = 2000;

        /// <summary>
        /// команда чтения серийных номеров
        /// </summary>
        private const ushort GetDeviceIdCommand = 2002;

        /// <summary>
        /// аппаратные средства
        /// </summary>
        private IHardware hardware;

        #endregion
    }

    #endregion
}
