/*
 * Starts MainForm in the home folder that HomeFixture gives and checks it through its menus,
 * toolbar, MDI work areas and the project databases. NewProject writes a .tbproj database under
 * home/myProjectFile with one TX_ProjectDetail row, AddSheet adds a root file and a sheet through
 * the BLL, and OpenSheet opens 工程1 from Recent Projects and clicks the sheet's node. Every UI
 * action goes through Dialogs, whose timer closes or drives the modal windows the action opens and
 * returns the captions of the closed ones, so an unexpected message box shows up as a failed
 * Assert.Empty. The tests run in the Data collection, one at a time.
 */
using BELMETRO.Model;
using BELMETRO.UI;

namespace BELMETRO.Tests
{
    /// <summary>The main window as Program starts it, in a program folder of its own.</summary>
    [Collection("Data")]
    public partial class MainFormTests : HomeFixture
    {
        string NewProject(string guid, string name, int year)
        {
            // The file is named name.tbproj, the text the Recent Projects entries are later
            // matched on, e.g. 工程1.tbproj.
            string path = Path.Combine(home, "myProjectFile", name + ".tbproj");
            // Made under home, not through DataDb.NewFile, so DataDb's cleanup list never includes
            // it.
            DbHelperSQLite.CreateDatabase(path);
            // DataDb.Exec names its values @p0, @p1, @p2 by position; @p2, 1 January of year,
            // fills both date columns.
            DataDb.Exec(path, "insert into TX_ProjectDetail(ProjectGuidId, ProjectName, CreateDate, ModifyDate) values (@p0, @p1, @p2, @p2)",
                guid, name, new DateTime(year, 1, 1));
            return path;
        }

        static MainForm Start()
        {
            MainForm form = new MainForm { ShowInTaskbar = false };
            // Showing the main window must raise no message box.
            Assert.Empty(Dialogs(form.Show));
            return form;
        }

        /// <summary>The item shown on the bar under the texts path (menu, sub-menu, item).</summary>
        static ToolStripItem Item(Form form, string bar, params string[] path)
        {
            // Each step of path searches the current level, then moves down to the found item's
            // drop-down items.
            ToolStripItemCollection items = Strip(form, bar).Items;
            ToolStripItem item = null;
            foreach (string text in path)
            {
                // An exact text match wins; otherwise the first item whose text ends with the step
                // is taken, as with Recent Projects entries ending in the file name. When neither
                // matches, First throws.
                item = items.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == text) ?? items.Cast<ToolStripItem>().First(i => i.Text.EndsWith(text));
                // An item without a drop-down makes items null, so a further step after it would
                // throw.
                items = (item as ToolStripDropDownItem)?.DropDownItems;
            }
            return item;
        }

        /// <summary>File → New Project named name; the basic-info window that follows is left with 退出.</summary>
        static void CreateProject(MainForm form, string name)
        {
            // NewProjectForm gets the name and button1, and every later modal window gets btnExit.
            // Message boxes are closed rather than driven, so Assert.Empty requires that none
            // appears.
            Assert.Empty(Dialogs(Item(form, "barMainMenu", "File", "New Project").PerformClick, f =>
            {
                if (f is NewProjectForm)
                    Get<TextBox>(f, "txtProjectName").Text = name;
                Press(f, f is NewProjectForm ? "button1" : "btnExit");
            }));
        }

        static ToolStrip Strip(Form form, string bar)
        {
            // Requires exactly one ToolStrip inside the named bar; Single throws otherwise.
            return form.Controls[bar].Controls.OfType<ToolStrip>().Single();
        }

