/*
 * Opens the program's WinForms dialogs the way their callers do and checks what they leave behind:
 * database rows, files under home, raised events and the texts of message boxes. Answering polls
 * open forms on a UI timer while an action runs, closing each modal message box with OK and
 * recording its text, and handing other modal forms to a callback. NewProject creates a project
 * through NewProjectForm and returns the current project it sets, the start of most tests. Dialogs
 * share static state such as the current project, DbHelperSQLite.ProjectDb and
 * FileHelper.startupPath, hence the Data collection.
 */
using System.Collections;
using BELMETRO.Model;
using BELMETRO.UI;
using Action = System.Action;

namespace BELMETRO.Tests
{
    /// <summary>The dialogs as their openers make them, on a program folder of the test's own (under xvfb).</summary>
    [Collection("Data")]
    public class DialogTests : HomeFixture
    {
        /// <summary>
        /// Texts of every message box answered during one test, in the order shown; xUnit makes a
        /// new instance per test, so it starts empty each time.
        /// </summary>
        readonly List<string> messages = new List<string>();

        static void Click(object o, string button) => Press(o, button);

        /// <summary>Runs act; each message box it shows is answered OK (its text kept), each other modal dialog goes to onDialog.</summary>
        void Answering(Action act, Action<Form> onDialog = null)
        {
            // Each modal form is handled once, so a box still closing on the next tick isn't
            // answered or passed to onDialog again.
            HashSet<Form> seen = new HashSet<Form>();
            // A WinForms timer ticks through this thread's message loop, so it still fires while
            // act is blocked inside a modal dialog's own loop; disposing it when act returns stops
            // the polling.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // Copied first because closing a form changes Application.OpenForms, which
                    // would break the enumeration.
                    foreach (Form f in new ArrayList(Application.OpenForms))
                    {
                        // Non-modal forms, such as the dialog under test opened with Show, are
                        // left alone.
                        if (!f.Modal || !seen.Add(f))
                            continue;
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            messages.Add((string)Get(f, "msgbox_text"));
                            // Setting DialogResult on a modal form closes it and returns control
                            // to the code that showed it.
                            f.DialogResult = DialogResult.OK;
                        }
                        else
                            onDialog?.Invoke(f);
                    }
                };
                timer.Start();
                act();
            }
        }

        /// <summary>A project made through NewProjectForm from the first-start template, as MainForm opens it.</summary>
        TX_ProjectDetail NewProject(string name)
        {
            using (NewProjectForm np = new NewProjectForm(1) { ShowInTaskbar = false })
            {
                // Shown non-modally so the test can fill in the name and press the button itself.
                np.Show();
                ((TextBox)Get(np, "txtProjectName")).Text = name;
                Answering(() => Click(np, "button1"));
                // Success is reported through DialogResult; the returned project is the current
                // one the form left in UserInfor.
                Assert.Equal(DialogResult.OK, np.DialogResult);
            }
            return UserInfor.CurrentUserInfor.currentProjectInfor;
        }

        [Fact]
        public void NewProjectFromTemplateIsCreatedAndBecomesCurrent()
        {
            TX_ProjectDetail project = NewProject("新工程");

            // The file is named after the project inside home's myProjectFile folder, and it also
            // becomes the open project database.
            string path = home + @"\myProjectFile\新工程.tbproj";
            Assert.Equal("新工程", project.ProjectName);
            Assert.Equal(path, project.FilePath);
            Assert.Equal(path, DbHelperSQLite.ProjectDb);
            Assert.True(File.Exists(path));
            Assert.Equal(project.ProjectGuidId, new BLL.TX_ProjectDetail().GetModelList("").Single().ProjectGuidId);
            // The new project gets two basic entries; sorting makes the check independent of row
            // order.
            Assert.Equal(new[] { "单位", "工程信息" }, new BLL.TX_ProjectBasicInfo().GetModelList("ProjectFileId='" + project.ProjectGuidId + "'").Select(b => b.Name).OrderBy(n => n));
        }

        [Fact]
        public void NewProjectRefusesEmptyOrDifferentPasswords()
        {
            using (NewProjectForm np = new NewProjectForm(1) { ShowInTaskbar = false })
            {
                np.Show();
                ((CheckBox)Get(np, "chkPassWord")).Checked = true;
                // With the password box ticked and both fields empty, the first press gives the
                // empty-password message; the second, with a and b typed, gives the mismatch
                // message.
                Answering(() => Click(np, "button1"));
                ((TextBox)Get(np, "txtPassWord")).Text = "a";
                ((TextBox)Get(np, "txtVerifyPassWord")).Text = "b";
                Answering(() => Click(np, "button1"));
                Assert.NotEqual(DialogResult.OK, np.DialogResult);
            }
            Assert.Equal(new[] { "工程密码不能为空！", "输入的2次工程密码不一致，请重新输入！" }, messages);
            // Neither refusal may leave a project file behind.
            Assert.Empty(Directory.GetFiles(home + @"\myProjectFile"));
        }

        [Fact]
        public void BasicInfoAddRenameDeletePersist()
        {
            TX_ProjectDetail project = NewProject("信息");
            BLL.TX_ProjectBasicInfo bll = new BLL.TX_ProjectBasicInfo();
            using (ProjectInfoSetForm psf = new ProjectInfoSetForm { ShowInTaskbar = false })
            {
                psf.Show();
                DevComponents.AdvTree.AdvTree tree = (DevComponents.AdvTree.AdvTree)Get(psf, "tree");
                // The tree starts with a single root 工程信息 holding only 单位.
                TreeNode root = Assert.Single(((TreeView)tree).Nodes.Cast<TreeNode>());
                Assert.Equal("工程信息", root.Text);
                Assert.Equal(new[] { "单位" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));

                // The add button acts on the selected node, here the root.
                tree.SelectedNode = (DevComponents.AdvTree.Node)root;
                Click(psf, "btnAddSub");
                tree.SelectedNode.Text = "项目经理";
                // The edit is written only when the tree's validation handler runs, called here
                // directly; the new row hangs under the root's entry and belongs to the open
                // project.
                Call(psf, "ListCellValidate", tree, null);
                TX_ProjectBasicInfo added = bll.GetModelList("Name='项目经理'").Single();
                Assert.Equal(((TX_ProjectBasicInfo)root.Tag).Guid, added.ParentId);
                Assert.Equal(project.ProjectGuidId, added.ProjectFileId);

                // Renaming the same node again updates the row with the same Guid instead of
                // adding one.
                tree.SelectedNode.Text = "技术负责人";
                Call(psf, "ListCellValidate", tree, null);
                Assert.Equal("技术负责人", bll.GetModel(added.Guid).Name);

                // Delete acts on the selected node, still the renamed entry; Answering keeps any
                // box it shows from blocking.
                Answering(() => Click(psf, "btnDelete"));
                Assert.Null(bll.GetModel(added.Guid));
            }
        }

        [Fact]
        public void AppConfigOkStoresMainInfo()
        {
            CommonMethod.CurrentProjectSetting = null;
            using (AppConfigForm form = new AppConfigForm())
            {
                form.Show();
                ((CheckBox)Get(form, "chkAutoBackup")).Checked = true;
                ((NumericUpDown)Get(form, "numBackupTime")).Value = 25;
                ((CheckBox)Get(form, "chkShowWelcome")).Checked = false;
                Click(form, "btnOk");
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            // Read back from the program database, so the values must have been written there and
            // not only kept by the form.
            TX_MainInfo stored = new BLL.TX_MainInfo().GetModel();
            Assert.True(stored.IsAutoBackup);
            Assert.Equal(25, stored.AutoBackupTime);
            Assert.False(stored.IsShowWelcome);
        }

        [Fact]
        public void ManagerListsDeletesIntoRecycleBinAndRestores()
        {
            NewProject("甲");
            NewProject("乙");
            // Clears the current project left by the second NewProject.
            UserInfor.CurrentUserInfor.currentProjectInfor = null;
            int resets = 0;
            using (ManagerProjectForm mpf = new ManagerProjectForm { ShowInTaskbar = false })
            {
                // Set between construction and Show; the file checks below expect paths under
                // home.
                FileHelper.startupPath = home;
                mpf.resetDropItem += (s, e) => resets++;
                mpf.Show();
                ListView list = (ListView)Get(mpf, "lv_item");
                // Names are sorted so the checks don't depend on list order.
                Func<string[]> names = () => list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n).ToArray();
                Assert.Equal(new[] { "乙", "甲" }, names());

                list.Items.Cast<ListViewItem>().First(i => i.Text == "甲").Selected = true;
                // Pressing importProjectBT with 甲 selected removes it from the list and moves its
                // file into RecoverProjectForm.RecycleFolder; any confirmation is answered OK.
                Answering(() => Click(mpf, "importProjectBT"));
                Assert.Equal(new[] { "乙" }, names());
                Assert.True(File.Exists(RecoverProjectForm.RecycleFolder + @"\甲.tbproj"));

                // NewProjectBT opens the recycle bin as a modal dialog, which Answering hands to
                // the callback: 甲 is the first entry, restoring it empties the list, and closing
                // the dialog lets the click return.
                Answering(() => Click(mpf, "NewProjectBT"), dialog =>
                {
                    ListView bin = (ListView)Get(dialog, "lvItem");
                    Assert.Equal("甲", bin.Items[0].Text);
                    Click(dialog, "btnRestore");
                    Assert.Empty(bin.Items);
                    dialog.Close();
                });
                Assert.Equal(new[] { "乙", "甲" }, names());
                Assert.True(File.Exists(home + @"\myProjectFile\甲.tbproj"));
                // resetDropItem is expected twice across the delete and the restore.
                Assert.Equal(2, resets);
            }
        }

        [Fact]
        public void ProjectPasswordSetThenWrongPasswordIsRefused()
        {
            NewProject("加密");
            using (SetPasswordForm form = new SetPasswordForm())
            {
                form.Show();
                ((TextBox)Get(form, "txtNew")).Text = "secret";
                ((TextBox)Get(form, "txtVerify")).Text = "secret";
                // Pressed without Answering: no message box is expected here, and one would block
                // the test.
                Click(form, "btnOk");
            }
            TX_ProjectDetail stored = new BLL.TX_ProjectDetail().GetModelList("").Single();
            Assert.True(stored.IsEncrypt);
            // The wrong password comes first and must cancel the form with one message; the right
            // one then gives OK, so messages holds a single text.
            foreach (string typed in new[] { "wrong", "secret" })
            {
                using (InputPasswordForm ipf = new InputPasswordForm(stored) { ShowInTaskbar = false })
                {
                    ipf.Show();
                    ((TextBox)Get(ipf, "txtpassword")).Text = typed;
                    Answering(() => Click(ipf, "buttonCofirm"));
                    Assert.Equal(typed == "secret" ? DialogResult.OK : DialogResult.Cancel, ipf.DialogResult);
                }
            }
            Assert.Equal(new[] { "工程密码错误！" }, messages);
        }

        [Fact]
        public void CloneIsANewProjectOpenedInPlaceOfTheCurrent()
        {
            TX_ProjectDetail source = NewProject("源");
            UserInfor.CurrentUserInfor.currentProjectList = new List<TX_ProjectDetail> { source };
            List<string> events = new List<string>();
            using (ClondForm form = new ClondForm())
            {
                form.closeProject += (s, e) => events.Add("close");
                form.resetDropItem += (s, e) => events.Add("reset");
                form.openProject += (s, e) => events.Add("open");
                form.Show();
                ((TextBox)Get(form, "txtName")).Text = "副本";
                Click(form, "btnOk");
            }
            TX_ProjectDetail clone = UserInfor.CurrentUserInfor.currentProjectInfor;
            // The form closes the current project, refreshes the drop list and opens the clone, in
            // that order.
            Assert.Equal(new[] { "close", "reset", "open" }, events);
            Assert.Equal("副本", clone.ProjectName);
            Assert.NotEqual(source.ProjectGuidId, clone.ProjectGuidId);
            Assert.Equal(home + @"\myProjectFile\副本.tbproj", DbHelperSQLite.ProjectDb);
            // The clone's root file uses the clone's guid as both Guid and ProjectId, and both
            // basic entries came over under that guid.
            Assert.Equal(clone.ProjectGuidId, new BLL.TX_ProjectFile().GetModel(clone.ProjectGuidId, clone.ProjectGuidId).Guid);
            Assert.Equal(2, new BLL.TX_ProjectBasicInfo().GetModelList("ProjectFileId='" + clone.ProjectGuidId + "'").Count);
            // Pointing back at the source file shows its detail row still names 源, so the copy
            // went to a new file.
            DbHelperSQLite.ProjectDb = source.FilePath;
            Assert.Equal("源", new BLL.TX_ProjectDetail().GetModelList("").Single().ProjectName);
        }

        [Fact]
        public void AutoFillGivesValuesInRangeAndMarksTheFailingShare()
        {
            // global:: reaches the top-level AutoFillForm that holds RandomCell, which the
            // BELMETRO.UI.AutoFillForm in scope would otherwise hide.
            List<global::AutoFillForm.RandomCell> cells = Enumerable.Range(1, 10).Select(i => new global::AutoFillForm.RandomCell("A" + i)).ToList();
            List<global::AutoFillForm.RandomCell> filled = null;
            using (BELMETRO.UI.AutoFillForm form = new BELMETRO.UI.AutoFillForm(cells))
            {
                form.AutoFillCell += (s, e) => filled = e.RandomCells;
                form.Show();
                ((NumericUpDown)Get(form, "numMin")).Value = 1;
                ((NumericUpDown)Get(form, "numMax")).Value = 2;
                ((NumericUpDown)Get(form, "numDecimals")).Value = 1;
                ((NumericUpDown)Get(form, "numPass")).Value = 70;
                ((TextBox)Get(form, "txtImage")).Text = "mark.bmp";
                Click(form, "btnOk");
            }
            Assert.Equal(10, filled.Count);
            Assert.All(filled, c => Assert.InRange(double.Parse(c.CellValue), 1, 2));
            // One decimal place: for 1.4, length 3 minus index 1 minus 1 leaves 1.
            Assert.All(filled, c => Assert.Equal(1, c.CellValue.Length - c.CellValue.IndexOf('.') - 1));
            // A 70 percent pass rate leaves 30 percent of 10 cells, that is 3, marked failing and
            // carrying the image.
            Assert.Equal(3, filled.Count(c => !c.IsPass && c.Image == "mark.bmp"));
        }

        [Fact]
        public void FindGivesTheIndexedProjectAndTemplateFiles()
        {
            // Three index rows are written straight into the program database: two names contain
            // 日志, one of them a template, and 封面 doesn't match.
            DataDb.Exec(DbHelperSQLite.AppDb, "insert into TX_FileIndex (FileGuid, FileName, IsTemplate) values ('p', '施工日志', 0), ('t', '施工日志模板', 1), ('x', '封面', 0)");
            FindResultEvenArgs found = null;
            using (FindForm form = new FindForm())
            {
                form.findResult += e => found = e;
                form.Show();
                ((TextBox)Get(form, "txtName")).Text = "日志";
                Click(form, "btnFind");
            }
            // Hits are split by IsTemplate: the project row goes to ProjectList and the template
            // row to TemplateList.
            Assert.Equal("p", found.ProjectList.Single().FileGuid);
            Assert.Equal("t", found.TemplateList.Single().FileGuid);
        }

        [Fact]
        public void SheetFootNeedsAName()
        {
            List<string> raised = new List<string>();
            using (InsertSheetFootForm form = new InsertSheetFootForm())
            {
                form.insertSheetFoot += e => raised.Add(e.SheetsName[0]);
                form.Show();
                // An empty name shows one message and raises nothing.
                Answering(() => Click(form, "btnOk"));
                Assert.Empty(raised);
                ((TextBox)Get(form, "txtSheetFootName")).Text = " 图签A ";
                // The name typed with surrounding spaces reaches the event trimmed, as 图签A.
                Click(form, "btnOk");
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal(new[] { "您没有输入任何图签文字." }, messages);
            Assert.Equal(new[] { "图签A" }, raised);
        }

        [Fact]
        public void EachReplaceButtonAsksForItsOwnMode()
        {
            NewProject("替换");
            List<ReplaceType> modes = new List<ReplaceType>();
            using (ReplaceFrm frm = new ReplaceFrm())
            {
                frm.ReplaceHander += (s, e) => modes.Add(e.ReplaceType);
                frm.Show();
                // A current sheet is set after Show and before the clicks; each button is expected
                // to raise ReplaceHander once.
                UserInfor.CurrentUserInfor.currentSheetModel = new TX_ProjectFile { Name = "表", FileType = 2048 };
                foreach (string button in new[] { "btnForward", "btnBackward", "btnAttributeChange", "btnReferenceChange", "btnUpdateProperty", "btnSheetFootUpdate" })
                    Click(frm, button);
            }
            // Modes are compared as sorted integers so click order doesn't matter; this holds only
            // because the expected list is already in ascending enum value order.
            Assert.Equal(new[] { ReplaceType.Selected, ReplaceType.Current, ReplaceType.AllSheets, ReplaceType.CurrentProject, ReplaceType.CurrentProjectAllFile, ReplaceType.All }.Select(m => (int)m),
                modes.Select(m => (int)m).OrderBy(m => m));
        }
    
        [Fact]
        public void EveryDialogOpensAsItsOpenerShowsIt()
        {
            NewProject("打开");
            List<TX_TemplateFile> templates = new List<TX_TemplateFile> { new TX_TemplateFile { Name = "报表" } };
            Func<Form>[] openers =
            {
                () => new CommonInfoFrm(), () => new ArticleInfoFrm(), () => new ProjectInfoSetForm(), () => new InputAutoFillParam(new List<InputAutoFillParam.AutoFillParams>()),
                () => new dialogHeight(20, 5), () => new dialogSheetSize(), () => new InsertSpecialCharForm(), () => new RenameTemplateFrm(templates[0]),
                () => new ReportFileSetFrm(templates), () => new BatchPrintForm(new List<TX_ProjectFile>()), () => new ExportDirFrm(), () => new AutoFillConfigFrm(),
                () => new DownLoadProgress("http://127.0.0.1:1/x", home + @"\Temp\", "x"), () => new SetPasswordForm(), () => new LoginConfig(), () => new AboutForm(),
                () => new OnlineCommForm(), () => new FindForm(), () => new ClondForm(), () => new WeatherForm(), () => new MiniFrm(),
                () => new BELMETRO.UI.AutoFillForm(new List<global::AutoFillForm.RandomCell>()), () => new DataReportBrowse.DataReportFrm(), () => new DataReportHelp.PrintSetFrm(),
                () => new RecoverProjectForm(), () => new ManagerProjectForm(), () => new NewProjectForm(1)
            };
            List<string> failed = new List<string>();
            foreach (Func<Form> open in openers)
            {
                Form form = null;
                try
                {
                    // Built and shown inside Answering so a message box raised while loading is
                    // answered instead of blocking the loop.
                    Answering(() =>
                    {
                        form = open();
                        form.ShowInTaskbar = false;
                        form.Show();
                        // A few passes of the message loop let Load and Shown handlers and queued
                        // work run, so their exceptions surface here.
                        for (int i = 0; i < 5; i++)
                            Application.DoEvents();
                    });
                }
                catch (Exception ex)
                {
                    // Failures are collected with the form's type name, or ? if construction
                    // threw, so one run reports every dialog that breaks.
                    failed.Add((form?.GetType().Name ?? "?") + ": " + ex);
                }
                // Closed even after a failure; startupPath is reset in case a dialog changed it,
                // so the next one starts from home.
                form?.Close();
                FileHelper.startupPath = home;
            }
            Assert.Empty(failed);
        }
    
        [Fact]
        public void WeatherWithoutItsServerSaysSo()
        {
            using (WeatherForm form = new WeatherForm())
            {
                form.Show();
                ((TextBox)Get(form, "txtCity")).Text = "北京";
                Click(form, "btnQuery");
                // With no reachable server the form writes an error into the result box instead of
                // throwing.
                Assert.StartsWith("无法取得天气：", ((TextBox)Get(form, "txtWeather")).Text);
            }
        }
    
        [Fact]
        public void AutoFillParameterValueSetsItsBounds()
        {
            List<InputAutoFillParam.AutoFillParams> afps = new List<InputAutoFillParam.AutoFillParams>
            {
                new InputAutoFillParam.AutoFillParams { Key = "a", Value = "", MinValue = "a-1", MaxValue = "a*2" }
            };
            List<InputAutoFillParam.AutoFillParams> updated = null;
            using (InputAutoFillParam form = new InputAutoFillParam(afps))
            {
                form.UpdateParams += (s, e) => updated = e.AFPS;
                form.Show();
                // Confirming with the value empty shows 尚有参数未输入 and keeps the form open.
                Answering(() => Click(form, "button2"));
                Assert.Equal(new[] { "尚有参数未输入" }, messages);

                DataGridView grid = (DataGridView)Get(form, "dataGridViewX1");
                grid.Rows[0].Cells[1].Value = "5";
                // Ending the edit of column 1 with 5 evaluates the row's formulas: a-1 gives 4 and
                // a*2 gives 10, and the value is stored as 5.000.
                Call(form, "dataGridView1_CellEndEdit", grid, new DataGridViewCellEventArgs(1, 0));
                Click(form, "button2");
                Assert.Equal(DialogResult.OK, form.DialogResult);
                form.Close();
            }
            // The event hands back the same list the form was given, updated in place.
            Assert.Same(afps, updated);
            Assert.Equal(new[] { "5.000", "4", "10" }, new[] { afps[0].Value, afps[0].MinValue, afps[0].MaxValue });
        }

        [Fact]
        public void AutoFillParameterEditedAgainUsesItsOwnFormulas()
        {
            List<InputAutoFillParam.AutoFillParams> afps = new List<InputAutoFillParam.AutoFillParams>
            {
                new InputAutoFillParam.AutoFillParams { Key = "a", Value = "", MinValue = "a-1", MaxValue = "a*2" },
                new InputAutoFillParam.AutoFillParams { Key = "b", Value = "", MinValue = "b", MaxValue = "b+1" }
            };
            using (InputAutoFillParam form = new InputAutoFillParam(afps))
            {
                form.Show();
                DataGridView grid = (DataGridView)Get(form, "dataGridViewX1");
                // Edits a to 5, b to 5, then a again to 3.
                foreach ((int row, string value) in new[] { (0, "5"), (1, "5"), (0, "3") })
                {
                    grid.Rows[row].Cells[1].Value = value;
                    Call(form, "dataGridView1_CellEndEdit", grid, new DataGridViewCellEventArgs(1, row));
                }
            }
            // The second edit of a still uses a-1 and a*2, giving 2 and 6 from 3 rather than
            // working from the earlier 4 and 10; b's formulas b and b+1 give 5 and 6.
            Assert.Equal(new[] { "3.000", "2", "6", "5", "6" }, new[] { afps[0].Value, afps[0].MinValue, afps[0].MaxValue, afps[1].MinValue, afps[1].MaxValue });
        }

        [Fact]
        public void CommonInfoChildOfAnUnsavedEntryIsStoredUnderItOnceItIsSaved()
        {
            TX_ProjectDetail project = NewProject("常用");
            BLL.TX_ProjectBasicInfo bll = new BLL.TX_ProjectBasicInfo();
            using (CommonInfoFrm form = new CommonInfoFrm { ShowInTaskbar = false })
            {
                form.Show();
                DevComponents.AdvTree.AdvTree tree = (DevComponents.AdvTree.AdvTree)Get(form, "Menu");
                tree.SelectedNode = (DevComponents.AdvTree.Node)((TreeView)tree).Nodes[0];
                ((Control)Get(form, "rtb_Content")).Text = "甲";
                // The first add creates the parent entry under the selected top node; the second
                // adds a child under that new entry.
                Click(form, "DbItemAddChild");
                DevComponents.AdvTree.Node parent = tree.SelectedNode;
                parent.EndEdit(true);
                Click(form, "DbItemAddChild");
                DevComponents.AdvTree.Node child = tree.SelectedNode;
                child.EndEdit(true);
                child.Text = "子项";
                // Completing the child's edit while its parent is unsaved stores nothing.
                Call(form, "Menu_AfterCellEditComplete", tree, null);
                Assert.Empty(bll.GetModelList("Name='子项'"));

                tree.SelectedNode = parent;
                parent.Text = "父项";
                // Naming the parent stores it; completing the child's edit again then stores it
                // under the parent's Guid.
                Call(form, "Menu_AfterCellEditComplete", tree, null);
                tree.SelectedNode = child;
                Call(form, "Menu_AfterCellEditComplete", tree, null);
            }
            TX_ProjectBasicInfo stored = bll.GetModelList("Name='子项'").Single();
            TX_ProjectBasicInfo parentRow = bll.GetModelList("Name='父项'").Single();
            Assert.Equal(parentRow.Guid, stored.ParentId);
            // The parent's Content is empty, not the 甲 typed into the content box before it was
            // added.
            Assert.Equal("", parentRow.Content);
            Assert.Equal(project.ProjectGuidId, stored.ProjectFileId);
        }
    }
}
