using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AxCELL50Lib;
using ControlLibrary;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace BELMETRO.UI.Project
{
    public partial class MainWorkAreaFrom
    {
        private IContainer components;

        public MainWorkAreaFrom()
        {
            InitializeComponent();
        }

        /// <summary>新建工程</summary>
        public event ProjectEventHandler newProjectEvent;
        /// <summary>主窗体菜单状态刷新</summary>
        public event ProjectEventHandler initialControlStatus;
        /// <summary>最小化主窗体</summary>
        public event ProjectEventHandler MiniApp;
        /// <summary>最近工程菜单刷新</summary>
        public event ProjectEventHandler BuildMenu;
        /// <summary>状态栏: the selected file</summary>
        public event SetMainFormHandle SetStatusLabel;
        public event ReportProcessInfo AutoBackupIsOK;
        public event DoneAfterCompleted AutoBackupIsCompleted;
        public event DoneAfterCompleted ChangeLayout;

        // 表格
        internal AxCell axCell2;
        private AxCell axCell1, axCellExample, axCellOffscreen, cell_selected, axCellBuffer;
        // 工程树, 模板树, 其他工程树, 查找结果
        private TreeView treeProjectFiles, treeTemplateFiles, treeOtherProjectFiles, treeFindResults;
        private DevComponents.AdvTree.AdvTree treeBasicInfo;
        private DevComponents.AdvTree.Node nodeBasicInfoNone;
        private ComboBoxEx comboOtherProject, myTemplateCombox, comboFontName, comboFontSize, comboZoom;
        private ImageComboBox comboLineStyle;
        private ImageList imageListBorderLines, imageListFileIcons, imageListDragNode;
        private DotNetBarManager dotNetBarManager;
        private Bar barEditArea, barProjectTrees, buttonCancel, barFind, barView, barStandard, barFormat, barSheetTools, barStatus;
        private DockContainerItem dockItemProjectSheet, dockItemTemplateSheet, dockItemDownload, dockItemCollection, dockItemFind, dockItemProject, panelLocProject, panelLocTemplate, dockItemBasic;
        private ButtonItem buttonItemFreeze, buttonItemGridLine, buttonItemHorizontalPageBreak, buttonItemVerticalPageBreak, buttonItemShowPageBreak, buttonItemReadOnly, buttonItemBold, buttonItemItalic, buttonItemUnderline, buttonItemWordWrap, buttonItemPercent, buttonItemComma, buttonItemAlignLeft, buttonItemAlignCenter, buttonItemAlignRight, buttonItemAlignTop, buttonItemAlignBottom, buttonItemAlignMiddle, buttonItemUndo, buttonItemRedo, buttonItemStandardStyle, buttonItemTidyStyle, buttonItemNewStyle;
        private LabelItem labelStatus;
        private ButtonX btnCustomTemplate, btnFind, btnOpenFindFile, buttonTemplateOk, btnSelectRange, btnSelectQueryRange, btnSaveAutoFill, btnCancelAutoFill, btnDeleteAutoFill;
        private ButtonX btnBack, btnForward, btnStop, btnRefresh, btnGO;
        private LabelX labelCollectionInfo, labelViewCollection;
        private WebBrowser webBrowserDownload;
        private PanelEx panelAdBanner, tabMessage;
        private Panel panelMainEmpty, panelEditArea, panelAutoFill, panelCombos;
        private Splitter splitterAutoFill;
        private TextBox textFindName, txtStartIdentifier, txtEndIdentifier, txtStartCell, txtEndCell, txtCurrentCell;
        private CheckBox checkIncludeTemplate, checkBoxPickStart, checkBoxPickEnd;
        private DateTimePicker txtComputDate;
        private NumericUpDown updateMonitor;
        private ContextMenuStrip contextMenuCell, contextMenuProject, contextMenuSearch, contextMenuTemplateTree, contextMenuDesignTree;
        private ToolStripMenuItem menuItemMoveUp, menuItemMoveDown, menuItemCopyFile, menuItemCut, menuItemPaste, menuItemBatchprint,
            menuItemDeleteProject, menuItemLocate, menuItemOpenFile, menuItemEditTip;
        private Timer timerAutoBackup, timerDragScroll, timerAd;

        // 状态
        private ProgressDialog progressDialog;
        private CaptureImageTool.CaptureImageFrm captureImageForm;
        private BELMETRO.Model.TX_ProjectFile selectedProjectFile;
        private BELMETRO.Model.TX_TemplateFile CurrentTemplate;
        private TreeNode AppendNode, workingFileNode, newNodeToSelect, foundProjectFileNode, existingAncestorNode, projectRootNode, draggedProjectNode, lastDragOverNode, seleectedMianQiNode, currTreeNode;
        private int newProjectFileCounter, sheetMenuItemIdEnd, totalFindFiles, currIndex;
        private bool isAttachedToAncestor, isAutoFillNewSheets, isEdit;
        private string[] newSheetNames;
        private string defaultFillImagePath, startCell, endCell, autoFillCell;
        private readonly List<BELMETRO.Model.TX_ProjectFile> pendingProjectFiles = new List<BELMETRO.Model.TX_ProjectFile>();
        private readonly List<BELMETRO.Model.TX_ProjectFileContent> pendingFileContents = new List<BELMETRO.Model.TX_ProjectFileContent>();
        private readonly List<BELMETRO.Model.RandomParams> randomFillParams = new List<BELMETRO.Model.RandomParams>();
        private List<InputAutoFillParam.AutoFillParams> autoFillParamList = new List<InputAutoFillParam.AutoFillParams>();
        private List<BELMETRO.Model.TX_TemplateFile> fillReportTemplates = new List<BELMETRO.Model.TX_TemplateFile>();
        private readonly System.Text.StringBuilder collectionInfoBuilder = new System.Text.StringBuilder();
        private readonly Random randomNumFromGenerator = new Random(), randomNumFrom1Generator = new Random(), randomCellPicker = new Random();

        // 数据访问
        private readonly BELMETRO.BLL.TX_ProjectFile ProjectBll = new BELMETRO.BLL.TX_ProjectFile();
        private readonly BELMETRO.BLL.TX_ProjectFileContent projectContentBll = new BELMETRO.BLL.TX_ProjectFileContent();
        private readonly BELMETRO.BLL.TX_ProjectFileDetail ProjectDetailBll = new BELMETRO.BLL.TX_ProjectFileDetail();
        private readonly BELMETRO.BLL.TX_TemplateFile FileBll = new BELMETRO.BLL.TX_TemplateFile();
        private readonly BELMETRO.BLL.TX_TemplateFileDetail fileDetail = new BELMETRO.BLL.TX_TemplateFileDetail();
        private readonly BELMETRO.BLL.TX_ProjectBasicInfo projectBasicInfoBll = new BELMETRO.BLL.TX_ProjectBasicInfo();
        private readonly BELMETRO.BLL.TX_BasicInfo basicInfoBll = new BELMETRO.BLL.TX_BasicInfo();
        private readonly BELMETRO.BLL.TX_ProjectDetail DetailBll = new BELMETRO.BLL.TX_ProjectDetail();
        private readonly BELMETRO.BLL.TX_FileIndex fileIndexSearchBll = new BELMETRO.BLL.TX_FileIndex();
        private readonly BELMETRO.BLL.TX_FileIndex bookMarkBll = new BELMETRO.BLL.TX_FileIndex();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                progressDialog?.Dispose();
                foreach (AxCell cell in new[] { axCellBuffer, axCellOffscreen, cell_selected, axCellExample, axCell1, axCell2 })
                    cell?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            SuspendLayout();

            axCell2 = NewCell("axCell2", true);
            axCell1 = NewCell("axCell1", true);
            axCellExample = NewCell("axCellExample", false);
            axCellOffscreen = NewCell("auy", false);
            cell_selected = NewCell("cell_selected", false);
            axCell2.MenuStart += axCell2_MenuStart;
            axCell2.MenuCommand += axCell2_MenuCommand;
            axCell2.MouseLClick += ChangeCellMouseLClick;
            axCell2.MouseDClick += axCell2_MouseDclickEvent;
            axCell2.MouseRClick += axCell2_MouseRClickEvent;
            axCell2.CheckCellChanged += axCell2_CheckCellChanged;
            axCell2.OnCopy += AxCell1_OnCopyEvent;
            axCell2.OnPaste += AxCell1_OnPasteEvent;
            axCell2.PrintFromPreview += axCell2_UserComponentPrintFromPreviewEvent;
            axCell1.PrintFromPreview += axCell2_MenuPrePrintFromPreviewEvent;
            axCell1.MenuStart += axTable_MenuStart;
            axCell1.MenuCommand += axTable_MenuCommand;

            imageListFileIcons = new ImageList(components) { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
            foreach (Color c in new[] { Color.Goldenrod, Color.SeaGreen, Color.SteelBlue, Color.Peru, Color.ForestGreen, Color.SlateGray })
                imageListFileIcons.Images.Add(TreeIcon(c));
            imageListDragNode = new ImageList(components);
            imageListBorderLines = new ImageList(components) { ImageSize = new Size(60, 12) };
            for (int i = 1; i <= 6; i++)
                imageListBorderLines.Images.Add(LineIcon(i));

            // 工程树 (左侧)
            treeProjectFiles = NewTree("aod");
            treeProjectFiles.ImageList = imageListFileIcons;
            treeProjectFiles.AllowDrop = true;
            treeProjectFiles.BeforeSelect += treeProjectFiles_BeforeSelect;
            treeProjectFiles.NodeMouseClick += ExecuteUpTree_NodeMouseClick;
            treeProjectFiles.NodeMouseDoubleClick += ProjectTree_NodeMouseDoubleClick;
            treeProjectFiles.AfterLabelEdit += tvwTerminalRefrence_AfterLabelEdit;
            treeProjectFiles.KeyDown += myTreeViewKeyDown;
            treeProjectFiles.MouseDown += myTreeMouseDown;
            treeProjectFiles.MouseClick += m2dtree_NodeMouseClick;
            treeProjectFiles.ItemDrag += TreeNodedragged;
            treeProjectFiles.DragDrop += TreeNodeDrag;
            treeProjectFiles.DragEnter += TreeNode_DragEnter;
            treeProjectFiles.DragLeave += TreeNode_DragLeave;
            treeProjectFiles.DragOver += TreeNode_DragOver;
            treeProjectFiles.GiveFeedback += TreeNodeFeedback;
            contextMenuProject = new ContextMenuStrip(components);
            contextMenuProject.Opening += contextMenuProject_Opening;
            AddMenu(contextMenuProject, "新建同级文件", AddSiblingProject_Click);
            AddMenu(contextMenuProject, "新建下级文件", AddSubClassProject_Click);
            AddMenu(contextMenuProject, "按模板添加表格", menuItemAddProjectFile_Click);
            AddMenu(contextMenuProject, "新建空白表", newMenuItemBlank_Click);
            AddMenu(contextMenuProject, "快速添加表格", btnAddNewSheet_Click);
            AddMenu(contextMenuProject, "按名称新建表单", menuItemCreateSheetsByName_Click);
            AddMenu(contextMenuProject, "重命名", menuItemRename_Click);
            AddMenu(contextMenuProject, "属性", menuItemProperty_Click);
            menuItemMoveUp = AddMenu(contextMenuProject, "上移", menuItemUp_Click);
            menuItemMoveDown = AddMenu(contextMenuProject, "下移", menuItemDown_Click);
            menuItemCopyFile = AddMenu(contextMenuProject, "复制", menuItemCopyFile_Click);
            menuItemCut = AddMenu(contextMenuProject, "剪切", menuItemCut_Click_1);
            menuItemPaste = AddMenu(contextMenuProject, "粘贴", menuItemPaste_Click_1);
            menuItemDeleteProject = AddMenu(contextMenuProject, "删除", menuItemDeleteProject_Click);
            menuItemBatchprint = AddMenu(contextMenuProject, "批量打印", menuItemBatchprint_Click);
            AddMenu(contextMenuProject, "新建工程", menuItemAddProject_Click);
            AddMenu(contextMenuProject, "导出目录", menuItemExportDir_Click);
            AddMenu(contextMenuProject, "导入目录", menuItemImportDir_Click);
            AddMenu(contextMenuProject, "导入文本", menuItemImportTxtFile_Click);
            AddMenu(contextMenuProject, "导入CSV", menuItemImportCSVFile_Click);
            AddMenu(contextMenuProject, "导入Excel", menuItemImportExcelFile_Click);
            AddMenu(contextMenuProject, "批量导入Excel", menuItemImportBatchExcel_Click);
            AddMenu(contextMenuProject, "导出文本", menuItemExportTxtFile_Click);
            AddMenu(contextMenuProject, "导出CSV", menuItemExportCSVfile_Click);
            AddMenu(contextMenuProject, "导出Excel", menuItemExportExcel_Click);
            AddMenu(contextMenuProject, "导出HTML", menuItemExportHTML_Click);
            AddMenu(contextMenuProject, "导出PDF", menuItemExportPDF_Click);
            treeProjectFiles.ContextMenuStrip = contextMenuProject;
            tabMessage = new PanelEx { Name = "tabMessage", Dock = DockStyle.Fill };
            tabMessage.Controls.Add(treeProjectFiles);

            // 模板树
            treeTemplateFiles = NewTree("aup");
            treeTemplateFiles.NodeMouseClick += DesignTree_NodeMouseClick;
            treeTemplateFiles.NodeMouseDoubleClick += CallProjectFile;
            treeTemplateFiles.NodeMouseDoubleClick += DesignTree_NodeMouseDoubleClick;
            treeTemplateFiles.KeyDown += TreeView_KeyDown;
            treeTemplateFiles.MouseDown += treeMouseSelect;
            contextMenuDesignTree = new ContextMenuStrip(components);
            AddMenu(contextMenuDesignTree, "属性", menuItemTemplateProperty_Click);
            AddMenu(contextMenuDesignTree, "重建自定义模板", menuItemDelete_Click);
            treeTemplateFiles.ContextMenuStrip = contextMenuDesignTree;
            myTemplateCombox = new ComboBoxEx { Name = "myTemplateCombox", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

            // 其他工程树
            treeOtherProjectFiles = NewTree("aus");
            treeOtherProjectFiles.ImageList = imageListFileIcons;
            treeOtherProjectFiles.NodeMouseClick += tvw_flDir_NodeMouseClick;
            treeOtherProjectFiles.NodeMouseDoubleClick += tvw_flDir_NodeDoubleClick;
            treeOtherProjectFiles.KeyDown += TreeView_KeyDown1;
            treeOtherProjectFiles.MouseDown += myNodeMouseClick;
            contextMenuTemplateTree = new ContextMenuStrip(components);
            contextMenuTemplateTree.Opening += contextMenuTemplateTree_Opening;
            menuItemOpenFile = AddMenu(contextMenuTemplateTree, "打开文件", menuOpenFile_Click);
            treeOtherProjectFiles.ContextMenuStrip = contextMenuTemplateTree;
            comboOtherProject = new ComboBoxEx { Name = "aut", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            comboOtherProject.SelectedValueChanged += projectInfoCombox_SelectedValueChanged;

            panelAdBanner = new PanelEx { Name = "avr", Dock = DockStyle.Bottom, Height = 48, BackgroundImageLayout = ImageLayout.Stretch };
            timerAd = new Timer(components) { Interval = 8000, Enabled = true };
            timerAd.Tick += timerAd_Tick;

            dockItemProject = NewDock("dockItemProject", "工程", tabMessage);
            panelLocTemplate = NewDock("panelLocTemplate", "模板", Host(treeTemplateFiles, myTemplateCombox));
            panelLocProject = NewDock("panelLocProject", "其他工程", Host(treeOtherProjectFiles, comboOtherProject));
            barProjectTrees = NewBar("aqh", DockStyle.Left, 240, dockItemProject, panelLocTemplate, panelLocProject);
            barProjectTrees.Controls.Add(panelAdBanner);

            // 基本信息 (右侧)
            treeBasicInfo = new DevComponents.AdvTree.AdvTree { Name = "aub", Dock = DockStyle.Fill, HideSelection = false };
            treeBasicInfo.SelectedIndexChanged += comboEdit_SelectedIndexChanged;
            treeBasicInfo.NodeMouseClick += treeView_NodeMouseClick;
            nodeBasicInfoNone = new DevComponents.AdvTree.Node { Text = "(无)" };
            treeBasicInfo.Nodes.Add(nodeBasicInfoNone);
            dockItemBasic = NewDock("dockItemBasic", "基本信息", treeBasicInfo);
            buttonCancel = NewBar("buttonCancel", DockStyle.Right, 200, dockItemBasic);
            buttonCancel.Click += buttonCancel_Click;

            // 查找结果
            treeFindResults = NewTree("aum");
            treeFindResults.ImageList = imageListFileIcons;
            treeFindResults.NodeMouseClick += rebuiltSearch_NodeMouseClick;
            treeFindResults.KeyDown += rebuiltSearch_KeyDown;
            contextMenuSearch = new ContextMenuStrip(components);
            contextMenuSearch.Opening += contextMenuSearch_Opening;
            menuItemLocate = AddMenu(contextMenuSearch, "定位到此", buttonTemplateOk_Click);
            AddMenu(contextMenuSearch, "刷新数据库列表", menuItemReFresh_Click);
            treeFindResults.ContextMenuStrip = contextMenuSearch;
            textFindName = new TextBox { Name = "aun", Dock = DockStyle.Top };
            textFindName.KeyPress += HexTextBox_KeyDown;
            checkIncludeTemplate = new CheckBox { Name = "avj", Text = "包含模板", Dock = DockStyle.Top, Checked = true };
            btnFind = NewButton("btnFind", "查找", btnFind_Click);
            btnOpenFindFile = NewButton("btnOpenFindFile", "打开", btnOpenFindFile_Click);
            buttonTemplateOk = NewButton("buttonTemplateOk", "定位", buttonTemplateOk_Click);
            dockItemFind = NewDock("aoc", "查找", Host(treeFindResults, Flow(DockStyle.Top, 30, btnFind, btnOpenFindFile, buttonTemplateOk), checkIncludeTemplate, textFindName));
            barFind = NewBar("avf", DockStyle.Right, 220, dockItemFind);
            barFind.Visible = false;

            // 编辑区: 工程表格, 模板表格, 集合信息, 下载
            btnCustomTemplate = NewButton("axw", "自定义模板", null);
            btnCustomTemplate.Dock = DockStyle.Top;
            btnCustomTemplate.Visible = false;
            labelCollectionInfo = new LabelX { Name = "aqb", Dock = DockStyle.Fill, TextAlign = ContentAlignment.TopLeft };
            labelViewCollection = new LabelX { Name = "aqc", Dock = DockStyle.Bottom, Height = 24, Text = "查看集合" };
            foreach (LabelX label in new[] { labelCollectionInfo, labelViewCollection })
            {
                label.MouseEnter += labelX1_MouseEnter;
                label.MouseLeave += labelX1_MouseLeave;
            }
            webBrowserDownload = new WebBrowser { Name = "aqp", Dock = DockStyle.Fill };
            btnBack = NewButton("btnBack", "后退", btnBack_Click);
            btnForward = NewButton("btnForward", "前进", btnForward_Click);
            btnStop = NewButton("btnStop", "停止", btnStop_Click);
            btnRefresh = NewButton("btnRefresh", "刷新", btnRefresh_Click);
            btnGO = NewButton("btnGO", "主页", btnGO_Click);
            axCellExample.Dock = DockStyle.Bottom;
            dockItemProjectSheet = NewDock("anu", "工程表格", Host(axCell2, axCellExample));
            dockItemTemplateSheet = NewDock("anv", "模板表格", Host(axCell1, btnCustomTemplate));
            dockItemCollection = NewDock("anx", "集合", Host(labelCollectionInfo, labelViewCollection));
            dockItemDownload = NewDock("anw", "下载", Host(webBrowserDownload, Flow(DockStyle.Top, 30, btnBack, btnForward, btnStop, btnRefresh, btnGO)));
            dockItemDownload.Visible = false;
            barEditArea = NewBar("anp", DockStyle.Fill, 0, dockItemProjectSheet, dockItemTemplateSheet, dockItemCollection, dockItemDownload);
            panelMainEmpty = new Panel { Name = "panelMainEmpty", Dock = DockStyle.Fill, Visible = false };
            panelEditArea = new Panel { Name = "asv", Dock = DockStyle.Fill };
            panelEditArea.Controls.Add(barEditArea);
            panelEditArea.Controls.Add(panelMainEmpty);

            // 单元格右键菜单
            contextMenuCell = new ContextMenuStrip(components);
            contextMenuCell.Opening += contextMenuStripMedia_CellTip_Opening;
            AddMenu(contextMenuCell, "复制", mitemCopy_Click);
            AddMenu(contextMenuCell, "剪切", mitemCut_Click);
            AddMenu(contextMenuCell, "粘贴", mitemPaste_Click);
            AddMenu(contextMenuCell, "选择性粘贴", PasteSelected_Click);
            AddMenu(contextMenuCell, "粘贴全部值", PasteAllValue_Click);
            AddMenu(contextMenuCell, "格式刷", FormatPainterTool_Click);
            menuItemEditTip = AddMenu(contextMenuCell, "插入文字批注", mitemTips_Click);
            AddMenu(contextMenuCell, "清除文字", mitemClearText_Click);
            AddMenu(contextMenuCell, "清除公式", mitemClearFormula_Click);
            AddMenu(contextMenuCell, "清除全部", mitemClearAll_Click);
            AddMenu(contextMenuCell, "删除图片", mitemDeletePic_Click);
            AddMenu(contextMenuCell, "清除图片", menuItemClearImage_Click);
            AddMenu(contextMenuCell, "插入图片", mitemImage_Click);
            AddMenu(contextMenuCell, "画图插入", toolStripMenuItemShotPicture_Click1);
            AddMenu(contextMenuCell, "超链接", mitemHyperLink_Click);
            AddMenu(contextMenuCell, "单元格格式", menuFormatCell_Click);
            AddMenu(contextMenuCell, "删除列", mitemDelCol_Click);
            AddMenu(contextMenuCell, "删除行", mitemDelRow_Click);
            AddMenu(contextMenuCell, "关联基本信息", SetProjectLink);
            AddMenu(contextMenuCell, "设置工程信息", SetProjectInfo);
            AddMenu(contextMenuCell, "解除绑定", remove_cel_Click);
            AddMenu(contextMenuCell, "系统信息", ShowSysInfo_Click);
            AddMenu(contextMenuCell, "评论说明", ShowCommentInfo_Click);
            AddMenu(contextMenuCell, "审核意见", ShowReviewsInfo_Click);
            AddMenu(contextMenuCell, "常用信息", ShowCommonInfo_Click);

            // 智能填写面板 (底部)
            txtStartCell = NewText("ayz");
            txtEndCell = NewText("ayy");
            txtStartIdentifier = NewText("ayu");
            txtEndIdentifier = NewText("ayt");
            txtCurrentCell = NewText("azd");
            checkBoxPickStart = new CheckBox { Name = "aza", Text = "选开始", AutoSize = true };
            checkBoxPickEnd = new CheckBox { Name = "ayx", Text = "选结束", AutoSize = true };
            txtComputDate = new DateTimePicker { Name = "txtComputDate", Width = 120 };
            txtComputDate.ValueChanged += txtComputDate_ValueChanged;
            updateMonitor = new NumericUpDown { Name = "updateMonitor", Width = 60 };
            updateMonitor.ValueChanged += updateMonitor_ValueChanged;
            btnSelectRange = NewButton("btnSelectRange", "选择范围", btnSelectRange_Click);
            btnSelectQueryRange = NewButton("btnSelectQueryRange", "选择查询范围", btnSelectQueryRange_Click);
            btnSaveAutoFill = NewButton("btnSaveAutoFill", "保存", btnSaveAutoFill_Click);
            btnCancelAutoFill = NewButton("btnCancelAutoFill", "取消", btnCancelAutoFill_Click);
            btnDeleteAutoFill = NewButton("btnDeleteAutoFill", "删除", btnDeleteAutoFill_Click);
            panelAutoFill = Flow(DockStyle.Bottom, 170, checkBoxPickStart, txtStartCell, checkBoxPickEnd, txtEndCell, txtStartIdentifier, txtEndIdentifier, txtCurrentCell, txtComputDate, updateMonitor,
                btnSelectRange, btnSelectQueryRange, btnSaveAutoFill, btnCancelAutoFill, btnDeleteAutoFill);
            panelAutoFill.Name = "axy";
            panelAutoFill.Visible = false;
            splitterAutoFill = new Splitter { Name = "axx", Dock = DockStyle.Bottom };

            // 工具栏
            buttonItemUndo = Item("aqx", "撤销", toolBarButtonUndo_Click);
            buttonItemRedo = Item("aqy", "重做", toolBarButtonRedo_Click);
            buttonItemFreeze = Item("aqz", "冻结", toolBarButtonFreeze_Click);
            buttonItemGridLine = Item("arh", "网格线", toolBarButtonGridLine_Click);
            buttonItemHorizontalPageBreak = Item("ari", "水平分页", toolBarButtonHPageBreak_Click);
            buttonItemVerticalPageBreak = Item("arj", "垂直分页", toolBarButtonVPageBreak_Click);
            buttonItemShowPageBreak = Item("ark", "显示分页", toolBarButtonShowPageBreak_Click);
            barStandard = NewBar("aqq", DockStyle.Top, 0,
                Item("bfu", "保存", toolBarItemSave_Click), Item("bfv", "备份", StartProjectBackup),
                Item("toolBarButtonPrint", "打印", toolBarButtonPrint_Click), Item("toolBarButtonPrintPreview", "预览", toolBarButtonPrintPreview_Click),
                Item("toolBarButtonCut", "剪切", toolBarButtonCut_Click), Item("toolBarButtonCopy", "复制", toolBarButtonCopy_Click),
                Item("toolBarButtonPaste", "粘贴", toolBarButtonPaste_Click), buttonItemUndo, buttonItemRedo,
                Item("toolBarButtonFindNext", "查找下一个", toolBarButtonFindNext_Click),
                Item("toolBarButtonPainter", "格式刷", toolBarButtonPainter_Click), Item("toolBarButtonFind", "查找", toolBarButtonFind_Click),
                buttonItemFreeze, buttonItemGridLine, buttonItemHorizontalPageBreak, buttonItemVerticalPageBreak, buttonItemShowPageBreak,
                Item("toolBarButtonSortA", "升序", toolBarButtonSortA_Click), Item("toolBarButtonSortD", "降序", toolBarButtonSortD_Click),
                Item("toolBarButtonFormula", "公式", toolBarButtonFormula_Click), Item("toolBarButtonCalculateAll", "计算", toolBarButtonCalculateAll_Click),
                Split(Item("toolBarButtonSum", "求和", toolBarButtonSum_Click),
                    Item("toolBarButtonSumH", "横向求和", toolBarButtonSumH_Click), Item("toolBarButtonSumV", "纵向求和", toolBarButtonSumV_Click),
                    Item("toolBarButtonFormulaS", "公式填充", toolBarButtonFormulaS_Click)),
                Split(Item("toolBarButtonFill", "填充", toolBarButtonFill_ButtonClick),
                    Item("toolBarButtonFillAll", "填充选区", toolBarButtonFill_Click), Item("toolBarButtonSerialFill", "序列填充", toolBarButtonSerialFill_Click),
                    Item("toolBarButton25", "依据此", toolBarButton25_Click), Item("toolBarButton26", "按综上所诉", toolBarButton26_Click),
                    Item("toolBarButton27", "经评审判定", toolBarButton27_Click), Item("toolBarButton28", "依据此条款", toolBarButton28_Click),
                    Item("toolBarButton29", "同时至少", toolBarButton29_Click), Item("toolBarButton30", "按综上所诉", toolBarButton30_Click),
                    Item("toolBarButton31", "企业不符合条件", toolBarButton31_Click)),
                Item("toolBarButtonAppendRow", "追加行", toolBarButtonAppendRow_Click));

            buttonItemBold = Item("arm", "粗体", toolBarButtonBold_Click);
            buttonItemItalic = Item("arn", "斜体", toolBarButtonItalic_Click);
            buttonItemUnderline = Item("aro", "下划线", toolBarButtonUnderLine_Click);
            buttonItemWordWrap = Item("arr", "自动换行", toolBarButtonWordWrap_Click);
            buttonItemReadOnly = Item("ast", "只读", toolBarButtonReadOnly_Click);
            buttonItemAlignLeft = Item("ars", "左对齐", btnToLeft_Click);
            buttonItemAlignCenter = Item("art", "居中", btnToCenter_Click);
            buttonItemAlignRight = Item("aru", "右对齐", btnToRight_Click);
            buttonItemAlignTop = Item("arv", "顶端对齐", btnVToTop_Click);
            buttonItemAlignMiddle = Item("arx", "垂直居中", btnVToCenter_Click);
            buttonItemAlignBottom = Item("arw", "底端对齐", btnVToBottom_Click);
            buttonItemPercent = Item("asb", "百分比", toolBarButtonPercent_Click);
            buttonItemComma = Item("asc", "千分位", toolBarButtonComma_Click);
            barFormat = NewBar("ase", DockStyle.Top, 0, buttonItemBold, buttonItemItalic, buttonItemUnderline, buttonItemWordWrap, buttonItemReadOnly, buttonItemAlignLeft, buttonItemAlignCenter, buttonItemAlignRight, buttonItemAlignTop, buttonItemAlignMiddle, buttonItemAlignBottom,
                Split(Item("toolBarButtonMergeCell", "合并", toolBarButtonMergeCell_Click),
                    Item("toolBarButtonMergeRows", "按行合并", toolBarButtonMergeRows_Click), Item("toolBarButtonMergeCols", "按列合并", toolBarButtonMergeCols_Click)), Item("toolBarButtonUnMergeCell", "取消合并", toolBarButtonUnMergeCell_Click),
                Item("toolBarButtonBackColor", "背景色", toolBarButtonBackColor_Click), Item("toolBarButtonForeColor", "字体色", toolBarButtonForeColor_Click),
                Split(Item("toolBarButtonCurrency", "货币", toolBarButtonCurrency_ButtonClick),
                    Item("menuItem20", "货币格式2", menuItem20_Click), Item("menuItem21", "货币格式3", menuItem21_Click), Item("menuItem22", "货币格式4", menuItem22_Click)),
                buttonItemPercent, buttonItemComma,
                Split(Item("toolBarButtonBorder", "边框", toolBarButtonBorder_ButtonClick),
                    Item("menuItem1", "边框1", menuItem1_Click), Item("menuItem2", "边框2", menuItem2_Click), Item("menuItem3", "边框3", menuItem3_Click),
                    Item("menuItem4", "边框4", menuItem4_Click), Item("menuItem5", "边框5", menuItem5_Click), Item("menuItem6", "边框6", menuItem6_Click),
                    Item("menuItem7", "边框7", menuItem7_Click), Item("menuItem8", "边框8", menuItem8_Click)),
                Split(Item("toolBarButtonEraseBorder", "清除边框", toolBarButtonEraseBorder_ButtonClick),
                    Item("toolBarButtonEraseBorderAll", "清除全部边框", toolBarButtonEraseBorder_Click),
                    Item("menuItem13", "清除边框1", menuItem13_Click), Item("menuItem14", "清除边框2", menuItem14_Click), Item("menuItem15", "清除边框3", menuItem15_Click),
                    Item("menuItem16", "清除边框4", menuItem16_Click), Item("menuItem17", "清除边框5", menuItem17_Click), Item("menuItem18", "清除边框6", menuItem18_Click),
                    Item("menuItem19", "清除边框7", menuItem19_Click)));

            ButtonItem cellTools = Item("buttonItemCellTools", "单元格工具", null);
            cellTools.SubItems.AddRange(new BaseItem[]
            {
                Item("toolButton28", "批量打印", toolButton28_Click), Item("toolButton50_1", "打印下级", toolButton50_Click_1),
                Item("toolButton29", "下拉列表", toolButton29_Click),
                Item("toolButton33", "人", toolButton33_Click), Item("toolButton34", "树", toolButton34_Click),
                Item("toolButton35", "统一", toolButton35_Click), Item("toolButton36", "植物", toolButton36_Click),
                Item("toolButton47", "图47", toolButton47_Click), Item("toolButton43", "外框", toolButton43_Click),
                Item("toolButton44", "内框", toolButton44_Click), Item("toolButton46", "附46", toolButton46_Click),
                Item("toolButton48", "清空", toolButton48_Click), Item("toolButton49", "附49", toolButton49_Click),
                Item("toolButton50", "附50", toolButton50_Click), Item("toolButton51", "附51", toolButton51_Click),
                Item("toolButton52", "附52", toolButton52_Click), Item("toolButton53", "附53", toolButton53_Click),
                Item("toolButton54", "附54", toolButton54_Click), Item("toolButton55", "附55", toolButton55_Click),
                Item("toolButton56", "附56", toolButton56_Click)
            });
            barSheetTools = NewBar("arl", DockStyle.Top, 0,
                Item("buttonItemInsertImage", "图片", buttonItemInsertImage_Click), Item("buttonItemInsertCAD", "CAD图", buttonItemInsertCAD_Click),
                Item("buttonItemShotPicture", "截图", buttonItemShotPicture_Click), Item("buttonItemPaintPicture", "画图", buttonItemPaintPicture_Click),
                Item("toolBarButtonSign", "签名", toolBarButtonSign_Click),
                Item("toolBarButtonSheetFoot", "图签", toolBarButtonSheetFoot_Click),
                Item("btnAutoCollect", "自动汇总", btnAutoCollect_Click), Item("btnCollectAll", "全部汇总", btnCollectAll_Click),
                Item("btnFillReport", "填报表", btnFillReport_Click), Item("setAutoFillProcess", "智能填写设置", setAutoFillProcess),
                Item("ShowAutoFillConfig", "填写配置", ShowAutoFillConfig_Click), Item("EditAutoFillParams", "填写参数", EditAutoFillParams_Click),
                Item("btnAddNewSheet", "快速添加", btnAddNewSheet_Click),
                cellTools);

            buttonItemStandardStyle = Item("awq", "标准风格", menuItemStandarStyle_Click);
            buttonItemTidyStyle = Item("awr", "整洁风格", menuItemStrendStyle_Click);
            buttonItemNewStyle = Item("aws", "新式风格", menuItemSwicthStyle_Click);
            barView = NewBar("anf", DockStyle.Top, 0, buttonItemStandardStyle, buttonItemTidyStyle, buttonItemNewStyle,
                Item("buttonItemSaveLayout", "保存布局", buttonItemSaveLayout_Click), Item("buttonItemExpland", "展开", buttonItemExpland_Click),
                Item("buttonItemCollopad", "折叠", buttonItemCollopad_Click), Item("btnToggleFillPanel", "填写面板", btnToggleFillPanel_Click),
                Item("menuItemClearPassword", "清除密码", menuItemClearPassword_Click), Item("buttonItemFindPanel", "查找", (s, e) => barFind.Visible = !barFind.Visible));

            comboFontName = new ComboBoxEx { Name = "asd", Width = 150, DropDownStyle = ComboBoxStyle.DropDownList };
            comboFontName.SelectedIndexChanged += BindingData1;
            comboFontSize = new ComboBoxEx { Name = "aug", Width = 50 };
            comboFontSize.Items.AddRange(new object[] { "6", "8", "9", "10", "11", "12", "14", "16", "18", "20", "24", "28", "36" });
            comboFontSize.SelectedIndexChanged += BindingData2;
            comboZoom = new ComboBoxEx { Name = "aui", Width = 70, DropDownStyle = ComboBoxStyle.DropDownList };
            comboZoom.Items.AddRange(new object[] { "50%", "75%", "90%", "100%", "125%", "150%", "200%" });
            comboZoom.SelectedIndexChanged += BindingData;
            comboLineStyle = new ImageComboBox { Name = "aud", Width = 90 };
            panelCombos = Flow(DockStyle.Top, 28, comboFontName, comboFontSize, comboZoom, comboLineStyle);

            labelStatus = new LabelItem { Name = "labelStatus", Stretch = true };
            barStatus = NewBar("auw", DockStyle.Bottom, 0, labelStatus);
            SetStatusLabel += file => labelStatus.Text = (file as BELMETRO.Model.TX_ProjectFile)?.NodePath;

            dotNetBarManager = new DotNetBarManager(components) { ParentForm = this };

            timerAutoBackup = new Timer(components) { Interval = 600000 };
            timerAutoBackup.Tick += StartProjectBackup;
            timerDragScroll = new Timer(components) { Interval = 200 };
            timerDragScroll.Tick += timer1_Tick;

            // The last added docks first: tool bars on top, trees left, info right, the sheet area in the middle.
            Controls.Add(panelEditArea);
            Controls.Add(splitterAutoFill);
            Controls.Add(panelAutoFill);
            Controls.Add(buttonCancel);
            Controls.Add(barFind);
            Controls.Add(barProjectTrees);
            Controls.Add(panelCombos);
            Controls.Add(barSheetTools);
            Controls.Add(barFormat);
            Controls.Add(barStandard);
            Controls.Add(barView);
            Controls.Add(barStatus);
            foreach (AxCell cell in new[] { axCellOffscreen, cell_selected })
                Controls.Add(cell);

            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1000, 700);
            Name = "MainWorkAreaFrom";
            Text = "工作区";
            ShowInTaskbar = false;
            Load += MainWorkAreaFrom_Load;
            FormClosing += MainWorkAreaFrom_FormClosing;
            FormClosed += MainWorkAreaFrom_FormClosed;
            ResumeLayout(false);
        }

        private AxCell NewCell(string name, bool shown)
        {
            AxCell cell = new AxCell { Name = name, Dock = DockStyle.Fill, Visible = shown };
            ((ISupportInitialize)cell).BeginInit();
            ((ISupportInitialize)cell).EndInit();
            return cell;
        }

        private static TreeView NewTree(string name)
        {
            return new TreeView { Name = name, Dock = DockStyle.Fill, HideSelection = false };
        }

        private static Bar NewBar(string name, DockStyle dock, int width, params BaseItem[] items)
        {
            Bar bar = new Bar { Name = name, Dock = dock };
            bar.BeginInit();
            bar.Items.AddRange(items);
            bar.EndInit();
            if (width > 0)
                bar.Width = width;
            return bar;
        }

        private static ButtonItem Split(ButtonItem item, params BaseItem[] subItems)
        {
            item.SubItems.AddRange(subItems);
            return item;
        }

        private static DockContainerItem NewDock(string name, string text, Control content)
        {
            return new DockContainerItem { Name = name, Text = text, Control = content };
        }

        private static ButtonItem Item(string name, string text, EventHandler click)
        {
            ButtonItem item = new ButtonItem { Name = name, Text = text };
            if (click != null)
                item.Click += click;
            return item;
        }

        private static ToolStripMenuItem AddMenu(ContextMenuStrip menu, string text, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text, null, click);
            menu.Items.Add(item);
            return item;
        }

        private static ButtonX NewButton(string name, string text, EventHandler click)
        {
            ButtonX button = new ButtonX { Name = name, Text = text, AutoSize = true };
            if (click != null)
                button.Click += click;
            return button;
        }

        private static TextBox NewText(string name)
        {
            return new TextBox { Name = name, Width = 80 };
        }

        /// <summary>A panel holding the controls: the first fills it, the others dock as they are set (or at the top).</summary>
        private static Panel Host(Control fill, params Control[] others)
        {
            Panel panel = new Panel { Dock = DockStyle.Fill };
            fill.Dock = DockStyle.Fill;
            panel.Controls.Add(fill);
            foreach (Control c in others)
            {
                if (c.Dock == DockStyle.None)
                    c.Dock = DockStyle.Top;
                panel.Controls.Add(c);
            }
            return panel;
        }

        private static FlowLayoutPanel Flow(DockStyle dock, int height, params Control[] controls)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = dock, Height = height, WrapContents = true };
            panel.Controls.AddRange(controls);
            return panel;
        }

        // 工程树图标: 0 目录, 1 表格, 2 文档, 3 合集 (TreeImageNodeIndex.Vol_Book_Closed), 4 新表, 5 其他.
        private static Bitmap TreeIcon(Color color)
        {
            Bitmap bmp = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush brush = new SolidBrush(color))
            {
                g.FillRectangle(brush, 2, 3, 12, 10);
                g.DrawRectangle(Pens.Black, 2, 3, 12, 10);
            }
            return bmp;
        }

        // 边框线型
        private static Bitmap LineIcon(int width)
        {
            Bitmap bmp = new Bitmap(60, 12);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen pen = new Pen(Color.Black, (width + 1) / 2))
            {
                if (width % 2 == 0)
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                g.DrawLine(pen, 2, 6, 58, 6);
            }
            return bmp;
        }
    }
}