        /// <summary>Runs act; each modal window it opens goes once to drive (if given), else is closed; gives the captions of the closed ones.</summary>
        static List<string> Dialogs(System.Action act, Action<Form> drive = null, bool ok = false)
        {
            List<string> seen = new List<string>();
            // A window stays open across many ticks, so this set makes sure each one is driven
            // only once.
            HashSet<Form> driven = new HashSet<Form>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                // Ticks run whenever messages are pumped, including inside the modal loop act
                // starts, so a window that act opens is found while act is still waiting on it.
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // Message boxes are never driven. Even with drive given they are closed
                        // and counted, so a test can drive its own windows and still catch an
                        // unexpected message box.
                        if (drive != null && f.GetType().Name != "MessageBoxForm")
                        {
                            if (driven.Add(f))
                                drive(f);
                            // A driven window is not closed on later ticks; drive has to end it,
                            // or act stays blocked.
                            continue;
                        }
                        seen.Add(f.Text);
                        // With ok, DialogResult is set to OK, ending the modal loop as an
                        // acceptance, as the Exit confirmation needs; otherwise the window is
                        // closed.
                        if (ok)
                            f.DialogResult = DialogResult.OK;
                        else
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
                // Starting the program must make the template folder under home.
                Assert.True(Directory.Exists(Path.Combine(home, "template")));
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
            // Dropping TX_VER makes 工程2 look like a database made before that table, so listing it
            // runs the upgrade.
            DataDb.Exec(old, "drop table TX_VER");
            using (MainForm form = Start())
            {
                ToolStripDropDownItem recent = (ToolStripDropDownItem)Item(form, "barMainMenu", "File", "Recent Projects");
                // Exactly the two .tbproj files made above are listed.
                Assert.Equal(2, recent.DropDownItems.Count);
                // A project made before TX_VER is upgraded in place (its root entry found by name) and listed.
                Assert.True(DbHelperSQLite.Exists(old, "select count(1) from TX_ProjectBasicInfo where Name='工程信息' and BasicInfoType=0"));

                ToolStripItem entry = recent.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text.EndsWith("工程1.tbproj"));
                entry.PerformClick();
                Application.DoEvents();
                MainWorkAreaFrom area = Assert.IsType<MainWorkAreaFrom>(Assert.Single(form.MdiChildren));
                Assert.Equal("工程1", area.Text);
                Assert.Equal("g1", UserInfor.CurrentUserInfor.currentProjectInfor.ProjectGuidId);
                // The stored path is compared with forward slashes because it may hold
                // backslashes.
                Assert.Equal(first, UserInfor.CurrentUserInfor.currentProjectPath.Replace('\\', '/'));
                Assert.True(Item(form, "barMainMenu", "Edit", "Find").Enabled);

                // Opening the open project again shows a single 警告 box and keeps the same single
                // work area.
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
                // Closing the project leaves the path as an empty string, not null.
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
                // Without a registration, each of the two print commands shows exactly one 警告 box
                // and nothing else.
                Assert.Equal(new[] { "警告" }, Dialogs(Item(form, "barToolbar", "Print Project").PerformClick));
                Assert.Equal(new[] { "警告" }, Dialogs(Item(form, "barToolbar", "Print Preview").PerformClick));
            }
        }

        /// <summary>Adds to the project at path its root entry and a sheet file (fileType) holding 桩基 in A1, through the program's BLL.</summary>
        static Model.TX_ProjectFile AddSheet(string path, string projectId, int fileType)
        {
            // Makes path the current project database, as DataDb.NewProject does, before the BLL
            // objects below are used.
            DbHelperSQLite.ProjectDb = path;
            BLL.TX_ProjectFile files = new BLL.TX_ProjectFile();
            BLL.TX_ProjectFileContent contents = new BLL.TX_ProjectFileContent();
            files.SetProjectDal(true);
            contents.SetProjectDal(true);
            // The root file's Guid is the project id itself with an empty ParentId; the sheet
            // below takes that id as its parent.
            files.Add(new Model.TX_ProjectFile { Guid = projectId, ParentId = "", ProjectId = projectId, Name = "工程1", FileType = BasicInfoType.工程文件, CreateDate = DateTime.Now, ModifyDate = DateTime.Now });
            Model.TX_ProjectFile sheet = new Model.TX_ProjectFile { Guid = Guid.NewGuid().ToString(), ParentId = projectId, ProjectId = projectId, Name = "基础表",
                FileType = fileType, CreateDate = DateTime.Now, ModifyDate = DateTime.Now };
            files.Add(sheet);
            // A grid that is never shown builds the sheet's content; its saved buffer becomes the
            // content row's bytes, keyed like the sheet.
            using (AxCELL50Lib.AxCell cell = new AxCELL50Lib.AxCell())
            {
                cell.S(1, 1, 0, "桩基");
                object buffer = null;
                cell.SaveToBuffer(ref buffer);
                // The cast requires SaveToBuffer to have set buffer to a byte array.
                contents.Add(new Model.TX_ProjectFileContent { Guid = sheet.Guid, ProjectId = projectId, Content = (byte[])buffer });
            }
            return sheet;
        }

        /// <summary>Opens 工程1 from the recent-projects menu and clicks the sheet file's node in the work area's tree.</summary>
        static MainWorkAreaFrom OpenSheet(MainForm form, Model.TX_ProjectFile sheet)
        {
            // Always opens 工程1, so the sheet passed in must belong to that project.
            Assert.Empty(Dialogs(Item(form, "barMainMenu", "File", "Recent Projects", "工程1.tbproj").PerformClick));
            MainWorkAreaFrom area = (MainWorkAreaFrom)form.ActiveMdiChild;
            TreeView tree = Find<TreeView>(area, "aod");
            // Nodes.Find searches the whole tree by node name, here the file's Guid; Single
            // requires exactly one such node.
            Click(tree, tree.Nodes.Find(sheet.Guid, true).Single());
            return area;
        }

        [Fact]
        public void WithAnEditableSheetShownEveryMenuItemIsOn()
        {
            Model.TX_ProjectFile sheet = AddSheet(NewProject("g1", "工程1", 2020), "g1", (int)AppFileType.WORKBOOK);
            using (MainForm form = Start())
            {
                OpenSheet(form, sheet);
                // Clicking the node must make this sheet the current sheet model.
                Assert.Equal(sheet.Guid, ((Model.TX_ProjectFile)UserInfor.CurrentUserInfor.currentSheetModel).Guid);
                // Moving a node up or down also depends on where the node is in the tree; an info sheet (bit 256) would turn off deleting it.
                Assert.Equal("", string.Join(",", MenuItems(Strip(form, "barMainMenu").Items).Where(i => !i.Enabled).Select(i => i.Text)
                    .Except(new[] { "Move Node Up", "Move Node Down" })));
            }
        }

        /// <summary>
        /// Walks depth first: each item comes before its own drop-down items, at any depth.
        /// </summary>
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

        [Fact]
        public void InsertRowAfterReachesTheActiveWorkArea()
        {
            // The file type combines FileType.Info and FileType.App with the workbook type, and
            // the sheet still holds 桩基 in A1.
            Model.TX_ProjectFile sheet = AddSheet(NewProject("g1", "工程1", 2020), "g1", (int)(FileType.Info | FileType.App | (FileType)AppFileType.WORKBOOK));
            using (MainForm form = Start())
            {
                AxCELL50Lib.AxCell cell = (AxCELL50Lib.AxCell)OpenSheet(form, sheet).Controls.Find("axCell2", true).Single();
                Assert.Equal("桩基", cell.GetCellString(1, 1, 0));
                // The current sheet's row count before the insert; Insert Row After, sent from the
                // main menu, must add exactly one row to this work area's grid.
                int rows = cell.GetRows(cell.GetCurSheet());

                Assert.Empty(Dialogs(Item(form, "barMainMenu", "Edit", "Insert", "Insert Row After").PerformClick));
                Assert.Equal(rows + 1, cell.GetRows(cell.GetCurSheet()));
            }
        }
    
        [Fact]
        public void NewProjectOpensAWorkAreaNamedForIt()
        {
            using (MainForm form = Start())
            {
                CreateProject(form, "新工程");
                MainWorkAreaFrom area = Assert.IsType<MainWorkAreaFrom>(Assert.Single(form.MdiChildren));
                Assert.Equal("新工程", area.Text);
                // The project file must exist as home/myProjectFile/新工程.tbproj, and the tree's
                // root must carry the project's name.
                Assert.True(File.Exists(Path.Combine(home, "myProjectFile", "新工程.tbproj")));
                Assert.Equal("新工程", ((TreeView)area.Controls.Find("aod", true).Single()).Nodes[0].Text);
            }
        }

        [Fact]
        public void OptionsOkStoresTheMainInfo()
        {
            using (MainForm form = Start())
            {
                Assert.Empty(Dialogs(Item(form, "barMainMenu", "View", "Options").PerformClick, f =>
                {
                    Get<CheckBox>(f, "chkAutoBackup").Checked = true;
                    Get<NumericUpDown>(f, "numBackupTime").Value = 25;
                    Press(f, "btnOk");
                }));
            }
            // Read after the form is disposed, straight from the program database through the BLL,
            // so the values come from storage rather than from the dialog.
            Model.TX_MainInfo stored = new BLL.TX_MainInfo().GetModel();
            Assert.True(stored.IsAutoBackup);
            Assert.Equal(25, stored.AutoBackupTime);
        }

        [Fact]
        public void ABlankSheetAddedToANewProjectKeepsWhatIsTypedIntoIt()
        {
            using (MainForm form = Start())
            {
                CreateProject(form, "新工程");
                MainWorkAreaFrom area = (MainWorkAreaFrom)form.ActiveMdiChild;
                TreeView tree = (TreeView)area.Controls.Find("aod", true).Single();
                // The root node is selected first, and the test then looks for the new sheet among
                // its children.
                Click(tree, tree.Nodes[0]);
                // The blank-sheet handler is called directly; drive acts only on NewSheetFile,
                // naming the sheet 基础表.
                Assert.Empty(Dialogs(() => area.newMenuItemBlank_Click(null, EventArgs.Empty), f =>
                {
                    if (f is NewSheetFile)
                    {
                        Get<TextBox>(f, "txtNames").Text = "基础表";
                        Press(f, "btnOk");
                    }
                }));
                Click(tree, tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "基础表"));
                AxCELL50Lib.AxCell cell = (AxCELL50Lib.AxCell)area.Controls.Find("axCell2", true).Single();
                cell.S(1, 1, 0, "桩基");
                // Save, close and reopen, so the text checked below has to come back from the
                // database and not from the grid that was open.
                Assert.Empty(Dialogs(Item(form, "barMainMenu", "File", "Save Project").PerformClick));
                Assert.Empty(Dialogs(Item(form, "barMainMenu", "File", "Close Project").PerformClick));

                Assert.Empty(Dialogs(Item(form, "barMainMenu", "File", "Recent Projects", "新工程.tbproj").PerformClick));
                area = (MainWorkAreaFrom)form.ActiveMdiChild;
                tree = (TreeView)area.Controls.Find("aod", true).Single();
                Click(tree, tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "基础表"));
                Assert.Equal("桩基", ((AxCELL50Lib.AxCell)area.Controls.Find("axCell2", true).Single()).GetCellString(1, 1, 0));
                form.Close();
            }
        }

        [Fact]
        public void NewProjectWhileOneIsOpenLeavesOnlyTheNewWorkAreaAndStoresTheOldEdits()
        {
            Model.TX_ProjectFile sheet = AddSheet(NewProject("g1", "工程1", 2020), "g1", (int)AppFileType.WORKBOOK);
            using (MainForm form = Start())
            {
                MainWorkAreaFrom old = OpenSheet(form, sheet);
                Find<AxCELL50Lib.AxCell>(old, "axCell2").S(1, 1, 0, "承台");
                // Creating a project while 工程1 has an unsaved edit must leave only the new work
                // area and dispose of the old one.
                CreateProject(form, "新工程");
                Assert.Equal("新工程", Assert.Single(form.MdiChildren).Text);
                Assert.Equal("新工程", UserInfor.CurrentUserInfor.currentProjectInfor.ProjectName);
                Assert.True(old.IsDisposed);

                MainWorkAreaFrom area = OpenSheet(form, sheet);
                // Reopening 工程1 shows that the unsaved 承台 was stored in 工程1's database before its
                // work area went away.
                Assert.Equal("承台", Find<AxCELL50Lib.AxCell>(area, "axCell2").GetCellString(1, 1, 0));
                form.Close();
            }
        }

        [Fact]
        public void OpenProjectFromTheManagerReplacesTheOpenWorkArea()
        {
            AddSheet(NewProject("g1", "工程1", 2020), "g1", (int)AppFileType.WORKBOOK);
            NewProject("g2", "工程2", 2021);
            using (MainForm form = Start())
            {
                Assert.Empty(Dialogs(Item(form, "barMainMenu", "File", "Recent Projects", "工程1.tbproj").PerformClick));
                Assert.Empty(Dialogs(Item(form, "barToolbar", "Open").PerformClick, f =>
                {
                    // The manager lists the program folder's projects (its constructor re-reads that folder).
                    FileHelper.startupPath = home;
                    // BindListView is called again once startupPath points at home, so the list
                    // holds this test's projects.
                    Call(f, "BindListView");
                    ListView list = Get<ListView>(f, "lv_item");
                    list.Items.Cast<ListViewItem>().Single(i => i.Text == "工程2").Selected = true;
                    // Calls the list's double-click handler with a left double click to open the
                    // selected 工程2.
                    Call(f, "DolstItemDbClick", list, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                }));
                Assert.Equal("工程2", Assert.Single(form.MdiChildren).Text);
                Assert.Equal("g2", UserInfor.CurrentUserInfor.currentProjectInfor.ProjectGuidId);
                form.Close();
            }
        }

        [Fact]
        public void OpeningARecentProjectFromTheImportFormStoresTheOldEditsInTheOldProject()
        {
            Model.TX_ProjectFile sheet = AddSheet(NewProject("g1", "工程1", 2020), "g1", (int)AppFileType.WORKBOOK);
            NewProject("g2", "工程2", 2021);
            using (MainForm form = Start())
            {
                Grid(OpenSheet(form, sheet)).S(1, 1, 0, "承台");
                // ManagerProjectForm gets renameProjectBT; any other window driven here must hold
                // tabControl and localProjectListView, where 工程2 is opened from the second tab.
                Assert.Empty(Dialogs(Item(form, "barToolbar", "Open").PerformClick, f => f.BeginInvoke(new MethodInvoker(() =>
                {
                    FileHelper.startupPath = home;
                    if (f is ManagerProjectForm)
                        Press(f, "renameProjectBT");
                    else
                    {
                        Get<DevComponents.DotNetBar.TabControl>(f, "tabControl").SelectedTabIndex = 1;
                        Get<ListView>(f, "localProjectListView").Items.Cast<ListViewItem>().Single(i => i.Text == "工程2").Selected = true;
                        Press(f, "openLocalButton");
                    }
                }))));
                Assert.Equal("工程2", Assert.Single(form.MdiChildren).Text);
                // Opening 工程2 this way must first store the unsaved 承台 in 工程1's database.
                Assert.Equal("承台", Grid(OpenSheet(form, sheet)).GetCellString(1, 1, 0));
                form.Close();
            }
        }

        [Fact]
        public void ExitWritesTheProjectArchiveAsClosingTheWindowDoes()
        {
            NewProject("g1", "工程1", 2020);
            MainForm form = Start();
            // The single 确认 box is accepted with OK; the form must then be disposed and 工程1.tz2
            // written under home/AppData/Data.
            Assert.Equal(new[] { "确认" }, Dialogs(Item(form, "barMainMenu", "File", "Exit").PerformClick, ok: true));
            Assert.True(form.IsDisposed);
            Assert.True(File.Exists(Path.Combine(home, "AppData", "Data", "工程1.tz2")));
        }

        [Fact]
        public void ACutNodePastedUnderAnotherStandsOnceInTheTree()
        {
            string path = NewProject("g1", "工程1", 2020);
            Model.TX_ProjectFile sheet = AddSheet(path, "g1", (int)AppFileType.WORKBOOK);
            // A folder f1 under the root with OrderId 2, added beside the sheet, as the paste
            // target.
            new BLL.TX_ProjectFile().Add(new Model.TX_ProjectFile { Guid = "f1", ParentId = "g1", ProjectId = "g1", Name = "土建",
                FileType = (int)AppFileType.FOLDER, OrderId = 2, CreateDate = DateTime.Now, ModifyDate = DateTime.Now });
            using (MainForm form = Start())
            {
                MainWorkAreaFrom area = OpenSheet(form, sheet);
                TreeView tree = Find<TreeView>(area, "aod");
                // Ctrl+X on the selected sheet node, sent straight to the tree's OnKeyDown.
                Call(tree, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.X));
                Click(tree, tree.Nodes.Find("f1", true).Single());
                Assert.Empty(Dialogs(() => Call(tree, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.V))));
                // Exactly one node with the sheet's Guid must remain, under f1, and the stored
                // ParentId must also be f1.
                Assert.Equal("f1", Assert.Single(tree.Nodes.Find(sheet.Guid, true)).Parent.Name);
                Assert.Equal("f1", new BLL.TX_ProjectFile().GetModelByGuidAndProject(sheet.Guid, "g1").ParentId);
                form.Close();
            }
        }

        [Fact]
        public void AParameterTypedIntoTheParameterEditorIsEvaluatedAndStored()
        {
            Model.TX_ProjectFile sheet = AddSheet(NewProject("g1", "工程1", 2020), "g1", (int)AppFileType.WORKBOOK);
            using (MainForm form = Start())
            {
                MainWorkAreaFrom area = OpenSheet(form, sheet);
                // Edited on a second sheet: the parameters are stored in sheet 0's note, where the fill reads them.
                AxCELL50Lib.AxCell grid = Find<AxCELL50Lib.AxCell>(area, "axCell2");
                grid.SetCellNote(0, 0, 0, "<R/>");
                grid.InsertSheet(1, 1);
                grid.SetCurSheet(1);
                grid.SetCellNote(3, 2, 1, "Nr: 1Min:2Max(a)");
                List<InputAutoFillParam.AutoFillParams> shown = null;
                // The 填写参数 item of the arl control's tool strip opens the parameter dialog; its
                // ParamList is kept for the check below.
                Assert.Empty(Dialogs(Find<Control>(area, "arl").Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>()
                    .Single(i => i.Text == "填写参数").PerformClick, f =>
                {
                    shown = Get<List<InputAutoFillParam.AutoFillParams>>(f, "ParamList");
                    DataGridView grid = Get<DataGridView>(f, "dataGridViewX1");
                    // Row 0, column 1 is the value cell of the first parameter; BeginEdit must
                    // succeed before EditingControl exists.
                    grid.CurrentCell = grid.Rows[0].Cells[1];
                    Assert.True(grid.BeginEdit(false));
                    grid.EditingControl.Text = "5";
                    grid.EndEdit();
                    Press(f, "button2");
                }));
                // Expects one parameter, a, with minimum 1, maximum 2 and the typed 5 stored as
                // 5.000.
                Assert.Equal("a 1 2 5.000", string.Join(";", shown.Select(p => p.Key + " " + p.MinValue + " " + p.MaxValue + " " + p.Value)));
                // The value is written back into sheet 0's note at (0, 0, 0) as a=5.000;.
                Assert.Contains("a=5.000;", grid.GetCellNote(0, 0, 0));
                form.Close();
            }
        }

        /// <summary>
        /// Selects the node, then raises the node click through OnNodeMouseClick as a left click
        /// would; any message box it brings up fails the test.
        /// </summary>
        static void Click(TreeView tree, TreeNode node)
        {
            tree.SelectedNode = node;
            Assert.Empty(Dialogs(() => Call(tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0))));
        }
    }
}
