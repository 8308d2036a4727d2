// Stand-in for the OtoAccess host program's database (MIA): the table joining clients to their
// session groups. Not the real host's code; written from the calls the module proxy makes.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace OtoAccessStandIn
{
    /// <summary>
    /// Which session groups belong to which client, and the examiner who opened each.
    /// </summary>
    internal class SessionGroupLinks
    {
        private readonly DataTable table;

        public SessionGroupLinks(DataSet store)
        {
            table = store.Tables["client_sessiongroup"];
            if (table == null)
            {
                table = store.Tables.Add("client_sessiongroup");
                table.Columns.Add("fld_client_id", typeof(int));
                table.Columns.Add("fld_sessiongroup_id", typeof(int));
                table.Columns.Add("fld_examiner_id", typeof(int));
            }
        }

        public void Add(int clientId, int sessionGroupId, int examinerId)
        {
            table.Rows.Add(clientId, sessionGroupId, examinerId);
        }

        public List<int> GroupsOf(int clientId)
        {
            return table.Rows.Cast<DataRow>()
                .Where(r => (int)r["fld_client_id"] == clientId)
                .Select(r => (int)r["fld_sessiongroup_id"])
                .ToList();
        }
    }
}
