/*
 * Data-access classes for the template tables, each built on a shared table base class and passing
 * its table name and further names to that base in the constructor. Most of them override Db to
 * return DbHelperSQLite.RepIndex, so their queries run against the template database rather than
 * the base class's default. TX_ProjectBasicInfoExtern does not override Db. The
 * GetProjectBasicList methods read rows from a template table but map them with the matching
 * project-table class, so template records come back as project model objects.
 */
using System.Collections.Generic;
using System.Data;
using BELMETRO.DBUtility;
using BELMETRO.IDAL;

namespace BELMETRO.SQLiteDAL
{
    /// <summary>数据访问类:TX_BasicInfo (template database DbHelperSQLite.RepIndex)</summary>
    public class TX_BasicInfo : BasicInfoTable<Model.TX_BasicInfo>, ITX_BasicInfo
    {
        public TX_BasicInfo() : base("TX_BasicInfo", "TX_BasicInfoExtern")
        {
        }

        public override string Db
        {
            get { return DbHelperSQLite.RepIndex; }
        }

        /// <summary>模板工程信息 as project basic-info entries</summary>
        public List<Model.TX_ProjectBasicInfo> GetProjectBasicList(string strWhere)
        {
            // The project DAL instance is used only for its DataRowToModel, to turn template rows
            // into project models; its own Db is never queried here.
            TX_ProjectBasicInfo project = new TX_ProjectBasicInfo();
            List<Model.TX_ProjectBasicInfo> list = new List<Model.TX_ProjectBasicInfo>();
            // The query goes to this class's Db, the template database, and appends the clause
            // that Where builds from strWhere to a fixed select over the template table.
            foreach (DataRow row in DbHelperSQLite.Query(Db, "select * from TX_BasicInfo" + Where(strWhere)).Tables[0].Rows)
            {
                list.Add(project.DataRowToModel(row));
            }
            return list;
        }
    }

    /// <summary>数据访问类:TX_BasicInfoExtern (template database)</summary>
    public class TX_BasicInfoExtern : TableDal<Model.TX_BasicInfoExtern>, ITX_BasicInfoExtern
    {
        public TX_BasicInfoExtern() : base("TX_BasicInfoExtern", "Guid")
        {
        }

        public override string Db
        {
            get { return DbHelperSQLite.RepIndex; }
        }

        public List<Model.TX_ProjectBasicInfoExtern> GetProjectBasicList(string strWhere)
        {
            // As in TX_BasicInfo, rows from the template extern table are mapped by the project
            // extern class, so the result is typed as project data.
            TX_ProjectBasicInfoExtern project = new TX_ProjectBasicInfoExtern();
            List<Model.TX_ProjectBasicInfoExtern> list = new List<Model.TX_ProjectBasicInfoExtern>();
            foreach (DataRow row in DbHelperSQLite.Query(Db, "select * from TX_BasicInfoExtern" + Where(strWhere)).Tables[0].Rows)
            {
                list.Add(project.DataRowToModel(row));
            }
            return list;
        }
    }

    /// <summary>数据访问类:TX_ProjectBasicInfoExtern</summary>
    public class TX_ProjectBasicInfoExtern : TableDal<Model.TX_ProjectBasicInfoExtern>, ITX_ProjectBasicInfoExtern
    {
        /// <summary>
        /// Without a Db override, this class reads whichever database the TableDal base supplies,
        /// unlike its template siblings in this file.
        /// </summary>
        public TX_ProjectBasicInfoExtern() : base("TX_ProjectBasicInfoExtern", "Guid")
        {
        }
    }

    /// <summary>数据访问类:TX_TemplateFile (template database; FilePath is the database read)</summary>
    public class TX_TemplateFile : TableDal<Model.TX_TemplateFile>, ITX_TemplateFile
    {
        public TX_TemplateFile() : base("TX_TemplateFile", "Guid", "FilePath")
        {
        }

        public override string Db
        {
            get { return DbHelperSQLite.RepIndex; }
        }

        public override Model.TX_TemplateFile DataRowToModel(DataRow row)
        {
            Model.TX_TemplateFile model = base.DataRowToModel(row);
            // FilePath is not kept from the row: it is overwritten with the template database
            // path, so each model records the database it was read from.
            model.FilePath = Db;
            return model;
        }
    }

    /// <summary>数据访问类:TX_TemplateFileDetail (template database)</summary>
    public class TX_TemplateFileDetail : TableDal<Model.TX_TemplateFileDetail>, ITX_TemplateFileDetail
    {
        public TX_TemplateFileDetail() : base("TX_TemplateFileDetail", "TemplateId")
        {
        }

        public override string Db
        {
            get { return DbHelperSQLite.RepIndex; }
        }
    }
}
