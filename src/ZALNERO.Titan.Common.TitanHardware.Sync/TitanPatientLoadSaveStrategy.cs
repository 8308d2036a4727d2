/*
 * Reads and writes patient records and their session indexes in numbered files of an IFileStorage.
 * File 1 is the patient index, made of 96-byte records: a 64-byte UTF-16 name, the patient file
 * number, the session file number, a 16-byte GUID and two reserved values. Each patient file holds
 * a versioned binary record, and each session file holds 16-byte entries naming the date, right,
 * left and protocol files of one combined session. SavePatient must run before SaveList so that
 * each patient has metadata and a file number. LoadSessionList fills PatientMetaData.SessionInfo,
 * which RemoveCombinedSessions later edits and writes back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.IoTools;
using ZALNERO.Common.XmlTools;
using System.Xml;
using Syrora.Compress;
using ZALNERO.Common.GeneralHardware.Interfaces;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    internal class TitanPatientLoadSaveStrategy : IPatientLoadSaveStrategy
    {
        /// <summary>
        /// Highest patient and protocol file version this reader accepts; SavePatient writes it as
        /// the first ushort of each patient file.
        /// </summary>
        private const ushort ClientStructureVersionNumber = 2;
        /// <summary>
        /// Written as a marker byte before the birth date; LoadPatient reads the day, month and
        /// year only when that byte equals this value.
        /// </summary>
        public const ushort DataStructureVersionNumber = 4;

        private readonly IFileStorage fileStorage;
        /// <summary>
        /// Zero-length stream written to file 3 to empty it once the files it lists have been
        /// deleted.
        /// </summary>
        private readonly MemoryStream emptyStream = new MemoryStream();

        public TitanPatientLoadSaveStrategy(IFileStorage fileStorage)
        {
            this.fileStorage = fileStorage;
        }

        #region IPatientLoadSaveStrategy - main
        /// <summary>
        /// Builds the patient list from the index in file 1, keeping the first entry for each
        /// nonzero patient file number. For example, entries with file numbers 5, 0, 5 and 7 give
        /// two patients, for files 5 and 7; the zero entry and the second 5 are dropped.
        /// </summary>
        public IEnumerable<SyncPatient> LoadList()
        {
            // Used as a set of patient file numbers already taken; only the keys matter.
            Dictionary<int, int> fileNumberCheck = new Dictionary<int, int>();
            List<SyncPatient> result = new List<SyncPatient>();

            foreach (var entry in LoadPatientEntries())
            {
                string name = entry.Name;
                PatientMetaData patientMetaData = new PatientMetaData();
                patientMetaData.PatientFileNumber = entry.PatientFileNumber;
                patientMetaData.SessionFileNumber = entry.SessionFileNumber;
                Guid guid = entry.Guid;
                if ((patientMetaData.PatientFileNumber != 0) && !fileNumberCheck.ContainsKey(patientMetaData.PatientFileNumber))
                {
                    fileNumberCheck.Add(patientMetaData.PatientFileNumber, 0);
                    SyncPatient patient = new SyncPatient(this, guid, name, patientMetaData);
                    result.Add(patient);
                }
            }
            return result;
        }
        /// <summary>
        /// Writes the patient index into file 1 as 96-byte records in the order given, skipping
        /// patients whose file number is still 0. A patient without metadata throws before file 1
        /// is touched, because its file number only exists after SavePatient.
        /// </summary>
        public void SaveList(IEnumerable<SyncPatient> patients)
        {
            Stream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            foreach (SyncPatient patient in patients)
            {
                if (patient.MetaData == null)
                {
                    throw new Exception("Client file must be written before index file.");
                }
                PatientMetaData metaData = (PatientMetaData)patient.MetaData;
                if (metaData.PatientFileNumber == 0)
                {
                    continue;
                }

                // The name field is fixed at 64 bytes of UTF-16, so at most 32 characters fit:
                // longer names are cut to the first 64 bytes and shorter ones are zero-padded. For
                // example, a 10-character name gives 20 bytes followed by 44 zero bytes.
                byte[] nameAsBytes = Encoding.Unicode.GetBytes(patient.ToString());
                int length = nameAsBytes.Length;
                if (length >= 64)
                {
                    writer.Write(nameAsBytes, 0, 64);
                }
                else
                {
                    writer.Write(nameAsBytes);
                    length = 64 - nameAsBytes.Length;
                    writer.Write(new byte[length]);
                }
                // The remaining fields follow the name in the order LoadPatientEntries reads them
                // back.
                writer.Write(metaData.PatientFileNumber);
                writer.Write(metaData.SessionFileNumber);
                writer.Write(patient.UniqueId.ToByteArray());
                writer.Write(metaData.Reserved1);
                writer.Write(metaData.Reserved2);
            }
            writer.Flush();
            // Rewind so WriteFile reads the index from its start.
            stream.Position = 0;
            fileStorage.WriteFile(stream, 1, FileType.Data);

            // An empty patient list triggers a cleanup of file 3, whose 96-byte records use the
            // protocol index layout that RemoveCombinedProtocols appends; the int after each
            // 64-byte name is a file number to delete.
            if (stream.Length == 0)
            {
                stream = fileStorage.ReadFile(3);
                BinaryReader reader = new BinaryReader(stream);
                while (stream.Position < stream.Length)
                {
                    // A trailing fragment shorter than one record is ignored.
                    if (stream.Length - stream.Position < 96)
                    {
                        break;
                    }
                    byte[] nameAsBytes = reader.ReadBytes(64);
                    int fileNumber = reader.ReadInt32();
                    fileStorage.DeleteFile(fileNumber);
                    // Skips the 28 metadata bytes that finish the 96-byte record.
                    reader.ReadBytes(28);
                }
                // Empties file 3 so the same files are not deleted again.
                fileStorage.WriteFile(emptyStream, 3, FileType.Data);
            }
        }
        /// <summary>
        /// Fills a patient from its binary file: a version ushort, a 16-byte GUID, then id, first
        /// name and last name as length-prefixed UTF-16 strings, then a marker byte and, when it
        /// matches, the birth date. Patients that are not on the hardware are left untouched.
        /// </summary>
        public void LoadPatient(SyncPatient patient)
        {
            if (!patient.OnHardware)
            {
                return;
            }
            PatientMetaData metaData = (PatientMetaData)patient.MetaData;
            // An on-hardware patient with file number 0 has no file to read.
            if (metaData.PatientFileNumber == 0)
            {
                throw new Exception("Client file not found.");
            }
            Stream stream = fileStorage.ReadFile(metaData.PatientFileNumber);
            BinaryReader reader = new BinaryReader(stream, Encoding.Unicode);
            ushort version = reader.ReadUInt16();
            // Older versions are read with the same layout; only newer ones are rejected.
            if (version > ClientStructureVersionNumber)
            {
                throw new NotSupportedException("Version not supported");
            }
            Guid guid = new Guid(reader.ReadBytes(16));
            string id = reader.ReadString();
            string firstName = reader.ReadString();
            string lastName = reader.ReadString();
            DateTime birthdate;
            // Any marker other than DataStructureVersionNumber means there is no usable date, so
            // the birth date falls back to today.
            if (reader.ReadByte() == DataStructureVersionNumber)
            {
                int day = reader.ReadByte();
                int month = reader.ReadByte();
                int year = reader.ReadUInt16();
                // A year of 0xffff is read as no date and gives today.
                if (year == 0xffff)
                {
                    birthdate = DateTime.Today;
                }
                else
                {
                    // A day or month out of range, such as day 31 in month 2, makes the DateTime
                    // constructor throw; the date then falls back to today instead of failing the
                    // load.
                    try
                    {
                        birthdate = new DateTime(year, month, day);
                    }
                    catch (Exception)
                    {
                        birthdate = DateTime.Today;
                    }
                }
            }
            else
            {
                birthdate = DateTime.Today;
            }

            // Only these fields are stored on the device; the three empty strings fill parameters
            // this format does not keep.
            patient.LoadDataFromHardware(guid, firstName, lastName, "", "", birthdate, "", id);
        }
        /// <summary>
        /// Serializes the patient in the layout LoadPatient reads and writes it to the patient's
        /// file, then stores the file number that WriteFile returns in the metadata. Sets
        /// listChanged when the patient had no file yet, so the caller knows the index in file 1
        /// must be saved again.
        /// </summary>
        public void SavePatient(SyncPatient patient, ref bool listChanged)
        {
            MemoryStream stream = new MemoryStream();

            BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode);
            writer.Write(ClientStructureVersionNumber);
            writer.Write(patient.UniqueId.ToByteArray());
            writer.Write(patient.Id);
            // First and last names are cut to 24 characters; the id is written as it is.
            writer.Write(GetShortText(patient.FirstName));
            writer.Write(GetShortText(patient.LastName));
            writer.Write((byte)DataStructureVersionNumber);

            // The day and month take one byte each and the year takes two, matching the reads in
            // LoadPatient.
            writer.Write((byte)patient.BirthDate.Day);
            writer.Write((byte)patient.BirthDate.Month);
            writer.Write((UInt16)patient.BirthDate.Year);
            // Three trailing empty strings that LoadPatient does not read.
            writer.Write("");
            writer.Write("");
            writer.Write("");
            writer.Flush();
            stream.Position = 0;
            PatientMetaData metaData = (PatientMetaData)patient.MetaData;
            // A file number of -1 is handled like 0: both mean the patient has no file yet, and
            // WriteFile is given 0.
            if (metaData.PatientFileNumber == (-1))
            {
                metaData.PatientFileNumber = 0;
            }
            if (metaData.PatientFileNumber == 0)
            {
                listChanged = true;
            }
            // WriteFile returns the number of the file it wrote; for a new patient this is the
            // number SaveList later puts in the index.
            metaData.PatientFileNumber = fileStorage.WriteFile(stream, metaData.PatientFileNumber,
                FileType.Patient);
        }
        /// <summary>
        /// Deletes the patient file, the data files and session entries of every combined session,
        /// and finally the directory numbered like the patient file. A patient with file number 0
        /// has nothing stored and is skipped.
        /// </summary>
        public void RemovePatient(SyncPatient patient)
        {
            PatientMetaData metaData = (PatientMetaData)patient.MetaData;
            if (metaData.PatientFileNumber == 0)
            {
                return;
            }
            fileStorage.DeleteFile(metaData.PatientFileNumber);
            // The sessions are copied first, so RemoveCombinedSessions works on a fixed snapshot
            // while it removes sessions from the patient.
            List<ICombinedSession> combinedSessions = new List<ICombinedSession>(patient.CombinedSessions);
            RemoveCombinedSessions(patient, combinedSessions);
            fileStorage.DeleteDirectory(metaData.PatientFileNumber);
        }

        #endregion

        #region IPatientLoadSaveStrategy - session data
        public IEnumerable<SyncCombinedSession> LoadData()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        /// <summary>
        /// Lazily reads the patient's session index and yields one combined session per entry; a
        /// session file number of 0 gives an empty sequence. Each entry read is also appended to
        /// metaData.SessionInfo as date, right, left and protocol numbers, the array layout
        /// RemoveCombinedSessions relies on, so every enumeration appends the entries again.
        /// </summary>
        public IEnumerable<SyncCombinedSession> LoadSessionList(SyncPatient patient)
        {
            PatientMetaData metaData = (PatientMetaData)patient.MetaData;
            int sessionFileNumber = metaData.SessionFileNumber;
            if (sessionFileNumber == 0)
            {
                yield break;
            }
            foreach (var entry in LoadSessionEntries(sessionFileNumber))
            {
                uint rawCreateDate = entry.RawCreateDate;
                int rightFileNumber = entry.RightFileNumber;
                int leftFileNumber = entry.LeftFileNumber;
                int protocolFileNumber = entry.ProtocolFileNumber;
                metaData.SessionInfo.Add(new[] { (int)rawCreateDate, rightFileNumber, leftFileNumber, protocolFileNumber });

                DateTime createDate = TitanHardware.ReadRawDate(rawCreateDate);

                SyncCombinedSession syncCombinedSession;

                try
                {
                    // An entry whose session cannot be built is skipped so the rest of the list
                    // still loads; its numbers stay in SessionInfo.
                    syncCombinedSession = new
                        SyncCombinedSession(this, createDate, protocolFileNumber, leftFileNumber, rightFileNumber);
                }
                catch (Exception)
                {
                    //Corrupted or not supported session
                    continue;
                }
                yield return syncCombinedSession;
            }
        }

        /// <summary>
        /// Decompresses the combined session's bzip2 XML and yields one session per Setup/Protocol
        /// element, each built from the element's ModuleId attribute and its Setup child. The side
        /// comes from which data files exist: for example, LeftFileId 12 and RightFileId 0 give
        /// Side.Left only, and two nonzero ids give Left | Right.
        /// </summary>
        public IEnumerable<SyncSession> LoadCombinedSession(SyncCombinedSession combinedSession)
        {
            var doc = DecompressXmlDocument(combinedSession.XmlStream);
            XmlNodeList protocolNodes = XmlHelper.SelectNodes(doc.DocumentElement, "Setup/Protocol");
            foreach (XmlElement protocolNode in protocolNodes)
            {
                // Enum.Parse throws for a ModuleId name the enum does not define.
                var moduleId = (ModuleId)Enum.Parse(typeof(ModuleId), protocolNode.GetAttribute("ModuleId"));
                XmlElement setupElement = XmlHelper.SelectSingleNode(protocolNode, "Setup");

                var protocol = new Protocol(moduleId, setupElement);
                Side side = 0;
                if (combinedSession.LeftFileId != 0)
                {
                    side |= Side.Left;
                }
                if (combinedSession.RightFileId != 0)
                {
                    side |= Side.Right;
                }
                yield return CreateSession(protocolNode, protocol, side);
            }
        }
        /// <summary>
        /// Reads a protocol file written by SaveCombinedProtocol: a version ushort, a
        /// length-prefixed name, and the int32 length of the compressed XML. xmlData is a window of
        /// that many bytes starting right after the length, so the setup data that follows is not
        /// part of it.
        /// </summary>
        public void LoadProtocolData(int fileId, out string protocolName, out Stream xmlData)
        {
            if (fileId == 0)
            {
                throw new Exception("Protocol file not found.");
            }
            Stream protocolFile = fileStorage.ReadFile(fileId);
            BinaryReader reader = new BinaryReader(protocolFile, Encoding.Unicode);
            ushort protocolDataVersion = reader.ReadUInt16();
            if (protocolDataVersion > ClientStructureVersionNumber)
            {
                throw new NotSupportedException("Version not supported");
            }
            protocolName = reader.ReadString();
            int protocolDataLength = reader.ReadInt32();
            xmlData = new PartialStream(protocolFile, protocolFile.Position, protocolDataLength);
        }

        /// <summary>
        /// Deletes the left and right data files of each given session, drops its SessionInfo entry
        /// and removes it from the patient. It then rewrites the session index or, when no entry is
        /// left, deletes the index file and sets SessionFileNumber to 0. Items that are not
        /// SyncCombinedSession are ignored.
        /// </summary>
        public void RemoveCombinedSessions(SyncPatient patient, IEnumerable<ICombinedSession> combinedSessions)
        {
            bool changed = false;
            PatientMetaData metaData = (PatientMetaData)patient.MetaData;
            // ToArray fixes the items before the loop starts changing the patient.
            foreach (SyncCombinedSession combinedSession in combinedSessions.OfType<SyncCombinedSession>().ToArray())
            {
                fileStorage.DeleteFile(combinedSession.LeftFileId);
                fileStorage.DeleteFile(combinedSession.RightFileId);
                foreach (var sessionEntry in metaData.SessionInfo)
                {
                    // Entries are matched by the right file number at index 1. Only the first
                    // match is removed, and the break leaves the loop at once so it does not
                    // continue over the changed collection.
                    if (sessionEntry[1] == combinedSession.RightFileId)
                    {
                        metaData.SessionInfo.Remove(sessionEntry);
                        break;
                    }
                }
                patient.RemoveCombinedSession(combinedSession);
                changed = true;
            }
            if ((metaData != null) && changed)
            {
                if (metaData.SessionInfo.Count == 0)
                {
                    fileStorage.DeleteFile(metaData.SessionFileNumber);
                    metaData.SessionFileNumber = 0;
                }
                else
                {
                    MemoryStream stream = new MemoryStream();
                    BinaryWriter writer = new BinaryWriter(stream);
                    // Each remaining entry is written back as four 4-byte values, in the order
                    // LoadSessionEntries reads them, to the same session file number.
                    foreach (int[] sessionEntry in metaData.SessionInfo)
                    {
                        writer.Write((uint)sessionEntry[0]);
                        writer.Write(sessionEntry[1]);
                        writer.Write(sessionEntry[2]);
                        writer.Write(sessionEntry[3]);
                    }
                    stream.Position = 0;
                    fileStorage.WriteFile(stream, metaData.SessionFileNumber, FileType.Data);
                }
            }
        }

        /// <summary>
        /// Returns null instead of throwing when there is no file for this id, so callers must
        /// check for null.
        /// </summary>
        public BinaryReader LoadSessionData(int fileId)
        {
            if (fileId == 0)
            {
                return null;
            }
            return new BinaryReader(fileStorage.ReadFile(fileId));
        }

        #endregion

        #region Helper methods
        /// <summary>
        /// Builds a session from a cloned protocol, so sessions do not share one protocol object,
        /// and adds one test per Test child from its TestId attribute and Measurements count.
        /// XmlConvert.ToInt32 throws when either value is not an integer.
        /// </summary>
        private static SyncSession CreateSession(XmlElement element, Protocol protocol, Side side)
        {
            SyncSession session = new SyncSession((IProtocol)protocol.Clone(), side);

            foreach (XmlElement testElement in XmlHelper.SelectNodes(element, "Test"))
            {
                int testId = XmlConvert.ToInt32(testElement.GetAttribute("TestId"));
                int measurementCount = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testElement, "Measurements").InnerText);
                session.TestData.Add(new SyncTest(testId, measurementCount));
            }
            return session;
        }
        private static XmlDocument DecompressXmlDocument(Stream data)
        {
            // Rewinds first, since the stream may have been read before.
            data.Position = 0;

            XmlDocument xmlDoc = new XmlDocument();
            MemoryStream decompressedStream = new MemoryStream();
            var compressor = CompressorFactory.GetCompressor(CompressionMethod.Bzip2);
            compressor.Decompress(data, decompressedStream);
            decompressedStream.Position = 0;
            xmlDoc.Load(decompressedStream);
            return xmlDoc;
        }
        /// <summary>
        /// Cuts text to at most 24 characters: "ABCDEFGHIJKLMNOPQRSTUVWXYZ" (26 characters) becomes
        /// "ABCDEFGHIJKLMNOPQRSTUVWX".
        /// </summary>
        private static string GetShortText(string inputText)
        {
            if (inputText.Length > 24)
            {
                return inputText.Substring(0, 24);
            }
            else
            {
                return inputText;
            }
        }
        #endregion

        /// <summary>
        /// Lazily reads file 1 as 96-byte records, ignoring a trailing fragment shorter than one
        /// record. Each name is decoded from UTF-16 and cut at its first NUL, which drops the zero
        /// padding SaveList adds. The reserved values are read only to move past them, and the
        /// stream is disposed when enumeration ends.
        /// </summary>
        public IEnumerable<PatientIndexEntry> LoadPatientEntries()
        {
            using (Stream stream = fileStorage.ReadFile(1))
            {
                BinaryReader reader = new BinaryReader(stream);

                while (stream.Position < stream.Length)
                {
                    long position = stream.Position;
                    if (stream.Length - stream.Position < 64 + 4 + 4 + 16 + 4 + 4)
                    {
                        break;
                    }
                    string name = Encoding.Unicode.GetString(reader.ReadBytes(64));
                    int nullIndex = name?.IndexOf("\0") ?? -1;
                    if (nullIndex != -1)
                    {
                        name = name.Substring(0, nullIndex);
                    }
                    int patientFileNumber = reader.ReadInt32();
                    int sessionFileNumber = reader.ReadInt32();
                    Guid guid = new Guid(reader.ReadBytes(16));
                    int reserved1 = reader.ReadInt32();
                    int reserved2 = reader.ReadInt32();

                    position = stream.Position - position;

                    yield return new PatientIndexEntry(name, patientFileNumber, sessionFileNumber, guid);
                }
            }
        }

        /// <summary>
        /// Lazily reads the session index as 16-byte records: the raw date, then the right, left
        /// and protocol file numbers.
        /// </summary>
        public IEnumerable<SessionIndexEntry> LoadSessionEntries(int sessionFileNumber)
        {
            using (Stream stream = fileStorage.ReadFile(sessionFileNumber))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                while (stream.Position < stream.Length)
                {
                    uint rawCreateDate = reader.ReadUInt32();
                    int rightFileNumber = reader.ReadInt32();
                    int leftFileNumber = reader.ReadInt32();
                    // Bit 0x10000 is set on each protocol file number before it is passed on and
                    // stored in SessionInfo.
                    int protocolFileNumber = reader.ReadInt32() | 0x10000;

                    yield return new SessionIndexEntry(rawCreateDate, rightFileNumber, leftFileNumber, protocolFileNumber);
                }
            }
        }
    }

}
