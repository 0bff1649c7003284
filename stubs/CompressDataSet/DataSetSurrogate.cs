// Stand-in for the CompressDataSet utility's DataSetSurrogate: a serializable copy of a DataSet
// (tables, columns and rows) that BinaryFormatter can write and read.
using System;
using System.Data;

namespace CompressDataSet
{
    /// <summary>
    /// Carries only the DataSet name, table and column names, column types and row values, so keys,
    /// constraints, relations and row states don't survive a round trip, while the CompressDataSet
    /// DataSetSurrogate keeps those too.
    /// </summary>
    [Serializable]
    public class DataSetSurrogate
    {
        private readonly string dataSetName;
        private readonly TableSurrogate[] tables;

        public DataSetSurrogate(DataSet ds)
        {
            dataSetName = ds.DataSetName;
            tables = new TableSurrogate[ds.Tables.Count];
            for (int i = 0; i < tables.Length; i++)
                tables[i] = new TableSurrogate(ds.Tables[i]);
        }

        public DataSet ConvertToDataSet()
        {
            DataSet ds = new DataSet(dataSetName);
            foreach (TableSurrogate t in tables)
                ds.Tables.Add(t.ConvertToDataTable());
            return ds;
        }
    }

    [Serializable]
    internal class TableSurrogate
    {
        private readonly string tableName;
        private readonly string[] columnNames;
        private readonly string[] columnTypes;
        private readonly object[][] rows;

        internal TableSurrogate(DataTable dt)
        {
            tableName = dt.TableName;
            columnNames = new string[dt.Columns.Count];
            columnTypes = new string[dt.Columns.Count];
            for (int i = 0; i < columnNames.Length; i++)
            {
                columnNames[i] = dt.Columns[i].ColumnName;
                columnTypes[i] = dt.Columns[i].DataType.AssemblyQualifiedName;
            }
            rows = new object[dt.Rows.Count][];
            for (int r = 0; r < rows.Length; r++)
            {
                object[] values = dt.Rows[r].ItemArray;
                for (int i = 0; i < values.Length; i++)
                {
                    if (values[i] == DBNull.Value)
                        values[i] = null;
                }
                rows[r] = values;
            }
        }

        internal DataTable ConvertToDataTable()
        {
            DataTable dt = new DataTable(tableName);
            for (int i = 0; i < columnNames.Length; i++)
                dt.Columns.Add(columnNames[i], Type.GetType(columnTypes[i], true));
            foreach (object[] values in rows)
                dt.Rows.Add(values);
            return dt;
        }
    }
}
