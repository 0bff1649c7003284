/*
 * Business-layer front for the cell links of project files. Most methods forward to one
 * SQLiteDAL.TX_ProjectFileDetail, but the two list readers build their models here, row by row,
 * from the DAL's DataSet. The creation methods pass database paths through
 * DbHelperSQLite.LocalPath before the DAL sees them. Links come either from another project file
 * or from a template; a template is always read from the database that RepIndex names at call
 * time.
 */
using System.Collections.Generic;
using System.Data;
using BELMETRO.DBUtility;
using BELMETRO.IDAL;

namespace BELMETRO.BLL
{
    /// <summary>
    /// 业务逻辑 TX_ProjectFileDetail (当前工程数据库)
    /// </summary>
    public class TX_ProjectFileDetail
    {
        private readonly ITX_ProjectFileDetail dal = new SQLiteDAL.TX_ProjectFileDetail();

        public int Add(Model.TX_ProjectFileDetail model)
        {
            return dal.Add(model);
        }

        public bool Update(Model.TX_ProjectFileDetail model)
        {
            return dal.Update(model);
        }

        public bool Delete(int Id)
        {
            return dal.Delete(Id);
        }

        public Model.TX_ProjectFileDetail GetModel(Model.TX_ProjectFileDetail fileDetail)
        {
            return dal.GetModel(fileDetail);
        }

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public List<Model.TX_ProjectFileDetail> GetModelList(string strWhere)
        {
            List<Model.TX_ProjectFileDetail> list = new List<Model.TX_ProjectFileDetail>();
            // Only the first table of the DataSet is read; no matching rows give an empty list,
            // not null.
            foreach (DataRow row in dal.GetList(strWhere).Tables[0].Rows)
            {
                list.Add(dal.DataRowToModel(row));
            }
            return list;
        }

        public int CreateFileDetailByProject(string projectFileId, string targegProjectFileId)
        {
            return dal.CreateFileDetailByProject(projectFileId, targegProjectFileId);
        }

        public int CreateFileDetailByProject(string templateId, string projectFileId, string dbFilePath)
        {
            // dbFilePath goes through LocalPath so Windows separators work on other systems; the
            // two-string overload takes no path.
            return dal.CreateFileDetailByProject(templateId, projectFileId, DbHelperSQLite.LocalPath(dbFilePath));
        }

        /// <summary>
        /// 由模板创建单元格关联. Callers pass an area/user/year; the rows come from the template database (DbHelperSQLite.RepIndex).
        /// </summary>
        public int CreateFileDetailByTemplate(string templateId, string projectFileId, object owner)
        {
            // RepIndex is read on every call, so changing it redirects later template copies.
            return dal.CreateFileDetailByTemplate(templateId, projectFileId, DbHelperSQLite.LocalPath(DbHelperSQLite.RepIndex));
        }

        public void DeleteByProject(string projectFileId, string position)
        {
            dal.DeleteByProject(projectFileId, position);
        }

        public List<Model.TX_CellPosition> GetCellPositionList(string projectFileId, string projectId)
        {
            List<Model.TX_CellPosition> list = new List<Model.TX_CellPosition>();
            // Follows the same pattern as GetModelList, with DataRowToPosition mapping each row of
            // the first table.
            foreach (DataRow row in dal.GetCellPositionList(projectFileId, projectId).Tables[0].Rows)
            {
                list.Add(dal.DataRowToPosition(row));
            }
            return list;
        }

        public void DeleteListByProject(string projectId)
        {
            dal.DeleteListByProject(projectId);
        }

        public void AddList(List<Model.TX_ProjectFileDetail> models)
        {
            dal.AddList(models);
        }

        public void AddList(DataTable models)
        {
            dal.AddList(models);
        }
    }
}
