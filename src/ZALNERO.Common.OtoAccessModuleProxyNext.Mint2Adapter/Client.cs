/*
 * Adapts a ZALNERO.Common.MIA client object, taken from the IMia database, to MIA2.IClient,
 * forwarding almost every member to the wrapped object. List is the exception. It reads all client
 * rows at once into a static cache keyed by fld_id and builds a static column-name-to-ordinal map
 * on first use. A later Load whose Id is in that cache then fills the properties from the cached
 * row instead of calling the wrapped Load. Both statics are shared by every Client instance and
 * guarded by CacheLock. AddSession uses the database to find or create today's session group and
 * move a session into it.
 */
using ZALNERO.Common.MIA;
using ZALNERO.Common.OtoAccessModuleProxyNext.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace ZALNERO.Common.OtoAccessModuleProxyNext.Mint2Adapter
{
    internal class Client : AdapterObject<ZALNERO.Common.MIA.IClient>, MIA2.IClient
    {
        /// <summary>
        /// Every Client constructed is appended here; nothing in this file removes entries.
        /// </summary>
        public static List<Client> disposableClients = new List<Client>();
        /// <summary>
        /// Guards both columnNames and cache, which List replaces and ReadFromCache reads, possibly
        /// from different Client instances.
        /// </summary>
        private static readonly
            object CacheLock = new object();
        /// <summary>
        /// Column name to ordinal, built once from the first non-empty List result and reused
        /// afterwards, so later List results are read with that same column order.
        /// </summary>
        private static
            SortedList<string, int> columnNames;
        /// <summary>
        /// Client rows from the most recent non-empty List call, keyed by fld_id. It starts empty,
        /// so ReadFromCache finds nothing until List has run, and columnNames therefore exists
        /// whenever a row is found.
        /// </summary>
        private static SortedDictionary<int, object[]> cache = new SortedDictionary<int, object[]>();
        private readonly IMia mia;

        /// <summary>
        /// Takes the client object from the database and keeps the database itself for the
        /// session-group and session objects AddSession needs.
        /// </summary>
        public Client(IMia mia1Database)
            : base(mia1Database.GetClientObject)
        {
            mia = mia1Database;
            disposableClients.Add(this);
        }

        /// <summary>
        /// Puts the given session into a session group dated today, creating that group first when
        /// the client's last one does not qualify.
        /// </summary>
        [Obsolete]
        public void AddSession(int sessionId)
        {
            var groupId = mia1Object.GetLastSessionGroupId();
            var group = mia.GetSessionGroupObject;
            group.Id = groupId;
            group.Load();

            // A new group is made when the last group's CreateDate differs from today's date as an
            // invariant-culture string, or when the loaded group has Id 0.
            if (group.CreateDate != DateTime.Today.ToString(CultureInfo.InvariantCulture) || group.Id == 0)
            {
                // CreateDate and UpdateDate use the invariant format so the comparison above
                // matches on a later call the same day; Description uses the current culture's
                // format instead.
                group.CreateDate = DateTime.Today.ToString(CultureInfo.InvariantCulture);
                group.UpdateDate = group.CreateDate;
                group.Description = DateTime.Today.ToString();
                group.SaveNew();

                // Links the group to this client under the database's current examiner, using the
                // Id the group holds after SaveNew.
                mia1Object.AddSessionGroup(group.Id, mia.CurrentExaminerId);
            }

            var session = mia.GetSessionObject;
            session.Id = sessionId;
            session.Load();
            session.SessionGroupId = group.Id;
            session.Save();
        }

        public int DefaultExaminerId
        {
            get { return mia1Object.DefaultExaminerId; }
            set { mia1Object.DefaultExaminerId = value; }
        }

        public void Delete()
        {
            mia1Object.Delete();
        }

        /// <summary>
        /// Highest id in the session list, or 0 when GetSessionList returns null.
        /// </summary>
        public int GetLastSessionId()
        {
            return GetSessionList()?.Max() ?? 0;
        }

        public int GetSessionCount()
        {
            return mia1Object.GetSessionCount();
        }

        public int[] GetSessionList()
        {
            return DataExtractor.GetRow(mia1Object.GetSessionList());
        }

        public string XmlInfo
        {
            get { return mia1Object.XmlInfo; }
            set { mia1Object.XmlInfo = value;  }
        }

        /// <summary>
        /// Returns the fld_id of every client row in ascending order, or null rather than an empty
        /// array when the first table has no rows; an empty result leaves the previous cache in
        /// place. Duplicate ids keep the last row: ids 7, 3, 7 give [3, 7], with the second id-7
        /// row cached.
        /// </summary>
        public int[] List()
        {
            var dataSet = mia1Object.List();

            DataRowCollection rows = dataSet.Tables[0].Rows;
            if (rows.Count == 0)
                return null;

            lock (CacheLock)
            {
                if (columnNames == null)
                    columnNames = BuildColumnNames(dataSet.Tables[0].Columns);

                // The cache is replaced, not merged, so ids missing from this listing are no
                // longer served from cache.
                cache = new SortedDictionary<int, object[]>();
                int columnId = columnNames["fld_id"];
                foreach (DataRow row in rows)
                {
                    int key = (int)row[columnId];
                    cache[key] = row.ItemArray;
                }

                return cache.Keys.ToArray();
            }
        }

        /// <summary>
        /// A cache hit fills the properties from the row stored by the last List call and skips the
        /// wrapped Load entirely.
        /// </summary>
        public void Load()
        {
            if (ReadFromCache())
                return;

            mia1Object.Load();
        }

        public int PersonId
        {
            get { return mia1Object.PersonId; }
            set { mia1Object.PersonId = value; }
        }

        public string Address
        {
            get { return mia1Object.Address; }
            set { mia1Object.Address = value; }
        }

        public string Address2
        {
            get { return mia1Object.Address2; }
            set { mia1Object.Address2 = value; }
        }

        public string BirthDate
        {
            get { return mia1Object.BirthDate; }
            set { mia1Object.BirthDate = value; }
        }

        public string CellularNumber
        {
            get { return mia1Object.CellularNumber; }
            set { mia1Object.CellularNumber = value; }
        }

        public string City
        {
            get { return mia1Object.City; }
            set { mia1Object.City = value; }
        }

        public int CountryId
        {
            get { return mia1Object.CountryId; }
            set { mia1Object.CountryId = value; }
        }

        public string County
        {
            get { return mia1Object.County; }
            set { mia1Object.County = value; }
        }

        public string CreateDate
        {
            get { return mia1Object.CreateDate; }
            set { mia1Object.CreateDate = value; }
        }

        public string Email
        {
            get { return mia1Object.Email; }
            set { mia1Object.Email = value; }
        }

        public string FaxNumber
        {
            get { return mia1Object.FaxNumber; }
            set { mia1Object.FaxNumber = value; }
        }

        public string FirstName
        {
            get { return mia1Object.FirstName; }
            set { mia1Object.FirstName = value; }
        }

        public int GetFirm()
        {
            return mia1Object.GetFirm();
        }

        public int Id
        {
            get { return mia1Object.Id; }
            set { mia1Object.Id = value; }
        }

        public string Initials
        {
            get { return mia1Object.Initials; }
            set { mia1Object.Initials = value; }
        }

        public string LastName
        {
            get { return mia1Object.LastName; }
            set { mia1Object.LastName = value; }
        }

        public bool? Male
        {
            get { return mia1Object.Male; }
            set { mia1Object.Male = value; }
        }

        public string PersonNumber
        {
            get { return mia1Object.PersonNumber; }
            set { mia1Object.PersonNumber = value; }
        }

        public string Remarks
        {
            get { return mia1Object.Remarks; }
            set { mia1Object.Remarks = value; }
        }

        public void Save()
        {
            mia1Object.Save();
        }

        public void SaveNew()
        {
            mia1Object.SaveNew();
        }

        public string Telephone
        {
            get { return mia1Object.Telephone; }
            set { mia1Object.Telephone = value; }
        }

        public string UniqueId
        {
            get { return mia1Object.UniqueId; }
            set { mia1Object.UniqueId = value; }
        }

        public string UpdateDate
        {
            get { return mia1Object.UpdateDate; }
            set { mia1Object.UpdateDate = value; }
        }

        public string ZipCode
        {
            get { return mia1Object.ZipCode; }
            set { mia1Object.ZipCode = value; }
        }

        /// <summary>
        /// Maps each column name to its position so ReadFromCache can index a row's ItemArray by
        /// name.
        /// </summary>
        private static SortedList<string, int>
            BuildColumnNames(DataColumnCollection columns)
        {
            int count = columns.Count;
            var names = new SortedList<string, int>(count);
            for (int i = 0; i < count; i++)
                names.Add(columns[i].ColumnName, i);
            return names;
        }

        /// <summary>
        /// Copies the cached row for the current Id into the properties, each setter forwarding to
        /// the wrapped object; returns false without changing anything when the Id is not cached.
        /// </summary>
        private bool ReadFromCache()
        {
            lock (CacheLock)
            {
                object[] row;
                bool found = cache.TryGetValue(mia1Object.Id, out row);
                if (!found)
                    return false;

                // String columns go through Convert.ToString, which turns DBNull into an empty
                // string.
                Address = Convert.ToString(GetCacheValue(row, "fld_address"));
                Address2 = Convert.ToString(GetCacheValue(row, "fld_address2"));
                // Date columns hold yyyyMMddHHmmss text and are re-rendered by ToDateTime in the
                // invariant culture's general format.
                BirthDate = ToDateTime(Convert.ToString(GetCacheValue(row, "fld_birthdate"), CultureInfo.InvariantCulture));
                CellularNumber = Convert.ToString(GetCacheValue(row, "fld_cellularnumber"));
                City = Convert.ToString(GetCacheValue(row, "fld_city"));
                // Convert.ToInt32 throws InvalidCastException for DBNull, leaving the properties
                // assigned above already changed.
                CountryId = Convert.ToInt32(GetCacheValue(row, "fld_country_id"), CultureInfo.InvariantCulture);
                County = Convert.ToString(GetCacheValue(row, "fld_county"));
                CreateDate = ToDateTime(Convert.ToString(GetCacheValue(row, "fld_createdate"), CultureInfo.InvariantCulture));
                Email = Convert.ToString(GetCacheValue(row, "fld_email"));
                FaxNumber = Convert.ToString(GetCacheValue(row, "fld_faxnumber"));
                FirstName = Convert.ToString(GetCacheValue(row, "fld_firstname"));
                Initials = Convert.ToString(GetCacheValue(row, "fld_initials"));
                LastName = Convert.ToString(GetCacheValue(row, "fld_lastname"));
                // DBNull becomes null; any other value is unboxed to bool?, so the column must
                // hold a boolean.
                Male = GetCacheValue(row, "fld_male") != DBNull.Value ? (bool?)GetCacheValue(row, "fld_male") : null;
                PersonNumber = Convert.ToString(GetCacheValue(row, "fld_personnumber"));
                Remarks = Convert.ToString(GetCacheValue(row, "fld_remarks"));
                Telephone = Convert.ToString(GetCacheValue(row, "fld_telephone"));
                UniqueId = Convert.ToString(GetCacheValue(row, "fld_uniqueid"), CultureInfo.InvariantCulture);
                UpdateDate = ToDateTime(Convert.ToString(GetCacheValue(row, "fld_updatedate"), CultureInfo.InvariantCulture));
                ZipCode = Convert.ToString(GetCacheValue(row, "fld_zipcode"));
                // Set on the wrapped object directly, which is what the PersonId setter would also
                // do.
                mia1Object.PersonId = Convert.ToInt32(GetCacheValue(row, "fld_person_id"), CultureInfo.InvariantCulture);
                return true;
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException if columnName is not among the columns captured by
        /// BuildColumnNames.
        /// </summary>
        private object GetCacheValue(object[] values, string columnName)
        {
            return values[columnNames[columnName]];
        }

        /// <summary>
        /// Anything not exactly in yyyyMMddHHmmss form, including the empty string Convert.ToString
        /// gives for DBNull, becomes an empty string; a match is returned as month/day/year then
        /// hour:minute:second.
        /// </summary>
        private string ToDateTime(string date)
        {
            DateTime result;
            if (!DateTime.TryParseExact(date, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return "";

            return result.ToString(CultureInfo.InvariantCulture);
        }
    }
}
