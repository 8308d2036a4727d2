using System.Collections.Generic;
using System.Data;

namespace ZALNERO.Common.OtoAccessModuleProxyNext.Common
{
    internal class DataExtractor
    {
        public static int[] GetRow(DataSet ds, string columnName)
        {
            if (ds.Tables.Count == 0)
                return null;

            DataRowCollection colrow;
            colrow = ds.Tables[0].Rows;

            if (colrow.Count == 0)
                return null;

            var valueList = new List<int>();
            foreach (DataRow dr in ds.Tables[0].Rows)
                valueList.Add((int) dr[columnName]);

            var valueArray = new int[colrow.Count];

            valueList.CopyTo(valueArray, 0);
            return valueArray;
        }

        public static int[] GetRow(DataSet ds)
        {
            return GetRow(ds, "fld_id");
        }
    }
}
