/*
 * Forwards content-row calls for project files to one SQLiteDAL.TX_ProjectFileContent, keyed by
 * file guid and projectId, with batch inserts as models or a DataTable. SetProjectDal flips the
 * DAL's IsProject switch for this instance only.
 */
using System.Collections.Generic;
using System.Data;
using BELMETRO.IDAL;

namespace BELMETRO.BLL
{
    /// <summary>
    /// 业务逻辑 TX_ProjectFileContent
    /// </summary>
    public class TX_ProjectFileContent
    {
        private readonly ITX_ProjectFileContent dal = new SQLiteDAL.TX_ProjectFileContent();

        public void SetProjectDal(bool isProject)
        {
            dal.IsProject = isProject;
        }

        public bool Add(Model.TX_ProjectFileContent model)
        {
            return dal.Add(model);
        }

        public bool Update(Model.TX_ProjectFileContent model)
        {
            return dal.Update(model);
        }

        public bool Delete(string guid, string projectId)
        {
            return dal.Delete(guid, projectId);
        }

        public Model.TX_ProjectFileContent GetModel(string guid, string projectId)
        {
            return dal.GetModel(guid, projectId);
        }

        public List<Model.TX_ProjectFileContent> GetModelList(string strWhere)
        {
            return dal.GetModelList(strWhere);
        }

        /// <summary>
        /// Takes no filter; the result is whatever the DAL's GetList returns for an empty condition
        /// string.
        /// </summary>
        public DataSet GetAllList()
        {
            return dal.GetList("");
        }

        public void AddList(List<Model.TX_ProjectFileContent> models)
        {
            dal.AddList(models);
        }

        public void AddList(DataTable table)
        {
            dal.AddList(table);
        }
    }
}
