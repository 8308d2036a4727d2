// Stand-in for the OtoAccess host program's database (MIA): A clinic record. Not the real host's code;
// written from the calls the module proxy makes.
using System.Data;

namespace OtoAccessStandIn
{
    /// <summary>
    /// A clinic record.
    /// </summary>
    internal class ClinicRecord : OtoAccessRecord, ZALNERO.Common.MIA.IClinic
    {
        private static readonly string[] Columns = { "fld_address", "fld_address2", "fld_city", "fld_companynumber", "fld_county", "fld_createdate", "fld_email", "fld_faxnumber", "fld_name", "fld_remark", "fld_state", "fld_telephone", "fld_uniqueid", "fld_updatedate", "fld_zipcode", "fld_country_id", "fld_clinic_id" };

        public ClinicRecord(DataSet store)
            : base(store, "clinic", Columns)
        {
        }

        public string Address
        {
            get { return Get<string>("fld_address"); }
            set { Set("fld_address", value); }
        }

        public string Address2
        {
            get { return Get<string>("fld_address2"); }
            set { Set("fld_address2", value); }
        }

        public string City
        {
            get { return Get<string>("fld_city"); }
            set { Set("fld_city", value); }
        }

        public string CompanyNumber
        {
            get { return Get<string>("fld_companynumber"); }
            set { Set("fld_companynumber", value); }
        }

        public string County
        {
            get { return Get<string>("fld_county"); }
            set { Set("fld_county", value); }
        }

        public string CreateDate
        {
            get { return Get<string>("fld_createdate"); }
            set { Set("fld_createdate", value); }
        }

        public string Email
        {
            get { return Get<string>("fld_email"); }
            set { Set("fld_email", value); }
        }

        public string FaxNumber
        {
            get { return Get<string>("fld_faxnumber"); }
            set { Set("fld_faxnumber", value); }
        }

        public string Name
        {
            get { return Get<string>("fld_name"); }
            set { Set("fld_name", value); }
        }

        public string Remark
        {
            get { return Get<string>("fld_remark"); }
            set { Set("fld_remark", value); }
        }

        public string State
        {
            get { return Get<string>("fld_state"); }
            set { Set("fld_state", value); }
        }

        public string Telephone
        {
            get { return Get<string>("fld_telephone"); }
            set { Set("fld_telephone", value); }
        }

        public string UniqueId
        {
            get { return Get<string>("fld_uniqueid"); }
            set { Set("fld_uniqueid", value); }
        }

        public string UpdateDate
        {
            get { return Get<string>("fld_updatedate"); }
            set { Set("fld_updatedate", value); }
        }

        public string ZipCode
        {
            get { return Get<string>("fld_zipcode"); }
            set { Set("fld_zipcode", value); }
        }

        public int CountryId
        {
            get { return Get<int>("fld_country_id"); }
            set { Set("fld_country_id", value); }
        }

        public int ClinicId
        {
            get { return Get<int>("fld_clinic_id"); }
            set { Set("fld_clinic_id", value); }
        }
    }
}
