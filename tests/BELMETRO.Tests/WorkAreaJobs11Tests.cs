/*
 * Runs replace, quick add, sheet creation by name, unbind, collect, fill-report, edit-link import,
 * project copy and style jobs of MainWorkAreaFrom on a fixture project 工程乙. The checks read grid
 * text, stored content, file rows and tree nodes. The constructor gives sheetFile and otherFile
 * the same two-sheet workbook, and Stored and Shown read the same three cells from the database
 * and from a grid, so expected arrays line up. Dialogs are handled by the answer callback, which
 * returns true for forms it deals with, and LateClose queues a 10 s timer that adds hung if a
 * progress dialog stays open. Tests that change ProjectDb or the user role set them back.
 */
using BELMETRO.Model;
using BELMETRO.UI;

namespace BELMETRO.Tests
{
    /// <summary>Jobs of the work area: replace, quick add, unbind, on a project the test makes (under xvfb).</summary>
    [Collection("Data")]
    public class WorkAreaJobs11Tests : WorkAreaFixture
    {
        public WorkAreaJobs11Tests() : base("工程乙", true, true)
        {
            // Both files hold 桩基 at (1,1) and 桩基础 at (2,1) on sheet 0, and 桩基 at (1,1) on sheet 1.
            // Each replace test can then tell apart the current sheet, the whole file and all
            // files, as well as partial and whole-cell matches.
            Store(sheetFile, "桩基", "桩基础", "桩基");
            Store(otherFile, "桩基", "桩基础", "桩基");
        }

        /// <summary>Two sheets: (1,1) and (2,1) on sheet 0, (1,1) on sheet 1.</summary>
        void Store(TX_ProjectFile file, string a, string b, string c) => Store(file, cell =>
        {
            // Adds a second sheet, so sheet index 1 exists for the third value.
            cell.InsertSheet(1, 1);
            cell.S(1, 1, 0, a);
            cell.S(2, 1, 0, b);
            cell.S(1, 1, 1, c);
        });

        string[] Stored(TX_ProjectFile file)
        {
            using (AxCell cell = new AxCell())
            {
                // Reads by the file's own ProjectId, so the same helper works for every fixture
                // file.
                cell.ReadFromBuffer(contents.GetModel(file.Guid, file.ProjectId).Content);
                return new[] { cell.GetCellString(1, 1, 0), cell.GetCellString(2, 1, 0), cell.GetCellString(1, 1, 1) };
            }
        }

        static string[] Shown(AxCell grid) => new[] { grid.GetCellString(1, 1, 0), grid.GetCellString(2, 1, 0), grid.GetCellString(1, 1, 1) };

        /// <summary>
        /// Every replace here finds 桩基 and writes 承台. Only the scope and the whole-cell flag vary,
        /// with find type 0 and the other arguments fixed.
        /// </summary>
        static ReplaceEventArgs Replace(ReplaceType type, bool wholeCell) =>
            new ReplaceEventArgs(type, 0, "", "", false, wholeCell, false, "桩基", "承台", 0, null);

        [Fact]
        public void ReplaceInTheCurrentSheetChangesOnlyItsMatchingCells()
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            area.frm_ReplaceHander(null, Replace(ReplaceType.ReplaceCurrentSheet, false));
            // Partial match on the current sheet only: 桩基 becomes 承台 and 桩基础 becomes 承台础, while
            // sheet 1 keeps 桩基.
            Assert.Equal(new[] { "承台", "承台础", "桩基" }, Shown(Grid(area)));
        }

