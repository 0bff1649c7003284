/*
 * Forwards filtered reads and batch inserts of template file detail rows to its own
 * SQLiteDAL.TX_TemplateFileDetail and returns the DAL's list unchanged.
 */
using System.Collections.Generic;
using BELMETRO.IDAL;

namespace BELMETRO.BLL
{
    /// <summary>
    /// 业务逻辑 TX_TemplateFileDetail (the template database)
    /// </summary>
    public class TX_TemplateFileDetail
    {
        private readonly ITX_TemplateFileDetail dal = new SQLiteDAL.TX_TemplateFileDetail();

        public List<Model.TX_TemplateFileDetail> GetModelList(string strWhere)
        {
            return dal.GetModelList(strWhere);
        }

        public void AddList(List<Model.TX_TemplateFileDetail> models)
        {
            dal.AddList(models);
        }
    }
}
