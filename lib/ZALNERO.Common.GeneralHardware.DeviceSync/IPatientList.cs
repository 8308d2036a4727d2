using System;
using System.Collections.Generic;

namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The patient list of an instrument.
    /// </summary>
    public interface IPatientList
    {
        void Load();

        IPatient NewPatient(Guid guid, string firstName, string lastName, string address, string zip, DateTime birthDate, string phone, string id, bool? isFemale);

        /// <summary>Adds a patient whose gender is not known.</summary>
        IPatient NewPatient(Guid guid, string firstName, string lastName, string address, string zip, DateTime birthDate, string phone, string id);

        void RemovePatient(IPatient patient);

        void Swap(int patient1Index, int patient2Index);

        void Save();

        bool ListChanged { get; set; }

        IEnumerable<IPatient> Clients { get; }
    }
}
