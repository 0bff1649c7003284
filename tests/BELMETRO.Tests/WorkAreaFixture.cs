// The namespaces every test file uses.
global using System;
global using System.Collections.Generic;
global using System.IO;
global using System.Linq;
global using System.Reflection;
global using System.Windows.Forms;
global using AxCELL50Lib;
global using BELMETRO.Common;
global using BELMETRO.DBUtility;
global using BELMETRO.UI.Project;
global using Xunit;
using BELMETRO.Model;

namespace BELMETRO.Tests
{
    /// <summary>Finds, reads and clicks a form's parts as the tests need.</summary>
    public abstract class UiTest
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        protected static T Find<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true).Single();

        protected static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        protected static object Get(object o, string name) => o.GetType().GetField(name, Any).GetValue(o);

        protected static T Get<T>(object o, string name) => (T)Get(o, name);

        protected static void Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, Any).Invoke(o, args);

        /// <summary>Clicks the form's button or bar item as a person does.</summary>
        protected static void Press(object o, string button) => Call(Get(o, button), Get(o, button) is Button ? "PerformClick" : "RaiseClick");
    }

    /// <summary>A program folder of the test's own, prepared as Program.Main does; the old paths come back at Dispose.</summary>
    public abstract class HomeFixture : UiTest, IDisposable
    {
        protected readonly string home = Path.Combine(Path.GetTempPath(), "belmetro-home-" + Guid.NewGuid().ToString("N"));
        readonly string oldStartup = FileHelper.startupPath, oldTemplate = DbHelperSQLite.RepIndex, oldApp = DbHelperSQLite.AppDb;

        protected HomeFixture()
        {
            FileHelper.startupPath = home;
            FileHelper.specharPath = home + @"\OtherSetting\特殊符号录入.txt";
            DbHelperSQLite.AppDb = Path.Combine(home, "belmetro.db");
            DbHelperSQLite.RepIndex = "";
            FirstStart.Prepare();
            UserInfor.CurrentUserInfor.currentProjectInfor = null;
            UserInfor.CurrentUserInfor.currentSheetModel = null;
        }

        public void Dispose()
        {
            FileHelper.startupPath = oldStartup;
            DbHelperSQLite.RepIndex = oldTemplate;
            DbHelperSQLite.AppDb = oldApp;
            UserInfor.CurrentUserInfor.currentProjectInfor = null;
            UserInfor.CurrentUserInfor.currentSheetModel = null;
            DbHelperSQLite.ClearPool();
            Directory.Delete(home, true);
        }
    }

    /// <summary>A project the test makes (root, folder 土建 holding 基础表 and 地梁表), its work area opened in an MDI main form as MainForm opens it (under xvfb).</summary>
    public abstract class WorkAreaFixture : UiTest, IDisposable
    {
        protected readonly Form main = new Form { IsMdiContainer = true, ShowInTaskbar = false };
        protected readonly BLL.TX_ProjectFile files = new BLL.TX_ProjectFile();
        protected readonly BLL.TX_ProjectFileContent contents = new BLL.TX_ProjectFileContent();
        protected readonly List<string> messages = new List<string>();
        protected readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        protected Action<Form> onDialog;
        protected Func<Form, bool> answer = f => false;
        protected TX_ProjectDetail project;
        protected TX_ProjectFile root, folder, sheetFile, otherFile;
        readonly Timer guard = new Timer { Interval = 100 };
        readonly bool quiet;

        /// <summary>quiet: the test fails if a dialog was left to the guard; flat: the sheets lie under the root, no folder.</summary>
        protected WorkAreaFixture(string name, bool quiet = false, bool flat = false)
        {
            this.quiet = quiet;
            DbHelperSQLite.RepIndex = DataDb.NewFile(true);
            NewProject(name);
            folder = flat ? root : Add(root.Guid, "土建", (int)AppFileType.FOLDER, 1);
            sheetFile = Add(folder.Guid, "基础表", (int)(FileType.Info | FileType.App | (FileType)AppFileType.WORKBOOK), 1);
            otherFile = Add(folder.Guid, "地梁表", sheetFile.FileType, 2);
            main.Show();
            // A modal dialog goes each tick to answer; else, once: a message box is answered OK ("caption:text" kept),
            // another dialog gets the next queued answer, or onDialog, or is closed (caption kept); a progress dialog is left to its worker.
            HashSet<Form> seen = new HashSet<Form>();
            guard.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    if (answer(f) || !seen.Add(f))
                        continue;
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add(f.Text + ":" + Get(f, "msgbox_text"));
                        f.DialogResult = DialogResult.OK;
                    }
                    else if (answers.Count > 0)
                        answers.Dequeue()(f);
                    else if (onDialog != null)
                        onDialog(f);
                    else if (!(f is ProgressDialog))
                    {
                        messages.Add(f.Text);
                        f.Close();
                    }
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
            UserInfor.CurrentUserInfor.currentProjectList = new List<TX_ProjectDetail>();
            if (quiet)
                Assert.Empty(messages);
        }

        /// <summary>A new project database holding its root file, made the current project.</summary>
        protected void NewProject(string name)
        {
            string db = DataDb.NewProject();
            string id = Guid.NewGuid().ToString();
            project = new TX_ProjectDetail { ProjectGuidId = id, ProjectName = name, FilePath = db };
            UserInfor.CurrentUserInfor.currentProjectInfor = project;
            UserInfor.CurrentUserInfor.currentProjectPath = db;
            files.SetProjectDal(true);
            contents.SetProjectDal(true);
            root = NewFile(id, "", id, name, BasicInfoType.工程文件, 0);
            files.Add(root);
        }

        protected static TX_ProjectFile NewFile(string guid, string parent, string projectId, string name, int type, int order) =>
            new TX_ProjectFile { Guid = guid, ParentId = parent, ProjectId = projectId, Name = name, FileType = type, OrderId = order, CreateDate = DateTime.Now, ModifyDate = DateTime.Now };

        protected TX_ProjectFile Add(string parent, string name, int type, int order)
        {
            TX_ProjectFile file = NewFile(Guid.NewGuid().ToString(), parent, project.ProjectGuidId, name, type, order);
            files.Add(file);
            return file;
        }

        /// <summary>Stores as the file's content a grid filled by fill.</summary>
        protected void Store(TX_ProjectFile file, Action<AxCell> fill)
        {
            using (AxCell cell = new AxCell())
            {
                fill(cell);
                object buffer = null;
                cell.SaveToBuffer(ref buffer);
                contents.Add(new TX_ProjectFileContent { Guid = file.Guid, ProjectId = file.ProjectId, Content = (byte[])buffer });
            }
        }

        protected string Cell11(string guid)
        {
            using (AxCell cell = new AxCell())
            {
                cell.ReadFromBuffer(contents.GetModel(guid, project.ProjectGuidId).Content);
                return cell.GetCellString(1, 1, 0);
            }
        }

        protected List<TX_ProjectFile> Children(string parent) => files.GetModelList("").Where(f => f.ParentId == parent).OrderBy(f => f.OrderId).ToList();

        protected MainWorkAreaFrom Open()
        {
            MainWorkAreaFrom area = new MainWorkAreaFrom { MdiParent = main, Text = project.ProjectName };
            area.Show();
            Application.DoEvents();
            return area;
        }

        protected static AxCell Grid(MainWorkAreaFrom area) => Find<AxCell>(area, "axCell2");

        /// <summary>Runs the UI's messages until done holds, for at most 5 s: a worker may still be busy after its progress dialog has gone.</summary>
        protected static void Until(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
            {
                System.Threading.Thread.Sleep(50);
                Application.DoEvents();
            }
        }

        protected static TreeView Tree(MainWorkAreaFrom area) => Find<TreeView>(area, "aod");

        /// <summary>Selects the file's node in the project tree and clicks it.</summary>
        protected static TreeNode Select(MainWorkAreaFrom area, string guid)
        {
            TreeNode node = Tree(area).Nodes.Find(guid, true).Single();
            Tree(area).SelectedNode = node;
            Call(Tree(area), "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
            return node;
        }

        protected static TreeNode Click(MainWorkAreaFrom area, string guid) => Select(area, guid);

        protected static TreeNode Click(MainWorkAreaFrom area, TX_ProjectFile file) => Select(area, file.Guid);

        /// <summary>A server on 127.0.0.1 that answers one request with body; its address in url.</summary>
        protected static System.Net.HttpListener Serve(byte[] body, out string url)
        {
            url = "http://127.0.0.1:" + (20000 + new Random().Next(20000)) + "/";
            System.Net.HttpListener server = new System.Net.HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            server.BeginGetContext(r =>
            {
                System.Net.HttpListenerContext c = server.EndGetContext(r);
                c.Response.ContentLength64 = body.Length;
                c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
            }, null);
            return server;
        }

        /// <summary>For answer: the first time dialog T is seen, types text into box and clicks btnOk once it shows; true for every T.</summary>
        protected static bool TypeAndOk<T>(Form f, string box, string text) where T : Form
        {
            if (f is T && f.Tag == null)
            {
                f.Tag = f;
                Find<TextBox>(f, box).Text = text;
                f.BeginInvoke(new MethodInvoker(Find<Button>(f, "btnOk").PerformClick));
            }
            return f is T;
        }

        /// <summary>Types the path into a file dialog and accepts it.</summary>
        protected static Action<Form> FileAnswer(string path)
        {
            // Mono's file dialog falls back to the desktop folder when its remembered folder is gone, and refuses every name while that folder is missing.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            return f =>
            {
                foreach (ComboBox box in All(f).OfType<ComboBox>().Where(b => b.DropDownStyle == ComboBoxStyle.DropDown))
                    box.Text = path;
                All(f).OfType<Button>().First(b => b.Text.Contains("Open") || b.Text.Contains("Save")).PerformClick();
            };
        }
    }
}
