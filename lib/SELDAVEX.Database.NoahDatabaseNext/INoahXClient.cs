using System;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// The client selected in the Noah host, with its sessions.
    /// </summary>
    public interface INoahXClient
    {
        bool IsValid { get; }

        int ID { get; }

        Guid Guid { get; }

        string Number { get; }

        string SSNumber { get; }

        string FirstName { get; }

        string MiddleName { get; }

        string LastName { get; }

        DateTime BirthDate { get; }

        /// <summary>0 not given, 1 male, 2 female (the numbers of Gender).</summary>
        int Gender { get; }

        string Address1 { get; }

        string Address2 { get; }

        string Address3 { get; }

        string City { get; }

        string PostalCode { get; }

        string Province { get; }

        string Country { get; }

        DateTime CreateDate { get; }

        string Physician { get; }

        string MobileTelephone { get; }

        string HomeTelephone { get; }

        string Email { get; }

        string Insurance1 { get; }

        string Insurance2 { get; }

        string Salutation { get; }

        string Title { get; }

        string Other1 { get; }

        string Other2 { get; }

        string Referral { get; }

        /// <summary>The client's sessions, as far as their filter lets through.</summary>
        INoahXSessions Sessions { get; }
    }
}
