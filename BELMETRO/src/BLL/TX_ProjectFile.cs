/*
 * Business-layer front for a project's file records: each method forwards to one
 * SQLiteDAL.TX_ProjectFile, and most take a projectId beside the file guid. The DAL's IsProject
 * switch, set by SetProjectDal, decides for this instance which database later calls use. Batch
 * inserts come as model lists or DataTables, and the two transaction methods hand file rows and
 * their content rows to the DAL together. ClearupPool goes past the DAL to DbHelperSQLite.
 */
using System.Collections.Generic;
using System.Data;
using BELMETRO.DBUtility;
using BELMETRO.IDAL;

namespace BELMETRO.BLL
{
    /// <summary>
    /// 业务逻辑 TX_ProjectFile
    /// </summary>
    public class TX_ProjectFile
    {
        private readonly ITX_ProjectFile dal = new SQLiteDAL.TX_ProjectFile();

        /// <summary>true: the current project database; false: the source project DbHelperSQLite.ProjectIndex</summary>
        public void SetProjectDal(bool isProject)
        {
            // The setting is held by this object's own DAL until it is set again; another
            // BLL.TX_ProjectFile instance keeps its own setting.
            dal.IsProject = isProject;
        }

        public bool Add(Model.TX_ProjectFile model)
        {
            return dal.Add(model);
        }

        public bool Update(Model.TX_ProjectFile model)
        {
            return dal.Update(model);
        }

        public bool Delete(string guid, string projectId)
        {
            return dal.Delete(guid, projectId);
        }

        public void DeleteListByParent(string parentId, string projectId)
        {
            dal.DeleteListByParent(parentId, projectId);
        }

        public Model.TX_ProjectFile GetModel(string guid, string projectId)
        {
            return dal.GetModel(guid, projectId);
        }

        /// <summary>
        /// Makes the same DAL call as GetModel, so the two names are interchangeable.
        /// </summary>
        public Model.TX_ProjectFile GetModelByGuidAndProject(string guid, string projectId)
        {
            return dal.GetModel(guid, projectId);
        }

        public Model.TX_ProjectFile GetModelByLinkId(string linkId, string projectId)
        {
            return dal.GetModelByLinkId(linkId, projectId);
        }

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public List<Model.TX_ProjectFile> GetModelList(string strWhere)
        {
            return dal.GetModelList(strWhere);
        }

        public int GetRecordCount(string strWhere)
        {
            return dal.GetRecordCount(strWhere);
        }

        public int GetMaxCountByTemplate(string parentId, string projectId)
        {
            return dal.GetMaxCountByTemplate(parentId, projectId);
        }

        public int GetMaxOrderByProjectFile(string parentId, string projectId)
        {
            return dal.GetMaxOrderByProjectFile(parentId, projectId);
        }

        public List<Model.TX_ProjectFile> GetAllList(string parentId, string projectId)
        {
            return dal.GetAllList(parentId, projectId);
        }

        public void AddList(List<Model.TX_ProjectFile> models)
        {
            dal.AddList(models);
        }

        public void AddList(DataTable table)
        {
            dal.AddList(table);
        }

        public void AddListWithTran(List<Model.TX_ProjectFile> files, List<Model.TX_ProjectFileContent> contents)
        {
            dal.AddListWithTran(files, contents);
        }

        /// <summary>
        /// sourceFileGuid is handed to the DAL in the same call as the new file and its content.
        /// </summary>
        public void AddWithTran(Model.TX_ProjectFile file, Model.TX_ProjectFileContent content, string sourceFileGuid)
        {
            dal.AddWithTran(file, content, sourceFileGuid);
        }

        /// <summary>
        /// Both this method and UpdateGuid take the new value first and the old one second.
        /// </summary>
        public void UpdateProject(string newProjectId, string oldProjectId)
        {
            dal.UpdateProject(newProjectId, oldProjectId);
        }

        public void UpdateGuid(string newGuid, string oldGuid)
        {
            dal.UpdateGuid(newGuid, oldGuid);
        }

        /// <summary>Closes the pooled connections, so that a project file can be deleted.</summary>
        public void ClearupPool()
        {
            // SQLiteConnection.ClearAllPools is process-wide, so this clears pooled connections to
            // every database, not only the project file.
            DbHelperSQLite.ClearPool();
        }

        public void ClearupData()
        {
            dal.ClearupData();
        }
    }
}
