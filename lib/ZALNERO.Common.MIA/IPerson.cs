/*
 * Collects the name, contact and address fields that IClient and IExaminer both inherit, so code
 * needing only a person's details can take either record through this one type.
 */
namespace ZALNERO.Common.MIA
{
    /// <summary>
    /// The person fields shared by a client and an examiner record of the host's database.
    /// </summary>
    public interface IPerson
    {
        string Address { get; set; }

        string Address2 { get; set; }

        /// <summary>
        /// BirthDate, CreateDate and UpdateDate are strings, not DateTime values.
        /// </summary>
        string BirthDate { get; set; }

        string CellularNumber { get; set; }

        string City { get; set; }

        string County { get; set; }

        string CreateDate { get; set; }

        string Email { get; set; }

        string FaxNumber { get; set; }

        string FirstName { get; set; }

        string Initials { get; set; }

        string LastName { get; set; }

        string PersonNumber { get; set; }

        string Remarks { get; set; }

        string Telephone { get; set; }

        string UniqueId { get; set; }

        string UpdateDate { get; set; }

        string ZipCode { get; set; }

        int CountryId { get; set; }

        /// <summary>
        /// Nullable, so a record can leave the sex unset; null means neither value was given.
        /// </summary>
        bool? Male { get; set; }
    }
}
