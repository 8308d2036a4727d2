using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// A client of the database with the sessions recorded for it; tells when one of its
    /// details changes.
    /// </summary>
    public interface IPatient : INotifyPropertyChanged
    {
        Guid UniqueId { get; }

        string FirstName { get; set; }

        string LastName { get; set; }

        DateTime BirthDate { get; set; }

        Gender Gender { get; set; }

        string SocialSecurityNumber { get; set; }

        string Address { get; set; }

        string ZipCode { get; set; }

        string Phone { get; set; }

        IEnumerable<ISession> Sessions { get; }

        ISession SelectedSession { get; set; }

        /// <summary>Raised when sessions are added to or removed from the client.</summary>
        event Action SessionsChanged;

        /// <summary>A new object of type T (a session) belonging to this client.</summary>
        T GetInstance<T>() where T : class;

        void Save(bool isLogging = true);
    }
}
