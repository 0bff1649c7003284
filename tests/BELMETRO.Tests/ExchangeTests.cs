/*
 * Round-trips projects between the local store and a web service started by the Server fixture:
 * upload through ExportProjectForm, listing and download through ImportProjectForm, import of a
 * loose project file, and direct service calls for deletes and unknown projects. Sta runs each
 * body on an STA thread with startupPath moved to a new temporary store, restoring the shared
 * statics afterwards. Inside it Dialogs answers message boxes and records their texts, Pump spins
 * the message loop until a condition holds, and Snapshot reduces a project written by NewProject
 * to text for comparing copies.
 */
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using System.Threading;
using BELMETRO.UI;
using BELMETRO.UI.WebReference;
using ExpTreeLib;

namespace BELMETRO.Tests
{
    /// <summary>Project exchange through ExportProjectForm and ImportProjectForm against the stand-in server (unregistered: no dongle).</summary>
    [Collection("Data")]
    public class ExchangeTests : UiTest, IClassFixture<ExchangeTests.Server>
    {
        /// <summary>
        /// Read on each use; the first test sets sysUserName to 个人用户 inside its body, so later uses
        /// there get that name, and Sta restores the system user afterwards.
        /// </summary>
        static string User => FileHelper.sysUserName;

        [Fact]
        public void UploadedProjectIsListedDownloadedIntoTheStoreOpenedAndDeleted()
        {
            Sta(store =>
            {
                // A fresh guid and a name built from it keep this upload apart from anything
                // already on the server.
                string guid = Guid.NewGuid().ToString(), name = "交换" + guid.Substring(0, 6);
                string path = NewProject(Path.Combine(store, "myProjectFile", name + ".tbproj"), guid, name);
                Snapshot before = new Snapshot(path);
                // A separate database is loaded as the open file, so the checks can show that
                // export and import leave it loaded.
                string current = DataDb.NewFile(false);
                PubInfo.LoadProject(current);
                CurrentState.SetProjectList(new List<Model.TX_ProjectDetail> { new Model.TX_ProjectDetail { ProjectGuidId = guid, FilePath = path } });

                using (Dialogs dialogs = new Dialogs())
                {
                    ExportProjectForm export = new ExportProjectForm { ShowInTaskbar = false };
                    export.Show();
                    Assert.Equal(current, PubInfo.GetFilePath());
                    Assert.False(Get<Button>(export, "btnUpload").Enabled);
                    Get<DevComponents.DotNetBar.TabControl>(export, "tcMain").SelectedTabIndex = 1;
                    ListViewItem local = (ListViewItem) Assert.Single(Get<ListView>(export, "listviewLocalSelect").Items);
                    Assert.Equal(guid, ((Model.TX_ProjectDetail) local.Tag).ProjectGuidId);
                    local.Selected = true;
                    // The licence disables the upload button; the same handler runs the upload.
                    Call(export, "tsbtnSave_Click", null, EventArgs.Empty);
                    // The result arrives later through the message loop, so it is pumped until a
                    // box mentioning 工程上传 has been answered; the last text must report success.
                    Pump(() => dialogs.Seen.Any(s => s.Contains("工程上传")));
                    Assert.Contains("工程上传成功!", dialogs.Seen.Last());
                    Assert.Equal(current, PubInfo.GetFilePath());
                    export.Close();
                    // Unregistered, the upload is stamped 个人用户; the import form lists the system user's projects, so that user imports it.
                    Assert.Contains(new Service1().getProjectDetailList("个人用户"), p => p.ProjectGuidId == guid);
                    FileHelper.sysUserName = "个人用户";

                    StationConfig.onLine = true;
                    ImportProjectForm import = new ImportProjectForm { ShowInTaskbar = false };
                    bool closed = false, rebuilt = false, opened = false;
                    import.closeProject += (s, e) => closed = true;
                    import.RebuildProjectItem += (s, e) => rebuilt = true;
                    import.openProject += (s, e) => opened = true;
                    import.Show();
                    // The server list may hold other projects, so the entry is found by its guid
                    // and must show the project's name.
                    ListViewItem listed = Get<ListView>(import, "serverProjectListView").Items.Cast<ListViewItem>().Single(i => ((TX_ProjectDetail) i.Tag).ProjectGuidId == guid);
                    Assert.Equal(name, listed.Text);
                    listed.Selected = true;
                    Get<DevComponents.DotNetBar.TabControl>(import, "tabControl").SelectedTabIndex = 1;
                    // Tab 1 holds the download controls; the download answers two boxes after the
                    // two from the upload: the prompt about the project already stored locally,
                    // accepted with its first button, and the success message.
                    Get<Button>(import, "downloadButton").PerformClick();
                    Assert.Equal(new[] { "本地已存在該項目，是否覆蓋？", "下載項目成功！" }, dialogs.Seen.Skip(2));
                    // The download closes and rebuilds the project list but leaves the loaded file
                    // alone.
                    Assert.True(closed && rebuilt);
                    Assert.Equal(current, PubInfo.GetFilePath());

                    ((ListViewItem) Assert.Single(Get<ListView>(import, "localProjectListView").Items)).Selected = true;
                    // Opening the local copy makes it the current project.
                    Get<Button>(import, "openLocalButton").PerformClick();
                    Assert.True(opened);
                    Assert.Equal(guid, CurrentState.GetCurrentProject().ProjectGuidId);
                    // The stored path may use backslashes, so they become slashes before the full
                    // paths are compared; the reopened tables must read the same as before the
                    // upload.
                    Assert.Equal(path, Path.GetFullPath(CurrentState.GetProjectDb().Replace('\\', '/')));
                    Assert.Equal(before.Text, new Snapshot(CurrentState.GetProjectDb()).Text);
                }

                Service1 ws = new Service1();
                // Deleting needs the owner: with an empty user nothing is removed; with User, now
                // 个人用户, one row goes, and the project is gone from the list and its file from the
                // server.
                Assert.Equal(0, ws.delete_DataSet(guid, ""));
                Assert.Equal(1, ws.delete_DataSet(guid, User));
                Assert.DoesNotContain(ws.getProjectDetailList(User), p => p.ProjectGuidId == guid);
                Assert.Null(ws.getFile(guid, 0, 1024));
            });
        }

