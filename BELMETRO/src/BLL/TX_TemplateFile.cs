/*
 * Forwards template-file reads, by guid or by filter, and batch inserts to its own
 * SQLiteDAL.TX_TemplateFile unchanged, with no checks or state of its own.
 */
using System.Collections.Generic;
using BELMETRO.IDAL;

namespace BELMETRO.BLL
{
    /// <summary>
    /// 业务逻辑 TX_TemplateFile (the template database DbHelperSQLite.RepIndex)
    /// </summary>
    public class TX_TemplateFile
    {
        private readonly ITX_TemplateFile dal = new SQLiteDAL.TX_TemplateFile();

        public Model.TX_TemplateFile GetModel(string guid)
        {
            return dal.GetModel(guid);
        }

        public List<Model.TX_TemplateFile> GetModelList(string strWhere)
        {
            return dal.GetModelList(strWhere);
        }

        public void AddList(List<Model.TX_TemplateFile> models)
        {
            dal.AddList(models);
        }
    }
}
