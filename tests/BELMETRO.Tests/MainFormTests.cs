using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.DBUtility;
using BELMETRO.UI;
using BELMETRO.UI.Project;
using DevComponents.DotNetBar;
using Xunit;

namespace BELMETRO.Tests
{
    /// <summary>The main window as Program starts it, in a program folder of its own.</summary>
    [Collection("Data")]
    public class MainFormTests : IDisposable
    {
        readonly string oldStartup = FileHelper.startupPath;
        readonly string dir = Path.Combine(Path.GetTempPath(), "belmetro-main-" + Guid.NewGuid().ToString("N"));

        public MainFormTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "myProjectFile"));
            FileHelper.startupPath = dir;
            UserInfor.CurrentUserInfor.currentProjectInfor = null;
            UserInfor.CurrentUserInfor.currentSheetModel = null;
        }

        public void Dispose()
        {
            FileHelper.startupPath = oldStartup;
            UserInfor.CurrentUserInfor.currentProjectInfor = null;
            UserInfor.CurrentUserInfor.currentSheetModel = null;
            DbHelperSQLite.ClearPool();
            Directory.Delete(dir, true);
        }

        string NewProject(string guid, string name, int year)
        {
            string path = Path.Combine(dir, "myProjectFile", name + ".tbproj");
            DbHelperSQLite.CreateDatabase(path);
            DataDb.Exec(path, "insert into TX_ProjectDetail(ProjectGuidId, ProjectName, CreateDate, ModifyDate) values (@p0, @p1, @p2, @p2)",
                guid, name, new DateTime(year, 1, 1));
            return path;
        }

        static MainForm Start()
        {
            MainForm form = new MainForm { ShowInTaskbar = false };
            Assert.Empty(Dialogs(form.Show));
            return form;
        }

        /// <summary>The item shown on the bar under the texts path (menu, sub-menu, item).</summary>
        static ToolStripItem Item(Form form, string bar, params string[] path)
        {
            ToolStripItemCollection items = Strip(form, bar).Items;
            ToolStripItem item = null;
            foreach (string text in path)
            {
                item = items.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == text) ?? items.Cast<ToolStripItem>().First(i => i.Text.EndsWith(text));
                items = (item as ToolStripDropDownItem)?.DropDownItems;
            }
            return item;
        }

        static ToolStrip Strip(Form form, string bar)
        {
            return form.Controls[bar].Controls.OfType<ToolStrip>().Single();
        }

        /// <summary>Runs act, closing each modal window it opens; gives their captions.</summary>
        static List<string> Dialogs(System.Action act)
        {
            List<string> seen = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        seen.Add(f.Text);
                        f.Close();
                    }
                };
                timer.Start();
                act();
                Application.DoEvents();
            }
            return seen;
        }

        [Fact]
        public void OpensWithItsBarsAndNoProject()
        {
            using (MainForm form = Start())
            {
                Assert.All(new[] { "barMainMenu", "barToolbar", "barStatus" }, name => Assert.True(form.Controls[name].Visible));
                Assert.Equal(new[] { "File", "Edit", "View", "Tools", "Window", "Data", "Version", "Help" },
                    Strip(form, "barMainMenu").Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.True(Item(form, "barToolbar", "New").Enabled);
                Assert.True(Directory.Exists(Path.Combine(dir, "template")));
                // No project: the project commands are off until one opens.
                Assert.False(Item(form, "barMainMenu", "Tools").Enabled);
                Assert.False(Item(form, "barMainMenu", "File", "Save Project").Enabled);
                Assert.False(Item(form, "barMainMenu", "Edit", "Find").Enabled);
            }
        }

        [Fact]
        public void RecentProjectsListTheProjectFilesAndOpenOneOnce()
        {
            string first = NewProject("g1", "工程1", 2020);
            string old = NewProject("g2", "工程2", 2021);
            DataDb.Exec(old, "drop table TX_VER");
            using (MainForm form = Start())
            {
                ToolStripDropDownItem recent = (ToolStripDropDownItem)Item(form, "barMainMenu", "File", "Recent Projects");
                Assert.Equal(2, recent.DropDownItems.Count);
                // A project made before TX_VER is upgraded in place (its root entry found by name) and listed.
                Assert.True(DbHelperSQLite.Exists(old, "select count(1) from TX_ProjectBasicInfo where Name='工程信息' and BasicInfoType=0"));

                ToolStripItem entry = recent.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text.EndsWith("工程1.tbproj"));
                entry.PerformClick();
                Application.DoEvents();
                MainWorkAreaFrom area = Assert.IsType<MainWorkAreaFrom>(Assert.Single(form.MdiChildren));
                Assert.Equal("工程1", area.Text);
                Assert.Equal("g1", UserInfor.CurrentUserInfor.currentProjectInfor.ProjectGuidId);
                Assert.Equal(first, UserInfor.CurrentUserInfor.currentProjectPath.Replace('\\', '/'));
                Assert.True(Item(form, "barMainMenu", "Edit", "Find").Enabled);

                Assert.Equal(new[] { "警告" }, Dialogs(entry.PerformClick));
                Assert.Same(area, Assert.Single(form.MdiChildren));
                form.Close();
            }
        }

        [Fact]
        public void CloseProjectClearsTheState()
        {
            NewProject("g1", "工程1", 2020);
            using (MainForm form = Start())
            {
                Item(form, "barMainMenu", "File", "Recent Projects", "工程1.tbproj").PerformClick();
                Application.DoEvents();
                Assert.Single(form.MdiChildren);

                Item(form, "barMainMenu", "File", "Close Project").PerformClick();
                Application.DoEvents();
                Assert.Empty(form.MdiChildren);
                Assert.Null(UserInfor.CurrentUserInfor.currentProjectInfor);
                Assert.Equal("", UserInfor.CurrentUserInfor.currentProjectPath);
                Assert.False(Item(form, "barMainMenu", "Edit", "Find").Enabled);
            }
        }

        [Fact]
        public void PrintAndPreviewRefuseWhileUnregistered()
        {
            NewProject("g1", "工程1", 2020);
            using (MainForm form = Start())
            {
                Item(form, "barMainMenu", "File", "Recent Projects", "工程1.tbproj").PerformClick();
                Application.DoEvents();
                Assert.Equal(new[] { "警告" }, Dialogs(Item(form, "barToolbar", "Print Project").PerformClick));
                Assert.Equal(new[] { "警告" }, Dialogs(Item(form, "barToolbar", "Print Preview").PerformClick));
            }
        }

        [Fact(Skip = "to select a real file in the work area")]
        public void WithAnEditableSheetShownEveryMenuItemIsOn()
        {
            NewProject("g1", "工程1", 2020);
            UserInfor.CurrentUserInfor.currentSheetModel = new Model.TX_ProjectFile { FileType = 2048 };
            using (MainForm form = Start())
            {
                Item(form, "barMainMenu", "File", "Recent Projects", "工程1.tbproj").PerformClick();
                Application.DoEvents();
                // Moving a node up or down also depends on where the node is in the tree.
                Assert.Equal("", string.Join(",", MenuItems(Strip(form, "barMainMenu").Items).Where(i => !i.Enabled).Select(i => i.Text)
                    .Except(new[] { "Move Node Up", "Move Node Down" })));
            }
        }

        static IEnumerable<ToolStripItem> MenuItems(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                if (item is ToolStripDropDownItem menu)
                    foreach (ToolStripItem sub in MenuItems(menu.DropDownItems))
                        yield return sub;
            }
        }

        [Fact(Skip = "to select a real file in the work area")]
        public void InsertRowAfterReachesTheActiveWorkArea()
        {
            NewProject("g1", "工程1", 2020);
            // A sheet that allows editing is shown, as the work area sets it when a file is selected.
            UserInfor.CurrentUserInfor.currentSheetModel = new Model.TX_ProjectFile { FileType = 2048 };
            using (MainForm form = Start())
            {
                Item(form, "barMainMenu", "File", "Recent Projects", "工程1.tbproj").PerformClick();
                Application.DoEvents();
                AxCELL50Lib.AxCell cell = (AxCELL50Lib.AxCell)typeof(MainWorkAreaFrom).GetField("axCell2",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form.ActiveMdiChild);
                int rows = cell.GetRows(cell.GetCurSheet());

                Item(form, "barMainMenu", "Edit", "Insert", "Insert Row After").PerformClick();
                Assert.Equal(rows + 1, cell.GetRows(cell.GetCurSheet()));
            }
        }
    }
}
