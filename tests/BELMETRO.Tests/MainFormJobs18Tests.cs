/*
 * Drives the main window through saving, hiding the project tree, refreshing after a rename made
 * in the database, printing while unregistered, finding, copying a project and the help items.
 * Each test builds a project database with NewProject and AddSheet, starts the form with Start and
 * opens the sheet with OpenSheet. It then clicks items found by Item, while Dialogs or Texts close
 * or drive each modal window the click opens. Results are checked in the grid, in the tree and,
 * through StoredA1, in the project database itself.
 */
using BELMETRO.Model;
using BELMETRO.UI;
using DataReportBrowse;

namespace BELMETRO.Tests
{
    /// <summary>Main window: save, project tree, refresh, print's licence check, find, copy project, help documents.</summary>
    public partial class MainFormTests
    {
        /// <summary>Notes the forms open while messages are handled, so a dialog that closes itself is seen too.</summary>
        class FormsSeen : IMessageFilter
        {
            /// <summary>
            /// A set, so a form that stays open across many messages is noted once.
            /// </summary>
            public readonly HashSet<string> Names = new HashSet<string>();

            /// <summary>
            /// Runs before each message on the thread is dispatched. It adds the type name of every
            /// form open at that moment, and returns false so the message still goes on to its
            /// window.
            /// </summary>
            public bool PreFilterMessage(ref Message m)
            {
                Names.UnionWith(Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name));
                return false;
            }
        }