        [Fact]
        public void FailedUploadReenablesTheButtonsAndServerReturnsNothingForAnUnknownProject()
        {
            Sta(store =>
            {
                // With this guid the upload is expected to fail; the pump ends once the upload
                // button is enabled again, and the second recorded text is the failure message.
                NewProject(Path.Combine(store, "myProjectFile", "坏工程.tbproj"), "not a guid", "坏工程");
                using (Dialogs dialogs = new Dialogs())
                {
                    ExportProjectForm export = new ExportProjectForm { ShowInTaskbar = false };
                    export.Show();
                    Get<DevComponents.DotNetBar.TabControl>(export, "tcMain").SelectedTabIndex = 1;
                    Get<ListView>(export, "listviewLocalSelect").Items[0].Selected = true;
                    Call(export, "tsbtnSave_Click", null, EventArgs.Empty);
                    Pump(() => Get<Button>(export, "btnUpload").Enabled);
                    Assert.Equal("工程上传失败!", dialogs.Seen[1]);
                    export.Close();

                    ImportProjectForm import = new ImportProjectForm { ShowInTaskbar = false };
                    import.Show();
                    string unknown = Guid.NewGuid().ToString();
                    // Downloading an unknown guid re-enables the button and writes nothing: the
                    // store still holds only the bad project file.
                    Call(import, "DownloadProject", unknown, null);
                    Assert.True(Get<Button>(import, "downloadButton").Enabled);
                    Assert.Single(Directory.GetFiles(Path.Combine(store, "myProjectFile")));
                }

                Service1 ws = new Service1();
                string other = Guid.NewGuid().ToString();
                // For a guid never uploaded the queries answer 0, 0, null and 0, and uploading it
                // by guid alone returns the failure text.
                Assert.Equal(0, ws.IsExistsProject(other, User));
                Assert.Equal(0L, ws.GetDataLength(other, User));
                Assert.Null(ws.getFile(other, 0, 1024));
                Assert.Equal(0, ws.delete_DataSet(other, User));
                Assert.Equal("工程上传失败!", ws.upload_byte(other));
            });
        }

