using System;
using System.Data.SQLite;
using System.IO;
using BELMETRO.DBUtility;
using Xunit;

namespace BELMETRO.Tests
{
    /// <summary>The data tests share the static database paths, so they run one at a time.</summary>
    [CollectionDefinition("Data")]
    public class DataCollection : ICollectionFixture<DataDb.Cleanup>
    {
    }

    public static class DataDb
    {
        static readonly System.Collections.Generic.List<string> made = new System.Collections.Generic.List<string>();

        /// <summary>Deletes the databases the tests made.</summary>
        public class Cleanup : IDisposable
        {
            public void Dispose()
            {
                made.ForEach(File.Delete);
            }
        }

        /// <summary>A new database made from the shipped schema, made the current project.</summary>
        public static string NewProject()
        {
            string path = NewFile(false);
            DbHelperSQLite.ProjectDb = path;
            return path;
        }

        public static string NewFile(bool template)
        {
            string path = Path.Combine(Path.GetTempPath(), "belmetro-" + Guid.NewGuid().ToString("N") + ".db");
            DbHelperSQLite.CreateDatabase(path, template);
            made.Add(path);
            return path;
        }

        public static void Exec(string db, string sql, params object[] values)
        {
            SQLiteParameter[] ps = new SQLiteParameter[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                ps[i] = new SQLiteParameter("@p" + i, values[i]);
            }
            DbHelperSQLite.ExecuteSql(db, sql, ps);
        }
    }
}
