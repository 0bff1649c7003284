/*
 * Forwards each query helper to DbHelperSQLite with DbHelperSQLite.ProjectDb as the target
 * database, so callers of the current project database pass only SQL and parameters. Every method
 * is a direct pass-through: results, null handling and errors are whatever the matching
 * DbHelperSQLite method gives. ProjectDb is read again on each call.
 */
using System.Collections;
using System.Data;
using System.Data.SQLite;

namespace BELMETRO.DBUtility
{
    /// <summary>
    /// 当前工程数据库 (DbHelperSQLite.ProjectDb) 访问
    /// </summary>
    public static class DbHelperSQLiteForProject
    {
        public static int GetMaxID(string fieldName, string tableName)
        {
            return DbHelperSQLite.GetMaxID(DbHelperSQLite.ProjectDb, fieldName, tableName);
        }

        public static bool Exists(string sql, params SQLiteParameter[] parameters)
        {
            return DbHelperSQLite.Exists(DbHelperSQLite.ProjectDb, sql, parameters);
        }

        public static object GetSingle(string sql, params SQLiteParameter[] parameters)
        {
            return DbHelperSQLite.GetSingle(DbHelperSQLite.ProjectDb, sql, parameters);
        }

        public static int ExecuteSql(string sql, params SQLiteParameter[] parameters)
        {
            return DbHelperSQLite.ExecuteSql(DbHelperSQLite.ProjectDb, sql, parameters);
        }

        public static DataSet Query(string sql, params SQLiteParameter[] parameters)
        {
            return DbHelperSQLite.Query(DbHelperSQLite.ProjectDb, sql, parameters);
        }

        /// <summary>
        /// sqlList is handed on unchanged; how its keys and values are read is up to
        /// DbHelperSQLite.ExecuteSqlTran.
        /// </summary>
        public static void ExecuteSqlTran(Hashtable sqlList)
        {
            DbHelperSQLite.ExecuteSqlTran(DbHelperSQLite.ProjectDb, sqlList);
        }
    }
}
