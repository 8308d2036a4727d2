/*
 * Declares a patient: identity and contact fields, a Guid, the recorded combined sessions, their
 * XML sessions and a flag for saved changes.
 */
using System;
using System.Collections.Generic;

namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The patient of an instrument.
    /// </summary>
    public interface IPatient
    {
        Guid UniqueId { get; }

        string FirstName { get; }

        string LastName { get; }

        string Address { get; }

        string Zip { get; }

        DateTime BirthDate { get; }

        string Telephone { get; }

        string Id { get; }

        bool HasData { get; }

        IList<ICombinedSession> CombinedSessions { get; }

        void RemoveCombinedSessions(IEnumerable<ICombinedSession> combinedSessionsToRemove);

        bool ChangesSaved { get; }

        string ToString();

        /// <summary>
        /// Equals and GetHashCode are declared together, so any implementation that compares
        /// patients must keep them consistent for hashing.
        /// </summary>
        bool Equals(object obj);

        int GetHashCode();

        IEnumerable<IXmlSession> XmlSessions { get; }
    }
}
