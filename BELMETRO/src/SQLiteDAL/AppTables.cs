/*
 * Data access for two tables of the program database. Both override Db to return
 * DbHelperSQLite.AppDb whatever IsProject says. TX_FileIndex fills its index by attaching another
 * database file as schema src and copying rows from that file's TX_TemplateFile or TX_ProjectFile
 * in one statement. TX_MainInfo keeps a single row with Id 1.
 */
using System.Data.SQLite;
using System.Linq;
using BELMETRO.DBUtility;
using BELMETRO.IDAL;

namespace BELMETRO.SQLiteDAL
{
    /// <summary>数据访问类:TX_FileIndex (program database DbHelperSQLite.AppDb): the files of the template and project databases, for finding by name</summary>
    public class TX_FileIndex : TableDal<Model.TX_FileIndex>, ITX_FileIndex
    {
        public TX_FileIndex() : base("TX_FileIndex", "FileGuid")
        {
        }

        public override string Db
        {
            get { return DbHelperSQLite.AppDb; }
        }

        public void DeleteAllList(string strWhere)
        {
            DbHelperSQLite.ExecuteSql(Db, "delete from TX_FileIndex" + Where(strWhere));
        }

        /// <summary>Indexes the template files of dbPath (BCType = rootGuid).</summary>
        public void AddList(string dbPath, string rootGuid, int isTemplate)
        {
            // The seven selected values fill FileGuid, FileName, FileType, DBPath, IsTemplate,
            // TemplateRootId and BCType in that order, so @Root goes into both TemplateRootId and
            // BCType.
            AddFrom(dbPath, "select Guid,Name,FileTypeId,@Db,@IsTemplate,@Root,@Root from src.TX_TemplateFile", rootGuid, isTemplate);
        }

        /// <summary>Indexes the project files of dbPath (BCType = '').</summary>
        public void AddProjectList(string dbPath, string rootGuid, int isTemplate)
        {
            AddFrom(dbPath, "select Guid,Name,FileType,@Db,@IsTemplate,@Root,'' from src.TX_ProjectFile where IsDeleted=0", rootGuid, isTemplate);
        }

        void AddFrom(string dbPath, string select, string rootGuid, int isTemplate)
        {
            // The attach uses DbHelperSQLite.LocalPath(dbPath), while the DBPath column stores
            // dbPath exactly as passed. The attach and the insert are sent as one command text.
            DbHelperSQLite.ExecuteSql(Db, "attach database @Src as src; insert into TX_FileIndex(FileGuid,FileName,FileType,DBPath,IsTemplate,TemplateRootId,BCType) " + select,
                new SQLiteParameter("@Src", DbHelperSQLite.LocalPath(dbPath)), new SQLiteParameter("@Db", dbPath),
                new SQLiteParameter("@IsTemplate", isTemplate), new SQLiteParameter("@Root", rootGuid));
        }
    }

    /// <summary>数据访问类:TX_MainInfo (program database; one row, Id 1)</summary>
    public class TX_MainInfo : TableDal<Model.TX_MainInfo>, ITX_MainInfo
    {
        public TX_MainInfo() : base("TX_MainInfo", "Id")
        {
        }

        public override string Db
        {
            get { return DbHelperSQLite.AppDb; }
        }

        public Model.TX_MainInfo GetModel()
        {
            // A missing row yields an empty model rather than null.
            return GetModelList("Id=1").FirstOrDefault() ?? new Model.TX_MainInfo();
        }

        public new void Update(Model.TX_MainInfo model)
        {
            // new hides the inherited Update, which only changes an existing row. Insert or
            // replace on Id 1 also creates the row the first time.
            DbHelperSQLite.ExecuteSql(Db, "insert or replace into TX_MainInfo(Id," + ColumnList + ") values (1," + string.Join(",", Columns.Select(c => "@" + c)) + ")", Params(model));
        }
    }
}
