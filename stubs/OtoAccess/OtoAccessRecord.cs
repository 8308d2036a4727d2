// Stand-in for the OtoAccess host program's database (MIA): one record of one of its tables, kept
// in memory. Not the real host's code; written from the calls the module proxy makes.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace OtoAccessStandIn
{
    /// <summary>
    /// One record of a table of the stand-in database. Set Id (or, where Id is 0, the record's key
    /// fields) and call Load; SaveNew adds a row and gives the record its new Id; List returns the
    /// rows whose key fields match the ones set here.
    /// </summary>
    internal abstract class OtoAccessRecord
    {
        private readonly DataTable table;
        private readonly string[] keyFields;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        protected OtoAccessRecord(DataSet store, string tableName, string[] columns, params string[] keyFields)
        {
            this.keyFields = keyFields;
            table = store.Tables[tableName];
            if (table == null)
            {
                table = store.Tables.Add(tableName);
                table.Columns.Add("fld_id", typeof(int));
                foreach (string column in columns)
                {
                    table.Columns.Add(column, typeof(object));
                }
            }
        }

        public int Id
        {
            get { return Get<int>("fld_id"); }
            set { Set("fld_id", value); }
        }

        protected DataTable Table
        {
            get { return table; }
        }

        protected T Get<T>(string field)
        {
            object value;
            if (!values.TryGetValue(field, out value) || value == null || value is DBNull)
            {
                return default(T);
            }
            return (T)value;
        }

        protected void Set(string field, object value)
        {
            values[field] = value;
        }

        public void Load()
        {
            DataRow row = Id != 0 ? FindById(Id) : Matching().FirstOrDefault();
            if (row == null)
            {
                return;
            }
            foreach (DataColumn column in table.Columns)
            {
                values[column.ColumnName] = row[column];
            }
        }

        public void Save()
        {
            DataRow row = FindById(Id);
            if (row == null)
            {
                throw new InvalidOperationException("No " + table.TableName + " record has id " + Id + ".");
            }
            Write(row);
        }

        public void SaveNew()
        {
            int newId = table.Rows.Count == 0 ? 1 : table.Rows.Cast<DataRow>().Max(r => (int)r["fld_id"]) + 1;
            Id = newId;
            DataRow row = table.NewRow();
            Write(row);
            table.Rows.Add(row);
        }

        public void Delete()
        {
            DataRow row = FindById(Id);
            if (row != null)
            {
                table.Rows.Remove(row);
            }
        }

        public DataSet List()
        {
            return ToDataSet(Matching());
        }

        protected DataSet ToDataSet(IEnumerable<DataRow> rows)
        {
            var result = new DataSet();
            DataTable copy = table.Clone();
            foreach (DataRow row in rows)
            {
                copy.ImportRow(row);
            }
            result.Tables.Add(copy);
            return result;
        }

        protected DataRow FindById(int id)
        {
            return table.Rows.Cast<DataRow>().FirstOrDefault(r => (int)r["fld_id"] == id);
        }

        private IEnumerable<DataRow> Matching()
        {
            var set = keyFields.Where(f => values.ContainsKey(f) && values[f] != null && !values[f].Equals(0)).ToList();
            return table.Rows.Cast<DataRow>().Where(r => set.All(f => Equals(r[f], values[f])));
        }

        private void Write(DataRow row)
        {
            foreach (KeyValuePair<string, object> value in values)
            {
                if (table.Columns.Contains(value.Key))
                {
                    row[value.Key] = value.Value ?? DBNull.Value;
                }
            }
        }
    }
}
