/*
 * Holds one patient index entry: name, patient file number, session file number and GUID, all set
 * only in the constructor.
 */
using System;
namespace ZALNERO.Titan.Common.TitanHardware.Sync {
	internal class PatientIndexEntry {
		public PatientIndexEntry(string name, int patientFileNumber, int sessionFileNumber, Guid guid) {
			Name = name;
			PatientFileNumber = patientFileNumber;
			SessionFileNumber = sessionFileNumber;
			Guid = guid;
		}

		public string Name { get; }

		public int PatientFileNumber { get; }

		public int SessionFileNumber { get; }

		public Guid Guid { get; }
	}
}
