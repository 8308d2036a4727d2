using System;
using System.IO;
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.Common.GeneralHardware.DeviceSync;
namespace ZALNERO.Titan.Common.TitanHardware.Sync {
	/// <summary>
	/// Backs up protocols to XML and restores them by writing each file back under its stored id.
	/// </summary>
	class ProtocolList : IProtocolList {
		
		private IDataManagement dataManger;

		public ProtocolList(TitanHardware hardware) {
			this.dataManger = hardware.GetInterface<IDataManagement>();
		}

		public void BackupProtocols(string fileName) {
			XmlDocument doc = XmlHelper.CreateDocument("TitanProtocolBackup");
			AddProtocol(doc.DocumentElement,2);
			AddProtocol(doc.DocumentElement,8);
			foreach (int id in dataManger.FileIds) {
				// Ids above 0x10000 are per-protocol files; 0x10000 itself is excluded.
				if (id > 0x10000) AddProtocol(doc.DocumentElement, id);
			}
			doc.Save(fileName);
		}

		private void AddProtocol(XmlElement xmlElement, int fileId) {
			XmlElement protocol = XmlHelper.AddElement(xmlElement, "Protocol");
			XmlHelper.AddElement(protocol, "Name", dataManger.GetFileName(fileId));
			XmlHelper.AddElement(protocol, "FileId", fileId.ToString());
			XmlElement data = XmlHelper.AddElement(protocol, "Data");
			Stream dataStream = dataManger.ReadFile(fileId);
			byte[] valueBase64 = new byte[dataStream.Length];
			dataStream.Read(valueBase64, 0, (int)dataStream.Length);
			// The data is stored as hex text despite the variable name.
			data.InnerText = XmlHelper.ToStringFromHexBinary(valueBase64);
			dataStream.Close();
		}

		public void RestoreProtocols(string fileName) {
			XmlDocument ud = new XmlDocument();
			ud.Load(fileName);

			foreach (XmlElement protocol in XmlHelper.SelectNodes(ud.DocumentElement, "Protocol")) {
				// Ids are written back exactly as stored; no format or delete is done first.
				int fileId = Convert.ToInt32(XmlHelper.SelectSingleNode(protocol, "FileId").InnerXml);
				MemoryStream dataStream = new MemoryStream(XmlHelper.ToHexBinary(XmlHelper.SelectSingleNode(protocol, "Data")));
				dataManger.WriteFile(dataStream, fileId);
			}
		}
	}
}