        [Fact]
        public void LocalProjectFileRenamedInTheExplorerIsImportedIntoTheStore()
        {
            Sta(store =>
            {
                // The source folder lies outside the store, so importing has to copy the file in.
                string folder = Path.Combine(Path.GetTempPath(), "belmetro-import-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                NewProject(Path.Combine(folder, "源.xz"), Guid.NewGuid().ToString(), "导入工程");
                string current = DataDb.NewFile(false);
                PubInfo.LoadProject(current);
                try
                {
                    using (Dialogs dialogs = new Dialogs())
                    {
                        ImportProjectForm import = new ImportProjectForm { ShowInTaskbar = false };
                        bool rebuilt = false;
                        import.RebuildProjectItem += (s, e) => rebuilt = true;
                        import.Show();
                        // The shell tree is walked from the desktop to the root / and then one
                        // folder name at a time down the temporary path, which assumes a path with
                        // / separators.
                        CShItem item = CShItem.GetDeskTop().GetItems().Cast<CShItem>().First(i => i.Path == "/");
                        foreach (string part in folder.Trim('/').Split('/'))
                            item = item.GetItems().Cast<CShItem>().First(i => i.DisplayName == part);
                        // Expanding the node fills the file list with the folder's one file.
                        Assert.True(Get<ExpTree>(import, "expTree").ExpandANode(item, true));
                        ListView files = Get<ListView>(import, "fileListView");
                        Assert.Equal("源.xz", ((ListViewItem) Assert.Single(files.Items)).Text);
                        // The rename goes through the label-edit handler, and the file on disk
                        // must follow it.
                        Call(import, "FileListView_AfterLabelEdit", files, new LabelEditEventArgs(0, "工程.xz"));
                        Call(import, "ShowBackgroundMenu", new Point(5, 5));
                        Assert.True(File.Exists(Path.Combine(folder, "工程.xz")));

                        files.Items[0].Selected = true;
                        // Importing the selected file copies it into the store as 工程.tbproj, named
                        // after the file rather than the project, and raises a rebuild of the
                        // project list.
                        Get<Button>(import, "browseButton").PerformClick();
                        Assert.Equal(new[] { "導入項目成功！" }, dialogs.Seen);
                        Assert.True(rebuilt);
                        Assert.Equal(current, PubInfo.GetFilePath());
                        Assert.True(File.Exists(Path.Combine(store, "myProjectFile", "工程.tbproj")));
                        import.Close();

                        ExportProjectForm export = new ExportProjectForm { ShowInTaskbar = false };
                        export.Show();
                        // The export form lists the project by the name in its detail row, 导入工程,
                        // not by its file name.
                        Assert.Equal("导入工程", ((ListViewItem) Assert.Single(Get<ListView>(export, "listviewLocal").Items)).Text);
                        export.Close();
                    }
                }
                finally
                {
                    // Removed even if the body fails.
                    Directory.Delete(folder, true);
                }
            });
        }

        /// <summary>A project database at path with two files, content, basic info and its links.</summary>
        static string NewProject(string path, string guid, string name)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            DbHelperSQLite.CreateDatabase(path);
            // ProjectDb is swapped to the new file so the BLL writes below land there, then put
            // back.
            string saved = DbHelperSQLite.ProjectDb;
            DbHelperSQLite.ProjectDb = path;
            DateTime now = DateTime.Today;
            // One or more rows in each table Snapshot reads: the root file shares the project
            // guid, f1 hangs under it with a content blob, and a detail links f1 to basic entry b1
            // at A1.
            new BLL.TX_ProjectDetail().Add(new Model.TX_ProjectDetail { ProjectGuidId = guid, ProjectName = name, CreateDate = now, ModifyDate = now, Comment = "备注" });
            new BLL.TX_ProjectFile().AddList(new List<Model.TX_ProjectFile>
            {
                new Model.TX_ProjectFile { Guid = guid, ProjectId = guid, ParentId = "", Name = name, CreateDate = now, ModifyDate = now },
                new Model.TX_ProjectFile { Guid = "f1", ProjectId = guid, ParentId = guid, Name = "表一", CreateDate = now, ModifyDate = now },
            });
            new BLL.TX_ProjectFileContent().Add(new Model.TX_ProjectFileContent { Guid = "f1", ProjectId = guid, Content = new byte[] { 1, 2, 3, 250 } });
            new BLL.TX_ProjectBasicInfo().Add(new Model.TX_ProjectBasicInfo { Guid = "b1", ProjectFileId = guid, Name = "工程名称", Content = "大桥", CreateDate = now, ModifyDate = now });
            new BLL.TX_ProjectFileDetail().Add(new Model.TX_ProjectFileDetail { ProjectFileGuid = "f1", BasicInfoGuid = "b1", Position = "A1", Index = 2 });
            new BLL.TX_ProjectBasicInfoExtern().AddList(new List<Model.TX_ProjectBasicInfoExtern> { new Model.TX_ProjectBasicInfoExtern { Guid = "e1", Name = "扩展", Content = "值" } });
            DbHelperSQLite.ProjectDb = saved;
            return path;
        }