        /// <summary>Runs act; gives the text of each message box it shows (each closed).</summary>
        static List<string> Texts(System.Action act)
        {
            List<string> texts = new List<string>();
            // The timer ticks on the UI thread whenever messages are pumped, including inside the
            // modal loop that act starts, so it reaches a message box while act is still blocked
            // in it.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList copies the open forms first, because closing one changes
                    // Application.OpenForms during the loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // Takes the form's msgbox_text member, the body of the box, where Dialogs
                        // takes only the caption.
                        texts.Add(Get<string>(f, "msgbox_text"));
                        f.Close();
                    }
                };
                timer.Start();
                act();
                // Lets messages still queued after act, such as a pending close, run before the
                // timer is disposed.
                Application.DoEvents();
            }
            return texts;
        }

        static AxCell Grid(MainWorkAreaFrom area) => Find<AxCell>(area, "axCell2");

        /// <summary>The text of cell A1 of the sheet as stored in the current project's database.</summary>
        static string StoredA1(Model.TX_ProjectFile sheet)
        {
            // A separate grid, disposed on return, loads the stored bytes, so the grid shown in
            // the work area is left untouched.
            using (AxCell stored = new AxCell())
            {
                BLL.TX_ProjectFileContent contents = new BLL.TX_ProjectFileContent();
                contents.SetProjectDal(true);
                // The content row is found by the table's two-part key, Guid and ProjectId, and
                // its Content bytes are loaded into the grid.
                stored.ReadFromBuffer(contents.GetModel(sheet.Guid, sheet.ProjectId).Content);
                // (1, 1, 0) is A1 of the first sheet, the cell AddSheet filled with 桩基.
                return stored.GetCellString(1, 1, 0);
            }
        }

        /// <summary>
        /// Saving from the toolbar must show no message box, bring IsModified back to 0 and replace
        /// AddSheet's 桩基 in the database with the new text.
        /// </summary>
        [Fact]
        public void SaveStoresTheTypedText()
        {
            Model.TX_ProjectFile sheet = AddSheet(NewProject("g1", "工程1", 2020), "g1", (int)AppFileType.WORKBOOK);
            using (MainForm form = Start())
            {
                AxCell cell = Grid(OpenSheet(form, sheet));
                cell.S(1, 1, 0, "承台");
                Assert.Empty(Dialogs(Item(form, "barToolbar", "Save").PerformClick));
                Assert.Equal(0, cell.IsModified());
                Assert.Equal("承台", StoredA1(sheet));
            }
        }

        [Fact]
        public void ProjectTreeHidesAndShowsTheTreeBar()
        {
            Model.TX_ProjectFile sheet = AddSheet(NewProject("g1", "工程1", 2020), "g1", (int)AppFileType.WORKBOOK);
            using (MainForm form = Start())
            {
                MainWorkAreaFrom area = OpenSheet(form, sheet);
                Control bar = Find<Control>(area, "aqh");
                Assert.True(bar.Visible);
                // The same View item toggles the work area's aqh control both ways; while aqh is
                // hidden, aqq must be visible.
                Item(form, "barMainMenu", "View", "Project Tree").PerformClick();
                Assert.False(bar.Visible);
                Assert.True(Find<Control>(area, "aqq").Visible);
                Item(form, "barMainMenu", "View", "Project Tree").PerformClick();
                Assert.True(bar.Visible);
            }
        }

        [Fact]
        public void RefreshShowsAFileRenamedInTheDatabaseAndSaveStillStoresTheShownSheet()
        {
            string path = NewProject("g1", "工程1", 2020);
            Model.TX_ProjectFile sheet = AddSheet(path, "g1", (int)AppFileType.WORKBOOK);
            using (MainForm form = Start())
            {
                MainWorkAreaFrom area = OpenSheet(form, sheet);
                TreeView tree = Find<TreeView>(area, "aod");
                // The rename goes straight to the database, behind the open work area, so only
                // Refresh can bring it to the tree.
                DataDb.Exec(path, "update TX_ProjectFile set Name = @p0 where Guid = @p1", "承台表", sheet.Guid);
                Assert.Empty(Dialogs(Item(form, "barMainMenu", "Tools", "Refresh").PerformClick));
                // The node keyed by the sheet's Guid must take the new name; Single also requires
                // that Refresh adds no second node for it.
                Assert.Equal("承台表", tree.Nodes.Find(sheet.Guid, true).Single().Text);
                Grid(area).S(1, 1, 0, "承台");
                // After the refresh the grid must still belong to the same sheet, so the save
                // lands in that sheet's content row.
                Assert.Empty(Dialogs(Item(form, "barToolbar", "Save").PerformClick));
                Assert.Equal("承台", StoredA1(sheet));
            }
        }

        [Fact]
        public void ToolsPrintRefusesWhileUnregistered()
        {
            Model.TX_ProjectFile sheet = AddSheet(NewProject("g1", "工程1", 2020), "g1", (int)AppFileType.WORKBOOK);
            FormsSeen seen = new FormsSeen();
            using (MainForm form = Start())
            {
                OpenSheet(form, sheet);
                // The filter is added only around the click and removed in finally, so a failing
                // step cannot leave it installed for later tests.
                Application.AddMessageFilter(seen);
                try
                {
                    // The dialog driven is noted here too: the filter may see no message while it is open.
                    Dialogs(Item(form, "barMainMenu", "Tools", "Print").PerformClick, f => f.BeginInvoke(new MethodInvoker(() =>
                    {
                        seen.Names.Add(f.GetType().Name);
                        if (f is DataReportFrm)
                            Press(f, "btnPrint");
                        f.Close();
                    })));
                }
                finally
                {
                    Application.RemoveMessageFilter(seen);
                }
            }
            // DataReportFrm must have opened, but pressing its btnPrint while unregistered must
            // never lead to BatchPrintForm.
            Assert.Contains("DataReportFrm", seen.Names);
            Assert.DoesNotContain("BatchPrintForm", seen.Names);
        }

        [Fact]
        public void FindFindsTheNewProjectsFilesOnce()
        {
            using (MainForm form = Start())
            {
                CreateProject(form, "新工程");
                // Find's own window is driven; Assert.Empty requires that no message box appears
                // along the way.
                Assert.Empty(Dialogs(Item(form, "barMainMenu", "Edit", "Find").PerformClick, f => f.BeginInvoke(new MethodInvoker(() =>
                {
                    Get<TextBox>(f, "txtName").Text = "新工程";
                    Press(f, "btnFind");
                    f.Close();
                }))));
                // The results land in the aum tree of the active MDI child, and the first node
                // must hold exactly one child, the new project.
                TreeView hits = Find<TreeView>(form.ActiveMdiChild, "aum");
                Assert.Equal(new[] { "新工程" }, hits.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
        }

        [Fact]
        public void CopyProjectIsListedAndOpens()
        {
            Model.TX_ProjectFile sheet = AddSheet(NewProject("g1", "工程1", 2020), "g1", (int)AppFileType.WORKBOOK);
            using (MainForm form = Start())
            {
                OpenSheet(form, sheet);
                // Filling in the name and pressing btnOk must lead to exactly one message box,
                // captioned 提示.
                Assert.Equal(new[] { "提示" }, Dialogs(Item(form, "barToolbar", "Copy Project").PerformClick, f => f.BeginInvoke(new MethodInvoker(() =>
                {
                    Find<TextBox>(f, "txtName").Text = "工程2";
                    Press(f, "btnOk");
                }))));
                // The copy is listed under Recent Projects as 工程2.tbproj, and opening it shows 工程2
                // as both the work area's caption and its root node.
                Assert.Empty(Dialogs(Item(form, "barMainMenu", "File", "Recent Projects", "工程2.tbproj").PerformClick));
                Assert.Equal("工程2", form.ActiveMdiChild.Text);
                Assert.Equal("工程2", Find<TreeView>(form.ActiveMdiChild, "aod").Nodes[0].Text);
            }
        }

        [Fact]
        public void HelpItemsOpenTheDocumentsThatShip()
        {
            // The program folder as the build lays it out (here beside the tests).
            FileHelper.startupPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            using (MainForm form = Start())
            {
                // Each Help item, and then the toolbar's Drawing item, is clicked in turn; every
                // message box shown is closed and its text kept.
                List<string> shown = new List<string>();
                foreach (string item in new[] { "Contents", "Tips", "FAQ", "Check for Updates", "Website", "Feedback", "Register", "Contact Us", "User Manual" })
                    shown.AddRange(Texts(Item(form, "barMainMenu", "Help", item).PerformClick));
                shown.AddRange(Texts(Item(form, "barToolbar", "Drawing").PerformClick));
                // A text containing 文件不存在 would mean a document was not found under the program
                // folder set above.
                Assert.DoesNotContain(shown, t => t.Contains("文件不存在"));
            }
        }
    }
}
