/*
 * Data access for the project basic-info tree in the project database, keyed by Guid through
 * BasicInfoTable. It adds ordering and subtree deletion. It also supplies the extra root columns,
 * so the root row made by NewBasicInfo gets ProjectFileId from the first TX_ProjectDetail row.
 */
using System;
using System.Data.SQLite;
using BELMETRO.DBUtility;
using BELMETRO.IDAL;

namespace BELMETRO.SQLiteDAL
{
    /// <summary>
    /// 数据访问类:TX_ProjectBasicInfo (工程信息树)
    /// </summary>
    public class TX_ProjectBasicInfo : BasicInfoTable<Model.TX_ProjectBasicInfo>, ITX_ProjectBasicInfo
    {
        public TX_ProjectBasicInfo() : base("TX_ProjectBasicInfo", "TX_ProjectBasicInfoExtern")
        {
        }

        public int GetMaxOrder(string parentId, int basicInfoType)
        {
            // ifnull gives 0 when the parent has no children of that type, instead of a NULL that
            // Convert.ToInt32 cannot convert.
            return Convert.ToInt32(DbHelperSQLite.GetSingle(Db, "select ifnull(max(OrderId),0) from TX_ProjectBasicInfo where ParentId=@ParentId and BasicInfoType=@BasicInfoType",
                new SQLiteParameter("@ParentId", parentId), new SQLiteParameter("@BasicInfoType", basicInfoType)));
        }

        /// <summary>删除所有下级</summary>
        public void DeleteListByParent(string parentId)
        {
            // The recursive CTE gathers children, grandchildren and so on; union stops repeats.
            // The row parentId itself is kept.
            DbHelperSQLite.ExecuteSql(Db, "with recursive d(g) as (select Guid from TX_ProjectBasicInfo where ParentId=@ParentId"
                + " union select b.Guid from TX_ProjectBasicInfo b join d on b.ParentId=d.g) delete from TX_ProjectBasicInfo where Guid in (select g from d)",
                new SQLiteParameter("@ParentId", parentId));
        }

        protected override string RootColumns
        {
            get { return ",ProjectFileId"; }
        }

        protected override string RootValues
        {
            get { return ",(select ProjectGuidId from TX_ProjectDetail limit 1)"; }
        }
    }
}
