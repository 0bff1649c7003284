/*
 * Business-layer front for the project information tree: every method passes its arguments
 * straight to one SQLiteDAL.TX_ProjectBasicInfo and returns what it returns. The only state is the
 * DAL's IsProject switch, set through SetProjectDal and kept by this instance for all later calls.
 * Alongside single-row and list access, it carries the same schema-upgrade steps as
 * BLL.TX_BasicInfo, applied here through the project-side DAL.
 */
using System.Collections.Generic;
using System.Data;
using BELMETRO.IDAL;

namespace BELMETRO.BLL
{
    /// <summary>
    /// 业务逻辑 TX_ProjectBasicInfo (工程信息树; the upgrade of a project database made before TX_VER)
    /// </summary>
    public class TX_ProjectBasicInfo
    {
        private readonly ITX_ProjectBasicInfo dal = new SQLiteDAL.TX_ProjectBasicInfo();

        /// <summary>
        /// The switch lives on this object's own DAL, so it holds for every later call here until
        /// it is set again, and it does not affect other BLL.TX_ProjectBasicInfo instances.
        /// </summary>
        public void SetProjectDal(bool isProject)
        {
            dal.IsProject = isProject;
        }

        public bool Add(Model.TX_ProjectBasicInfo model)
        {
            return dal.Add(model);
        }

        public bool Update(Model.TX_ProjectBasicInfo model)
        {
            return dal.Update(model);
        }

        public bool Delete(string guid)
        {
            return dal.Delete(guid);
        }

        public void DeleteListByParent(string parentId)
        {
            dal.DeleteListByParent(parentId);
        }

        public Model.TX_ProjectBasicInfo GetModel(string guid)
        {
            return dal.GetModel(guid);
        }

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public List<Model.TX_ProjectBasicInfo> GetModelList(string strWhere)
        {
            return dal.GetModelList(strWhere);
        }

        public int GetMaxOrder(string parentId, int basicInfoType)
        {
            return dal.GetMaxOrder(parentId, basicInfoType);
        }

        public void AddList(List<Model.TX_ProjectBasicInfo> models)
        {
            dal.AddList(models);
        }

        /// <summary>
        /// Takes rows already in table form, such as a table from the DataSet that GetList returns.
        /// </summary>
        public void AddList(DataTable table)
        {
            dal.AddList(table);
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
