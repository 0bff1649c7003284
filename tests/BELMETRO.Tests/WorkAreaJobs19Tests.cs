/*
 * Drives the work-area form through its own handlers on the shared "Data" fixture. It covers a
 * seed sheet template clicked into new files, a fill range saved and deleted in the fill panel,
 * auto-fill rules whose results must keep each rule's lower bound, a signature saved into the
 * sheet content, and a file added on the project root. Each test opens the form with Open and
 * selects a tree file with Click. Dialogs raised by a handler are answered through the answer or
 * onDialog callbacks, so a callback has to be assigned before the call that shows its dialog.
 */
using BELMETRO.Model;
using DevComponents.DotNetBar;

namespace BELMETRO.Tests
{
    /// <summary>A new file's sheet after a template click, fill ranges, the auto-fill minimum and files added on the project root (under xvfb).</summary>
    [Collection("Data")]
    public class WorkAreaJobs19Tests : WorkAreaFixture
    {
        /// <summary>
        /// Builds the fixture's project under the name 工程丙, with the second argument passed to the
        /// fixture as it stands.
        /// </summary>
        public WorkAreaJobs19Tests() : base("工程丙", true)
        {
        }

        /// <summary>
        /// Finds the named control, takes its one ToolStrip and clicks the one item with this text.
        /// Single throws if the bar holds no such item or two of them, so a renamed or duplicated
        /// item fails the test here.
        /// </summary>
        static void ClickBar(MainWorkAreaFrom area, string bar, string text) =>
            Find<Control>(area, bar).Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();

        /// <summary>
        /// Acts as a left click on a cell: the cursor is moved to (col, row) first, then the form's
        /// private ChangeCellMouseLClick handler is called with the grid as sender and null event
        /// arguments.
        /// </summary>
        static void ClickCell(MainWorkAreaFrom area, int col, int row)
        {
            Grid(area).MoveToCell(col, row);
            Call(area, "ChangeCellMouseLClick", Grid(area), null);
        }

        [Fact]
        public void AFileTheSeedTemplateMadeShowsItsSheetOnTheFirstClick()
        {
            MainWorkAreaFrom area = Open();
            TreeView templates = Find<TreeView>(area, "aup");
            // The seed's sheet template 记录表, clicked and then double-clicked as a user does.
            TreeNode template = templates.SelectedNode = templates.Nodes.Find("00000000-0000-0000-0000-000000000005", true).Single();
            // The names are typed one per line, so the dialog receives two lines, 记录一 and 记录二.
            answer = f => TypeAndOk<NewSheetFile>(f, "txtNames", "记录一\r\n记录二");
            // Both events reach the tree's protected handlers by reflection, with click counts 1
            // and then 2, the two events a real double-click delivers.
            Call(templates, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(template, MouseButtons.Left, 1, 0, 0));
            Call(templates, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(template, MouseButtons.Left, 2, 0, 0));
            // Files made from the template sit under a group whose name is the template node's
            // name plus "_00". The first of them is opened, and the sheet dock item must be
            // visible after this one click.
            Click(area, Children(template.Name + "_00").First());
            Assert.True(Get<DockContainerItem>(area, "dockItemProjectSheet").Visible);
        }

        [Fact]
        public void AFillRangeSavedInTheFillPanelIsDeletedThere()
        {
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            // Opens the 填写面板 panel from the anf bar before any range is picked.
            ClickBar(area, "anf", "填写面板");
            ClickCell(area, 2, 3);
            // btnSelectRange starts the pick. The start box is checked before clicking (2,3) and
            // the end box before clicking (4,3), so the range is columns 2 to 4 of row 3.
            Press(area, "btnSelectRange");
            Get<CheckBox>(area, "checkBoxPickStart").Checked = true;
            ClickCell(area, 2, 3);
            Get<CheckBox>(area, "checkBoxPickEnd").Checked = true;
            ClickCell(area, 4, 3);
            Press(area, "btnSaveAutoFill");
            // Saving leaves a note on the range's end cell (4,3).
            Assert.NotEqual("", Grid(area).GetCellNote(4, 3, 0));
            // Only the start cell is selected before deleting, yet the notes of all three cells,
            // columns 2, 3 and 4 of row 3, must come back empty.
            ClickCell(area, 2, 3);
            Press(area, "btnDeleteAutoFill");
            Assert.Equal(new[] { "", "", "" }, new[] { 2, 3, 4 }.Select(c => Grid(area).GetCellNote(c, 3, 0)));
        }

