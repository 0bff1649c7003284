/*
 * Builds and starts the main MDI window and carries out menu and toolbar commands. The constructor
 * adds extra items to the menus, wires their clicks and creates the key-check timer. Load runs the
 * startup steps, and Shown starts the clock, auto-save and key-check timers so none of them ticks
 * before the window is visible. Most commands do nothing when no work area is active; otherwise
 * they cast the active MDI child to MainWorkAreaFrom and call its matching handler with the main
 * form as sender. The skin commands give all three bars one DotNetBar style.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using BELMETRO.Common;
using BELMETRO.DBUtility;
using BELMETRO.UI.Project;

namespace BELMETRO.UI
{
    /// <summary>
    /// The start of the main window and the commands of the designer items that had no handler.
    /// </summary>
    public partial class MainForm
    {
        public MainForm()
        {
            InitializeComponent();
            // Placed right after the recent-projects item; if that item were not in the menu,
            // IndexOf gives -1 and the template item would go first.
            menuItemFile.SubItems.Insert(menuItemFile.SubItems.IndexOf(menuItemRecentProjects) + 1, itemOpenTemplate);
            menuItemView.SubItems.AddRange(new BaseItem[] { menuItemOnlineMode, menuItemFullScreen, menuItemWeather, menuItemNews });
            menuItemOnlineMode.Click += new EventHandler(newMenuOnlineModel_Click);
            menuItemFullScreen.Click += new EventHandler(全屏fToolStripMenuItem_Click);
            menuItemWeather.Click += new EventHandler(newMenuWeather_Click);
            menuItemNews.Click += new EventHandler(newMenuNews_Click);
            menuItemShowTree.Checked = true;
            // Ticks every 10000 ms, that is every 10 seconds, once MainForm_Shown starts it.
            timerCheckKey = new Timer(components) { Interval = 10000 };
            timerCheckKey.Tick += new EventHandler(timerCheckKey_Tick);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            LoadStartupInfo();
            KeyHelper.OpenSoftKey();
            // First start: GetProjectList makes myProjectFile; the template folder is made here.
            Directory.CreateDirectory(FileHelper.startupPath + "\\template");
            InitProject();
            RestoreMenuBarStatus();
            ChangeBackGroundColor();
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // The timers start here rather than in Load, so the clock, auto-save and key check
            // begin only after the window is shown.
            timerClock.Start();
            timerAutoSave.Start();
            timerCheckKey.Start();
        }

        private void timerClock_Tick(object sender, EventArgs e)
        {
            // A year-first, zero-padded, 24-hour timestamp.
            UpdateTimeItem.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        private void timerAutoSave_Tick(object sender, EventArgs e)
        {
            // Saves only while the auto-save item is checked, which menuItemAutoSave_Click
            // toggles, and a work area is active.
            if (menuItemAutoSave.Checked && ActiveMdiChild != null)
                ((MainWorkAreaFrom)ActiveMdiChild).CheckAndSave();
        }

        private void menuItemAutoSave_Click(object sender, EventArgs e)
        {
            menuItemAutoSave.Checked = !menuItemAutoSave.Checked;
        }

        /// <summary>
        /// 导入工程: copies the project found in a chosen folder (ImportFolderWorker).
        /// </summary>
        private void menuItemImportProject_Click(object sender, EventArgs e)
        {
            ImportFolderWorker worker = new ImportFolderWorker();
            worker.fbD = new FolderBrowserDialog();
            // Cancelling the folder choice returns before any progress window is made.
            if (worker.fbD.ShowDialog() != DialogResult.OK)
                return;
            // The worker gets the main form and the click's arguments before Run.
            worker.form = this;
            worker.e = e;
            progressForm = new ProgressDialog();
            progressForm.Show(this);
            // Any exception from Run is shown as a warning, and the progress window is closed on
            // both paths.
            try
            {
                worker.Run();
            }
            catch (Exception ex)
            {
                TBMessage.Waring(ex.Message);
            }
            // Run closes the progress window only from another thread.
            progressForm.Close();
        }

        /// <summary>
        /// Copies the first project database in folder into target; null when the folder holds none.
        /// </summary>
        private static string G1G2(string folder, string target)
        {
            // Searches only the top level of folder; files that fail ProjectDbIsCorrect are
            // skipped. The target folder is created only when a valid file is found, and an
            // existing copy there is overwritten.
            foreach (string file in Directory.GetFiles(folder, "*.tbproj"))
            {
                if (!DbHelperSQLite.ProjectDbIsCorrect(file))
                    continue;
                Directory.CreateDirectory(target);
                string copy = Path.Combine(target, Path.GetFileName(file));
                File.Copy(file, copy, true);
                return copy;
            }
            return null;
        }

        private void menuItemCheckProject_Click(object sender, EventArgs e)
        {
            // With no current project there is nothing to check.
            BELMETRO.Model.TX_ProjectDetail project = UserInfor.CurrentUserInfor.currentProjectInfor;
            if (project == null)
                return;
            if (DbHelperSQLite.ProjectDbIsCorrect(project.FilePath))
                TBMessage.Show("工程文件正确：" + project.FilePath);
            else
                TBMessage.Waring("工程文件不正确：" + project.FilePath);
        }

        /// <summary>
        /// This and the handlers below forward to the active work area's own handler; with no
        /// active work area they do nothing.
        /// </summary>
        private void menuItemClearFormat_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemClearFormat_Click(this, e);
            }
        }

        private void menuItemMergeCells_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.toolBarButtonMergeCell_Click(this, e);
            }
        }

        private void menuItemInsertSheetAfter_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemSheetAppend_Click(this, e);
            }
        }

        private void menuItemDeleteRowRange_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemRowDelete_Click(this, e);
            }
        }

        private void menuItemDeleteSheet_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemSheetDelete_Click(this, e);
            }
        }

        private void menuItemCalculate_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.toolBarButtonCalculateAll_Click(this, e);
            }
        }

        private void menuItemSummary_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.AutoCollect();
            }
        }

        /// <summary>Save Project and the Save bar button: the work area's own save (its 保存 bar item).</summary>
        private void newMenuSave_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.toolBarButtonSave_Click(this, e);
            }
        }

        private void menuItemRefresh_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.LoadProjectTree();
            }
        }

        private void menuItemLock_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.toolBarButtonReadOnly_Click(this, e);
            }
        }

        private void toolbarConvert_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemExportExcel_Click(this, e);
            }
        }

        private void menuItemShowTree_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                // The tree check mark flips only when a work area is open, so the mark and the
                // tree's visibility change together.
                menuItemShowTree.Checked = !menuItemShowTree.Checked;
                workSpace.ShowProjectTree(menuItemShowTree.Checked);
            }
        }

        private void menuItemDataRestore_Click(object sender, EventArgs e)
        {
            RecoverProjectForm recoverProjectForm = new RecoverProjectForm();
            // Both events are wired before the dialog opens, and using disposes it after it
            // closes.
            recoverProjectForm.closeProject += new ProjectEventHandler(projinfoTool_CloseChildForm);
            recoverProjectForm.resetDropItem += new ProjectEventHandler(projinfoTool_recentProjEvent);
            using (recoverProjectForm) recoverProjectForm.ShowDialog();
        }

        /// <summary>
        /// Empties the backup folder that the backup command (menuItemHisLoad_Click) fills.
        /// </summary>
        private void menuItemDataClear_Click(object sender, EventArgs e)
        {
            // Nothing is deleted unless the user confirms.
            if (TBMessage.Confirmtion("确定要清除备份数据吗？"))
                FileHelper.DeleteTmpFiles(FileHelper.startupPath + @"\AppData\Data\");
        }

        private void menuItemSkinBlue_Click(object sender, EventArgs e)
        {
            ChangeSkin(eDotNetBarStyle.Office2007);
        }

        private void menuItemSkinSilver_Click(object sender, EventArgs e)
        {
            ChangeSkin(eDotNetBarStyle.Office2003);
        }

        private void menuItemSkinBlack_Click(object sender, EventArgs e)
        {
            ChangeSkin(eDotNetBarStyle.VS2005);
        }

        private void menuItemSkinVista_Click(object sender, EventArgs e)
        {
            ChangeSkin(eDotNetBarStyle.Metro);
        }

        private void menuItemSkinWindows7_Click(object sender, EventArgs e)
        {
            ChangeSkin(eDotNetBarStyle.StyleManagerControlled);
        }

        /// <summary>
        /// All three bars get the same style before the background colour is refreshed for it. Blue
        /// maps to Office2007, Silver to Office2003, Black to VS2005, Vista to Metro and Windows 7
        /// to StyleManagerControlled.
        /// </summary>
        private void ChangeSkin(eDotNetBarStyle style)
        {
            barMainMenu.Style = barToolbar.Style = barStatus.Style = style;
            ChangeBackGroundColor();
        }

        private void menuItemForum_Click(object sender, EventArgs e)
        {
            // The forum and register pages are local files in the help folder under the startup
            // path.
            TBMessage.StartTargetFile(helpFolder + "forum.htm");
        }

        private void menuItemRegister_Click(object sender, EventArgs e)
        {
            TBMessage.StartTargetFile(helpFolder + "register.htm");
        }

        /// <summary>
        /// 填报完成: the report commands send the current project.
        /// </summary>
        private void newCompleted_Click(object sender, EventArgs e)
        {
            // The sender and arguments are passed on unchanged.
            SendProjectFile_Cancel(sender, e);
        }

        /// <summary>
        /// 提取编制信息: loads the description info of the active work area.
        /// </summary>
        private void GetWBInfo()
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.buttonItemCommentInfo_Click(this, EventArgs.Empty);
            }
        }

        private void ChangeOnlineState()
        {
            // The status title shows "Online" while StationConfig.onLine is true and "Status"
            // otherwise.
            labelItemStatusTitle.Text = StationConfig.onLine ? "Online" : "Status";
        }

        /// <summary>
        /// The EntryPoint rename leaves the API's own name free for the managed wrapper below.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        private static extern bool SetWorkingSetSize(IntPtr process, int minimumSize, int maximumSize);

        /// <summary>Trims the working set where Windows has the call; false elsewhere.</summary>
        private static bool SetProcessWorkingSetSize(IntPtr process, int minimumSize, int maximumSize)
        {
            // Only a missing library or entry point is turned into false; other exceptions
            // propagate.
            try
            {
                return SetWorkingSetSize(process, minimumSize, maximumSize);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return false;
            }
        }
    }
}
