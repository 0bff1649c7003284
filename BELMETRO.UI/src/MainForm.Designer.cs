// The designer's fields of MainForm (MainForm.Layout.cs creates them), the items the code names that have no
// place in the designer, and the code's other names for designer items.
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using BELMETRO.Common;
using BELMETRO.UI.Project;

namespace BELMETRO.UI
{
    public partial class MainForm
    {
        private IContainer components = null;
        private Timer timerClock, timerAutoSave;
        private ImageList imageListStatus;
        private Bar barMainMenu, barToolbar, barStatus;
        private ButtonItem menuItemFile, menuItemNewProject, menuItemOpenProject, menuItemImportProject,
            menuItemRecentProjects, menuItemSaveProject, menuItemCheckProject, menuItemExportProject, menuItemCloseProject,
            menuItemCompare, menuItemExit, menuItemEdit, menuItemUndo, menuItemRedo, menuItemCopy, menuItemCut,
            menuItemPaste, menuItemSelectPaste, menuItemInputformula, menuItemClearContent, menuItemClearFormat,
            menuItemClearAll, menuItemMoveUp, menuItemMoveDown, menuItemMergeCells, menuItemInsertMenu, menuItemInsertRow,
            menuItemInsertRowAfter, menuItemInsertColumn, menuItemInsertSheet, menuItemInsertSheetAfter, menuItemDeleteMenu,
            menuItemDeleteRow, menuItemDeleteRowRange, menuItemDeleteColumn, menuItemDeleteSheet, menuItemDeleteSheetRange,
            menuItemFind, menuItemView, menuItemStyle, menuItemLoginSet, menuItemOnlineCommunication, menuItemAutoSave,
            menuItemShowbar, menuItemShowStatus, menuItemShowTree, menuItemAppSet, menuItemTools, menuItemCalculate,
            menuItemSummary, menuItemRecalculate, menuItemNodeMenu, menuItemExpandNodes, menuItemCollapseNodes,
            menuItemAddNode, menuItemRenameNode, menuItemDeleteNode, menuItemMoveNodeUp, menuItemMoveNodeDown,
            menuItemImportData, menuItemExportData, menuItemCopyNode, menuItemPasteNode, menuItemRefresh, menuItemPreview,
            menuItemLock, menuItemPrint, menuItemWindow, menuItemCloseAllWindows, menuItemData, menuItemDataImport,
            menuItemDataExport, menuItemDataBackup, menuItemDataRestore, menuItemDataUpgrade, menuItemDataClear,
            menuItemVersion, menuItemHelp, menuItemUserManual, menuItemSkin, menuItemSkinBlue, menuItemSkinSilver,
            menuItemSkinBlack, menuItemSkinVista, menuItemSkinWindows7, menuItemSpecialChars, menuItemClipboard,
            menuItemScreenCapture, menuItemContents, menuItemTips, menuItemFaq, menuItemCheckUpdate, menuItemRemoteAssist,
            menuItemWebsite, menuItemForum, menuItemFeedback, menuItemRegister, menuItemContactUs, menuItemAbout,
            toolbarNew, toolbarOpen, toolbarSave, toolbarCopyProject, toolbarCheck, toolbarCompare, toolbarView,
            toolbarViewNormal, toolbarViewDetail, toolbarViewSimple, toolbarExpand, toolbarExpandAll, toolbarExpandLevel,
            toolbarCollapse, toolbarCollapseAll, toolbarCollapseLevel, toolbarCad, toolbarConvert, toolbarCalculator,
            toolbarReport, toolbarSummary, toolbarSettings, toolbarPrintPreview, toolbarPrintProject, toolbarExport,
            toolbarLogin, toolbarReplace, toolbarExit, toolbarAbout, menuItemBackup;
        private LabelItem labelItemStatusTitle, labelItemStatusMessage, labelItemProgressText, UpdateTimeItem;
        private ProgressBarItem progressBarItemStatus;
        private MenuStrip menuStrip;
        private SuperTooltip superTooltip;

        /// <summary>Checks the dongle while the program runs (timerCheckKey_Tick).</summary>
        private Timer timerCheckKey;

