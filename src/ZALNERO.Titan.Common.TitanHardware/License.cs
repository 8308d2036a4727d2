/*
 * Answers license queries and reads, writes or wipes license keys on the hardware by sending
 * commands over the communication link; a simulated link gets fixed answers instead. IsLicensed
 * sends an enterprise or a standard query, and only the standard one stores its module in
 * lastModule. SetLicenseKey and GetLicenseKey act on that stored module, so a module must be
 * queried first for them to target it. IsLicensedGeneral maps the platform-neutral enum onto the
 * hardware enum by name before querying.
 */
using System;
using System.Globalization;
using ZALNERO.Common.License.Enumerators;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.StandardCommunication.Tools;

#nullable enable
namespace ZALNERO.Titan.Common.TitanHardware
{
    internal class License : ZALNERO.Common.License.ILicense
    {
        const int TotalLicenseSize = 64 * 3;

        private readonly IStandardCommunication communication;
        private const int StartAddress = 128;
        /// <summary>
        /// Module from the last standard IsLicensed query; while it is still Unknown, an empty key
        /// passed to SetLicenseKey wipes every license instead of writing one.
        /// </summary>
        private ZALNERO.Common.License.Enumerators.Types lastModule = ZALNERO.Common.License.Enumerators.Types.Unknown;

        public License(IStandardCommunication communication)
        {
            this.communication = communication;
        }

        /// <summary>
        /// A simulated link always reports licensed; otherwise the reply's first Int16 must equal
        /// 1.
        /// </summary>
        public bool IsLicensed(ZALNERO.Common.License.Enumerators.Types module, ZALNERO.Common.License.Enumerators.Types features)
        {
            if (communication is SimulatedCommunication)
            {
                return true;
            }

            // Feature values from TitanUSB through TitanUSB_F use the enterprise command, which
            // takes features before module, the reverse of the standard command's order.
            if (features >= ZALNERO.Common.License.Enumerators.Types.TitanUSB && features <= ZALNERO.Common.License.Enumerators.Types.TitanUSB_F)
            {
                //get enterprise license (9.2+)
                var paras = new ZALNERO.Common.StandardCommunication.Parameters();
                paras.Write<ushort>((int)features);
                paras.Write<ushort>((int)module);
                communication.SendCommand((ushort)Command.LicenseGetEnterprise, ref paras);
                return paras.ReadInt16() == 1;
            }
            else
            {
                //get license (all versions)
                lastModule = module;
                // Only this branch updates lastModule; enterprise queries leave it unchanged.
                var paras = new ZALNERO.Common.StandardCommunication.Parameters();
                paras.Write<ushort>((int)module);
                paras.Write<ushort>((int)features);
                communication.SendCommand((ushort)Command.LicenseGet, ref paras);
                return paras.ReadInt16() == 1;
            }
        }

        public bool SetLicenseKey(string licenseKey)
        {
            if (communication is SimulatedCommunication)
            {
                return true;
            }

            Parameters parameters;

            //test if we should delete all licenses
            if (string.IsNullOrEmpty(licenseKey) && lastModule == ZALNERO.Common.License.Enumerators.Types.Unknown)
            {
                // An empty or null key before any standard query clears the whole license area
                // rather than one module.
                this.ClearAllLicenses();
                return true;
            }

            //write new license (all versions)
            var licenseStream = new System.IO.MemoryStream(32);
            // The key is sent as exactly 32 ASCII bytes. A null key becomes empty, a
            // three-character key is followed by 29 zero bytes, and SetLength cuts a 40-character
            // key to its first 32 bytes; Position is rewound so the send starts at byte 0.
            byte[] licenseBuffer = System.Text.Encoding.ASCII.GetBytes(licenseKey ?? "");
            licenseStream.Write(licenseBuffer, 0, licenseBuffer.Length);
            licenseStream.SetLength(32);
            licenseStream.Position = 0;

            parameters = new Parameters();
            parameters.Write<ushort>((int)lastModule);
            communication.SendCommand((ushort)Command.LicenseSet, ref parameters, licenseStream, 32);
            return parameters.ReadInt16() == 1;
        }

        private void ClearAllLicenses()
        {
            Parameters parameters;

            parameters = new Parameters();

            //select memory bank
            parameters.Write<ushort>((ushort)1);
            // The selected range runs from address 128 to 128 + 192 - 1 = 319, covering the full
            // license area.
            parameters.Write<int>(StartAddress);
            parameters.Write<int>(StartAddress + TotalLicenseSize - 1);
            communication.SendCommand((ushort)Command.ReadCPUorDSPdata, ref parameters);

            //set zeros
            parameters.Clear();
            // The three commands run in this order: select the range, send 192 zero bytes, then
            // write the bank; Clear empties the parameter block between them.
            ZALNERO.Common.CommunicationTools.Extentions.CommunicationExtentions.SendCommandSetData(communication, Command.WriteCPUorDSPdata, new byte[TotalLicenseSize], parameters);


            //write memory bank
            parameters.Clear();
            communication.SendCommand((ushort)Command.WriteCPUorDSPdataData, ref parameters);
        }

        public string GetLicenseKey()
        {
            if (communication is SimulatedCommunication)
            {
                return "";
            }

            using (var licenseResponseStream = new System.IO.MemoryStream(32))
            {
                var paras = new ZALNERO.Common.StandardCommunication.Parameters();
                paras.Write<ushort>((int)lastModule);
                communication.SendCommand((ushort)Command.LicenseReadKey, ref paras, licenseResponseStream);

                // GetBuffer returns the stream's whole internal array rather than just the written
                // length, so unfilled bytes come back as NUL characters in the string.
                return System.Text.Encoding.ASCII.GetString(licenseResponseStream.GetBuffer());
            }
        }

        /// <inheritdoc />
        public bool IsLicensedGeneral(ZALNERO.Common.License.Enumerators.GeneralTypes module, ZALNERO.Common.License.Enumerators.GeneralTypes features)
        {
            return IsLicensed(ConvertLicense(module), ConvertLicense(features));
        }

        /// <summary>
        /// Base Titan types map to the enum's default value. Others match a Types name after
        /// "Titan" is removed, compared case-insensitively under the invariant culture, so a
        /// general value named USB would map to TitanUSB; the first match in name order wins, and
        /// no match gives Unknown.
        /// </summary>
        private static ZALNERO.Common.License.Enumerators.Types ConvertLicense(ZALNERO.Common.License.Enumerators.GeneralTypes generalType)
        {
            switch (generalType)
            {
                case ZALNERO.Common.License.Enumerators.GeneralTypes.Titan:
                case ZALNERO.Common.License.Enumerators.GeneralTypes.TitanAudiometry:
                case ZALNERO.Common.License.Enumerators.GeneralTypes.TitanImpedance:
                    // in Titan, base licenses are always enabled as there are no demo modes
                    return default(ZALNERO.Common.License.Enumerators.Types);

                default:
                    {
                        foreach (var name in Enum.GetNames(typeof(ZALNERO.Common.License.Enumerators.Types)))
                        {
                            if (name.Replace("Titan", "").ToLower(CultureInfo.InvariantCulture) == generalType.ToString().ToLower(CultureInfo.InvariantCulture))
                            {
                                var type = (ZALNERO.Common.License.Enumerators.Types)Enum.Parse(typeof(ZALNERO.Common.License.Enumerators.Types), name);
                                return type;
                            }
                        }
                        return ZALNERO.Common.License.Enumerators.Types.Unknown;
                    }
            }
        }

    }
}
