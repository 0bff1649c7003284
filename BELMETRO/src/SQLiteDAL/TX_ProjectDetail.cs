/*
 * Data access for the single TX_ProjectDetail row of a project database. The constructor leaves
 * FilePath out of the mapped columns. Each model read back gets FilePath set to the database it
 * came from, and ModifyProjectDetailOpenDate later writes to that same file.
 */
using System;
using System.Data;
using System.Data.SQLite;
using BELMETRO.DBUtility;
using BELMETRO.IDAL;

namespace BELMETRO.SQLiteDAL
{
    /// <summary>
    /// 数据访问类:TX_ProjectDetail (one row per project database; FilePath is the database read)
    /// </summary>
    public class TX_ProjectDetail : TableDal<Model.TX_ProjectDetail>, ITX_ProjectDetail
    {
        public TX_ProjectDetail() : base("TX_ProjectDetail", "ProjectGuidId", "FilePath")
        {
        }

        public override Model.TX_ProjectDetail DataRowToModel(DataRow row)
        {
            Model.TX_ProjectDetail model = base.DataRowToModel(row);
            // FilePath records the database this row was read from, whichever of ProjectDb or
            // ProjectIndex IsProject chose.
            model.FilePath = Db;
            return model;
        }

        /// <summary>更新工程文件数</summary>
        public void UpdateProjectCount()
        {
            // Counts only the project's files that are not deleted and are not the project's own
            // record, the one whose Guid equals its ProjectId.
            DbHelperSQLite.ExecuteSql(Db, "update TX_ProjectDetail set FileCount=(select count(1) from TX_ProjectFile f where f.ProjectId=TX_ProjectDetail.ProjectGuidId and f.Guid<>f.ProjectId and f.IsDeleted=0)");
        }

        /// <summary>记录打开时间 in the project's own database</summary>
        public void ModifyProjectDetailOpenDate(Model.TX_ProjectDetail detail)
        {
            DbHelperSQLite.ExecuteSql(detail.FilePath, "update TX_ProjectDetail set ModifyDate=@ModifyDate where ProjectGuidId=@ProjectGuidId",
                new SQLiteParameter("@ModifyDate", DateTime.Now), new SQLiteParameter("@ProjectGuidId", detail.ProjectGuidId));
        }
    }
}