        // Items placed by the constructor where their commands live.
        private ButtonItem itemOpenTemplate = new ButtonItem("itemOpenTemplate", "Open Template");
        private ButtonItem menuItemOnlineMode = new ButtonItem("pu", "Online Mode"), menuItemFullScreen = new ButtonItem("tp", "Full Screen"),
            menuItemWeather = new ButtonItem("sj", "Weather"), menuItemNews = new ButtonItem("sl", "News");

        // Items the code enables or pops up that have no place and no command on these bars.
        private ButtonItem ctmb_ToolBs = new ButtonItem(), ctmb_AnalyToolBs = new ButtonItem(),
            ctmb_TestTools = new ButtonItem(), item_miniApp = new ButtonItem(), itemCutProject = new ButtonItem(),
            item_pasteCapture = new ButtonItem(), itemClearCap = new ButtonItem(), TargetProject = new ButtonItem(),
            MenuBudget = new ButtonItem(), itemCopyToProject = new ButtonItem(), itemInsertPorject = new ButtonItem(),
            itemRepeate = new ButtonItem(), itemReferenceGraph = new ButtonItem(), restoreDock = new ButtonItem(),
            item_SetIndex = new ButtonItem(), itemCommunnity = new ButtonItem(), institution = new ButtonItem(),
            itemSetClient = new ButtonItem(), reRead = new ButtonItem(), itemServerTask = new ButtonItem(),
            upgrade = new ButtonItem(), itemImportFromTGJ = new ButtonItem(), itemListPrint = new ButtonItem(),
            itemContentPrint = new ButtonItem(), itemPrintSetUp = new ButtonItem(), ItemCopyToTemplate = new ButtonItem(),
            menuItemInProjectImgSel = new ButtonItem(), itemSaveAs = new ButtonItem(),
            itemProjectProperty = new ButtonItem(), itemExportExcel = new ButtonItem(),
            menuConstantProjFormat = new ButtonItem(), menuItemAllowEdit = new ButtonItem(),
            menuItemChangeFormat = new ButtonItem(), menuItemToogleFilter = new ButtonItem(),
            menuItemOpenText = new ButtonItem(), menuItemAutoCount = new ButtonItem(), menuItemConstant = new ButtonItem(),
            menuItemVarient = new ButtonItem(), menuItemAdvFormat = new ButtonItem(),
            menuItemCompanyInfor = new ButtonItem(), menuItemConstantProjFormat = new ButtonItem(),
            item_delayWork = new ButtonItem(), itemEditOption = new ButtonItem(), itemCellOption = new ButtonItem(),
            menuItemCapCheckSelected = new ButtonItem(), menuItemExportCap = new ButtonItem(),
            menuItemExportClass = new ButtonItem(), menuItemExportClassDiff = new ButtonItem(),
            ItemExpenseClear = new ButtonItem(), deleteEmptyRows = new ButtonItem(), ItemAnalyseClear = new ButtonItem(),
            itemCurrShtSetting = new ButtonItem(), itemCurrentPreSetting = new ButtonItem(),
            itemSetRowHeight = new ButtonItem(), itemCopyKeyValue = new ButtonItem(), bpPopupMenu = new ButtonItem(),
            newMethodPopupMenu = new ButtonItem(), workAreaPopupMenu = new ButtonItem(), infoPopupMenu = new ButtonItem();

        private ImageList fileimageList = new ImageList();
        private OnlineCommForm onlineCommForm;
        private WeatherForm weatherForm;
        private MiniFrm newsForm;
        private ProgressDialog progressForm;
        private int projectCount;
        /// <summary>The help files' folder.</summary>
        private string helpFolder = FileHelper.startupPath + "\\help\\";
        private readonly BELMETRO.BLL.TX_ProjectBasicInfo bll = new BELMETRO.BLL.TX_ProjectBasicInfo(), basicInfoBll = new BELMETRO.BLL.TX_ProjectBasicInfo();
        private readonly BELMETRO.BLL.TX_ProjectDetail mobll = new BELMETRO.BLL.TX_ProjectDetail();
        private readonly BELMETRO.BLL.TX_ProjectFile projectFileBll = new BELMETRO.BLL.TX_ProjectFile();
        private readonly BELMETRO.BLL.TX_ProjectFileContent projectFileContentBll = new BELMETRO.BLL.TX_ProjectFileContent();
    }
}