        /// <summary>The project's tables as text, read through the data layer.</summary>
        class Snapshot
        {
            public readonly string Text;

            public Snapshot(string db)
            {
                string saved = DbHelperSQLite.ProjectDb;
                DbHelperSQLite.ProjectDb = db;
                // Files are ordered by Guid and blobs written as Base64 so equal databases give
                // equal text; the other tables are joined in read order.
                Text = string.Join("|", new BLL.TX_ProjectDetail().GetModelList("").Select(p => p.ProjectGuidId + p.ProjectName + p.Comment))
                    + string.Join("|", new BLL.TX_ProjectFile().GetModelList("").OrderBy(f => f.Guid).Select(f => f.Guid + f.ParentId + f.Name))
                    + string.Join("|", new BLL.TX_ProjectFileContent().GetModelList("").Select(c => c.Guid + Convert.ToBase64String(c.Content)))
                    + string.Join("|", new BLL.TX_ProjectBasicInfo().GetModelList("").Select(b => b.Guid + b.Name + b.Content))
                    + string.Join("|", new BLL.TX_ProjectFileDetail().GetModelList("").Select(d => d.ProjectFileGuid + d.BasicInfoGuid + d.Position + d.Index))
                    + string.Join("|", new BLL.TX_ProjectBasicInfoExtern().GetAllList().Tables[0].Rows.Cast<DataRow>().Select(r => r["Guid"] + "" + r["Name"] + r["Content"]));
                DbHelperSQLite.ProjectDb = saved;
            }
        }

