/*
 * Declares a clinic record that a caller fills field by field and persists through Load, Save,
 * SaveNew and Delete, with List returning rows as a DataSet.
 */
using System.Data;

namespace ZALNERO.Common.MIA
{
    /// <summary>
    /// A clinic record of the host's database.
    /// </summary>
    public interface IClinic
    {
        int Id { get; set; }

        void Load();

        void Save();

        void SaveNew();

        void Delete();

        int ClinicId { get; set; }

        DataSet List();

        string Address { get; set; }

        string Address2 { get; set; }

        string City { get; set; }

        string CompanyNumber { get; set; }

        string County { get; set; }

        /// <summary>
        /// CreateDate and UpdateDate are typed as strings rather than DateTime, so any date parsing
        /// or formatting is left to the caller.
        /// </summary>
        string CreateDate { get; set; }

        string Email { get; set; }

        string FaxNumber { get; set; }

        string Name { get; set; }

        string Remark { get; set; }

        string State { get; set; }

        string Telephone { get; set; }

        string UniqueId { get; set; }

        string UpdateDate { get; set; }

        string ZipCode { get; set; }

        int CountryId { get; set; }
    }
}
