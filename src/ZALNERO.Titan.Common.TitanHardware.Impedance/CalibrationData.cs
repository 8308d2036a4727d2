/*
 * Moves calibration data between the hardware's units (mainboard, shoulder box, probe and
 * preamplifier transducer) and XML files. Each Get method builds a document rooted at
 * TitanCalibrationData and calls Read once for each unit. Read asks the unit for its block length,
 * and SaveMemoryBlock then fetches that many bytes as hex text into a Data element tagged with the
 * unit name. Each Set method loads a file and calls Write, which finds the matching Data element,
 * announces its length, streams it back through LoadMemoryBlock and restores the unit's serial
 * number. Units that IsPresent reports as absent are skipped both ways, and every Set reloads the
 * calibration setup at the end.
 */
using System;
using System.IO;
using System.Xml;
using ZALNERO.Common.CommonTools.MarshalTools;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Common.Calibration;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Common.TitanHardware.Impedance.Structures;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    internal class CalibrationData : ZALNERO.Common.GeneralHardware.Calibration.ICalibrationData
    {
        private readonly TitanHardware hardware;
        private readonly ISerialNumber serialNumber;
        private readonly IProbeShoulderBoxStatus probeShoulderBoxStatus;
        private readonly ICalibrationSetup calibrationSetup;

        public CalibrationData(TitanHardware hardware)
        {
            this.hardware = hardware;
            serialNumber = hardware.GetInterface<ISerialNumber>();
            probeShoulderBoxStatus = hardware.GetInterface<IProbeShoulderBoxStatus>();
            calibrationSetup = hardware.GetInterface<ICalibrationSetup>();
        }

        /// <summary>
        /// Saves only the mainboard block, in the same file layout as GetAllCalibrationData, so a
        /// file from either method can be loaded by the matching Set method.
        /// </summary>
        public void GetMainboardCalibrationData(string path)
        {
            XmlDocument xmlDocument = XmlHelper.CreateDocument("TitanCalibrationData");
            Read(xmlDocument, UnitType.Mainboard, Command.GetMainboardCalibrationBulkData);
            xmlDocument.Save(path);
        }

        public void GetShoulderBoxCalibrationData(string path)
        {
            XmlDocument xmlDocument = XmlHelper.CreateDocument("TitanCalibrationData");
            Read(xmlDocument, UnitType.Shoulderbox, Command.GetShoulderboxCalibrationBulkData);
            xmlDocument.Save(path);
        }

        public void GetProbeCalibrationData(string path)
        {
            XmlDocument xmlDocument = XmlHelper.CreateDocument("TitanCalibrationData");
            Read(xmlDocument, UnitType.Probe, Command.GetProbeCalibrationBulkData);
            xmlDocument.Save(path);
        }

        public void GetPreAmpTransducerCalibrationData(string path)
        {
            XmlDocument xmlDocument = XmlHelper.CreateDocument("TitanCalibrationData");
            Read(xmlDocument, UnitType.PreAmplifierTransducer, Command.GetPreAmpTransducerCalibrationBulkData);
            xmlDocument.Save(path);
        }

        /// <summary>
        /// Loads the whole file but writes only the mainboard Data element. Passing Ping as the end
        /// command means no closing command is sent. Reload afterwards makes the calibration setup
        /// pick up the new data.
        /// </summary>
        public void SetMainboardCalibrationData(string path)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            Write(doc, UnitType.Mainboard, Command.SetMainboardCalibrationBulkData, Command.Ping);
            hardware.GetInterface<ICalibrationSetup>().Reload();
        }

        /// <summary>
        /// Unlike the mainboard and the probe, the shoulder box upload is followed by an explicit
        /// EndShoulderboxBulkTransmission command.
        /// </summary>
        public void SetShoulderBoxCalibrationData(string path)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            Write(doc, UnitType.Shoulderbox, Command.SetShoulderBoxCalibrationBulkData,
                Command.EndShoulderboxBulkTransmission);
            hardware.GetInterface<ICalibrationSetup>().Reload();
        }

        public void SetProbeCalibrationData(string path)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            Write(doc, UnitType.Probe, Command.SetProbeCalibrationBulkData, Command.Ping);
            hardware.GetInterface<ICalibrationSetup>().Reload();
        }

        public void SetPreAmpTransducerCalibrationData(string path)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            Write(doc, UnitType.PreAmplifierTransducer, Command.SetPreAmpTransducerCalibrationBulkData,
                Command.EndPreAmpTransducerBulkTransmission);
            hardware.GetInterface<ICalibrationSetup>().Reload();
        }

        /// <summary>
        /// Reads all four units into one document in a fixed order. An absent unit adds no Data
        /// element, so the file can hold fewer than four.
        /// </summary>
        public void GetAllCalibrationData(string path)
        {
            XmlDocument xmlDocument = XmlHelper.CreateDocument("TitanCalibrationData");
            Read(xmlDocument, UnitType.Mainboard, Command.GetMainboardCalibrationBulkData);
            Read(xmlDocument, UnitType.Shoulderbox, Command.GetShoulderboxCalibrationBulkData);
            Read(xmlDocument, UnitType.Probe, Command.GetProbeCalibrationBulkData);
            Read(xmlDocument, UnitType.PreAmplifierTransducer, Command.GetPreAmpTransducerCalibrationBulkData);
            xmlDocument.Save(path);
        }

        /// <summary>
        /// Writes the units in the same order they are read. A unit that is absent on the hardware,
        /// or missing from the file, is skipped, and the setup is reloaded once at the end rather
        /// than after each unit.
        /// </summary>
        public void SetAllCalibrationData(string path)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            Write(doc, UnitType.Mainboard, Command.SetMainboardCalibrationBulkData, Command.Ping);
            Write(doc, UnitType.Shoulderbox, Command.SetShoulderBoxCalibrationBulkData,
                Command.EndShoulderboxBulkTransmission);
            Write(doc, UnitType.Probe, Command.SetProbeCalibrationBulkData, Command.Ping);
            Write(doc, UnitType.PreAmplifierTransducer, Command.SetPreAmpTransducerCalibrationBulkData,
                Command.EndPreAmpTransducerBulkTransmission);
            hardware.GetInterface<ICalibrationSetup>().Reload();
        }

        /// <summary>
        /// Fetches length bytes with GetMemoryBlock into a memory stream and stores them as hex
        /// text. The DataType attribute is what Write later uses to find this element.
        /// </summary>
        private void SaveMemoryBlock(int length, XmlElement xmlData, string dataType)
        {
            xmlData.AddAttribute("DataType", dataType);
            MemoryStream data = new MemoryStream();
            Parameters parameters = new Parameters();
            parameters.Write(length);
            hardware.Communication.SendCommand((ushort)Command.GetMemoryBlock, ref parameters, data);
            // GetBuffer returns the stream's backing array, which can be longer than the bytes
            // written, so length is passed along with it.
            xmlData.InnerText = data.GetBuffer().ToStringFromHexBinary(length);
            xmlData.AddAttribute("Length", data.Length.ToString());
            data.Close();
        }

        /// <summary>
        /// Decodes the element's hex text and sends it with SetMemoryBlock in chunks of at most
        /// 4096 bytes, each prefixed by its size. For example, 10000 bytes go as 4096, 4096 and
        /// 1808. Because the loop is do-while, an empty element still produces one SetMemoryBlock
        /// call with size 0.
        /// </summary>
        private void LoadMemoryBlock(XmlElement xmlData)
        {
            MemoryStream data = new MemoryStream(xmlData.ToHexBinary());
            int remainLength = (int)data.Length;
            Parameters parameters = new Parameters();
            do
            {
                int size;
                if (remainLength > 4096)
                    size = 4096;
                else
                    size = remainLength;
                // The same Parameters object is reused for every chunk, so the previous size must
                // be cleared first.
                parameters.Clear();
                parameters.Write((short)size);
                hardware.Communication.SendCommand((ushort)Command.SetMemoryBlock, ref parameters, data, size);
                remainLength -= size;
            } while (remainLength > 0);
            data.Close();
        }

        /// <summary>
        /// Uploads one unit's block: the set command announces the total length, LoadMemoryBlock
        /// sends the bytes, and endCommand follows unless it is Ping, which here stands for no
        /// closing command. Returns without sending anything if the unit is absent or the file has
        /// no Data element for it.
        /// </summary>
        private void Write(XmlDocument xmlDocument, UnitType unitType, Command command, Command endCommand)
        {
            if (!IsPresent(unitType))
                return;
            // Read before the upload and written back at the end, so the unit keeps the serial
            // number it had before the upload.
            var serial = serialNumber.GetSerialNumber(unitType);
            // Matches the DataType attribute that SaveMemoryBlock wrote from UnitType.ToString(),
            // e.g. Data[@DataType='Probe'].
            XmlElement dataElement = (XmlElement)xmlDocument.DocumentElement.SelectSingleNode(string.Format("Data[@DataType='{0}']", unitType));
            if (dataElement == null)
                return;
            int length = Convert.ToInt32(dataElement.GetAttribute("Length"));
            Parameters parameters = new Parameters();
            parameters.Write((ushort)length);
            hardware.Communication.SendCommand((ushort)command, ref parameters);
            LoadMemoryBlock(dataElement);
            if (endCommand != Command.Ping)
            {
                parameters.Clear();
                hardware.Communication.SendCommand((ushort)endCommand, ref parameters);
            }
            serialNumber.SetSerialNumber(unitType, serial);
        }

        /// <summary>
        /// The get command's reply carries the block length as a short. SaveMemoryBlock then
        /// requests that many bytes in one GetMemoryBlock call and fills a newly appended Data
        /// element.
        /// </summary>
        private void Read(XmlDocument xmlDocument, UnitType unitType, Command command)
        {
            if (!IsPresent(unitType))
                return;
            Parameters parameters = new Parameters();
            hardware.Communication.SendCommand((ushort)command, ref parameters);
            XmlElement dataElement = xmlDocument.DocumentElement.AddElement("Data");
            SaveMemoryBlock(parameters.Read<short>(), dataElement, unitType.ToString());
        }

        /// <summary>
        /// The mainboard is always treated as present. The probe follows ProbeStatusOn, the
        /// shoulder box needs a head other than NoHead, and the preamplifier transducer needs a
        /// cable type that is neither None nor Unknown. Any other unit type throws
        /// ArgumentException, which aborts the whole Get or Set call.
        /// </summary>
        private bool IsPresent(UnitType unitType)
        {
            switch (unitType)
            {
                case UnitType.Probe:
                    return probeShoulderBoxStatus.ProbeStatusOn;
                case UnitType.Shoulderbox:
                    return probeShoulderBoxStatus.ShoulderBoxStatus != TestHeadFlags.NoHead;
                case UnitType.Mainboard:
                    return true;
                case UnitType.PreAmplifierTransducer:
                    return (calibrationSetup.CableType != CableType.None && calibrationSetup.CableType != CableType.Unknown);
                default:
                    throw new ArgumentException();
            }
        }
    }
}
