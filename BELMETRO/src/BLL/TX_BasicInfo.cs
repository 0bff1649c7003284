/*
 * Business-layer front for the template database's basic-info table. Every method forwards its
 * arguments unchanged to a SQLiteDAL.TX_BasicInfo reached through ITX_BasicInfo and returns its
 * result, with no checks, caching or state of its own. Besides list reads and a batch insert, it
 * exposes the schema steps (VER table check and creation, column and type updates, new info from
 * an XML file, root guid, extern table, order update), whose SQL and sequence live in the DAL.
 */
using System.Collections.Generic;
using BELMETRO.IDAL;

namespace BELMETRO.BLL
{
    /// <summary>
    /// 业务逻辑 TX_BasicInfo (the template database; the upgrade of a template database made before TX_VER)
    /// </summary>
    public class TX_BasicInfo
    {
        private readonly ITX_BasicInfo dal = new SQLiteDAL.TX_BasicInfo();

        public List<Model.TX_BasicInfo> GetModelList(string strWhere)
        {
            return dal.GetModelList(strWhere);
        }

        public List<Model.TX_ProjectBasicInfo> GetProjectBasicList(string strWhere)
        {
            return dal.GetProjectBasicList(strWhere);
        }

        public void AddList(List<Model.TX_BasicInfo> models)
        {
            dal.AddList(models);
        }

        public bool ExistsTableVER(string tableName)
        {
            return dal.ExistsTableVER(tableName);
        }

        public void UpdateColumn()
        {
            dal.UpdateColumn();
        }

        public void UpdateBasicType()
        {
            dal.UpdateBasicType();
        }

        public void NewBasicInfo(string xmlPath)
        {
            dal.NewBasicInfo(xmlPath);
        }

        public void UpdateRootGuid(string rootGuid)
        {
            dal.UpdateRootGuid(rootGuid);
        }

        public void CreateTableVER(string xmlPath)
        {
            dal.CreateTableVER(xmlPath);
        }

        public void CreateTableBasicInfoExtern(string xmlPath)
        {
            dal.CreateTableBasicInfoExtern(xmlPath);
        }

        public void UpdateAllOrder()
        {
            dal.UpdateAllOrder();
        }
    }
}
