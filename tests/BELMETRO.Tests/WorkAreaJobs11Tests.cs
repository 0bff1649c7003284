using BELMETRO.Model;
using BELMETRO.UI;

namespace BELMETRO.Tests
{
    /// <summary>Jobs of MainWorkAreaFrom.12-.17: replace, quick add, unbind, on a project the test makes (under xvfb).</summary>
    [Collection("Data")]
    public class WorkAreaJobs11Tests : WorkAreaFixture
    {
        public WorkAreaJobs11Tests() : base("工程乙", true, true)
        {
            Store(sheetFile, "桩基", "桩基础", "桩基");
            Store(otherFile, "桩基", "桩基础", "桩基");
        }

        /// <summary>Two sheets: (1,1) and (2,1) on sheet 0, (1,1) on sheet 1.</summary>
        void Store(TX_ProjectFile file, string a, string b, string c) => Store(file, cell =>
        {
            cell.InsertSheet(1, 1);
            cell.S(1, 1, 0, a);
            cell.S(2, 1, 0, b);
            cell.S(1, 1, 1, c);
        });

        string[] Stored(TX_ProjectFile file)
        {
            using (AxCell cell = new AxCell())
            {
                cell.ReadFromBuffer(contents.GetModel(file.Guid, file.ProjectId).Content);
                return new[] { cell.GetCellString(1, 1, 0), cell.GetCellString(2, 1, 0), cell.GetCellString(1, 1, 1) };
            }
        }

        static string[] Shown(AxCell grid) => new[] { grid.GetCellString(1, 1, 0), grid.GetCellString(2, 1, 0), grid.GetCellString(1, 1, 1) };

        static ReplaceEventArgs Replace(ReplaceType type, bool wholeCell) =>
            new ReplaceEventArgs(type, 0, "", "", false, wholeCell, false, "桩基", "承台", 0, null);

        [Fact]
        public void ReplaceInTheCurrentSheetChangesOnlyItsMatchingCells()
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            area.frm_ReplaceHander(null, Replace(ReplaceType.ReplaceCurrentSheet, false));
            Assert.Equal(new[] { "承台", "承台础", "桩基" }, Shown(Grid(area)));
        }

        [Fact]
        public void ReplaceInAllSheetsChangesTheWholeMatchingCellsOfEachSheet()
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            area.frm_ReplaceHander(null, Replace(ReplaceType.ReplaceCurrentFile, true));
            Assert.Equal(new[] { "承台", "桩基础", "承台" }, Shown(Grid(area)));
        }

        [Fact]
        public void ReplaceInAllFilesStoresTheWholeMatchingCellsOfEveryFile()
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            area.frm_ReplaceHander(null, Replace(ReplaceType.ReplaceAll, true));
            area.Close();
            Assert.Equal(new[] { "承台", "桩基础", "承台" }, Stored(sheetFile));
            Assert.Equal(new[] { "承台", "桩基础", "承台" }, Stored(otherFile));
        }

        [Fact]
        public void QuickAddCreatesTheNamedSheetsUnderTheSelectedFile()
        {
            DataDb.Exec(DbHelperSQLite.RepIndex, "INSERT INTO TX_TemplateFile (Guid, ParentId, Name, FileTypeId, OrderId, IsDeleted, IsLeaf) VALUES (@p0, '', '模板表', @p1, 0, 0, 1)",
                "tpl-1", sheetFile.FileType);
            sheetFile.TemplateFileId = "tpl-1";
            files.Update(sheetFile);
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            answer = f =>
            {
                if (f is NewSheetFile && f.Tag == null)
                {
                    f.Tag = f;
                    Find<TextBox>(f, "txtNames").Text = "甲表\r\n乙表";
                    f.BeginInvoke(new MethodInvoker(Find<Button>(f, "btnOk").PerformClick));
                }
                else if (f is ProgressDialog p && p.btn_OK.Enabled)
                    p.Close();
                return f is NewSheetFile || f is ProgressDialog;
            };
            Find<Control>(area, "arl").Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>()
                .Single(i => i.Text == "快速添加").PerformClick();
            Assert.Equal(new[] { "甲表", "乙表" }, files.GetModelList("ParentId = '" + sheetFile.Guid + "'").Select(f => f.Name).OrderBy(n => n == "乙表"));
            TreeNode node = Find<TreeView>(area, "aod").Nodes.Find(sheetFile.Guid, true).Single();
            Assert.Equal(2, node.Nodes.Count);
        }

        [Fact]
        public void CreatingSheetsByNameAddsSiblingsWithTheSelectedFilesContent()
        {
            string role = UserInfor.CurrentUserInfor.UserRole;
            UserInfor.CurrentUserInfor.UserRole = "Admin";
            try
            {
                MainWorkAreaFrom area = Open();
                Click(area, sheetFile);
                answer = f =>
                {
                    if (f is NewSheetFile && f.Tag == null)
                    {
                        f.Tag = f;
                        Find<TextBox>(f, "txtNames").Text = "丙表\r\n丁表";
                        f.BeginInvoke(new MethodInvoker(Find<Button>(f, "btnOk").PerformClick));
                    }
                    return f is NewSheetFile;
                };
                ContextMenuStrip menu = (ContextMenuStrip)typeof(MainWorkAreaFrom).GetField("contextMenuProject", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(area);
                menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "按名称新建表单").PerformClick();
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
            details.Add(new TX_ProjectFileDetail { ProjectFileGuid = sheetFile.Guid, BasicInfoGuid = "b1", Position = grid.CellToLabelEx(0, grid.GetCurrentCol(), grid.GetCurrentRow()) });
            ContextMenuStrip menu = (ContextMenuStrip)typeof(MainWorkAreaFrom).GetField("avy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(area);
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "解除绑定").PerformClick();
            Assert.Single(details.GetModelList("ProjectFileGuid = '" + sheetFile.Guid + "'"));
        }

        [Fact]
        public void TheLevelThreeCollectListsEverySiblingFile()
        {
            MainWorkAreaFrom area = Open();
            AxCell grid = Grid(area);
            Dictionary<string, string> labels = new Dictionary<string, string>
            {
                { "DistributeFile", "B3" }, { "StartPoint", "B12" }, { "Number", "A3" }, { "RoomName", "B3" },
                { "UnitName", "C3" }, { "SpecialityName", "D1" }, { "DistributeNoteString", "E1" }
            };
            area.WriteCollect3(labels, grid, false, sheetFile, "");
            Assert.Equal(new[] { "地梁表", "基础表" }, new[] { grid.GetCellString(2, 3, 0), grid.GetCellString(2, 4, 0) }.OrderBy(n => n));
            Assert.Equal("2", grid.GetCellString(1, 4, 0));
        }
    }
}
