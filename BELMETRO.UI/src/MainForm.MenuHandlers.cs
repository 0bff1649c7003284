/*
 * Routes main-window menu and toolbar clicks to the active MDI workspace, to dialogs and tool
 * windows, or to help files opened through TBMessage.StartTargetFile. Editing, sheet and
 * project-tree commands cast ActiveMdiChild to MainWorkAreaFrom and call its matching handler, and
 * they do nothing when no child is active. Modal dialogs are centred over the main window through
 * their FrmLeft and FrmTop properties before ShowDialog. The online communication, weather and
 * news windows are modeless, and each is tied to a checked menu item that its close event clears.
 * Close-time archiving copies every project file into AppData\Data as a .tz2 file, and the send
 * command does the same for the current project after saving it and refreshing its stored file
 * contents.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BELMETRO.Model;
using BELMETRO.BLL;
using System.IO;
using BELMETRO.Common;
using BELMETRO.UI.Project;
using DevComponents.DotNetBar;

namespace BELMETRO.UI
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public partial class MainForm : Form
    {
        #region 菜单项单击事件

        /// <summary>
        /// 信息上报
        /// </summary>
        private void newMenuDownload_Click(object sender, EventArgs e)
        {
            // Forwards to newCompleted_Click with the main form as sender, so that handler
            // receives the same sender whichever of the menu items sharing it was clicked.
            newCompleted_Click(this, e);
        }

        private void newMenuSendProject_Click(object sender, EventArgs e)
        {
            // The send menu item runs SendProjectFile_Cancel, which saves the current project and
            // copies it into the station format folder.
            SendProjectFile_Cancel(this, e);
        }

        /// <summary>
        /// 挡墙上报
        /// </summary>
        private void newMenuRetainingWall_Click(object sender, EventArgs e)
        {
            // Shares newCompleted_Click with the download, upload-all and auto-upload items, so
            // these four entries behave identically here.
            newCompleted_Click(this, e);
        }

        /// <summary>
        /// 后台账户管理
        /// </summary>
        private void newMenuLoginMangaer_Click(object sender, EventArgs e)
        {
            LoginConfig frmAppConfig = new LoginConfig();
            int FrmHeight = 0;
            // Centres the dialog vertically when it fits: with Top=100, Height=800 and a dialog
            // Height of 300, FrmHeight is 100 + (800-300)/2 = 350. A dialog as tall as or taller
            // than the main window is aligned with the main window's top edge instead.
            if (frmAppConfig.Height < this.Height)
            {
                FrmHeight = this.Top + (this.Height - frmAppConfig.Height) / 2;
            }
            else
            {
                FrmHeight = this.Top;
            }

            int FrmWidth = 0;
            // Same rule horizontally: Left=50, Width=1000 and a dialog Width of 400 give 50 + 300
            // = 350, and a wider dialog starts at Left.
            if (frmAppConfig.Width < this.Width)
            {
                FrmWidth = this.Left + (this.Width - frmAppConfig.Width) / 2;
            }
            else
            {
                FrmWidth = this.Left;
            }
            // The computed point is set before ShowDialog, so the dialog already has it when it is
            // first shown.
            frmAppConfig.FrmLeft = FrmWidth;
            frmAppConfig.FrmTop = FrmHeight;

            // A form shown with ShowDialog is not disposed when it closes, so the using block
            // disposes it once the dialog returns.
            using (frmAppConfig) frmAppConfig.ShowDialog();
        }

        private void newMenuUploadAll_Click(object sender, EventArgs e)
        {
            newCompleted_Click(this, e);
        }

        /// <summary>
        /// 打印
        /// </summary>
        private void newMenuPrint_Click(object sender, EventArgs e)
        {
            // Printing requires a registered station, and unregistered users get the permission
            // warning. When registered, printing runs only if there is an active workspace whose
            // edit cell is active. Otherwise the click does nothing and shows no message.
            if (StationConfig.IsRegistered())
            {
                if (ActiveMdiChild != null)
                {
                    // The cast assumes every MDI child is a MainWorkAreaFrom; a child of any other
                    // type would throw InvalidCastException here.
                    MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                    if (workSpace.IsEditCellActive())
                    {
                        workSpace.toolBarButtonPrint_Click(this, e);
                    }
                }
            }
            else
            {
                TBMessage.Waring("当前用户无此权限，请联系系统管理员！");
            }
        }

        /// <summary>
        /// 打印预览
        /// </summary>
        private void newMenuPrintPreview_Click(object sender, EventArgs e)
        {
            // Same gates as newMenuPrint_Click: registration first, then an active workspace with
            // an active edit cell.
            if (StationConfig.IsRegistered())
            {
                if (ActiveMdiChild != null)
                {
                    MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                    if (workSpace.IsEditCellActive())
                    {
                        // Only the target differs from printing: the workspace's print-preview
                        // toolbar handler.
                        workSpace.toolBarButtonPrintPreview_Click(this, e);
                    }
                }
            }
            else
            {
                TBMessage.Waring("当前用户无此权限，请联系系统管理员！");
            }
        }

        /// <summary>
        /// Previews the current sheet directly through the workspace's cell control, without the
        /// registration check the menu handlers perform.
        /// </summary>
        private void PrintPreviewSheet()
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                if (workSpace.IsEditCellActive())
                {
                    // Print settings are initialised from StationConfig first, so PrintPara and
                    // PrintPreview operate on them.
                    StationConfig.InitPrintSetting();
                    workSpace.axCell2.PrintPara(1, 1, 0, 1);
                    // The sheet previewed is whatever GetCurSheet returns at this moment.
                    workSpace.axCell2.PrintPreview(1, workSpace.axCell2.GetCurSheet());
                }
            }
        }

        public int GetRGBFromColor(Color color)
        {
            byte r = color.R;
            byte g = color.G;
            byte b = color.B;
            // Packs the colour as 0x00BBGGRR, red in the lowest byte and blue in the third, with
            // the alpha channel dropped. For R=0x12, G=0x34, B=0x56 the result is 0x563412. Pure
            // blue (0,0,255) gives 0xFF0000 = 16711680.
            return (r & 0xFF) | ((g & 0xFF) << 8) | ((b & 0xFF) << 16);
        }

        /// <summary>
        /// 添加工程文件
        /// </summary>
        private void menuItemAddProjectFile_Click(object sender, EventArgs e)
        {
            // With no active workspace the click is ignored; newMenuAddProject_Click forwards to
            // the same workspace handler.
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemAddProjectFile_Click(this, e);
            }

        }

        /// <summary>
        /// 自动填报
        /// </summary>
        private void newMenuAutoUpload_Click(object sender, EventArgs e)
        {
            newCompleted_Click(this, e);
        }

        /// <summary>
        /// 关于
        /// </summary>
        private void newMenuAbout_Click(object sender, EventArgs e)
        {
            // Centred the same way as the account dialog, with the position passed through FrmLeft
            // and FrmTop.
            AboutForm frmAbout = new AboutForm();
            int FrmHeight = 0;
            if (frmAbout.Height < this.Height)
            {
                FrmHeight = this.Top + (this.Height - frmAbout.Height) / 2;
            }
            else
            {
                FrmHeight = this.Top;
            }

            int FrmWidth = 0;
            if (frmAbout.Width < this.Width)
            {
                FrmWidth = this.Left + (this.Width - frmAbout.Width) / 2;
            }
            else
            {
                FrmWidth = this.Left;
            }
            frmAbout.FrmLeft = FrmWidth;
            frmAbout.FrmTop = FrmHeight;
            // Disposed after the modal dialog returns, so each click builds a fresh AboutForm.
            using (frmAbout) frmAbout.ShowDialog();
        }

        /// <summary>
        /// 用户手册
        /// </summary>
        private void menuItemUserManul_Click(object sender, EventArgs e)
        {
            // The manual path is used exactly as stored in StationConfig.StationUp and is not
            // prefixed with helpFolder, unlike the site-table management and naming entries
            // further down.
            string Url = StationConfig.StationUp.UserManualFilePath;

            TBMessage.StartTargetFile(Url);
        }

        /// <summary>
        /// 站点代码表1：WB
        /// </summary>
        private void menuItemWBConfig_Click(object sender, EventArgs e)
        {
            // Like the user manual, this path is taken as stored, with no helpFolder prefix.
            string Url = StationConfig.StationUp.StationUpConfigFilePath;
            TBMessage.StartTargetFile(Url);
        }

        /// <summary>
        /// 站点代码表2：DXWB
        /// </summary>
        private void menuItemWBConfigDetail_Click(object sender, EventArgs e)
        {
            // Also taken as stored, with no helpFolder prefix.
            string Url = StationConfig.StationUp.StationUpConfigDetailFilePath;
            TBMessage.StartTargetFile(Url);
        }

        private void menuItemReadme_Click(object sender, EventArgs e)
        {
            TBMessage.StartTargetFile("readme.txt");
        }

        private void menuItemUpdateLog_Click(object sender, EventArgs e)
        {
            TBMessage.StartTargetFile("update.txt");
        }

        /// <summary>
        /// 站点表管理：WB
        /// </summary>
        private void menuItemWBManage_Click(object sender, EventArgs e)
        {
            // Paths read from StationUp are prefixed with helpFolder. readme.txt, update.txt, faq.htm,
            // contact.htm and tools.htm are passed as bare names.
            TBMessage.StartTargetFile(helpFolder + StationConfig.StationUp.StationUpManageFilePath);
        }

        /// <summary>
        /// 站点表管理：DXWB
        /// </summary>
        private void menuItemDownloadTemplateFile_Click(object sender, EventArgs e)
        {
            // helpFolder and the stored name are joined by plain concatenation, so a separator
            // must sit at the end of helpFolder or the start of the stored path. For example,
            // "C:\App\help\" + "dxwb.htm" works, but without the trailing backslash the two names
            // run together.
            TBMessage.StartTargetFile(helpFolder + StationConfig.StationUp.StationUpFileTableDetailMan);
        }

        /// <summary>
        /// 站点文件命名
        /// </summary>
        private void newMenuWBRule_Click(object sender, EventArgs e)
        {
            // Same concatenation rule as the entry above, applied to the file-naming help page.
            TBMessage.StartTargetFile(helpFolder + StationConfig.StationUp.StationUpFileName);
        }

        /// <summary>
        /// 上传地址修改方法
        /// </summary>
        private void newMenuWBUpLoadConfig_Click(object sender, EventArgs e)
        {
            // Same helpFolder concatenation, for the upload-address help page.
            TBMessage.StartTargetFile(helpFolder + StationConfig.StationUp.StationUpURLFilePath);
        }

        private void newMenuHelpFile_Click(object sender, EventArgs e)
        {
            // The general help page has a fixed name inside helpFolder rather than one read from
            // StationUp.
            TBMessage.StartTargetFile(helpFolder + "help.htm");
        }

        private void newMenuWBManage_Click(object sender, EventArgs e)
        {
            // Menu and toolbar entries share one implementation, so changing the path logic in
            // menuItemWBManage_Click changes both.
            menuItemWBManage_Click(sender, e);
        }

        private void newMenuDownloadTemplateFile_Click(object sender, EventArgs e)
        {
            menuItemDownloadTemplateFile_Click(sender, e);
        }

        private void menuItemWBRule_Click(object sender, EventArgs e)
        {
            // Here the direction is reversed: the menuItem handler forwards to the newMenu
            // handler.
            newMenuWBRule_Click(sender, e);
        }

        private void menuItemWBUpLoadConfig_Click(object sender, EventArgs e)
        {
            newMenuWBUpLoadConfig_Click(sender, e);
        }

        private void menuItemHelpFile_Click(object sender, EventArgs e)
        {
            newMenuHelpFile_Click(sender, e);
        }

        private void newMenuUpdateLog_Click(object sender, EventArgs e)
        {
            // Passes the main form as sender. menuItemUpdateLog_Click ignores its sender, so this
            // has no effect on the result.
            menuItemUpdateLog_Click(this, e);
        }

        private void menuItemOnlineModel_Click(object sender, EventArgs e)
        {
            // Toggling online mode from either menu goes through newMenuOnlineModel_Click, which
            // keeps the single check state in menuItemOnlineMode.
            newMenuOnlineModel_Click(sender, e);
        }

        private void newMenuUserManul_Click(object sender, EventArgs e)
        {
            menuItemUserManul_Click(sender, e);
        }

        private void menuItemFAQ_Click(object sender, EventArgs e)
        {
            TBMessage.StartTargetFile("faq.htm");
        }

        private void newMenuWBConfig_Click(object sender, EventArgs e)
        {
            menuItemWBConfig_Click(sender, e);
        }

        private void menuItemAbout_Click(object sender, EventArgs e)
        {
            newMenuAbout_Click(sender, e);
        }

        private void menuItemContact_Click(object sender, EventArgs e)
        {
            TBMessage.StartTargetFile("contact.htm");
        }

        /// <summary>
        /// 在线报送模式
        /// </summary>
        private void newMenuOnlineModel_Click(object sender, EventArgs e)
        {
            // With no active workspace nothing changes, including menuItemOnlineMode.Checked and
            // StationConfig.onLine.
            if (ActiveMdiChild != null)
            {
                // The cast happens before the toggle, so a non-workspace child would throw before
                // any state changes.
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;

                // menuItemOnlineMode.Checked and StationConfig.onLine are always set together, so the check state
                // is the source of truth for the next toggle.
                if (!menuItemOnlineMode.Checked)
                {
                    // Entering online mode opens the workspace's download form before the flags
                    // are set. Web navigation is registered last, after StationConfig.onLine is
                    // already true.
                    workSpace.OpenDownloadForm();
                    menuItemOnlineMode.Checked = true;
                    StationConfig.onLine = true;
                    workSpace.ResgisteWebNavigae();
                }
                else
                {
                    // Leaving reverses the order: the download form closes first, then both flags
                    // are cleared, and then web navigation is removed.
                    workSpace.CloseDownloadForm();
                    menuItemOnlineMode.Checked = false;
                    StationConfig.onLine = false;
                    workSpace.RemovedWebNavigae();
                }
                // Called in both directions, and only after menuItemOnlineMode.Checked and
                // StationConfig.onLine have both changed.
                ChangeOnlineState();
            }
        }

        /// <summary>
        /// 在线报送通信
        /// </summary>
        private void newMenuOnlineCommunication_Click(object sender, EventArgs e)
        {
            // The check state records whether the communication window is meant to be open.
            if (menuItemOnlineCommunication.Checked)
            {
                // The null test covers the case where the window was never created.
                if (onlineCommForm != null)
                    onlineCommForm.Close();
                // Cleared here directly and also by CloseOnlineForm_fun when the window reports
                // its own closing.
                menuItemOnlineCommunication.Checked = false;
            }
            else
            {
                // A live window is kept as it is, without another Show call. A new one is built
                // only when the field is null or the old form was disposed.
                if (onlineCommForm == null || onlineCommForm.IsDisposed)
                    Show_frmOnlineCommComm();

                menuItemOnlineCommunication.Checked = true;
            }
        }
        /// <summary>
        /// 显示"在线报送通信"界面
        /// </summary>
        private void Show_frmOnlineCommComm()
        {
            // Each call replaces the field with a new window, so onlineCommForm always refers to
            // the most recently created one.
            onlineCommForm = new OnlineCommForm();
            // The close event is wired before Show, so the window can clear the menu check from
            // its first moment on screen.
            onlineCommForm.CloseOnlineForm += new ProjectEventHandler(CloseOnlineForm_fun);
            onlineCommForm.Show();

            // Owner is assigned after Show. An owned form stays in front of the main window and is
            // minimized and closed with it.
            onlineCommForm.Owner = this;
        }
        private void CloseOnlineForm_fun(object sender, EventArgs e)
        {
            // Keeps the check state in step when the window closes itself, so the next click opens
            // a window instead of trying to close one.
            menuItemOnlineCommunication.Checked = false;
        }

        private void menuItemDownloadTools_Click(object sender, EventArgs e)
        {
            TBMessage.StartTargetFile("tools.htm");
        }

        /// <summary>
        /// 示例下载
        /// </summary>
        private void menuItemProDownLoad_Click(object sender, EventArgs e)
        {
            // The sample project path follows the same helpFolder concatenation rule as the help
            // pages.
            TBMessage.StartTargetFile(helpFolder + StationConfig.StationUp.SampleProjectFilePath);
        }

        /// <summary>
        /// 历史导入
        /// </summary>
        private void menuItemHisLoad_Click(object sender, EventArgs e)
        {
            // Runs the close-time archiving without closing the window. The event args are null
            // here, so MainForm_FormClosed receives a null e from this path.
            MainForm_FormClosed(this, null);
        }

        /// <summary>
        /// Archives every project when the main window closes. The open project is closed first so that the
        /// open project is closed before its file is copied. The upload folder under AppData\Data
        /// is then deleted with all its contents, and each project file is copied to AppData\Data
        /// as "&lt;ProjectName&gt;.tz2". With startupPath "C:\App" and a project named "A", the
        /// copy goes to "C:\App\AppData\Data\A.tz2". Existing copies are overwritten, so two
        /// projects with the same name leave only the copy written last.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The open project is closed through projinfoTool_CloseChildForm before any copying.
            // When this runs from menuItemHisLoad_Click, e is null and is passed on unchanged.
            projinfoTool_CloseChildForm(this, e);

            List<Model.TX_ProjectDetail> lstProject;

            // paramPath ends with a backslash, so uploadPath and project file names are appended
            // directly. With startupPath "C:\App" and UploadFilePath "Upload", the deleted folder
            // is "C:\App\AppData\Data\Upload".
            string paramPath = FileHelper.startupPath + @"\AppData\Data\";
            string uploadPath = StationConfig.StationUp.UploadFilePath;

            // Directory.Delete with true removes the folder with all subfolders and files. The
            // folder lies under paramPath, so it can exist only when paramPath does.
            if (System.IO.Directory.Exists(paramPath + uploadPath))
            {
                System.IO.Directory.Delete(paramPath + uploadPath, true);
            }

            // Both branches copy every project from GetTreeProject. The first branch creates the
            // Data folder first, and CreateDirectory also creates any missing parent folders.
            if (!System.IO.Directory.Exists(paramPath))
            {
                System.IO.Directory.CreateDirectory(paramPath);
                // An empty project list leaves the newly created folder empty.
                lstProject = StationConfig.GetTreeProject();
                foreach (Model.TX_ProjectDetail pro in lstProject)
                {
                    // File.Copy throws when the source file is missing or the target cannot be
                    // written. Nothing here catches that, so the exception leaves the loop and
                    // later projects are not copied.
                    InsertFileInto(pro, paramPath);
                }
                lstProject = null;
            }
            else
            {
                lstProject = StationConfig.GetTreeProject();

                foreach (Model.TX_ProjectDetail pro in lstProject)
                {
                    InsertFileInto(pro, paramPath);
                }

            }
        }

        /// <summary>
        /// 插入文件入库
        /// </summary>
        private void insertFileInto(Model.TX_ProjectDetail pro, string paramPath)
        {
            // Selects this project's file records that have IsWord=0. The filter is a text
            // condition with the project GUID inside single quotes.
            List<Model.TX_ProjectFile> lstFile = projectFileBll.GetModelList("ProjectId='" + pro.ProjectGuidId + "' AND IsWord=0");

            Model.TX_ProjectFileContent model;
            foreach (Model.TX_ProjectFile fl in lstFile)
            {
                // The stored content record for each file is looked up by the file Guid together
                // with its project id.
                model = projectFileContentBll.GetModel(fl.Guid, fl.ProjectId);
                // Only files still present on disk refresh their stored content. For a missing
                // file, the record keeps its earlier content and no update is written.
                if (System.IO.File.Exists(fl.FilePath))
                {
                    // The whole file is read through FileHelper.GetFileStream and replaces Content
                    // before Update saves the record.
                    model.Content = FileHelper.GetFileStream(fl.FilePath);
                    projectFileContentBll.Update(model);
                }
            }

            // After the contents are refreshed, the project file is copied as "<ProjectName>.tz2"
            // over any existing copy, the same naming InsertFileInto uses.
            System.IO.File.Copy(pro.FilePath, paramPath + pro.ProjectName + ".tz2", true);
        }

        /// <summary>
        /// Copy-only variant used at close time. Unlike insertFileInto, it leaves the stored file
        /// contents untouched.
        /// </summary>
        private void InsertFileInto(Model.TX_ProjectDetail pro, string paramPath)
        {
            System.IO.File.Copy(pro.FilePath, paramPath + pro.ProjectName + ".tz2", true);
        }

        /// <summary>
        /// 关于我们
        /// </summary>
        private void menuItemAboutUs_Click(object sender, EventArgs e)
        {
            // A fixed page name inside helpFolder.
            TBMessage.StartTargetFile(helpFolder + "11-关于我们.htm");
        }

        /// <summary>
        /// 查找
        /// </summary>
        private void newMenuFind_Click(object sender, EventArgs e)
        {
            // The file index is rebuilt first (the work area's 刷新数据库列表), so the files are found as they are now.
            if (ActiveMdiChild != null)
                ((MainWorkAreaFrom)ActiveMdiChild).RefreshDatabaseList();
            FindForm frmFind = new FindForm();
            // Subscribed before ShowDialog, so results raised while the dialog is open reach
            // FindForm_findResult.
            frmFind.findResult += new FindResultHandler(FindForm_findResult);
            using (frmFind) frmFind.ShowDialog();
        }

        private void FindForm_findResult(FindResultEvenArgs e)
        {

            // Results go to whichever workspace is active when the event fires. With none active,
            // they are dropped.
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.InitialFindList(e.ProjectList, e.TemplateList);
            }
        }

        private void MenuItemSystemConfig_Click(object sender, EventArgs e)
        {
            // Centred over the main window with the same fit-or-align rule as the other dialogs.
            AppConfigForm frmAppConfig = new AppConfigForm();
            int FrmHeight = 0;
            if (frmAppConfig.Height < this.Height)
            {
                FrmHeight = this.Top + (this.Height - frmAppConfig.Height) / 2;
            }
            else
            {
                FrmHeight = this.Top;
            }

            int FrmWidth = 0;
            if (frmAppConfig.Width < this.Width)
            {
                FrmWidth = this.Left + (this.Width - frmAppConfig.Width) / 2;
            }
            else
            {
                FrmWidth = this.Left;
            }
            frmAppConfig.FrmLeft = FrmWidth;
            frmAppConfig.FrmTop = FrmHeight;
            using (frmAppConfig) frmAppConfig.ShowDialog();
        }

        #region 文件.发送、撤销发送 菜单--SendProjectFile_Cancel

        private void SendProjectFile_Cancel(object sender, EventArgs e)
        {
            // With no current project the command returns silently, without saving or a message.
            Model.TX_ProjectDetail model = StationConfig.GetCurrentProject();
            if (model == null)
                return;

            // The project is saved before copying, so the .tz2 copy holds the latest edits.
            StationConfig.SaveProject(model.FilePath);
            // The target is startupPath + StationFormatFilePath by plain concatenation, and
            // insertFileInto appends the file name directly. With "C:\App" and "\Format\", the
            // copy lands at "C:\App\Format\A.tz2" for project A, so the stored path needs both its
            // leading and trailing separators.
            if (!System.IO.Directory.Exists(FileHelper.startupPath + StationConfig.StationUp.StationFormatFilePath))
            {
                System.IO.Directory.CreateDirectory(FileHelper.startupPath + StationConfig.StationUp.StationFormatFilePath);
            }

            // Uses insertFileInto, which first writes the current on-disk contents of the
            // project's non-Word files into their stored records and then copies the project file.
            insertFileInto(model, FileHelper.startupPath + StationConfig.StationUp.StationFormatFilePath);
            // The message shows the folder, not the copied file name.
            TBMessage.Show("成功保存至<" + FileHelper.startupPath + StationConfig.StationUp.StationFormatFilePath + ">");
        }
        #endregion

        private void newMenuUndo_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                // Undo and redo act on the workspace through its toolbar handlers, so menu and
                // toolbar share one code path.
                workSpace.toolBarButtonUndo_Click(this, e);
            }
        }

        private void newMenuRedo_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.toolBarButtonRedo_Click(this, e);
            }
        }

        private void newMenuCopy_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.toolBarButtonCopy_Click(this, e);
            }
        }

        private void newMenuCut_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                // Targets the workspace's menuItemCut_Click. newMenuCut_Click_1 below targets a
                // different handler.
                workSpace.menuItemCut_Click(this, e);
            }
        }

        private void newMenuPaste_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemPaste_Click(this, e);
            }
        }

        private void newMenuSelectPaste_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemSelectPaste_Click(this, e);
            }
        }

        private void newMenuFormulaInput_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemFormulaInput_Click(this, e);
            }
        }

        private void newMenuClearText_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemClearText_Click(this, e);
            }
        }

        private void newMenuClearAll_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemClearAll_Click(this, e);
            }
        }

        private void newMenuFormatCell_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemFormatCell_Click(this, e);
            }
        }

        private void newMenuSheetSize_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                // Sheet size reuses the workspace's toolbar handler rather than a menu handler.
                workSpace.toolBarButtonSheetSize_Click(this, e);
            }
        }

        private void newMenuPageSet_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemPageSet_Click(this, e);
            }
        }

        private void newMenuHyperLink_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.toolBarButtonHyperLink_Click(this, e);
            }
        }

        private void newMenuInsertRow_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.toolBarButtonInsertRow_Click(this, e);
            }
        }

        private void newMenuDeleteRow_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.toolBarButtonDeleteRow_Click(this, e);
            }
        }

        private void newMenuAppendRow_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.toolBarButtonAppendRow_Click(this, e);
            }
        }

        private void newMenuRowHeight_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemRowHeight_Click(this, e);
            }
        }

        private void newMenuRowBestHeight_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemRowBestHeight_Click(this, e);
            }
        }

        private void newMenuInsertCol_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.toolBarButtonInsertCol_Click(this, e);
            }
        }

        private void newMenuDelCol_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                // The delete-column menu forwards to toolBarButtonDeleteCol_Click.
                workSpace.toolBarButtonDeleteCol_Click(this, e);
            }
        }

        private void newMenuAddCol_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                // The add-column menu forwards to toolBarButtonAppendCol_Click.
                workSpace.toolBarButtonAppendCol_Click(this, e);
            }
        }

        private void newMenuColWidth_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemColWidth_Click(this, e);
            }
        }

        private void newMenuColBestWidth_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemColBestWidth_Click(this, e);
            }
        }

        private void newMenuSaveSheet_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemSaveSheet_Click(this, e);
            }
        }

        private void newMenuAddProject_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                // Same target as menuItemAddProjectFile_Click, so both menu entries add a project
                // file the same way.
                workSpace.menuItemAddProjectFile_Click(this, e);
            }
        }


        private void newMenuBlank_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.newMenuItemBlank_Click(this, e);
            }
        }

        private void newMenuAddSibling_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.AddSiblingProject_Click(this, e);
            }
        }

        private void newMenuAddSubclass_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.AddSubClassProject_Click(this, e);
            }
        }

        private void newMenuCopyFile_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemCopyFile_Click(this, e);
            }
        }

        private void newMenuCut_Click_1(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                // Grouped with the copy-file, rename and delete-project commands. It targets
                // menuItemCut_Click_1, not the menuItemCut_Click that newMenuCut_Click uses.
                workSpace.menuItemCut_Click_1(this, e);
            }
        }

        private void newMenuPaste_Click_1(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                // Likewise targets menuItemPaste_Click_1, separate from menuItemPaste_Click.
                workSpace.menuItemPaste_Click_1(this, e);
            }
        }

        private void newMenuRename_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemRename_Click(this, e);
            }
        }

        private void newMenuDelete_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                // The delete menu forwards to menuItemDeleteProject_Click.
                workSpace.menuItemDeleteProject_Click(this, e);
            }
        }

        private void newMenuUp_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemUp_Click(this, e);
            }
        }

        private void newMenuDown_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemDown_Click(this, e);
            }
        }

        private void newMenuImportDir_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemImportDir_Click(this, e);
            }
        }

        private void newMenuExportDir_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemExportDir_Click(this, e);
            }
        }

        private void newMenuBatchprint_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemBatchprint_Click(this, e);
            }
        }

        private void newMenuBasicSet_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemBasicSet_Click(this, e);
            }
        }

        private void newMenuProperty_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemProperty_Click(this, e);
            }
        }

        // 处理开始时工作 
        void da_ReportProcessInfo(string reportInfo, int progress)
        {
            // Invoke is synchronous, so a worker thread blocks until the UI thread has applied the
            // update. When re-entered on the UI thread, InvokeRequired is false and the else
            // branch runs.
            if (InvokeRequired)
                Invoke(new ReportProcessInfo(da_ReportProcessInfo), new object[] { reportInfo, progress });
            else
            {
                this.progressBarItemStatus.Visible = true;
                this.labelItemProgressText.Visible = true;
                // progress is assigned unchanged, with no clamping to the bar's range here.
                this.progressBarItemStatus.Value = progress;
                this.labelItemProgressText.Text = reportInfo;
            }

        }

        // 开始响应报告函数 
        void da_DoneAfterCompleted(string reportInfo)
        {
            // Same marshalling as da_ReportProcessInfo: the call re-enters itself on the UI
            // thread.
            if (InvokeRequired)
                Invoke(new DoneAfterCompleted(da_DoneAfterCompleted), new object[] { reportInfo });
            else
            {
                // The value is reset to 0 so the next run starts from an empty bar. The text is
                // assigned even though the label is hidden right after.
                this.progressBarItemStatus.Value = 0;
                this.labelItemProgressText.Text = reportInfo;
                this.progressBarItemStatus.Visible = false;
                this.labelItemProgressText.Visible = false;
            }

        }

        private void autoFillToolBarButton_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                // The selected cell is captured once, when the dialog is built.
                AutoFillForm fill = new AutoFillForm(workSpace.GetSelectCell());
                // Wired before ShowDialog, so fill requests raised from the dialog reach
                // autoFillForm_AutoFillCell.
                fill.AutoFillCell += new RandomCellEventHandler(autoFillForm_AutoFillCell);
                using (fill) fill.ShowDialog();
            }
        }

        public void autoFillForm_AutoFillCell(object sender, RandomCellEventArgs e)
        {
            // ActiveMdiChild is read again when the event fires. With no active workspace, the
            // request is dropped.
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.AutoFillCell(sender, e);
            }
        }

        private void importOtherFile_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;

                workSpace.menuItemImportOtherFile_Click(this, e);
            }
        }

        private void clearFormulaMenu_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;

                workSpace.menuItemClearFormula_Click(this, e);
            }
        }

        private void newMenuClond_Click(object sender, EventArgs e)
        {
            // Centred with the same fit-or-align rule before the position is handed over through
            // FrmLeft and FrmTop.
            ClondForm frmClond = new ClondForm();
            int FrmHeight = 0;
            if (frmClond.Height < this.Height)
            {
                FrmHeight = this.Top + (this.Height - frmClond.Height) / 2;
            }
            else
            {
                FrmHeight = this.Top;
            }

            int FrmWidth = 0;
            if (frmClond.Width < this.Width)
            {
                FrmWidth = this.Left + (this.Width - frmClond.Width) / 2;
            }
            else
            {
                FrmWidth = this.Left;
            }
            frmClond.FrmLeft = FrmWidth;
            frmClond.FrmTop = FrmHeight;
            // All three events are wired before ShowDialog. Opening a project goes to
            // mpf_openProject, closing to projinfoTool_CloseChildForm, and resetting the drop-down
            // to projinfoTool_recentProjEvent.
            frmClond.openProject += new ProjectEventHandler(mpf_openProject);
            frmClond.closeProject += new ProjectEventHandler(projinfoTool_CloseChildForm);
            frmClond.resetDropItem += new ProjectEventHandler(projinfoTool_recentProjEvent);
            using (frmClond) frmClond.ShowDialog();
        }

        /// <summary>
        /// 天气
        /// </summary>
        private void newMenuWeather_Click(object sender, EventArgs e)
        {
            // Same toggle pattern as online communication. The check state of menuItemWeather tracks whether
            // the window is meant to be open.
            if (menuItemWeather.Checked)
            {
                // The null test covers the case where the window was never created.
                if (weatherForm != null)
                    weatherForm.Close();
                menuItemWeather.Checked = false;
            }
            else
            {
                // A disposed or missing window is rebuilt. When permission is denied, the field
                // keeps its previous value.
                if (weatherForm == null || weatherForm.IsDisposed)
                    Show_frmWeather();
                // Unlike the communication and news toggles, Show is called here for an existing
                // live window as well as a new one.
                if (weatherForm != null)
                    weatherForm.Show();
                // Set to true on this path whether or not Show_frmWeather created a window.
                menuItemWeather.Checked = true;
            }
        }

        /// <summary>
        /// Creates and positions the window but does not show it. newMenuWeather_Click calls Show
        /// afterwards. Without permission from StationConfig.allowShowWeather, weatherForm is not replaced
        /// and a warning is shown.
        /// </summary>
        private void Show_frmWeather()
        {
            // Permission is checked each time a new weather window would be built.
            if (StationConfig.allowShowWeather())
            {
                weatherForm = new WeatherForm();
                int FrmHeight = 0;
                if (weatherForm.Height < this.Height)
                {
                    // Same centring rule as the dialogs: (Height - form height) / 2 below Top when
                    // the form fits.
                    FrmHeight = this.Top + (this.Height - weatherForm.Height) / 2;
                }
                else
                {
                    FrmHeight = this.Top;
                }

                int FrmWidth = 0;
                if (weatherForm.Width < this.Width)
                {
                    FrmWidth = this.Left + (this.Width - weatherForm.Width) / 2;
                }
                else
                {
                    FrmWidth = this.Left;
                }
                weatherForm.FrmLeft = FrmWidth;
                weatherForm.FrmTop = FrmHeight;
                // Owner is set before the window is first shown, whereas the communication and
                // news windows set it after Show.
                weatherForm.Owner = this;
                // Wired so the window's own closing clears menuItemWeather.Checked through
                // CloseWeatherForm_fun.
                weatherForm.CloseForm += new ProjectEventHandler(CloseWeatherForm_fun);
            }
            else
            {
                TBMessage.Waring("当前用户无此权限，请联系系统管理员！");
            }
        }

        private void CloseWeatherForm_fun(object sender, EventArgs e)
        {
            // Keeps the check state in step when the weather window closes itself.
            menuItemWeather.Checked = false;
        }

        private void menuItemWeather_Click(object sender, EventArgs e)
        {
            // Passes the main form as sender. newMenuWeather_Click does not read it.
            newMenuWeather_Click(this, e);
        }

        private void timerCheckKey_Tick(object sender, EventArgs e)
        {
            // Exits only when the station is registered and KeyHelper.IsOpen returns false. An
            // unregistered station is never closed by this timer. Application.Exit closes all open
            // forms of the application.
            if (StationConfig.IsRegistered() && !KeyHelper.IsOpen())
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// 资讯
        /// </summary>
        private void newMenuNews_Click(object sender, EventArgs e)
        {
            // Same toggle pattern. The check state of menuItemNews is cleared again by CloseNewsForm_fun
            // when the window closes itself.
            if (menuItemNews.Checked)
            {
                if (newsForm != null)
                    newsForm.Close();
                menuItemNews.Checked = false;
            }
            else
            {
                // A live window is kept as it is, without another Show. A new one is built only
                // when the field is null or disposed.
                if (newsForm == null || newsForm.IsDisposed)
                    Show_frmNews();

                menuItemNews.Checked = true;
            }
        }

        private void Show_frmNews()
        {
            // Each call replaces newsForm with a new MiniFrm, centred like the dialogs.
            newsForm = new MiniFrm();
            int FrmHeight = 0;
            if (newsForm.Height < this.Height)
            {
                FrmHeight = this.Top + (this.Height - newsForm.Height) / 2;
            }
            else
            {
                FrmHeight = this.Top;
            }

            int FrmWidth = 0;
            if (newsForm.Width < this.Width)
            {
                FrmWidth = this.Left + (this.Width - newsForm.Width) / 2;
            }
            else
            {
                FrmWidth = this.Left;
            }
            newsForm.FrmLeft = FrmWidth;
            newsForm.FrmTop = FrmHeight;
            // Wired before Show, so CloseNewsForm_fun can clear the menu check as soon as the
            // window is visible.
            newsForm.CloseNewsForm += new ProjectEventHandler(CloseNewsForm_fun);
            newsForm.Show();
            // Owner is set after Show, as for the communication window.
            newsForm.Owner = this;
        }

        private void CloseNewsForm_fun(object sender, EventArgs e)
        {
            menuItemNews.Checked = false;
        }

        private void handleCAD(object sender, EventArgs e)
        {
            // Builds the CAD help path from startupPath with "//help//" and the stored CAD file
            // name, rather than from helpFolder.
            TBMessage.StartTargetFile(FileHelper.startupPath + "//help//" + StationConfig.StationUp.StationUpCADFilePath);
        }

        private void imageCellMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;

                // Inserting a CAD image is handled entirely by the workspace's own handler.
                workSpace.toolStripMenuItemInsertCAD_Click(this, e);
            }
        }

        private void screenCutMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;

                // The screenshot command is forwarded to the workspace, and nothing happens
                // without an active workspace.
                workSpace.toolStripMenuItemShotPicture_Click(this, e);
            }
        }

        private void bpbutton_Click(object sender, EventArgs e)
        {
            // A popup with no sub-items is never shown. The screen position is built from the
            // window's Left and Top plus control offsets: below the barToolbar and barMainMenu heights, and toolbarNew's
            // width plus 9 pixels to the right.
            if (this.bpPopupMenu.SubItems.Count > 0)
            {
                // Example: Top=50, barToolbar.Top=25, barToolbar.Height=30 and
                // barMainMenu.Height=25 give y = 130.
                int height = this.Top + this.barToolbar.Top + this.barToolbar.Height + this.barMainMenu.Height;
                // With Left=100, barToolbar.Left=0 and a toolbarNew width of 30, x = 100 + 0 + 30
                // + 9 = 139.
                int width = this.Left + this.barToolbar.Left + this.toolbarNew.Size.Width + 9;
                this.bpPopupMenu.Popup(width, height);
            }
        }

        private void menuItemLocalFolder_Click(object sender, EventArgs e)
        {
            TBMessage.StartTargetFile(@"D:\fzchzx_lyhszz");
        }

        private void menuItemStandarStyle_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                // Style switching is forwarded to the workspace, like the editing commands.
                workSpace.menuItemStandarStyle_Click(this, e);
            }
        }

        private void menuItemStrendStyle_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemStrendStyle_Click(this, e);
            }
        }

        private void menuItemSwicthStyle_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                MainWorkAreaFrom workSpace = (MainWorkAreaFrom)ActiveMdiChild;
                workSpace.menuItemSwicthStyle_Click(this, e);
            }
        }

        private void 新建方式ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Uses the same vertical position as bpbutton_Click, placed six toolbarNew widths plus 23
            // pixels to the right of barToolbar's left edge.
            if (this.newMethodPopupMenu.SubItems.Count > 0)
            {
                int height = this.Top + this.barToolbar.Top + this.barToolbar.Height + this.barMainMenu.Height;
                // With Left=100, barToolbar.Left=0 and a toolbarNew width of 30, x = 100 + 0 + 180
                // + 10 + 13 = 303.
                int width = this.Left + this.barToolbar.Left + this.toolbarNew.Size.Width * 6 + 10 + 13;
                // A popup with no sub-items is not shown, as in bpbutton_Click.
                this.newMethodPopupMenu.Popup(width, height);
            }
        }
        #endregion
    }
}
