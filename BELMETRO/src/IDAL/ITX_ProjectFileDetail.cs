/*
 * Declares the data-access contract for TX_ProjectFileDetail, the rows that tie a project file
 * (ProjectFileGuid) to basic-info entries by cell Position. TX_ProjectFile copies and deletes
 * these rows alongside the files.
 */
using System.Collections.Generic;
using System.Data;

namespace BELMETRO.IDAL
{
    /// <summary>
    /// 接口层 TX_ProjectFileDetail
    /// </summary>
    public interface ITX_ProjectFileDetail
    {
        int Add(BELMETRO.Model.TX_ProjectFileDetail model);
        bool Update(BELMETRO.Model.TX_ProjectFileDetail model);
        bool Delete(int Id);
        BELMETRO.Model.TX_ProjectFileDetail GetModel(BELMETRO.Model.TX_ProjectFileDetail fileDetail);
        BELMETRO.Model.TX_ProjectFileDetail DataRowToModel(DataRow row);
        DataSet GetList(string strWhere);
        int CreateFileDetailByProject(string projectFileId, string targegProjectFileId);
        /// <summary>
        /// This three-argument overload shares its name with the two-argument one above, so callers
        /// pick one by argument count.
        /// </summary>
        int CreateFileDetailByProject(string templateId, string projectFileId, string dbFilePath);
        int CreateFileDetailByTemplate(string templateId, string projectFileId, string dbFilePath);
        void DeleteByProject(string projectFileId, string position);
        DataSet GetCellPositionList(string projectFileId, string projectId);
        BELMETRO.Model.TX_CellPosition DataRowToPosition(DataRow row);
        void DeleteListByProject(string projectId);
        void AddList(List<BELMETRO.Model.TX_ProjectFileDetail> models);
        /// <summary>
        /// Bulk insert from a DataTable, alongside the model-list overload above.
        /// </summary>
        void AddList(DataTable models);
    }
}
