// Stand-in for the OtoAccess host program's database (MIA): A client (patient) record. Not the real host's code;
// written from the calls the module proxy makes.
using System.Data;
using System.Linq;

namespace OtoAccessStandIn
{
    /// <summary>
    /// A client (patient) record.
    /// </summary>
    internal class ClientRecord : OtoAccessRecord, ZALNERO.Common.MIA.IClient
    {
        private static readonly string[] Columns = { "fld_address", "fld_address2", "fld_birthdate", "fld_cellularnumber", "fld_city", "fld_county", "fld_createdate", "fld_email", "fld_faxnumber", "fld_firstname", "fld_initials", "fld_lastname", "fld_personnumber", "fld_remarks", "fld_telephone", "fld_uniqueid", "fld_updatedate", "fld_zipcode", "fld_country_id", "fld_male", "fld_person_id", "fld_defaultexaminer_id", "fld_xmlinfo" };

        public ClientRecord(DataSet store)
            : base(store, "client", Columns)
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

        public int PersonId
        {
            get { return Get<int>("fld_person_id"); }
            set { Set("fld_person_id", value); }
        }

        public int DefaultExaminerId
        {
            get { return Get<int>("fld_defaultexaminer_id"); }
            set { Set("fld_defaultexaminer_id", value); }
        }

        public string XmlInfo
        {
            get { return Get<string>("fld_xmlinfo"); }
            set { Set("fld_xmlinfo", value); }
        }

        /// <summary>
        /// The clinic the client belongs to: the one current when the host was asked.
        /// </summary>
        public int GetFirm()
        {
            return OtoAccessMiaDatabase.CurrentClinicOf(Table.DataSet);
        }

        public int GetSessionCount()
        {
            return GetSessionList().Tables[0].Rows.Count;
        }

        /// <summary>
        /// The sessions in the client's session groups.
        /// </summary>
        public DataSet GetSessionList()
        {
            var groups = new SessionGroupLinks(Table.DataSet).GroupsOf(Id);
            var session = new SessionRecord(Table.DataSet);
            return session.ListWhere(row => groups.Contains(System.Convert.ToInt32(row["fld_sessiongroup_id"])));
        }

        public int GetLastSessionGroupId()
        {
            var groups = new SessionGroupLinks(Table.DataSet).GroupsOf(Id);
            return groups.Count == 0 ? 0 : groups.Max();
        }

        public void AddSessionGroup(int sessionGroupId, int examinerId)
        {
            new SessionGroupLinks(Table.DataSet).Add(Id, sessionGroupId, examinerId);
        }
    }
}
