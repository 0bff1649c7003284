using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxCELL50Lib;
using BELMETRO.Common;
using BELMETRO.DBUtility;
using BELMETRO.Model;
using BELMETRO.UI.Project;
using Xunit;

namespace BELMETRO.Tests
{
    /// <summary>The project work area as MainForm opens it, on a project database the test makes (under xvfb).</summary>
    [Collection("Data")]
    public class WorkAreaTests : IDisposable
    {
        readonly Form main = new Form { IsMdiContainer = true, ShowInTaskbar = false };
        readonly TX_ProjectDetail project;
        readonly Timer guard = new Timer { Interval = 1500 };
        readonly System.Collections.Generic.List<string> dialogs = new System.Collections.Generic.List<string>();
        readonly TX_ProjectFile sheetFile, otherFile;

        public WorkAreaTests()
        {
            DbHelperSQLite.RepIndex = DataDb.NewFile(true);
            string db = DataDb.NewProject();
            string id = Guid.NewGuid().ToString();
            project = new TX_ProjectDetail { ProjectGuidId = id, ProjectName = "工程甲", FilePath = db };
            BLL.TX_ProjectFile files = new BLL.TX_ProjectFile();
            BLL.TX_ProjectFileContent contents = new BLL.TX_ProjectFileContent();
            files.SetProjectDal(true);
            contents.SetProjectDal(true);
            files.Add(NewFile(id, "", id, "工程甲", BasicInfoType.工程文件, 0));
            TX_ProjectFile folder = NewFile(Guid.NewGuid().ToString(), id, id, "土建", (int)AppFileType.FOLDER, 1);
            files.Add(folder);
            sheetFile = NewFile(Guid.NewGuid().ToString(), folder.Guid, id, "基础表", (int)(FileType.Info | FileType.App | (FileType)AppFileType.WORKBOOK), 1);
            files.Add(sheetFile);
            files.Add(NewFile(Guid.NewGuid().ToString(), id, id, "安装", (int)AppFileType.FOLDER, 0));
            otherFile = NewFile(Guid.NewGuid().ToString(), folder.Guid, id, "地梁表", sheetFile.FileType, 2);
            files.Add(otherFile);
            using (AxCell cell = new AxCell())
            {
                cell.S(1, 1, 0, "桩基");
                object buffer = null;
                cell.SaveToBuffer(ref buffer);
                contents.Add(new TX_ProjectFileContent { Guid = sheetFile.Guid, ProjectId = id, Content = (byte[])buffer });
            }
            UserInfor.CurrentUserInfor.currentProjectInfor = project;
            UserInfor.CurrentUserInfor.currentProjectPath = db;
            main.Show();
            // A message box would block the test: it is closed and reported.
            guard.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    dialogs.Add(f.Text);
                    f.Close();
                }
            };
            guard.Start();
        }

        public void Dispose()
        {
            guard.Dispose();
            main.Close();
            UserInfor.CurrentUserInfor.currentProjectInfor = null;
            UserInfor.CurrentUserInfor.currentSheetModel = null;
            Assert.Empty(dialogs);
        }

        static TX_ProjectFile NewFile(string guid, string parent, string projectId, string name, int type, int order)
        {
            return new TX_ProjectFile { Guid = guid, ParentId = parent, ProjectId = projectId, Name = name, FileType = type, OrderId = order, CreateDate = DateTime.Now, ModifyDate = DateTime.Now };
        }

        MainWorkAreaFrom Open()
        {
            MainWorkAreaFrom area = new MainWorkAreaFrom();
            area.MdiParent = main;
            area.Text = project.ProjectName;
            area.Show();
            Application.DoEvents();
            return area;
        }

        static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        static AxCell Grid(MainWorkAreaFrom area) => Find<AxCell>(area, "axCell2");

        /// <summary>Selects the file's node in the project tree and clicks it.</summary>
        static TreeNode Click(MainWorkAreaFrom area, TX_ProjectFile file)
        {
            TreeView tree = Find<TreeView>(area, "aod");
            TreeNode node = tree.Nodes.Find(file.Guid, true).Single();
            tree.SelectedNode = node;
            typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
            return node;
        }

        [Fact]
        public void OpeningTheProjectShowsItsFileTreeInOrder()
        {
            MainWorkAreaFrom area = Open();
            TreeView tree = Find<TreeView>(area, "aod");
            TreeNode root = Assert.Single(tree.Nodes.Cast<TreeNode>());
            Assert.Equal("工程甲", root.Text);
            Assert.Equal(new[] { "安装", "土建" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "基础表", "地梁表" }, root.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void SelectingAFileShowsItsSheetAndTheStatus()
        {
            MainWorkAreaFrom area = Open();
            object status = null;
            area.SetStatusLabel += file => status = file;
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
            area.Close();

            area = Open();
            Click(area, sheetFile);
            Assert.Equal("改后", Grid(area).GetCellString(1, 1, 0));
        }
    }
}
