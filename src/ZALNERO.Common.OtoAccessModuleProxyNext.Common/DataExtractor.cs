/*
 * Flattens one integer column of a DataSet's first table into an array, or returns null when there
 * is no table or no row.
 */
using System.Collections.Generic;
using System.Data;

namespace ZALNERO.Common.OtoAccessModuleProxyNext.Common
{
    internal class DataExtractor
    {
        public static int[] GetRow(DataSet dataSet, string columnName)
        {
            if (dataSet.Tables.Count == 0)
                return null;

            DataRowCollection rows;
            rows = dataSet.Tables[0].Rows;

            if (rows.Count == 0)
                return null;

            var valueList = new List<int>();
            foreach (DataRow row in dataSet.Tables[0].Rows)
                valueList.Add((int) row[columnName]);

            var valueArray = new int[rows.Count];

            valueList.CopyTo(valueArray, 0);
            return valueArray;
        }

        public static int[] GetRow(DataSet dataSet)
        {
            return GetRow(dataSet, "fld_id");
        }
    }
}
