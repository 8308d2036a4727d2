// Stand-in for the OtoAccess host program's database (MIA): An examiner record. Not the real host's code;
// written from the calls the module proxy makes.
using System.Data;

namespace OtoAccessStandIn
{
    /// <summary>
    /// An examiner record.
    /// </summary>
    internal class ExaminerRecord : OtoAccessRecord, ZALNERO.Common.MIA.IExaminer
    {
        private static readonly string[] Columns = { "fld_address", "fld_address2", "fld_birthdate", "fld_cellularnumber", "fld_city", "fld_county", "fld_createdate", "fld_email", "fld_faxnumber", "fld_firstname", "fld_initials", "fld_lastname", "fld_personnumber", "fld_remarks", "fld_telephone", "fld_uniqueid", "fld_updatedate", "fld_zipcode", "fld_country_id", "fld_male", "fld_department", "fld_title", "fld_workcellularnumber", "fld_workemail", "fld_worktelephone", "fld_worktelephonedirect", "fld_state", "fld_evaluator" };

        public ExaminerRecord(DataSet store)
            : base(store, "examiner", Columns)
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

        public string BirthDate
        {
            get { return Get<string>("fld_birthdate"); }
            set { Set("fld_birthdate", value); }
        }

        public string CellularNumber
        {
            get { return Get<string>("fld_cellularnumber"); }
            set { Set("fld_cellularnumber", value); }
        }

        public string City
        {
            get { return Get<string>("fld_city"); }
            set { Set("fld_city", value); }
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

        public string FirstName
        {
            get { return Get<string>("fld_firstname"); }
            set { Set("fld_firstname", value); }
        }

        public string Initials
        {
            get { return Get<string>("fld_initials"); }
            set { Set("fld_initials", value); }
        }

        public string LastName
        {
            get { return Get<string>("fld_lastname"); }
            set { Set("fld_lastname", value); }
        }

        public string PersonNumber
        {
            get { return Get<string>("fld_personnumber"); }
            set { Set("fld_personnumber", value); }
        }

        public string Remarks
        {
            get { return Get<string>("fld_remarks"); }
            set { Set("fld_remarks", value); }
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

        public bool? Male
        {
            get { return Get<bool?>("fld_male"); }
            set { Set("fld_male", value); }
        }

        public string Department
        {
            get { return Get<string>("fld_department"); }
            set { Set("fld_department", value); }
        }

        public string Title
        {
            get { return Get<string>("fld_title"); }
            set { Set("fld_title", value); }
        }

        public string WorkCellularNumber
        {
            get { return Get<string>("fld_workcellularnumber"); }
            set { Set("fld_workcellularnumber", value); }
        }

        public string WorkEmail
        {
            get { return Get<string>("fld_workemail"); }
            set { Set("fld_workemail", value); }
        }

        public string WorkTelephone
        {
            get { return Get<string>("fld_worktelephone"); }
            set { Set("fld_worktelephone", value); }
        }

        public string WorkTelephoneDirect
        {
            get { return Get<string>("fld_worktelephonedirect"); }
            set { Set("fld_worktelephonedirect", value); }
        }

        public string State
        {
            get { return Get<string>("fld_state"); }
            set { Set("fld_state", value); }
        }

        public bool Evaluator
        {
            get { return Get<bool>("fld_evaluator"); }
            set { Set("fld_evaluator", value); }
        }
    }
}
