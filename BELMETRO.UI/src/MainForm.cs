/*
 * Drives the main MDI window's menus and project lifecycle: it reads startup options into the
 * title and run environment, opens, creates and closes project work areas, and keeps menu and
 * toolbar items' Enabled and Checked states in step with the shared UserInfor.CurrentUserInfor
 * object. Opening a project follows one path: close existing children, set currentProjectInfor and
 * currentProjectPath, build a MainWorkAreaFrom wired to this form's handlers, show it, then call
 * RestoreProjectStatus and restoreControlStatus. Closing clears the shared state before refreshing
 * menus. The recent-projects and template menus are rebuilt from the myProjectFile and template
 * folders under FileHelper.startupPath, and MDI children are cast directly to MainWorkAreaFrom.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Collections.Generic;

using DevComponents.DotNetBar;
using BELMETRO.Model;
using BELMETRO.BLL;
using BELMETRO.Common;
using BELMETRO.DBUtility;

using AxCELL50Lib;
using BELMETRO.UI.Project;
using System.Security;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.Timers;
using TX_ProjectDetail = BELMETRO.Model.TX_ProjectDetail;
using TX_ProjectFile = BELMETRO.Model.TX_ProjectFile;
using TX_TemplateFile = BELMETRO.Model.TX_TemplateFile;
using TX_ProjectBasicInfo = BELMETRO.Model.TX_ProjectBasicInfo;

namespace BELMETRO.UI
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// 读取启动信息
        /// </summary>
        private void LoadStartupInfo()
        {
            #region 启动信息

            // Options.xml is read as plain lines, not parsed as XML; only the second line (index
            // 1) and the fifth line (index 4) are used, each as a key=value pair whose value is
            // the text after the first '=' and before any second one.
            string templatepath = FileHelper.startupPath + @"\Options.xml";
            if (File.Exists(templatepath))
            {
                string[] arrRead = File.ReadAllLines(templatepath, Encoding.Default);
                for (int i = 0; i < arrRead.Length; i++)
                {
                    if (i == 1)
                    {
                        string[] arrModule = arrRead[i].Split(new char[] { '=' });
                        if (arrModule.Length > 1)
                        {
                            // Builds the title suffix from the product version: for a
                            // ProductVersion of 1.0.7321.1234 and a second line "x=5", min is
                            // "7321", hour is "1234" and the title gains "  Ver:2.0.7321.1234.5";
                            // the major and minor parts of the product version are not used.
                            Version os = new Version(Application.ProductVersion);
                            string hour = os.MinorRevision.ToString();
                            string min = os.Build.ToString();
                            Text = Text + "  " + "Ver:" + "2.0" + "." + min + "." + hour + "." + arrModule[1];
                        }
                    }
                    if (i == 4)
                    {
                        string[] arrModule1 = arrRead[i].Split(new char[] { '=' });
                        if (arrModule1.Length > 1)
                        {
                            // Only these three values are accepted; any other value leaves the run
                            // environment untouched. The break ends the loop, so nothing after the
                            // fifth line is read.
                            if (arrModule1[1] == "dev" || arrModule1[1] == "debug" || arrModule1[1] == "release")
                            {
                                UserInfor.CurrentUserInfor.SetRunEnvironment(arrModule1[1]);
                                break;
                            }
                        }
                    }
                }
            }

            #endregion
        }

        //恢复菜单状态
        void RestoreMenuBarStatus()
        {
            // These two menus depend only on IsOffcial, whether or not a sheet is open.
            this.ctmb_ToolBs.Enabled = UserInfor.CurrentUserInfor.IsOffcial;
            this.ctmb_AnalyToolBs.Enabled = UserInfor.CurrentUserInfor.IsOffcial;
            #region 工程信息
            if (UserInfor.CurrentUserInfor.currentSheetModel != null)
            {
                if (UserInfor.CurrentUserInfor.currentSheetModel is BELMETRO.Model.TX_ProjectFile)
                {
                    TX_ProjectFile projinfo = UserInfor.CurrentUserInfor.currentSheetModel as TX_ProjectFile;
                    // FileType is treated as a bit mask; here bit 2048 alone decides whether
                    // editing commands are available, e.g. FileType 2050 (2048|2) enables them and
                    // FileType 2 does not.
                    bool IsOnlineActive = projinfo != null && ((projinfo.FileType & 2048) != 0);
                    bool canOption = IsOnlineActive;
                    // The three calls run in this order; BarRestoreProj comes last, so for items
                    // it shares with restoreCellControlStatus (itemClearCap, item_miniApp,
                    // item_pasteCapture, item_SetIndex) its values are the ones that stay.
                    restoreCellControlStatus(IsOnlineActive);
                    restoreBarControlStatus(canOption);
                    BarRestoreProj(projinfo);
                }
                else if (UserInfor.CurrentUserInfor.currentSheetModel is TX_TemplateFile)
                {
                    // Template sheets never enable editing commands and pass null to
                    // BarRestoreProj, so every project-dependent item there is disabled.
                    bool IsOnlineActive = false;
                    bool canOption = IsOnlineActive;
                    restoreCellControlStatus(canOption);
                    restoreBarControlStatus(canOption);
                    BarRestoreProj(null);
                }

                // These run for any non-null sheet model, including one that is neither a project
                // file nor a template; in that case the three restore calls above are skipped and
                // the other items keep their previous state.
                this.menuItemTools.Enabled = true;
                this.ctmb_TestTools.Enabled = true;
                this.menuItemWindow.Enabled = true;
            }
            else//没有工程
            {
                // With no sheet open the same three calls get false and null, and the tools,
                // test-tools and window menus are turned off.
                bool canOption = false;
                restoreCellControlStatus(canOption);
                restoreBarControlStatus(canOption);
                BarRestoreProj(null);

                this.menuItemTools.Enabled = false;
                this.ctmb_TestTools.Enabled = false;
                this.menuItemWindow.Enabled = false;
            }
            #endregion
        }

        /// <summary>
        /// 恢复菜单项状态
        /// </summary>
        /// <param name="pro"></param>
        void BarRestoreProj(TX_ProjectFile pro)
        {
            // Each item's state comes from whether a project file is passed and which FileType
            // bits it carries; null disables every pro-dependent item. For FileType 2050 (bits
            // 2048 and 2): budget, copy, insert and delete are on because bit 256 is clear,
            // community, institution, client setup and export are on, and import from TGJ is on
            // through bit 2048.
            item_miniApp.Enabled = pro != null;
            itemCutProject.Enabled = pro != null;
            item_pasteCapture.Enabled = pro != null && (pro.FileType & 16) != 0;
            // These two depend only on an open sheet of any kind, so they stay enabled for
            // templates even though pro is null there.
            itemClearCap.Enabled = UserInfor.CurrentUserInfor.currentSheetModel != null;
            TargetProject.Enabled = UserInfor.CurrentUserInfor.currentSheetModel != null;
            MenuBudget.Enabled = pro != null && (pro.FileType & 256) == 0;
            itemCopyToProject.Enabled = pro != null && (pro.FileType & 256) == 0;
            itemInsertPorject.Enabled = pro != null && (pro.FileType & 256) == 0;
            menuItemDeleteNode.Enabled = pro != null && (pro.FileType & 256) == 0;
            itemRepeate.Enabled = pro != null && UserInfor.CurrentUserInfor.currentCellCellSheet != null;
            // Reference graph also needs CanUseMenuBar; restoreDock copies its result, so it has
            // to be set after this line.
            itemReferenceGraph.Enabled = UserInfor.CurrentUserInfor.CanUseMenuBar() && pro != null && ((pro.FileType & 2048) != 0 || (pro.FileType & 2) != 0 || (pro.FileType & 1) != 0 || (pro.FileType & 16) != 0);
            restoreDock.Enabled = itemReferenceGraph.Enabled;
            item_SetIndex.Enabled = UserInfor.CurrentUserInfor.CanUseMenuBar();
            itemCommunnity.Enabled = pro != null && ((pro.FileType & 2) != 0 || (pro.FileType & 2048) != 0 || (pro.FileType & 256) != 0);
            institution.Enabled = pro != null && ((pro.FileType & 2) != 0 || (pro.FileType & 256) != 0);
            itemSetClient.Enabled = pro != null && ((pro.FileType & 2) != 0 || (pro.FileType & 256) != 0);
            reRead.Enabled = pro != null && ((pro.FileType & 2) != 0 || (pro.FileType & 256) != 0);
            itemServerTask.Enabled = pro != null && ((pro.FileType & 2) != 0 || (pro.FileType & 256) != 0);
            upgrade.Enabled = pro != null && ((pro.FileType & 2) != 0 || (pro.FileType & 256) != 0);
            itemImportFromTGJ.Enabled = pro != null && ((pro.FileType & 2048) != 0 || (pro.FileType & 128) != 0);
            menuItemExportProject.Enabled = pro != null && ((pro.FileType & 2048) != 0 || (pro.FileType & 2) != 0 || (pro.FileType & 256) != 0 || (pro.FileType & 128) != 0);
            menuItemSaveProject.Enabled = pro != null;
            menuItemPrint.Enabled = pro != null;
            itemListPrint.Enabled = pro != null;
            itemContentPrint.Enabled = pro != null;
            itemPrintSetUp.Enabled = pro != null;
            ItemCopyToTemplate.Enabled = pro != null;
            menuItemInProjectImgSel.Enabled = pro != null;
            itemSaveAs.Enabled = pro != null;
            itemProjectProperty.Enabled = pro != null;
            itemExportExcel.Enabled = pro != null;
        }

        /// <summary>
        /// Sets every cell-editing command from the one flag; the array at the end does the same
        /// for the remaining items in a loop.
        /// </summary>
        void restoreBarControlStatus(bool canOption)
        {
            this.menuConstantProjFormat.Enabled = canOption;
            this.menuItemRedo.Enabled = canOption;
            this.menuItemCopy.Enabled = canOption;
            this.menuItemCut.Enabled = canOption;
            this.menuItemPaste.Enabled = canOption;
            this.menuItemSelectPaste.Enabled = canOption;
            this.menuItemInputformula.Enabled = canOption;
            this.menuItemClearContent.Enabled = canOption;
            this.menuItemClearAll.Enabled = canOption;
            this.menuItemAllowEdit.Enabled = canOption;
            this.menuItemChangeFormat.Enabled = canOption;
            this.menuItemToogleFilter.Enabled = canOption;
            this.menuItemOpenText.Enabled = canOption;
            this.menuItemAutoCount.Enabled = canOption;
            this.menuItemConstant.Enabled = canOption;
            this.menuItemVarient.Enabled = canOption;
            this.menuItemAdvFormat.Enabled = canOption;
            this.menuItemCompanyInfor.Enabled = canOption;
            this.menuItemConstantProjFormat.Enabled = canOption;
            this.menuItemDeleteMenu.Enabled = canOption;
            this.item_delayWork.Enabled = canOption;
            this.menuItemInsertRow.Enabled = canOption;
            this.itemEditOption.Enabled = canOption;
            this.itemCellOption.Enabled = canOption;
            foreach (ButtonItem item in new ButtonItem[] { menuItemUndo, menuItemClearFormat, menuItemMergeCells, menuItemInsertRowAfter,
                menuItemInsertColumn, menuItemInsertSheet, menuItemInsertSheetAfter, menuItemDeleteRow, menuItemDeleteRowRange, menuItemDeleteColumn,
                menuItemDeleteSheet, menuItemDeleteSheetRange, menuItemCalculate, menuItemRecalculate, menuItemSummary, menuItemLock, menuItemPreview })
                item.Enabled = canOption;
        }

        void restoreCellControlStatus(bool canOption)
        {
            // The edit-cell flag stays false when no MDI child is active, and the move-node items
            // then keep their previous state because they are only set inside this block.
            bool iscellActive = false;
            if (ActiveMdiChild != null)
            {
                // Direct cast: an active MDI child that is not a MainWorkAreaFrom throws
                // InvalidCastException here.
                MainWorkAreaFrom currentform = (MainWorkAreaFrom)ActiveMdiChild;
                iscellActive = currentform.IsEditCellActive();
                this.menuItemMoveNodeUp.Enabled = currentform.CanUpProjectNode();
                this.menuItemMoveNodeDown.Enabled = currentform.CanDownProjectNode();
            }

            // Each of these is enabled when editing is allowed or any project is open, so with a
            // project open they stay enabled for a template sheet even though canOption is false.
            this.itemClearCap.Enabled = canOption | (UserInfor.CurrentUserInfor.currentProjectInfor != null);
            this.item_miniApp.Enabled = canOption | (UserInfor.CurrentUserInfor.currentProjectInfor != null);
            this.item_pasteCapture.Enabled = canOption | (UserInfor.CurrentUserInfor.currentProjectInfor != null);
            this.menuItemCapCheckSelected.Enabled = canOption | (UserInfor.CurrentUserInfor.currentProjectInfor != null);
            this.menuItemExportCap.Enabled = canOption | (UserInfor.CurrentUserInfor.currentProjectInfor != null);
            this.menuItemExportClass.Enabled = canOption | (UserInfor.CurrentUserInfor.currentProjectInfor != null);
            this.menuItemExportClassDiff.Enabled = canOption | (UserInfor.CurrentUserInfor.currentProjectInfor != null);
            foreach (ButtonItem item in new ButtonItem[] { menuItemMoveUp, menuItemMoveDown, menuItemFind, menuItemExpandNodes, menuItemCollapseNodes,
                menuItemAddNode, menuItemRenameNode, menuItemImportData, menuItemExportData, menuItemCopyNode, menuItemPasteNode, menuItemRefresh,
                menuItemDataImport, menuItemDataExport })
                item.Enabled = canOption | (UserInfor.CurrentUserInfor.currentProjectInfor != null);

            // Expense and analysis clearing need both the official flag and an active edit cell;
            // sheet settings and row height need only the active edit cell.
            bool iscellActive1 = UserInfor.CurrentUserInfor.IsOffcial && iscellActive;
            this.ItemExpenseClear.Enabled = iscellActive1;
            this.deleteEmptyRows.Enabled = UserInfor.CurrentUserInfor.IsOffcial && UserInfor.CurrentUserInfor.currentSheetModel != null;
            this.ItemAnalyseClear.Enabled = iscellActive1;
            this.itemCurrShtSetting.Enabled = iscellActive;
            this.itemCurrentPreSetting.Enabled = iscellActive;
            this.itemSetRowHeight.Enabled = iscellActive;
            this.item_SetIndex.Enabled = UserInfor.CurrentUserInfor.CanUseMenuBar();

            // The communication item's check mark is read back from user configuration on every
            // refresh rather than toggled.
            this.menuItemOnlineCommunication.Checked = UserInfor.CurrentUserInfor.userConfigInfo.IsShowCommunication;
        }

        private void ChangeBackGroundColor()
        {
            // Only the MdiClient control, the area behind MDI children, is recoloured; its colour
            // follows the menu bar scheme except in Office2007 style, where the form's own
            // BackColor is used, and its picture depends on IsOffcial.
            foreach (Control item in this.Controls)
            {
                if (item is System.Windows.Forms.MdiClient)
                {
                    item.BackColor = barMainMenu.Style != eDotNetBarStyle.Office2007 ? barMainMenu.ColorScheme.BarBackground : this.BackColor;

                    item.BackgroundImage = UserInfor.CurrentUserInfor.IsOffcial ? Properties.Resources.Offical : Properties.Resources.NoOffical;
                    item.BackgroundImageLayout = ImageLayout.Zoom;
                }
            }
        }

        void MainForm_FormClosed(object sender, EventArgs e)
        {
            // The caption is updated before Dispose runs; the Dispose called here is the method
            // declared below, not the base form's.
            itemCopyKeyValue.Text = string.Format("复制关键字  {0}", System.DateTime.Now);
            Dispose();
        }

        /// <summary>
        /// 回收内存
        /// </summary>
        public new void Dispose()
        {
            // Declared with new, so it hides Form.Dispose; a call through a Form or IDisposable
            // reference runs the base method instead. This version forces a collection, suppresses
            // finalization for this object and, on Win32NT platforms only, calls
            // SetProcessWorkingSetSize with -1 for both sizes on the current process handle.
            GC.Collect();
            GC.SuppressFinalize(this);
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
        }

        #region 实现Projects

        /// <summary>
        /// 初始化RecentProjects
        /// </summary>
        void InitProject()
        {
            // BuildOpenRecentProj does not use its arguments, so null is passed for both.
            BuildOpenRecentProj(null, null);
            BuildOpenTamplateHistory();
        }

        /// <summary>
        /// 创建模板下拉菜单
        /// </summary>
        void BuildOpenTamplateHistory()
        {
            // Only runs when the template folder exists; a missing folder leaves the template menu
            // as it is.
            string fpath = FileHelper.startupPath + "\\template";
            if (Directory.Exists(fpath))
                GetAllDirList(fpath, itemOpenTemplate);
        }

        /// <summary>
        /// Counts subdirectories visited by GetAllDirList across all calls on this form instance;
        /// it is not reset anywhere in this code.
        /// </summary>
        int dirScanCount = 0;
        public void GetAllDirList(string strBaseDir, ButtonItem bi)
        {
            DirectoryInfo dir = new DirectoryInfo(strBaseDir);
            DirectoryInfo[] dirList = dir.GetDirectories();

            // Files in the starting folder are added only while the counter is zero, i.e. on a
            // call made before any subdirectory has been visited. Recursive calls always see a
            // non-zero counter, which keeps them from adding again the files the loop below
            // already put under the directory's button.
            if (dirScanCount == 0)
            {
                FileInfo[] fileList0 = dir.GetFiles("*.xml");
                for (int i = 0; i < fileList0.Length; i++)
                {
                    // Any xml whose full path contains "工程信息" is left out, which also drops every
                    // file inside a folder whose name contains that text.
                    if (fileList0[i].FullName.Contains("工程信息"))
                        continue;

                    ButtonItem sbi = new ButtonItem();
                    // The full path goes into Name because item_Click uses Name as the file to
                    // start; Text shows only the file name.
                    sbi.Name = fileList0[i].FullName;
                    sbi.Text = fileList0[i].Name;
                    sbi.Click += new EventHandler(item_Click);
                    if (!string.IsNullOrEmpty(fileList0[i].Extension))
                    {
                        // The icon is looked up from the file's extension, so with the *.xml
                        // filter each entry gets the icon registered for .xml.
                        Icon ic = IconUtils.GetIconForFileExtension(fileList0[i].Extension, false, false);                            
                        sbi.Icon = ic;
                    }

                    bi.SubItems.Add(sbi);
                }
            }

            for (int i = 0; i < dirList.Length; i++)
            {
                dirScanCount++;
                DirectoryInfo item = new DirectoryInfo(dirList[i].FullName);

                //将目录加到按钮菜单项
                ButtonItem dirbtn = new ButtonItem();
                // Directory entries get no Click handler, so choosing one only opens its submenu.
                dirbtn.Name = dirList[i].FullName;
                dirbtn.Text = dirList[i].Name;
                bi.SubItems.Add(dirbtn);

                DirectoryInfo[] dirs = item.GetDirectories();
                // 获取该目录下的文件
                FileInfo[] fileList = item.GetFiles("*.xml");

                //将文件加到按钮菜单项
                for (int j = 0; j < fileList.Length; j++)
                {
                    if (fileList[j].FullName.Contains("工程信息"))
                        continue;

                    ButtonItem sbi = new ButtonItem();
                    sbi.Name = fileList[j].FullName;
                    sbi.Text = fileList[j].Name;
                    sbi.Click += new EventHandler(item_Click);
                    if (!string.IsNullOrEmpty(fileList[j].Extension))
                    {
                        Icon ic = IconUtils.GetIconForFileExtension(fileList[j].Extension, false, false);                            
                        sbi.Icon = ic;
                    }

                    dirbtn.SubItems.Add(sbi);
                }
                // Recursing with dirbtn as the parent nests each folder's subfolders under its own
                // button, so the menu depth matches the folder tree's depth.
                GetAllDirList(dirList[i].FullName, dirbtn);//递回
            }
        }

        void item_Click(object sender, EventArgs e)
        {
            ButtonItem item = sender as ButtonItem;
            // An item with an empty Name is ignored; otherwise the stored full path is handed to
            // TBMessage.StartTargetFile.
            if (string.IsNullOrEmpty(item.Name))
                return;
            TBMessage.StartTargetFile(item.Name); 
        }

        /// <summary>
        /// 创建最新工程下拉菜单
        /// </summary>
        void BuildOpenRecentProj(object sender, EventArgs e)
        {
            //清空下拉菜单
            this.menuItemRecentProjects.SubItems.Clear();
            //获取工程列表
            List<TX_ProjectDetail> projectlist = GetProjectList();

            // Numbering starts at 1 and follows the sorted order from GetProjectList, so a first
            // entry at C:\a\b.tbproj reads "1:C:\a\b.tbproj"; the same path is the tooltip, and
            // the detail object travels in Tag for menuProjectItemClick.
            int i = 1;
            foreach (TX_ProjectDetail item in projectlist)
            {
                ButtonItem menuItem = new ButtonItem();
                menuItem.Name = item.ProjectName;
                menuItem.Text = string.Format("{0}:{1}", i, item.FilePath);
                menuItem.Tooltip = item.FilePath;
                menuItem.Tag = item;
                menuItem.ButtonStyle = eButtonStyle.ImageAndText;
                menuItem.Click += new EventHandler(menuProjectItemClick);
                this.menuItemRecentProjects.SubItems.Add(menuItem);
                i++;
            }
            projectlist = null;            
        }

        /// <summary>
        /// 获取所有工程列表
        /// </summary>
        /// <returns></returns>
        List<TX_ProjectDetail> GetProjectList()
        {
            // The shared currentProjectPath is overwritten with each file being checked; its
            // original value is kept here and written back after the loop, and that restore also
            // runs after an exception because it sits outside the try.
            string orgup = UserInfor.CurrentUserInfor.currentProjectPath;

            List<TX_ProjectDetail> prijlist = new List<TX_ProjectDetail>();
            try
            {
                // The project folder is created on first use, so the scan below does not fail on a
                // missing directory.
                if (!Directory.Exists(FileHelper.startupPath + "\\myProjectFile"))
                    Directory.CreateDirectory(FileHelper.startupPath + "\\myProjectFile");

                string[] files = Directory.GetFiles(FileHelper.startupPath + "\\myProjectFile", "*.tbproj");
                foreach (string item in files)
                {
                    string path = item;
                    UserInfor.CurrentUserInfor.currentProjectPath = path;

                    #region 验证数据格式

                    // Files that fail ProjectDbIsCorrect are skipped without a message.
                    if (DbHelperSQLite.ProjectDbIsCorrect(path))
                    {
                        // When the TX_VER table is absent the file is brought up to the current
                        // layout from standardempty.xml in a fixed order: columns and basic types,
                        // then the root node, whose Guid is read back by name, then the version
                        // and extended info tables, and finally the order of all nodes.
                        if (!(bll.ExistsTableVER("TX_VER")))  //创建文件版本表
                        {
                            string modepath = FileHelper.startupPath + "\\template\\standardempty.xml";
                            bll.UpdateColumn();
                            bll.UpdateBasicType();
                            bll.NewBasicInfo(modepath);//添加根目录结点
                            // rootList[0] needs at least one row named "工程信息"; an empty list
                            // throws, and any exception in this loop lands in the catch below,
                            // which ends the scan so later files are not listed.
                            List<TX_ProjectBasicInfo> rootList = bll.GetModelList("Name='工程信息'");
                            bll.UpdateRootGuid(rootList[0].Guid);//更新数据库中根目录Guid

                            bll.CreateTableVER(modepath);//新建版本信息表
                            bll.CreateTableBasicInfoExtern(modepath);//新建工程信息表
                            bll.UpdateAllOrder();//更新工程目录与下级
                        }
                        List<TX_ProjectDetail> detailList = mobll.GetModelList("");
                        if (detailList.Count > 0)
                        {
                            // Only the first detail row of each file is used.
                            TX_ProjectDetail reV = detailList[0];
                            if (UserInfor.CurrentUserInfor.IsOffcial)
                            {
                                // For official users at edit level "省" or "市", a project is listed
                                // when both its AreaId and ModuleId are found in the user's area
                                // and module values, or when both ids are 0; e.g. AreaId 0 with
                                // ModuleId 0 is always listed, while AreaId 5 with ModuleId 0 is
                                // listed only if both values match.
                                if (UserInfor.CurrentUserInfor.GetProjectDetailEditWang == "省" || UserInfor.CurrentUserInfor.GetProjectDetailEditWang == "市")
                                {
                                    if (!UserInfor.CurrentUserInfor.GetAreaId.Contains(reV.AreaId.ToString()) || !UserInfor.CurrentUserInfor.GetModuleId.Contains(reV.ModuleId.ToString()))
                                    {
                                        if (reV.AreaId != 0 || reV.ModuleId != 0)
                                            continue;
                                    }
                                    prijlist.Add(reV);
                                    // FilePath is set after Add, but on the same object, so the
                                    // listed entry carries the path.
                                    reV.FilePath = path;
                                }
                                else
                                {
                                    // Other official users need the pair "AreaId,ModuleId", e.g.
                                    // "12,3", in KeyHelper.GetMoudleListV3(), or both ids equal to
                                    // 0.
                                    if (KeyHelper.GetMoudleListV3().Contains(reV.AreaId.ToString() + "," + reV.ModuleId.ToString()) || reV.AreaId == 0 && reV.ModuleId == 0)
                                    {
                                        prijlist.Add(reV);
                                        reV.FilePath = path;
                                    }
                                }
                            }
                            else if (!UserInfor.CurrentUserInfor.IsOffcial)
                            {
                                // Non-official users get every project that passed the format
                                // check.
                                prijlist.Add(reV);
                                reV.FilePath = path;
                            }
                        }
                    }

                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Only the message is shown; projects collected before the failure are still
                // returned.
                TBMessage.Waring(ex.Message);
            }
            // The same list instance is stored and then sorted, so currentProjectList also ends up
            // in CreateDateComparer order.
            UserInfor.CurrentUserInfor.currentProjectList = prijlist;
            UserInfor.CurrentUserInfor.currentProjectPath = orgup;
            prijlist.Sort(new TX_ProjectDetail.CreateDateComparer());
            return prijlist;
        }

        /// <summary>
        /// 根据选择工程 打开工程
        /// </summary>
        void menuProjectItemClick(object sender, EventArgs e)
        {
            ButtonItem it = sender as ButtonItem;
            if (it == null)
            {
                return;
            }
            TX_ProjectDetail model = it.Tag as TX_ProjectDetail;
            if (model == null)
            {
                return;
            }
            // Choosing the project that is already open, matched by ProjectGuidId, only shows a
            // warning.
            if ((UserInfor.CurrentUserInfor.currentProjectInfor != null) && (UserInfor.CurrentUserInfor.currentProjectInfor.ProjectGuidId == model.ProjectGuidId))
            {
                MessageBox.Show(this, "当前工程已经打开！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // A password-protected project stops here when the password dialog is not confirmed.
            if (!CheckEncrypt(model))
            {
                return;
            }
            // Closing existing windows must come first: it clears currentProjectInfor and
            // currentProjectPath, so a model assigned before it would be wiped.
            projinfoTool_CloseChildForm(this, e);
            UserInfor.CurrentUserInfor.currentProjectInfor = model;
            UserInfor.CurrentUserInfor.currentProjectPath = model.FilePath;
            try
            {
                WaitingForm.Show(this); //显示等待画面  
                MainWorkAreaFrom   mainobj = new MainWorkAreaFrom();
                // The same handler set is attached wherever a work area is created; this one also
                // subscribes BuildMenu, through which the work area can rebuild the recent list.
                mainobj.newProjectEvent += new ProjectEventHandler(projinfoTool_newProjectEvent);//添加工程事件
                mainobj.SetStatusLabel += new SetMainFormHandle(mainobj_SetStatusLabel);
                mainobj.initialControlStatus += new ProjectEventHandler(restoreControlStatus);
                mainobj.AutoBackupIsOK += new ReportProcessInfo(da_ReportProcessInfo);
                mainobj.AutoBackupIsCompleted += new DoneAfterCompleted(da_DoneAfterCompleted);
                mainobj.MiniApp += new ProjectEventHandler(mainobj_MiniApp);
                mainobj.ChangeLayout += new DoneAfterCompleted(mainobj_ChangeLayout);
                mainobj.BuildMenu += new ProjectEventHandler(projinfoTool_recentProjEvent);
                mainobj.MdiParent = this;
                mainobj.WindowState = FormWindowState.Maximized;
                mainobj.Text = model.ProjectName;
                mainobj.Show();

                // The waiting screen is hidden before the menus are refreshed and the new area is
                // activated.
                WaitingForm.Hide(this); //隐藏等待画面 
                RestoreProjectStatus();
                restoreControlStatus(null, null);
                mainobj.Activate();
            }
            catch (Exception ex)
            {
                // On any failure the shared project state is cleared so the menus refresh to the
                // no-project layout.
                WaitingForm.Hide(this);
                UserInfor.CurrentUserInfor.currentProjectInfor = null;
                UserInfor.CurrentUserInfor.currentProjectPath = "";
                RestoreProjectStatus();
                restoreControlStatus(null, null);
                TBMessage.Waring(ex.Message);
            }
        }
        
        void mainobj_ChangeLayout(string obj1)
        {
            // Nothing changes unless the user has a non-empty project level; then the value passed
            // in checks exactly one of the three view buttons, and any value other than 省, 市 or 县
            // leaves all three as they are.
            if (UserInfor.CurrentUserInfor.GetProjectLevel != "" && UserInfor.CurrentUserInfor.GetProjectLevel != null)
            {
                switch (obj1)
                {
                    case "省": toolbarViewNormal.Checked = true; toolbarViewDetail.Checked = false; toolbarViewSimple.Checked = false; break;
                    case "市": toolbarViewNormal.Checked = false; toolbarViewDetail.Checked = true; toolbarViewSimple.Checked = false; break;
                    case "县": toolbarViewNormal.Checked = false; toolbarViewDetail.Checked = false; toolbarViewSimple.Checked = true; break;
                }
            }
        }

        void mainobj_MiniApp(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Wraps RestoreMenuBarStatus in the event-handler signature so work areas and dialogs can
        /// trigger a full menu refresh.
        /// </summary>
        void restoreControlStatus(object sender, EventArgs e)
        {
            RestoreMenuBarStatus();
        }

        bool CheckEncrypt(TX_ProjectDetail mod)
        {
            // Null or unencrypted projects return true at once; only an encrypted one shows the
            // password dialog, returning false when it is not closed with OK.
            if (mod != null && mod.IsEncrypt)
            {
                InputPasswordForm ipf = new InputPasswordForm(mod);
                int t = 0;
                // Centres the dialog over this form when it fits: with Top 100, Height 800 and a
                // dialog 300 high, t is 100 + 250 = 350; a dialog at least as tall as the form is
                // aligned to the form's top. The same rule is applied horizontally.
                if (ipf.Height < this.Height)
                    t = this.Top + (this.Height - ipf.Height) / 2;
                else
                    t = this.Top;
               int l=0;
                if (ipf.Width < this.Width)
                    l = this.Left + (this.Width - ipf.Width) / 2;
                else
                    l = this.Left;
                ipf.FrmLeft = l;
                ipf.FrmTop = t;
                using (ipf)
                    if (ipf.ShowDialog() != DialogResult.OK)
                        return false;
            }
            return true;
        }

        /// <summary>
        /// 显示工程状态
        /// </summary>
        /// <param name="pfiles"></param>
        void mainobj_SetStatusLabel(object pfiles)
        {
            // The label reads the file type text, a backslash and the sheet name; null or any
            // other object clears it, which the close path relies on.
            string srshow = string.Empty;
            if (pfiles is TX_ProjectFile)
            {
                TX_ProjectFile pro = pfiles as TX_ProjectFile;
                srshow = ConverToFileType.GetFileType(pro.FileType);
                srshow += '\\' + pro.Name;
            }
            else if (pfiles is TX_TemplateFile)
            {
                TX_TemplateFile template = pfiles as TX_TemplateFile;
                srshow = ConverToFileType.GetFileType(template.FileTypeId);
                srshow += '\\' + template.Name;
            }
            labelItemStatusMessage.Text = srshow;
        }

        /// <summary>
        /// 获取文件类型图片ID
        /// </summary>
        /// <param name="mod"></param>
        /// <returns></returns>
        int GetFileTypeIcon(TX_ProjectFile mod)
        {
            // Index 0 is returned when there is no extension.
            if (string.IsNullOrEmpty(mod.Extensions))
                return 0;

            Icon icc; Icon icb;
            string ret;
            ImageHelper.GetExtsIconAndDescription(mod.Extensions, out icb, out icc, out ret);
            // Icons are cached in fileimageList under the extension as key; if no icon was found
            // and the key is not already present, IndexOfKey returns -1.
            if (!fileimageList.Images.ContainsKey(mod.Extensions))
                if (icc != null)
                    fileimageList.Images.Add(mod.Extensions, icc);
            return fileimageList.Images.IndexOfKey(mod.Extensions);
        }

        /// <summary>
        /// 添加菜单项时的当前工程选择
        /// </summary>
        void RestoreProjectStatus()
        {
            // Every recent item is cleared first, then only the one whose ProjectGuidId matches
            // the open project is checked and given the project image; with no open project all
            // are left unchecked.
            foreach (ButtonItem item in menuItemRecentProjects.SubItems)
            {
                item.Checked = false;
                TX_ProjectDetail projmod = item.Tag as TX_ProjectDetail;
                item.Image = null;
                if (projmod != null && UserInfor.CurrentUserInfor.currentProjectInfor != null)
                {
                    if (projmod.ProjectGuidId == UserInfor.CurrentUserInfor.currentProjectInfor.ProjectGuidId)
                    {
                        item.Checked = true;
                        item.Image=Properties.Resources.project_new_22;
                        item.ColorTable = eButtonColor.Blue;
                    }
                }
            }
            // The toolbar is redrawn with the new states before it takes focus.
            this.barToolbar.Refresh();
            this.barToolbar.Focus();
        }

        /// <summary>
        /// 关闭打开的工程窗口
        /// </summary>
        void projinfoTool_CloseChildForm(object sender, EventArgs e)
        {
            // MdiChildren returns an array snapshot, so closing forms inside the loop does not
            // disturb the iteration; each child is cast to MainWorkAreaFrom.
            foreach (System.Windows.Forms.Form cForm in this.MdiChildren)
            {
                MainWorkAreaFrom mf = (MainWorkAreaFrom)cForm;
                mf.Close();
                // Mono ignores Close() while a modal dialog is up: the window stores its edits as on closing and goes.
                if (!mf.IsDisposed) { mf.CheckAndSave(); mf.Dispose(); }

                // Shared state is cleared inside the loop, so with no child window open it is left
                // untouched and only the menus and status label are refreshed below.
                UserInfor.CurrentUserInfor.currentProjectInfor = null;
                UserInfor.CurrentUserInfor.currentSheetModel = null;
                UserInfor.CurrentUserInfor.currentCellCellSheet = null;
                UserInfor.CurrentUserInfor.currentMainWorkArea = null;
                UserInfor.CurrentUserInfor.UserCompile(null, false);
                UserInfor.CurrentUserInfor.currentProjectPath = "";
                UserInfor.CurrentUserInfor.currentSheetName = "";

                restoreDock.Checked = false;
                itemReferenceGraph.Checked = false;
                UserInfor.CurrentUserInfor.childForm = false;
            }
            // Recent-list marks are refreshed first, then menu states, then the status label,
            // which null empties.
            RestoreProjectStatus();

            restoreControlStatus(null, null);
            mainobj_SetStatusLabel(null);
        }

        /// <summary>
        /// 退出
        /// </summary>
        void projinfoTool_CloseApplication(object sender, EventArgs e)
        {
            // The form closes only when the user confirms.
            if (TBMessage.Confirmtion("当前系统正在运行，确定要退出系统？"))
                Close();
        }

        /// <summary>
        /// 新建工程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void projinfoTool_newProjectEvent(object sender, EventArgs e)
        {
            // The counter goes up on every call, confirmed or not, and is handed to
            // NewProjectForm.
            projectCount = projectCount + 1;

            // Path and sheet name are saved so a cancelled first dialog can put them back; if the
            // first dialog is confirmed and the second cancelled, they are not restored.
            string orgup = UserInfor.CurrentUserInfor.currentProjectPath;
            string oldm1 = UserInfor.CurrentUserInfor.currentSheetName;

            NewProjectForm np = new NewProjectForm(this.projectCount);
            int t = 0;
            if (np.Height < this.Height)
                t = this.Top + (this.Height - np.Height) / 2;
            else
                t = this.Top;
            int l = 0;
            if (np.Width < this.Width)
                l = this.Left + (this.Width - np.Width) / 2;
            else
                l = this.Left;
            np.FrmLeft = l;
            np.FrmTop = t;
            // The new-project dialog can close open work areas itself through CloseChildForm.
            np.CloseChildForm += new ProjectEventHandler(projinfoTool_CloseChildForm);
            np.ShowInTaskbar = false;
            if (np.ShowDialog() == DialogResult.OK)
            {
                ProjectInfoSetForm psf = new ProjectInfoSetForm();
                // The info dialog can rebuild the recent list through BuildMenu before this form
                // shows the project.
                psf.BuildMenu += new ProjectEventHandler(BuildOpenRecentProj);
                psf.ShowInTaskbar = false;
                if (psf.ShowDialog() == DialogResult.OK)
                {
                    #region 打开建立的工程
                    MainWorkAreaFrom mainobj = new MainWorkAreaFrom();
                    mainobj.newProjectEvent += new ProjectEventHandler(projinfoTool_newProjectEvent);//添加工程事件
                    mainobj.SetStatusLabel += new SetMainFormHandle(mainobj_SetStatusLabel);
                    mainobj.initialControlStatus += new ProjectEventHandler(restoreControlStatus);
                    mainobj.AutoBackupIsOK += new ReportProcessInfo(da_ReportProcessInfo);
                    mainobj.MiniApp += new ProjectEventHandler(mainobj_MiniApp);
                    mainobj.ChangeLayout += new DoneAfterCompleted(mainobj_ChangeLayout);
                    mainobj.AutoBackupIsCompleted += new DoneAfterCompleted(da_DoneAfterCompleted);
                    mainobj.MdiParent = this;
                    mainobj.WindowState = FormWindowState.Maximized;
                    // Reads currentProjectInfor without a null check, so it must be set once the
                    // info dialog returns OK.
                    mainobj.Text = UserInfor.CurrentUserInfor.currentProjectInfor.ProjectName;
                    mainobj.Show();
                    #endregion
                }
                psf.Dispose();
            }
            else
            {
                UserInfor.CurrentUserInfor.currentProjectPath = orgup;
                UserInfor.CurrentUserInfor.currentSheetName = oldm1;
            }
            // The first dialog is disposed on every path, and menus are refreshed whether or not a
            // project was created.
            np.Dispose();
            restoreControlStatus(null, null);
            RestoreProjectStatus();
        }

        /// <summary>
        /// 创建新工程
        /// </summary>
        void itemNewProject_Click(object sender, EventArgs e)
        {
            projinfoTool_newProjectEvent(sender, e);
        }

        /// <summary>
        /// 插入特殊字符
        /// </summary>
        void itemShowSpecialChar_Click(object sender, EventArgs e)
        {
            // Nothing happens without an active work area or when the character dialog is
            // cancelled.
            if (ActiveMdiChild == null)
                return;
            MainWorkAreaFrom mf = (MainWorkAreaFrom)(ActiveMdiChild as System.Windows.Forms.Form);
            using (InsertSpecialCharForm isc = new InsertSpecialCharForm())
            {
                if (isc.ShowDialog() != DialogResult.OK)
                    return;
                // The chosen text goes into the current cell of axCell2; InsertString takes column
                // then row, the order read here.
                int curcol = mf.axCell2.GetCurrentCol();
                int currow = mf.axCell2.GetCurrentRow();
                mf.axCell2.InsertString(curcol, currow, isc.SpecialChar);
            }
        }

        /// <summary>
        /// 关闭当前工程
        /// </summary>
        void itemCloseProj_Click(object sender, EventArgs e)
        {
            projinfoTool_CloseChildForm(this, e);
        }

        void itemViewStandSheetBar_Click(object sender, EventArgs e)
        {
            // Visibility and check mark are flipped separately, so they stay in step only if they
            // start in step.
            this.barToolbar.Visible = !this.barToolbar.Visible;
            menuItemShowbar.Checked = !menuItemShowbar.Checked;
        }

        void ShowStatusBar_Click(object sender, EventArgs e)
        {
            // Same separate toggling as the toolbar: visibility and check mark must start in step
            // to stay in step.
            this.barStatus.Visible = !this.barStatus.Visible;
            menuItemShowStatus.Checked = !menuItemShowStatus.Checked;
        }      

        /// <summary>
        /// 管理最新工程
        /// </summary>
        private void recentProject_Click(object sender, EventArgs e)
        {
            // The wait cursor covers building the manager form and the whole modal session, and is
            // reset after the dialog closes.
            this.Cursor = Cursors.WaitCursor;
            ManagerProjectForm mpf = new ManagerProjectForm();
            int top = 0;
            if (mpf.Height < this.Height)
                top = this.Top + (this.Height - mpf.Height) / 2;
            else
                top = this.Top;

            int left = 0;
            if (mpf.Width < this.Width)
                left = this.Left + (this.Width - mpf.Width) / 2;
            else
                left = this.Left;

            mpf.FrmLeft = left;
            mpf.FrmTop = top;
            // While open, the manager dialog can create, open or close projects and reset the
            // recent list through these events.
            mpf.newProject += new ProjectEventHandler(projinfoTool_newProjectEvent);                
            mpf.openProject += new ProjectEventHandler(mpf_openProject);
            mpf.closeProject += new ProjectEventHandler(projinfoTool_CloseChildForm);
            mpf.resetDropItem += new ProjectEventHandler(projinfoTool_recentProjEvent);
            using (mpf) mpf.ShowDialog();
            this.Cursor = Cursors.Default;
        }

        void projinfoTool_recentProjEvent(object sender, EventArgs e)
        {
            // Rebuilds the recent menu from disk and then marks the open project in it.
            BuildOpenRecentProj(this, e);
            RestoreProjectStatus();
        }

        void mpf_openProject(object sender, EventArgs e)
        {
            #region  关闭所有子窗体
            // Closing children here does not clear the shared project state, unlike
            // projinfoTool_CloseChildForm; currentProjectInfor is read below without a check, so
            // it must be set before this event is raised.
            MainWorkAreaFrom mainarea;
            foreach (System.Windows.Forms.Form cForm in this.MdiChildren)
            {
                mainarea = (MainWorkAreaFrom)cForm;
                mainarea.Close();
                // Same handling as in projinfoTool_CloseChildForm for a child that is still not
                // disposed after Close.
                if (!mainarea.IsDisposed) { mainarea.CheckAndSave(); mainarea.Dispose(); }
            }
            #endregion

            #region  添加新窗体
            MainWorkAreaFrom mainobj = new MainWorkAreaFrom();
            mainobj.newProjectEvent += new ProjectEventHandler(projinfoTool_newProjectEvent);//添加工程事件
            mainobj.SetStatusLabel += new SetMainFormHandle(mainobj_SetStatusLabel);
            mainobj.initialControlStatus += new ProjectEventHandler(restoreControlStatus);
            mainobj.AutoBackupIsOK += new ReportProcessInfo(da_ReportProcessInfo);
            mainobj.AutoBackupIsCompleted += new DoneAfterCompleted(da_DoneAfterCompleted);
            mainobj.MiniApp += new ProjectEventHandler(mainobj_MiniApp);
            mainobj.ChangeLayout += new DoneAfterCompleted(mainobj_ChangeLayout);
            mainobj.MdiParent = this;
            mainobj.WindowState = FormWindowState.Maximized;
            mainobj.Text = UserInfor.CurrentUserInfor.currentProjectInfor.ProjectName;
            mainobj.Show();
            #endregion

            RestoreProjectStatus();
            restoreControlStatus(null, null);
        }

        void projectPassORtim_Click(object sender, EventArgs e)
        {
            // The password dialog is shown modally and disposed when it closes.
            SetPasswordForm passw = new SetPasswordForm();
            using (passw) passw.ShowDialog();
        }

        private void CloseProj_Click(Object sender, EventArgs e)
        {
            // Same path as itemCloseProj_Click: close every work area and reset menus.
            projinfoTool_CloseChildForm(this, e);
        }

        #endregion
    }
}