        [Fact]
        public void ReplaceInAllSheetsChangesTheWholeMatchingCellsOfEachSheet()
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            area.frm_ReplaceHander(null, Replace(ReplaceType.ReplaceCurrentFile, true));
            // Whole-cell match on both sheets: 桩基础 is not a whole match and stays, while both 桩基
            // cells become 承台.
            Assert.Equal(new[] { "承台", "桩基础", "承台" }, Shown(Grid(area)));
        }

        [Fact]
        public void ReplaceInAllFilesStoresTheWholeMatchingCellsOfEveryFileAndTheRootsNewName()
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            area.frm_ReplaceHander(null, Replace(ReplaceType.ReplaceAll, true));
            // Names (find type 1): the root's new name is stored too.
            area.frm_ReplaceHander(null, new ReplaceEventArgs(ReplaceType.ReplaceAll, 1, "", "", false, false, false, "工程", "项目", 0, null));
            // The work area is closed before the stored content is read.
            area.Close();
            Assert.Equal(new[] { "承台", "桩基础", "承台" }, Stored(sheetFile));
            Assert.Equal(new[] { "承台", "桩基础", "承台" }, Stored(otherFile));
            // Replacing 工程 with 项目 inside the root name 工程乙 gives 项目乙.
            Assert.Equal("项目乙", files.GetModelByGuidAndProject(root.Guid, project.ProjectGuidId).Name);
        }

        [Fact]
        public void QuickAddCreatesTheNamedSheetsUnderTheSelectedFile()
        {
            // Adds template row tpl-1 in the RepIndex database with the sheet's file type, and
            // sheetFile points to it through TemplateFileId.
            DataDb.Exec(DbHelperSQLite.RepIndex, "INSERT INTO TX_TemplateFile (Guid, ParentId, Name, FileTypeId, OrderId, IsDeleted, IsLeaf) VALUES (@p0, '', '模板表', @p1, 0, 0, 1)",
                "tpl-1", sheetFile.FileType);
            sheetFile.TemplateFileId = "tpl-1";
            files.Update(sheetFile);
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            answer = f =>
            {
                // Closes the progress dialog once its btn_OK is enabled, and types the two names,
                // one per line, into the NewSheetFile dialog.
                if (f is ProgressDialog p && p.btn_OK.Enabled)
                    p.Close();
                // Returns true for a progress dialog even while it is still running, so it counts
                // as handled.
                return TypeAndOk<NewSheetFile>(f, "txtNames", "甲表\r\n乙表") || f is ProgressDialog;
            };
            Find<Control>(area, "arl").Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>()
                .Single(i => i.Text == "快速添加").PerformClick();
            // The key n == "乙表" is false for 甲表 and true for 乙表, so the sort gives 甲表 then 乙表
            // whatever the stored order is.
            Assert.Equal(new[] { "甲表", "乙表" }, files.GetModelList("ParentId = '" + sheetFile.Guid + "'").Select(f => f.Name).OrderBy(n => n == "乙表"));
            TreeNode node = Find<TreeView>(area, "aod").Nodes.Find(sheetFile.Guid, true).Single();
            Assert.Equal(2, node.Nodes.Count);
        }

        [Fact]
        public void CreatingSheetsByNameAddsSiblingsWithTheSelectedFilesContent()
        {
            // The role is switched to Admin for the job and restored in finally, so later tests
            // see the original role.
            string role = UserInfor.CurrentUserInfor.UserRole;
            UserInfor.CurrentUserInfor.UserRole = "Admin";
            try
            {
                MainWorkAreaFrom area = Open();
                Click(area, sheetFile);
                answer = f => TypeAndOk<NewSheetFile>(f, "txtNames", "丙表\r\n丁表");
                // contextMenuProject is a private field, read through reflection to reach the
                // 按名称新建表单 item.
                ContextMenuStrip menu = (ContextMenuStrip)typeof(MainWorkAreaFrom).GetField("contextMenuProject", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(area);
                menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "按名称新建表单").PerformClick();
                // The new sheets are siblings of sheetFile, found under its ParentId. Each must
                // hold the same three values as sheetFile.
                List<TX_ProjectFile> added = files.GetModelList("ParentId = '" + sheetFile.ParentId + "'").Where(f => f.Name == "丙表" || f.Name == "丁表").ToList();
                Assert.Equal(2, added.Count);
                Assert.All(added, f => Assert.Equal(new[] { "桩基", "桩基础", "桩基" }, Stored(f)));
            }
            finally
            {
                UserInfor.CurrentUserInfor.UserRole = role;
            }
        }

        [Fact]
        public void UnbindIsRefusedWithoutRegistrationAndKeepsTheDetailRow()
        {
            BLL.TX_ProjectFileDetail details = new BLL.TX_ProjectFileDetail();
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            AxCell grid = Grid(area);
            // A detail row is bound at the grid's current cell, labelled through CellToLabelEx on
            // sheet 0.
            details.Add(new TX_ProjectFileDetail { ProjectFileGuid = sheetFile.Guid, BasicInfoGuid = "b1", Position = grid.CellToLabelEx(0, grid.GetCurrentCol(), grid.GetCurrentRow()) });
            ContextMenuStrip menu = (ContextMenuStrip)typeof(MainWorkAreaFrom).GetField("contextMenuCell", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(area);
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "解除绑定").PerformClick();
            // The row is still the only detail for sheetFile after 解除绑定.
            Assert.Single(details.GetModelList("ProjectFileGuid = '" + sheetFile.Guid + "'"));
        }

        [Fact]
        public void TheLevelThreeCollectListsEverySiblingFile()
        {
            MainWorkAreaFrom area = Open();
            AxCell grid = Grid(area);
            // Each key maps to a cell label. WriteCollect3 reads this map to place its output.
            Dictionary<string, string> labels = new Dictionary<string, string>
            {
                { "DistributeFile", "B3" }, { "StartPoint", "B12" }, { "Number", "A3" }, { "RoomName", "B3" },
                { "UnitName", "C3" }, { "SpecialityName", "D1" }, { "DistributeNoteString", "E1" }
            };
            area.WriteCollect3(labels, grid, false, sheetFile, "");
            // The two sibling names land in column 2 of rows 3 and 4. They are sorted before
            // comparing because their order is not fixed.
            Assert.Equal(new[] { "地梁表", "基础表" }, new[] { grid.GetCellString(2, 3, 0), grid.GetCellString(2, 4, 0) }.OrderBy(n => n));
            // Column 1 of row 4 holds 2, the running number of the second listed file.
            Assert.Equal("2", grid.GetCellString(1, 4, 0));
        }

        /// <summary>
        /// Builds an empty workbook whose cell (0,0) on sheet 0 carries the given note, and returns
        /// its saved bytes for use as stored content.
        /// </summary>
        static byte[] NoteSheet(string note)
        {
            using (AxCell cell = new AxCell())
            {
                cell.SetCellNote(0, 0, 0, note);
                object buffer = null;
                cell.SaveToBuffer(ref buffer);
                return (byte[])buffer;
            }
        }

        [Fact]
        public void AutoCollectIsRefusedWithoutRegistrationAndAddsNoCollectFile()
        {
            // Two template rows: tpl-out under the sheet's parent, and tpl-in under tpl-out.
            DataDb.Exec(DbHelperSQLite.RepIndex, "INSERT INTO TX_TemplateFile (Guid, ParentId, Name, FileTypeId) VALUES ('tpl-out', @p0, '汇总', 0), ('tpl-in', 'tpl-out', '内', 0)", sheetFile.ParentId);
            TX_ProjectFileContent content = contents.GetModel(sheetFile.Guid, sheetFile.ProjectId);
            // Produces InsideNode='tpl-in' OutsideNode='tpl-in' and so on, one attribute for each
            // listed name.
            string attrs = string.Concat(new[] { "InsideNode", "OutsideNode", "MidGrannyNode", "InsideFileNode", "InsideDrawFileNode", "BigGrannyNode", "SuitKind", "MidNode" }.Select(a => a + "='tpl-in' "));
            // The note holds two NodeList elements. Only the second carries the attributes.
            content.Content = NoteSheet("<R><Common.CostingSummary.NodeList/><Common.CostingSummary.NodeList " + attrs + "/></R>");
            contents.Update(content);
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            Find<Control>(area, "arl").Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>()
                .Single(i => i.Text == "自动汇总").PerformClick();
            // No file was made from tpl-out, and the tree still has only its root node.
            Assert.Null(files.GetModelByGuidAndProject("tpl-out", sheetFile.ProjectId));
            Assert.Single(Find<TreeView>(area, "aod").Nodes);
        }

        [Fact]
        public void TheCollectReportBuildAddsTheThreeReportFiles()
        {
            // A chain under sheetFile: volume 乙卷, then book 丙册 inside it.
            TX_ProjectFile volume = NewFile(Guid.NewGuid().ToString(), sheetFile.Guid, sheetFile.ProjectId, "乙卷", sheetFile.FileType, 0);
            TX_ProjectFile book = NewFile(Guid.NewGuid().ToString(), volume.Guid, sheetFile.ProjectId, "丙册", sheetFile.FileType, 0);
            files.Add(volume);
            files.Add(book);
            MainWorkAreaFrom area = Open();
            TreeView tree = Find<TreeView>(area, "aod");
            // workingFileNode is private, so reflection sets it to the book's node, which the
            // build then uses as its working file.
            typeof(MainWorkAreaFrom).GetField("workingFileNode", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(area, tree.Nodes.Find(book.Guid, true).Single());
            string note = "<R><CollectExports name='DistributeFile' note='B3'/><CollectExports name='StartPoint' note='B12'/><CollectExports name='Number' note='A3'/><CollectExports name='RoomName' note='B3'/><CollectExports name='UnitName' note='C3'/><CollectExports name='SpecialityName' note='D1'/><CollectExports name='DistributeNoteString' note='E1'/></R>";
            // Seven templates keyed by name, each with the same note that maps the collect names
            // to cells.
            Dictionary<string, TX_TemplateFile> templates = new[] { "CollectReport1", "CollectReport2", "CollectReport3", "CollectDetail1", "CollectDetail2", "CollectDetail3", "CollectDetailppp" }
                .ToDictionary(n => n, n => new TX_TemplateFile { Guid = n, Name = n, FileTypeId = sheetFile.FileType, Content = NoteSheet(note) });
            Dictionary<string, string> attrs = new Dictionary<string, string> { { "Cell", "" }, { "EditCollect", "汇总" }, { "EditCollectDistribute", "分" }, { "EditCollectArea", "区" }, { "EditCollectName", "名" }, { "CollectName", "类" } };
            TreeNode root = tree.Nodes[0];
            area.AddCollectFilesNew(templates, root, (TX_ProjectFile)root.Tag, attrs, tree.Nodes.Find(sheetFile.Guid, true).Single());
            Dictionary<string, TX_ProjectFile> reports = files.GetModelList("TemplateFileId LIKE 'CollectReport%'").ToDictionary(f => f.TemplateFileId);
            Assert.Equal(3, reports.Count);
            // The three reports form a chain: CollectReport3 under the root, CollectReport2 under
            // it, and CollectReport1 under that. The tree nests the same way.
            Assert.Equal(root.Name, reports["CollectReport3"].ParentId);
            Assert.Equal(reports["CollectReport3"].Guid, reports["CollectReport2"].ParentId);
            Assert.Equal(reports["CollectReport2"].Guid, reports["CollectReport1"].ParentId);
            Assert.Equal(reports["CollectReport1"].Guid, root.Nodes[reports["CollectReport3"].Guid].Nodes[reports["CollectReport2"].Guid].Nodes[0].Name);
            using (AxCell cell = new AxCell())
            {
                cell.ReadFromBuffer(contents.GetModel(reports["CollectReport1"].Guid, sheetFile.ProjectId).Content);
                // Row 3 of CollectReport1 holds the number 1 in column 1 and the working file's
                // name 丙册 in column 2.
                Assert.Equal(new[] { "1", "丙册" }, new[] { cell.GetCellString(1, 3, 0), cell.GetCellString(2, 3, 0) });
            }
        }

        [Fact]
        public void FillReportInsertsTheTemplatesFilledSheetAndBindsItsDetails()
        {
            // Every listed limit attribute is set to an empty value.
            string limit = string.Concat(new[] { "Node.Area", "Node.VPositon", "Node.Sheet", "workBasicInfoo.NameReplace", "workBasicInfoo.BasicUseful", "SettingBold", "SettingBn", "NameFile", "cprT4.PTR", "cprT4.CfaceView" }.Select(a => a + "='' "));
            byte[] report;
            using (AxCell cell = new AxCell())
            {
                // The note maps four basic-info kinds to A1 through A4. Its second ProjecLimit
                // names the report sheet 报表.
                cell.SetCellNote(0, 0, 0, "<R><CostingSummary.LoadSetting.NodeList BasicInfoType='PeojectFullName' BasicInfoId='A1'/>"
                    + "<CostingSummary.LoadSetting.NodeList BasicInfoType='SummaryName' BasicInfoId='A2'/><CostingSummary.LoadSetting.NodeList BasicInfoType='CalcSetting' BasicInfoId='A3'/>"
                    + "<CostingSummary.LoadSetting.NodeList BasicInfoType='SheetIndex' BasicInfoId='A4'/><Node.ProjecLimit/><Node.ProjecLimit " + limit
                    + "SettingBost='报表' Common.fill.SelectQueryContraCost='报表' cprT4.Fxr='报表'/></R>");
                // Column 2, row 5, which is B5, holds 模板值 and must be carried into the filled
                // sheet.
                cell.S(2, 5, 0, "模板值");
                object buffer = null;
                cell.SaveToBuffer(ref buffer);
                report = (byte[])buffer;
            }
            DataDb.Exec(DbHelperSQLite.RepIndex, "INSERT INTO TX_TemplateFile (Guid, ParentId, Name, FileTypeId, Content) VALUES ('tpl-r', '', '报表模板', 0, @p0)", report);
            // The template's detail binds item b1 at Sheet1!C5.
            DataDb.Exec(DbHelperSQLite.RepIndex, "INSERT INTO TX_TemplateFileDetail (TemplateId, BasicInfoId, Position, BasicInfoType) VALUES ('tpl-r', 'b1', 'Sheet1!C5', 1)");
            TX_ProjectFileContent content = contents.GetModel(sheetFile.Guid, sheetFile.ProjectId);
            string attrs = string.Concat(new[] { "TemplateFileGuid2", "StartNode", "FinalRoutine", "Vent", "Bulb", "Ph" }.Select(a => a + "='' "));
            // The sheet settings give a -01 suffix and the full name 全称, and list tpl-r as the
            // template to fill.
            content.Content = NoteSheet("<R><Common.CostingSummary.NodeList/><Common.CostingSummary.NodeList " + attrs + "ResourceClassificationshow='-01' HProject='全称' CountTemplateFileGuids='tpl-r' Binding='绑'/></R>");
            contents.Update(content);
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            FillReport(area);
            AxCell grid = Grid(area);
            int sheet = grid.GetSheetIndex("报表");
            // A1 is the sheet name with -01 appended, A2 the project name 工程乙, A3 the full name,
            // and B5 the template's value.
            Assert.Equal(new[] { "基础表-01", "工程乙", "全称", "模板值" }, new[] { grid.GetCellString(1, 1, sheet), grid.GetCellString(1, 2, sheet), grid.GetCellString(1, 3, sheet), grid.GetCellString(2, 5, sheet) });
            // The bound detail's position moves from Sheet1!C5 to the inserted sheet 报表.
            Assert.Equal("报表!C5", new BLL.TX_ProjectFileDetail().GetModelList("ProjectFileGuid = '" + sheetFile.Guid + "'").Single().Position);
        }

        [Fact]
        public void AnEditLinkOnTheTemplatePageImportsTheDownloadedProjectsFilesUnderTheSelectedFile()
        {
            string current = DbHelperSQLite.ProjectDb;
            // A fresh database serves as the package: root 包 with sheet 甲图 and its content.
            // ProjectDb is set back before the work area opens.
            DbHelperSQLite.ProjectDb = DataDb.NewFile(false);
            files.Add(NewFile("pkg-root", "", "pkg", "包", BasicInfoType.工程文件, 0));
            files.Add(NewFile("pkg-a", "pkg-root", "pkg", "甲图", sheetFile.FileType, 0));
            contents.Add(new TX_ProjectFileContent { Guid = "pkg-a", ProjectId = "pkg", Content = NoteSheet("") });
            byte[] package = System.IO.File.ReadAllBytes(DbHelperSQLite.ProjectDb);
            DbHelperSQLite.ProjectDb = current;
            // The package bytes are served at url until the using block ends.
            using (Serve(package, out string url))
            {
                MainWorkAreaFrom area = FollowEditLink(url, new List<string>(), false);
                // The import's worker may still be writing when its progress dialog has gone.
                Until(() => files.GetModelByGuidAndProject("pkg-a", sheetFile.ProjectId) != null);
                Assert.Equal(current, DbHelperSQLite.ProjectDb);
                // The imported sheet is placed under sheetFile and keeps its Guid.
                Assert.Equal(sheetFile.Guid, files.GetModelByGuidAndProject("pkg-a", sheetFile.ProjectId).ParentId);
                Assert.NotNull(contents.GetModel("pkg-a", sheetFile.ProjectId));
                Assert.Contains("pkg-a", Find<TreeView>(area, "aod").Nodes.Find(sheetFile.Guid, true).Single().Nodes.Cast<TreeNode>().Select(n => n.Name));
            }
        }

        [Fact]
        public void CopyProjectWritesARenamedCopyUnderANewIdAndKeepsTheOpenProject()
        {
            BLL.TX_ProjectDetail details = new BLL.TX_ProjectDetail();
            // A project detail row is stored so the copy has one to rename.
            details.Add(new TX_ProjectDetail { ProjectGuidId = project.ProjectGuidId, ProjectName = project.ProjectName });
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            // Message boxes are answered OK. RenameForm gets the new name 工程丙.
            answer = f =>
            {
                if (f.GetType().Name == "MessageBoxForm")
                    f.DialogResult = DialogResult.OK;
                return TypeAndOk<RenameForm>(f, "txtName", "工程丙") || f.GetType().Name == "MessageBoxForm";
            };
            area.CopyProject();
            // The open project's database is still the current one after the copy.
            Assert.Equal(project.FilePath, DbHelperSQLite.ProjectDb);
            // The copy is written under the startup path in myProjectFile, named after the new
            // project name.
            string copy = FileHelper.startupPath + @"\myProjectFile\工程丙.tbproj";
            DbHelperSQLite.ProjectDb = copy;
            try
            {
                // The copy holds one project detail row, renamed and under a new id. Its root row
                // has that id as its Guid and carries the new name, and the two sheets sit under
                // it.
                TX_ProjectDetail copied = details.GetModelList("").Single();
                Assert.Equal("工程丙", copied.ProjectName);
                Assert.NotEqual(project.ProjectGuidId, copied.ProjectGuidId);
                Assert.Equal("工程丙", files.GetModelByGuidAndProject(copied.ProjectGuidId, copied.ProjectGuidId).Name);
                Assert.Equal(new[] { "地梁表", "基础表" }, files.GetModelList("ParentId = '" + copied.ProjectGuidId + "'").Select(f => f.Name).OrderBy(n => n));
            }
            finally
            {
                DbHelperSQLite.ProjectDb = project.FilePath;
                System.IO.File.Delete(copy);
            }
        }

        /// <summary>The progress dialog is left to the job, which closes it; after 10 s the test closes it and fails.</summary>
        /// <summary>Opens the work area on the sheet and follows the template page's edit link to url; message boxes are answered OK, their captions kept in shown; late: the progress dialog fails the test if left open.</summary>
        MainWorkAreaFrom FollowEditLink(string url, List<string> shown, bool late)
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            answer = f =>
            {
                // The DialogResult None check keeps a box that was already answered from being
                // recorded twice.
                if (f.GetType().Name == "MessageBoxForm" && f.DialogResult == DialogResult.None)
                {
                    shown.Add(f.Text);
                    f.DialogResult = DialogResult.OK;
                }
                // Returns true for message boxes and for the download progress form.
                return f.GetType().Name == "MessageBoxForm" || f is DownLoadProgress;
            };
            if (late)
                LateClose();
            // Simulates navigation to the edit link built from url, as the template page's browser
            // would report it.
            Call(area, "wBrower_Navigating", null, new WebBrowserNavigatingEventArgs(new Uri(url + "gr20?edit=1"), ""));
            return area;
        }

        static void FillReport(MainWorkAreaFrom area) => Find<Control>(area, "arl").Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>()
            .Single(i => i.Text == "填报表").PerformClick();

        void LateClose() => answers.Enqueue(f =>
        {
            // 10000 ms, after which a still-open dialog is closed and hung is added to messages.
            Timer late = new Timer { Interval = 10000, Enabled = true };
            late.Tick += (s, e) => { messages.Add("hung"); f.Close(); };
            f.FormClosed += (s, e) => late.Dispose();
        });

        /// <summary>填报表 on the sheet file: its progress dialog closes (else the late close marks it hung) and nothing is shown.</summary>
        void FillReportLeavesNoMessage()
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            LateClose();
            FillReport(area);
            Assert.Empty(messages);
        }

        [Fact]
        public void FillReportClosesItsProgressDialogWhenTheListedTemplateIsMissing()
        {
            TX_ProjectFileContent content = contents.GetModel(sheetFile.Guid, sheetFile.ProjectId);
            string attrs = string.Concat(new[] { "ResourceClassificationshow", "HProject", "TemplateFileGuid2", "StartNode", "FinalRoutine", "Vent", "Bulb", "Ph", "Binding" }.Select(a => a + "='' "));
            // tpl-none names a template that no row in this test provides, and every other setting
            // is empty.
            content.Content = NoteSheet("<R><Common.CostingSummary.NodeList/><Common.CostingSummary.NodeList " + attrs + "CountTemplateFileGuids='tpl-none'/></R>");
            contents.Update(content);
            FillReportLeavesNoMessage();
        }

        [Fact]
        public void AnEditLinkToAPackageWithoutFilesClosesItsProgressDialogAndKeepsTheProject()
        {
            string current = DbHelperSQLite.ProjectDb;
            // An empty new database is served as the package, so nothing is imported and the sheet
            // gets no children.
            byte[] package = System.IO.File.ReadAllBytes(DataDb.NewFile(false));
            using (Serve(package, out string url))
            {
                MainWorkAreaFrom area = FollowEditLink(url, new List<string>(), true);
                Assert.Empty(messages);
                Assert.Equal(current, DbHelperSQLite.ProjectDb);
                Assert.Empty(Find<TreeView>(area, "aod").Nodes.Find(sheetFile.Guid, true).Single().Nodes);
            }
        }

        [Fact]
        public void AnEditLinkToAPackageThatIsNoDatabaseWarnsClosesItsProgressDialogAndKeepsTheProject()
        {
            string current = DbHelperSQLite.ProjectDb;
            // Plain HTML bytes, so the download is no database. The captions 确认 then 警告 are
            // expected.
            byte[] package = System.Text.Encoding.ASCII.GetBytes("<html>no package</html>");
            List<string> shown = new List<string>();
            using (Serve(package, out string url))
            {
                FollowEditLink(url, shown, true);
                Assert.Empty(messages);
                Assert.Equal(new[] { "确认", "警告" }, shown);
                Assert.Equal(current, DbHelperSQLite.ProjectDb);
            }
        }

        [Fact]
        public void FillReportOnASheetWithoutSettingsClosesItsProgressDialog()
        {
            FillReportLeavesNoMessage();
        }

        [Fact]
        public void FillReportWithAnIncompleteSettingWarnsAndClosesItsProgressDialog()
        {
            TX_ProjectFileContent content = contents.GetModel(sheetFile.Guid, sheetFile.ProjectId);
            // A setting with only HProject set. The job warns once and its progress dialog must
            // close.
            content.Content = NoteSheet("<R><Common.CostingSummary.NodeList/><Common.CostingSummary.NodeList HProject='全称'/></R>");
            contents.Update(content);
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            List<string> shown = new List<string>();
            answer = f =>
            {
                if (f.GetType().Name == "MessageBoxForm" && f.DialogResult == DialogResult.None)
                {
                    shown.Add(f.Text);
                    f.DialogResult = DialogResult.OK;
                }
                return f.GetType().Name == "MessageBoxForm";
            };
            LateClose();
            FillReport(area);
            Assert.Empty(messages);
            Assert.Equal(new[] { "警告" }, shown);
        }

        [Fact]
        public void AStyleItemRestoresItsLayoutChecksItselfAndSetsItsUiLevel()
        {
            MainWorkAreaFrom area = Open();
            Control projectBar = Find<Control>(area, "aqh");
            // aqh is hidden first, so the tidy style can be seen to show it again and to set the
            // 专业级 UI level.
            projectBar.Visible = false;
            Press(area, "buttonItemTidyStyle");
            Assert.True(projectBar.Visible);
            Assert.Equal("专业级", SystemFlag.GetUiLevel());
            Press(area, "buttonItemNewStyle");
            // Only the pressed style item is checked, and the UI level becomes 定额管理级.
            Assert.Equal(new[] { false, false, true }, new[] { "buttonItemStandardStyle", "buttonItemTidyStyle", "buttonItemNewStyle" }.Select(n => Get<DevComponents.DotNetBar.ButtonItem>(area, n).Checked));
            Assert.Equal("定额管理级", SystemFlag.GetUiLevel());
        }
    }
}
