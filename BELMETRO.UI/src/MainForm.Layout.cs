/*
 * Builds the MDI main window's menu bar, toolbar and status bar, routing clicks to their handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace BELMETRO.UI
{
        #region 主窗口内部类
        /// <summary>
        /// 主窗口
        /// </summary>
        public partial class MainForm : Form
        {
            /// <summary>
            /// Each bar is filled between BeginInit and EndInit while layout is suspended, so
            /// layout runs once at the end.
            /// </summary>
            private void InitializeComponent()
            {
                this.components = new System.ComponentModel.Container();
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
                this.timerClock = new System.Windows.Forms.Timer(this.components);
                this.imageListStatus = new System.Windows.Forms.ImageList(this.components);
                this.barMainMenu = new DevComponents.DotNetBar.Bar();
                this.menuItemFile = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemNewProject = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemOpenProject = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemImportProject = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemRecentProjects = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemSaveProject = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemCheckProject = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemExportProject = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemCloseProject = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemCompare = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemExit = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemEdit = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemUndo = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemRedo = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemCopy = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemCut = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemPaste = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemSelectPaste = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemInputformula = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemClearContent = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemClearFormat = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemClearAll = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemMoveUp = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemMoveDown = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemMergeCells = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemInsertMenu = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemInsertRow = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemInsertRowAfter = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemInsertColumn = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemInsertSheet = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemInsertSheetAfter = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemDeleteMenu = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemDeleteRow = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemDeleteRowRange = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemDeleteColumn = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemDeleteSheet = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemDeleteSheetRange = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemFind = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemView = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemStyle = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemLoginSet = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemOnlineCommunication = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemAutoSave = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemShowbar = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemShowStatus = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemShowTree = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemAppSet = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemTools = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemCalculate = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemSummary = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemRecalculate = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemNodeMenu = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemExpandNodes = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemCollapseNodes = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemAddNode = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemRenameNode = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemDeleteNode = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemMoveNodeUp = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemMoveNodeDown = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemImportData = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemExportData = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemCopyNode = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemPasteNode = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemRefresh = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemPreview = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemLock = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemPrint = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemWindow = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemCloseAllWindows = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemData = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemDataImport = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemDataExport = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemDataBackup = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemDataRestore = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemDataUpgrade = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemDataClear = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemVersion = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemHelp = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemUserManual = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemSkin = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemSkinBlue = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemSkinSilver = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemSkinBlack = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemSkinVista = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemSkinWindows7 = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemSpecialChars = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemClipboard = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemScreenCapture = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemContents = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemTips = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemFaq = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemCheckUpdate = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemRemoteAssist = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemWebsite = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemForum = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemFeedback = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemRegister = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemContactUs = new DevComponents.DotNetBar.ButtonItem();
                this.menuItemAbout = new DevComponents.DotNetBar.ButtonItem();
                this.barToolbar = new DevComponents.DotNetBar.Bar();
                this.toolbarNew = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarOpen = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarSave = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarCopyProject = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarCheck = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarCompare = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarView = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarViewNormal = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarViewDetail = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarViewSimple = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarExpand = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarExpandAll = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarExpandLevel = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarCollapse = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarCollapseAll = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarCollapseLevel = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarCad = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarConvert = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarCalculator = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarReport = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarSummary = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarSettings = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarPrintPreview = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarPrintProject = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarExport = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarLogin = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarReplace = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarExit = new DevComponents.DotNetBar.ButtonItem();
                this.toolbarAbout = new DevComponents.DotNetBar.ButtonItem();
                this.barStatus = new DevComponents.DotNetBar.Bar();
                this.labelItemStatusTitle = new DevComponents.DotNetBar.LabelItem();
                this.labelItemStatusMessage = new DevComponents.DotNetBar.LabelItem();
                this.labelItemProgressText = new DevComponents.DotNetBar.LabelItem();
                this.progressBarItemStatus = new DevComponents.DotNetBar.ProgressBarItem();
                this.UpdateTimeItem = new DevComponents.DotNetBar.LabelItem();
                this.menuStrip = new System.Windows.Forms.MenuStrip();
                this.timerAutoSave = new System.Windows.Forms.Timer(this.components);
                this.superTooltip = new DevComponents.DotNetBar.SuperTooltip();
                this.menuItemBackup = new DevComponents.DotNetBar.ButtonItem();
                ((System.ComponentModel.ISupportInitialize)(this.barMainMenu)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.barToolbar)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.barStatus)).BeginInit();
                this.SuspendLayout();
                // 
                // timerClock
                // 
                this.timerClock.Interval = 1000;
                this.timerClock.Tick += new System.EventHandler(this.timerClock_Tick);
                // 
                // imageListStatus
                // 
                this.imageListStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStatus.ImageStream")));
                this.imageListStatus.TransparentColor = System.Drawing.Color.Transparent;
                this.imageListStatus.Images.SetKeyName(0, "image0.png");
                this.imageListStatus.Images.SetKeyName(1, "image1.png");
                this.imageListStatus.Images.SetKeyName(2, "image2.png");
                this.imageListStatus.Images.SetKeyName(3, "image3.png");
                this.imageListStatus.Images.SetKeyName(4, "image4.png");
                this.imageListStatus.Images.SetKeyName(5, "image5.png");
                this.imageListStatus.Images.SetKeyName(6, "image6.png");
                this.imageListStatus.Images.SetKeyName(7, "image7.png");
                // 
                // barMainMenu
                // 
                this.barMainMenu.AccessibleDescription = "DotNetBar Bar (barMainMenu)";
                this.barMainMenu.AccessibleName = "DotNetBar Bar";
                this.barMainMenu.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuBar;
                this.barMainMenu.BarType = DevComponents.DotNetBar.eBarType.MenuBar;
                this.barMainMenu.Dock = System.Windows.Forms.DockStyle.Top;
                this.barMainMenu.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.barMainMenu.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.menuItemFile,
                this.menuItemEdit,
                this.menuItemView,
                this.menuItemTools,
                this.menuItemWindow,
                this.menuItemData,
                this.menuItemVersion,
                this.menuItemHelp});
                this.barMainMenu.Location = new System.Drawing.Point(0, 0);
                this.barMainMenu.LockDockPosition = true;
                this.barMainMenu.MenuBar = true;
                this.barMainMenu.Name = "barMainMenu";
                this.barMainMenu.Size = new System.Drawing.Size(1064, 26);
                this.barMainMenu.Stretch = true;
                this.barMainMenu.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
                this.barMainMenu.TabIndex = 4;
                this.barMainMenu.TabStop = false;
                this.barMainMenu.Text = "Main Menu";
                // 
                // menuItemFile
                // 
                this.menuItemFile.AutoCollapseOnClick = false;
                this.menuItemFile.Category = "File";
                this.menuItemFile.GlobalName = "menuItemFile";
                this.menuItemFile.Name = "menuItemFile";
                this.menuItemFile.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.menuItemNewProject,
                this.menuItemOpenProject,
                this.menuItemImportProject,
                this.menuItemRecentProjects,
                this.menuItemSaveProject,
                this.menuItemCheckProject,
                this.menuItemExportProject,
                this.menuItemBackup,
                this.menuItemCloseProject,
                this.menuItemCompare,
                this.menuItemExit});
                this.menuItemFile.Text = "File";
                // 
                // menuItemNewProject
                // 
                this.menuItemNewProject.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
                this.menuItemNewProject.Category = "File";
                this.menuItemNewProject.GlobalName = "menuItemNewProject";
                this.menuItemNewProject.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd;
                this.menuItemNewProject.ImageIndex = 10;
                this.menuItemNewProject.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.menuItemNewProject.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleIfRecentlyUsed;
                this.menuItemNewProject.Name = "menuItemNewProject";
                this.menuItemNewProject.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemNewProject.Text = "New Project";
                this.menuItemNewProject.Tooltip = "New Project";
                this.menuItemNewProject.Click += new System.EventHandler(this.itemNewProject_Click);
                // 
                // menuItemOpenProject
                // 
                this.menuItemOpenProject.Category = "File";
                this.menuItemOpenProject.GlobalName = "menuItemOpenProject";
                this.menuItemOpenProject.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd1;
                this.menuItemOpenProject.ImageIndex = 11;
                this.menuItemOpenProject.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.menuItemOpenProject.Name = "menuItemOpenProject";
                this.menuItemOpenProject.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemOpenProject.Text = "Open Project";
                this.menuItemOpenProject.Tooltip = "Open Project";
                this.menuItemOpenProject.Click += new System.EventHandler(this.recentProject_Click);
                // 
                // menuItemImportProject
                // 
                this.menuItemImportProject.BeginGroup = true;
                this.menuItemImportProject.Category = "File";
                this.menuItemImportProject.GlobalName = "menuItemImportProject";
                this.menuItemImportProject.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd3;
                this.menuItemImportProject.ImageIndex = 17;
                this.menuItemImportProject.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.menuItemImportProject.Name = "menuItemImportProject";
                this.menuItemImportProject.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemImportProject.Text = "Import Project";
                this.menuItemImportProject.Tooltip = "Import Project";
                this.menuItemImportProject.Click += new System.EventHandler(this.menuItemImportProject_Click);
                // 
                // menuItemRecentProjects
                // 
                this.menuItemRecentProjects.Category = "File";
                this.menuItemRecentProjects.GlobalName = "menuItemRecentProjects";
                this.menuItemRecentProjects.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleIfRecentlyUsed;
                this.menuItemRecentProjects.Name = "menuItemRecentProjects";
                this.menuItemRecentProjects.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemRecentProjects.Text = "Recent Projects";
                this.menuItemRecentProjects.Click += new System.EventHandler(this.projinfoTool_recentProjEvent);
                // 
                // menuItemSaveProject
                // 
                this.menuItemSaveProject.BeginGroup = true;
                this.menuItemSaveProject.Category = "File";
                this.menuItemSaveProject.GlobalName = "menuItemSaveProject";
                this.menuItemSaveProject.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd2;
                this.menuItemSaveProject.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleIfRecentlyUsed;
                this.menuItemSaveProject.Name = "menuItemSaveProject";
                this.menuItemSaveProject.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemSaveProject.Text = "Save Project";
                this.menuItemSaveProject.Click += new System.EventHandler(this.newMenuSave_Click);
                // 
                // menuItemCheckProject
                // 
                this.menuItemCheckProject.BeginGroup = true;
                this.menuItemCheckProject.Category = "File";
                this.menuItemCheckProject.GlobalName = "menuItemCheckProject";
                this.menuItemCheckProject.Image = global::BELMETRO.UI.Properties.Resources.toolbar_common_17_hd;
                this.menuItemCheckProject.ImageIndex = 14;
                this.menuItemCheckProject.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.menuItemCheckProject.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleIfRecentlyUsed;
                this.menuItemCheckProject.Name = "menuItemCheckProject";
                this.menuItemCheckProject.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemCheckProject.Text = "Check Project";
                this.menuItemCheckProject.Tooltip = "Check Project";
                this.menuItemCheckProject.Click += new System.EventHandler(this.menuItemCheckProject_Click);
                // 
                // menuItemExportProject
                // 
                this.menuItemExportProject.BeginGroup = true;
                this.menuItemExportProject.Category = "File";
                this.menuItemExportProject.GlobalName = "menuItemExportProject";
                this.menuItemExportProject.ImageIndex = 13;
                this.menuItemExportProject.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.menuItemExportProject.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleIfRecentlyUsed;
                this.menuItemExportProject.Name = "menuItemExportProject";
                this.menuItemExportProject.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemExportProject.Text = "Export Project";
                this.menuItemExportProject.Tooltip = "Export Project";
                this.menuItemExportProject.Click += new System.EventHandler(this.newMenuSendProject_Click);
                // 
                // menuItemCloseProject
                // 
                this.menuItemCloseProject.Category = "File";
                this.menuItemCloseProject.GlobalName = "menuItemCloseProject";
                this.menuItemCloseProject.Name = "menuItemCloseProject";
                this.menuItemCloseProject.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemCloseProject.Text = "Close Project";
                this.menuItemCloseProject.Tooltip = "Close Project";
                this.menuItemCloseProject.Click += new System.EventHandler(this.itemCloseProj_Click);
                // 
                // menuItemCompare
                // 
                this.menuItemCompare.BeginGroup = true;
                this.menuItemCompare.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd4;
                this.menuItemCompare.Name = "menuItemCompare";
                this.menuItemCompare.Text = "Compare";
                this.menuItemCompare.Tooltip = "Compare";
                this.menuItemCompare.Click += new System.EventHandler(this.newMenuFind_Click);
                // 
                // menuItemExit
                // 
                this.menuItemExit.Name = "menuItemExit";
                this.menuItemExit.Text = "Exit";
                this.menuItemExit.Click += new System.EventHandler(this.projinfoTool_CloseApplication);
                // 
                // menuItemEdit
                // 
                this.menuItemEdit.AutoCollapseOnClick = false;
                this.menuItemEdit.Category = "Edit";
                this.menuItemEdit.GlobalName = "menuItemEdit";
                this.menuItemEdit.Name = "menuItemEdit";
                this.menuItemEdit.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.menuItemUndo,
                this.menuItemRedo,
                this.menuItemCopy,
                this.menuItemCut,
                this.menuItemPaste,
                this.menuItemSelectPaste,
                this.menuItemInputformula,
                this.menuItemClearContent,
                this.menuItemClearFormat,
                this.menuItemClearAll,
                this.menuItemMoveUp,
                this.menuItemMoveDown,
                this.menuItemMergeCells,
                this.menuItemInsertMenu,
                this.menuItemDeleteMenu,
                this.menuItemFind});
                this.menuItemEdit.Text = "Edit";
                // 
                // menuItemUndo
                // 
                this.menuItemUndo.Category = "Edit";
                this.menuItemUndo.Enabled = false;
                this.menuItemUndo.GlobalName = "menuItemUndo";
                this.menuItemUndo.Image = global::BELMETRO.UI.Properties.Resources.cell_toobar4;
                this.menuItemUndo.ImageIndex = 19;
                this.menuItemUndo.Name = "menuItemUndo";
                this.menuItemUndo.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemUndo.Text = "Undo";
                this.menuItemUndo.Tooltip = "Undo";
                this.menuItemUndo.Click += new System.EventHandler(this.newMenuUndo_Click);
                // 
                // menuItemRedo
                // 
                this.menuItemRedo.Category = "Edit";
                this.menuItemRedo.Enabled = false;
                this.menuItemRedo.GlobalName = "menuItemRedo";
                this.menuItemRedo.Image = global::BELMETRO.UI.Properties.Resources.cell_toobar5;
                this.menuItemRedo.ImageIndex = 5;
                this.menuItemRedo.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleIfRecentlyUsed;
                this.menuItemRedo.Name = "menuItemRedo";
                this.menuItemRedo.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemRedo.Text = "Redo";
                this.menuItemRedo.Tooltip = "Redo";
                this.menuItemRedo.Click += new System.EventHandler(this.newMenuRedo_Click);
                // 
                // menuItemCopy
                // 
                this.menuItemCopy.BeginGroup = true;
                this.menuItemCopy.Category = "Edit";
                this.menuItemCopy.Enabled = false;
                this.menuItemCopy.GlobalName = "menuItemCopy";
                this.menuItemCopy.Image = global::BELMETRO.UI.Properties.Resources.cell_Toolbar_1;
                this.menuItemCopy.ImageIndex = 4;
                this.menuItemCopy.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleIfRecentlyUsed;
                this.menuItemCopy.Name = "menuItemCopy";
                this.menuItemCopy.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemCopy.Text = "Copy";
                this.menuItemCopy.Click += new System.EventHandler(this.newMenuCopy_Click);
                // 
                // menuItemCut
                // 
                this.menuItemCut.Category = "Edit";
                this.menuItemCut.Enabled = false;
                this.menuItemCut.GlobalName = "menuItemCut";
                this.menuItemCut.Image = global::BELMETRO.UI.Properties.Resources.cell_toobar2;
                this.menuItemCut.ImageIndex = 12;
                this.menuItemCut.Name = "menuItemCut";
                this.menuItemCut.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemCut.Text = "Cut";
                this.menuItemCut.Tooltip = "Cut";
                this.menuItemCut.Click += new System.EventHandler(this.newMenuCut_Click);
                // 
                // menuItemPaste
                // 
                this.menuItemPaste.Category = "Edit";
                this.menuItemPaste.Enabled = false;
                this.menuItemPaste.GlobalName = "menuItemPaste";
                this.menuItemPaste.Image = global::BELMETRO.UI.Properties.Resources.cell_toobar3;
                this.menuItemPaste.ImageIndex = 2;
                this.menuItemPaste.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleIfRecentlyUsed;
                this.menuItemPaste.Name = "menuItemPaste";
                this.menuItemPaste.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemPaste.Text = "Paste";
                this.menuItemPaste.Tooltip = "Paste";
                this.menuItemPaste.Click += new System.EventHandler(this.newMenuPaste_Click);
                // 
                // menuItemSelectPaste
                // 
                this.menuItemSelectPaste.Category = "Edit";
                this.menuItemSelectPaste.Enabled = false;
                this.menuItemSelectPaste.GlobalName = "menuItemSelectPaste";
                this.menuItemSelectPaste.Name = "menuItemSelectPaste";
                this.menuItemSelectPaste.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemSelectPaste.Text = "Paste Special";
                this.menuItemSelectPaste.Tooltip = "Paste Special";
                this.menuItemSelectPaste.Click += new System.EventHandler(this.newMenuSelectPaste_Click);
                // 
                // menuItemInputformula
                // 
                this.menuItemInputformula.BeginGroup = true;
                this.menuItemInputformula.Category = "Edit";
                this.menuItemInputformula.Enabled = false;
                this.menuItemInputformula.GlobalName = "menuItemInputformula";
                this.menuItemInputformula.Image = global::BELMETRO.UI.Properties.Resources.cell_toobar20;
                this.menuItemInputformula.ImageIndex = 7;
                this.menuItemInputformula.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleIfRecentlyUsed;
                this.menuItemInputformula.Name = "menuItemInputformula";
                this.menuItemInputformula.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemInputformula.Text = "Input Formula";
                this.menuItemInputformula.Tooltip = "Input Formula";
                this.menuItemInputformula.Click += new System.EventHandler(this.newMenuFormulaInput_Click);
                // 
                // menuItemClearContent
                // 
                this.menuItemClearContent.BeginGroup = true;
                this.menuItemClearContent.Category = "Edit";
                this.menuItemClearContent.Enabled = false;
                this.menuItemClearContent.GlobalName = "menuItemClearContent";
                this.menuItemClearContent.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleIfRecentlyUsed;
                this.menuItemClearContent.Name = "menuItemClearContent";
                this.menuItemClearContent.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemClearContent.Text = "Clear Content";
                this.menuItemClearContent.Tooltip = "Clear Content";
                this.menuItemClearContent.Click += new System.EventHandler(this.newMenuClearText_Click);
                // 
                // menuItemClearFormat
                // 
                this.menuItemClearFormat.Enabled = false;
                this.menuItemClearFormat.Name = "menuItemClearFormat";
                this.menuItemClearFormat.Text = "Clear Format";
                this.menuItemClearFormat.Click += new System.EventHandler(this.menuItemClearFormat_Click);
                // 
                // menuItemClearAll
                // 
                this.menuItemClearAll.Category = "Edit";
                this.menuItemClearAll.Enabled = false;
                this.menuItemClearAll.GlobalName = "menuItemClearAll";
                this.menuItemClearAll.ImageIndex = 15;
                this.menuItemClearAll.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleIfRecentlyUsed;
                this.menuItemClearAll.Name = "menuItemClearAll";
                this.menuItemClearAll.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemClearAll.Text = "Clear All";
                this.menuItemClearAll.Tooltip = "Clear All";
                this.menuItemClearAll.Click += new System.EventHandler(this.newMenuClearAll_Click);
                // 
                // menuItemMoveUp
                // 
                this.menuItemMoveUp.BeginGroup = true;
                this.menuItemMoveUp.Enabled = false;
                this.menuItemMoveUp.Image = global::BELMETRO.UI.Properties.Resources.cell_toobar2_hd18;
                this.menuItemMoveUp.Name = "menuItemMoveUp";
                this.menuItemMoveUp.Text = "Move Up";
                this.menuItemMoveUp.Tooltip = "Move Up";
                this.menuItemMoveUp.Click += new System.EventHandler(this.newMenuUp_Click);
                // 
                // menuItemMoveDown
                // 
                this.menuItemMoveDown.Enabled = false;
                this.menuItemMoveDown.Image = global::BELMETRO.UI.Properties.Resources.cell_toobar2_hd17;
                this.menuItemMoveDown.Name = "menuItemMoveDown";
                this.menuItemMoveDown.Text = "Move Down";
                this.menuItemMoveDown.Click += new System.EventHandler(this.newMenuDown_Click);
                // 
                // menuItemMergeCells
                // 
                this.menuItemMergeCells.BeginGroup = true;
                this.menuItemMergeCells.Enabled = false;
                this.menuItemMergeCells.Image = global::BELMETRO.UI.Properties.Resources.cell_toobar2_hd20;
                this.menuItemMergeCells.Name = "menuItemMergeCells";
                this.menuItemMergeCells.Text = "Merge Cells";
                this.menuItemMergeCells.Tooltip = "Merge Cells";
                this.menuItemMergeCells.Click += new System.EventHandler(this.menuItemMergeCells_Click);
                // 
                // menuItemInsertMenu
                // 
                this.menuItemInsertMenu.BeginGroup = true;
                this.menuItemInsertMenu.Name = "menuItemInsertMenu";
                this.menuItemInsertMenu.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.menuItemInsertRow,
                this.menuItemInsertRowAfter,
                this.menuItemInsertColumn,
                this.menuItemInsertSheet,
                this.menuItemInsertSheetAfter});
                this.menuItemInsertMenu.Text = "Insert";
                // 
                // menuItemInsertRow
                // 
                this.menuItemInsertRow.Enabled = false;
                this.menuItemInsertRow.Image = global::BELMETRO.UI.Properties.Resources.cell_toobar2_hd2;
                this.menuItemInsertRow.Name = "menuItemInsertRow";
                this.menuItemInsertRow.Text = "Insert Row";
                this.menuItemInsertRow.Click += new System.EventHandler(this.newMenuInsertRow_Click);
                // 
                // menuItemInsertRowAfter
                // 
                this.menuItemInsertRowAfter.Enabled = false;
                this.menuItemInsertRowAfter.Image = global::BELMETRO.UI.Properties.Resources.cell_toobar2_hd5;
                this.menuItemInsertRowAfter.Name = "menuItemInsertRowAfter";
                this.menuItemInsertRowAfter.Text = "Insert Row After";
                this.menuItemInsertRowAfter.Click += new System.EventHandler(this.newMenuAppendRow_Click);
                // 
                // menuItemInsertColumn
                // 
                this.menuItemInsertColumn.Enabled = false;
                this.menuItemInsertColumn.Image = global::BELMETRO.UI.Properties.Resources.cell_toobar3_hd1;
                this.menuItemInsertColumn.Name = "menuItemInsertColumn";
                this.menuItemInsertColumn.Text = "Insert Column";
                this.menuItemInsertColumn.Click += new System.EventHandler(this.newMenuInsertCol_Click);
                // 
                // menuItemInsertSheet
                // 
                this.menuItemInsertSheet.BeginGroup = true;
                this.menuItemInsertSheet.Enabled = false;
                this.menuItemInsertSheet.Name = "menuItemInsertSheet";
                this.menuItemInsertSheet.Text = "Insert Sheet";
                this.menuItemInsertSheet.Click += new System.EventHandler(this.newMenuBlank_Click);
                // 
                // menuItemInsertSheetAfter
                // 
                this.menuItemInsertSheetAfter.Enabled = false;
                this.menuItemInsertSheetAfter.Name = "menuItemInsertSheetAfter";
                this.menuItemInsertSheetAfter.Text = "Insert Sheet After";
                this.menuItemInsertSheetAfter.Click += new System.EventHandler(this.menuItemInsertSheetAfter_Click);
                // 
                // menuItemDeleteMenu
                // 
                this.menuItemDeleteMenu.Name = "menuItemDeleteMenu";
                this.menuItemDeleteMenu.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.menuItemDeleteRow,
                this.menuItemDeleteRowRange,
                this.menuItemDeleteColumn,
                this.menuItemDeleteSheet,
                this.menuItemDeleteSheetRange});
                this.menuItemDeleteMenu.Text = "Delete";
                // 
                // menuItemDeleteRow
                // 
                this.menuItemDeleteRow.Enabled = false;
                this.menuItemDeleteRow.Image = global::BELMETRO.UI.Properties.Resources.cell_toobar2_hd1;
                this.menuItemDeleteRow.Name = "menuItemDeleteRow";
                this.menuItemDeleteRow.Text = "Delete Row";
                this.menuItemDeleteRow.Click += new System.EventHandler(this.newMenuDeleteRow_Click);
                // 
                // menuItemDeleteRowRange
                // 
                this.menuItemDeleteRowRange.Enabled = false;
                this.menuItemDeleteRowRange.Image = global::BELMETRO.UI.Properties.Resources.cell_toobar4_hd;
                this.menuItemDeleteRowRange.Name = "menuItemDeleteRowRange";
                this.menuItemDeleteRowRange.Text = "Delete Rows";
                this.menuItemDeleteRowRange.Click += new System.EventHandler(this.menuItemDeleteRowRange_Click);
                // 
                // menuItemDeleteColumn
                // 
                this.menuItemDeleteColumn.Enabled = false;
                this.menuItemDeleteColumn.Image = global::BELMETRO.UI.Properties.Resources.cell_toobar3_hd1;
                this.menuItemDeleteColumn.Name = "menuItemDeleteColumn";
                this.menuItemDeleteColumn.Text = "Delete Column";
                this.menuItemDeleteColumn.Click += new System.EventHandler(this.newMenuDelCol_Click);
                // 
                // menuItemDeleteSheet
                // 
                this.menuItemDeleteSheet.BeginGroup = true;
                this.menuItemDeleteSheet.Enabled = false;
                this.menuItemDeleteSheet.Name = "menuItemDeleteSheet";
                this.menuItemDeleteSheet.Text = "Delete Sheet";
                this.menuItemDeleteSheet.Click += new System.EventHandler(this.menuItemDeleteSheet_Click);
                // 
                // menuItemDeleteSheetRange
                // 
                this.menuItemDeleteSheetRange.Enabled = false;
                this.menuItemDeleteSheetRange.Name = "menuItemDeleteSheetRange";
                this.menuItemDeleteSheetRange.Text = "Delete Sheets";
                this.menuItemDeleteSheetRange.Click += new System.EventHandler(this.menuItemDeleteSheet_Click);
                // 
                // menuItemFind
                // 
                this.menuItemFind.BeginGroup = true;
                this.menuItemFind.Enabled = false;
                this.menuItemFind.Image = global::BELMETRO.UI.Properties.Resources.cell_toobar2_hd19;
                this.menuItemFind.Name = "menuItemFind";
                this.menuItemFind.Text = "Find";
                this.menuItemFind.Click += new System.EventHandler(this.newMenuFind_Click);
                // 
                // menuItemView
                // 
                this.menuItemView.AutoCollapseOnClick = false;
                this.menuItemView.Category = "View";
                this.menuItemView.GlobalName = "menuItemView";
                this.menuItemView.Name = "menuItemView";
                this.menuItemView.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.menuItemStyle,
                this.menuItemLoginSet,
                this.menuItemOnlineCommunication,
                this.menuItemAutoSave,
                this.menuItemShowbar,
                this.menuItemShowStatus,
                this.menuItemShowTree,
                this.menuItemAppSet});
                this.menuItemView.Text = "View";
                // 
                // menuItemStyle
                // 
                this.menuItemStyle.Category = "View";
                this.menuItemStyle.GlobalName = "menuItemStyle";
                this.menuItemStyle.ImageIndex = 0;
                this.menuItemStyle.Name = "menuItemStyle";
                this.menuItemStyle.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemStyle.Text = "Style";
                // 
                // menuItemLoginSet
                // 
                this.menuItemLoginSet.BeginGroup = true;
                this.menuItemLoginSet.Category = "View";
                this.menuItemLoginSet.GlobalName = "menuItemLoginSet";
                this.menuItemLoginSet.Image = global::BELMETRO.UI.Properties.Resources.toolbar_common_18_hd;
                this.menuItemLoginSet.ImageIndex = 8;
                this.menuItemLoginSet.Name = "menuItemLoginSet";
                this.menuItemLoginSet.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemLoginSet.Text = "Login Settings";
                this.menuItemLoginSet.Click += new System.EventHandler(this.newMenuLoginMangaer_Click);
                // 
                // menuItemOnlineCommunication
                // 
                this.menuItemOnlineCommunication.BeginGroup = true;
                this.menuItemOnlineCommunication.Category = "View";
                this.menuItemOnlineCommunication.Checked = true;
                this.menuItemOnlineCommunication.GlobalName = "menuItemOnlineCommunication";
                this.menuItemOnlineCommunication.ImageIndex = 18;
                this.menuItemOnlineCommunication.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleIfRecentlyUsed;
                this.menuItemOnlineCommunication.Name = "menuItemOnlineCommunication";
                this.menuItemOnlineCommunication.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemOnlineCommunication.Text = "Online Communication";
                this.menuItemOnlineCommunication.Visible = false;
                this.menuItemOnlineCommunication.Click += new System.EventHandler(this.newMenuOnlineCommunication_Click);
                // 
                // menuItemAutoSave
                // 
                this.menuItemAutoSave.Checked = true;
                this.menuItemAutoSave.Name = "menuItemAutoSave";
                this.menuItemAutoSave.Text = "Auto Save";
                this.menuItemAutoSave.Click += new System.EventHandler(this.menuItemAutoSave_Click);
                // 
                // menuItemShowbar
                // 
                this.menuItemShowbar.Category = "View";
                this.menuItemShowbar.Checked = true;
                this.menuItemShowbar.GlobalName = "menuItemShowbar";
                this.menuItemShowbar.ImageIndex = 20;
                this.menuItemShowbar.Name = "menuItemShowbar";
                this.menuItemShowbar.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemShowbar.Text = "Toolbar";
                this.menuItemShowbar.Click += new System.EventHandler(this.itemViewStandSheetBar_Click);
                // 
                // menuItemShowStatus
                // 
                this.menuItemShowStatus.Category = "View";
                this.menuItemShowStatus.Checked = true;
                this.menuItemShowStatus.GlobalName = "menuItemShowStatus";
                this.menuItemShowStatus.ImageIndex = 9;
                this.menuItemShowStatus.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleIfRecentlyUsed;
                this.menuItemShowStatus.Name = "menuItemShowStatus";
                this.menuItemShowStatus.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemShowStatus.Text = "Status Bar";
                this.menuItemShowStatus.Click += new System.EventHandler(this.ShowStatusBar_Click);
                // 
                // menuItemShowTree
                // 
                this.menuItemShowTree.Name = "menuItemShowTree";
                this.menuItemShowTree.Text = "Project Tree";
                this.menuItemShowTree.Click += new System.EventHandler(this.menuItemShowTree_Click);
                // 
                // menuItemAppSet
                // 
                this.menuItemAppSet.BeginGroup = true;
                this.menuItemAppSet.Category = "View";
                this.menuItemAppSet.GlobalName = "menuItemAppSet";
                this.menuItemAppSet.ImageIndex = 1;
                this.menuItemAppSet.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleIfRecentlyUsed;
                this.menuItemAppSet.Name = "menuItemAppSet";
                this.menuItemAppSet.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemAppSet.Text = "Options";
                this.menuItemAppSet.Click += new System.EventHandler(this.MenuItemSystemConfig_Click);
                // 
                // menuItemTools
                // 
                this.menuItemTools.AutoCollapseOnClick = false;
                this.menuItemTools.Category = "Tools";
                this.menuItemTools.GlobalName = "menuItemTools";
                this.menuItemTools.Name = "menuItemTools";
                this.menuItemTools.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.menuItemCalculate,
                this.menuItemSummary,
                this.menuItemRecalculate,
                this.menuItemNodeMenu,
                this.menuItemAddNode,
                this.menuItemRenameNode,
                this.menuItemDeleteNode,
                this.menuItemMoveNodeUp,
                this.menuItemMoveNodeDown,
                this.menuItemImportData,
                this.menuItemExportData,
                this.menuItemCopyNode,
                this.menuItemPasteNode,
                this.menuItemRefresh,
                this.menuItemPreview,
                this.menuItemLock,
                this.menuItemPrint});
                this.menuItemTools.Text = "Tools";
                // 
                // menuItemCalculate
                // 
                this.menuItemCalculate.Category = "Tools";
                this.menuItemCalculate.Enabled = false;
                this.menuItemCalculate.GlobalName = "menuItemCalculate";
                this.menuItemCalculate.Image = global::BELMETRO.UI.Properties.Resources.toolbar_common_16_hd;
                this.menuItemCalculate.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleIfRecentlyUsed;
                this.menuItemCalculate.Name = "menuItemCalculate";
                this.menuItemCalculate.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemCalculate.Text = "Calculate";
                this.menuItemCalculate.Click += new System.EventHandler(this.menuItemCalculate_Click);
                // 
                // menuItemSummary
                // 
                this.menuItemSummary.Category = "Tools";
                this.menuItemSummary.Enabled = false;
                this.menuItemSummary.GlobalName = "menuItemSummary";
                this.menuItemSummary.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd6;
                this.menuItemSummary.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleIfRecentlyUsed;
                this.menuItemSummary.Name = "menuItemSummary";
                this.menuItemSummary.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemSummary.Text = "Summary";
                this.menuItemSummary.Click += new System.EventHandler(this.menuItemSummary_Click);
                // 
                // menuItemRecalculate
                // 
                this.menuItemRecalculate.Enabled = false;
                this.menuItemRecalculate.Name = "menuItemRecalculate";
                this.menuItemRecalculate.Text = "Recalculate";
                this.menuItemRecalculate.Click += new System.EventHandler(this.menuItemCalculate_Click);
                // 
                // menuItemNodeMenu
                // 
                this.menuItemNodeMenu.BeginGroup = true;
                this.menuItemNodeMenu.Name = "menuItemNodeMenu";
                this.menuItemNodeMenu.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.menuItemExpandNodes,
                this.menuItemCollapseNodes});
                this.menuItemNodeMenu.Text = "Nodes";
                // 
                // menuItemExpandNodes
                // 
                this.menuItemExpandNodes.Enabled = false;
                this.menuItemExpandNodes.Image = global::BELMETRO.UI.Properties.Resources.tree_node_3;
                this.menuItemExpandNodes.Name = "menuItemExpandNodes";
                this.menuItemExpandNodes.Text = "Expand Nodes";
                this.menuItemExpandNodes.Click += new System.EventHandler(this.buttonItemExpland_Click);
                // 
                // menuItemCollapseNodes
                // 
                this.menuItemCollapseNodes.Enabled = false;
                this.menuItemCollapseNodes.Image = global::BELMETRO.UI.Properties.Resources.tree_node_3;
                this.menuItemCollapseNodes.Name = "menuItemCollapseNodes";
                this.menuItemCollapseNodes.Text = "Collapse Nodes";
                this.menuItemCollapseNodes.Click += new System.EventHandler(this.buttonItemCollopad_Click);
                // 
                // menuItemAddNode
                // 
                this.menuItemAddNode.Enabled = false;
                this.menuItemAddNode.Image = global::BELMETRO.UI.Properties.Resources.toolbar_common_14_hd;
                this.menuItemAddNode.Name = "menuItemAddNode";
                this.menuItemAddNode.Text = "Add Node";
                this.menuItemAddNode.Click += new System.EventHandler(this.newMenuAddProject_Click);
                // 
                // menuItemRenameNode
                // 
                this.menuItemRenameNode.Enabled = false;
                this.menuItemRenameNode.Name = "menuItemRenameNode";
                this.menuItemRenameNode.Text = "Rename Node";
                this.menuItemRenameNode.Click += new System.EventHandler(this.newMenuRename_Click);
                // 
                // menuItemDeleteNode
                // 
                this.menuItemDeleteNode.Enabled = false;
                this.menuItemDeleteNode.Image = global::BELMETRO.UI.Properties.Resources.toolbar_common_19_hd;
                this.menuItemDeleteNode.Name = "menuItemDeleteNode";
                this.menuItemDeleteNode.Text = "Delete Node";
                this.menuItemDeleteNode.Click += new System.EventHandler(this.newMenuDelete_Click);
                // 
                // menuItemMoveNodeUp
                // 
                this.menuItemMoveNodeUp.BeginGroup = true;
                this.menuItemMoveNodeUp.Enabled = false;
                this.menuItemMoveNodeUp.Image = global::BELMETRO.UI.Properties.Resources.toolbar_common_7_hd;
                this.menuItemMoveNodeUp.Name = "menuItemMoveNodeUp";
                this.menuItemMoveNodeUp.Text = "Move Node Up";
                this.menuItemMoveNodeUp.Click += new System.EventHandler(this.newMenuUp_Click);
                // 
                // menuItemMoveNodeDown
                // 
                this.menuItemMoveNodeDown.Enabled = false;
                this.menuItemMoveNodeDown.Name = "menuItemMoveNodeDown";
                this.menuItemMoveNodeDown.Text = "Move Node Down";
                this.menuItemMoveNodeDown.Click += new System.EventHandler(this.newMenuDown_Click);
                // 
                // menuItemImportData
                // 
                this.menuItemImportData.BeginGroup = true;
                this.menuItemImportData.Enabled = false;
                this.menuItemImportData.Image = global::BELMETRO.UI.Properties.Resources.toolbar_common_5_hd;
                this.menuItemImportData.Name = "menuItemImportData";
                this.menuItemImportData.Text = "Import Data";
                this.menuItemImportData.Click += new System.EventHandler(this.newMenuImportDir_Click);
                // 
                // menuItemExportData
                // 
                this.menuItemExportData.Enabled = false;
                this.menuItemExportData.Image = global::BELMETRO.UI.Properties.Resources.toolbar_common_6_hd;
                this.menuItemExportData.Name = "menuItemExportData";
                this.menuItemExportData.Text = "Export Data";
                this.menuItemExportData.Click += new System.EventHandler(this.newMenuExportDir_Click);
                // 
                // menuItemCopyNode
                // 
                this.menuItemCopyNode.BeginGroup = true;
                this.menuItemCopyNode.Enabled = false;
                this.menuItemCopyNode.Image = global::BELMETRO.UI.Properties.Resources.toolbar_common_9_hd1;
                this.menuItemCopyNode.Name = "menuItemCopyNode";
                this.menuItemCopyNode.Text = "Copy Node";
                this.menuItemCopyNode.Click += new System.EventHandler(this.newMenuCopyFile_Click);
                // 
                // menuItemPasteNode
                // 
                this.menuItemPasteNode.Enabled = false;
                this.menuItemPasteNode.Name = "menuItemPasteNode";
                this.menuItemPasteNode.Text = "Paste Node";
                this.menuItemPasteNode.Click += new System.EventHandler(this.newMenuPaste_Click_1);
                // 
                // menuItemRefresh
                // 
                this.menuItemRefresh.Enabled = false;
                this.menuItemRefresh.Image = global::BELMETRO.UI.Properties.Resources.toolbar_common_8_hd;
                this.menuItemRefresh.Name = "menuItemRefresh";
                this.menuItemRefresh.Text = "Refresh";
                this.menuItemRefresh.Click += new System.EventHandler(this.menuItemRefresh_Click);
                // 
                // menuItemPreview
                // 
                this.menuItemPreview.BeginGroup = true;
                this.menuItemPreview.Enabled = false;
                this.menuItemPreview.Image = global::BELMETRO.UI.Properties.Resources.toolbar_common_11_hd;
                this.menuItemPreview.Name = "menuItemPreview";
                this.menuItemPreview.Text = "Preview";
                this.menuItemPreview.Click += new System.EventHandler(this.newMenuPrintPreview_Click);
                // 
                // menuItemLock
                // 
                this.menuItemLock.BeginGroup = true;
                this.menuItemLock.Enabled = false;
                this.menuItemLock.Name = "menuItemLock";
                this.menuItemLock.Text = "Lock";
                this.menuItemLock.Click += new System.EventHandler(this.menuItemLock_Click);
                // 
                // menuItemPrint
                // 
                this.menuItemPrint.BeginGroup = true;
                this.menuItemPrint.Enabled = false;
                this.menuItemPrint.Image = global::BELMETRO.UI.Properties.Resources.toolbar_common_2_hd;
                this.menuItemPrint.Name = "menuItemPrint";
                this.menuItemPrint.Text = "Print";
                this.menuItemPrint.Click += new System.EventHandler(this.menuItemPrint_Click);
                // 
                // menuItemWindow
                // 
                this.menuItemWindow.Name = "menuItemWindow";
                this.menuItemWindow.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.menuItemCloseAllWindows});
                this.menuItemWindow.Text = "Window";
                // 
                // menuItemCloseAllWindows
                // 
                this.menuItemCloseAllWindows.Name = "menuItemCloseAllWindows";
                this.menuItemCloseAllWindows.Text = "Close All Windows";
                this.menuItemCloseAllWindows.Click += new System.EventHandler(this.CloseProj_Click);
                // 
                // menuItemData
                // 
                this.menuItemData.Name = "menuItemData";
                this.menuItemData.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.menuItemDataImport,
                this.menuItemDataExport,
                this.menuItemDataBackup,
                this.menuItemDataRestore,
                this.menuItemDataUpgrade,
                this.menuItemDataClear});
                this.menuItemData.Text = "Data";
                // 
                // menuItemDataImport
                // 
                this.menuItemDataImport.Name = "menuItemDataImport";
                this.menuItemDataImport.Text = "Import";
                this.menuItemDataImport.Click += new System.EventHandler(this.importOtherFile_Click);
                // 
                // menuItemDataExport
                // 
                this.menuItemDataExport.Name = "menuItemDataExport";
                this.menuItemDataExport.Text = "Export";
                this.menuItemDataExport.Click += new System.EventHandler(this.newMenuExportDir_Click);
                // 
                // menuItemDataBackup
                // 
                this.menuItemDataBackup.BeginGroup = true;
                this.menuItemDataBackup.Name = "menuItemDataBackup";
                this.menuItemDataBackup.Text = "Backup";
                this.menuItemDataBackup.Click += new System.EventHandler(this.menuItemHisLoad_Click);
                // 
                // menuItemDataRestore
                // 
                this.menuItemDataRestore.BeginGroup = true;
                this.menuItemDataRestore.Name = "menuItemDataRestore";
                this.menuItemDataRestore.Text = "Restore";
                this.menuItemDataRestore.Visible = false;
                this.menuItemDataRestore.Click += new System.EventHandler(this.menuItemDataRestore_Click);
                // 
                // menuItemDataUpgrade
                // 
                this.menuItemDataUpgrade.Name = "menuItemDataUpgrade";
                this.menuItemDataUpgrade.Text = "Upgrade";
                this.menuItemDataUpgrade.Visible = false;
                this.menuItemDataUpgrade.Click += new System.EventHandler(this.projinfoTool_recentProjEvent);
                // 
                // menuItemDataClear
                // 
                this.menuItemDataClear.Name = "menuItemDataClear";
                this.menuItemDataClear.Text = "Clear";
                this.menuItemDataClear.Click += new System.EventHandler(this.menuItemDataClear_Click);
                // 
                // menuItemVersion
                // 
                this.menuItemVersion.Name = "menuItemVersion";
                this.menuItemVersion.Text = "Version";
                // 
                // menuItemHelp
                // 
                this.menuItemHelp.AutoCollapseOnClick = false;
                this.menuItemHelp.Category = "Help";
                this.menuItemHelp.GlobalName = "menuItemHelp";
                this.menuItemHelp.Name = "menuItemHelp";
                this.menuItemHelp.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.menuItemUserManual,
                this.menuItemSkin,
                this.menuItemSpecialChars,
                this.menuItemClipboard,
                this.menuItemScreenCapture,
                this.menuItemContents,
                this.menuItemTips,
                this.menuItemFaq,
                this.menuItemCheckUpdate,
                this.menuItemRemoteAssist,
                this.menuItemWebsite,
                this.menuItemForum,
                this.menuItemFeedback,
                this.menuItemRegister,
                this.menuItemContactUs,
                this.menuItemAbout});
                this.menuItemHelp.Text = "Help";
                // 
                // menuItemUserManual
                // 
                this.menuItemUserManual.Name = "menuItemUserManual";
                this.menuItemUserManual.Text = "User Manual";
                this.menuItemUserManual.Click += new System.EventHandler(this.menuItemUserManul_Click);
                // 
                // menuItemSkin
                // 
                this.menuItemSkin.Category = "Help";
                this.menuItemSkin.GlobalName = "menuItemSkin";
                this.menuItemSkin.Name = "menuItemSkin";
                this.menuItemSkin.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.menuItemSkin.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.menuItemSkinBlue,
                this.menuItemSkinSilver,
                this.menuItemSkinBlack,
                this.menuItemSkinVista,
                this.menuItemSkinWindows7});
                this.menuItemSkin.Text = "Skin";
                this.menuItemSkin.Visible = false;
                // 
                // menuItemSkinBlue
                // 
                this.menuItemSkinBlue.Name = "menuItemSkinBlue";
                this.menuItemSkinBlue.Text = "Blue";
                this.menuItemSkinBlue.Click += new System.EventHandler(this.menuItemSkinBlue_Click);
                // 
                // menuItemSkinSilver
                // 
                this.menuItemSkinSilver.Name = "menuItemSkinSilver";
                this.menuItemSkinSilver.Text = "Silver";
                this.menuItemSkinSilver.Click += new System.EventHandler(this.menuItemSkinSilver_Click);
                // 
                // menuItemSkinBlack
                // 
                this.menuItemSkinBlack.Name = "menuItemSkinBlack";
                this.menuItemSkinBlack.Text = "Black";
                this.menuItemSkinBlack.Click += new System.EventHandler(this.menuItemSkinBlack_Click);
                // 
                // menuItemSkinVista
                // 
                this.menuItemSkinVista.Name = "menuItemSkinVista";
                this.menuItemSkinVista.Text = "Vista";
                this.menuItemSkinVista.Click += new System.EventHandler(this.menuItemSkinVista_Click);
                // 
                // menuItemSkinWindows7
                // 
                this.menuItemSkinWindows7.Name = "menuItemSkinWindows7";
                this.menuItemSkinWindows7.Text = "Windows 7";
                this.menuItemSkinWindows7.Click += new System.EventHandler(this.menuItemSkinWindows7_Click);
                // 
                // menuItemSpecialChars
                // 
                this.menuItemSpecialChars.Image = global::BELMETRO.UI.Properties.Resources._char;
                this.menuItemSpecialChars.Name = "menuItemSpecialChars";
                this.menuItemSpecialChars.Text = "Special Characters";
                this.menuItemSpecialChars.Click += new System.EventHandler(this.itemShowSpecialChar_Click);
                // 
                // menuItemClipboard
                // 
                this.menuItemClipboard.Image = global::BELMETRO.UI.Properties.Resources.cell_toobar2;
                this.menuItemClipboard.Name = "menuItemClipboard";
                this.menuItemClipboard.Text = "Clipboard";
                this.menuItemClipboard.Click += new System.EventHandler(this.newMenuPaste_Click);
                // 
                // menuItemScreenCapture
                // 
                this.menuItemScreenCapture.Image = global::BELMETRO.UI.Properties.Resources.Image_Crop;
                this.menuItemScreenCapture.Name = "menuItemScreenCapture";
                this.menuItemScreenCapture.Text = "Screen Capture";
                this.menuItemScreenCapture.Click += new System.EventHandler(this.screenCutMenuItem_Click);
                // 
                // menuItemContents
                // 
                this.menuItemContents.BeginGroup = true;
                this.menuItemContents.Image = global::BELMETRO.UI.Properties.Resources.toolbar_common_27_hd;
                this.menuItemContents.Name = "menuItemContents";
                this.menuItemContents.Text = "Contents";
                this.menuItemContents.Click += new System.EventHandler(this.menuItemHelpFile_Click);
                // 
                // menuItemTips
                // 
                this.menuItemTips.Image = global::BELMETRO.UI.Properties.Resources.toolbar_common_13_hd;
                this.menuItemTips.Name = "menuItemTips";
                this.menuItemTips.Text = "Tips";
                this.menuItemTips.Click += new System.EventHandler(this.menuItemReadme_Click);
                // 
                // menuItemFaq
                // 
                this.menuItemFaq.Name = "menuItemFaq";
                this.menuItemFaq.Text = "FAQ";
                this.menuItemFaq.Click += new System.EventHandler(this.menuItemFAQ_Click);
                // 
                // menuItemCheckUpdate
                // 
                this.menuItemCheckUpdate.BeginGroup = true;
                this.menuItemCheckUpdate.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd12;
                this.menuItemCheckUpdate.Name = "menuItemCheckUpdate";
                this.menuItemCheckUpdate.Text = "Check for Updates";
                this.menuItemCheckUpdate.Click += new System.EventHandler(this.menuItemUpdateLog_Click);
                // 
                // menuItemRemoteAssist
                // 
                this.menuItemRemoteAssist.BeginGroup = true;
                this.menuItemRemoteAssist.Image = global::BELMETRO.UI.Properties.Resources.ffpic1306120591358_16;
                this.menuItemRemoteAssist.Name = "menuItemRemoteAssist";
                this.menuItemRemoteAssist.Text = "Remote Assistance";
                this.menuItemRemoteAssist.Visible = false;
                this.menuItemRemoteAssist.Click += new System.EventHandler(this.menuItemDownloadTools_Click);
                // 
                // menuItemWebsite
                // 
                this.menuItemWebsite.BeginGroup = true;
                this.menuItemWebsite.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd5;
                this.menuItemWebsite.Name = "menuItemWebsite";
                this.menuItemWebsite.Text = "Website";
                this.menuItemWebsite.Click += new System.EventHandler(this.menuItemAboutUs_Click);
                // 
                // menuItemForum
                // 
                this.menuItemForum.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd15;
                this.menuItemForum.Name = "menuItemForum";
                this.menuItemForum.Text = "Forum";
                this.menuItemForum.Visible = false;
                this.menuItemForum.Click += new System.EventHandler(this.menuItemForum_Click);
                // 
                // menuItemFeedback
                // 
                this.menuItemFeedback.Name = "menuItemFeedback";
                this.menuItemFeedback.Text = "Feedback";
                this.menuItemFeedback.Click += new System.EventHandler(this.menuItemContact_Click);
                // 
                // menuItemRegister
                // 
                this.menuItemRegister.Name = "menuItemRegister";
                this.menuItemRegister.Text = "Register";
                this.menuItemRegister.Click += new System.EventHandler(this.menuItemRegister_Click);
                // 
                // menuItemContactUs
                // 
                this.menuItemContactUs.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd16;
                this.menuItemContactUs.Name = "menuItemContactUs";
                this.menuItemContactUs.Text = "Contact Us";
                this.menuItemContactUs.Click += new System.EventHandler(this.menuItemContact_Click);
                // 
                // menuItemAbout
                // 
                this.menuItemAbout.BeginGroup = true;
                this.menuItemAbout.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd13;
                this.menuItemAbout.Name = "menuItemAbout";
                this.menuItemAbout.Text = "About";
                this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
                // 
                // barToolbar
                // 
                this.barToolbar.AccessibleDescription = "DotNetBar Bar (barToolbar)";
                this.barToolbar.AccessibleName = "DotNetBar Bar";
                this.barToolbar.CanAutoHide = false;
                this.barToolbar.CanDockLeft = false;
                this.barToolbar.CanDockRight = false;
                this.barToolbar.CanDockTab = false;
                this.barToolbar.CanDockTop = false;
                this.barToolbar.CanMove = false;
                this.barToolbar.DisplayMoreItemsOnMenu = true;
                this.barToolbar.Dock = System.Windows.Forms.DockStyle.Top;
                this.barToolbar.DockedBorderStyle = DevComponents.DotNetBar.eBorderType.Raised;
                this.barToolbar.DockLine = 1;
                this.barToolbar.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.barToolbar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.toolbarNew,
                this.toolbarOpen,
                this.toolbarSave,
                this.toolbarCopyProject,
                this.toolbarCheck,
                this.toolbarCompare,
                this.toolbarView,
                this.toolbarExpand,
                this.toolbarCollapse,
                this.toolbarCad,
                this.toolbarConvert,
                this.toolbarCalculator,
                this.toolbarReport,
                this.toolbarSummary,
                this.toolbarSettings,
                this.toolbarPrintPreview,
                this.toolbarPrintProject,
                this.toolbarExport,
                this.toolbarLogin,
                this.toolbarReplace,
                this.toolbarExit,
                this.toolbarAbout});
                this.barToolbar.Location = new System.Drawing.Point(0, 26);
                this.barToolbar.Name = "barToolbar";
                this.barToolbar.PaddingBottom = 0;
                this.barToolbar.PaddingLeft = 0;
                this.barToolbar.PaddingRight = 0;
                this.barToolbar.PaddingTop = 0;
                this.barToolbar.Size = new System.Drawing.Size(1064, 47);
                this.barToolbar.Stretch = true;
                this.barToolbar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
                this.barToolbar.TabIndex = 5;
                this.barToolbar.TabStop = false;
                this.barToolbar.Text = "Toolbar";
                // 
                // toolbarNew
                // 
                this.toolbarNew.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
                this.toolbarNew.GlobalName = "toolbarNew";
                this.toolbarNew.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd;
                this.toolbarNew.ImageIndex = 10;
                this.toolbarNew.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarNew.Name = "toolbarNew";
                this.superTooltip.SetSuperTooltip(this.toolbarNew, new DevComponents.DotNetBar.SuperTooltipInfo("New", "", "Create a new project.", null, null, DevComponents.DotNetBar.eTooltipColor.System, true, false, new System.Drawing.Size(0, 0)));
                this.toolbarNew.Text = "New";
                this.toolbarNew.Click += new System.EventHandler(this.itemNewProject_Click);
                // 
                // toolbarOpen
                // 
                this.toolbarOpen.GlobalName = "toolbarOpen";
                this.toolbarOpen.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd1;
                this.toolbarOpen.ImageIndex = 11;
                this.toolbarOpen.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarOpen.Name = "toolbarOpen";
                this.toolbarOpen.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.toolbarOpen.PopupWidth = 250;
                this.toolbarOpen.Text = "Open";
                this.toolbarOpen.Click += new System.EventHandler(this.recentProject_Click);
                // 
                // toolbarSave
                // 
                this.toolbarSave.GlobalName = "toolbarSave";
                this.toolbarSave.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd2;
                this.toolbarSave.ImageIndex = 17;
                this.toolbarSave.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarSave.Name = "toolbarSave";
                this.toolbarSave.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.superTooltip.SetSuperTooltip(this.toolbarSave, new DevComponents.DotNetBar.SuperTooltipInfo("Save", "", "Save the current project.", null, null, DevComponents.DotNetBar.eTooltipColor.System));
                this.toolbarSave.Text = "Save";
                this.toolbarSave.Click += new System.EventHandler(this.newMenuSave_Click);
                // 
                // toolbarCopyProject
                // 
                this.toolbarCopyProject.Image = global::BELMETRO.UI.Properties.Resources.copy1;
                this.toolbarCopyProject.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarCopyProject.Name = "toolbarCopyProject";
                this.toolbarCopyProject.Text = "Copy Project";
                this.toolbarCopyProject.Click += new System.EventHandler(this.menuItemCopyProj_Click);
                // 
                // toolbarCheck
                // 
                this.toolbarCheck.GlobalName = "toolbarCheck";
                this.toolbarCheck.Image = ((System.Drawing.Image)(resources.GetObject("toolbarCheck.Image")));
                this.toolbarCheck.ImageIndex = 14;
                this.toolbarCheck.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarCheck.Name = "toolbarCheck";
                this.toolbarCheck.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.superTooltip.SetSuperTooltip(this.toolbarCheck, new DevComponents.DotNetBar.SuperTooltipInfo("Check", "", "Check the current project.", null, null, DevComponents.DotNetBar.eTooltipColor.System));
                this.toolbarCheck.Text = "Check";
                this.toolbarCheck.Click += new System.EventHandler(this.menuItemCheckProject_Click);
                // 
                // toolbarCompare
                // 
                this.toolbarCompare.GlobalName = "toolbarCompare";
                this.toolbarCompare.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd4;
                this.toolbarCompare.ImageIndex = 13;
                this.toolbarCompare.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarCompare.Name = "toolbarCompare";
                this.toolbarCompare.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                this.superTooltip.SetSuperTooltip(this.toolbarCompare, new DevComponents.DotNetBar.SuperTooltipInfo("Compare", "", "Compare projects.", null, null, DevComponents.DotNetBar.eTooltipColor.System));
                this.toolbarCompare.Text = "Compare";
                this.toolbarCompare.Click += new System.EventHandler(this.newMenuFind_Click);
                // 
                // toolbarView
                // 
                this.toolbarView.BeginGroup = true;
                this.toolbarView.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
                this.toolbarView.Image = global::BELMETRO.UI.Properties.Resources.Views;
                this.toolbarView.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarView.Name = "toolbarView";
                this.toolbarView.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.toolbarViewNormal,
                this.toolbarViewDetail,
                this.toolbarViewSimple});
                this.toolbarView.Text = "View";
                this.toolbarView.Click += new System.EventHandler(this.menuItemStandarStyle_Click);
                // 
                // toolbarViewNormal
                // 
                this.toolbarViewNormal.Checked = true;
                this.toolbarViewNormal.Name = "toolbarViewNormal";
                this.toolbarViewNormal.Text = "Normal";
                this.toolbarViewNormal.Click += new System.EventHandler(this.menuItemStandarStyle_Click);
                // 
                // toolbarViewDetail
                // 
                this.toolbarViewDetail.Name = "toolbarViewDetail";
                this.toolbarViewDetail.Text = "Detail";
                this.toolbarViewDetail.Click += new System.EventHandler(this.menuItemStrendStyle_Click);
                // 
                // toolbarViewSimple
                // 
                this.toolbarViewSimple.Name = "toolbarViewSimple";
                this.toolbarViewSimple.Text = "Simple";
                this.toolbarViewSimple.Click += new System.EventHandler(this.menuItemSwicthStyle_Click);
                // 
                // toolbarExpand
                // 
                this.toolbarExpand.Image = global::BELMETRO.UI.Properties.Resources.Plus;
                this.toolbarExpand.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarExpand.Name = "toolbarExpand";
                this.toolbarExpand.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.toolbarExpandAll,
                this.toolbarExpandLevel});
                this.toolbarExpand.Text = "Expand";
                this.toolbarExpand.Click += new System.EventHandler(this.buttonItemExpland_Click);
                // 
                // toolbarExpandAll
                // 
                this.toolbarExpandAll.Name = "toolbarExpandAll";
                this.toolbarExpandAll.Text = "Expand All";
                this.toolbarExpandAll.Click += new System.EventHandler(this.buttonItemExplandAll_Click);
                // 
                // toolbarExpandLevel
                // 
                this.toolbarExpandLevel.Name = "toolbarExpandLevel";
                this.toolbarExpandLevel.Text = "Expand Level";
                this.toolbarExpandLevel.Click += new System.EventHandler(this.buttonItemExpland_Click);
                // 
                // toolbarCollapse
                // 
                this.toolbarCollapse.Image = global::BELMETRO.UI.Properties.Resources.Minus11;
                this.toolbarCollapse.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarCollapse.Name = "toolbarCollapse";
                this.toolbarCollapse.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.toolbarCollapseAll,
                this.toolbarCollapseLevel});
                this.toolbarCollapse.Text = "Collapse";
                this.toolbarCollapse.Click += new System.EventHandler(this.buttonItemCollopad_Click);
                // 
                // toolbarCollapseAll
                // 
                this.toolbarCollapseAll.Name = "toolbarCollapseAll";
                this.toolbarCollapseAll.Text = "Collapse All";
                this.toolbarCollapseAll.Click += new System.EventHandler(this.buttonItemCollopadAll_Click);
                // 
                // toolbarCollapseLevel
                // 
                this.toolbarCollapseLevel.Name = "toolbarCollapseLevel";
                this.toolbarCollapseLevel.Text = "Collapse Level";
                this.toolbarCollapseLevel.Click += new System.EventHandler(this.buttonItemCollopad_Click);
                // 
                // toolbarCad
                // 
                this.toolbarCad.BeginGroup = true;
                this.toolbarCad.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
                this.toolbarCad.Image = global::BELMETRO.UI.Properties.Resources._77;
                this.toolbarCad.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarCad.Name = "toolbarCad";
                this.superTooltip.SetSuperTooltip(this.toolbarCad, new DevComponents.DotNetBar.SuperTooltipInfo("Drawing", "", "Open the drawing viewer.", null, null, DevComponents.DotNetBar.eTooltipColor.System));
                this.toolbarCad.Text = "Drawing";
                this.toolbarCad.Click += new System.EventHandler(this.handleCAD);
                // 
                // toolbarConvert
                // 
                this.toolbarConvert.Image = global::BELMETRO.UI.Properties.Resources.convert;
                this.toolbarConvert.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarConvert.Name = "toolbarConvert";
                this.superTooltip.SetSuperTooltip(this.toolbarConvert, new DevComponents.DotNetBar.SuperTooltipInfo("Convert", "", "Convert the current data.", null, null, DevComponents.DotNetBar.eTooltipColor.System));
                this.toolbarConvert.Text = "Convert";
                this.toolbarConvert.Click += new System.EventHandler(this.toolbarConvert_Click);
                // 
                // toolbarCalculator
                // 
                this.toolbarCalculator.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
                this.toolbarCalculator.Category = "Toolbar";
                this.toolbarCalculator.GlobalName = "toolbarCalculator";
                this.toolbarCalculator.Image = ((System.Drawing.Image)(resources.GetObject("toolbarCalculator.Image")));
                this.toolbarCalculator.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarCalculator.Name = "toolbarCalculator";
                this.toolbarCalculator.Text = "Calculator";
                this.toolbarCalculator.Tooltip = "Calculator";
                this.toolbarCalculator.Click += new System.EventHandler(this.menuItemCalculate_Click);
                // 
                // toolbarReport
                // 
                this.toolbarReport.BeginGroup = true;
                this.toolbarReport.Category = "Toolbar";
                this.toolbarReport.GlobalName = "toolbarReport";
                this.toolbarReport.Image = ((System.Drawing.Image)(resources.GetObject("toolbarReport.Image")));
                this.toolbarReport.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarReport.Name = "toolbarReport";
                this.toolbarReport.Text = "Report";
                this.toolbarReport.Click += new System.EventHandler(this.报表设计ReportToolStripMenuItem_Click);
                // 
                // toolbarSummary
                // 
                this.toolbarSummary.Image = ((System.Drawing.Image)(resources.GetObject("toolbarSummary.Image")));
                this.toolbarSummary.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarSummary.Name = "toolbarSummary";
                this.toolbarSummary.Text = "Summary";
                this.toolbarSummary.Tooltip = "Summary";
                this.toolbarSummary.Click += new System.EventHandler(this.menuItemSummary_Click);
                // 
                // toolbarSettings
                // 
                this.toolbarSettings.Image = ((System.Drawing.Image)(resources.GetObject("toolbarSettings.Image")));
                this.toolbarSettings.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarSettings.Name = "toolbarSettings";
                this.toolbarSettings.Text = "Settings";
                this.toolbarSettings.Tooltip = "Settings";
                this.toolbarSettings.Click += new System.EventHandler(this.MenuItemSystemConfig_Click);
                // 
                // toolbarPrintPreview
                // 
                this.toolbarPrintPreview.BeginGroup = true;
                this.toolbarPrintPreview.Image = ((System.Drawing.Image)(resources.GetObject("toolbarPrintPreview.Image")));
                this.toolbarPrintPreview.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarPrintPreview.Name = "toolbarPrintPreview";
                this.toolbarPrintPreview.Text = "Print Preview";
                this.toolbarPrintPreview.Tooltip = "Print Preview";
                this.toolbarPrintPreview.Click += new System.EventHandler(this.newMenuPrintPreview_Click);
                // 
                // toolbarPrintProject
                // 
                this.toolbarPrintProject.Image = global::BELMETRO.UI.Properties.Resources.打印工程2;
                this.toolbarPrintProject.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarPrintProject.Name = "toolbarPrintProject";
                this.toolbarPrintProject.Text = "Print Project";
                this.toolbarPrintProject.Click += new System.EventHandler(this.newMenuPrint_Click);
                // 
                // toolbarExport
                // 
                this.toolbarExport.Image = ((System.Drawing.Image)(resources.GetObject("toolbarExport.Image")));
                this.toolbarExport.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarExport.Name = "toolbarExport";
                this.toolbarExport.Text = "Export";
                this.toolbarExport.Tooltip = "Export";
                this.toolbarExport.Click += new System.EventHandler(this.newMenuSendProject_Click);
                // 
                // toolbarLogin
                // 
                this.toolbarLogin.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd11;
                this.toolbarLogin.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarLogin.Name = "toolbarLogin";
                this.superTooltip.SetSuperTooltip(this.toolbarLogin, new DevComponents.DotNetBar.SuperTooltipInfo("Login", "", "Change the logged-in user.", null, null, DevComponents.DotNetBar.eTooltipColor.System));
                this.toolbarLogin.Text = "Login";
                this.toolbarLogin.Click += new System.EventHandler(this.newMenuLoginMangaer_Click);
                // 
                // toolbarReplace
                // 
                this.toolbarReplace.Image = global::BELMETRO.UI.Properties.Resources.replace1;
                this.toolbarReplace.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarReplace.Name = "toolbarReplace";
                this.toolbarReplace.Text = "Replace";
                this.toolbarReplace.Click += new System.EventHandler(this.menuItemMatchingProj_Click);
                // 
                // toolbarExit
                // 
                this.toolbarExit.Image = ((System.Drawing.Image)(resources.GetObject("toolbarExit.Image")));
                this.toolbarExit.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarExit.Name = "toolbarExit";
                this.toolbarExit.Text = "Exit";
                this.toolbarExit.Tooltip = "Exit";
                this.toolbarExit.Click += new System.EventHandler(this.projinfoTool_CloseApplication);
                // 
                // toolbarAbout
                // 
                this.toolbarAbout.BeginGroup = true;
                this.toolbarAbout.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd13;
                this.toolbarAbout.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
                this.toolbarAbout.Name = "toolbarAbout";
                this.toolbarAbout.Text = "About";
                this.toolbarAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
                // 
                // barStatus
                // 
                this.barStatus.AccessibleDescription = "DotNetBar Bar (barStatus)";
                this.barStatus.AccessibleName = "DotNetBar Bar";
                this.barStatus.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
                this.barStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
                this.barStatus.Font = new System.Drawing.Font("SimSun", 9F);
                this.barStatus.Images = this.imageListStatus;
                this.barStatus.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.labelItemStatusTitle,
                this.labelItemStatusMessage,
                this.labelItemProgressText,
                this.progressBarItemStatus,
                this.UpdateTimeItem});
                this.barStatus.ItemSpacing = 2;
                this.barStatus.Location = new System.Drawing.Point(0, 638);
                this.barStatus.Name = "barStatus";
                this.barStatus.Size = new System.Drawing.Size(1064, 25);
                this.barStatus.Stretch = true;
                this.barStatus.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
                this.barStatus.TabIndex = 8;
                this.barStatus.TabStop = false;
                this.barStatus.Text = "Status Bar";
                // 
                // labelItemStatusTitle
                // 
                this.labelItemStatusTitle.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.labelItemStatusTitle.Height = 22;
                this.labelItemStatusTitle.Name = "labelItemStatusTitle";
                this.labelItemStatusTitle.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
                this.labelItemStatusTitle.Text = "Status";
                this.labelItemStatusTitle.TextAlignment = System.Drawing.StringAlignment.Center;
                this.labelItemStatusTitle.Width = 100;
                // 
                // labelItemStatusMessage
                // 
                this.labelItemStatusMessage.BeginGroup = true;
                this.labelItemStatusMessage.DividerStyle = true;
                this.labelItemStatusMessage.Name = "labelItemStatusMessage";
                this.labelItemStatusMessage.PaddingLeft = 2;
                this.labelItemStatusMessage.PaddingRight = 2;
                this.labelItemStatusMessage.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
                this.labelItemStatusMessage.Stretch = true;
                this.labelItemStatusMessage.TextLineAlignment = System.Drawing.StringAlignment.Near;
                this.labelItemStatusMessage.Width = 500;
                // 
                // labelItemProgressText
                // 
                this.labelItemProgressText.Name = "labelItemProgressText";
                this.labelItemProgressText.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
                this.labelItemProgressText.Text = "Progress";
                this.labelItemProgressText.TextAlignment = System.Drawing.StringAlignment.Center;
                this.labelItemProgressText.Visible = false;
                this.labelItemProgressText.Width = 60;
                // 
                // progressBarItemStatus
                // 
                this.progressBarItemStatus.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
                this.progressBarItemStatus.ChunkColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(142)))), ((int)(((byte)(75)))));
                this.progressBarItemStatus.ChunkColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(207)))), ((int)(((byte)(139)))));
                this.progressBarItemStatus.ChunkGradientAngle = 90F;
                this.progressBarItemStatus.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
                this.progressBarItemStatus.Name = "progressBarItemStatus";
                this.progressBarItemStatus.RecentlyUsed = false;
                this.progressBarItemStatus.Text = "Progress";
                this.progressBarItemStatus.Visible = false;
                // 
                // UpdateTimeItem
                // 
                this.UpdateTimeItem.BeginGroup = true;
                this.UpdateTimeItem.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.UpdateTimeItem.Name = "UpdateTimeItem";
                this.UpdateTimeItem.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
                this.UpdateTimeItem.TextAlignment = System.Drawing.StringAlignment.Center;
                this.UpdateTimeItem.Width = 210;
                // 
                // menuStrip
                // 
                this.menuStrip.Location = new System.Drawing.Point(0, 0);
                this.menuStrip.Name = "menuStrip";
                this.menuStrip.Padding = new System.Windows.Forms.Padding(0);
                this.menuStrip.Size = new System.Drawing.Size(1034, 24);
                this.menuStrip.TabIndex = 10;
                this.menuStrip.Text = "menuStrip";
                this.menuStrip.Visible = false;
                // 
                // timerAutoSave
                // 
                this.timerAutoSave.Interval = 10000;
                this.timerAutoSave.Tick += new System.EventHandler(this.timerAutoSave_Tick);
                // 
                // superTooltip
                // 
                this.superTooltip.DefaultFont = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                // 
                // menuItemBackup
                // 
                this.menuItemBackup.Name = "menuItemBackup";
                this.menuItemBackup.Text = "Backup Project";
                this.menuItemBackup.Click += new System.EventHandler(this.menuItemHisLoad_Click);
                // 
                // MainForm
                // 
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
                this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(195)))), ((int)(((byte)(235)))));
                this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                this.ClientSize = new System.Drawing.Size(1064, 663);
                this.Controls.Add(this.barStatus);
                this.Controls.Add(this.barToolbar);
                this.Controls.Add(this.barMainMenu);
                this.Controls.Add(this.menuStrip);
                this.DoubleBuffered = true;
                this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(221)))), ((int)(((byte)(253)))));
                this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
                this.IsMdiContainer = true;
                this.MainMenuStrip = this.menuStrip;
                this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                this.Name = "MainForm";
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                this.Tag = "";
                this.Text = "Bid Estimation";
                this.TransparencyKey = System.Drawing.Color.Transparent;
                this.Load += new System.EventHandler(this.MainForm_Load);
                this.Shown += new System.EventHandler(this.MainForm_Shown);
                this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
                ((System.ComponentModel.ISupportInitialize)(this.barMainMenu)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.barToolbar)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.barStatus)).EndInit();
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }
    #endregion
}
