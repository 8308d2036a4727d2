/*
 * Keeps a local copy of the device setup and exposes it through a string-keyed indexer whose value
 * types are listed in ValueTypes. Load fills the copy from the GetSetup binary block and the
 * GetVersions reply. Save writes the same block back with SetSetup, followed by SetVersions, so
 * values changed through the indexer reach the device only on Save. The real-time clock and
 * forced-saving flag are not cached: every get or set of DateTime and ForceSavings sends its own
 * command.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.StandardCommunication;
using System.IO;

namespace ZALNERO.Titan.Common.TitanHardware
{
    internal class HardwareSetup : IHardwareSetup,IRealTimeClock,IForcedSaving
    {
        /// <summary>
        /// Owner used for every command. Load does nothing when it is null, while Save and the
        /// clock and forced-save properties use it directly.
        /// </summary>
        private TitanHardware hardware;

        private HardwareLanguage language;
        private StartMode autoStart;
        private uint sleepModeTime;
        private UInt16 powerDownTime;
        private UInt16 powerOffTime;
        private PrinterType printer;
        private Byte[] printerMac;
        private byte altitude;

        private string MCUVersion;
        private string DSPVersion;
        private string hardwareVersion;
        private string firmwareVersion;
        private DateTime mcuFirmwareDateTime;
        private DateTime dspFirmwareDateTime;

        /// <summary>
        /// length, version, powerUpProtocol, blueToothConnection, BTBaudRate and dataFormat have no
        /// indexer key; Load reads them and Save writes them back as they were.
        /// </summary>
        private byte length;
        private byte version;
        private byte powerUpProtocol;
        private byte blueToothConnection;
        private int printerSerial;
        private int BTBaudRate;
        private byte dataFormat;

        private readonly Dictionary<string, Type> valueTypes = new Dictionary<string, Type>();

        public HardwareSetup(TitanHardware hardware)
        {
            this.hardware = hardware;

            // Strings and the MAC array get values before the dictionary is built, because
            // valueTypes calls GetType on each field and a null field would throw
            // NullReferenceException.
            MCUVersion = String.Empty;
            DSPVersion = String.Empty;
            hardwareVersion = String.Empty;
            firmwareVersion = String.Empty;
            this.printerMac = new byte[6];

            // Each type comes from the field's own value, boxed as its declared type, so these are
            // the exact types the setter's casts accept.
            valueTypes.Add("Language",language.GetType());
            valueTypes.Add("AutoStart",autoStart.GetType());
            valueTypes.Add("SleepModeTime",sleepModeTime.GetType());
            valueTypes.Add("PowerDownTime",powerDownTime.GetType());
            valueTypes.Add("PowerOffTime",powerOffTime.GetType());
            valueTypes.Add("Printer",printer.GetType());
            valueTypes.Add("PrinterMac",printerMac.GetType());
            valueTypes.Add("PrinterSerial",printerSerial.GetType());
            valueTypes.Add("Altitude",altitude.GetType());
            valueTypes.Add("MCUVersion",MCUVersion.GetType());
            valueTypes.Add("DSPVersion",DSPVersion.GetType());
            valueTypes.Add("HardwareVersion",hardwareVersion.GetType());
            valueTypes.Add("FirmwareVersion",firmwareVersion.GetType());
            // These two keys start lower-case and must be used exactly so; every key in the
            // indexer's switch is matched case-sensitively.
            valueTypes.Add("mcuFirmwareDateTime",mcuFirmwareDateTime.GetType());
            valueTypes.Add("dspFirmwareDateTime",dspFirmwareDateTime.GetType());
        }

        public IDictionary<string, Type> ValueTypes
        {
            get
            {
                return valueTypes;
            }
        }

        public object this[string name]
        {
            get 
            {
                // Unknown names throw NotSupportedException.
                switch (name)
                {
                    case "Language":
                        return language;

                    case "AutoStart":
                        return autoStart;

                    case "SleepModeTime":
                        return sleepModeTime;

                    case "PowerOffTime":
                        return powerOffTime;

                    case "PowerDownTime":
                        return powerDownTime;

                    case "Printer":
                        return printer;

                    case "PrinterMac":
                        return printerMac;

                    case "PrinterSerial":
                        return printerSerial;

                    case "Altitude":
                        return altitude;

                    case "MCUVersion":
                        return MCUVersion;

                    case "DSPVersion":
                        return DSPVersion;

                    case "HardwareVersion":
                        return hardwareVersion;

                    case "FirmwareVersion":
                        // Composed from the two version fields, e.g. MCU "3" and DSP "7" give
                        // "3.7"; the firmwareVersion field set below is not read here.
                        return MCUVersion + "." + DSPVersion;

                    case "mcuFirmwareDateTime":
                        return mcuFirmwareDateTime;

                    case "dspFirmwareDateTime":
                        return dspFirmwareDateTime;

                    default:
                        throw new NotSupportedException("The value name is not supported by IHardwareSetup");
                }
            }
            set 
            {
                // Each cast unboxes, so the value must be the exact boxed type from ValueTypes: a
                // boxed int given for SleepModeTime (uint) throws InvalidCastException. MCUVersion
                // and DSPVersion have no case here and throw NotSupportedException.
                switch (name)
                {
                    case "Language":
                        language = (HardwareLanguage)value;
                        break;

                    case "AutoStart":
                        autoStart = (StartMode)value;
                        break;

                    case "SleepModeTime":
                        sleepModeTime = (uint)value;
                        break;

                    case "PowerDownTime":
                        powerDownTime = (UInt16)value;
                        break;

                    case "PowerOffTime":
                        powerOffTime = (UInt16)value;
                        break;

                    case "Printer":
                        printer = (PrinterType)value;
                        break;

                    case "PrinterMac":
                        printerMac = (Byte[])value;
                        break;

                    case "PrinterSerial":
                        printerSerial = (int) value;
                        break;

                    case "Altitude":
                        altitude = (byte)value;
                        break;

                    case "HardwareVersion":
                        hardwareVersion = (string)value;
                        break;

                    case "FirmwareVersion":
                        firmwareVersion = (string)value;
                        break;

                    case "mcuFirmwareDateTime":
                        mcuFirmwareDateTime = (DateTime)value;
                        break;

                    case "dspFirmwareDateTime":
                        dspFirmwareDateTime = (DateTime)value;
                        break;

                    default:
                        throw new NotSupportedException("The value name is not supported by IHardwareSetup");
                }
            }
        }

        public void Load()
        {
            if (hardware != null)
            {
                Parameters parameters = new Parameters();

                // SendCommand writes the reply block into this stream, which is rewound before
                // reading so decoding starts at its first byte.
                Stream stream = new MemoryStream();
                hardware.SendCommand(Command.GetSetup, ref parameters, stream);

                stream.Position = 0;
                BinaryReader reader = new BinaryReader(stream);
                // Little-endian block layout as BinaryReader reads it: length, version, language,
                // power-up protocol (1 byte each), power-down and power-off times (2 each),
                // Bluetooth connection and altitude (1 each), printer MAC (6), printer serial and
                // baud rate (4 each), data format (1), 25 bytes in all. A shorter reply throws
                // EndOfStreamException.
                length = reader.ReadByte();
                version = reader.ReadByte();
                language = (HardwareLanguage)reader.ReadByte();
                powerUpProtocol = reader.ReadByte();
                // Read as signed and cast in the default unchecked context, so the raw 16-bit
                // pattern is kept: 0xFFFF becomes 65535.
                powerDownTime = (UInt16)reader.ReadInt16();
                powerOffTime = (UInt16)reader.ReadInt16();
                blueToothConnection = reader.ReadByte();
                altitude = reader.ReadByte();
                printerMac = reader.ReadBytes(6);
                printerSerial = reader.ReadInt32();
                BTBaudRate = reader.ReadInt32();
                dataFormat = reader.ReadByte();

                TitanHardware.SendCommand(hardware.Communication, Command.GetVersions, ref parameters);
                // Version bytes in reply order: hardware major and minor, e.g. 2 and 1 give "2.1",
                // then the MCU and DSP versions as decimal strings.
                hardwareVersion = parameters.Read<byte>().ToString() + "." + parameters.Read<byte>().ToString();
                MCUVersion = parameters.Read<byte>().ToString();
                DSPVersion = parameters.Read<byte>().ToString();
                ushort rawDate = parameters.Read<UInt16>();
                // Each firmware date is two 16-bit words, low first, joined as high << 16 plus low
                // before ReadRawDate decodes it.
                uint rawDateTime = ((uint)parameters.Read < UInt16>() << 16) + rawDate;
                try
                {
                    mcuFirmwareDateTime = TitanHardware.ReadRawDate(rawDateTime);
                }
                catch (ArgumentOutOfRangeException)
                {
                    // An out-of-range raw value leaves the default DateTime instead of failing the
                    // whole load.
                    mcuFirmwareDateTime = new DateTime();
                }

                rawDate = parameters.Read<UInt16>();
                rawDateTime = ((uint)parameters.Read<UInt16>() << 16) + rawDate;
                try
                {
                    dspFirmwareDateTime = TitanHardware.ReadRawDate(rawDateTime);
                }
                catch (ArgumentOutOfRangeException)
                {
                    dspFirmwareDateTime = new DateTime();
                }
            }
        }

        public void Save()
        {
            Parameters parameters = new Parameters();

            Stream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            // Written in exactly the order and widths that Load reads, which is why the fields
            // keep their byte, UInt16 and int types. printerMac is written as its full array, so
            // it must hold six bytes for the block to stay at 25 bytes.
            writer.Write(length);
            writer.Write(version);
            writer.Write((byte)language);
            writer.Write(powerUpProtocol);
            writer.Write(powerDownTime);
            writer.Write(powerOffTime);
            writer.Write(blueToothConnection);
            writer.Write(altitude);
            writer.Write(printerMac);
            writer.Write(printerSerial);
            writer.Write(BTBaudRate);
            writer.Write(dataFormat);
            // Rewound so SendCommand sends from the first byte; the length passed is the whole
            // block.
            stream.Position = 0;

            hardware.SendCommand(Command.SetSetup, ref parameters, stream, (int)stream.Length);

            parameters.Clear();
            // Version parameters mirror the GetVersions reply, preceded by a fixed UInt16 15 and
            // with each date written as one uint.
            parameters.Write<UInt16>(15);
            // hardwareVersion needs two numeric dot-separated parts, such as "2.1". Any other form
            // throws here, after SetSetup has already been sent.
            String[] hardwareVersionParts = hardwareVersion.Split('.');
            parameters.Write<byte>(Convert.ToByte(hardwareVersionParts[0]));
            parameters.Write<byte>(Convert.ToByte(hardwareVersionParts[1]));
            parameters.Write<byte>(Convert.ToByte(MCUVersion));
            parameters.Write<byte>(Convert.ToByte(DSPVersion));
            parameters.Write<uint>(TitanHardware.WriteRawDate(mcuFirmwareDateTime));
            parameters.Write<uint>(TitanHardware.WriteRawDate(dspFirmwareDateTime));
            TitanHardware.SendCommand(hardware.Communication, Command.SetVersions, ref parameters);
            
        }

        public DateTime DateTime
        {
            get 
            {
                Parameters parameters = new Parameters();
                TitanHardware.SendCommand(hardware.Communication, Command.GetRtcDateTime, ref parameters);
                // The clock sends six bytes: year as an offset from 2000, then month, day, hours,
                // minutes and seconds.
                int year = parameters.ReadByte() + 2000;
                int month = parameters.ReadByte();
                int day = parameters.ReadByte();
                int hours = parameters.ReadByte();
                int minutes = parameters.ReadByte();
                int seconds = parameters.ReadByte();
                try
                {
                    return new DateTime(year, month, day, hours, minutes,seconds);
                }
                catch (ArgumentOutOfRangeException)
                {
                    // Impossible fields, such as month 0, yield the default DateTime rather than
                    // an exception.
                    return new DateTime();
                }
            }
            set 
            {
                Parameters parameters = new Parameters();
                // Same six-byte order as the getter, with 2000 subtracted from the year.
                parameters.Write<byte>(value.Year - 2000);
                parameters.Write<byte>(value.Month);
                parameters.Write<byte>(value.Day);
                parameters.Write<byte>(value.Hour);
                parameters.Write<byte>(value.Minute);
                parameters.Write<byte>(value.Second);
                TitanHardware.SendCommand(hardware.Communication, Command.SetDateTime, ref parameters);
            }
        }

        public bool ForceSavings
        {
            get 
            {
                Parameters request = new Parameters();
                TitanHardware.SendCommand(hardware.Communication, Command.GetForcedSave, ref request);
                // Only a reply byte of exactly 1 counts as true.
                return request.ReadByte() == 1;
            }
            set 
            {
                // Encoded as 1 for true and 0 for false, matching the getter.
                int byteValue = (value)?1:0;
                Parameters request = new Parameters();
                request.Write<byte>(byteValue);
                TitanHardware.SendCommand(hardware.Communication, Command.SetForcedSave, ref request);
            }
        }
    }
}