        [Fact]
        public void AutoFillKeepsTheRulesMinimum()
        {
            // Writes the rules into columns 1 to 10 of rows 2, 4 and 6 of the stored sheet before
            // the form opens. A1 and B1 get 30 and 40 for the "~" rule.
            Store(sheetFile, c =>
            {
                for (int col = 1; col <= 10; col++)
                {
                    c.SetCellNote(col, 2, 0, "självdialog sökdialog 长度[M:10][I:20][C:1]");
                    // The "~" form: the bounds are the values of A1 and B1.
                    c.SetCellNote(col, 4, 0, "självdialog sökdialog 宽度~[M:[V:1,1]][I:[V:2,1]][C:1]");
                    // A formula letter met after other rules: its value is asked for, and the fill goes on.
                    c.SetCellNote(col, 6, 0, "självdialog sökdialog 高度[M:5][I:8][C:1](a)");
                }
                c.S(1, 1, 0, "30");
                c.S(2, 1, 0, "40");
            });
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            // Every dialog except InputAutoFillParam is closed with its OK button. That dialog
            // gets 1 typed into the second cell of its first row through a real edit (BeginEdit,
            // editing control, EndEdit) before button2 is pressed.
            onDialog = f =>
            {
                // Posted, so that the guard's tick ends before the fill asks for the parameter.
                if (!(f is InputAutoFillParam))
                    f.BeginInvoke(new Action(() => Press(f, "btnOk")));
                else
                {
                    DataGridView grid = Get<DataGridView>(f, "dataGridViewX1");
                    grid.CurrentCell = grid.Rows[0].Cells[1];
                    grid.BeginEdit(false);
                    grid.EditingControl.Text = "1";
                    grid.EndEdit();
                    Press(f, "button2");
                }
            };
            ClickBar(area, "arl", "智能填写设置");
            // Each asserted range starts at the rule's lower value: 10 for [M:10], 30 from A1 for
            // the "~" row, and 5 for [M:5]. The upper ends 25, 45 and 10 lie above the [I:] values
            // 20, 40 and 8.
            Assert.All(Enumerable.Range(1, 10), col => Assert.InRange(int.Parse(Grid(area).GetCellString(col, 2, 0)), 10, 25));
            Assert.All(Enumerable.Range(1, 10), col => Assert.InRange(int.Parse(Grid(area).GetCellString(col, 4, 0)), 30, 45));
            Assert.All(Enumerable.Range(1, 10), col => Assert.InRange(int.Parse(Grid(area).GetCellString(col, 6, 0)), 5, 10));
        }

        [Fact]
        public void ASignatureIsSavedWithItsUserNameAndWithoutItsPassword()
        {
            // A unique temp name keeps repeated runs from sharing one image. The 4×4 bitmap is
            // written to that path and deleted once the form has saved.
            string image = Path.Combine(Path.GetTempPath(), "签名" + Guid.NewGuid().ToString("N") + ".png");
            using (var bitmap = new System.Drawing.Bitmap(4, 4))
                bitmap.Save(image);
            MainWorkAreaFrom area = Open();
            Click(area, sheetFile);
            answer = f =>
            {
                // Tag marks the form as handled, so the fields are filled and OK is queued only
                // once even if the callback sees the same form again. The click is posted with
                // BeginInvoke so it runs after the callback returns, while the form is processing
                // messages.
                if (f is InsertSignForm && f.Tag == null)
                {
                    f.Tag = f;
                    Get<TextBox>(f, "txtFile").Text = image;
                    Get<TextBox>(f, "txtUser").Text = "alice";
                    Get<TextBox>(f, "txtPassword").Text = "Secret77";
                    f.BeginInvoke(new MethodInvoker(All(f).OfType<Button>().Single(b => b.Text == "确定").PerformClick));
                }
                return f is InsertSignForm;
            };
            // Signs and then saves. The stored content is read back as UTF-8 text, in which the
            // user name must appear as "_alice-" and the password must not appear at all.
            area.toolBarButtonSign_Click(null, EventArgs.Empty);
            area.toolBarButtonSave_Click(null, EventArgs.Empty);
            File.Delete(image);
            string stored = System.Text.Encoding.UTF8.GetString(contents.GetModel(sheetFile.Guid, project.ProjectGuidId).Content);
            Assert.Contains("_alice-", stored);
            Assert.DoesNotContain("Secret77", stored);
        }

        [Fact]
        public void AFileAddedOnTheProjectRootIsASheetThatKeepsWhatIsTyped()
        {
            // File → New Project gives the root the template project 标准工程 of the seed.
            root.TemplateFileId = "00000000-0000-0000-0000-000000000001";
            // The template id is written to the stored root row before the form is opened.
            files.Update(root);
            MainWorkAreaFrom area = Open();
            Click(area, root);
            answer = f => TypeAndOk<NewSheetFile>(f, "txtNames", "甲表");
            // The new file gets the name 甲表 from the dialog answer above and is found among the
            // root's children by that name. After 甲 is typed in A1 and saved, Cell11 reads the
            // stored A1 back.
            area.menuItemAddProjectFile_Click(null, EventArgs.Empty);
            TX_ProjectFile added = Children(root.Guid).Single(f => f.Name == "甲表");
            Click(area, added);
            Grid(area).S(1, 1, 0, "甲");
            area.toolBarButtonSave_Click(null, EventArgs.Empty);
            Assert.Equal("甲", Cell11(added.Guid));
        }
    }
}
