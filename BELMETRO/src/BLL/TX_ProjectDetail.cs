/*
 * Business-layer front for project detail rows: each method forwards to one
 * SQLiteDAL.TX_ProjectDetail and returns its result unchanged. GetModelByProject is a renamed
 * pass-through to the DAL's GetModel, keyed by the project guid.
 */
using System.Collections.Generic;
using System.Data;
using BELMETRO.IDAL;

namespace BELMETRO.BLL
{
    /// <summary>
    /// 业务逻辑 TX_ProjectDetail (the current project database)
    /// </summary>
    public class TX_ProjectDetail
    {
        private readonly ITX_ProjectDetail dal = new SQLiteDAL.TX_ProjectDetail();

        public bool Add(Model.TX_ProjectDetail model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// The password form saves a changed Password and IsEncrypt through this method after
        /// editing the shared current-project object.
        /// </summary>
        public bool Update(Model.TX_ProjectDetail model)
        {
            return dal.Update(model);
        }

        public bool Delete(string projectGuidId)
        {
            return dal.Delete(projectGuidId);
        }

        public Model.TX_ProjectDetail GetModelByProject(string projectGuidId)
        {
            return dal.GetModel(projectGuidId);
        }

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public List<Model.TX_ProjectDetail> GetModelList(string strWhere)
        {
            return dal.GetModelList(strWhere);
        }

        public void UpdateProjectCount()
        {
            dal.UpdateProjectCount();
        }

        public void ModifyProjectDetailOpenDate(Model.TX_ProjectDetail detail)
        {
            dal.ModifyProjectDetailOpenDate(detail);
        }
    }
}
