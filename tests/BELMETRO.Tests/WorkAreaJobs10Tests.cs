/*
 * Drives MainWorkAreaFrom's menu, key, toolbar and tree handlers directly on a project the fixture
 * builds, then checks the main tree, the stored file rows and the stored cell content. Each test
 * opens the work area, selects a node, queues answers for the dialogs the job will open, invokes
 * the handler and asserts on the database and the tree. Message-box texts collect in messages, so
 * most tests end by asserting that list is empty. The constructor stores 桩基 in the first cell of
 * sheetFile, and the copy, export, import and search tests check that this value travels with the
 * file. OtherProject adds a second project for the tests that read the other-project tree.
 */
using BELMETRO.Model;

namespace BELMETRO.Tests
{
    /// <summary>The work-area jobs MainForm calls (rename, move, copy/paste, directory export/import, import CSV, search), on projects the test makes.</summary>
    [Collection("Data")]
    public class WorkAreaJobs10Tests : WorkAreaFixture
    {
        /// <summary>
        /// Builds the fixture around project 工程甲 and writes 桩基 at column 1, row 1 of sheet 0 of
        /// sheetFile. Later tests read this value back through Cell11 or a grid to prove that
        /// content was carried along.
        /// </summary>
        public WorkAreaJobs10Tests() : base("工程甲")
        {
            Store(sheetFile, c => c.S(1, 1, 0, "桩基"));
        }

        [Fact]
        public void RenameChangesTheTreeAndTheDatabase()
        {
            MainWorkAreaFrom area = Open();
            TreeNode node = Select(area, sheetFile.Guid);
            // The queued answer runs on the dialog the rename opens. It types the new name into
            // txtName and clicks btnOk, so the handler call below returns with the rename already
            // applied.
            answers.Enqueue(f =>
            {
                f.Controls.Find("txtName", true).Single().Text = "承台表";
                ((Button)f.Controls.Find("btnOk", true).Single()).PerformClick();
            });
            area.menuItemRename_Click(area, EventArgs.Empty);
            // Both the node text and the stored row are checked, so a rename that reached only the
            // tree or only the database fails.
            Assert.Equal("承台表", node.Text);
            Assert.Equal("承台表", files.GetModelByGuidAndProject(sheetFile.Guid, project.ProjectGuidId).Name);
            Assert.Empty(messages);
        }

        [Fact]
        public void MoveDownThenUpSwapsTheOrder()
        {
            MainWorkAreaFrom area = Open();
            Select(area, sheetFile.Guid);
            area.menuItemDown_Click(area, EventArgs.Empty);
            // Each name is joined with its OrderId. After 基础表 moves down, the list reads 地梁表1 then
            // 基础表2, which shows the stored order ids were swapped and not only the list order.
            Assert.Equal(new[] { "地梁表1", "基础表2" }, Children(folder.Guid).Select(f => f.Name + f.OrderId));
            // The tree under the folder must show the same new order as the database.
            Assert.Equal(new[] { "地梁表", "基础表" }, Tree(area).Nodes.Find(folder.Guid, true).Single().Nodes.Cast<TreeNode>().Select(n => n.Text));
            area.menuItemUp_Click(area, EventArgs.Empty);
            Assert.Equal(new[] { "基础表", "地梁表" }, Children(folder.Guid).Select(f => f.Name));

            // In the tree, a plain O is typing; Ctrl+O moves the node down.
            System.Reflection.MethodInfo key = typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            // OnKeyDown is protected on Control, so the test calls it through reflection to feed
            // the tree a key. A plain O must leave the order exactly as the up move left it.
            key.Invoke(Tree(area), new object[] { new KeyEventArgs(Keys.O) });
            Assert.Equal(new[] { "基础表", "地梁表" }, Children(folder.Guid).Select(f => f.Name));
            // Ctrl+O moves the still-selected 基础表 below 地梁表 again.
            key.Invoke(Tree(area), new object[] { new KeyEventArgs(Keys.Control | Keys.O) });
            Assert.Equal(new[] { "地梁表", "基础表" }, Children(folder.Guid).Select(f => f.Name));
            Assert.Empty(messages);
        }

