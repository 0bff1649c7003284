/*
 * Opens the project work area on a database built by WorkAreaFixture and checks its file tree, the
 * sheet shown for a selected file, and how edits persist. The fixture's constructor adds a folder
 * "安装" under the root and stores "桩基" in cell (1, 1) of sheet 0 of sheetFile. Each test uses Open,
 * Click and Grid to drive the area the way a user would.
 */
using BELMETRO.Model;

namespace BELMETRO.Tests
{
    /// <summary>The project work area as MainForm opens it, on a project database the test makes (under xvfb).</summary>
    [Collection("Data")]
    public class WorkAreaTests : WorkAreaFixture
    {
        public WorkAreaTests() : base("工程甲", true)
        {
            Add(root.Guid, "安装", (int)AppFileType.FOLDER, 0);
            Store(sheetFile, c => c.S(1, 1, 0, "桩基"));
        }

        [Fact]
        public void OpeningTheProjectShowsItsFileTreeInOrder()
        {
            MainWorkAreaFrom area = Open();
            TreeView tree = Find<TreeView>(area, "aod");
            TreeNode root = Assert.Single(tree.Nodes.Cast<TreeNode>());
            Assert.Equal("工程甲", root.Text);
            // Children are expected in the order "安装", "土建", and the two sheet files sit under the
            // second node.
            Assert.Equal(new[] { "安装", "土建" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "基础表", "地梁表" }, root.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void SelectingAFileShowsItsSheetAndTheStatus()
        {
            MainWorkAreaFrom area = Open();
            object status = null;
            area.SetStatusLabel += file => status = file;
            // Selecting the file's node loads its stored sheet into the grid and reports that file
            // through SetStatusLabel.
            Click(area, sheetFile);
            Assert.Equal("桩基", Grid(area).GetCellString(1, 1, 0));
            Assert.Equal(sheetFile.Guid, (status as TX_ProjectFile)?.Guid);
        }

        [Fact]
        public void TypingThenSavingStoresTheSheetForTheNextOpening()
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            Grid(area).S(2, 3, 0, "承台");
            // The save button is found by its text "保存" in the tool strip inside control "aqq".
            // Close and a fresh Open then prove that the sheet was written to the database.
            ToolStrip bar = Find<Control>(area, "aqq").Controls.OfType<ToolStrip>().Single();
            bar.Items.Cast<ToolStripItem>().Single(i => i.Text == "保存").PerformClick();
            area.Close();

            area = Open();
            Click(area, sheetFile);
            Assert.Equal("承台", Grid(area).GetCellString(2, 3, 0));
            Assert.Equal("桩基", Grid(area).GetCellString(1, 1, 0));
        }

        [Fact]
        public void SwitchingToAnotherFileKeepsTheEditsOfTheFirst()
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            Grid(area).S(4, 4, 0, "未存");
            // The other file shows an empty cell, and coming back shows the unsaved value again.
            // So edits are kept per file while switching, without a save.
            Click(area, otherFile);
            Assert.Equal("", Grid(area).GetCellString(4, 4, 0));
            Click(area, sheetFile);
            Assert.Equal("未存", Grid(area).GetCellString(4, 4, 0));
        }

        [Fact]
        public void ClosingWithUnsavedEditsSavesThem()
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            Grid(area).S(1, 1, 0, "改后");
            // Nothing is saved before Close, yet the reopened sheet shows the edit, so closing
            // stores pending edits.
            area.Close();

            area = Open();
            Click(area, sheetFile);
            Assert.Equal("改后", Grid(area).GetCellString(1, 1, 0));
        }
    }
}
