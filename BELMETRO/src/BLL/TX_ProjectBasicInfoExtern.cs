/*
 * Forwards to its own SQLiteDAL.TX_ProjectBasicInfoExtern. GetAllList calls the DAL's GetList with
 * an empty filter, and both AddList overloads hand a batch, as models or as a DataTable, to the
 * DAL.
 */
using System.Collections.Generic;
using System.Data;
using BELMETRO.IDAL;

namespace BELMETRO.BLL
{
    /// <summary>
    /// 业务逻辑 TX_ProjectBasicInfoExtern
    /// </summary>
    public class TX_ProjectBasicInfoExtern
    {
        private readonly ITX_ProjectBasicInfoExtern dal = new SQLiteDAL.TX_ProjectBasicInfoExtern();

        public DataSet GetAllList()
        {
            return dal.GetList("");
        }

        public void AddList(List<Model.TX_ProjectBasicInfoExtern> models)
        {
            dal.AddList(models);
        }

        public void AddList(DataTable table)
        {
            dal.AddList(table);
        }
    }
}
