/*
 * Keeps the patient list in memory and records changes until Save writes them through the
 * load-save strategy. Load replaces the list and discards pending changes. NewPatient either
 * replaces an equal entry, keeping its MetaData, or appends a new one. RemovePatient queues a
 * removal. Save stores patients not yet OnHardware, then the whole list if anything changed, then
 * removes queued patients that were on the hardware.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using System.Linq;

namespace ZALNERO.Titan.Common.TitanHardware.Sync {
	class PatientList : IPatientList {
		readonly IPatientLoadSaveStrategy patientLoadSaveStrategy;
		protected readonly List<IPatient> patients = new List<IPatient>();
		protected readonly List<IPatient> removedPatients = new List<IPatient>();
		bool listChanged;

		public PatientList(IPatientLoadSaveStrategy patientLoadSaveStrategy) {
			this.patientLoadSaveStrategy = patientLoadSaveStrategy;
		}

		public void Load() {
			patients.Clear();
			foreach (SyncPatient patient in patientLoadSaveStrategy.LoadList()){
				patients.Add(patient);
			}
			listChanged = false;
			removedPatients.Clear();
		}

		public IPatient NewPatient(Guid guid, string firstName, string lastName, string address, string zip, DateTime birthDate, string phone, string id, bool? isFemale) {
			SyncPatient patient = new SyncPatient(guid, firstName, lastName, address, zip, birthDate, phone, id);
			// IndexOf uses SyncPatient's Equals, so an equal patient is replaced at the same
			// position.
			int indexOfPatient = patients.IndexOf(patient);
			if (indexOfPatient == -1)
				patients.Add(patient);
			else {
				patient.MetaData = ((SyncPatient)patients[indexOfPatient]).MetaData;
				patients[indexOfPatient] = patient;
			}
			listChanged = true;
			return patient;
		}

	    public IPatient NewPatient(Guid guid, string firstName, string lastName, string address, string zip, DateTime birthDate, string phone, string id) {
	        return NewPatient(guid, firstName, lastName, address, zip, birthDate, phone, id, null);
	    }

		public void RemovePatient(IPatient patient) {
			removedPatients.Add(patient);
			patients.Remove(patient);
			listChanged = true;
		}

		/// <summary>
		/// Equal indexes return without marking a change. An index out of range throws from the
		/// List indexer.
		/// </summary>
		public void Swap(int patient1Index, int patient2Index) {
			if (patient1Index==patient2Index)
				return;
			IPatient swapValue=this.patients[patient1Index];
			IPatient swapValue2 = this.patients[patient2Index];
			this.patients[patient1Index] = swapValue2;
			this.patients[patient2Index] = swapValue;
			this.listChanged = true;
			
		}

		public IPatient this[int index] {
			get { // Index musstee numeric >=0
				return patients[index];
			}
		}

		public void Save() {
			List<SyncPatient> patientList = new List<SyncPatient>();

			// OfType skips entries that are not SyncPatient, so such entries are neither saved nor
			// included in the saved list.
			foreach (SyncPatient newPatient in patients.OfType<SyncPatient>()) {
				patientList.Add(newPatient);
				if (!newPatient.OnHardware) {
					// SavePatient can set listChanged through ref, which is why the list check
					// comes after this loop.
					patientLoadSaveStrategy.SavePatient(newPatient, ref listChanged);
					newPatient.OnHardware = true;
				}
			}
			if (listChanged)
				patientLoadSaveStrategy.SaveList(patientList);
			
			foreach (SyncPatient deletedPatient in this.removedPatients.OfType<SyncPatient>()) {
				if (deletedPatient.OnHardware)//The SyncPatient.OnHardware Tag ist if the Patient is on the device 
					patientLoadSaveStrategy.RemovePatient(deletedPatient);	// Works if the Patient is already created
			}
			removedPatients.Clear();

			listChanged = false;
		}
		
		public bool ListChanged {
			get { return listChanged; }
			// Setting false is ignored, so only Load and Save clear the flag.
			set { if (value) listChanged = true; }
		}

		public void DeleteSessions() {
			throw new NotSupportedException();
		}

		public void SaveClients(IEnumerable<IPatient> clients) {
			throw new NotSupportedException();
		}

		public IEnumerable<IPatient> Clients => patients;
	}
}