        [Fact]
        public void CopyThenPasteMakesANewFileWithTheSameContent()
        {
            MainWorkAreaFrom area = Open();
            Select(area, sheetFile.Guid);
            // The copy is taken from the selected sheet, and the paste goes into whatever node is
            // selected when paste is clicked, here the root.
            area.menuItemCopyFile_Click(area, EventArgs.Empty);
            Select(area, root.Guid);
            area.menuItemPaste_Click_1(area, EventArgs.Empty);
            // The pasted file keeps the name 基础表 but lives under root. The next lines check that
            // it has its own Guid, the same content and one tree node.
            TX_ProjectFile copy = Children(root.Guid).Single(f => f.Name == "基础表");
            Assert.NotEqual(sheetFile.Guid, copy.Guid);
            Assert.Equal("桩基", Cell11(copy.Guid));
            Assert.Single(Tree(area).Nodes.Find(copy.Guid, true));
            Assert.Empty(messages);
        }

        [Fact]
        public void DirectoryExportThenImportIntoAnotherProjectReproducesTheFiles()
        {
            // The .dir path names a single file, not a folder. The export writes there, and
            // File.Exists confirms it.
            string dir = Path.Combine(Path.GetTempPath(), "belmetro-" + Guid.NewGuid().ToString("N") + ".dir");
            MainWorkAreaFrom area = Open();
            Select(area, folder.Guid);
            answers.Enqueue(FileAnswer(dir));
            area.menuItemExportDir_Click(area, EventArgs.Empty);
            // The first work area is closed before NewProject switches the fixture to 工程乙. From
            // then on, root and project refer to the new project.
            area.Close();
            Assert.True(File.Exists(dir));

            NewProject("工程乙");
            area = Open();
            Select(area, root.Guid);
            answers.Enqueue(FileAnswer(dir));
            area.menuItemImportDir_Click(area, EventArgs.Empty);
            // The temp file is deleted right after the import, before any assert can fail.
            File.Delete(dir);
            TX_ProjectFile imported = Children(root.Guid).Single();
            Assert.Equal("土建", imported.Name);
            List<TX_ProjectFile> sheets = Children(imported.Guid);
            // The two sheets come back under the imported folder in their exported order, and the
            // first one still holds 桩基.
            Assert.Equal(new[] { "基础表", "地梁表" }, sheets.Select(f => f.Name));
            Assert.Equal("桩基", Cell11(sheets[0].Guid));
            Assert.Single(Tree(area).Nodes.Find(imported.Guid, true));
            // The import reports its file count, 2 here, and no message may start with 警告.
            Assert.Contains("提示:共导入2个文件！", messages);
            Assert.DoesNotContain(messages, m => m.StartsWith("警告"));
        }

        [Fact]
        public void ImportCsvMakesAChildHoldingTheRows()
        {
            // The CSV's file name without extension becomes the child's name, which is how the
            // lookup below finds it.
            string csv = Path.Combine(Path.GetTempPath(), "桩表" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".csv");
            // One header row and one data row. Cell (1,1) is column 1, row 1, which holds 桩号. Cell
            // (2,2) is column 2 of the data row, which holds 12.
            File.WriteAllText(csv, "桩号,长度\nZ1,12\n");
            MainWorkAreaFrom area = Open();
            Select(area, folder.Guid);
            answers.Enqueue(FileAnswer(csv));
            area.menuItemImportCSVFile_Click(area, EventArgs.Empty);
            File.Delete(csv);
            TX_ProjectFile child = Children(folder.Guid).Single(f => f.Name == Path.GetFileNameWithoutExtension(csv));
            using (AxCell cell = new AxCell())
            {
                // The child's stored content is read into a fresh AxCell, so the check does not
                // depend on what the work area shows.
                cell.ReadFromBuffer(contents.GetModel(child.Guid, project.ProjectGuidId).Content);
                Assert.Equal("桩号", cell.GetCellString(1, 1, 0));
                Assert.Equal("12", cell.GetCellString(2, 2, 0));
            }
            Assert.Empty(messages);
        }

