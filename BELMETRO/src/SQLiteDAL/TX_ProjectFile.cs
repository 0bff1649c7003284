/*
 * Data access for the project file tree: rows are keyed by Guid plus ProjectId and linked by
 * ParentId. Each file's content lives in TX_ProjectFileContent and its cell links in
 * TX_ProjectFileDetail. Changes that span these tables are built as lists of SQL and parameter
 * pairs and passed to DbHelperSQLite.ExecuteSqlTran as one transaction. These changes are deleting
 * a subtree, adding a file with copied links, moving records to a new project id, renaming a Guid
 * and purging deleted files. The Descendants CTE is prefixed to each deleting statement because a
 * CTE lasts for one statement only.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using BELMETRO.DBUtility;
using BELMETRO.IDAL;

namespace BELMETRO.SQLiteDAL
{
    /// <summary>
    /// 数据访问类:TX_ProjectFile (工程文件树: ParentId, OrderId)
    /// </summary>
    public class TX_ProjectFile : TableDal<Model.TX_ProjectFile>, ITX_ProjectFile
    {
        /// <summary>The files below @ParentId at any depth (a CTE named d with column g).</summary>
        const string Descendants = "with recursive d(g) as (select Guid from TX_ProjectFile where ParentId=@ParentId and ProjectId=@ProjectId"
            + " union select f.Guid from TX_ProjectFile f join d on f.ParentId=d.g where f.ProjectId=@ProjectId) ";

        /// <summary>
        /// Update matches on Guid alone, the first key. GetModel and Delete need both values in the
        /// order Guid, ProjectId.
        /// </summary>
        public TX_ProjectFile() : base("TX_ProjectFile", "Guid,ProjectId")
        {
        }

        public Model.TX_ProjectFile GetModelByLinkId(string linkId, string projectId)
        {
            // Returns null when no file of the project has that LinkGuid, and the first row read
            // when several do.
            return ToList(DbHelperSQLite.Query(Db, "select " + ColumnList + " from TX_ProjectFile where LinkGuid=@LinkGuid and ProjectId=@ProjectId",
                new SQLiteParameter("@LinkGuid", linkId), new SQLiteParameter("@ProjectId", projectId))).FirstOrDefault();
        }

        /// <summary>子文件数 (files made from a template hang under the group record "templateGuid_ProjectFile")</summary>
        public int GetMaxCountByTemplate(string parentId, string projectId)
        {
            // Only direct children are counted; deeper descendants are not.
            return Convert.ToInt32(DbHelperSQLite.GetSingle(Db, "select count(1) from TX_ProjectFile where ParentId=@ParentId and ProjectId=@ProjectId", ParentParams(parentId, projectId)));
        }

        public int GetMaxOrderByProjectFile(string parentId, string projectId)
        {
            // ifnull gives 0 for a parent without children.
            return Convert.ToInt32(DbHelperSQLite.GetSingle(Db, "select ifnull(max(OrderId),0) from TX_ProjectFile where ParentId=@ParentId and ProjectId=@ProjectId", ParentParams(parentId, projectId)));
        }

        /// <summary>直接子文件, in OrderId order</summary>
        public List<Model.TX_ProjectFile> GetAllList(string parentId, string projectId)
        {
            return ToList(DbHelperSQLite.Query(Db, "select " + ColumnList + " from TX_ProjectFile where ParentId=@ParentId and ProjectId=@ProjectId order by OrderId", ParentParams(parentId, projectId)));
        }

        /// <summary>删除所有下级文件 with their contents and cell links</summary>
        public void DeleteListByParent(string parentId, string projectId)
        {
            // Details and contents are deleted first because each statement's CTE is recomputed
            // from TX_ProjectFile. Deleting the file rows first would leave the later CTEs empty
            // and the details and contents behind. The parentId row itself is kept.
            DbHelperSQLite.ExecuteSqlTran(Db, new[]
            {
                Statement(Descendants + "delete from TX_ProjectFileDetail where ProjectFileGuid in (select g from d)", ParentParams(parentId, projectId)),
                Statement(Descendants + "delete from TX_ProjectFileContent where ProjectId=@ProjectId and Guid in (select g from d)", ParentParams(parentId, projectId)),
                Statement(Descendants + "delete from TX_ProjectFile where ProjectId=@ProjectId and Guid in (select g from d)", ParentParams(parentId, projectId)),
            });
        }

        public void AddListWithTran(List<Model.TX_ProjectFile> files, List<Model.TX_ProjectFileContent> contents)
        {
            TX_ProjectFileContent contentDal = new TX_ProjectFileContent();
            // Each file and each content becomes one insert of all mapped columns, files first.
            DbHelperSQLite.ExecuteSqlTran(Db, files.Select(InsertStatement).Concat(contents.Select(contentDal.InsertStatement)).ToList());
        }

        /// <summary>Adds a file with its content and the cell links of the file it was made from, in one transaction.</summary>
        public void AddWithTran(Model.TX_ProjectFile file, Model.TX_ProjectFileContent content, string sourceFileGuid)
        {
            // The detail copy reads the rows of sourceFileGuid and writes them under file.Guid. If
            // the source has no links, only the file and its content are added.
            DbHelperSQLite.ExecuteSqlTran(Db, new[]
            {
                InsertStatement(file),
                new TX_ProjectFileContent().InsertStatement(content),
                Statement("insert into TX_ProjectFileDetail(ProjectFileGuid,BasicInfoGuid,Position,BasicInfoType,Dna,[Index]) select @Guid,BasicInfoGuid,Position,BasicInfoType,Dna,[Index] from TX_ProjectFileDetail where ProjectFileGuid=@Source",
                    new SQLiteParameter("@Guid", file.Guid), new SQLiteParameter("@Source", sourceFileGuid)),
            });
        }

        /// <summary>Moves every record of project oldProjectId to newProjectId.</summary>
        public void UpdateProject(string newProjectId, string oldProjectId)
        {
            // Only rows whose ProjectId or ProjectFileId equals oldProjectId change;
            // TX_ProjectDetail.ProjectGuidId is not updated here.
            DbHelperSQLite.ExecuteSqlTran(Db, new[]
            {
                Statement("update TX_ProjectFile set ProjectId=@New where ProjectId=@Old", Ids(newProjectId, oldProjectId)),
                Statement("update TX_ProjectFileContent set ProjectId=@New where ProjectId=@Old", Ids(newProjectId, oldProjectId)),
                Statement("update TX_ProjectBasicInfo set ProjectFileId=@New where ProjectFileId=@Old", Ids(newProjectId, oldProjectId)),
            });
        }

        /// <summary>Gives file oldGuid the Guid newGuid, with its content, children and cell links.</summary>
        public void UpdateGuid(string newGuid, string oldGuid)
        {
            // No ProjectId filter is applied, so the Guid changes in every project that uses it.
            // The ParentId update moves the children under the new Guid.
            DbHelperSQLite.ExecuteSqlTran(Db, new[]
            {
                Statement("update TX_ProjectFile set Guid=@New where Guid=@Old", Ids(newGuid, oldGuid)),
                Statement("update TX_ProjectFile set ParentId=@New where ParentId=@Old", Ids(newGuid, oldGuid)),
                Statement("update TX_ProjectFileContent set Guid=@New where Guid=@Old", Ids(newGuid, oldGuid)),
                Statement("update TX_ProjectFileDetail set ProjectFileGuid=@New where ProjectFileGuid=@Old", Ids(newGuid, oldGuid)),
            });
        }

        /// <summary>Removes the files marked deleted, with their contents and cell links.</summary>
        public void ClearupData()
        {
            // Only rows with IsDeleted=1 are removed; their children with IsDeleted=0 stay.
            // Details and contents go first because their subqueries read TX_ProjectFile.
            DbHelperSQLite.ExecuteSqlTran(Db, new[]
            {
                Statement("delete from TX_ProjectFileDetail where ProjectFileGuid in (select Guid from TX_ProjectFile where IsDeleted=1)"),
                Statement("delete from TX_ProjectFileContent where Guid in (select Guid from TX_ProjectFile where IsDeleted=1)"),
                Statement("delete from TX_ProjectFile where IsDeleted=1"),
            });
        }

        static SQLiteParameter[] ParentParams(string parentId, string projectId)
        {
            return new[] { new SQLiteParameter("@ParentId", parentId), new SQLiteParameter("@ProjectId", projectId) };
        }

        static SQLiteParameter[] Ids(string newId, string oldId)
        {
            return new[] { new SQLiteParameter("@New", newId), new SQLiteParameter("@Old", oldId) };
        }
    }
}
