/*
 * Checks that a template database made by DataDb feeds a new project, with its basic information
 * copied in and a template's cell links turned into the project's file details, and that the
 * program database keeps the file index and the main settings.
 */
using System.Linq;
using BELMETRO.DBUtility;
using Xunit;

namespace BELMETRO.Tests
{
    /// <summary>A new project from the seeded template database, and the program database.</summary>
    [Collection("Data")]
    public class DataTemplateTests
    {
        [Fact]
        public void NewProjectFromSeededTemplate()
        {
            string tpl = DataDb.NewFile(true);
            Assert.True(DbHelperSQLite.TemplateDbIsCorrect(tpl));
            // RepIndex makes the template BLL classes read this file.
            DbHelperSQLite.RepIndex = tpl;
            // The template project is the first row (NewProjectForm takes it); a folder and a sheet template follow.
            Model.TX_TemplateFile template = new BLL.TX_TemplateFile().GetModelList(" ")[0];
            Assert.Equal("标准工程", template.Name);
            Assert.Equal(tpl, template.FilePath);
            Assert.True(new BLL.TX_BasicInfo().ExistsTableVER(" "));
            // Adds one basic entry under the given parent id and links it to the template at cell
            // C3; the two ids are passed as @p0 and @p1.
            DataDb.Exec(tpl, "insert into TX_BasicInfo (Guid, ParentId, Name, Content, BasicInfoType, Dna) values ('b1', @p0, '工程名称', '某工程', 1, 'd1');"
                + " insert into TX_TemplateFileDetail (TemplateId, BasicInfoId, Position) values (@p1, 'b1', 'C3')", "00000000-0000-0000-0000-000000000002", template.Guid);

            DataDb.NewProject();
            var basics = new BLL.TX_BasicInfo().GetProjectBasicList("");
            // Each copied entry is attached to project p before being added.
            basics.ForEach(b => b.ProjectFileId = "p");
            new BLL.TX_ProjectBasicInfo().AddList(basics);
            var details = new BLL.TX_ProjectFileDetail();
            // Builds the details of file f from the template's links; the cell read back joins the
            // link's position with the entry's content and DNA.
            details.CreateFileDetailByTemplate(template.Guid, "f", 0);

            Model.TX_CellPosition cell = Assert.Single(details.GetCellPositionList("f", "p"));
            Assert.Equal("C3", cell.Position);
            Assert.Equal("某工程", cell.Content);
            Assert.Equal("d1", cell.DNA);
        }

        [Fact]
        public void FileIndexAndSettingsInProgramDb()
        {
            DbHelperSQLite.AppDb = DataDb.NewFile(false);
            string tpl = DataDb.NewFile(true);
            string project = DataDb.NewProject();
            new BLL.TX_ProjectFile().Add(new Model.TX_ProjectFile { Guid = "f", ProjectId = "p", Name = "钢筋表" });
            var index = new BLL.TX_FileIndex();

            // Cleared first so the counts below are exact.
            index.DeleteAllList("");
            index.AddList(tpl, "t", 1);
            index.AddProjectList(project, "p", 0);
            // The project's entries are expected with an empty BCType, and only 钢筋表 matches the
            // name filter.
            Assert.Equal(project, Assert.Single(index.GetModelList("FileName like '%钢筋%' AND BCType=''")).DBPath);
            // Three entries come from the template, one each for its project, folder and sheet
            // template rows.
            Assert.Equal(3, index.GetModelList("BCType='t'").Count);

            var settings = new BLL.TX_MainInfo();
            Model.TX_MainInfo info = settings.GetModel();
            // A fresh program database starts with the welcome page on; the update then has to
            // round-trip through the database.
            Assert.True(info.IsShowWelcome);
            info.AutoBackupTime = 25;
            settings.Update(info);
            Assert.Equal(25, settings.GetModel().AutoBackupTime);
        }
    }
}