        [Fact]
        public void SearchFindsAFileByName()
        {
            MainWorkAreaFrom area = Open();
            // The database list is refreshed through the aum tree's context menu, and
            // InitialFindList gets two empty lists, before the search runs. Then avj is unchecked
            // and 基础 is typed into aun before btnFind is clicked.
            ContextMenuStrip menu = area.Controls.Find("aum", true).Single().ContextMenuStrip;
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "刷新数据库列表").PerformClick();
            area.InitialFindList(new List<TX_FileIndex>(), new List<TX_FileIndex>());
            ((CheckBox)area.Controls.Find("avj", true).Single()).Checked = false;
            area.Controls.Find("aun", true).Single().Text = "基础";
            ((IButtonControl)area.Controls.Find("btnFind", true).Single()).PerformClick();
            TreeView found = (TreeView)area.Controls.Find("aum", true).Single();
            Assert.Empty(messages);
            // Matches sit one level below the top nodes of aum. Assert.Single requires exactly one
            // match named 基础表, and it is selected for the open button.
            found.SelectedNode = Assert.Single(found.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()), n => n.Text == "基础表");
            ((IButtonControl)area.Controls.Find("btnOpenFindFile", true).Single()).PerformClick();
            // Opening a found file selects it in the main tree and loads its content into axCell2.
            Assert.Equal(sheetFile.Guid, Tree(area).SelectedNode.Name);
            Assert.Equal("桩基", ((AxCell)area.Controls.Find("axCell2", true).Single()).GetCellString(1, 1, 0));
        }

        [Fact]
        public void ImportOtherFileKeepsItsBytesAndBackupRefreshesThemFromTheStoredCopy()
        {
            string doc = Path.Combine(Path.GetTempPath(), "说明" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".txt");
            File.WriteAllText(doc, "第一版");
            MainWorkAreaFrom area = Open();
            Select(area, folder.Guid);
            answers.Enqueue(FileAnswer(doc));
            area.menuItemImportOtherFile_Click(area, EventArgs.Empty);
            File.Delete(doc);
            TX_ProjectFile child = Children(folder.Guid).Single(f => f.Name == Path.GetFileName(doc));
            // The selection moves away from the imported file and back. The stored bytes must
            // still be the first version after these switches.
            Select(area, sheetFile.Guid);
            Select(area, child.Guid);
            Select(area, sheetFile.Guid);
            Assert.Equal("第一版", System.Text.Encoding.UTF8.GetString(contents.GetModel(child.Guid, project.ProjectGuidId).Content));

            // The file on disk at child.FilePath is changed. The backup is then expected to copy
            // 第二版 back into the stored content.
            File.WriteAllText(child.FilePath, "第二版");
            bool done = false;
            // The backup signals its end through AutoBackupIsCompleted. The loop below polls it up
            // to 100 times, 50 ms apart, so it waits at most about 5 s before the asserts run.
            area.AutoBackupIsCompleted += text => done = true;
            ToolStrip bar = area.Controls.Find("aqq", true).Single().Controls.OfType<ToolStrip>().Single();
            bar.Items.Cast<ToolStripItem>().Single(i => i.Text == "备份").PerformClick();
            for (int i = 0; i < 100 && !done; i++)
                System.Threading.Thread.Sleep(50);
            Assert.Equal("第二版", System.Text.Encoding.UTF8.GetString(contents.GetModel(child.Guid, project.ProjectGuidId).Content));
            // The backup leaves the sheet's stored content untouched.
            Assert.Equal("桩基", Cell11(sheetFile.Guid));
            Assert.Empty(messages);
        }

        [Fact]
        public void BasicInfoIsWrittenIntoTheSheetsThatShowIt()
        {
            // A workbook-and-folder node named 概况表 with order 3. The next block gives it an empty
            // workbook as content: a new AxCell saved to a buffer.
            TX_ProjectFile book = Add(root.Guid, "概况表", (int)(AppFileType.WORKBOOK | AppFileType.FOLDER), 3);
            using (AxCell cell = new AxCell())
            {
                object buffer = null;
                cell.SaveToBuffer(ref buffer);
                contents.Add(new TX_ProjectFileContent { Guid = book.Guid, ProjectId = project.ProjectGuidId, Content = (byte[])buffer });
            }
            string info = Guid.NewGuid().ToString();
            // Basic-info item 建设单位 is linked to cell B2 of the workbook through a
            // TX_ProjectFileDetail row.
            DataDb.Exec(project.FilePath, "insert into TX_ProjectBasicInfo(Guid,ProjectFileId,ParentId,Name,Content,BasicInfoType) values(@p0,@p1,'','建设单位','甲公司',1)", info, project.ProjectGuidId);
            DataDb.Exec(project.FilePath, "insert into TX_ProjectFileDetail(ProjectFileGuid,BasicInfoGuid,Position,BasicInfoType) values(@p0,@p1,'B2',1)", book.Guid, info);
            // other is an item with no cell link, used later in the picker. later is inserted only
            // after the work area is open.
            string other = Guid.NewGuid().ToString(), later = Guid.NewGuid().ToString();
            DataDb.Exec(project.FilePath, "insert into TX_ProjectBasicInfo(Guid,ProjectFileId,ParentId,Name,Content,BasicInfoType) values(@p0,@p1,'','施工单位','乙公司',1)", other, project.ProjectGuidId);
            MainWorkAreaFrom area = Open();
            Select(area, book.Guid);
            // Posted, so that the guard's tick ends before the dialog's own message boxes open.
            answers.Enqueue(f => f.BeginInvoke(new Action(() =>
            {
                object save = Get(f, "btnSaveOther");
                // RaiseClick is non-public on the btnSaveOther control's type, so it is invoked
                // through reflection. The dialog is then closed.
                save.GetType().GetMethod("RaiseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(save, null);
                f.Close();
            })));
            area.menuItemBasicSet_Click(area, EventArgs.Empty);
            using (AxCell cell = new AxCell())
            {
                cell.ReadFromBuffer(contents.GetModel(book.Guid, project.ProjectGuidId).Content);
                // Column 2, row 2 is B2, so the linked item's content is written there.
                Assert.Equal("甲公司", cell.GetCellString(2, 2, 0));
            }
            Assert.Contains("提示:更新完成！", messages);

            // Clicking the cell shows its basic-info item in the picker.
            AxCell grid = (AxCell)area.Controls.Find("axCell2", true).Single();
            // MoveToCell(2,2) selects B2. ChangeCellMouseLClick is then called with null event
            // args, which should select the linked item in treeBasicInfo.
            grid.MoveToCell(2, 2);
            typeof(MainWorkAreaFrom).GetMethod("ChangeCellMouseLClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(area, new object[] { grid, null });
            Assert.Equal(info, ((TreeView)Get(area, "treeBasicInfo")).SelectedNode?.Name);

            // A cell linked to an item the picker does not list: the item picked next is still linked to it.
            DataDb.Exec(project.FilePath, "insert into TX_ProjectBasicInfo(Guid,ProjectFileId,ParentId,Name,Content,BasicInfoType) values(@p0,@p1,'','监理单位','丙公司',1)", later, project.ProjectGuidId);
            // The later item is linked at C3 after the picker was filled.
            DataDb.Exec(project.FilePath, "insert into TX_ProjectFileDetail(ProjectFileGuid,BasicInfoGuid,Position,BasicInfoType) values(@p0,@p1,'C3',1)", book.Guid, later);
            grid.MoveToCell(3, 3);
            Call(area, "ChangeCellMouseLClick", grid, null);
            TreeView picker = (TreeView)Get(area, "treeBasicInfo");
            // Picking other while C3 is current rebinds C3. The stored detail's position may carry
            // a sheet prefix, so the check uses EndsWith.
            picker.SelectedNode = picker.Nodes.Find(other, true).Single();
            Assert.Contains(new BLL.TX_ProjectFileDetail().GetModelList(""), d => d.Position.EndsWith("C3") && d.BasicInfoGuid == other);
        }

        /// <summary>A second project 工程乙 holding the sheet 乙表 ("乙方" in A1) under its root or under the folder named; the first project stays current and both are listed.</summary>
        void OtherProject(string folderName)
        {
            TX_ProjectDetail first = project;
            TX_ProjectFile firstRoot = root;
            NewProject("工程乙");
            TX_ProjectDetail second = project;
            // A null folderName puts 乙表 directly under the second project's root. Otherwise a
            // folder with order 1 is made first.
            string parent = folderName == null ? root.Guid : Add(root.Guid, folderName, (int)AppFileType.FOLDER, 1).Guid;
            // 乙表 gets sheetFile's file type and holds 乙方 in its first cell.
            Store(Add(parent, "乙表", sheetFile.FileType, 1), cell => cell.S(1, 1, 0, "乙方"));
            // NewProject switched the fixture fields, the database path and the current user's
            // project to 工程乙. These lines point all of them back to 工程甲 while listing both
            // projects.
            project = first;
            root = firstRoot;
            DbHelperSQLite.ProjectDb = first.FilePath;
            UserInfor.CurrentUserInfor.currentProjectInfor = first;
            UserInfor.CurrentUserInfor.currentProjectList = new List<TX_ProjectDetail> { first, second };
        }

        [Fact]
        public void AnotherProjectChosenInTheComboShowsItsTreeAndSheets()
        {
            OtherProject(null);
            MainWorkAreaFrom area = Open();
            ComboBox combo = (ComboBox)area.Controls.Find("aut", true).Single();
            // Index 0 fills the aus tree with the second project's nodes, as the asserts below
            // show.
            combo.SelectedIndex = 0;
            TreeView other = (TreeView)area.Controls.Find("aus", true).Single();
            TreeNode node = Assert.Single(other.Nodes.Cast<TreeNode>());
            Assert.Equal("乙表", node.Text);
            other.SelectedNode = node;
            // OnNodeMouseClick is protected, so it is invoked through reflection. A left click on
            // 乙表 shows its content in axCell1, not in the main grid.
            typeof(TreeView).GetMethod("OnNodeMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(other, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
            Assert.Equal("乙方", ((AxCell)area.Controls.Find("axCell1", true).Single()).GetCellString(1, 1, 0));

            // Selecting a sheet in the main tree still loads it into axCell2 after the other tree
            // was used.
            Select(area, sheetFile.Guid);
            Assert.Equal("桩基", ((AxCell)area.Controls.Find("axCell2", true).Single()).GetCellString(1, 1, 0));
            Assert.Empty(messages);
        }

        [Fact]
        public void ExportedExcelImportsBackAsAChildHoldingTheSheet()
        {
            string xls = Path.Combine(Path.GetTempPath(), "导出" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".xls");
            MainWorkAreaFrom area = Open();
            Select(area, sheetFile.Guid);
            answers.Enqueue(FileAnswer(xls));
            // The selected sheet is exported to the .xls file. The same file is then imported
            // under the folder, and the child named after the file must hold 桩基.
            area.menuItemExportExcel_Click(area, EventArgs.Empty);
            Assert.True(File.Exists(xls));
            Select(area, folder.Guid);
            answers.Enqueue(FileAnswer(xls));
            area.menuItemImportExcelFile_Click(area, EventArgs.Empty);
            File.Delete(xls);
            TX_ProjectFile child = Children(folder.Guid).Single(f => f.Name == Path.GetFileNameWithoutExtension(xls));
            Assert.Equal("桩基", Cell11(child.Guid));
            Assert.Empty(messages);
        }

        [Fact]
        public void PropertiesStoreTheComment()
        {
            MainWorkAreaFrom area = Open();
            Select(area, sheetFile.Guid);
            answers.Enqueue(f =>
            {
                f.Controls.Find("txtComment", true).Single().Text = "桩基础";
                ((Button)f.Controls.Find("btnOk", true).Single()).PerformClick();
            });
            area.menuItemProperty_Click(area, EventArgs.Empty);
            // The comment typed in the properties dialog ends up in the file row's Comment field.
            Assert.Equal("桩基础", files.GetModelByGuidAndProject(sheetFile.Guid, project.ProjectGuidId).Comment);
            Assert.Empty(messages);
        }

        [Fact]
        public void CtrlRExportsTheSheetsBelowTheNodeIntoTheFolderChosen()
        {
            // The target folder exists before the job runs. The dialog gets its path in txtSelDir
            // and is closed after exportEditBtn-free export via exportExcelBtn.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "belmetro-" + Guid.NewGuid().ToString("N"))).FullName;
            MainWorkAreaFrom area = Open();
            Select(area, folder.Guid);
            answers.Enqueue(f =>
            {
                f.Controls.Find("txtSelDir", true).Single().Text = dir;
                ((Button)f.Controls.Find("exportExcelBtn", true).Single()).PerformClick();
                f.Close();
            });
            // Ctrl+R goes to the tree through the protected OnKeyDown, with the folder node
            // selected.
            typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(Tree(area), new object[] { new KeyEventArgs(Keys.Control | Keys.R) });
            // The file list is captured first because the folder is deleted once the AxCell has
            // read the exported workbook.
            string[] exported = Directory.GetFiles(dir).Select(Path.GetFileName).ToArray();
            using (AxCell cell = new AxCell())
            {
                cell.ImportExcelFile(Path.Combine(dir, "基础表.xls"));
                Directory.Delete(dir, true);
                Assert.Equal("桩基", cell.GetCellString(1, 1, 0));
            }
            // Exactly one file, 基础表.xls, lands in the folder.
            Assert.Equal(new[] { "基础表.xls" }, exported);
            Assert.Empty(messages);
        }

        [Fact]
        public void DoubleClickInAnotherProjectsTreeCopiesTheSheetIntoThisProject()
        {
            // The second project's sheet sits under folder 乙目录, so the copy has to bring that
            // folder along.
            OtherProject("乙目录");
            MainWorkAreaFrom area = Open();
            ((ComboBox)area.Controls.Find("aut", true).Single()).SelectedIndex = 0;
            TreeView other = (TreeView)area.Controls.Find("aus", true).Single();
            TreeNode node = other.Nodes.Cast<TreeNode>().Single().Nodes.Cast<TreeNode>().Single();
            other.SelectedNode = node;
            // The first answer names the copy 乙表复制 in txtNames. The second answer below arms a
            // timer on the progress dialog.
            answers.Enqueue(f =>
            {
                f.Controls.Find("txtNames", true).Single().Text = "乙表复制";
                ((Button)f.Controls.Find("btnOk", true).Single()).PerformClick();
            });
            // The progress dialog is left to the copy, which closes it; after 20 s the test closes it and fails.
            answers.Enqueue(f =>
            {
                // Fires after 20000 ms only if the dialog is still open. Disposing it on
                // FormClosed keeps it from firing after a normal close.
                Timer late = new Timer { Interval = 20000, Enabled = true };
                late.Tick += (s, e) => { messages.Add("hung"); f.Close(); };
                f.FormClosed += (s, e) => late.Dispose();
            });
            typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(other, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) });
            files.SetProjectDal(true);
            // 乙目录 is added beside 土建 with OrderId 2, and the copy goes inside it.
            Assert.Equal(new[] { "土建1", "乙目录2" }, Children(root.Guid).Select(f => f.Name + f.OrderId));
            TX_ProjectFile copy = Children(Children(root.Guid).Single(f => f.Name == "乙目录").Guid).Single();
            Assert.Equal("乙表复制", copy.Name);
            Assert.Equal("乙方", Cell11(copy.Guid));
            // After the copy, the new sheet is selected in the main tree and its content is shown
            // in axCell2.
            Assert.Equal(copy.Guid, Tree(area).SelectedNode.Name);
            Assert.Equal("乙方", ((AxCell)area.Controls.Find("axCell2", true).Single()).GetCellString(1, 1, 0));
            Assert.Empty(messages);
        }

        [Fact]
        public void ACopyThatFailsIsReportedAndTheOtherTreeStillOpensItsSheets()
        {
            OtherProject(null);
            // Index 1 of the list OtherProject builds is the second project.
            TX_ProjectDetail second = UserInfor.CurrentUserInfor.currentProjectList[1];
            // A sheet of the other project whose content was never stored: copying it fails.
            DbHelperSQLite.ProjectDb = second.FilePath;
            files.Add(NewFile(Guid.NewGuid().ToString(), second.ProjectGuidId, second.ProjectGuidId, "空表", sheetFile.FileType, 2));
            DbHelperSQLite.ProjectDb = project.FilePath;
            MainWorkAreaFrom area = Open();
            ((ComboBox)area.Controls.Find("aut", true).Single()).SelectedIndex = 0;
            TreeView other = (TreeView)area.Controls.Find("aus", true).Single();
            TreeNode empty = other.Nodes.Cast<TreeNode>().Single(n => n.Text == "空表");
            other.SelectedNode = empty;
            // A single answer callback handles the name dialog and types 空表复制.
            answer = f => TypeAndOk<NewSheetFile>(f, "txtNames", "空表复制");
            Call(other, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(empty, MouseButtons.Left, 2, 0, 0));
            // The failure is reported without the test driving it, so the test waits until a
            // message arrives and then requires exactly one.
            Until(() => messages.Count > 0);
            Assert.Single(messages);
            // After the failed copy, a click on 乙表 in the other tree must still load 乙方 into
            // axCell1.
            TreeNode sheet = other.Nodes.Cast<TreeNode>().Single(n => n.Text == "乙表");
            other.SelectedNode = sheet;
            Call(other, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(sheet, MouseButtons.Left, 1, 0, 0));
            Assert.Equal("乙方", ((AxCell)area.Controls.Find("axCell1", true).Single()).GetCellString(1, 1, 0));
        }

        [Fact]
        public void SheetFootTextGoesIntoANewLastRowOfTheSheet()
        {
            MainWorkAreaFrom area = Open();
            Select(area, sheetFile.Guid);
            AxCell grid = (AxCell)area.Controls.Find("axCell2", true).Single();
            // The row count before the job is kept to locate the row the foot text goes into.
            int rows = grid.GetRows(0);
            answers.Enqueue(f =>
            {
                f.Controls.Find("txtSheetFootName", true).Single().Text = "图签甲";
                ((Button)f.Controls.Find("btnOk", true).Single()).PerformClick();
                f.Close();
            });
            ToolStrip bar = area.Controls.Find("arl", true).Single().Controls.OfType<ToolStrip>().Single();
            bar.Items.Cast<ToolStripItem>().Single(i => i.Text == "图签").PerformClick();
            // The count grows by one. 图签甲 is read at row index equal to the old count, while 桩基
            // stays at (1,1).
            Assert.Equal(rows + 1, grid.GetRows(0));
            Assert.Equal("图签甲", grid.GetCellString(1, rows, 0));
            Assert.Equal("桩基", grid.GetCellString(1, 1, 0));
            Assert.Empty(messages);
        }

        [Fact]
        public void RebuildingTheCustomTemplateClosesItsProgressDialogWhenItStopsEarly()
        {
            MainWorkAreaFrom area = Open();
            ContextMenuStrip menu = area.Controls.Find("aup", true).Single().ContextMenuStrip;
            // The first answer clicks btnOk on the confirmation dialog. The second answer arms a
            // 10 s timer on the progress dialog, which adds hung if the dialog stays open.
            answers.Enqueue(f => ((Button)Get(f, "btnOk")).PerformClick());
            answers.Enqueue(f =>
            {
                Timer late = new Timer { Interval = 10000, Enabled = true };
                late.Tick += (s, e) => { messages.Add("hung"); f.Close(); };
                f.FormClosed += (s, e) => late.Dispose();
            });
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "重建自定义模板").PerformClick();
            // The template's source path is a hidden string: the job stops with a warning.
            Assert.Equal(new[] { "确认:确认要删除自己定义的模板吗？", "警告:" }, messages);
        }
    }
}
