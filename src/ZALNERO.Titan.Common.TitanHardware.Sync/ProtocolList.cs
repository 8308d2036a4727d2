/*
 * Saves protocol files to an XML document and writes them back. Each Protocol element holds Name,
 * FileId and the file data as hex text. RestoreProtocols writes every element back under its
 * stored FileId.
 */
using System;
using System.IO;
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.Common.GeneralHardware.DeviceSync;
namespace ZALNERO.Titan.Common.TitanHardware.Sync {
	class ProtocolList : IProtocolList {
		
		private IDataManagement dataManager;

		public ProtocolList(TitanHardware hardware) {
			this.dataManager = hardware.GetInterface<IDataManagement>();
		}

		public void BackupProtocols(string fileName) {
			XmlDocument doc = XmlHelper.CreateDocument("TitanProtocolBackup");
			AddProtocol(doc.DocumentElement,2);
			AddProtocol(doc.DocumentElement,8);
			// FileIds builds the manager's id list on first use.
			foreach (int id in dataManager.FileIds) {
				// Only ids above 0x10000 are added, so 0x10001 is included and 0x10000 is not. Ids
				// 2 and 8 are always written first.
				if (id > 0x10000) AddProtocol(doc.DocumentElement, id);
			}
			doc.Save(fileName);
		}

		private void AddProtocol(XmlElement xmlElement, int fileId) {
			XmlElement protocol = XmlHelper.AddElement(xmlElement, "Protocol");
			XmlHelper.AddElement(protocol, "Name", dataManager.GetFileName(fileId));
			// The id is written in decimal to match Convert.ToInt32 in RestoreProtocols.
			XmlHelper.AddElement(protocol, "FileId", fileId.ToString());
			XmlElement data = XmlHelper.AddElement(protocol, "Data");
			Stream dataStream = dataManager.ReadFile(fileId);
			byte[] fileBytes = new byte[dataStream.Length];
			// A single Read call is used for the whole stream length.
			dataStream.Read(fileBytes, 0, (int)dataStream.Length);
			// The data is stored as hex text.
			data.InnerText = XmlHelper.ToStringFromHexBinary(fileBytes);
			dataStream.Close();
		}

		public void RestoreProtocols(string fileName) {
			XmlDocument backupDocument = new XmlDocument();
			backupDocument.Load(fileName);

			foreach (XmlElement protocol in XmlHelper.SelectNodes(backupDocument.DocumentElement, "Protocol")) {
				int fileId = Convert.ToInt32(XmlHelper.SelectSingleNode(protocol, "FileId").InnerXml);
				MemoryStream dataStream = new MemoryStream(XmlHelper.ToHexBinary(XmlHelper.SelectSingleNode(protocol, "Data")));
				dataManager.WriteFile(dataStream, fileId);
			}
		}
	}
}
