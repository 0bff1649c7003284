/*
 * Forwards its one query to its own SQLiteDAL.TX_BasicInfoExtern and returns the DAL's list of
 * project-side extern models unchanged.
 */
using System.Collections.Generic;
using BELMETRO.IDAL;

namespace BELMETRO.BLL
{
    /// <summary>
    /// 业务逻辑 TX_BasicInfoExtern (the template database)
    /// </summary>
    public class TX_BasicInfoExtern
    {
        private readonly ITX_BasicInfoExtern dal = new SQLiteDAL.TX_BasicInfoExtern();

        public List<Model.TX_ProjectBasicInfoExtern> GetProjectBasicList(string strWhere)
        {
            return dal.GetProjectBasicList(strWhere);
        }
    }
}
