/*
 * Runs queries against the MySQL database named by the MySqlConnection app setting, or against a
 * built-in local default when that setting is absent. Each Query call opens its own connection,
 * fills a DataSet whose single table is named "ds", and disposes everything before returning.
 */
using System;
using System.Configuration;
using System.Data;
using MySql.Data.MySqlClient;

namespace BELMETRO.DBUtility
{
    /// <summary>
    /// MySQL (用户中心) 数据库访问
    /// </summary>
    public static class DbHelperMySQL
    {
        public static string ConnectionString { get; set; } = ConfigurationManager.AppSettings["MySqlConnection"]
            ?? "Server=127.0.0.1;Port=3306;Database=belmetro;Uid=belmetro;Pwd=belmetro;SslMode=None";

        public static int GetMaxID(string fieldName, string tableName)
        {
            DataSet ds = Query("select max(" + fieldName + ")+1 from " + tableName);
            object obj = ds.Tables[0].Rows[0][0];
            // max()+1 is NULL on an empty table, which becomes 1; a largest value of 7 gives 8.
            return obj == DBNull.Value ? 1 : Convert.ToInt32(obj);
        }

        public static DataSet Query(string sql, params MySqlParameter[] parameters)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(sql, connection))
            using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
            {
                cmd.Parameters.AddRange(parameters);
                DataSet ds = new DataSet();
                da.Fill(ds, "ds");
                return ds;
            }
        }
    }
}
