/*
 * Links the device's file storage to the patient and protocol lists and turns measurements into
 * hardware setup data. WriteSetup logs each measurement's setup to a stream, and first uploads the
 * image of any measurement that is an IMetaFile. ProcessHardwareData passes one shared reader to
 * each measurement in array order. Uploaded images are tracked in file 8, a text list of lines
 * holding guid, hex file id and MD5 fingerprint. An unchanged image is therefore not written again
 * and keeps its id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.CommonTools.MathTools;
using ZALNERO.Common.CommonTools.CollectionTools;

namespace ZALNERO.Titan.Common.TitanHardware.Sync {
	class DeviceSync : IDeviceSync {
		private readonly IFileStorage fileStorage;
		protected PatientList patientList;
		protected CombinedProtocolList combinedProtocolList;
		protected IPatientLoadSaveStrategy patientLoadSaveStrategy;

		public event DataTransferDelegate DataTransferEvent=delegate {};

		public DeviceSync(IFileStorage fileStorage, IPatientLoadSaveStrategy patientLoadSaveStrategy, IHardwareProtocolLoadSave protocolLoadSaveStrategy) {
			this.fileStorage = fileStorage;
			this.patientLoadSaveStrategy = patientLoadSaveStrategy;
			combinedProtocolList = new CombinedProtocolList(protocolLoadSaveStrategy);
			patientList = new PatientList(patientLoadSaveStrategy);
		}

		/// <summary>
		/// Each element is cast to ISyncMeasurement, so an element without that interface throws
		/// InvalidCastException. Each measurement reads from where the previous one stopped.
		/// </summary>
		internal void ProcessHardwareData(BinaryReader reader, IMeasurement[] measurements) {
			foreach (ISyncMeasurement measurement in measurements) {
				measurement.ProcessHardwareData(reader);
			}
		}

		internal void WriteSetup(Stream stream, IMeasurement[] measurements) {
			CommandLogger writer = new CommandLogger(stream);
			foreach (ISyncMeasurement measurement in measurements) {
				// WriteImage sets the measurement's FileId before its setup is written.
				if (measurement is IMetaFile) WriteImage((IMetaFile)measurement);
				measurement.GetHardwareSetup(writer);
			}
		}

		public IPatientList PatientList {
			get { return this.patientList; }
		}

		public ICombinedProtocolList CombinedProtocolList {
			get { return combinedProtocolList; }
		}

		public void NotifyDataTransferEvent() {
			throw new NotSupportedException();
		}

		private void WriteImage(IMetaFile metaFile) {
			Dictionary<Guid, string[]> imageList = ReadImageList();
			Guid guid = metaFile.FileGuid;
			Stream imageFile = metaFile.Data;
			String fingerprint = string.Empty;
			// Reads the whole image from its current position. Position is reset before the upload
			// because this read leaves it at the end.
			byte[] imageBytes = new byte[(int)metaFile.Data.Length];
			metaFile.Data.Read(imageBytes, 0, (int)metaFile.Data.Length);
			fingerprint = new MD5Unsecure { ValueAsByte = imageBytes }.FingerPrint;
			bool fileChanged = true;
			int fileId;
			string[] imageMeta;
			// A known guid reuses its stored hex id, so "1A" gives 26. A new guid starts with id 0
			// and an empty entry that is filled in after the upload.
			if (imageList.TryGetValue(guid, out imageMeta)) {
				// Is it a changed file?
				if (fingerprint == imageMeta[1]) fileChanged = false;
				fileId = int.Parse(imageMeta[0], System.Globalization.NumberStyles.HexNumber, System.Globalization.NumberFormatInfo.InvariantInfo);
			} else {
				fileId = 0;
				imageList.Add(guid, new string[2]);
			}
			if (fileChanged) {
				imageFile.Position = 0;
				// The id that WriteFile returns is stored in hex, so 26 is saved as "1A".
				fileId = fileStorage.WriteFile(imageFile, fileId, FileType.Image);
				imageList[guid] = new string[] { fileId.ToString("X", System.Globalization.NumberFormatInfo.InvariantInfo), fingerprint };
				WriteImageList(imageList);
			}
			metaFile.FileId = fileId;
		}

		private void DebuggingCleanImagesFromHardware() {
			Dictionary<Guid, string[]> imageList = ReadImageList();
			foreach (var image in imageList) { fileStorage.DeleteFile(int.Parse(image.Value[0], System.Globalization.NumberStyles.HexNumber, System.Globalization.NumberFormatInfo.InvariantInfo)); }
			fileStorage.DeleteFile(8);
		}

		/// <summary>
		/// Trims the space that WriteImageList puts after each comma. A repeated guid makes
		/// Dictionary.Add throw.
		/// </summary>
		Dictionary<Guid, string[]> ReadImageList() {
			Stream imageList = fileStorage.ReadFile(8);
			Dictionary<Guid, string[]> imageGuidList = new Dictionary<Guid, string[]>();
			StreamReader sr = new StreamReader(imageList);
			string line = sr.ReadLine();
			while (line != null) {
				var fields = line.Split(new char[] { ',' });
				imageGuidList.Add(XmlConvert.ToGuid(fields[0]), new[] { fields[1].Trim(), fields[2].Trim() });
				line = sr.ReadLine();
			}
			imageList.Close();
			return imageGuidList;
		}

		/// <summary>
		/// Rewrites file 8 with every entry. Flush and Position = 0 make WriteFile read the text
		/// from its start.
		/// </summary>
		void WriteImageList(Dictionary<Guid, string[]> imageList) {
			Stream imageListStream = new MemoryStream();
			StreamWriter sw = new StreamWriter(imageListStream);
			foreach (var item in imageList) {
				sw.WriteLine("{0}, {1}, {2}", item.Key, item.Value[0], item.Value[1]);
			}
			sw.Flush();
			imageListStream.Position = 0;
			fileStorage.WriteFile(imageListStream, 8, FileType.Data);

		}
	}
}
