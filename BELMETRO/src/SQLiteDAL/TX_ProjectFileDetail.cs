/*
 * Reads and writes the TX_ProjectFileDetail table in the project SQLite database through
 * DbHelperSQLiteForProject. Each row links a project file (ProjectFileGuid) to a basic-info entry
 * at a cell Position, with a type, a DNA string and an index. The single-row methods use bound
 * parameters, while GetList and GetRecordCount append raw filter text. The bulk paths copy rows in
 * several ways: from another project file, from a template in an attached database file, from a
 * model list, or from a DataTable read by DataRowToModelRemote. Several of these batch their
 * statements into a Hashtable that ExecuteSqlTran runs. DataRowToModel and DataRowToPosition turn
 * query rows back into models.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SQLite;
using BELMETRO.IDAL;
using BELMETRO.DBUtility;//Please add references
using System.Collections;
using System.Collections.Generic;
namespace BELMETRO.SQLiteDAL
{
    /// <summary>
    /// 数据访问类:TX_ProjectFileDetail
    /// </summary>
    public class TX_ProjectFileDetail : ITX_ProjectFileDetail
    {
        public int GetMaxId()
        {
            // The MAX(Id)-based lookup is delegated to the helper; this method only names the
            // column and table.
            return DbHelperSQLiteForProject.GetMaxID("Id", "TX_ProjectFileDetail");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from TX_ProjectFileDetail");
            strSql.Append(" where Id=@Id");
            SQLiteParameter[] parameters = { 
					new SQLiteParameter("@Id", DbType.Int32,4)			};
            parameters[0].Value = Id;
            // The helper judges existence from the count(1) result, so a missing Id gives false.
            return DbHelperSQLiteForProject.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(BELMETRO.Model.TX_ProjectFileDetail model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into TX_ProjectFileDetail(");
            // Index is wrapped in brackets because INDEX is an SQLite keyword and cannot stand
            // bare as a column name.
            strSql.Append("ProjectFileGuid,BasicInfoGuid,Position,BasicInfoType,Dna,[Index])");
            strSql.Append(" values (");
            strSql.Append("@ProjectFileGuid,@BasicInfoGuid,@Position,@BasicInfoType,@Dna,@index)");
            // The second statement returns the rowid of the row just inserted, and GetSingle reads
            // it as the method's result.
            strSql.Append(";select LAST_INSERT_ROWID()");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ProjectFileGuid", DbType.String),
					new SQLiteParameter("@BasicInfoGuid", DbType.String),
					new SQLiteParameter("@Position", DbType.String),
					new SQLiteParameter("@BasicInfoType", DbType.Int32,8),
                    new SQLiteParameter("@Dna", DbType.String),
					new SQLiteParameter("@index", DbType.Int32,8)};
            parameters[0].Value = model.ProjectFileGuid;
            parameters[1].Value = model.BasicInfoGuid;
            parameters[2].Value = model.Position;
            parameters[3].Value = model.BasicInfoType;
            parameters[4].Value = model.Dna;
            parameters[5].Value = model.Index;

            object obj = DbHelperSQLiteForProject.GetSingle(strSql.ToString(), parameters);
            // When the helper yields nothing, the result is 0, so callers cannot tell a failure
            // from a zero id.
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(BELMETRO.Model.TX_ProjectFileDetail model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update TX_ProjectFileDetail set ");
            strSql.Append("ProjectFileGuid=@ProjectFileGuid,");
            strSql.Append("BasicInfoGuid=@BasicInfoGuid,");
            strSql.Append("Position=@Position,");
            strSql.Append("BasicInfoType=@BasicInfoType,");
            // SQLite matches column names without regard to case, so DNA and [index] here address
            // the same columns that Add writes as Dna and [Index].
            strSql.Append("DNA=@DNA,");
            strSql.Append("[index]=@index");
            strSql.Append(" where Id=@Id");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ProjectFileGuid", DbType.String),
					new SQLiteParameter("@BasicInfoGuid", DbType.String),
					new SQLiteParameter("@Position", DbType.String),
					new SQLiteParameter("@BasicInfoType", DbType.Int32,8),
                    new SQLiteParameter("@DNA", DbType.String),
					new SQLiteParameter("@index", DbType.Int32,8),
					new SQLiteParameter("@Id", DbType.Int32,8)};
            parameters[0].Value = model.ProjectFileGuid;
            parameters[1].Value = model.BasicInfoGuid;
            parameters[2].Value = model.Position;
            parameters[3].Value = model.BasicInfoType;
            parameters[4].Value = model.Dna;
            parameters[5].Value = model.Index;
            parameters[6].Value = model.Id;

            int rows = DbHelperSQLiteForProject.ExecuteSql(strSql.ToString(), parameters);
            // False means no row had the given Id, so nothing was changed.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int Id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from TX_ProjectFileDetail ");
            strSql.Append(" where Id=@Id");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@Id", DbType.Int32,4)			};
            parameters[0].Value = Id;

            int rows = DbHelperSQLiteForProject.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string Idlist)
        {
            StringBuilder ids = new StringBuilder();
            // Only comma-separated parts that parse as integers are kept. For example, "3, x,7"
            // becomes "3,7", and "x" is dropped. This keeps the list that is put into the IN
            // clause numeric.
            if (Idlist != null)
            {
                foreach (string part in Idlist.Split(','))
                {
                    int id;
                    if (int.TryParse(part.Trim(), out id))
                    {
                        if (ids.Length > 0)
                        {
                            ids.Append(",");
                        }
                        ids.Append(id);
                    }
                }
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from TX_ProjectFileDetail ");
            strSql.Append(" where Id in (" + ids.ToString() + ")  ");
            int rows = DbHelperSQLiteForProject.ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public BELMETRO.Model.TX_ProjectFileDetail GetModel(int Id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Id,ProjectFileGuid,BasicInfoGuid,Position,BasicInfoType,dna,[Index] from TX_ProjectFileDetail ");
            strSql.Append(" where Id=@Id");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@Id", DbType.Int32,4)			};
            parameters[0].Value = Id;

            BELMETRO.Model.TX_ProjectFileDetail model = new BELMETRO.Model.TX_ProjectFileDetail();
            DataSet ds = DbHelperSQLiteForProject.Query(strSql.ToString(), parameters);
            // Only the first row is mapped, and no row gives null.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataRowToModel(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public BELMETRO.Model.TX_ProjectFileDetail DataRowToModel(DataRow row)
        {
            BELMETRO.Model.TX_ProjectFileDetail model = new BELMETRO.Model.TX_ProjectFileDetail();
            if (row != null)
            {
                // DBNull values print as "", so numeric fields with no value keep their defaults
                // instead of going through int.Parse.
                if (row["Id"] != null && row["Id"].ToString() != "")
                {
                    model.Id = int.Parse(row["Id"].ToString());
                }
                if (row["ProjectFileGuid"] != null)
                {
                    model.ProjectFileGuid = row["ProjectFileGuid"].ToString();
                }
                if (row["BasicInfoGuid"] != null)
                {
                    model.BasicInfoGuid = row["BasicInfoGuid"].ToString();
                }
                if (row["Position"] != null)
                {
                    model.Position = row["Position"].ToString();
                }
                // DataRow column lookup falls back to a case-insensitive match, so "DNA" finds the
                // dna column the SELECT returns and "index" finds [Index].
                if (row["DNA"] != null)
                {
                    model.Dna = row["DNA"].ToString();
                }
                if (row["BasicInfoType"] != null && row["BasicInfoType"].ToString() != "")
                {
                    model.BasicInfoType = int.Parse(row["BasicInfoType"].ToString());
                }
                if (row["index"] != null && row["index"].ToString() != "")
                {
                    model.Index = int.Parse(row["index"].ToString());
                }

            }
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Id,ProjectFileGuid,BasicInfoGuid,Position,BasicInfoType,dna,[Index] ");
            strSql.Append(" FROM TX_ProjectFileDetail ");
            // strWhere is appended as raw SQL after WHERE, and a blank string returns the whole
            // table.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQLiteForProject.Query(strSql.ToString());
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) FROM TX_ProjectFileDetail ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            object obj = DbHelperSQLiteForProject.GetSingle(strSql.ToString());
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }

        #region  BasicMethod

        #endregion  BasicMethod

        #region  ExtensionMethod

        /// <summary>
        /// 通过项目模板创建文件
        /// </summary>
        /// <param name="projectFileId"></param>
        /// <param name="targegProjectFileId"></param>
        /// <returns></returns>
        public int CreateFileDetailByProject(string projectFileId, string targegProjectFileId)
        {
            // ExecuteSqlTran takes a Hashtable that maps each statement to its parameter array;
            // here it holds a single entry.
            Hashtable ht = new Hashtable();

            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into TX_ProjectFileDetail(");
            strSql.Append("ProjectFileGuid,BasicInfoGuid,Position,BasicInfoType,dna,[Index])");
            // The INSERT … SELECT copies every detail row of the source file and only swaps
            // ProjectFileGuid for the target, so position, type, DNA and index stay the same.
            strSql.Append("select @targegProjectFileId,BasicInfoGuid,Position,BasicInfoType,dna,[index] from TX_ProjectFileDetail  ");
            strSql.Append(" where ProjectFileGuid=@ProjectFileGuid");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ProjectFileGuid", DbType.String),
					new SQLiteParameter("@targegProjectFileId", DbType.String)
               };//创建的时候 guid相同
            parameters[0].Value = projectFileId;
            parameters[1].Value = targegProjectFileId;

            ht.Add(strSql, parameters);
            DbHelperSQLiteForProject.ExecuteSqlTran(ht);

            // The result is 0 whatever happens, since the number of copied rows is not read back.
            return 0;
        }
        /// <summary>
        /// 通过项目模板创建文件
        /// </summary>
        /// <param name="templateId"></param>
        /// <param name="projectFileId"></param>
        /// <param name="dbFilePath"></param>
        /// <returns></returns>
        public int CreateFileDetailByTemplate(string templateId, string projectFileId, string dbFilePath)
        {

            StringBuilder strSql = new StringBuilder();
            // ATTACH makes the template database file reachable as mydb for the rest of this
            // batch; the file path is bound as a parameter.
            strSql.Append(" ATTACH DATABASE @dbFilePath AS mydb;");
            strSql.Append("insert into TX_ProjectFileDetail(");
            strSql.Append("ProjectFileGuid,BasicInfoGuid,Position,BasicInfoType,dna,[Index]) ");
            // Through the LEFT JOIN, a template detail without a matching TX_BasicInfo guid is
            // still inserted, with NULL type and DNA. Index is always 0 for rows made from a
            // template.
            strSql.Append("select @projectFileId,a.BasicInfoId,a.Position,b.BasicInfoType ,b.dna,0 from mydb.TX_TemplateFileDetail a left join  mydb.TX_BasicInfo  b on a.BasicInfoId = b.guid  ");
            strSql.Append(" where a.templateId=@templateId");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@projectFileId", DbType.String),
					new SQLiteParameter("@templateId", DbType.String),
					new SQLiteParameter("@dbFilePath", DbType.String)};//创建的时候 guid不同
            parameters[0].Value = projectFileId;
            parameters[1].Value = templateId;
            parameters[2].Value = dbFilePath;
            // The batch ends without a SELECT, so the value GetSingle yields does not come from a
            // LAST_INSERT_ROWID query.
            object obj = DbHelperSQLiteForProject.GetSingle(strSql.ToString(), parameters);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }
        /// <summary>
        /// 通过项目模板创建文件
        /// </summary>
        /// <param name="templateId"></param>
        /// <param name="projectFileId"></param>
        /// <param name="dbFilePath"></param>
        /// <returns></returns>
        public int CreateFileDetailByProject(string templateId, string projectFileId, string dbFilePath)
        {


            StringBuilder strSql = new StringBuilder();
            strSql.Append(" ATTACH DATABASE @dbFilePath AS mydb;");
            strSql.Append("insert into TX_ProjectFileDetail(");
            strSql.Append("ProjectFileGuid,BasicInfoGuid,Position,BasicInfoType,dna,[Index]) ");
            strSql.Append("select @projectFileId,BasicInfoGuid,Position,BasicInfoType,dna,[index] from mydb.TX_ProjectFileDetail  ");
            strSql.Append(" where ProjectFileGuid=@templateId");
            // After a multi-row insert, LAST_INSERT_ROWID gives the rowid of the last row
            // inserted, not a count of the rows.
            strSql.Append(";select LAST_INSERT_ROWID()");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@projectFileId", DbType.String),
					new SQLiteParameter("@templateId", DbType.String),
					new SQLiteParameter("@dbFilePath", DbType.String)};//创建的时候 guid不同
            parameters[0].Value = projectFileId;
            parameters[1].Value = templateId;
            parameters[2].Value = dbFilePath;
            object obj = DbHelperSQLiteForProject.GetSingle(strSql.ToString(), parameters);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }
        /// <summary>
        /// 得到文件模型通过文件模型和 单元格地址
        /// </summary>
        /// <param name="fileDetail"></param>
        /// <returns></returns>
        public Model.TX_ProjectFileDetail GetModel(Model.TX_ProjectFileDetail fileDetail)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Id,ProjectFileGuid,BasicInfoGuid,Position,BasicInfoType,dna,[Index] from TX_ProjectFileDetail ");
            strSql.Append(" where ProjectFileGuid=@ProjectFileGuid");
            // Applying LOWER to both sides makes the cell address match regardless of case, so
            // "a1" finds a row stored as "A1"; only the first match is returned.
            strSql.Append(" and LOWER(Position)=LOWER(@Position)");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ProjectFileGuid", DbType.String),
					new SQLiteParameter("@Position", DbType.String)};
            parameters[0].Value = fileDetail.ProjectFileGuid;
            parameters[1].Value = fileDetail.Position;

            DataSet ds = DbHelperSQLiteForProject.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataRowToModel(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// This uses the same file guid and case-insensitive position match as
        /// GetModel(fileDetail), deleting every matching row. Nothing is returned, so the number of
        /// deleted rows is not reported.
        /// </summary>
        public void DeleteByProject(string projectFileId, string position)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete   from TX_ProjectFileDetail");
            strSql.Append(" where projectFileGuid=@projectFileGuid and LOWER(position)=LOWER(@position)");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@projectFileGuid", DbType.String),
					new SQLiteParameter("@position", DbType.String)};
            parameters[0].Value = projectFileId;
            parameters[1].Value = position;

            DbHelperSQLiteForProject.ExecuteSql(strSql.ToString(), parameters);

        }
        /// <summary>
        /// 获取文件单元格和其对应的 业务的内容
        /// </summary>
        /// <param name="projectFileId"></param>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public DataSet GetCellPositionList(string projectFileId, string projectId)
        {
            StringBuilder strSql = new StringBuilder();
            // A detail row joins a project basic-info row either by guid or by equal DNA. The
            // a.dna<>'' test stops empty DNA values from matching each other. One cell can come
            // back more than once if several basic-info rows match it.
            strSql.Append("select a.Position ,b.Content,a.[index],b.BasicInfoType,b.DNA from TX_ProjectFileDetail a left join TX_ProjectBasicInfo b on (a.BasicInfoGuid= b.Guid  or (a.dna= b.dna and a.dna<>''))");
            strSql.Append(" where a.ProjectFileGuid=@ProjectFileGuid  ");
            // Because the filter is on a column of b, cells with no matching basic-info row (where
            // b is NULL) are dropped, so the LEFT JOIN behaves like an inner join here.
            strSql.Append(" and  b.ProjectFileId=@projectId  ");

            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ProjectFileGuid", DbType.String),
                     new SQLiteParameter("@projectId", DbType.String)
               };
            parameters[0].Value = projectFileId;
            parameters[1].Value = projectId;

            return DbHelperSQLiteForProject.Query(strSql.ToString(), parameters);

        }

        /// <summary>
        /// This maps one row of GetCellPositionList into a TX_CellPosition. The BasicInfoType
        /// column lands in BasicTypeId, and empty Position, index or type values keep the model's
        /// defaults.
        /// </summary>
        public BELMETRO.Model.TX_CellPosition DataRowToPosition(DataRow row)
        {
            Model.TX_CellPosition model = new Model.TX_CellPosition();
            if (row != null)
            {

                if (row["Position"] != null && row["Position"].ToString() != "")
                {
                    model.Position = row["Position"].ToString();
                }
                if (row["Content"] != null)
                {
                    model.Content = row["Content"].ToString();
                }
                if (row["index"] != null && row["index"].ToString() != "")
                {
                    model.Index = int.Parse(row["index"].ToString());

                }
                if (row["BasicInfoType"] != null && row["BasicInfoType"].ToString() != "")
                {
                    model.BasicTypeId = int.Parse(row["BasicInfoType"].ToString());

                }
                if (row["DNA"] != null)
                {
                    model.DNA = row["DNA"].ToString();
                }
            }
            return model;
        }

        /// <summary>
        /// 根据项目删除对应的记录
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public void DeleteListByProject(string projectId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from TX_ProjectFileDetail where ProjectFileGuid in (");
            // The subquery gathers the guids of every TX_ProjectFile in the project, so the detail
            // rows of all that project's files are removed in one statement.
            strSql.Append(" select guid from TX_ProjectFile where ProjectId=@projectId)");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@projectId", DbType.String)};
            parameters[0].Value = projectId;
            DbHelperSQLiteForProject.ExecuteSql(strSql.ToString(), parameters);

        }

        public void AddList(List<Model.TX_ProjectFileDetail> models)
        {
            Hashtable ht = new Hashtable();
            foreach (Model.TX_ProjectFileDetail model in models)
            {

                // A new StringBuilder is made for each model because the Hashtable is keyed by
                // object reference. If one builder were reused, Hashtable.Add would throw on the
                // duplicate key.
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into TX_ProjectFileDetail(");
                strSql.Append("ProjectFileGuid,BasicInfoGuid,Position,BasicInfoType,dna,[Index])");
                strSql.Append(" values (");
                strSql.Append("@ProjectFileGuid,@BasicInfoGuid,@Position,@BasicInfoType,@dna,@index)");
                strSql.Append(";select LAST_INSERT_ROWID()");
                SQLiteParameter[] parameters = {
					new SQLiteParameter("@ProjectFileGuid", DbType.String),
					new SQLiteParameter("@BasicInfoGuid", DbType.String),
					new SQLiteParameter("@Position", DbType.String),
					new SQLiteParameter("@BasicInfoType", DbType.Int32,8),
                    new SQLiteParameter("@dna", DbType.String),
					new SQLiteParameter("@index", DbType.Int32,8)};
                parameters[0].Value = model.ProjectFileGuid;
                parameters[1].Value = model.BasicInfoGuid;
                parameters[2].Value = model.Position;
                parameters[3].Value = model.BasicInfoType;
                parameters[4].Value = model.Dna;
                parameters[5].Value = model.Index;

                ht.Add(strSql, parameters);
            }
            // All queued inserts are handed to ExecuteSqlTran together, in one call.
            DbHelperSQLiteForProject.ExecuteSqlTran(ht);
        }

        /// <summary>
        /// 批量增加数据（远程数据表）
        /// </summary>
        /// <param name="models"></param>
        public void AddList(DataTable models)
        {
            Hashtable ht = new Hashtable();
            for (int i = 0; i < models.Rows.Count; i++)
            {
                // Each DataTable row is converted first; the Id it holds is not inserted, so the
                // new rows get fresh ids.
                Model.TX_ProjectFileDetail model = DataRowToModelRemote(models.Rows[i]);

                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into TX_ProjectFileDetail(");
                strSql.Append("ProjectFileGuid,BasicInfoGuid,Position,BasicInfoType,dna,[Index])");
                strSql.Append(" values (");
                strSql.Append("@ProjectFileGuid,@BasicInfoGuid,@Position,@BasicInfoType,@dna,@index)");
                strSql.Append(";select LAST_INSERT_ROWID()");
                SQLiteParameter[] parameters = {
					new SQLiteParameter("@ProjectFileGuid", DbType.String),
					new SQLiteParameter("@BasicInfoGuid", DbType.String),
					new SQLiteParameter("@Position", DbType.String),
					new SQLiteParameter("@BasicInfoType", DbType.Int32,8),
                    new SQLiteParameter("@dna", DbType.String),
					new SQLiteParameter("@index", DbType.Int32,8)};
                parameters[0].Value = model.ProjectFileGuid;
                parameters[1].Value = model.BasicInfoGuid;
                parameters[2].Value = model.Position;
                parameters[3].Value = model.BasicInfoType;
                parameters[4].Value = model.Dna;
                parameters[5].Value = model.Index;

                // A separate StringBuilder per row keeps the Hashtable keys distinct, in the same
                // way as the list overload.
                ht.Add(strSql, parameters);
            }
            DbHelperSQLiteForProject.ExecuteSqlTran(ht);
        }

        /// <summary>
        /// 得到一个对象实体（远程数据行，导出时 GetList 的列）
        /// </summary>
        public BELMETRO.Model.TX_ProjectFileDetail DataRowToModelRemote(DataRow row)
        {
            BELMETRO.Model.TX_ProjectFileDetail model = new BELMETRO.Model.TX_ProjectFileDetail();
            if (row != null)
            {
                if (row["Id"] != null && row["Id"].ToString() != "")
                {
                    model.Id = int.Parse(row["Id"].ToString());
                }
                if (row["ProjectFileGuid"] != null)
                {
                    model.ProjectFileGuid = row["ProjectFileGuid"].ToString();
                }
                if (row["BasicInfoGuid"] != null)
                {
                    model.BasicInfoGuid = row["BasicInfoGuid"].ToString();
                }
                if (row["Position"] != null)
                {
                    model.Position = row["Position"].ToString();
                }
                if (row["DNA"] != null)
                {
                    model.Dna = row["DNA"].ToString();
                }
                if (row["BasicInfoType"] != null && row["BasicInfoType"].ToString() != "")
                {
                    model.BasicInfoType = int.Parse(row["BasicInfoType"].ToString());
                }
                // This reads the same columns as DataRowToModel. The Index column name follows the
                // [Index] alias in GetList, whose rows this method is meant to map.
                if (row["Index"] != null && row["Index"].ToString() != "")
                {
                    model.Index = int.Parse(row["Index"].ToString());
                }
            }
            return model;
        }
        #endregion  ExtensionMethod
    }
}
