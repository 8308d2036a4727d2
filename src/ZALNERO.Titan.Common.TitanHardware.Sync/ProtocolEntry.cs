/*
 * Holds a protocol's name, file id and metadata bytes. BackupData copies files by FileId.
 */
using System;
namespace ZALNERO.Titan.Common.TitanHardware.Sync {
	internal class ProtocolEntry {
		public ProtocolEntry(String name, int fileId, byte[] metaData) {
			Name = name;
			FileId = fileId;
			MetaData = metaData;
		}

		public String Name { get; }

		public int FileId { get; }

		public byte[] MetaData { get; }
	}
}
