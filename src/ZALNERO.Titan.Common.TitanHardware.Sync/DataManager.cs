/*
 * Reads, writes and formats the files on a Titan device's data card through TitanHardware, and
 * backs the whole card up to a folder tree or restores it from one. Each file id keeps a folder in
 * its high 16 bits and a file number in its low 16 bits. BackupData and RestoreData turn ids into
 * names and names back into ids in the same way: fixed names in the root, then a PROTOCOL folder,
 * then CLInnnnn folders. An id-to-name list is built from files 2 and 8 the first time GetFileName
 * or FileIds is called. FormatDataCard drops that list, including when RestoreData calls it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using ZALNERO.Common.Logic.Tools.IO;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.GeneralHardware.DeviceSync;
namespace ZALNERO.Titan.Common.TitanHardware.Sync {
	class DataManager : IDataManagement {
		/// <summary>
		/// 300000 ms: how long FormatDataCard waits for a finished or failed event after the
		/// command returns.
		/// </summary>
		const int FormatTimeout = 5*60*1000; //5 minute timeout
		readonly TitanHardware hardware;
		readonly Dictionary<int, string>  fileList;
		/// <summary>
		/// Stays false until GetFileList has filled fileList. FormatDataCard sets it back to false
		/// so the list is read again.
		/// </summary>
		bool fileListInitialized;
		bool isFormatFinished;

		public DataManager(TitanHardware hardware) {
			this.hardware = hardware;
			fileList = new Dictionary<int, string>();
		}

		/// <summary>
		/// Fills fileList from the binary directory in file 2 and the text image list in file 8,
		/// then adds the fixed ids 1, 6 and 3. Dictionary.Add throws ArgumentException if either
		/// file repeats an id or lists one of the fixed ids.
		/// </summary>
		void GetFileList() {
			byte[] fileNameBytes = new byte[64];
			byte[] fileIdBytes = new byte[4];

			Stream dir = this.ReadFile(2);
			fileList.Add(2, "IndexFile");

			// read directory
			for (int i = 0; i < dir.Length; ) {
				dir.Read(fileNameBytes,0,64);
				dir.Read(fileIdBytes,0,4);
				// Little-endian: the bytes 01 00 01 00 give 0x00010001, which is 65537.
				int fileId = fileIdBytes[0]+(fileIdBytes[1]<<8)+(fileIdBytes[2]<<16)+(fileIdBytes[3]<<24);
				string fileName = new UnicodeEncoding().GetString(fileNameBytes);
				// The 64 bytes hold 32 UTF-16 characters, and a shorter name ends at its first
				// NUL.
				int nullIndex = fileName.IndexOf('\0');
				if (nullIndex != -1)
					fileName = fileName.Substring(0, nullIndex);
				fileList.Add(fileId, fileName);
				i += 96;
				dir.Position = i;
			}

			dir.Close();

			dir = this.ReadFile(8);

			fileList.Add(8, "ImageListFile");
			// read directory
			StreamReader sr = new StreamReader(dir);
			string line = sr.ReadLine();
			while (line != null){
				string[] fields = line.Split(new char[]{ ',' });
				// Each line reads guid, hex id, fingerprint, as DeviceSync writes the image list.
				// The guid becomes the name, and the id "1A" parses to 26.
				fileList.Add(Convert.ToInt32(fields[1].Trim(), 16), fields[0]);
				line = sr.ReadLine();
			}

			dir.Close();
			fileList.Add(1, "Index");
			fileList.Add(6, "ClinicInformation");
			fileList.Add(3, "NotUsed");

			fileListInitialized = true;
		}

		///<summary>Deletes the character command file and replaces it with an empty one</summary>
		public void FormatDataCard() {
			ManualResetEvent formatDone;
			// Cleared first, so only a FormattingFinished event during this call can set it.
			isFormatFinished = false;

			Parameters formatNumber = new Parameters();
			formatNumber.Write((Int16)0);
			formatNumber.Write(21845);
			try {
				formatDone = new ManualResetEvent(false);
				// Both receivers are registered before the command is sent. Either event sets
				// formatDone, but only the finished event marks success.
				hardware.SetEventReceiver(Events.FormattingFinished,
					delegate { isFormatFinished = true; formatDone.Set(); });
				hardware.SetEventReceiver(Events.FormattingFailed,
					delegate { formatDone.Set(); });

				// The extra-time handler is set only for the duration of SendCommand.
				hardware.Communication.TimeoutHandler = AdditionalTimeHandler;

				hardware.SendCommand(Command.FormatSDCard, ref formatNumber);

				hardware.Communication.TimeoutHandler = null;

				// WaitOne returns false when FormatTimeout passes with no event. A failure event
				// ends the wait early and is then caught by the isFormatFinished check.
				if (!formatDone.WaitOne(FormatTimeout))
					throw new TimeoutException("Formatting could not finish within 3 minutes.");

				if(!isFormatFinished)
					throw new TimeoutException("Formatting failed.");
			} finally {
				
				hardware.SetEventReceiver(Events.FormattingFinished, null);
				// The cached id list is dropped whether formatting succeeded or threw. The next
				// GetFileName or FileIds call rebuilds it.
				this.fileListInitialized = false;
				fileList.Clear();
			}
		}

		/// <summary>
		/// Copies the fixed files to the root under fixed names, the protocol files to PROTOCOL,
		/// and each patient's files to a CLInnnnn folder.
		/// </summary>
		public void BackupData(string destinationDirectory) {
			if (!destinationDirectory.EndsWith("\\")) destinationDirectory += "\\";

			this.CopyFile(1,Path.Combine(destinationDirectory,"INDEX.BIN"));
			this.CopyFile(2,Path.Combine(destinationDirectory,"PROTOCOL.BIN"));
			this.CopyFile(4,Path.Combine(destinationDirectory,"TMPRIGHT.BIN"));
			this.CopyFile(5,Path.Combine(destinationDirectory,"TMPLEFT.BIN"));
			this.CopyFile(6,Path.Combine(destinationDirectory,"CLINIC.BIN"));
			this.CopyFile(8, Path.Combine(destinationDirectory, "IMAGE.BIN"));

			TitanPatientLoadSaveStrategy patientLoadSaveStrategy = new TitanPatientLoadSaveStrategy(hardware);
			TitanProtocolLoadSaveStrategy protocolLoadSaveStrategy = new TitanProtocolLoadSaveStrategy(hardware);
			this.CopyProtocolData(destinationDirectory, protocolLoadSaveStrategy);
			this.CopyPatientData(destinationDirectory, patientLoadSaveStrategy);
		}

		private void CopyProtocolData(string destinationDirectory, TitanProtocolLoadSaveStrategy loadSaveStrategy) {
			string protocolDir = Path.Combine(destinationDirectory, "PROTOCOL");
			this.CopyFile(3, Path.Combine(protocolDir, "NOTUSED.BIN")); //Copy File NotUsed to PROTOCOL path

			// Both protocol sets go to the same PROTOCOL folder. Because CopyFile uses
			// FileMode.Create, a later file with the same low word overwrites an earlier one.
			foreach(ProtocolEntry entry in loadSaveStrategy.LoadProtocolEntries(2)) //Copy all user Protocols
				this.CopyProtocolFile(entry.FileId, protocolDir);

			foreach (ProtocolEntry entry in loadSaveStrategy.LoadProtocolEntries(3))//Copy all default Protocols
				this.CopyProtocolFile(entry.FileId, protocolDir);
		}

		private void CopyPatientData(string destinationDirectory, TitanPatientLoadSaveStrategy loadSaveStrategy) {
			foreach (PatientIndexEntry entry in loadSaveStrategy.LoadPatientEntries()) {
				// Copies Patients
				int patientFilenumber = entry.PatientFileNumber;
				// Folder ids 0 and 1 belong to the root and PROTOCOL, so 0x00030000 gives 3 - 2 =
				// 1 and the folder CLI00001.
				int patientNumber = (patientFilenumber >> 16) - 2; // Gets 0-Pos Patient-number
				string patientFolder = Path.Combine(destinationDirectory, $"CLI{patientNumber:00000}");

				// Low words 0 and 1 become CLIENT.BIN and SESSION.BIN through GetFileNameClient.
				this.CopyPatientFile(patientFilenumber | 0, patientFolder);
				this.CopyPatientFile(patientFilenumber | 1, patientFolder);

				// Copies Sessions
				foreach (SessionIndexEntry session in loadSaveStrategy.LoadSessionEntries(entry.SessionFileNumber)){
					// Copy sessions files
					this.CopyPatientFile(session.LeftFileNumber, patientFolder);
					this.CopyPatientFile(session.RightFileNumber, patientFolder);
				}
			}
		}

		private void CopyProtocolFile(int fileId, string destinationDirectory) {
			// Only the low word goes into the name: 0x0001000A becomes PRO00010.BIN.
			this.CopyFile(fileId,Path.Combine(destinationDirectory, $"PRO{fileId&0xFFFF:00000}.BIN"));
		}

		private void CopyPatientFile(int fileId, string destinationDirectory) {
			this.CopyFile(fileId, Path.Combine(destinationDirectory, GetFileNameClient(fileId & 0xFFFF)));
		}

		/// <summary>
		/// Id 0 and files that read back empty create neither a file nor a folder. Otherwise the
		/// folder is created if needed and any existing file is overwritten.
		/// </summary>
		private void CopyFile(int fileId, string filePath) {
			if (fileId == 0) { return; }
			using (Stream file = hardware.ReadFile(fileId)) {
				if (file.Length == 0)
					return;
				string dir = Path.GetDirectoryName(filePath);
				if (!Directory.Exists(dir))
					Directory.CreateDirectory(dir);
				using (FileStream dataStream = new FileStream(filePath, FileMode.Create)) {
					StreamTools.Copy(file, dataStream);
				}
			}
		}

		/// <summary>
		/// Formats the card first, so anything not written back from the backup is lost. Files in
		/// the PROTOCOL and CLIxxxxx subfolders go back to the folders BackupData read them from;
		/// other subfolders are skipped.
		/// </summary>
		public void RestoreData(string sourceDirectory) {
			if (!sourceDirectory.EndsWith("\\"))
				sourceDirectory += "\\";
			SortedList<int, string> userProtocolFiles = new SortedList<int, string>();
			List<int> deleteList = new List<int>();

			this.FormatDataCard();

			// The fixed names below map to fixed ids whichever accepted folder they are in. Only
			// CLIENT.BIN, SESSION.BIN and numbered files use the folder id.
			foreach (string filePath in Directory.GetFiles(sourceDirectory, "*", SearchOption.AllDirectories)) {
				string filePathUpper = filePath.ToUpper();
				// A file id's high word is its folder, named as BackupData names it: 0 the root,
				// 1 PROTOCOL, 2 and up CLI00000 and up. Files in other subfolders are skipped.
				string folderName = Path.GetFileName(Path.GetDirectoryName(filePathUpper.Substring(sourceDirectory.Length)));
				// TryParse sets folderId to 0 when it fails, so a folder such as CLIABC reaches
				// the continue. CLI00001 gives 1 + 2 = 3.
				int folderId = 0;
				if (folderName == "PROTOCOL") folderId = 1;
				else if (folderName.StartsWith("CLI") && Int32.TryParse(folderName.Substring(3), out folderId)) folderId += 2;
				else if (folderName != "") continue;
				// The stream is opened before the name is checked, and each path below closes it.
				FileStream fs = new FileStream(filePath, FileMode.Open);
				if (filePathUpper.EndsWith("INDEX.BIN")) {
					hardware.WriteFile(fs, 1, FileType.Data);
				} else if (filePathUpper.EndsWith("PROTOCOL.BIN")) {
					hardware.WriteFile(fs, 2, FileType.Data);
				} else if (filePathUpper.EndsWith("NOTUSED.BIN")) {
					hardware.WriteFile(fs, 3, FileType.Data);
				} else if (filePathUpper.EndsWith("TMPRIGHT.BIN")) {
					hardware.WriteFile(fs, 4, FileType.Data);
				} else if (filePathUpper.EndsWith("TMPLEFT.BIN")) {
					hardware.WriteFile(fs, 5, FileType.Data);
				} else if (filePathUpper.EndsWith("CLINIC.BIN")) {
					hardware.WriteFile(fs, 6, FileType.Data);
				} else if (filePathUpper.EndsWith("IMAGE.BIN")) {
					hardware.WriteFile(fs, 8, FileType.Data);
				} else if (filePathUpper.EndsWith("CLIENT.BIN")) {
					// CLIENT.BIN in CLI00001 gets 3 << 16 = 0x30000, the id BackupData read it
					// from.
					hardware.WriteFile(fs, folderId << 16, FileType.Data);
				} else if (filePathUpper.EndsWith("SESSION.BIN")) {
					hardware.WriteFile(fs, (folderId << 16) | 1, FileType.Data);
				} else {
					//Get Position of Dot on File Ending
					int ending = filePath.LastIndexOf('.');
					if (ending == -1) { fs.Close(); continue; } //No File ending --> Wrong File
					int fileKey;
					// Parses the four characters before the dot: PRO00010.BIN gives 10 and
					// FIL00007.BIN gives 7. A second root file with the same key makes
					// SortedList.Add throw ArgumentException.
					if (!Int32.TryParse(filePath.Substring(ending - 4, 4), out fileKey)) { fs.Close(); continue; }
					// The delete below takes bare keys as root ids, so only root files are listed.
					if (folderId == 0) userProtocolFiles.Add(fileKey, filePath);
					hardware.WriteFile(fs, (folderId << 16) | fileKey, FileType.Data);
				}
				fs.Close();
			}
			
			// Every id from 3 up to the highest root key that has no restored file is deleted. For
			// example, keys 3 and 5 lead to id 4 being deleted.
			if (userProtocolFiles.Count > 0) { // Delete files that are not part of the backup:
				int top = userProtocolFiles.Keys[userProtocolFiles.Count - 1];
				for (int i = 3; i <= top; i++) {
					if (!userProtocolFiles.ContainsKey(i)) deleteList.Add(i);
				}
			}
			foreach (var toDelete in deleteList) {
				hardware.DeleteFile(toDelete);
			}
		}
		
		public Stream ReadFile(int fileId) {
			return hardware.ReadFile(fileId);
		}

		public void WriteFile(Stream data, int fileId) {
			hardware.WriteFile(data, fileId, FileType.Data);
		}

		/// <summary>
		/// Writes the data as a Patient file with id 0 and returns the id that WriteFile gives
		/// back.
		/// </summary>
		public int MakePatientDirectory(Stream data) {
			return hardware.WriteFile(data, 0, FileType.Patient);
		}

		/// <summary>
		/// Builds the list on first use. Any id not in the list returns "unknown".
		/// </summary>
		public string GetFileName(int fileId) {
			if (!this.fileListInitialized) this.GetFileList();
			string fileName = (this.fileList.ContainsKey(fileId)) ? this.fileList[fileId] : null;
			if (fileName == null) fileName = "unknown";
			return fileName;
		}
 
		public IEnumerable<int> FileIds {
			get {
				// Triggers the first build. The keys returned come from the same dictionary that
				// FormatDataCard clears.
				if (!this.fileListInitialized) this.GetFileList();
				return this.fileList.Keys;
			}
		}

		public void DeletePatient(int fileId) {
			throw new NotSupportedException();
		}

		public void DeleteFile(int fileId) {
			throw new NotSupportedException();
		}

		public Stream Dir() {
			throw new NotSupportedException();
		}
		//Adding 25 seconds until a timeout, which of cause only can happen while formatting HD
		private static bool AdditionalTimeHandler(WaitHandle waitResponse) {
			// Waits a further 25000 ms on the response handle and reports whether it was
			// signalled.
			return waitResponse.WaitOne(25*1000, false);
		}

		public void ResetClientIDCounter() {
			Parameters parameters=new Parameters();
			hardware.SendCommand(Command.ResetClientCounter,ref parameters);
		}
		
		/// <summary>
		/// Returns the Int32 that follows the Int16 at the start of the reply.
		/// </summary>
		public int RemoveAllClients() {
			Parameters parameters=new Parameters();
			hardware.SendCommand(Command.RemoveAllClients,ref parameters);
			parameters.ReadInt16();	// pop result
			return parameters.ReadInt32();
		}

		/// <summary>
		/// Maps a low word to a file name in a patient folder: 0 gives CLIENT.BIN, 1 gives
		/// SESSION.BIN and 7 gives FIL00007.BIN.
		/// </summary>
		static string GetFileNameClient(int fileId) {
			string fileName;
			switch (fileId) {
				case 0:
					fileName = "CLIENT.BIN";
					break;
				case 1:
					fileName = "SESSION.BIN";
					break;
				default:
					fileName = $"FIL{fileId:00000}.BIN";
					break;
			}
			return fileName;
		}
	}
}