        /// <summary>Runs body on an STA thread with the program folder in a new temporary folder, no project list and no project open.</summary>
        static void Sta(Action<string> body)
        {
            // Exceptions are caught on the worker thread and rethrown here through
            // ExceptionDispatchInfo, keeping the original stack trace and failing the test on its
            // own thread.
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                // The statics the body may change are saved first and put back in finally.
                string startup = FileHelper.startupPath, db = DbHelperSQLite.ProjectDb, user = FileHelper.sysUserName;
                string store = Path.Combine(Path.GetTempPath(), "belmetro-store-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(store);
                FileHelper.startupPath = store;
                CurrentState.SetProjectList(new List<Model.TX_ProjectDetail>());
                CurrentState.SetCurrentProject(null);
                try
                {
                    body(store);
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    // Forms left open are disposed so none outlives the body.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        form.Dispose();
                    FileHelper.startupPath = startup;
                    FileHelper.sysUserName = user;
                    DbHelperSQLite.ProjectDb = db;
                    StationConfig.onLine = false;
                    CurrentState.SetProjectList(new List<Model.TX_ProjectDetail>());
                    CurrentState.SetCurrentProject(null);
                    Directory.Delete(store, true);
                }
            });
            // The WinForms dialogs and the shell tree run on a single-threaded apartment thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        static void Pump(Func<bool> done)
        {
            // Gives up after 60 seconds; DoEvents lets queued messages, the Dialogs timer ticks
            // among them, run between checks.
            DateTime until = DateTime.Now.AddSeconds(60);
            while (!done())
            {
                Assert.True(DateTime.Now < until, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Answers each message box with its first button (OK/Yes) and records its text.</summary>
        sealed class Dialogs : IDisposable
        {
            public readonly List<string> Seen = new List<string>();
            readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

            public Dialogs()
            {
                timer.Tick += (s, e) =>
                {
                    // Only visible message boxes count; the list is copied because clicking one
                    // closes it and changes Application.OpenForms.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                    {
                        // The text comes from the private msgbox_text field when it exists and
                        // isn't null, otherwise from the form's caption.
                        Seen.Add(Convert.ToString(box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(box) ?? box.Text));
                        // Pressing the first button closes the box as a user would.
                        box.Controls.OfType<Button>().First().PerformClick();
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                timer.Dispose();
            }
        }

        /// <summary>The stand-in server (stubs/ProjectService build output) in a temporary folder, its users the system user and 个人用户; the proxy's Url points at it.</summary>
        public sealed class Server : IDisposable
        {
            readonly Process process;
            readonly string dir = Path.Combine(Path.GetTempPath(), "belmetro-server-" + Guid.NewGuid().ToString("N"));

            public Server()
            {
                string src = AppDomain.CurrentDomain.BaseDirectory;
                // Walks up from the test's output folder until the built service is found; at the
                // filesystem root GetDirectoryName returns null and the constructor throws.
                while (!File.Exists(Path.Combine(src, "stubs", "ProjectService", "bin", "ProjectService.exe")))
                    src = Path.GetDirectoryName(src.TrimEnd('/', '\\')) ?? throw new FileNotFoundException("stubs/ProjectService is not built");
                src = Path.Combine(src, "stubs", "ProjectService");
                Directory.CreateDirectory(Path.Combine(dir, "bin"));
                Directory.CreateDirectory(Path.Combine(dir, "App_Data"));
                File.Copy(Path.Combine(src, "Service1.asmx"), Path.Combine(dir, "Service1.asmx"));
                File.Copy(Path.Combine(src, "web.config"), Path.Combine(dir, "web.config"));
                foreach (string f in Directory.GetFiles(Path.Combine(src, "bin")))
                    File.Copy(f, Path.Combine(dir, "bin", Path.GetFileName(f)));
                // The service's users are the system user as it is when the fixture is made, and
                // 个人用户.
                File.WriteAllText(Path.Combine(dir, "App_Data", "users.txt"), User + "\n个人用户\n");
                // Binding to port 0 lets the system pick a free port, which is read and released
                // for the service to take.
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                int port = ((IPEndPoint) free.LocalEndpoint).Port;
                free.Stop();
                // Runs the service under mono with its folder and base URL as arguments.
                process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "bin", "ProjectService.exe") + "\" \"" + dir + "\" http://127.0.0.1:" + port + "/") { UseShellExecute = false });
                string url = "http://127.0.0.1:" + port + "/Service1.asmx";
                // Waits for the WSDL to be served, retrying every 100 ms up to 300 times, about 30
                // seconds, while the process is alive; after that, or once it exits, the
                // WebException escapes and the fixture fails.
                for (int i = 0; ; i++)
                {
                    try
                    {
                        new WebClient().DownloadString(url + "?wsdl");
                        break;
                    }
                    catch (WebException) when (i < 300 && !process.HasExited)
                    {
                        Thread.Sleep(100);
                    }
                }
                ((System.Configuration.ApplicationSettingsBase) typeof(Service1).Assembly.GetType("BELMETRO.UI.Settings").GetProperty("Default").GetValue(null))["BELMETRO_UI_WebReference_Service1"] = url;
            }

            public void Dispose()
            {
                // Killed only if still running, and waited for before the folder it runs from is
                // deleted.
                if (!process.HasExited)
                    process.Kill();
                process.WaitForExit();
                Directory.Delete(dir, true);
            }
        }
    }
}
