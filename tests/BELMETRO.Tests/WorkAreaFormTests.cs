/*
 * Tests the dialogs the work area opens: rename, new sheet, project link, list content, project
 * info, file properties, progress and screen capture. Each test shows the form, finds its controls
 * by name, sets their values, clicks buttons with PerformClick and then checks the event arguments
 * the form raised or the rows it stored. Tests that read or write project items first call
 * NewProject, which resets the database and makes "p" the current project. Info stamps every item
 * with that same project id.
 */
using System.Drawing;
using System.Threading;
using BELMETRO.Model;
using BELMETRO.UI;
using BELMETRO.UI.Event;
using CaptureImageTool;

namespace BELMETRO.Tests
{
    /// <summary>The forms the work area opens, made and clicked as the work area does (under xvfb).</summary>
    [Collection("Data")]
    public class WorkAreaFormTests : UiTest
    {
        /// <summary>
        /// Builds a basic info item under project "p", so it belongs to the project NewProject
        /// makes current. The type argument goes into BasicInfoType unchanged.
        /// </summary>
        static TX_ProjectBasicInfo Info(string guid, string parent, string name, string content, int type)
        {
            return new TX_ProjectBasicInfo { Guid = guid, ParentId = parent, Name = name, Content = content, BasicInfoType = type, ProjectFileId = "p", CreateDate = DateTime.Now, ModifyDate = DateTime.Now };
        }

        /// <summary>
        /// Call this before adding items, because the forms list only items of the current project.
        /// The other project's item "x" in the link test never shows in its tree.
        /// </summary>
        static void NewProject()
        {
            DataDb.NewProject();
            UserInfor.CurrentUserInfor.currentProjectInfor = new TX_ProjectDetail { ProjectGuidId = "p", ProjectName = "工程" };
        }

        [Fact]
        public void RenameRefusesAnEmptyNameAndHandsOverTheNewOne()
        {
            TX_ProjectFile file = new TX_ProjectFile { Guid = "f", Name = "旧表" };
            NewSheetEvenArgs got = null;
            using (RenameForm form = new RenameForm(file))
            {
                form.RenameSheet += e => got = e;
                form.Show();
                TextBox name = Find<TextBox>(form, "txtName");
                Button ok = Find<Button>(form, "btnOk");
                Assert.Equal("旧表", name.Text);
                // A name of spaces only must be refused, so RenameSheet is not raised and got
                // stays null.
                name.Text = "  ";
                ok.PerformClick();
                Assert.Null(got);
                // The handed-over name is trimmed. This step also shows that the form still
                // accepts input after a refused click.
                name.Text = " 新表 ";
                ok.PerformClick();
                Assert.Equal(new[] { "新表" }, got.SheetsName);
                Assert.Same(file, got.ProjectFile);
            }
        }

