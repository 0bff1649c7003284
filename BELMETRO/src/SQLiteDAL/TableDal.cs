/*
 * Generic reflection-based CRUD for one SQLite table whose column names match T's writable
 * properties. The constructor fixes the table name, the key columns and the mapped properties, and
 * every statement is built from these. Values go in as @Name parameters, and rows come back
 * through DataRowToModel. Single statements run through DbHelperSQLite.Query, GetSingle or
 * ExecuteSql on Db. Batches run as lists of SQL and parameter pairs through ExecuteSqlTran.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using BELMETRO.DBUtility;

namespace BELMETRO.SQLiteDAL
{
    /// <summary>
    /// 数据访问基类: the generated CRUD set for one table whose columns are named after the model's properties.
    /// Update finds the row by the first key column; GetModel and Delete by all of them.
    /// </summary>
    public abstract class TableDal<T> where T : class, new()
    {
        protected readonly string Table;
        readonly string[] keys;
        readonly PropertyInfo[] columns;

        protected TableDal(string table, string keys, string notColumns = "")
        {
            Table = table;
            // Keys stay in the order given; for example, "Guid,ProjectId" makes Guid the first
            // key, the only one Update uses.
            this.keys = keys.Split(',');
            // Read-only properties are skipped. notColumns "FilePath" drops FilePath, and the
            // default "" splits to one empty name, which excludes nothing.
            columns = typeof(T).GetProperties().Where(p => p.CanWrite && !notColumns.Split(',').Contains(p.Name)).ToArray();
        }

        /// <summary>true: the current project database; false: DbHelperSQLite.ProjectIndex</summary>
        public bool IsProject { get; set; } = true;

        public virtual string Db
        {
            // Tables of the program database override Db.
            get { return IsProject ? DbHelperSQLite.ProjectDb : DbHelperSQLite.ProjectIndex; }
        }

        protected IEnumerable<string> Columns
        {
            get { return columns.Select(p => p.Name); }
        }

        protected string ColumnList
        {
            get { return string.Join(",", columns.Select(p => "[" + p.Name + "]")); }
        }

        public DataSet GetList(string strWhere)
        {
            // strWhere is raw SQL appended as given.
            return DbHelperSQLite.Query(Db, "select " + ColumnList + " from " + Table + Where(strWhere));
        }

        public List<T> GetModelList(string strWhere)
        {
            return ToList(GetList(strWhere));
        }

        public int GetRecordCount(string strWhere)
        {
            return Convert.ToInt32(DbHelperSQLite.GetSingle(Db, "select count(1) from " + Table + Where(strWhere)));
        }

        public T GetModel(params object[] keyValues)
        {
            // Expects one value per key column in key order, for example GetModel(guid, projectId)
            // for keys "Guid,ProjectId".
            return ToList(DbHelperSQLite.Query(Db, "select " + ColumnList + " from " + Table + " where " + KeyWhere(keys.Length), KeyParams(keyValues))).FirstOrDefault();
        }

        public bool Add(T model)
        {
            return DbHelperSQLite.ExecuteSql(Db, InsertSql(columns.Select(p => p.Name)), Params(model)) > 0;
        }

        public bool Update(T model)
        {
            // The first key is left out of SET and used in WHERE, and the other key columns are
            // rewritten from the model. With keys Guid,ProjectId, a row is matched on Guid alone.
            string set = string.Join(",", columns.Where(p => p.Name != keys[0]).Select(p => "[" + p.Name + "]=@" + p.Name));
            return DbHelperSQLite.ExecuteSql(Db, "update " + Table + " set " + set + " where [" + keys[0] + "]=@" + keys[0], Params(model)) > 0;
        }

        public bool Delete(params object[] keyValues)
        {
            return DbHelperSQLite.ExecuteSql(Db, "delete from " + Table + " where " + KeyWhere(keys.Length), KeyParams(keyValues)) > 0;
        }

        public void AddList(IEnumerable<T> models)
        {
            DbHelperSQLite.ExecuteSqlTran(Db, models.Select(InsertStatement).ToList());
        }

        /// <summary>Inserts the rows of a table read elsewhere (import); columns this table lacks are left out.</summary>
        public void AddList(DataTable table)
        {
            // Only mapped properties that the DataTable also has are inserted, so a table with
            // extra or fewer columns still loads.
            List<string> names = columns.Select(p => p.Name).Where(n => table.Columns.Contains(n)).ToList();
            string sql = InsertSql(names);
            // Each DataRow becomes its own insert with the same SQL, all run in one ExecuteSqlTran
            // batch.
            DbHelperSQLite.ExecuteSqlTran(Db, table.Rows.Cast<DataRow>().Select(row =>
                new KeyValuePair<string, SQLiteParameter[]>(sql, names.Select(n => new SQLiteParameter("@" + n, row[n])).ToArray())).ToList());
        }

        public virtual T DataRowToModel(DataRow row)
        {
            T model = new T();
            foreach (PropertyInfo p in columns)
            {
                // A column missing from the result is treated like NULL, and the property keeps
                // its default.
                object value = row.Table.Columns.Contains(p.Name) ? row[p.Name] : DBNull.Value;
                if (value != DBNull.Value)
                {
                    // A bool read as an integer is true for any non-zero value, so a stored 2
                    // reads as true. A byte[] is assigned as is, and every other type goes through
                    // Convert.ChangeType.
                    p.SetValue(model, p.PropertyType == typeof(bool) ? (value is bool ? value : Convert.ToInt64(value) != 0)
                        : p.PropertyType == typeof(byte[]) ? value : Convert.ChangeType(value, p.PropertyType));
                }
            }
            return model;
        }

        protected List<T> ToList(DataSet ds)
        {
            // Only the first table of the DataSet is read.
            return ds.Tables[0].Rows.Cast<DataRow>().Select(DataRowToModel).ToList();
        }

        internal KeyValuePair<string, SQLiteParameter[]> InsertStatement(T model)
        {
            // TX_ProjectFile calls this on a TX_ProjectFileContent instance to batch content
            // inserts with its own.
            return new KeyValuePair<string, SQLiteParameter[]>(InsertSql(columns.Select(p => p.Name)), Params(model));
        }

        protected static KeyValuePair<string, SQLiteParameter[]> Statement(string sql, params SQLiteParameter[] parameters)
        {
            return new KeyValuePair<string, SQLiteParameter[]>(sql, parameters);
        }

        protected static string Where(string strWhere)
        {
            // A blank or all-space strWhere adds no clause, so every row is affected. A null
            // strWhere throws at Trim.
            return strWhere.Trim() != "" ? " where " + strWhere : "";
        }

        protected string InsertSql(IEnumerable<string> names)
        {
            return "insert into " + Table + "(" + string.Join(",", names.Select(n => "[" + n + "]")) + ") values (" + string.Join(",", names.Select(n => "@" + n)) + ")";
        }

        string KeyWhere(int count)
        {
            return string.Join(" and ", keys.Take(count).Select(k => "[" + k + "]=@" + k));
        }

        SQLiteParameter[] KeyParams(object[] keyValues)
        {
            // The i-th value binds to the i-th key column, and passing more values than keys
            // throws IndexOutOfRangeException.
            return keyValues.Select((v, i) => new SQLiteParameter("@" + keys[i], v)).ToArray();
        }

        protected SQLiteParameter[] Params(T model)
        {
            // Every mapped property becomes @Name with its current value, keys included, which
            // Update needs for its WHERE.
            return columns.Select(p => new SQLiteParameter("@" + p.Name, p.GetValue(model))).ToArray();
        }
    }
}
