/*
 * Reads the device's version numbers once, when the hardware connects, and then serves them from
 * cached fields. Connect sends one version query and splits the reply into hardware, MCU and DSP
 * parts, then builds a combined firmware version from them. The version properties and
 * ReadAdditionalVersion only return these stored values, so they stay null until Connect has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware.Auxiliary.Interchanger;

namespace ZALNERO.Titan.Common.TitanHardware.Auxiliary
{
    #region class VersionInfo

    /// <summary>
    /// предоставляет информацию о версиях
    /// </summary>
    internal class VersionInfo : IVersionInfo, IHardwareUser
    {
        #region IVersionInfo Members

        /// <summary>
        /// версия аппаратных средств
        /// </summary>
        public Version HardwareVersion
        {
            get { return this.hardwareVersion; }
        }

        /// <summary>
        /// версия прошивки
        /// </summary>
        public Version FirmwareVersion
        {
            get { return this.firmwareVersion; }
        }

        /// <summary>
        /// список дополнительных версий
        /// </summary>
        public IEnumerable<string> AdditionalVersions
        {
            // These four names are exactly the cases that ReadAdditionalVersion accepts, so the
            // two lists must change together.
            get
            {
                yield return "Hardware";
                yield return "Firmware";
                yield return "MCU";
                yield return "DSP";
            }
        }

        /// <summary>
        /// считывание дополнительных версий
        /// </summary>
        /// <param name="name">название дополнительной версии</param>
        /// <returns>версия</returns>
        public Version ReadAdditionalVersion(string name)
        {
            // Any other name, null included, falls to the default case and returns null.
            switch (name)
            {
                case "Hardware":
                    return hardwareVersion;

                case "Firmware":
                    return firmwareVersion;

                case "MCU":
                    return mcuVersion;

                case "DSP":
                    return dspVersion;

                default:
                    return null;
            }
        }

        #endregion

        #region IHardwareUser Members

        public void Connect(TitanHardware hardware)
        {
            Parameters parameters = new Parameters();
            // The reply is parsed in a fixed field order: hardware major and minor as bytes, MCU
            // major and DSP major as bytes, then MCU minor, MCU revision, DSP minor and DSP
            // revision as ushorts. Changing the order of the reads would misparse every later
            // field.
            hardware.SendCommand(Command.GetVersions, ref parameters, false);

            byte hardwareMajor = parameters.Read<byte>();
            byte hardwareMinor = parameters.Read<byte>();
            hardwareVersion = new Version(hardwareMajor, hardwareMinor);

            byte mcuMajor = parameters.Read<byte>();
            byte dspMajor = parameters.Read<byte>();
            ushort mcuMinor = parameters.Read<ushort>();
            ushort mcuRevision = parameters.Read<ushort>();
            ushort dspMinor = parameters.Read<ushort>();
            ushort dspRevision = parameters.Read<ushort>();

            // For example, hardware major 2, MCU major 3, DSP major 1, MCU minor 5 and DSP minor 7
            // give firmware 2.3.1.7. The hardware minor does not appear in any of these three
            // versions.
            firmwareVersion = new Version(hardwareMajor, mcuMajor, dspMajor, Math.Max(mcuMinor, dspMinor));
            mcuVersion = new Version(hardwareMajor, mcuMajor, mcuMinor, mcuRevision);
            dspVersion = new Version(hardwareMajor, dspMajor, dspMinor, dspRevision);
        }

        /// <summary>
        /// The cached versions are not cleared, so they keep the values from the last connection.
        /// </summary>
        public void Disconnect(TitanHardware hardware)
        {
        }

        #endregion

        #region private members

        /// <summary>
        /// версия аппаратных средств
        /// </summary>
        private Version hardwareVersion;

        /// <summary>
        /// версия прошивки
        /// </summary>
        private Version firmwareVersion;

        /// <summary>
        /// These are only reachable through ReadAdditionalVersion, as "MCU" and "DSP".
        /// </summary>
        private Version mcuVersion;
        private Version dspVersion;

        #endregion
    }

    #endregion
}
