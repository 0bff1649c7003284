/*
 * Exercises the work area's tree, sheet-editing, linking and template jobs on a project built for
 * each test, calling the form's handlers directly and checking both the grid and the stored rows.
 * The constructor stores 桩基 in A1 of both sheetFile and otherFile. Row and column commands, the
 * cell menu and the sheet dialogs are checked by where that text ends up. Dialogs raised inside a
 * handler are answered by the onDialog callback, which must be set before the handler runs, and
 * most tests end by requiring the messages list to be empty.
 */
using BELMETRO.Model;

namespace BELMETRO.Tests
{
    /// <summary>Jobs of the work area (tree, editing, links, fill replay) on a project the test makes (under xvfb).</summary>
    [Collection("Data")]
    public class WorkAreaJobs9Tests : WorkAreaFixture
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts with 桩基 in A1 of both
        /// files' stored content.
        /// </summary>
        public WorkAreaJobs9Tests() : base("工程乙")
        {
            Store(sheetFile, c => c.S(1, 1, 0, "桩基"));
            Store(otherFile, c => c.S(1, 1, 0, "桩基"));
        }

        /// <summary>Selects the range on the grid as a mouse drag would.</summary>
        static void Select(AxCell cell, int c1, int r1, int c2, int r2) =>
            typeof(AxCell).GetMethod("Select", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int) }, null).Invoke(cell, new object[] { c1, r1, c2, r2, -1, -1 });

        /// <summary>Adds a node as the main menu does, then ends its in-place rename with the label.</summary>
        static void AddAndName(MainWorkAreaFrom area, Action<object, EventArgs> add, string label)
        {
            // The menu handler leaves the new node in in-place rename. The one visible TextBox
            // inside the tree is that edit box, and EndEdit(false) commits the typed label rather
            // than cancelling it.
            add(null, EventArgs.Empty);
            Tree(area).Controls.OfType<TextBox>().Single(t => t.Visible).Text = label;
            Tree(area).SelectedNode.EndEdit(false);
        }

        [Fact]
        public void AddSiblingAndChildStoreTheRenamedFilesUnderTheRightParentsAndKeepWhatIsTyped()
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile.Guid);
            AddAndName(area, area.AddSiblingProject_Click, "承台表");
            TX_ProjectFile sibling = files.GetAllList(folder.Guid, project.ProjectGuidId).Single(f => f.Name == "承台表");
            // The new sibling of sheetFile is stored in the same folder with order 3.
            Assert.Equal(3, sibling.OrderId);

            Click(area, sibling.Guid);
            AddAndName(area, area.AddSubClassProject_Click, "承台明细");
            // The child is looked up as the only row under the sibling.
            TX_ProjectFile child = files.GetAllList(sibling.Guid, project.ProjectGuidId).Single();
            Assert.Equal("承台明细", child.Name);

            Click(area, child.Guid);
            Grid(area).S(1, 1, 0, "承台");
            // After saving, Cell11 checks the stored A1. The test then opens another file and
            // comes back, so the final grid read follows a switch away and back.
            area.toolBarButtonSave_Click(null, EventArgs.Empty);
            Assert.Equal("承台", Cell11(child.Guid));
            Click(area, sheetFile.Guid);
            Click(area, child.Guid);
            Assert.Equal("承台", Grid(area).GetCellString(1, 1, 0));
            Assert.Empty(messages);
        }

        [Fact]
        public void DeletingAFolderDeletesItsFilesAndTheirNodes()
        {
            MainWorkAreaFrom area = Open();
            TreeNode node = Click(area, folder.Guid);
            TreeView tree = Find<TreeView>(area, "aod");
            // Deleting the folder must remove its node at any depth (Find searches all levels),
            // its child rows, its own row and the stored content of sheetFile beneath it.
            area.menuItemDeleteProject_Click(null, EventArgs.Empty);
            Assert.Empty(tree.Nodes.Find(folder.Guid, true));
            Assert.Empty(files.GetAllList(folder.Guid, project.ProjectGuidId));
            Assert.Null(files.GetModelByGuidAndProject(folder.Guid, project.ProjectGuidId));
            Assert.Null(new BLL.TX_ProjectFileContent().GetModel(sheetFile.Guid, project.ProjectGuidId));
        }

        [Fact]
        public void DeletingAFileDeletesItsCellLinks()
        {
            BLL.TX_ProjectFileDetail details = new BLL.TX_ProjectFileDetail();
            // A link row for sheetFile, whose Position is a sheet label and a cell address joined
            // by "|".
            details.Add(new TX_ProjectFileDetail { ProjectFileGuid = sheetFile.Guid, BasicInfoGuid = "b1", Position = "Sheet1|B2", Dna = "" });
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile.Guid);
            area.menuItemDeleteProject_Click(null, EventArgs.Empty);
            Assert.Null(files.GetModelByGuidAndProject(sheetFile.Guid, project.ProjectGuidId));
            // Detail rows are looked up by ProjectFileGuid, and none may remain once the file is
            // deleted.
            Assert.Empty(details.GetModelList("ProjectFileGuid='" + sheetFile.Guid + "'"));
        }

        [Fact]
        public void RowAndColumnCommandsMoveTheText()
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile.Guid);
            AxCell cell = Grid(area);
            // With the cursor on A1, inserting a row pushes 桩基 down to (1,2) and inserting a
            // column pushes it right to (2,2). Deleting the row and column at (1,1) brings it back
            // to A1.
            cell.MoveToCell(1, 1);
            area.toolBarButtonInsertRow_Click(null, EventArgs.Empty);
            Assert.Equal("桩基", cell.GetCellString(1, 2, 0));
            area.toolBarButtonInsertCol_Click(null, EventArgs.Empty);
            Assert.Equal("桩基", cell.GetCellString(2, 2, 0));
            cell.MoveToCell(1, 1);
            area.toolBarButtonDeleteRow_Click(null, EventArgs.Empty);
            area.toolBarButtonDeleteCol_Click(null, EventArgs.Empty);
            Assert.Equal("桩基", cell.GetCellString(1, 1, 0));
        }

        [Fact]
        public void MergeThenUnmergeAndFontStylesToggle()
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile.Guid);
            AxCell cell = Grid(area);
            int c1 = 0, r1 = 0, c2 = 0, r2 = 0;
            // Selects columns 1-2 of rows 1-2. While merged, GetMergeRange on the inner cell (2,2)
            // returns 1 with the bounds 1,1,2,2; after unmerging it returns 0.
            Select(cell, 1, 1, 2, 2);
            area.toolBarButtonMergeCell_Click(null, EventArgs.Empty);
            Assert.Equal(1, cell.GetMergeRange(2, 2, ref c1, ref r1, ref c2, ref r2));
            Assert.Equal(new[] { 1, 1, 2, 2 }, new[] { c1, r1, c2, r2 });
            area.toolBarButtonUnMergeCell_Click(null, EventArgs.Empty);
            Assert.Equal(0, cell.GetMergeRange(2, 2, ref c1, ref r1, ref c2, ref r2));

            cell.MoveToCell(1, 1);
            // Bold, italic and underline together give style 14 (2|4|8). Pressing bold again
            // leaves 12 (4|8), so bold is the 2 bit and the button toggles rather than sets.
            area.toolBarButtonBold_Click(null, EventArgs.Empty);
            area.toolBarButtonItalic_Click(null, EventArgs.Empty);
            area.toolBarButtonUnderLine_Click(null, EventArgs.Empty);
            Assert.Equal(2 | 4 | 8, cell.GetCellFontStyle(1, 1, 0));
            area.toolBarButtonBold_Click(null, EventArgs.Empty);
            Assert.Equal(4 | 8, cell.GetCellFontStyle(1, 1, 0));
            // The size and zoom combos are driven by setting SelectedItem: 14 becomes the cell's
            // font size and "200%" becomes the screen scale 2.0.
            Find<ComboBox>(area, "aug").SelectedItem = "14";
            Find<ComboBox>(area, "aui").SelectedItem = "200%";
            Assert.Equal(14, cell.GetCellFontSize(1, 1, 0));
            Assert.Equal(2.0, cell.GetScreenScale(0));
        }

        [Fact]
        public void ClipboardUndoFormulaSortAndClearCommandsChangeTheCells()
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile.Guid);
            AxCell cell = Grid(area);
            // Cuts A1 and pastes at (3,3), so A1 empties and (3,3) gets 桩基. Undo clears (3,3)
            // again and redo restores it.
            cell.MoveToCell(1, 1);
            area.toolBarButtonCut_Click(null, EventArgs.Empty);
            cell.MoveToCell(3, 3);
            area.toolBarButtonPaste_Click(null, EventArgs.Empty);
            Assert.Equal("", cell.GetCellString(1, 1, 0));
            Assert.Equal("桩基", cell.GetCellString(3, 3, 0));
            area.toolBarButtonUndo_Click(null, EventArgs.Empty);
            Assert.Equal("", cell.GetCellString(3, 3, 0));
            area.toolBarButtonRedo_Click(null, EventArgs.Empty);
            Assert.Equal("桩基", cell.GetCellString(3, 3, 0));

            // Column 2 holds 2 and 3 in rows 1-2. SumV over rows 1 to 3 writes 5 into the last
            // selected cell, (2,3).
            cell.S(2, 1, 0, "2");
            cell.S(2, 2, 0, "3");
            Select(cell, 2, 1, 2, 3);
            area.toolBarButtonSumV_Click(null, EventArgs.Empty);
            Assert.Equal("5", cell.GetCellString(2, 3, 0));
            // Row 2 holds 2 and 3 in columns 7-8. Sum over columns 7 to 9 writes 5 into (9,2), and
            // the 10 in (7,1) lies outside the selection so it is not added.
            cell.S(7, 1, 0, "10");
            cell.S(7, 2, 0, "2");
            cell.S(8, 2, 0, "3");
            Select(cell, 7, 2, 9, 2);
            area.toolBarButtonSum_Click(null, EventArgs.Empty);
            Assert.Equal("2,3,5", string.Join(",", new[] { 7, 8, 9 }.Select(c => cell.GetCellString(c, 2, 0))));
            // EqualNext at (4,5) takes the 7 from its right neighbour (5,5), and clear-all then
            // empties the cell again.
            cell.S(5, 5, 0, "7");
            cell.MoveToCell(4, 5);
            area.toolBarButtonEqualNext_Click(null, EventArgs.Empty);
            Assert.Equal("7", cell.GetCellString(4, 5, 0));
            area.menuItemClearAll_Click(null, EventArgs.Empty);
            Assert.Equal("", cell.GetCellString(4, 5, 0));
            // Column 6 holds 3, 1, 2 in rows 1-3. Sorting ascending gives 1, 2, 3 and descending
            // gives 3, 2, 1 in the same cells.
            cell.S(6, 1, 0, "3");
            cell.S(6, 2, 0, "1");
            cell.S(6, 3, 0, "2");
            Select(cell, 6, 1, 6, 3);
            area.toolBarButtonSortA_Click(null, EventArgs.Empty);
            Assert.Equal("1,2,3", string.Join(",", new[] { 1, 2, 3 }.Select(r => cell.GetCellString(6, r, 0))));
            area.toolBarButtonSortD_Click(null, EventArgs.Empty);
            Assert.Equal("3,2,1", string.Join(",", new[] { 1, 2, 3 }.Select(r => cell.GetCellString(6, r, 0))));
            Assert.Empty(messages);
        }

        [Fact]
        public void LinkingACellToABasicInfoItemStoresTheLink()
        {
            BLL.TX_ProjectBasicInfo infos = new BLL.TX_ProjectBasicInfo();
            infos.SetProjectDal(true);
            TX_ProjectBasicInfo[] items = new[] { "建设单位", "施工单位" }.Select(n => new TX_ProjectBasicInfo { Guid = Guid.NewGuid().ToString(), ParentId = "", ProjectFileId = project.ProjectGuidId, Name = n, Content = n + "甲", Dna = "", BasicInfoType = 1, CreateDate = DateTime.Now, ModifyDate = DateTime.Now }).ToArray();
            foreach (TX_ProjectBasicInfo item in items)
                infos.Add(item);
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile.Guid);
            Grid(area).MoveToCell(2, 3);
            // contextMenuCell is private, so the cell menu is read by reflection and its 关联基本信息
            // item is clicked.
            ContextMenuStrip menu = (ContextMenuStrip)typeof(MainWorkAreaFrom).GetField("contextMenuCell", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(area);
            BLL.TX_ProjectFileDetail details = new BLL.TX_ProjectFileDetail();
            // Linked, then linked again to another item: the cell's one link now names the second.
            foreach (TX_ProjectBasicInfo item in items)
            {
                // The callback captures this pass's item, so each pass picks that item's node in
                // the dialog tree before pressing btnLink.
                onDialog = f =>
                {
                    TreeView tree = Find<TreeView>(f, "tree");
                    tree.SelectedNode = tree.Nodes.Find(item.Guid, true).Single();
                    Find<Button>(f, "btnLink").PerformClick();
                };
                menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "关联基本信息").PerformClick();
                // Checked after each pass: the first pass shows the link is made, and the second
                // shows it is still the only row.
                TX_ProjectFileDetail link = Assert.Single(details.GetModelList("ProjectFileGuid='" + sheetFile.Guid + "'"));
                Assert.Equal(item.Guid, link.BasicInfoGuid);
            }
            Assert.Empty(messages);
        }

        [Fact]
        public void AddingAFileFromTheSelectedFilesTemplateAddsOneFileWithItsName()
        {
            object book = null;
            // A workbook with 模板格 in A1 is saved to a buffer and stored as template "tpl" with
            // sheetFile's file type.
            using (AxCell cell = new AxCell())
            {
                cell.S(1, 1, 0, "模板格");
                cell.SaveToBuffer(ref book);
            }
            new BLL.TX_TemplateFile().AddList(new List<TX_TemplateFile> { new TX_TemplateFile { Guid = "tpl", Name = "模板", Content = (byte[])book, FileTypeId = sheetFile.FileType, CreateDate = DateTime.Now, ModifyDate = DateTime.Now } });
            TX_ProjectFile made = NewFile(Guid.NewGuid().ToString(), folder.Guid, project.ProjectGuidId, "桩表", sheetFile.FileType, 3);
            // made carries TemplateFileId "tpl", so a file added from it is expected to start with
            // the template's A1.
            made.TemplateFileId = "tpl";
            files.Add(made);
            MainWorkAreaFrom area = Open();
            Click(area, made.Guid);
            onDialog = f =>
            {
                if (f is NewSheetFile)
                {
                    Find<TextBox>(f, "txtNames").Text = "桩表二";
                    Find<Button>(f, "btnOk").PerformClick();
                }
            };
            // The file is added as the only child of made, the selected file. Its name comes from
            // the dialog, and its A1 comes from the template.
            area.menuItemAddProjectFile_Click(null, EventArgs.Empty);
            TX_ProjectFile added = Assert.Single(files.GetAllList(made.Guid, project.ProjectGuidId));
            Assert.Equal("桩表二", added.Name);
            Click(area, added.Guid);
            Assert.Equal("模板格", Grid(area).GetCellString(1, 1, 0));
            Assert.Empty(messages);
        }

        [Fact]
        public void DoubleClickingATemplateCreatesNamedFilesInItsGroupThatStayAfterReopening()
        {
            object book = null;
            using (AxCell cell = new AxCell())
            {
                cell.S(1, 1, 0, "模板格");
                cell.SaveToBuffer(ref book);
            }
            // The template's type combines the Info and Source flags with the workbook value.
            int type = (int)(FileType.Info | FileType.Source | (FileType)AppFileType.WORKBOOK);
            new BLL.TX_TemplateFile().AddList(new List<TX_TemplateFile> { new TX_TemplateFile { Guid = "tpl", ParentId = "", Name = "桩基模板", Content = (byte[])book, FileTypeId = type, CreateDate = DateTime.Now, ModifyDate = DateTime.Now } });
            onDialog = f =>
            {
                if (f is NewSheetFile)
                {
                    Find<TextBox>(f, "txtNames").Text = "桩一\r\n桩二";
                    Find<Button>(f, "btnOk").PerformClick();
                }
            };
            // Two passes, each opening and closing its own form, double-click the same template,
            // and each pass creates 桩一 and 桩二. After reopening, the group "tpl_00" holds four
            // nodes in creation order with the repeated names kept, and the fourth opens with the
            // template's A1.
            for (int pass = 0; pass < 2; pass++)
            {
                MainWorkAreaFrom area = Open();
                TreeView templates = Find<TreeView>(area, "aup");
                templates.SelectedNode = templates.Nodes.Find("tpl", true).Single();
                Call(templates, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(templates.SelectedNode, MouseButtons.Left, 2, 0, 0));
                area.Close();
            }
            MainWorkAreaFrom reopened = Open();
            TreeNode group = Find<TreeView>(reopened, "aod").Nodes.Find("tpl_00", true).Single();
            Assert.Equal(new[] { "桩一", "桩二", "桩一", "桩二" }, group.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Click(reopened, group.Nodes[3].Name);
            Assert.Equal("模板格", Grid(reopened).GetCellString(1, 1, 0));
            Assert.Empty(messages);
        }

        [Fact]
        public void ADownloadLinkOnTheTemplatePageAddsTheFileToTheSelectedFile()
        {
            // These bytes are served at url and must come back byte for byte as the new file's
            // stored content.
            byte[] rar = { 82, 97, 114, 33, 26, 7, 0 };
            // The server is disposed as soon as the navigation handler returns, so the download
            // has to finish inside that call.
            using (Serve(rar, out string url))
            {
                MainWorkAreaFrom area = Open();
                Click(area, sheetFile.Guid);
                onDialog = f => { };
                // The URL ends in "&down=1" after the file path. The handler must add one file
                // under sheetFile with the name 桩基.rar, the extension .rar and order 1.
                Call(area, "wBrower_Navigating", null, new WebBrowserNavigatingEventArgs(new Uri(url + "tpl/桩基.rar&down=1"), ""));
            }
            TX_ProjectFile got = Assert.Single(files.GetAllList(sheetFile.Guid, project.ProjectGuidId));
            Assert.Equal("桩基.rar|.rar|1", got.Name + "|" + got.Extensions + "|" + got.OrderId);
            Assert.Equal(string.Join(",", rar), string.Join(",", new BLL.TX_ProjectFileContent().GetModel(got.Guid, got.ProjectId).Content ?? new byte[0]));
            Assert.Single(messages);
        }

        /// <summary>Opens the grid's own menu for a section (2 row header, 6 sheet list) and chooses its index-th item.</summary>
        static void CellMenu(AxCell cell, int section, int index)
        {
            // ShowMenu is private and fills the grid's private popup, which is read by reflection.
            // The chosen item is clicked and the popup closed so no menu stays open for the next
            // call.
            Call(cell, "ShowMenu", section, System.Drawing.Point.Empty);
            ContextMenuStrip popup = Get<ContextMenuStrip>(cell, "popup");
            popup.Items[index].PerformClick();
            popup.Close();
        }

        [Fact]
        public void TheCellMenuInsertsRowsAndSwitchesSheets()
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile.Guid);
            AxCell cell = Grid(area);
            cell.MoveToCell(1, 1);
            // Item 5 of the row-header menu inserts a row, moving 桩基 from A1 to (1,2). In the
            // sheet-list menu the item index is the sheet index, so choosing 1 and then 0 switches
            // to sheet 1 and back.
            CellMenu(cell, 2, 5);
            Assert.Equal("桩基", cell.GetCellString(1, 2, 0));
            cell.InsertSheet(1, 1);
            CellMenu(cell, 6, 1);
            Assert.Equal(1, cell.GetCurSheet());
            CellMenu(cell, 6, 0);
            Assert.Equal(0, cell.GetCurSheet());
        }

        [Fact]
        public void SheetCommandsCopyRenameDeleteAndSizeThroughTheirDialogs()
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile.Guid);
            AxCell cell = Grid(area);
            // One callback answers all three dialogs by their type: insert uses radioButtonCurrent
            // with a count of 1, the label dialog gets 承台, and the width dialog gets its second
            // choice and 120. Each dialog is then closed with OK.
            onDialog = f =>
            {
                if (f is dialogSheetInsert insert)
                {
                    insert.radioButtonCurrent.Checked = true;
                    insert.numericUpDown1.Value = 1;
                }
                else if (f is dialogSheetLabel label)
                    label.textBox1.Text = "承台";
                else if (f is dialogWidth width)
                {
                    width.comboBox1.SelectedIndex = 1;
                    width.textBox1.Text = "120";
                }
                f.DialogResult = DialogResult.OK;
            };
            // After the insert there are two sheets and the current sheet still shows 桩基 in A1.
            // The label and delete dialogs then act on the current sheet, which brings the count
            // back to 1.
            area.menuItemSheetInsert_Click(null, EventArgs.Empty);
            Assert.Equal(2, cell.GetTotalSheets());
            Assert.Equal("桩基", cell.GetCellString(1, 1, 0));
            area.menuItemSheetSet_Click(null, EventArgs.Empty);
            Assert.Equal("承台", cell.GetSheetLabel(cell.GetCurSheet()));
            area.menuItemSheetDelete_Click(null, EventArgs.Empty);
            Assert.Equal(1, cell.GetTotalSheets());
            // The cursor sits on column 3, and the width 120 is read back for column 3 of the
            // current sheet.
            cell.MoveToCell(3, 1);
            area.menuItemColWidth_Click(null, EventArgs.Empty);
            Assert.Equal(120, cell.GetColWidth(1, 3, cell.GetCurSheet()));
        }

        /// <summary>Double-clicks the seed template 记录表 (under 常用表格) in the template tree and names its file 记录一; gives the template tree.</summary>
        TreeView MakeFromTheSeedTemplate(MainWorkAreaFrom area)
        {
            // The seed template is found by its text under 常用表格, not by id, and its naming dialog
            // is answered with the single name 记录一.
            TreeView templates = Find<TreeView>(area, "aup");
            templates.SelectedNode = templates.Nodes.Cast<TreeNode>().Single(n => n.Text == "常用表格").Nodes.Cast<TreeNode>().Single(n => n.Text == "记录表");
            onDialog = f =>
            {
                if (f is NewSheetFile)
                {
                    Find<TextBox>(f, "txtNames").Text = "记录一";
                    Find<Button>(f, "btnOk").PerformClick();
                }
            };
            Call(templates, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(templates.SelectedNode, MouseButtons.Left, 2, 0, 0));
            return templates;
        }

        [Fact]
        public void TheSeedSheetTemplateMakesAFileUnderItsFolderThatKeepsWhatIsTypedAndTheFoldersNextTemplateJoinsThatFolder()
        {
            // A second template, 检查表 ("tpl2"), is added under the seed 记录表's parent with the same
            // file type before the form opens.
            TX_TemplateFile seeded = new BLL.TX_TemplateFile().GetModelList("Name = '记录表'").Single();
            new BLL.TX_TemplateFile().AddList(new List<TX_TemplateFile> { new TX_TemplateFile { Guid = "tpl2", ParentId = seeded.ParentId, Name = "检查表", FileTypeId = seeded.FileTypeId, OrderId = 2, CreateDate = DateTime.Now, ModifyDate = DateTime.Now } });
            MainWorkAreaFrom area = Open();
            TreeView templates = MakeFromTheSeedTemplate(area);
            // The group row is the template node's name plus "_00", and the new file is its one
            // child. The group's parent must be a folder named 常用表格 directly under the project
            // root that has neither the Collection nor the DynamicUnion flag.
            TX_ProjectFile group = files.GetModelByGuidAndProject(templates.SelectedNode.Name + "_00", project.ProjectGuidId);
            TX_ProjectFile made = files.GetAllList(group.Guid, project.ProjectGuidId).Single();
            TX_ProjectFile folderRow = files.GetModelByGuidAndProject(group.ParentId, project.ProjectGuidId);
            Assert.Equal("常用表格|" + project.ProjectGuidId, folderRow.Name + "|" + folderRow.ParentId);
            Assert.Equal(0, folderRow.FileType & (int)(FileType.Collection | FileType.DynamicUnion));
            // Double-clicking tpl2 must put its group "tpl2_00" into the same folder after the
            // first group. This is checked in the stored rows and as two child nodes in the tree.
            templates.SelectedNode = templates.Nodes.Find("tpl2", true).Single();
            Call(templates, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(templates.SelectedNode, MouseButtons.Left, 2, 0, 0));
            Assert.Equal(new[] { group.Guid, "tpl2_00" }, files.GetAllList(folderRow.Guid, project.ProjectGuidId).Select(f => f.Guid));
            Assert.Equal(2, Tree(area).Nodes.Find(folderRow.Guid, true).Single().Nodes.Count);
            // B2 is typed and saved. After reopening, the file's tree path below the project node
            // (name plus separator cut off) is 常用表格\记录表\记录一, and B2 still reads 记.
            Click(area, made.Guid);
            Grid(area).S(2, 2, 0, "记");
            area.toolBarButtonSave_Click(null, EventArgs.Empty);
            area.Close();
            MainWorkAreaFrom reopened = Open();
            Assert.Equal("常用表格\\记录表\\记录一", Click(reopened, made.Guid).FullPath.Substring(project.ProjectName.Length + 1));
            Assert.Equal("记", Grid(reopened).GetCellString(2, 2, 0));
            Assert.Empty(messages);
        }

        [Fact]
        public void AFolderATemplateMadeBesideTheRootsFilesStaysAfterARootFileMovesPastIt()
        {
            MainWorkAreaFrom area = Open();
            MakeFromTheSeedTemplate(area);
            // Moves folder down and back up, shifting a root file past the template-made folder.
            // After reopening, 常用表格 must still be under the first root node with 记录表\记录一 beneath
            // it.
            Select(area, folder.Guid);
            area.menuItemDown_Click(area, EventArgs.Empty);
            area.menuItemUp_Click(area, EventArgs.Empty);
            area.Close();
            TreeNode made = Tree(Open()).Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "常用表格");
            Assert.Equal("记录表\\记录一", made.Nodes[0].Nodes[0].FullPath.Substring(made.FullPath.Length + 1));
            Assert.Empty(messages);
        }

        [Fact]
        public void DeletingAFolderUnlinksTheFilesLinkedToTheFilesBelowIt()
        {
            // 汇总 sits at the root, and the DynamicUnion file 动态表 sits under sheetFile; each names
            // the other in LinkGuid. Deleting the folder takes 动态表 away with sheetFile.
            TX_ProjectFile linked = NewFile(Guid.NewGuid().ToString(), project.ProjectGuidId, project.ProjectGuidId, "汇总", sheetFile.FileType, 5);
            TX_ProjectFile below = NewFile(Guid.NewGuid().ToString(), sheetFile.Guid, project.ProjectGuidId, "动态表", sheetFile.FileType | (int)FileType.DynamicUnion, 1);
            linked.LinkGuid = below.Guid;
            below.LinkGuid = linked.Guid;
            files.Add(linked);
            files.Add(below);
            MainWorkAreaFrom area = Open();
            Click(area, folder.Guid);
            area.menuItemDeleteProject_Click(null, EventArgs.Empty);
            // Only the project's root row 工程乙 and 汇总 may remain, and 汇总's LinkGuid must be reset
            // to the empty string.
            Assert.Equal(new[] { "工程乙", "汇总" }, files.GetModelList("").Select(f => f.Name));
            Assert.Equal("", files.GetModelByGuidAndProject(linked.Guid, project.ProjectGuidId).LinkGuid);
        }
    
        [Fact]
        public void DeletingADynamicUnionFileRefillsEveryRowOfTheLinkTable()
        {
            int type = sheetFile.FileType;
            // 目录表 gets the children 甲栏, 乙栏 and the DynamicUnion 动态栏 at orders 1 to 3. 甲栏 and 动态栏
            // link to each other, and 甲栏 has the inside name 甲义.
            TX_ProjectFile table = NewFile(Guid.NewGuid().ToString(), folder.Guid, project.ProjectGuidId, "目录表", type, 3);
            TX_ProjectFile a = NewFile(Guid.NewGuid().ToString(), table.Guid, project.ProjectGuidId, "甲栏", type, 1);
            TX_ProjectFile b = NewFile(Guid.NewGuid().ToString(), table.Guid, project.ProjectGuidId, "乙栏", type, 2);
            TX_ProjectFile d = NewFile(Guid.NewGuid().ToString(), table.Guid, project.ProjectGuidId, "动态栏", type | (int)FileType.DynamicUnion, 3);
            a.LinkGuid = d.Guid;
            a.InsideName = "甲义";
            d.LinkGuid = a.Guid;
            foreach (TX_ProjectFile f in new[] { table, a, b, d })
                files.Add(f);
            object buffer = null;
            using (AxCell cell = new AxCell())
            {
                // The note on cell (0,0) holds the table's attributes. Rows 2-4 are prefilled with
                // 7 in column 3 and 旧义 in column 5, the C (Count) and E (Name) columns named in
                // the note.
                cell.SetCellNote(0, 0, 0, "<Table><Att Name=\"StartRow\" Value=\"A2\"/><Att Name=\"EndRow\" Value=\"A4\"/><Att Name=\"ColumnType\" Value=\"B2\"/>"
                    + "<Att Name=\"Count\" Value=\"C2\"/><Att Name=\"Order\" Value=\"D2\"/><Att Name=\"Name\" Value=\"E2\"/></Table>");
                for (int r = 2; r <= 4; r++)
                {
                    cell.S(3, r, 0, "7");
                    cell.S(5, r, 0, "旧义");
                }
                cell.SaveToBuffer(ref buffer);
            }
            new BLL.TX_ProjectFileContent().Add(new TX_ProjectFileContent { Guid = table.Guid, ProjectId = table.ProjectId, Content = (byte[])buffer });
            MainWorkAreaFrom area = Open();
            Click(area, d.Guid);
            // After 动态栏 is deleted, the stored table is read back. Column 2 (B, ColumnType) lists
            // the two remaining children in rows 2-3 and row 4 is blank; column 5 reads 甲义 in rows
            // 2 and 3 and is blank in row 4; and the old 7 in C4 is gone.
            area.menuItemDeleteProject_Click(null, EventArgs.Empty);
            using (AxCell stored = new AxCell())
            {
                stored.ReadFromBuffer(new BLL.TX_ProjectFileContent().GetModel(table.Guid, table.ProjectId).Content);
                Assert.Equal("甲栏|乙栏|", string.Join("|", new[] { 2, 3, 4 }.Select(r => stored.GetCellString(2, r, 0))));
                Assert.Equal("甲义|甲义|", string.Join("|", new[] { 2, 3, 4 }.Select(r => stored.GetCellString(5, r, 0))));
                Assert.NotEqual("7", stored.GetCellString(3, 4, 0));
            }
        }
    
        [Fact]
        public void LinkingAllCellsOfAColumnNameReplacesTheOldLinkOfEachWorkbooksCell()
        {
            // otherFile gets a workbook whose sheet 0 is labelled 承台 with 桩基 in A1, plus an
            // existing link "old" at 承台|B1.
            object buffer = null;
            using (AxCell cell = new AxCell())
            {
                cell.S(1, 1, 0, "桩基");
                cell.SetSheetLabel(0, "承台");
                cell.SaveToBuffer(ref buffer);
            }
            BLL.TX_ProjectFileContent contents = new BLL.TX_ProjectFileContent();
            TX_ProjectFileContent other = contents.GetModel(otherFile.Guid, project.ProjectGuidId);
            other.Content = (byte[])buffer;
            contents.Update(other);
            BLL.TX_ProjectFileDetail details = new BLL.TX_ProjectFileDetail();
            details.Add(new TX_ProjectFileDetail { ProjectFileGuid = otherFile.Guid, BasicInfoGuid = "old", Position = "承台|B1", Dna = "" });
            BLL.TX_ProjectBasicInfo infos = new BLL.TX_ProjectBasicInfo();
            infos.SetProjectDal(true);
            TX_ProjectBasicInfo item = new TX_ProjectBasicInfo { Guid = Guid.NewGuid().ToString(), ParentId = "", ProjectFileId = project.ProjectGuidId, Name = "桩数", Content = "12", Dna = "", BasicInfoType = 1, CreateDate = DateTime.Now, ModifyDate = DateTime.Now };
            infos.Add(item);
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile.Guid);
            // The cursor is on B1 of sheetFile, beside the 桩基 in A1 that the constructor stored.
            // The callback presses btnLinkAll and then closes the dialog itself.
            Grid(area).MoveToCell(2, 1);
            onDialog = f =>
            {
                TreeView tree = Find<TreeView>(f, "tree");
                tree.SelectedNode = tree.Nodes.Find(item.Guid, true).Single();
                Find<Button>(f, "btnLinkAll").PerformClick();
                f.Close();
            };
            ContextMenuStrip menu = (ContextMenuStrip)typeof(MainWorkAreaFrom).GetField("contextMenuCell", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(area);
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "关联基本信息").PerformClick();
            // Each file must end with exactly one detail row naming the new item, so otherFile's
            // "old" link is replaced rather than kept beside it.
            foreach (TX_ProjectFile file in new[] { sheetFile, otherFile })
                Assert.Equal(item.Guid, Assert.Single(details.GetModelList("ProjectFileGuid='" + file.Guid + "'")).BasicInfoGuid);
        }
    
        [Fact]
        public void BindingACellFromTheBasicInfoListKeepsEveryItemInTheList()
        {
            BLL.TX_ProjectBasicInfo infos = new BLL.TX_ProjectBasicInfo();
            infos.SetProjectDal(true);
            // Adds two items, one with an empty Dna and one with "d1", which are then looked up as
            // nodes of the aub tree.
            TX_ProjectBasicInfo[] items = new[] { "", "d1" }.Select(dna => new TX_ProjectBasicInfo { Guid = Guid.NewGuid().ToString(), ParentId = "", ProjectFileId = project.ProjectGuidId, Name = "项" + dna, Content = "", Dna = dna, BasicInfoType = 1, CreateDate = DateTime.Now, ModifyDate = DateTime.Now }).ToArray();
            foreach (TX_ProjectBasicInfo item in items)
                infos.Add(item);
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile.Guid);
            Grid(area).MoveToCell(2, 3);
            TreeView list = Find<TreeView>(area, "aub");
            // Selecting the node alone binds the current cell (2,3): exactly one detail row naming
            // items[0] must exist, and the d1 item's node must still be in the list afterwards.
            list.SelectedNode = list.Nodes.Find(items[0].Guid, true).Single();
            Assert.Equal(items[0].Guid, Assert.Single(new BLL.TX_ProjectFileDetail().GetModelList("ProjectFileGuid='" + sheetFile.Guid + "'")).BasicInfoGuid);
            Assert.Single(list.Nodes.Find(items[1].Guid, true));
        }
    }
}