        [Fact]
        public void NewSheetHandsOverTheNamesAndTheTemplateSheet()
        {
            string[] names = null;
            bool autoFill = false;
            // The sheetName property seeds txtNames. The appended text adds a padded line and an
            // empty line, and the expected result of "报表3", "报表4" shows that names are trimmed and
            // blank lines are dropped.
            using (NewSheetFile form = new NewSheetFile { sheetName = "报表3" })
            {
                form.appendSheets += e => { names = e.SheetsName; autoFill = e.IsAutoFill; };
                form.Show();
                Find<TextBox>(form, "txtNames").Text += "\r\n 报表4\r\n\r\n";
                Find<CheckBox>(form, "chkAutoFill").Checked = true;
                Find<Button>(form, "btnOk").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal(new[] { "报表3", "报表4" }, names);
            Assert.True(autoFill);

            // The second half needs a stored template. RepIndex is pointed at a freshly made file
            // database before the template row is added.
            DbHelperSQLite.RepIndex = DataDb.NewFile(true);
            object book = null;
            // Builds a workbook in memory whose two sheets are listed as "Sheet1" and "附表". The
            // saved buffer becomes the template's Content.
            using (AxCELL50Lib.AxCell cell = new AxCELL50Lib.AxCell())
            {
                cell.InsertSheet(1, 1);
                cell.SetSheetLabel(1, "附表");
                cell.SaveToBuffer(ref book);
            }
            new BLL.TX_TemplateFile().AddList(new List<TX_TemplateFile> { new TX_TemplateFile { Guid = "t", Name = "模板", Content = (byte[])book, FileTypeId = 17, CreateDate = DateTime.Now, ModifyDate = DateTime.Now } });
            NewSheetEvenArgs got = null;
            // Given a file with TemplateFileId "t", the form lists that template's sheets and
            // raises AddNewSheet instead of appendSheets.
            using (NewSheetFile form = new NewSheetFile(new TX_ProjectFile { Guid = "f", Name = "报表", TemplateFileId = "t" }))
            {
                form.AddNewSheet += e => got = e;
                form.Show();
                ComboBox sheets = Find<ComboBox>(form, "cmbSheet");
                Assert.Equal(new[] { "Sheet1", "附表" }, sheets.Items.Cast<string>());
                // The combo's zero-based index is what arrives as SheetIndex, so choosing "附表"
                // gives 1.
                sheets.SelectedIndex = 1;
                Find<TextBox>(form, "txtNames").Text = "报表2";
                Find<Button>(form, "btnOk").PerformClick();
            }
            Assert.Equal("t", got.PerpareFile.Guid);
            Assert.Equal(17, got.PerpareFile.FileTypeId);
            Assert.Equal(1, got.SheetIndex);
            Assert.Equal("报表2", got.FileName);
        }

        [Fact]
        public void ProjectLinkSavesTheGivenItemAndLinksTheCellToIt()
        {
            NewProject();
            BLL.TX_ProjectBasicInfo bll = new BLL.TX_ProjectBasicInfo();
            // The tree holds root "r", its child "n" and item "x" of project "q". Only "r" appears
            // at the top level, so items of other projects are left out.
            bll.Add(Info("r", "", "工程信息", "", 0));
            TX_ProjectBasicInfo name = Info("n", "r", "工程名称", "甲", 2);
            bll.Add(name);
            TX_ProjectBasicInfo other = Info("x", "", "别的工程", "", 0);
            other.ProjectFileId = "q";
            bll.Add(other);
            UpdateBasicInfoEventArgs linked = null;
            BasicInfoEventArgs located = null;
            // The given item is preselected, and its content fills rtbContent. The cell position
            // string is handed back unchanged in LocateBasicInfo.
            using (ProjectLinkForm form = new ProjectLinkForm(name, "Sheet1|B2", new TX_ProjectFile { Guid = "f", Name = "表" }))
            {
                form.UpdateBasicInfo += (s, e) => linked = e;
                form.LocateBasicInfo += (s, e) => located = e;
                form.Show();
                TreeView tree = Find<TreeView>(form, "tree");
                Assert.Equal("r", Assert.Single(tree.Nodes.Cast<TreeNode>()).Name);
                Assert.Equal("n", tree.SelectedNode.Name);
                RichTextBox content = Find<RichTextBox>(form, "rtbContent");
                Assert.Equal("甲", content.Text);
                content.Text = "乙";
                // Clicking btnLink saves the edited content and raises both events. FullName joins
                // the ancestor names with a backslash, as in "工程信息\工程名称".
                Find<Button>(form, "btnLink").PerformClick();
            }
            Assert.Equal("乙", bll.GetModel("n").Content);
            Assert.Equal("n", linked.Pbi.Guid);
            Assert.Equal("工程信息\\工程名称", linked.FullName);
            Assert.Equal("Sheet1|B2", located.Postion);
            Assert.Equal("乙", located.Value);
        }

        [Fact]
        public void ListContentKeepsItsValuesAndTheCellsChoice()
        {
            NewProject();
            TX_ProjectBasicInfo list = Info("l", "", "结构形式", "框架\u0002砖混", 1);
            new BLL.TX_ProjectBasicInfo().Add(list);
            BLL.TX_ProjectFileDetail details = new BLL.TX_ProjectFileDetail();
            // The cell link stores the chosen value's index. Index 0 makes the first value
            // selected when the form opens.
            details.Add(new TX_ProjectFileDetail { ProjectFileGuid = "f", BasicInfoGuid = "l", Position = "0\u00012\u00013", BasicInfoType = 1, Index = 0 });
            TX_ProjectFileDetail detail = details.GetModelList("").Single();
            BasicInfoEventArgs located = null;
            using (MultiContentSetFrm form = new MultiContentSetFrm(list, detail))
            {
                form.LocateBasicInfo += (s, e) => located = e;
                form.Show();
                ListBox values = Find<ListBox>(form, "lstValues");
                Assert.Equal(0, values.SelectedIndex);
                Find<TextBox>(form, "txtValue").Text = "钢结构";
                // Adding a value appends it as the third entry and selects it, so the selected
                // index becomes 2.
                Find<Button>(form, "btnAdd").PerformClick();
                Assert.Equal(2, values.SelectedIndex);
                // OK writes the extended list back to the item and stores index 2 in the cell
                // link. It then raises LocateBasicInfo with the link's position, the chosen value
                // and its index.
                Find<Button>(form, "btnOk").PerformClick();
            }
            Assert.Equal("框架\u0002砖混\u0002钢结构", new BLL.TX_ProjectBasicInfo().GetModel("l").Content);
            Assert.Equal(2, details.GetModelList("").Single().Index);
            Assert.Equal("0\u00012\u00013", located.Postion);
            Assert.Equal("钢结构", located.Value);
            Assert.Equal(2, located.Index);
        }

        [Fact]
        public void InfoFormAddsItsKindToTheProjectAndHandsTheChosenItemBack()
        {
            NewProject();
            UpdateBasicInfoEventArgs got = null;
            // This form starts with no item. The position string it is given comes back as
            // FullName, not as a path of names.
            using (SysInfoForm form = new SysInfoForm(new TX_ProjectFile { Guid = "f", Name = "表" }, "Sheet1|C3"))
            {
                form.UpdateSysInfo += (s, e) => got = e;
                form.Show();
                // btnAdd creates a new item node. EndEdit(true) cancels the label edit it starts,
                // so the test keeps whatever name the form gave.
                Find<Button>(form, "btnAdd").PerformClick();
                Find<TreeView>(form, "tree").SelectedNode.EndEdit(true);
                Find<RichTextBox>(form, "rtbContent").Text = "说明";
                Find<Button>(form, "btnOk").PerformClick();
            }
            // Exactly one item is stored, with type 3, the current project id and the typed
            // content.
            TX_ProjectBasicInfo added = new BLL.TX_ProjectBasicInfo().GetModelList("").Single();
            Assert.Equal(3, added.BasicInfoType);
            Assert.Equal("p", added.ProjectFileId);
            Assert.Equal("说明", added.Content);
            Assert.Equal(added.Guid, got.Pbi.Guid);
            Assert.Equal("Sheet1|C3", got.FullName);
        }

        [Fact]
        public void FilePropertiesHandOverTheSelectedFilesComment()
        {
            TX_ProjectFile file = new TX_ProjectFile { Guid = "f", Name = "表", Comment = "旧" };
            // The form takes its file from currentSheetModel rather than from a constructor
            // argument.
            UserInfor.CurrentUserInfor.currentSheetModel = file;
            NewSheetEvenArgs got = null;
            using (FilePropertyForm form = new FilePropertyForm())
            {
                form.UpdateSheet += e => got = e;
                form.Show();
                Find<TextBox>(form, "txtComment").Text = "新备注";
                Find<Button>(form, "btnOk").PerformClick();
            }
            Assert.Same(file, got.ProjectFile);
            // SheetsName carries the file name followed by the new comment, and IsModify marks the
            // change as an edit.
            Assert.Equal(new[] { "表", "新备注" }, got.SheetsName);
            Assert.True(got.IsModify);
        }

        [Fact]
        public void ProgressClosedByAWorkerBeforeItShowsDoesNotHang()
        {
            // One dialog is used for two rounds, to check that a dialog closed once can be shown
            // and closed again.
            ProgressDialog progress = new ProgressDialog();
            bool timedOut = false;
            for (int round = 0; round < 2; round++)
            {
                // The worker pushes the value past its range and queues Close before ShowDialog
                // runs. Join makes sure the Close is queued first.
                Thread worker = new Thread(() =>
                {
                    progress.UpdateProgress(150);
                    progress.BeginInvoke(new MethodInvoker(progress.Close));
                });
                worker.Start();
                worker.Join();
                // If ShowDialog has not returned within 5 seconds, the timer closes the dialog and
                // sets timedOut. The test then fails instead of hanging.
                using (System.Windows.Forms.Timer guard = new System.Windows.Forms.Timer { Interval = 5000 })
                {
                    guard.Tick += (s, e) => { timedOut = true; progress.Close(); };
                    guard.Start();
                    progress.ShowDialog();
                }
                Assert.False(timedOut);
                // A value of 150 ends as 100, so values above the maximum are clamped.
                Assert.Equal(100, progress.progressTest.Value);
            }
            progress.Dispose();
        }

        [Fact]
        public void CaptureSavesTheScreenUnderTheFrameAndHandsItOver()
        {
            string saved = null;
            Size size = Size.Empty;
            using (CaptureImageFrm frame = new CaptureImageFrm())
            {
                frame.InsertImageProcess += e =>
                {
                    saved = e.Image;
                    // The file's bytes are read into a MemoryStream first, so the image does not
                    // keep the file open.
                    using (Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(e.Image))))
                        size = image.Size;
                };
                // Selects a 64×24 area at (20, 30). Clicking the first context menu item saves it
                // and raises InsertImageProcess with the file path.
                frame.SelectRectanle = new Rectangle(20, 30, 64, 24);
                frame.Show();
                frame.ContextMenuStrip.Items[0].PerformClick();
            }
            Assert.True(File.Exists(saved));
            // The saved image has exactly the size of the selected area.
            Assert.Equal(new Size(64, 24), size);
        }
    }
}
