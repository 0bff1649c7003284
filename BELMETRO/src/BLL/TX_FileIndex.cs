/*
 * Forwards file-index reads, filtered deletes and batch inserts to its own SQLiteDAL.TX_FileIndex
 * without checks. The two insert methods take the same arguments (a database path, a root guid and
 * an int template flag) and differ only in which DAL method they reach, AddList or AddProjectList.
 */
using System.Collections.Generic;
using BELMETRO.IDAL;

namespace BELMETRO.BLL
{
    /// <summary>
    /// 业务逻辑 TX_FileIndex (the program database DbHelperSQLite.AppDb)
    /// </summary>
    public class TX_FileIndex
    {
        private readonly ITX_FileIndex dal = new SQLiteDAL.TX_FileIndex();

        public List<Model.TX_FileIndex> GetModelList(string strWhere)
        {
            return dal.GetModelList(strWhere);
        }

        public void DeleteAllList(string strWhere)
        {
            dal.DeleteAllList(strWhere);
        }

        public void AddList(string dbPath, string rootGuid, int isTemplate)
        {
            dal.AddList(dbPath, rootGuid, isTemplate);
        }

        public void AddProjectList(string dbPath, string rootGuid, int isTemplate)
        {
            dal.AddProjectList(dbPath, rootGuid, isTemplate);
        }
    }
}
