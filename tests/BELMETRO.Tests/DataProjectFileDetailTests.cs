/*
 * Runs BLL.TX_ProjectFileDetail against fresh SQLite project databases from DataDb. One test
 * covers a full add, find, update, join and delete cycle. A second copies a template's cell
 * positions from a separate template database that is assigned to DbHelperSQLite.RepIndex. A third
 * adds rows, exports them as a DataTable and imports that table into an empty project. The tests
 * are in the "Data" collection because they change the static database paths.
 */
using System.Collections.Generic;
using System.Linq;
using BELMETRO.DBUtility;
using Xunit;
using Detail = BELMETRO.Model.TX_ProjectFileDetail;

namespace BELMETRO.Tests
{
    [Collection("Data")]
    public class DataProjectFileDetailTests
    {
        readonly BLL.TX_ProjectFileDetail bll = new BLL.TX_ProjectFileDetail();

        [Fact]
        public void AddFindUpdateJoinDelete()
        {
            string db = DataDb.NewProject();
            DataDb.Exec(db, "insert into TX_ProjectBasicInfo (Guid, ProjectFileId, Content, BasicInfoType, Dna) values (@p0, @p1, @p2, 3, '')", "b1", "p1", "工程名称");

            int id = bll.Add(new Detail { ProjectFileGuid = "f1", BasicInfoGuid = "b0", Position = "A1", BasicInfoType = 3, Dna = "", Index = 2 });
            // The row was stored as "A1" but is found with "a1", so Position is matched without
            // regard to case.
            Detail found = bll.GetModel(new Detail { ProjectFileGuid = "f1", Position = "a1" });
            Assert.Equal(id, found.Id);
            Assert.Equal(2, found.Index);

            // Pointing the detail at b1 links it to the basic-info row inserted above, whose
            // ProjectFileId is p1. GetCellPositionList("f1", "p1") must therefore join in that
            // row's Content and type 3.
            found.BasicInfoGuid = "b1";
            Assert.True(bll.Update(found));
            Model.TX_CellPosition cell = Assert.Single(bll.GetCellPositionList("f1", "p1"));
            Assert.Equal("A1", cell.Position);
            Assert.Equal("工程名称", cell.Content);
            Assert.Equal(3, cell.BasicTypeId);

            // The lower-case position must still delete the "A1" row.
            bll.DeleteByProject("f1", "a1");
            Assert.Null(bll.GetModel(new Detail { ProjectFileGuid = "f1", Position = "A1" }));
        }

        [Fact]
        public void CreateFileDetailByTemplateCopiesFromTemplateDb()
        {
            DataDb.NewProject();
            string tpl = DataDb.NewFile(true);
            DataDb.Exec(tpl, "insert into TX_BasicInfo (Guid, BasicInfoType, Dna) values (@p0, 5, @p1)", "b1", "dna1");
            // Template t1 has two rows: B2 via b1, and C3 via b9, which has no TX_BasicInfo row.
            // The D4 row belongs to t2. So f1 must get exactly B2 and C3, and only B2 takes type 5
            // and dna1 from b1.
            DataDb.Exec(tpl, "insert into TX_TemplateFileDetail (TemplateId, BasicInfoId, Position) values (@p0, @p1, 'B2'), (@p0, 'b9', 'C3'), ('t2', @p1, 'D4')", "t1", "b1");
            DbHelperSQLite.RepIndex = tpl;

            bll.CreateFileDetailByTemplate("t1", "f1", "2024");
            // Here the last argument is an int rather than a string, and f2 must still get both t1
            // rows.
            bll.CreateFileDetailByTemplate("t1", "f2", 11);

            List<Detail> rows = bll.GetModelList("ProjectFileGuid='f1'").OrderBy(d => d.Position).ToList();
            Assert.Equal(new[] { "B2", "C3" }, rows.Select(d => d.Position));
            Assert.Equal(5, rows[0].BasicInfoType);
            Assert.Equal("dna1", rows[0].Dna);
            Assert.Equal(2, bll.GetModelList("ProjectFileGuid='f2'").Count);
        }

        [Fact]
        public void AddListAndExportedTableImportsBack()
        {
            DataDb.NewProject();
            bll.AddList(new List<Detail>
            {
                new Detail { ProjectFileGuid = "f1", Position = "A1", Index = 1 },
                new Detail { ProjectFileGuid = "f1", Position = "A2", Index = 2 },
            });
            System.Data.DataTable exported = bll.GetList("ProjectFileGuid='f1'").Tables[0];

            // The second NewProject switches to a new, empty database, so the imported rows are
            // the only rows there.
            DataDb.NewProject();
            bll.AddList(exported);
            Assert.Equal(new[] { 1, 2 }, bll.GetModelList("").OrderBy(d => d.Index).Select(d => d.Index));
        }
    }
}
