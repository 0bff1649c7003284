/*
 * Runs BLL.TX_ProjectBasicInfo against a fresh SQLite project database from DataDb. The first test
 * builds a small tree and checks ordering, root lookup and deletion. The second test rebuilds an
 * older schema, with no TX_VER, no extern table and no order or root columns. It then runs the
 * upgrade calls in sequence and checks the new root, the order numbers and the version table. The
 * tests are in the "Data" collection because bll uses the static ProjectDb path that NewProject
 * sets, so they must not run in parallel with the other data tests.
 */
using System;
using System.Linq;
using BELMETRO.DBUtility;
using Xunit;
using Info = BELMETRO.Model.TX_ProjectBasicInfo;

namespace BELMETRO.Tests
{
    /// <summary>The basic-info tree of a project and the upgrade MainForm runs on a project database made before TX_VER.</summary>
    [Collection("Data")]
    public class DataBasicInfoTests
    {
        readonly BLL.TX_ProjectBasicInfo bll = new BLL.TX_ProjectBasicInfo();

        [Fact]
        public void TreeByParentOrderAndDeleteWithChildren()
        {
            DataDb.NewProject();
            bll.Add(new Info { Guid = "r", ParentId = "", ProjectFileId = "p", BasicInfoType = 0, IsRoot = true });
            bll.Add(new Info { Guid = "g", ParentId = "r", ProjectFileId = "p", BasicInfoType = 2, OrderId = 1 });
            bll.Add(new Info { Guid = "i", ParentId = "g", ProjectFileId = "p", BasicInfoType = 2, OrderId = 4 });
            bll.Add(new Info { Guid = "j", ParentId = "g", ProjectFileId = "p", BasicInfoType = 1, OrderId = 9 });

            // GetMaxOrder("g", 2) counts only g's children of type 2. That is i alone, so the
            // result is 4; j's OrderId of 9 is ignored because j is type 1. i has no children, so
            // its result is 0.
            Assert.Equal(4, bll.GetMaxOrder("g", 2));
            Assert.Equal(0, bll.GetMaxOrder("i", 2));
            Assert.True(bll.GetModelList("basicInfoType=0")[0].IsRoot);
            Assert.Equal(new[] { "i", "j" }, bll.GetModelList("ParentId='g' and ProjectFileId='p'").Select(b => b.Guid).OrderBy(g => g));

            // Delete removes only the row for g. DeleteListByParent then removes i and j, which
            // leaves only the root r.
            bll.Delete("g");
            bll.DeleteListByParent("g");
            Assert.Equal("r", Assert.Single(bll.GetModelList("")).Guid);
        }

        [Fact]
        public void OldProjectDatabaseIsUpgraded()
        {
            string db = DataDb.NewProject();
            // The older schema lacks OrderId, IsRoot and Dna, and its BasicInfoType values are
            // null, 0 and 1. The project row 'p' supplies the ProjectFileId that the new root is
            // expected to take.
            DataDb.Exec(db, "drop table TX_VER; drop table TX_ProjectBasicInfoExtern; drop table TX_ProjectBasicInfo;"
                + " create table TX_ProjectBasicInfo (Guid varchar(50) PRIMARY KEY, ProjectFileId varchar(50), ParentId varchar(50), Name nvarchar(200), Content nvarchar(2000), BasicInfoType int);"
                + " insert into TX_ProjectDetail (ProjectGuidId, ProjectName) values ('p', '旧工程');"
                + " insert into TX_ProjectBasicInfo values ('x', 'p', '', '工程名称', 'A', null), ('y', 'p', '', '建设单位', 'B', 0), ('z', 'p', 'y', '地址', 'C', 1)");

            // A missing TX_VER marks the database as one that needs the upgrade.
            Assert.False(bll.ExistsTableVER("TX_VER"));
            bll.UpdateColumn();
            bll.UpdateBasicType();
            bll.NewBasicInfo("standardempty.xml");
            // NewBasicInfo is expected to add exactly one row named 工程信息. That row becomes the new
            // root.
            Info root = Assert.Single(bll.GetModelList("Name='工程信息'"));
            bll.UpdateRootGuid(root.Guid);
            bll.CreateTableVER("standardempty.xml");
            bll.CreateTableBasicInfoExtern("standardempty.xml");
            bll.UpdateAllOrder();

            Assert.True(bll.ExistsTableVER("TX_VER"));
            Assert.Equal(root.Guid, bll.GetModelList("basicInfoType=0").Single().Guid);
            Assert.Equal("p", root.ProjectFileId);
            // The new root must have two children, numbered 1 and 2 by UpdateAllOrder. z, the only
            // child of y, must get OrderId 1.
            Assert.Equal(new[] { 1, 2 }, bll.GetModelList("ParentId='" + root.Guid + "'").Select(b => b.OrderId));
            Assert.Equal(1, bll.GetModel("z").OrderId);
            // This line has no assertion. It only checks that AddList can write to the table that
            // CreateTableBasicInfoExtern made, and it fails only by throwing.
            new BLL.TX_ProjectBasicInfoExtern().AddList(new System.Collections.Generic.List<Model.TX_ProjectBasicInfoExtern> { new Model.TX_ProjectBasicInfoExtern { Guid = "e" } });
        }
    }
}
