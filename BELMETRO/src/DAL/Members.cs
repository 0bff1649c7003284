/*
 * Maps rows of the MySQL table pre_ucenter_members to pre_ucenter_members model objects. GetList
 * and GetModelByName build and run SELECTs through DbHelperMySQL and get back DataSets.
 * DataRowToModel turns one DataRow into a model, and GetModelByName uses it on the first matching
 * row. The class keeps no state between calls.
 */
using System;
using System.Data;
using System.Text;
using MySql.Data;
using MySql.Data.MySqlClient;
using BELMETRO.DBUtility;//Please add references
namespace BELMETRO.DAL
{
	/// <summary>
	/// 数据访问类:Users
	/// </summary>
	public class Members
	{
		public Members()
		{}
		#region  BasicMethod
        /// <summary>
        /// 表中id最大值
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // The MAX(uid)-based lookup is delegated to DbHelperMySQL; this class only names the
            // column and table.
            return DbHelperMySQL.GetMaxID("uid", "pre_ucenter_members");
        }

        /// <summary>
		/// 得到一个对象实体
		/// </summary>
        public BELMETRO.Model.pre_ucenter_members DataRowToModel(DataRow row)
		{
            BELMETRO.Model.pre_ucenter_members model = new BELMETRO.Model.pre_ucenter_members();
			if (row != null)
			{
                // A database NULL arrives as DBNull, which is not null but prints as "", so the
                // empty-string check leaves uid at its default instead of letting int.Parse throw.
                if (row["uid"] != null && row["uid"].ToString() != "")
				{
                    model.uid = int.Parse(row["uid"].ToString());
				}
                // The text columns are copied as strings, so a DBNull value becomes "" rather than
                // null.
                if (row["username"] != null)
                {
                    model.username = row["username"].ToString();
                }
                if (row["password"] != null)
                {
                    model.password = row["password"].ToString();
                }
                if (row["email"] != null)
                {
                    model.email = row["email"].ToString();
                }
                if (row["myid"] != null)
                {
                    model.myid = row["myid"].ToString();
                }
                if (row["myidkey"] != null)
                {
                    model.myidkey = row["myidkey"].ToString();
                }
                if (row["regip"] != null)
                {
                    model.regip = row["regip"].ToString();
                }
                if (row["salt"] != null)
                {
                    model.salt = row["salt"].ToString();
                }
                if (row["secques"] != null)
                {
                    model.secques = row["secques"].ToString();
                }
                
			}
            return model;
		}

        #region  ExtensionMethod

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select uid,username,password,email,myid,myidkey,regip,salt,secques  ");
            strSql.Append(" FROM pre_ucenter_members ");
            // The whole strWhere text is appended after WHERE without parameters, so it must
            // already be valid SQL; a blank string lists every row.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperMySQL.Query(strSql.ToString());
        }

		#endregion  ExtensionMethod
        #region 成员方法

        /// <summary>
        /// 得到一个对象实体，根据用户名
        /// </summary>
        public BELMETRO.Model.pre_ucenter_members GetModelByName(string userName)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select    uid,username,password,email,myid,myidkey,regip,salt,secques from pre_ucenter_members ");
            // LIMIT 1 means that if several rows share a username, only one of them is mapped.
            strSql.Append(" where userName=@userName LIMIT 1");
            MySqlParameter[] parameters = {
					new MySqlParameter("@userName", MySqlDbType.VarChar, 50)
			};
            parameters[0].Value = userName;


            DataSet ds = DbHelperMySQL.Query(strSql.ToString(), parameters);
            // When no row matches, the result is null, not an empty model.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataRowToModel(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

        #endregion
		#endregion  BasicMethod
	}
}
