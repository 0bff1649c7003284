using System;
using System.Data.SQLite;
using BELMETRO.DBUtility;

namespace BELMETRO.SQLiteDAL
{
    /// <summary>
    /// 数据访问基类: a basic-info tree (TX_ProjectBasicInfo, TX_BasicInfo) and the upgrade of a database made before TX_VER
    /// </summary>
    public abstract class BasicInfoTable<T> : TableDal<T> where T : class, new()
    {
        readonly string externTable;

        protected BasicInfoTable(string table, string externTable) : base(table, "Guid")
        {
            this.externTable = externTable;
        }

        /// <summary>表是否存在 (a blank name means TX_VER)</summary>
        public bool ExistsTableVER(string tableName)
        {
            return DbHelperSQLite.Exists(Db, "select count(1) from sqlite_master where type='table' and name=@name",
                new SQLiteParameter("@name", string.IsNullOrWhiteSpace(tableName) ? "TX_VER" : tableName.Trim()));
        }

        public void UpdateColumn()
        {
            DbHelperSQLite.UpgradeTable(Db, Table);
        }

        /// <summary>Type 0 is the root's; older entries without a type become project info (1).</summary>
        public void UpdateBasicType()
        {
            DbHelperSQLite.ExecuteSql(Db, "update " + Table + " set BasicInfoType=1 where ifnull(BasicInfoType,0)=0");
        }

        /// <summary>添加根目录结点 "工程信息" (type 0); its RootGuid is '' while the older entries' is null.</summary>
        public void NewBasicInfo(string xmlPath)
        {
            DbHelperSQLite.ExecuteSql(Db, "insert into " + Table + "(Guid,ParentId,RootGuid,Name,Content,BasicInfoType,OrderId,IsRoot,IsDeleted,CreateDate,ModifyDate"
                + RootColumns + ") values (@Guid,'','',@Name,'',0,0,1,0,@Date,@Date" + RootValues + ")",
                new SQLiteParameter("@Guid", Guid.NewGuid().ToString()), new SQLiteParameter("@Name", "工程信息"), new SQLiteParameter("@Date", DateTime.Now));
        }

        protected virtual string RootColumns
        {
            get { return ""; }
        }

        protected virtual string RootValues
        {
            get { return ""; }
        }

        /// <summary>更新根目录Guid: entries without a parent go under the root.</summary>
        public void UpdateRootGuid(string rootGuid)
        {
            DbHelperSQLite.ExecuteSql(Db, "update " + Table + " set RootGuid=@Root where Guid<>@Root; update " + Table
                + " set ParentId=@Root where ifnull(ParentId,'')='' and Guid<>@Root", new SQLiteParameter("@Root", rootGuid));
        }

        public void CreateTableVER(string xmlPath)
        {
            DbHelperSQLite.UpgradeTable(Db, "TX_VER");
        }

        public void CreateTableBasicInfoExtern(string xmlPath)
        {
            DbHelperSQLite.UpgradeTable(Db, externTable);
        }

        /// <summary>Numbers the children of each parent 1, 2, ... in the order they were added.</summary>
        public void UpdateAllOrder()
        {
            DbHelperSQLite.ExecuteSql(Db, "update " + Table + " set OrderId=(select count(1) from " + Table
                + " b where ifnull(b.ParentId,'')=ifnull(" + Table + ".ParentId,'') and b.rowid<=" + Table + ".rowid)");
        }
    }
}
