/*
 * Declares the per-table interfaces of the data layer, most of them ITableDal<T> plus operations
 * specific to one table. Project-database tables and template-database tables share the generic
 * CRUD. IBasicInfoTable groups the steps for upgrading an older database, and both basic-info
 * trees implement it through BasicInfoTable. ITX_MainInfo stands apart: it does not extend
 * ITableDal and exposes one read and one write of a single row.
 */
using System.Collections.Generic;
using System.Data;
using BELMETRO.Model;

namespace BELMETRO.IDAL
{
    /// <summary>接口层 TX_ProjectFile</summary>
    public interface ITX_ProjectFile : ITableDal<TX_ProjectFile>
    {
        TX_ProjectFile GetModelByLinkId(string linkId, string projectId);
        /// <summary>
        /// Returns the number of direct children of parentId in the project, not a maximum of any
        /// column.
        /// </summary>
        int GetMaxCountByTemplate(string parentId, string projectId);
        int GetMaxOrderByProjectFile(string parentId, string projectId);
        List<TX_ProjectFile> GetAllList(string parentId, string projectId);
        void DeleteListByParent(string parentId, string projectId);
        void AddListWithTran(List<TX_ProjectFile> files, List<TX_ProjectFileContent> contents);
        /// <summary>
        /// The cell links of sourceFileGuid are copied onto the new file in the same transaction.
        /// </summary>
        void AddWithTran(TX_ProjectFile file, TX_ProjectFileContent content, string sourceFileGuid);
        void UpdateProject(string newProjectId, string oldProjectId);
        void UpdateGuid(string newGuid, string oldGuid);
        void ClearupData();
    }

    /// <summary>接口层 TX_ProjectFileContent</summary>
    public interface ITX_ProjectFileContent : ITableDal<TX_ProjectFileContent>
    {
    }

    /// <summary>接口层 TX_ProjectDetail</summary>
    public interface ITX_ProjectDetail : ITableDal<TX_ProjectDetail>
    {
        void UpdateProjectCount();
        void ModifyProjectDetailOpenDate(TX_ProjectDetail detail);
    }

    /// <summary>接口层 TX_ProjectBasicInfo / TX_BasicInfo: the basic-info tree and the upgrade of an older database</summary>
    public interface IBasicInfoTable
    {
        /// <summary>
        /// A blank tableName checks for TX_VER.
        /// </summary>
        bool ExistsTableVER(string tableName);
        void UpdateColumn();
        /// <summary>
        /// Sets BasicInfoType to 1 wherever it is 0 or null, so calling it after NewBasicInfo would
        /// also turn the new root's type 0 into 1.
        /// </summary>
        void UpdateBasicType();
        void NewBasicInfo(string xmlPath);
        /// <summary>
        /// Rows other than the root get RootGuid = rootGuid, and rows with no ParentId are moved
        /// under the root.
        /// </summary>
        void UpdateRootGuid(string rootGuid);
        void CreateTableVER(string xmlPath);
        void CreateTableBasicInfoExtern(string xmlPath);
        void UpdateAllOrder();
    }

    /// <summary>接口层 TX_ProjectBasicInfo</summary>
    public interface ITX_ProjectBasicInfo : ITableDal<TX_ProjectBasicInfo>, IBasicInfoTable
    {
        int GetMaxOrder(string parentId, int basicInfoType);
        void DeleteListByParent(string parentId);
    }

    /// <summary>接口层 TX_BasicInfo (template database)</summary>
    public interface ITX_BasicInfo : ITableDal<TX_BasicInfo>, IBasicInfoTable
    {
        List<TX_ProjectBasicInfo> GetProjectBasicList(string strWhere);
    }

    /// <summary>接口层 TX_ProjectBasicInfoExtern</summary>
    public interface ITX_ProjectBasicInfoExtern : ITableDal<TX_ProjectBasicInfoExtern>
    {
    }

    /// <summary>接口层 TX_BasicInfoExtern (template database)</summary>
    public interface ITX_BasicInfoExtern : ITableDal<TX_BasicInfoExtern>
    {
        List<TX_ProjectBasicInfoExtern> GetProjectBasicList(string strWhere);
    }

    /// <summary>接口层 TX_TemplateFile (template database)</summary>
    public interface ITX_TemplateFile : ITableDal<TX_TemplateFile>
    {
    }

    /// <summary>接口层 TX_TemplateFileDetail (template database)</summary>
    public interface ITX_TemplateFileDetail : ITableDal<TX_TemplateFileDetail>
    {
    }

    /// <summary>接口层 TX_FileIndex (program database)</summary>
    public interface ITX_FileIndex : ITableDal<TX_FileIndex>
    {
        /// <summary>
        /// A blank strWhere adds no clause and deletes every row.
        /// </summary>
        void DeleteAllList(string strWhere);
        void AddList(string dbPath, string rootGuid, int isTemplate);
        /// <summary>
        /// Differs from AddList by reading TX_ProjectFile, skipping rows with IsDeleted=1 and
        /// leaving BCType empty.
        /// </summary>
        void AddProjectList(string dbPath, string rootGuid, int isTemplate);
    }

    /// <summary>接口层 TX_MainInfo (program database)</summary>
    public interface ITX_MainInfo
    {
        /// <summary>
        /// Returns a new default model, never null, when row 1 is missing.
        /// </summary>
        TX_MainInfo GetModel();
        /// <summary>
        /// Creates row 1 on the first save and overwrites it afterwards.
        /// </summary>
        void Update(TX_MainInfo model);
    }
}
