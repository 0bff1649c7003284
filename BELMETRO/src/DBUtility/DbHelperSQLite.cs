/*
 * Static SQLite access keyed by database path: each helper opens a fresh connection to the path it
 * is given, runs one command or one transaction, and disposes everything before returning. The
 * paths in use sit in four static properties, three of them seeded from app settings. The program
 * database is built from the embedded project.sql when AppDb is read while its file is missing.
 * The same script also builds an in-memory schema that UpgradeTable compares an existing database
 * against, adding missing tables and columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace BELMETRO.DBUtility
{
    /// <summary>
    /// SQLite 数据库访问: the database paths in use and the helpers that take a path.
    /// </summary>
    public static class DbHelperSQLite
    {
        /// <summary>当前工程数据库 (the one holder every other name for it points at)</summary>
        public static string ProjectDb { get; set; } = ConfigurationManager.AppSettings["ProjectDatabase"] ?? "";

        /// <summary>源工程数据库 (read by a BLL after SetProjectDal(false))</summary>
        public static string ProjectIndex { get; set; } = "";

        /// <summary>模板数据库</summary>
        public static string RepIndex { get; set; } = ConfigurationManager.AppSettings["TemplateDatabase"] ?? "";

        /// <summary>程序数据库 (settings, file index); made from the schema on first use</summary>
        public static string AppDb
        {
            get
            {
                // Checked on every read, so a deleted program database is rebuilt at the next
                // access; the file test goes through LocalPath, as the connection does.
                if (!File.Exists(LocalPath(appDb)))
                {
                    CreateDatabase(appDb);
                }
                return appDb;
            }
            set { appDb = value; }
        }

        /// <summary>
        /// Without the AppDatabase setting, the program database is belmetro.db in the
        /// application's base directory.
        /// </summary>
        static string appDb = ConfigurationManager.AppSettings["AppDatabase"] ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "belmetro.db");

        /// <summary>Windows path separators to the local ones (the native library opens the file itself).</summary>
        public static string LocalPath(string path)
        {
            // Windows and null paths come back unchanged; elsewhere every backslash becomes '/',
            // so "data\a.db" opens as "data/a.db".
            return Path.DirectorySeparatorChar == '\\' || path == null ? path : path.Replace('\\', '/');
        }

        public static SQLiteConnection Open(string db)
        {
            // Built through SQLiteConnectionStringBuilder, so a path containing spaces or ';' is
            // quoted in the connection string.
            SQLiteConnection connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = LocalPath(db) }.ToString());
            connection.Open();
            return connection;
        }

        static SQLiteCommand Command(SQLiteConnection connection, string sql, SQLiteParameter[] parameters)
        {
            SQLiteCommand cmd = new SQLiteCommand(sql, connection);
            if (parameters != null)
            {
                foreach (SQLiteParameter p in parameters)
                {
                    // Null values become DBNull.Value so SQL sees NULL; this changes the caller's
                    // parameter objects in place.
                    if (p.Value == null)
                    {
                        p.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }

        public static int ExecuteSql(string db, string sql, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection connection = Open(db))
            using (SQLiteCommand cmd = Command(connection, sql, parameters))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public static object GetSingle(string db, string sql, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection connection = Open(db))
            using (SQLiteCommand cmd = Command(connection, sql, parameters))
            {
                object obj = cmd.ExecuteScalar();
                // ExecuteScalar gives null for no rows and DBNull for a NULL value; both come back
                // as null, so callers test only one case.
                return obj == null || obj == DBNull.Value ? null : obj;
            }
        }

        public static DataSet Query(string db, string sql, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection connection = Open(db))
            using (SQLiteCommand cmd = Command(connection, sql, parameters))
            using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
            {
                DataSet ds = new DataSet();
                da.Fill(ds, "ds");
                return ds;
            }
        }

        /// <summary>Runs each key (SQL, a StringBuilder or string) with its SQLiteParameter[] in one transaction.</summary>
        public static void ExecuteSqlTran(string db, Hashtable sqlList)
        {
            List<KeyValuePair<string, SQLiteParameter[]>> list = new List<KeyValuePair<string, SQLiteParameter[]>>();
            foreach (DictionaryEntry entry in sqlList)
            {
                // Hashtable enumeration does not follow insertion order, so the statements run in
                // hash order, while the IEnumerable overload keeps the given order. A null value
                // arrives as a null array, which Command accepts.
                list.Add(new KeyValuePair<string, SQLiteParameter[]>(entry.Key.ToString(), (SQLiteParameter[])entry.Value));
            }
            ExecuteSqlTran(db, list);
        }

        /// <summary>Runs the statements in order in one transaction.</summary>
        public static void ExecuteSqlTran(string db, IEnumerable<KeyValuePair<string, SQLiteParameter[]>> sqlList)
        {
            using (SQLiteConnection connection = Open(db))
            using (SQLiteTransaction trans = connection.BeginTransaction())
            {
                // Every statement shares one connection and transaction; if any statement throws,
                // Commit is never reached, and disposing the uncommitted transaction rolls all of
                // them back.
                foreach (KeyValuePair<string, SQLiteParameter[]> entry in sqlList)
                {
                    using (SQLiteCommand cmd = Command(connection, entry.Key, entry.Value))
                    {
                        cmd.Transaction = trans;
                        cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                    }
                }
                trans.Commit();
            }
        }

        public static int GetMaxID(string db, string fieldName, string tableName)
        {
            // On an empty table, max()+1 is NULL, GetSingle returns null and the result is 1; a
            // largest value of 41 gives 42.
            object obj = GetSingle(db, "select max(" + fieldName + ")+1 from " + tableName);
            return obj == null ? 1 : Convert.ToInt32(obj);
        }

        public static bool Exists(string db, string sql, params SQLiteParameter[] parameters)
        {
            object obj = GetSingle(db, sql, parameters);
            // No row or a zero count gives false; the scalar must convert to an int, as a
            // count(...) does.
            return obj != null && Convert.ToInt32(obj) > 0;
        }

        /// <summary>Makes an empty project database (all tables of sql/project.sql) at path; a template database also gets the seed template.</summary>
        public static void CreateDatabase(string path, bool template = false)
        {
            // For a template, both scripts are concatenated and run as one command text against
            // the same path.
            ExecuteSql(path, Script("project.sql") + (template ? Script("template.sql") : ""));
        }

        /// <summary>Creates a missing table and adds the columns an older database lacks, as sql/project.sql declares them.</summary>
        public static void UpgradeTable(string db, string table)
        {
            using (SQLiteConnection schema = new SQLiteConnection("Data Source=:memory:"))
            {
                schema.Open();
                // An in-memory database built from project.sql supplies the declared shape of the
                // table; it disappears when schema is disposed.
                new SQLiteCommand(Script("project.sql"), schema).ExecuteNonQuery();
                SQLiteCommand find = new SQLiteCommand("select sql from sqlite_master where name=@name", schema);
                find.Parameters.AddWithValue("@name", table);
                string create = Convert.ToString(find.ExecuteScalar());
                DataTable have = Query(db, "pragma table_info(" + table + ")").Tables[0];
                if (have.Rows.Count == 0)
                {
                    ExecuteSql(db, create);
                    return;
                }
                DataSet want = new DataSet();
                new SQLiteDataAdapter("pragma table_info(" + table + ")", schema).Fill(want);
                // Only adds: columns present in the database but absent from the script stay, and
                // existing columns are not retyped. A script column C of type TEXT with default ''
                // that the database lacks produces alter table T add column [C] TEXT default ''.
                foreach (DataRow column in want.Tables[0].Rows)
                {
                    if (have.Select("name='" + column["name"] + "'").Length == 0)
                    {
                        ExecuteSql(db, "alter table " + table + " add column [" + column["name"] + "] " + column["type"]
                            + (column["dflt_value"] == DBNull.Value ? "" : " default " + column["dflt_value"]));
                    }
                }
            }
        }

        static string Script(string name)
        {
            // Scripts are embedded resources named "BELMETRO.sql." plus the file name; a missing
            // resource gives a null stream, and the StreamReader constructor then throws.
            using (StreamReader reader = new StreamReader(typeof(DbHelperSQLite).Assembly.GetManifestResourceStream("BELMETRO.sql." + name)))
            {
                return reader.ReadToEnd();
            }
        }

        public static void ClearPool()
        {
            SQLiteConnection.ClearAllPools();
        }

        public static bool ProjectDbIsCorrect(string path)
        {
            return HasTables(path, "TX_ProjectFile", "TX_ProjectDetail");
        }

        public static bool TemplateDbIsCorrect(string path)
        {
            return HasTables(path, "TX_TemplateFile", "TX_BasicInfo");
        }

        static bool HasTables(string path, string table1, string table2)
        {
            try
            {
                // The file is checked before any connection is opened, and the query counts how
                // many of the two names exist as tables, so only 2 means both are present; any
                // exception gives false.
                return File.Exists(LocalPath(path)) && Convert.ToInt32(GetSingle(path,
                    "select count(1) from sqlite_master where type='table' and name in (@t1,@t2)",
                    new SQLiteParameter("@t1", table1), new SQLiteParameter("@t2", table2))) == 2;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
