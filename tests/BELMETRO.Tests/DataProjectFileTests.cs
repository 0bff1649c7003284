/*
 * Exercises the project file tree and its content blobs through the BLL classes, each test on a
 * fresh project database made by DataDb. NewTree builds a small tree whose OrderId values differ
 * from insertion order, so the listing checks show ordering by OrderId rather than by insertion.
 * The Data collection keeps these tests from running alongside other tests that change the same
 * static database paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELMETRO.DBUtility;
using Xunit;
using File = BELMETRO.Model.TX_ProjectFile;
using Content = BELMETRO.Model.TX_ProjectFileContent;

namespace BELMETRO.Tests
{
    /// <summary>The project's file tree (TX_ProjectFile, TX_ProjectFileContent) in a project database.</summary>
    [Collection("Data")]
    public class DataProjectFileTests
    {
        /// <summary>
        /// Built before each test makes its database, so both are used against whichever project
        /// database is current when they are called.
        /// </summary>
        readonly BLL.TX_ProjectFile files = new BLL.TX_ProjectFile();
        readonly BLL.TX_ProjectFileContent contents = new BLL.TX_ProjectFileContent();

        static File NewFile(string guid, string parent, int order)
        {
            // The fixed CreateDate lets the round-trip checks compare it exactly; Name repeats the
            // guid so the file can be found by either.
            return new File { Guid = guid, ProjectId = "p", ParentId = parent, Name = guid, OrderId = order, FileType = 0x800, CreateDate = new DateTime(2024, 5, 6, 7, 8, 9) };
        }

        /// <summary>root p with a (order 2, child a1) and b (order 1)</summary>
        string NewTree()
        {
            string db = DataDb.NewProject();
            files.AddList(new List<File> { NewFile("p", "", 0), NewFile("a", "p", 2), NewFile("b", "p", 1), NewFile("a1", "a", 1) });
            return db;
        }

        [Fact]
        public void OpenProjectAndListTree()
        {
            string db = NewTree();
            new BLL.TX_ProjectDetail().Add(new Model.TX_ProjectDetail { ProjectGuidId = "p", ProjectName = "工程1", IsEncrypt = true, CreateDate = DateTime.Today });
            Assert.True(DbHelperSQLite.ProjectDbIsCorrect(db));
            Assert.False(DbHelperSQLite.ProjectDbIsCorrect(db + ".missing"));

            Model.TX_ProjectDetail detail = Assert.Single(new BLL.TX_ProjectDetail().GetModelList(""));
            Assert.Equal(db, detail.FilePath);
            Assert.True(detail.IsEncrypt);
            // Only direct children of p come back, sorted by OrderId: b (1) before a (2); the
            // grandchild a1 is left out.
            Assert.Equal(new[] { "b", "a" }, files.GetAllList("p", "p").Select(f => f.Guid));
            File a1 = files.GetModelByGuidAndProject("a1", "p");
            Assert.Equal("a", a1.ParentId);
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), a1.CreateDate);
            // The filter is raw SQL; a1 is the one undeleted row under a.
            Assert.Equal(1, files.GetRecordCount("ParentId='a' AND IsDeleted = 0"));
        }

        [Fact]
        public void AddFileWithContentAndReadItBack()
        {
            DataDb.NewProject();
            byte[] sheet = { 1, 2, 3, 0, 255 };
            files.AddListWithTran(new List<File> { NewFile("f", "p", 1) }, new List<Content> { new Content { Guid = "f", ProjectId = "p", Content = sheet } });

            // The bytes include 0 and 255 and must come back unchanged from the single call that
            // writes the file row and its content together.
            Assert.Equal(sheet, contents.GetModel("f", "p").Content);
            Assert.Equal("f", files.GetModel("f", "p").Name);
            // Content rows are found by Guid and ProjectId together, so the same guid under
            // another project gives null.
            Assert.Null(contents.GetModel("f", "other"));
        }

        [Fact]
        public void RenameMoveAndDeleteWithChildren()
        {
            NewTree();
            files.Add(NewFile("a11", "a1", 1));
            contents.Add(new Content { Guid = "a11", ProjectId = "p", Content = new byte[] { 9 } });
            new BLL.TX_ProjectFileDetail().Add(new Model.TX_ProjectFileDetail { ProjectFileGuid = "a11", Position = "A1" });

            File a = files.GetModel("a", "p");
            a.Name = "renamed";
            // Order 0 puts a ahead of b (order 1) in the listing below.
            a.OrderId = 0;
            Assert.True(files.Update(a));
            Assert.Equal(new[] { "renamed", "b" }, files.GetAllList("p", "p").Select(f => f.Name));
            // With a now at 0 and b at 1, the greatest order among p's children is 1.
            Assert.Equal(1, files.GetMaxOrderByProjectFile("p", "p"));

            // Deleting a alone leaves its subtree; DeleteListByParent is expected to remove a1
            // and, one level further, a11 with its content and detail rows, so only b and the root
            // p remain.
            files.Delete("a", "p");
            files.DeleteListByParent("a", "p");
            // Sorted so the check doesn't depend on the order rows are read in.
            Assert.Equal(new[] { "b", "p" }, files.GetModelList("").Select(f => f.Guid).OrderBy(g => g));
            Assert.Null(contents.GetModel("a11", "p"));
            Assert.Empty(new BLL.TX_ProjectFileDetail().GetModelList(""));
        }

        [Fact]
        public void SourceProjectIsReadAfterSetProjectDalFalse()
        {
            string source = NewTree();
            DataDb.NewProject();
            // ProjectIndex points at the first tree while the current project is the empty second
            // one.
            DbHelperSQLite.ProjectIndex = source;

            // With false the file BLL reads the ProjectIndex database; true switches back to the
            // current project, where the four copied rows (p, a, b, a1) are added.
            files.SetProjectDal(false);
            List<File> copied = files.GetModelList("");
            files.SetProjectDal(true);
            files.AddList(copied);

            Assert.Equal(4, files.GetRecordCount(""));
        }

        [Fact]
        public void ExportedTablesImportIntoAnotherProject()
        {
            NewTree();
            contents.Add(new Content { Guid = "a", ProjectId = "p", Content = new byte[] { 7, 8 } });
            // Whole tables are read as DataTables and written into a new project, where CreateDate
            // and the content bytes must survive the round trip.
            System.Data.DataTable fileTable = files.GetList("").Tables[0];
            System.Data.DataTable contentTable = contents.GetAllList().Tables[0];

            DataDb.NewProject();
            files.AddList(fileTable);
            contents.AddList(contentTable);

            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), files.GetModel("a1", "p").CreateDate);
            Assert.Equal(new byte[] { 7, 8 }, contents.GetModel("a", "p").Content);
        }
    }
}
