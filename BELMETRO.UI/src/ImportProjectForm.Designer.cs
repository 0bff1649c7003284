namespace BELMETRO.UI
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Diagnostics;
  using System.Drawing;
  using System.IO;
  using System.Runtime.InteropServices;
  using System.Runtime.Serialization;
  using System.Runtime.Serialization.Formatters.Binary;
  using System.Text;
  using System.Windows.Forms;
  using CompressDataSet;
  using ExpTreeLib;
  using ExpTreeLib.ShellDll;
  using Microsoft.VisualBasic;

  public class ImportProjectForm : System.Windows.Forms.Form
  {

#region   Windows 窗体设计器生成的代码

    public event ProjectEventHandler RebuildProjectItem;
    public event ProjectEventHandler openProject;
    public event ProjectEventHandler closeProject;

    private System.ComponentModel.IContainer components;

    public ImportProjectForm()
    {
      InitializeComponent();
      loaderDone = new System.Threading.ManualResetEvent(true);
      contextMenu = new WindowsContextMenu();
      initialLoadLimit = 32;
      workUpdateInterval = 100;
      this.Load += this.ExplorerSetup_Load;
      this.expTree.ExpTreeNodeSelected += this.ShowFolder;
      this.fileListView.HandleCreated += this.FileListView_ImageListSetup;
      this.fileListView.ItemActivate += this.FileListView_ItemActivate;
      this.fileListView.BeforeLabelEdit += this.FileListView_BeforeLabelEdit;
      this.fileListView.AfterLabelEdit += this.FileListView_AfterLabelEdit;
      this.fileListView.MouseDown += this.FileListView_MouseDown;
      this.fileListView.MouseUp += this.FileListView_MouseUp;
      this.fileListView.KeyDown += this.FileListView_KeyDown;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportProjectForm));
      this.tabControl = new DevComponents.DotNetBar.TabControl();
      this.importTabPanel = new DevComponents.DotNetBar.TabControlPanel();
      this.importCancelButton = new DevComponents.DotNetBar.ButtonX();
      this.browseButton = new DevComponents.DotNetBar.ButtonX();
      this.importHeaderPanel = new DevComponents.DotNetBar.PanelEx();
      this.explorerSplit = new System.Windows.Forms.SplitContainer();
      this.expTree = new ExpTreeLib.ExpTree();
      this.fileListView = new System.Windows.Forms.ListView();
      this.colName = new System.Windows.Forms.ColumnHeader();
      this.colSize = new System.Windows.Forms.ColumnHeader();
      this.colModified = new System.Windows.Forms.ColumnHeader();
      this.colType = new System.Windows.Forms.ColumnHeader();
      this.colAttributes = new System.Windows.Forms.ColumnHeader();
      this.colCreated = new System.Windows.Forms.ColumnHeader();
      this.fileStatusStrip = new System.Windows.Forms.StatusStrip();
      this.statusLabelState = new System.Windows.Forms.ToolStripStatusLabel();
      this.statusLabelPath = new System.Windows.Forms.ToolStripStatusLabel();
      this.statusLabelInfo = new System.Windows.Forms.ToolStripStatusLabel();
      this.importTabItem = new DevComponents.DotNetBar.TabItem(this.components);
      this.manageTabPanel = new DevComponents.DotNetBar.TabControlPanel();
      this.openLocalButton = new DevComponents.DotNetBar.ButtonX();
      this.manageCancelButton = new DevComponents.DotNetBar.ButtonX();
      this.downloadButton = new DevComponents.DotNetBar.ButtonX();
      this.projectStatusStrip = new System.Windows.Forms.StatusStrip();
      this.projectStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
      this.projectStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
      this.projectStatusMessage = new System.Windows.Forms.ToolStripStatusLabel();
      this.cacheProgress = new System.Windows.Forms.ToolStripProgressBar();
      this.projectSplit = new System.Windows.Forms.SplitContainer();
      this.serverHeaderPanel = new DevComponents.DotNetBar.PanelEx();
      this.serverProjectListView = new System.Windows.Forms.ListView();
      this.serverColName = new System.Windows.Forms.ColumnHeader("(編目計時.ListViewFormater.LVColumn.Columns_FileName)");
      this.serverColCreated = new System.Windows.Forms.ColumnHeader();
      this.serverColFileCount = new System.Windows.Forms.ColumnHeader();
      this.serverColEncrypt = new System.Windows.Forms.ColumnHeader();
      this.serverColComment = new System.Windows.Forms.ColumnHeader();
      this.projectImageList = new System.Windows.Forms.ImageList(this.components);
      this.localHeaderPanel = new DevComponents.DotNetBar.PanelEx();
      this.localProjectListView = new System.Windows.Forms.ListView();
      this.localColName = new System.Windows.Forms.ColumnHeader("(編目計時.ListViewFormater.LVColumn.Columns_FileName)");
      this.localColCreated = new System.Windows.Forms.ColumnHeader();
      this.localColFileCount = new System.Windows.Forms.ColumnHeader();
      this.localColEncrypt = new System.Windows.Forms.ColumnHeader();
      this.localColComment = new System.Windows.Forms.ColumnHeader();
      this.projectHeaderPanel = new DevComponents.DotNetBar.PanelEx();
      this.manageTabItem = new DevComponents.DotNetBar.TabItem(this.components);
      ((System.ComponentModel.ISupportInitialize) (this.tabControl)).BeginInit();
      this.tabControl.SuspendLayout();
      this.importTabPanel.SuspendLayout();
      this.explorerSplit.Panel1.SuspendLayout();
      this.explorerSplit.Panel2.SuspendLayout();
      this.explorerSplit.SuspendLayout();
      this.fileStatusStrip.SuspendLayout();
      this.manageTabPanel.SuspendLayout();
      this.projectStatusStrip.SuspendLayout();
      this.projectSplit.Panel1.SuspendLayout();
      this.projectSplit.Panel2.SuspendLayout();
      this.projectSplit.SuspendLayout();
      this.SuspendLayout();
      //
      // tabControl
      //
      this.tabControl.CanReorderTabs = true;
      this.tabControl.Controls.Add(this.importTabPanel);
      this.tabControl.Controls.Add(this.manageTabPanel);
      this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl.Location = new System.Drawing.Point(0, 0);
      this.tabControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedTabFont = new System.Drawing.Font("微软雅黑", 9F, ((System.Drawing.FontStyle) ((System.Drawing.FontStyle.Bold))));
      this.tabControl.SelectedTabIndex = 0;
      this.tabControl.Size = new System.Drawing.Size(749, 462);
      this.tabControl.TabIndex = 0;
      this.tabControl.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
      this.tabControl.Tabs.Add(this.importTabItem);
      this.tabControl.Tabs.Add(this.manageTabItem);
      this.tabControl.Text = "tabControl1";
      //
      // importTabPanel
      //
      this.importTabPanel.Controls.Add(this.importCancelButton);
      this.importTabPanel.Controls.Add(this.browseButton);
      this.importTabPanel.Controls.Add(this.importHeaderPanel);
      this.importTabPanel.Controls.Add(this.explorerSplit);
      this.importTabPanel.Controls.Add(this.fileStatusStrip);
      this.importTabPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.importTabPanel.Location = new System.Drawing.Point(0, 26);
      this.importTabPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.importTabPanel.Name = "importTabPanel";
      this.importTabPanel.Padding = new System.Windows.Forms.Padding(1);
      this.importTabPanel.Size = new System.Drawing.Size(749, 436);
      this.importTabPanel.Style.BackColor1.Color = System.Drawing.Color.FromArgb(142, 179, 231);
      this.importTabPanel.Style.BackColor2.Color = System.Drawing.Color.FromArgb(223, 237, 254);
      this.importTabPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.importTabPanel.Style.BorderColor.Color = System.Drawing.Color.FromArgb(59, 97, 156);
      this.importTabPanel.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom;
      this.importTabPanel.Style.GradientAngle = 90;
      this.importTabPanel.TabIndex = 1;
      this.importTabPanel.TabItem = this.importTabItem;
      //
      // importCancelButton
      //
      this.importCancelButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.importCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.importCancelButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
      this.importCancelButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
      this.importCancelButton.Location = new System.Drawing.Point(640, 371);
      this.importCancelButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.importCancelButton.Name = "importCancelButton";
      this.importCancelButton.Size = new System.Drawing.Size(87, 33);
      this.importCancelButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
      this.importCancelButton.TabIndex = 11;
      this.importCancelButton.Text = "取消";
      this.importCancelButton.Click += this.importCancelButton_Click;
      //
      // browseButton
      //
      this.browseButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.browseButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.browseButton.BackColor = System.Drawing.SystemColors.Control;
      this.browseButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
      this.browseButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
      this.browseButton.Location = new System.Drawing.Point(546, 371);
      this.browseButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.browseButton.Name = "browseButton";
      this.browseButton.Size = new System.Drawing.Size(87, 33);
      this.browseButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
      this.browseButton.TabIndex = 10;
      this.browseButton.Text = "浏览...";
      this.browseButton.Click += this.browseButton_Click;
      //
      // importHeaderPanel
      //
      this.importHeaderPanel.CanvasColor = System.Drawing.SystemColors.Control;
      this.importHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.importHeaderPanel.Font = new System.Drawing.Font("微软雅黑", 12F, ((System.Drawing.FontStyle) ((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte) (0)));
      this.importHeaderPanel.Location = new System.Drawing.Point(1, 1);
      this.importHeaderPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.importHeaderPanel.Name = "importHeaderPanel";
      this.importHeaderPanel.Size = new System.Drawing.Size(747, 48);
      this.importHeaderPanel.Style.BackColor1.Color = System.Drawing.Color.FromArgb(95, 136, 215);
      this.importHeaderPanel.Style.BackColor2.Color = System.Drawing.Color.FromArgb(67, 108, 191);
      this.importHeaderPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarCaptionForeColor;
      this.importHeaderPanel.Style.GradientAngle = 90;
      this.importHeaderPanel.Style.MarginLeft = 8;
      this.importHeaderPanel.TabIndex = 9;
      this.importHeaderPanel.Text = "導入項目（XZ文件）";
      //
      // explorerSplit
      //
      this.explorerSplit.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.explorerSplit.Location = new System.Drawing.Point(1, 52);
      this.explorerSplit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.explorerSplit.Name = "explorerSplit";
      //
      // explorerSplit.Panel1
      //
      this.explorerSplit.Panel1.Controls.Add(this.expTree);
      //
      // explorerSplit.Panel2
      //
      this.explorerSplit.Panel2.Controls.Add(this.fileListView);
      this.explorerSplit.Size = new System.Drawing.Size(744, 314);
      this.explorerSplit.SplitterDistance = 246;
      this.explorerSplit.SplitterWidth = 5;
      this.explorerSplit.TabIndex = 8;
      //
      // expTree
      //
      this.expTree.AllowDrop = true;
      this.expTree.AllowFolderRename = true;
      this.expTree.Cursor = System.Windows.Forms.Cursors.Default;
      this.expTree.Dock = System.Windows.Forms.DockStyle.Fill;
      this.expTree.Location = new System.Drawing.Point(0, 0);
      this.expTree.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.expTree.Name = "expTree";
      this.expTree.ShowRootLines = true;
      this.expTree.Size = new System.Drawing.Size(246, 314);
      this.expTree.StartUpDirectory = ExpTreeLib.ExpTree.StartDir.Desktop;
      this.expTree.TabIndex = 0;
      //
      // fileListView
      //
      this.fileListView.Activation = System.Windows.Forms.ItemActivation.Standard;
      this.fileListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.colName, this.colSize, this.colModified, this.colType, this.colAttributes, this.colCreated});
      this.fileListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.fileListView.LabelEdit = true;
      this.fileListView.Location = new System.Drawing.Point(0, 0);
      this.fileListView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.fileListView.Name = "fileListView";
      this.fileListView.Size = new System.Drawing.Size(493, 314);
      this.fileListView.TabIndex = 2;
      this.fileListView.UseCompatibleStateImageBehavior = false;
      this.fileListView.View = System.Windows.Forms.View.Details;
      //
      // colName
      //
      this.colName.Text = "名稱";
      this.colName.Width = 150;
      //
      // colSize
      //
      this.colSize.Text = "大小";
      this.colSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.colSize.Width = 88;
      //
      // colModified
      //
      this.colModified.Text = "最後修改時間";
      this.colModified.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.colModified.Width = 122;
      //
      // colType
      //
      this.colType.Text = "類型";
      this.colType.Width = 100;
      //
      // colAttributes
      //
      this.colAttributes.Text = "屬性";
      this.colAttributes.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.colAttributes.Width = 80;
      //
      // colCreated
      //
      this.colCreated.Text = "創建時間";
      this.colCreated.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.colCreated.Width = 122;
      //
      // fileStatusStrip
      //
      this.fileStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.statusLabelState, this.statusLabelPath, this.statusLabelInfo});
      this.fileStatusStrip.Location = new System.Drawing.Point(1, 413);
      this.fileStatusStrip.Name = "fileStatusStrip";
      this.fileStatusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
      this.fileStatusStrip.Size = new System.Drawing.Size(747, 22);
      this.fileStatusStrip.TabIndex = 7;
      this.fileStatusStrip.Text = "StatusStrip1";
      //
      // statusLabelState
      //
      this.statusLabelState.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.statusLabelState.Name = "statusLabelState";
      this.statusLabelState.Size = new System.Drawing.Size(0, 17);
      //
      // statusLabelPath
      //
      this.statusLabelPath.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.statusLabelPath.Name = "statusLabelPath";
      this.statusLabelPath.Size = new System.Drawing.Size(730, 17);
      this.statusLabelPath.Spring = true;
      //
      // statusLabelInfo
      //
      this.statusLabelInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.statusLabelInfo.Name = "statusLabelInfo";
      this.statusLabelInfo.Size = new System.Drawing.Size(0, 17);
      //
      // importTabItem
      //
      this.importTabItem.AttachedControl = this.importTabPanel;
      this.importTabItem.Name = "importTabItem";
      this.importTabItem.Text = "選中項目";
      //
      // manageTabPanel
      //
      this.manageTabPanel.Controls.Add(this.openLocalButton);
      this.manageTabPanel.Controls.Add(this.manageCancelButton);
      this.manageTabPanel.Controls.Add(this.downloadButton);
      this.manageTabPanel.Controls.Add(this.projectStatusStrip);
      this.manageTabPanel.Controls.Add(this.projectSplit);
      this.manageTabPanel.Controls.Add(this.projectHeaderPanel);
      this.manageTabPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.manageTabPanel.Location = new System.Drawing.Point(0, 26);
      this.manageTabPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.manageTabPanel.Name = "manageTabPanel";
      this.manageTabPanel.Padding = new System.Windows.Forms.Padding(1);
      this.manageTabPanel.Size = new System.Drawing.Size(749, 436);
      this.manageTabPanel.Style.BackColor1.Color = System.Drawing.Color.FromArgb(142, 179, 231);
      this.manageTabPanel.Style.BackColor2.Color = System.Drawing.Color.FromArgb(223, 237, 254);
      this.manageTabPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.manageTabPanel.Style.BorderColor.Color = System.Drawing.Color.FromArgb(59, 97, 156);
      this.manageTabPanel.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom;
      this.manageTabPanel.Style.GradientAngle = 90;
      this.manageTabPanel.TabIndex = 2;
      this.manageTabPanel.TabItem = this.manageTabItem;
      //
      // openLocalButton
      //
      this.openLocalButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.openLocalButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.openLocalButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
      this.openLocalButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
      this.openLocalButton.Location = new System.Drawing.Point(525, 370);
      this.openLocalButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.openLocalButton.Name = "openLocalButton";
      this.openLocalButton.Size = new System.Drawing.Size(114, 33);
      this.openLocalButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
      this.openLocalButton.TabIndex = 15;
      this.openLocalButton.Text = "打開最近項目";
      this.openLocalButton.Click += this.openLocalButton_Click;
      //
      // manageCancelButton
      //
      this.manageCancelButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.manageCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.manageCancelButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
      this.manageCancelButton.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
      this.manageCancelButton.Location = new System.Drawing.Point(648, 370);
      this.manageCancelButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.manageCancelButton.Name = "manageCancelButton";
      this.manageCancelButton.Size = new System.Drawing.Size(87, 33);
      this.manageCancelButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
      this.manageCancelButton.TabIndex = 14;
      this.manageCancelButton.Text = "取消";
      this.manageCancelButton.Click += this.manageCancelButton_Click;
      //
      // downloadButton
      //
      this.downloadButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.downloadButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.downloadButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
      this.downloadButton.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
      this.downloadButton.Location = new System.Drawing.Point(427, 369);
      this.downloadButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.downloadButton.Name = "downloadButton";
      this.downloadButton.Size = new System.Drawing.Size(87, 33);
      this.downloadButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
      this.downloadButton.TabIndex = 13;
      this.downloadButton.Text = "下載";
      this.downloadButton.Click += this.downloadButton_Click;
      //
      // projectStatusStrip
      //
      this.projectStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.projectStatusLabel1, this.projectStatusLabel2, this.projectStatusMessage, this.cacheProgress});
      this.projectStatusStrip.Location = new System.Drawing.Point(1, 413);
      this.projectStatusStrip.Name = "projectStatusStrip";
      this.projectStatusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
      this.projectStatusStrip.Size = new System.Drawing.Size(747, 22);
      this.projectStatusStrip.TabIndex = 12;
      this.projectStatusStrip.Text = "sspBuiltInDocumentProperties";
      //
      // projectStatusLabel1
      //
      this.projectStatusLabel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.projectStatusLabel1.Name = "projectStatusLabel1";
      this.projectStatusLabel1.Size = new System.Drawing.Size(0, 17);
      //
      // projectStatusLabel2
      //
      this.projectStatusLabel2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.projectStatusLabel2.Name = "projectStatusLabel2";
      this.projectStatusLabel2.Size = new System.Drawing.Size(0, 17);
      //
      // projectStatusMessage
      //
      this.projectStatusMessage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.projectStatusMessage.Name = "projectStatusMessage";
      this.projectStatusMessage.Size = new System.Drawing.Size(730, 17);
      this.projectStatusMessage.Spring = true;
      //
      // cacheProgress
      //
      this.cacheProgress.Name = "CacheProgress";
      this.cacheProgress.Size = new System.Drawing.Size(300, 16);
      this.cacheProgress.Visible = false;
      //
      // projectSplit
      //
      this.projectSplit.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.projectSplit.Location = new System.Drawing.Point(1, 50);
      this.projectSplit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.projectSplit.Name = "projectSplit";
      //
      // projectSplit.Panel1
      //
      this.projectSplit.Panel1.Controls.Add(this.serverHeaderPanel);
      this.projectSplit.Panel1.Controls.Add(this.serverProjectListView);
      //
      // projectSplit.Panel2
      //
      this.projectSplit.Panel2.Controls.Add(this.localHeaderPanel);
      this.projectSplit.Panel2.Controls.Add(this.localProjectListView);
      this.projectSplit.Size = new System.Drawing.Size(746, 312);
      this.projectSplit.SplitterDistance = 339;
      this.projectSplit.SplitterWidth = 5;
      this.projectSplit.TabIndex = 11;
      //
      // serverHeaderPanel
      //
      this.serverHeaderPanel.CanvasColor = System.Drawing.SystemColors.Control;
      this.serverHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.serverHeaderPanel.Font = new System.Drawing.Font("微软雅黑", 12F, ((System.Drawing.FontStyle) ((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte) (0)));
      this.serverHeaderPanel.Location = new System.Drawing.Point(0, 0);
      this.serverHeaderPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.serverHeaderPanel.Name = "serverHeaderPanel";
      this.serverHeaderPanel.Size = new System.Drawing.Size(339, 48);
      this.serverHeaderPanel.Style.BackColor1.Color = System.Drawing.Color.FromArgb(95, 136, 215);
      this.serverHeaderPanel.Style.BackColor2.Color = System.Drawing.Color.FromArgb(67, 108, 191);
      this.serverHeaderPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarCaptionForeColor;
      this.serverHeaderPanel.Style.GradientAngle = 90;
      this.serverHeaderPanel.Style.MarginLeft = 8;
      this.serverHeaderPanel.TabIndex = 12;
      this.serverHeaderPanel.Text = "服務器版本專案";
      //
      // serverProjectListView
      //
      this.serverProjectListView.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.serverProjectListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.serverColName, this.serverColCreated, this.serverColFileCount, this.serverColEncrypt, this.serverColComment});
      this.serverProjectListView.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
      this.serverProjectListView.FullRowSelect = true;
      this.serverProjectListView.HideSelection = false;
      this.serverProjectListView.Location = new System.Drawing.Point(0, 44);
      this.serverProjectListView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.serverProjectListView.MultiSelect = false;
      this.serverProjectListView.Name = "serverProjectListView";
      this.serverProjectListView.Size = new System.Drawing.Size(336, 266);
      this.serverProjectListView.SmallImageList = this.projectImageList;
      this.serverProjectListView.TabIndex = 1;
      this.serverProjectListView.UseCompatibleStateImageBehavior = false;
      this.serverProjectListView.View = System.Windows.Forms.View.Details;
      this.serverProjectListView.SelectedIndexChanged += this.serverProjectListView_SelectedIndexChanged;
      //
      // serverColName
      //
      this.serverColName.Text = "專案名稱";
      this.serverColName.Width = 93;
      //
      // serverColCreated
      //
      this.serverColCreated.Text = "创建时间";
      this.serverColCreated.Width = 161;
      //
      // serverColFileCount
      //
      this.serverColFileCount.Text = "檔案數";
      this.serverColFileCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.serverColFileCount.Width = 72;
      //
      // serverColEncrypt
      //
      this.serverColEncrypt.Text = "加密";
      this.serverColEncrypt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.serverColEncrypt.Width = 65;
      //
      // serverColComment
      //
      this.serverColComment.Text = "備註";
      this.serverColComment.Width = 78;
      //
      // projectImageList
      //
      this.projectImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("edj.ImageStream")));
      this.projectImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.projectImageList.Images.SetKeyName(0, "LRROne.PNG");
      this.projectImageList.Images.SetKeyName(1, "LRROneRed.PNG");
      //
      // localHeaderPanel
      //
      this.localHeaderPanel.CanvasColor = System.Drawing.SystemColors.Control;
      this.localHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.localHeaderPanel.Font = new System.Drawing.Font("微軟正黑體", 12F, ((System.Drawing.FontStyle) ((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte) (0)));
      this.localHeaderPanel.Location = new System.Drawing.Point(0, 0);
      this.localHeaderPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.localHeaderPanel.Name = "localHeaderPanel";
      this.localHeaderPanel.Size = new System.Drawing.Size(402, 48);
      this.localHeaderPanel.Style.BackColor1.Color = System.Drawing.Color.FromArgb(95, 136, 215);
      this.localHeaderPanel.Style.BackColor2.Color = System.Drawing.Color.FromArgb(67, 108, 191);
      this.localHeaderPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarCaptionForeColor;
      this.localHeaderPanel.Style.GradientAngle = 90;
      this.localHeaderPanel.Style.MarginLeft = 8;
      this.localHeaderPanel.TabIndex = 11;
      this.localHeaderPanel.Text = "本地路徑";
      //
      // localProjectListView
      //
      this.localProjectListView.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.localProjectListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.localColName, this.localColCreated, this.localColFileCount, this.localColEncrypt, this.localColComment});
      this.localProjectListView.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
      this.localProjectListView.FullRowSelect = true;
      this.localProjectListView.HideSelection = false;
      this.localProjectListView.Location = new System.Drawing.Point(3, 44);
      this.localProjectListView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.localProjectListView.MultiSelect = false;
      this.localProjectListView.Name = "localProjectListView";
      this.localProjectListView.Size = new System.Drawing.Size(396, 266);
      this.localProjectListView.SmallImageList = this.projectImageList;
      this.localProjectListView.TabIndex = 2;
      this.localProjectListView.UseCompatibleStateImageBehavior = false;
      this.localProjectListView.View = System.Windows.Forms.View.Details;
      //
      // localColName
      //
      this.localColName.Text = "專案名稱";
      this.localColName.Width = 93;
      //
      // localColCreated
      //
      this.localColCreated.Text = "创建时间";
      this.localColCreated.Width = 161;
      //
      // localColFileCount
      //
      this.localColFileCount.Text = "檔案數";
      this.localColFileCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.localColFileCount.Width = 72;
      //
      // localColEncrypt
      //
      this.localColEncrypt.Text = "加密";
      this.localColEncrypt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.localColEncrypt.Width = 65;
      //
      // localColComment
      //
      this.localColComment.Text = "備註";
      this.localColComment.Width = 78;
      //
      // projectHeaderPanel
      //
      this.projectHeaderPanel.CanvasColor = System.Drawing.SystemColors.Control;
      this.projectHeaderPanel.Cursor = System.Windows.Forms.Cursors.Hand;
      this.projectHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.projectHeaderPanel.Font = new System.Drawing.Font("微軟正黑體", 12F, ((System.Drawing.FontStyle) ((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte) (0)));
      this.projectHeaderPanel.Location = new System.Drawing.Point(1, 1);
      this.projectHeaderPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.projectHeaderPanel.Name = "projectHeaderPanel";
      this.projectHeaderPanel.Size = new System.Drawing.Size(747, 48);
      this.projectHeaderPanel.Style.BackColor1.Color = System.Drawing.Color.FromArgb(95, 136, 215);
      this.projectHeaderPanel.Style.BackColor2.Color = System.Drawing.Color.FromArgb(67, 108, 191);
      this.projectHeaderPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarCaptionForeColor;
      this.projectHeaderPanel.Style.GradientAngle = 90;
      this.projectHeaderPanel.Style.MarginLeft = 8;
      this.projectHeaderPanel.TabIndex = 10;
      this.projectHeaderPanel.Text = "打開項目（XZ文件）";
      this.projectHeaderPanel.Click += this.projectHeaderPanel_Click;
      //
      // manageTabItem
      //
      this.manageTabItem.AttachedControl = this.manageTabPanel;
      this.manageTabItem.Name = "manageTabItem";
      this.manageTabItem.Text = "項目管理";
      //
      // ImportProjectForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(749, 462);
      this.Controls.Add(this.tabControl);
      this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
      this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
      this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.Name = "ImportProjectForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "導入項目（XZ文件）";
      this.Load += this.ImportProjectForm_Load;
      ((System.ComponentModel.ISupportInitialize) (this.tabControl)).EndInit();
      this.tabControl.ResumeLayout(false);
      this.importTabPanel.ResumeLayout(false);
      this.importTabPanel.PerformLayout();
      this.explorerSplit.Panel1.ResumeLayout(false);
      this.explorerSplit.Panel2.ResumeLayout(false);
      this.explorerSplit.ResumeLayout(false);
      this.fileStatusStrip.ResumeLayout(false);
      this.fileStatusStrip.PerformLayout();
      this.manageTabPanel.ResumeLayout(false);
      this.manageTabPanel.PerformLayout();
      this.projectStatusStrip.ResumeLayout(false);
      this.projectStatusStrip.PerformLayout();
      this.projectSplit.Panel1.ResumeLayout(false);
      this.projectSplit.Panel2.ResumeLayout(false);
      this.projectSplit.ResumeLayout(false);
      this.ResumeLayout(false);
    }

#endregion

#region   局部變量聲明
    int _FrmLeft;
    int _FrmTop;
    public int FrmTop
    {
      get { return _FrmTop; }
      set { _FrmTop = value; }
    }

    public int FrmLeft
    {
      get { return _FrmLeft; }
      set { _FrmLeft = value; }
    }

    private DevComponents.DotNetBar.TabControl tabControl;
    private DevComponents.DotNetBar.TabControlPanel importTabPanel;
    private DevComponents.DotNetBar.TabItem importTabItem;
    private DevComponents.DotNetBar.TabControlPanel manageTabPanel;
    private DevComponents.DotNetBar.TabItem manageTabItem;
    private System.Windows.Forms.SplitContainer explorerSplit;
    private ExpTreeLib.ExpTree expTree;
    internal System.Windows.Forms.ListView fileListView;
    internal System.Windows.Forms.ColumnHeader colName;
    internal System.Windows.Forms.ColumnHeader colSize;
    internal System.Windows.Forms.ColumnHeader colModified;
    internal System.Windows.Forms.ColumnHeader colType;
    internal System.Windows.Forms.ColumnHeader colAttributes;
    internal System.Windows.Forms.ColumnHeader colCreated;
    internal System.Windows.Forms.StatusStrip fileStatusStrip;
    internal System.Windows.Forms.ToolStripStatusLabel statusLabelState;
    internal System.Windows.Forms.ToolStripStatusLabel statusLabelPath;
    internal System.Windows.Forms.ToolStripStatusLabel statusLabelInfo;
    private DevComponents.DotNetBar.PanelEx importHeaderPanel;
    private DevComponents.DotNetBar.ButtonX browseButton;
    private DevComponents.DotNetBar.ButtonX importCancelButton;
    private System.Windows.Forms.SplitContainer projectSplit;
    private DevComponents.DotNetBar.PanelEx serverHeaderPanel;
    private System.Windows.Forms.ListView serverProjectListView;
    private System.Windows.Forms.ColumnHeader serverColName;
    private System.Windows.Forms.ColumnHeader serverColCreated;
    private System.Windows.Forms.ColumnHeader serverColFileCount;
    private System.Windows.Forms.ColumnHeader serverColEncrypt;
    private System.Windows.Forms.ColumnHeader serverColComment;
    private DevComponents.DotNetBar.PanelEx localHeaderPanel;
    private System.Windows.Forms.ListView localProjectListView;
    private System.Windows.Forms.ColumnHeader localColName;
    private System.Windows.Forms.ColumnHeader localColCreated;
    private System.Windows.Forms.ColumnHeader localColFileCount;
    private System.Windows.Forms.ColumnHeader localColEncrypt;
    private System.Windows.Forms.ColumnHeader localColComment;
    internal System.Windows.Forms.StatusStrip projectStatusStrip;
    internal System.Windows.Forms.ToolStripStatusLabel projectStatusLabel1;
    internal System.Windows.Forms.ToolStripStatusLabel projectStatusLabel2;
    private DevComponents.DotNetBar.ButtonX downloadButton;
    private DevComponents.DotNetBar.ButtonX manageCancelButton;
    private DevComponents.DotNetBar.PanelEx projectHeaderPanel;
    private System.Windows.Forms.ImageList projectImageList;
    private DevComponents.DotNetBar.ButtonX openLocalButton;
    internal System.Windows.Forms.ToolStripStatusLabel projectStatusMessage;
    private System.Windows.Forms.ToolStripProgressBar cacheProgress;

    readonly BELMETRO.BLL.TX_ProjectBasicInfo projectBasicInfoBll = new BELMETRO.BLL.TX_ProjectBasicInfo();
    readonly BELMETRO.BLL.TX_ProjectFile projectFileBll = new BELMETRO.BLL.TX_ProjectFile();
    readonly BELMETRO.BLL.TX_ProjectDetail projectDetailBll = new BELMETRO.BLL.TX_ProjectDetail();
    readonly BELMETRO.BLL.TX_ProjectFileDetail projectFileDetailBll = new BELMETRO.BLL.TX_ProjectFileDetail();
    List<BELMETRO.Model.TX_ProjectDetail> localProjects;
    readonly BELMETRO.BLL.TX_ProjectFileContent projectFileContentBll = new BELMETRO.BLL.TX_ProjectFileContent();
    readonly BELMETRO.BLL.TX_MainInfo mainInfoBll = new BELMETRO.BLL.TX_MainInfo();
    readonly BELMETRO.BLL.TX_ProjectBasicInfoExtern projectBasicInfoExternBll = new BELMETRO.BLL.TX_ProjectBasicInfoExtern();
    private string currentPath;
    private WebReference.Service1 service = new WebReference.Service1();
    private BELMETRO.Model.TX_ProjectDetail downloadProject = new BELMETRO.Model.TX_ProjectDetail();

    public byte[] returnByte;

    private System.DateTime emptyDate;
    private ExpTreeLib.CShItem currentFolder;
    private CDragWrapper dragWrapper;
    private ClvDropWrapper dropWrapper;
    private bool beginEditOnNew;
    private ShellItemUpdateHandler updateHandler;
    private int initialLoadLimit;
    private int workUpdateInterval;
    private System.ComponentModel.BackgroundWorker itemLoader;
    private System.Threading.ManualResetEvent loaderDone;
    private int loadedCount;
    private Dictionary<string, ShellAPI.W32Find_Data> findData;
    private WindowsContextMenu contextMenu;
    private bool suppressContextMenu;

    private delegate void ShellItemUpdateHandler(object sender, ShellItemUpdateEventArgs e);

    private const int ICM_TILICN = 100001;
    private const int ICM_LARGICN = 100002;
    private const int ICM_LIST = 100003;
    private const int ICM_DETAIL = 100004;
    private const int ICM_SORT = 100006;
    private const int ICM_PASTE = 100007;
    private const int ICM_PASTESC = 100008;
    private const int ICM_PROPS = 100009;

    private const int MIIM_SUBMENU = 0x4;
    private const int MIIM_STRING = 0x40;
    private const int MF_GRAYED_DISABLED = 0x3;
    private const int MF_CHECKED = 0x8;
    private const int MFT_RADIOCHECK = 0x200;
    private const int MF_SEPARATOR = 0x800;
    private const int TPM_RETURNCMD = 0x100;
    private const int SW_SHOWNORMAL = 1;
    private const int CMIC_MASK_UNICODE = 0x4000;
    private const int CMIC_MASK_PTINVOKE = 0x20000000;
    private const int WM_DRAWITEM = 0x2B;
    private const int WM_MEASUREITEM = 0x2C;
    private const int WM_INITMENUPOPUP = 0x117;
    private const int WM_MENUCHAR = 0x120;
    private const int S_OK = 0;

    private const string RecentFolderPath = "%RecentFolder%";
#endregion 


#region   DLLImport 聲明
    /// <summary>
    /// Determines whether a connection to the Internet is available.
    /// </summary>
    [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
    private static extern bool GetConnectionStatus(out int connectionDescription, int reservedValue);
#endregion

    /// <summary>
    /// Determines whether a connection to the Internet is available.
    /// </summary>
    private bool IsConnectionAvailable()
    {
      // The out parameter is not used in this scenario, but is
      // required by the API
      int connectionDescription = 0;

      return GetConnectionStatus(out connectionDescription, 0);
    }

    [System.ComponentModel.DefaultValue(32), System.ComponentModel.Description("Maximum # of Items to build in GUI Thread for initial display"),
    System.ComponentModel.Browsable(true), System.ComponentModel.Category("Misc")]
    public int InitialLoadLimit
    {
      get
      {
        return this.initialLoadLimit;
      }
      set
      {
        this.initialLoadLimit = value;
      }
    }

    [System.ComponentModel.Browsable(true), System.ComponentModel.DefaultValue(100),
    System.ComponentModel.Category("Misc"), System.ComponentModel.Description("Maximum # of Items in each Background update interval")]
    public int WorkUpdateInterval
    {
      get
      {
        return this.workUpdateInterval;
      }
      set
      {
        this.workUpdateInterval = value;
      }
    }

    private void CloseButton_Click(object sender, System.EventArgs e)
    {
      Close();
    }

    private void ImportProjectForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      CShItem.CShItemUpdate -= new CShItem.CShItemUpdateEventHandler(CShItem_Update);
    }

    private void ExplorerSetup_Load(object sender, System.EventArgs e)
    {
      dragWrapper = new ExpTreeLib.CDragWrapper(this.fileListView);
      dropWrapper = new ExpTreeLib.ClvDropWrapper(this.fileListView);
      updateHandler = new ShellItemUpdateHandler(this.ProcessShellItemUpdate);
      CShItem.CShItemUpdate += new CShItem.CShItemUpdateEventHandler(CShItem_Update);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(ImportProjectForm_FormClosing);
    }

    private void FileListView_ImageListSetup(object sender, System.EventArgs e)
    {
      SystemImageListManager.SetListViewImageList(fileListView, false, false);
      SystemImageListManager.SetListViewImageList(fileListView, true, false);
    }

    private void FileListView_ImageListReset(object sender, System.EventArgs e)
    {
      SystemImageListManager.SetListViewImageList(fileListView, false, false);
      SystemImageListManager.SetListViewImageList(fileListView, true, false);
    }

    private void ShowFolder(string caption, CShItem CDir)
    {
      if (currentFolder != null && object.ReferenceEquals(currentFolder, CDir))
        return;
      this.Cursor = Cursors.WaitCursor;
      this.statusLabelPath.Text = caption;
      this.Text = caption;
      this.currentPath = caption;
      statusLabelState.Text = "搜集項目...";
      if (ItemLoader != null)
      {
        ItemLoader.CancelAsync();
        loaderDone.WaitOne();
      }

      int d = 0;
      ArrayList e = CDir.GetItems();
      d = e.Count;
      if (d > 0)
      {
        fileListView.BeginUpdate();
        fileListView.Items.Clear();
        if (currentFolder != null && !object.ReferenceEquals(this.currentFolder, CDir))
          currentFolder.ClearItems(true, false);
        fileListView.Refresh();

        int f = Math.Min(e.Count, InitialLoadLimit);
        List<ListViewItem> g = new List<ListViewItem>(f);
        for (int h = 0; h <= f - 1; h++)
        {
          ListViewItem i = CreateListItem((CShItem) e[h]);
          RefreshItemDetails(i);
          i.ImageIndex = SystemImageListManager.GetIconIndex((CShItem) e[h], false, false);
          g.Add(i);
        }
        fileListView.Items.AddRange(g.ToArray());

        List<ListViewItem> j = new List<ListViewItem>(e.Count - f);
        if (e.Count > f)
        {
          for (int k = f; k <= e.Count - 1; k++)
          {
            ListViewItem l = CreateListItem((CShItem) e[k]);
            FillItemDetails(l, true);
            j.Add(l);
          }
          fileListView.Items.AddRange(j.ToArray());
        }
        fileListView.EndUpdate();
        if (e.Count > InitialLoadLimit)
          StartBackgroundLoad(j);
      }
      else
      {
        fileListView.Items.Clear();
        if (currentFolder != null && !object.ReferenceEquals(this.currentFolder, CDir))
          currentFolder.ClearItems(true, false);
        statusLabelInfo.Text = "文檔夾是空值";
      }
      currentFolder = CDir;
      fileListView.Tag = currentFolder;
      fileListView.ListViewItemSorter = new LVColSorter(fileListView);
      statusLabelState.Text = "就緒";
      UpdateStatusCount();
      this.Cursor = Cursors.Default;
    }

    private void UpdateStatusCount()
    {
      // 显示子文件夹计数和文件计数
      if (this.fileListView.Items.Count > 0)
      {
        int sF = 0;
        int uF = 0;
        foreach (ListViewItem lvi in this.fileListView.Items)
        {
          var ci = (CShItem) lvi.Tag;
          if (ci.IsFolder)
            sF += 1;
          else
            uF += 1;
        }
        this.statusLabelInfo.Text = sF + "文件夹" + uF + "文件";
      }
      else
      {
        this.statusLabelInfo.Text = "空值";
      }
    }

    private ListViewItem CreateListItem(CShItem CShI)
    {
      ListViewItem l = new ListViewItem(CShI.DisplayName);
      l.Tag = CShI;
      for (int I = 1; I <= this.fileListView.Columns.Count - 1; I++)
        l.SubItems.Add("");
      return l;
    }

    private void RefreshItemDetails(ListViewItem lvItem)
    {
      FillItemDetails(lvItem, false);
    }

    private void FillItemDetails(ListViewItem lvItem, bool DoAll)
    {
      CShItem CShI = (CShItem) lvItem.Tag;
      lvItem.Text = CShI.Name;
      lvItem.SubItems[3].Text = CShI.TypeName;
      if (!DoAll)
      {
        if (!CShI.IsDisk & CShI.IsFileSystem & !CShI.IsFolder)
        {
          if (CShI.Length > 1024)
            lvItem.SubItems[1].Text = Strings.Format((CShI.Length / 1024), "# ### ### KB");
          else
            lvItem.SubItems[1].Text = Strings.Format(CShI.Length, "##,##0 Bytes");
          lvItem.SubItems[1].Tag = CShI.Length;
        }
        else
        {
          lvItem.SubItems[1].Tag = 0L;
        }
        if (!CShI.IsDisk && CShI.LastWriteTime != this.emptyDate)
        {
          lvItem.SubItems[2].Text = CShI.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss");
          lvItem.SubItems[2].Tag = CShI.LastWriteTime;
        }
        if (!CShI.IsDisk & CShI.IsFileSystem)
        {
          StringBuilder a = new StringBuilder();
          try
          {
            FileAttributes t = CShI.Attributes;
            if ((t & FileAttributes.System) == FileAttributes.System)
              a.Append("S");
            if ((t & FileAttributes.Hidden) == FileAttributes.Hidden)
              a.Append("H");
            if ((t & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
              a.Append("R");
            if ((t & FileAttributes.Archive) == FileAttributes.Archive)
              a.Append("A");
          }
          catch
          {
          }
          lvItem.SubItems[4].Text = a.ToString();
        }
        if (!CShI.IsDisk)
        {
          if (CShI.CreationTime == this.emptyDate)
            return;
          lvItem.SubItems[5].Text = CShI.CreationTime.ToString("yyyy-MM-dd HH:mm:ss");
          lvItem.SubItems[5].Tag = CShI.CreationTime;
        }
      }
    }

    private System.ComponentModel.BackgroundWorker ItemLoader
    {
      get
      {
        return this.itemLoader;
      }
      set
      {
        if (this.itemLoader != null)
        {
          this.itemLoader.DoWork -= new DoWorkEventHandler(this.ItemLoader_DoWork);
          this.itemLoader.ProgressChanged -= new ProgressChangedEventHandler(this.ItemLoader_ProgressChanged);
          this.itemLoader.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.ItemLoader_RunWorkerCompleted);
        }
        this.itemLoader = value;
        if (this.itemLoader != null)
        {
          this.itemLoader.DoWork += new DoWorkEventHandler(this.ItemLoader_DoWork);
          this.itemLoader.ProgressChanged += new ProgressChangedEventHandler(this.ItemLoader_ProgressChanged);
          this.itemLoader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.ItemLoader_RunWorkerCompleted);
        }
      }
    }

    private void StartBackgroundLoad(List<ListViewItem> ListToDo)
    {
      this.ItemLoader = new System.ComponentModel.BackgroundWorker();
      this.loaderDone.Reset();
      this.statusLabelState.Text = "讀取其它項目...";
      this.ItemLoader.WorkerReportsProgress = true;
      this.ItemLoader.WorkerSupportsCancellation = true;
      this.loadedCount = 0;
      this.ItemLoader.RunWorkerAsync(ListToDo);
    }

    private void ItemLoader_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
      var Wk = (System.ComponentModel.BackgroundWorker) sender;
      List<ListViewItem> InList = (List<ListViewItem>) e.Argument;
      List<ListViewItem> OutList = new List<ListViewItem>(this.WorkUpdateInterval);
      CShItem C = InList.Count > 0 ? ((CShItem) (InList[0].Tag)).Parent : null;
      if (C != null && C.IsFileSystem)
      {
        this.FillFindData(C, InList);
      }
      for (int i = 0; i <= InList.Count - 1; i++)
      {
        if (Wk.CancellationPending)
        {
          e.Cancel = true;
          OutList = null;
          break;
        }
        C = (CShItem) (InList[i].Tag);
        int IIndex = C.IconIndexNormal;
        OutList.Add(InList[i]);
        if (OutList.Count == this.WorkUpdateInterval)
        {
          if (Wk.CancellationPending)
          {
            e.Cancel = true;
            OutList = null;
            break;
          }
          Wk.ReportProgress(i, OutList);
          OutList = new List<ListViewItem>(this.WorkUpdateInterval);
        }
      }
      loaderDone.Set();
      e.Result = OutList;
    }

    private void ItemLoader_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
    {
      List<ListViewItem> T = (List<ListViewItem>) e.UserState;
      foreach (ListViewItem l in T)
      {
        this.ApplyItemIcon(l);
        this.loadedCount++;
      }
    }

    private void ItemLoader_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
    {
      if (!e.Cancelled && e.Error == null && e.Result != null)
      {
        List<ListViewItem> T = (List<ListViewItem>) e.Result;
        foreach (ListViewItem l in T)
        {
          this.ApplyItemIcon(l);
          this.loadedCount++;
        }
      }
      Debug.WriteLine(this.loadedCount +
      " files have arrived from the BackgroundWorker thread");
      loaderDone.Set();
      this.ItemLoader = null;
    }

    private void FillFindData(CShItem CDir, List<ListViewItem> LVIList)
    {
      this.findData = new Dictionary<string, ShellAPI.W32Find_Data>(LVIList.Count);
      this.CollectFindData(CDir);
      foreach (ListViewItem l in LVIList)
      {
        var actCsh = (CShItem) l.Tag;
        var Nam = Path.GetFileName(actCsh.Path);
        if (actCsh.IsFolder)
          Nam += "\\";
        if (this.findData.ContainsKey(Nam))
          actCsh.W32Data = this.findData[Nam];
        else
          throw new ArgumentException("Key missing from child dictionary: " + actCsh.Path);
      }
    }

    private void CollectFindData(CShItem CDir)
    {
      var sPath = CDir.Path;
      var dat = new ShellAPI.W32Find_Data(sPath);
      ShellAPI.SafeFindHandle hFind = null;
      hFind = ShellAPI.FindFirstFile(sPath + @"\*", dat);
      if (hFind.IsInvalid)
        throw new ApplicationException("Failed in finding first file in folder: " + sPath);
      var loopTo = true;
      while (loopTo)
      {
        if ((dat.dwFileAttributes & (int)FileAttributes.Directory) != 0)
        {
          if (!dat.cFileName.StartsWith(".."))
            this.findData.Add(dat.Name + "\\", dat);
        }
        else
        {
          this.findData.Add(dat.Name, dat);
        }
        dat = new ShellAPI.W32Find_Data(sPath);
        loopTo = ShellAPI.FindNextFile(hFind, dat);
      }
      hFind.Close();
    }

    private void ApplyItemIcon(ListViewItem Litem)
    {
      CShItem CShI = (CShItem) (Litem.Tag);
      Litem.ImageIndex = CShI.IconIndexNormal;
      this.RefreshItemDetails(Litem);  // update the "file length"
    }

    private void ViewLargeIcon_Click(object sender, System.EventArgs e)
    {
      fileListView.View = View.LargeIcon;
    }

    private void ViewSmallIcon_Click(object sender, System.EventArgs e)
    {
      fileListView.View = View.SmallIcon;
    }

    private void ViewList_Click(object sender, System.EventArgs e)
    {
      fileListView.View = View.List;
    }

    private void ViewDetails_Click(object sender, System.EventArgs e)
    {
      fileListView.View = View.Details;
    }

    private void ViewTile_Click(object sender, System.EventArgs e)
    {
      fileListView.TileSize = new Size(System.Convert.ToInt32(fileListView.ClientSize.Width * 0.333), System.Convert.ToInt32(fileListView.ClientSize.Height / 4));
      fileListView.View = View.Tile;
    }

    public CShItem SelectedItem
    {
      get
      {
        return this.currentFolder;
      }
    }

    private void CShItem_Update(object sender, ShellItemUpdateEventArgs e)
    {
      if (this.InvokeRequired)
      {
        this.Invoke(this.updateHandler, new object[] { sender, e });
        return;
      }
      ProcessShellItemUpdate(sender, e);
    }

    private void ProcessShellItemUpdate(object Sender, ShellItemUpdateEventArgs e)
    {
      var CShI = (CShItem) Sender;
      if ((object) CShI == (object) this.currentFolder)
      {
        try
        {
          this.fileListView.BeginUpdate();
          if (e.UpdateType == CShItem.CShItemUpdateType.Created)
          {
            ListViewItem Litem = this.CreateListItem(e.Item);
            Litem.ImageIndex = e.Item.IconIndexNormal;
            this.RefreshItemDetails(Litem);
            this.InsertSorted(Litem, this.fileListView);
            if (this.beginEditOnNew)
            {
              beginEditOnNew = false;
              Litem.BeginEdit();
            }
          }
          else if (e.UpdateType == CShItem.CShItemUpdateType.Deleted)
          {
            ListViewItem Litem = this.FindListItem(e.Item);
            if (Litem != null)
              this.fileListView.Items.Remove(Litem);
          }
          else if (e.UpdateType == CShItem.CShItemUpdateType.Renamed)
          {
            ListViewItem Litem = this.FindListItem(e.Item);
            if (Litem != null)
            {
              // Since this is a remove and add, just remove it if it's not going to be in the same folder anymore
              if ((object) e.Item.Parent != (object) this.currentFolder)
              {
                this.fileListView.Items.Remove(Litem);
              }
              else
              {
                this.RefreshItemDetails(Litem);
                e.Item.ResetIconIndex(); // since renaming can also cause the icon to change (esp. with exe)
                Litem.ImageIndex = e.Item.IconIndexNormal;
                // rename the item
                this.fileListView.Items.Remove(Litem);
                this.InsertSorted(Litem, this.fileListView);
              }
            }
          }
          else if (e.UpdateType == CShItem.CShItemUpdateType.MediaChange)
          {
            ListViewItem Litem = this.FindListItem(e.Item);
            if (Litem != null)
            {
              int i = this.fileListView.Items.IndexOf(Litem);
              var newLitem = this.CreateListItem(e.Item);
              this.RefreshItemDetails(newLitem);
              e.Item.ResetIconIndex();
              newLitem.ImageIndex = e.Item.IconIndexNormal;
              this.fileListView.Items.RemoveAt(i);
              this.fileListView.Items.Insert(i, newLitem);
            }
          }
          else if (e.UpdateType == CShItem.CShItemUpdateType.IconChange)
          {
            ListViewItem Litem = this.FindListItem(e.Item);
            if (Litem != null)
            {
              e.Item.ResetIconIndex();
              Litem.ImageIndex = e.Item.IconIndexNormal;
            }
          }
          else if (e.UpdateType == CShItem.CShItemUpdateType.UpdateDir)
          {
            ListViewItem Litem = this.FindListItem(e.Item);
            if (Litem != null)
            {
              this.RefreshItemDetails(Litem); // update the "file length"
              e.Item.ResetIconIndex();
              Litem.ImageIndex = e.Item.IconIndexNormal;
            }
          }
        }
        catch (Exception E)
        {
          Debug.WriteLine("Error in ProcessCShItems Exepton is:" + E.ToString());
        }
        finally
        {
          this.fileListView.EndUpdate();
        }
        this.UpdateStatusCount();
      }
    }

    private ListViewItem FindListItem(CShItem t)
    {
      foreach (ListViewItem lvi in this.fileListView.Items)
      {
        if ((object.ReferenceEquals(lvi.Tag, t)))
        {
          return lvi;
        }
      }
      return null;
    }

    private void InsertSorted(ListViewItem Item, ListView LV)
    {
      var item0 = (CShItem) Item.Tag;
      for (int I = 0; I <= LV.Items.Count - 1; I++)
      {
        var item1 = (CShItem) LV.Items[I].Tag;
        if (item1.CompareTo(item0) > 0)  // if item in list is greater than item to add, 
        {
          LV.Items.Insert(I, Item);
          Item.EnsureVisible();
          return;
        } // and you're done
      }
      LV.Items.Add(Item);
      Item.EnsureVisible();
    }

    private void FileListView_ItemActivate(object sender, System.EventArgs e)
    {
      CShItem CShI = (CShItem) fileListView.SelectedItems[0].Tag;
      if (CShI.IsFolder)
      {
        this.expTree.ExpandANode(CShI, true);
      }
      else
      {
        try
        {
          TBMessage.StartTargetFile(CShI.Path);
        }
        catch (Exception ex)
        {
          Interaction.MsgBox(ex.Message, MsgBoxStyle.OkOnly, "啟動項目時的錯誤");
        }
      }
    }

    private void FileListView_BeforeLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
    {
      CShItem CShI = (CShItem) this.fileListView.Items[e.Item].Tag;
      if (!CShI.IsFileSystem | CShI.IsDisk | (CShI.Path == CShItem.GetCShItem(ShellAPI.CSIDL.MYDOCUMENTS).Path) | !CShI.CanRename)
      {
        System.Media.SystemSounds.Beep.Play();
        e.CancelEdit = true;
      }
    }

    private void FileListView_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
    {
      CShItem CShI = (CShItem) this.fileListView.Items[e.Item].Tag;
      string ns = null;
      int i = 0;
      string p = null;
      if (e.Label == null || e.Label == string.Empty)
        return;
      try
      {
        ns = e.Label.Trim();
        if ((ns.Length < 1) || (ns.IndexOfAny(Path.GetInvalidPathChars()) != -1))
        {
          e.CancelEdit = true;
          System.Media.SystemSounds.Beep.Play();
          return;
        }
        p = CShI.Path;
        i = p.LastIndexOf(Path.DirectorySeparatorChar);
        if (i == -1)
        {
          e.CancelEdit = true;
          System.Media.SystemSounds.Beep.Play();
          return;
        }
        IntPtr pTmp = IntPtr.Zero;
        if (CShI.Parent.Folder.SetNameOf(this.fileListView.Handle.ToInt32(), CShItem.ILFindLastID(CShI.PIDL), ns, ShellAPI.SHGDN.NORMAL, ref pTmp) != S_OK)
        {
          System.Media.SystemSounds.Beep.Play();
          e.CancelEdit = true;
        }
      }
      catch (Exception)
      {
        e.CancelEdit = true;
        System.Media.SystemSounds.Beep.Play();
      }
    }

    private bool IsInsideClient(Control control, MouseEventArgs e)
    {
      bool inside = false;
      if (e.X < 0 || e.Y < 0)
        return inside;
      var R = control.ClientRectangle;
      if (e.X > R.Width || e.Y > R.Height)
        return inside;
      inside = true;
      return inside;
    }

    private void SortItems()
    {
      if (this.fileListView.Items.Count < 2)
        return;
      ListViewItem[] t;
      this.fileListView.BeginUpdate();
      t = new ListViewItem[this.fileListView.Items.Count];
      this.fileListView.Items.CopyTo(t, 0);
      Array.Sort(t, new CShItem.TagComparer());
      this.fileListView.Items.Clear();
      this.fileListView.Items.AddRange(t);
      this.fileListView.EndUpdate();
    }

    private void FileListView_DragStarted(object sender, System.EventArgs e)
    {
      suppressContextMenu = true;
    }

    private void FileListView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (e.Button == System.Windows.Forms.MouseButtons.Right)
        suppressContextMenu = false;
    }

    private void FileListView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (e.Button == System.Windows.Forms.MouseButtons.Right)
      {
        if (!IsInsideClient(fileListView, e))
          return;
        if (suppressContextMenu)
          return;
        ListViewItem Litem = null;
        var Pt = new Point(e.X, e.Y);

        Litem = this.fileListView.GetItemAt(e.X, e.Y);
        if (Litem != null && this.fileListView.SelectedItems.Count > 0)
        {
          CShItem[] CShIs = new CShItem[this.fileListView.SelectedItems.Count];
          for (int I = 0; I <= this.fileListView.SelectedItems.Count - 1; I++)
            CShIs[I] = (CShItem) this.fileListView.SelectedItems[I].Tag;
          ShellAPI.CMInvokeCommandInfoEx LPI;
          bool ExtDef = true;
          if (this.fileListView.SelectedItems.Count > 1)
            ExtDef = false;
          if (!this.contextMenu.ShowMenu(this.Handle, CShIs, Control.MousePosition, ExtDef, out LPI))
            return;
          byte[] Buf = new byte[256 + 1];
          this.contextMenu.winMenu.GetCommandString(LPI.lpVerb.ToInt32(), 0, 0, Buf, 256);
          string TmpStr = ExpTreeLib.ShellDll.ShellHelper.szToString(Buf, 0, Buf.Length).ToLower();
          if (TmpStr.Equals("rename"))
          {
            this.fileListView.LabelEdit = true;
            Litem.BeginEdit();
          }
          else
          {
            this.contextMenu.InvokeCommand(this.contextMenu.winMenu, (uint)LPI.lpVerb.ToInt32(), CShIs[0].Parent.Path, Pt);
          }
          Marshal.ReleaseComObject(this.contextMenu.winMenu);
          return;
        }
        this.ShowBackgroundMenu(Control.MousePosition);
      }
    }

    private void ShowBackgroundMenu(Point pt)
    {
      int hr = 0;
      int iCmds = 1;
      ShellAPI.CMInvokeCommandInfoEx ici = default(ShellAPI.CMInvokeCommandInfoEx);
      IntPtr hMenu = ShellAPI.CreatePopupMenu();
      IntPtr hSubmenu = ShellAPI.CreatePopupMenu();
      ShellAPI.GetMenuItemCount(hMenu.ToInt32());
      ShellAPI.MENUITEMINFO ibt = new ShellAPI.MENUITEMINFO("佈局");
      ibt.fMask = MIIM_SUBMENU | MIIM_STRING;
      ibt.hSubMenu = hSubmenu;
      ShellAPI.InsertMenuItem(hMenu, 0, true, ref ibt);
      int flags = 0;
      if (fileListView.View == View.Tile)
        flags = MFT_RADIOCHECK | MF_CHECKED;
      ShellAPI.AppendMenu(hSubmenu, flags, ICM_TILICN, "磚形");
      flags = 0;
      if (fileListView.View == View.LargeIcon)
        flags = MFT_RADIOCHECK | MF_CHECKED;
      ShellAPI.AppendMenu(hSubmenu, flags, ICM_LARGICN, "大圖標");
      flags = 0;
      if (fileListView.View == View.List)
        flags = MFT_RADIOCHECK | MF_CHECKED;
      ShellAPI.AppendMenu(hSubmenu, flags, ICM_LIST, "列表");
      flags = 0;
      if (fileListView.View == View.Details)
        flags = MFT_RADIOCHECK | MF_CHECKED;
      ShellAPI.AppendMenu(hSubmenu, flags, ICM_DETAIL, "詳細信息");
      ShellAPI.AppendMenu(hMenu, MF_SEPARATOR, 0, string.Empty);
      ShellAPI.AppendMenu(hMenu, 0, ICM_SORT, "排序");
      ShellAPI.AppendMenu(hMenu, MF_SEPARATOR, 0, string.Empty);
      // Add Paste Menu items
      int i = MF_GRAYED_DISABLED;
      DragDropEffects dde = DragDropEffects.None;
      if (currentFolder == null)
      {
        i = 0;
      }
      else
      {
        dde = ExpTreeLib.ShellDll.ShellHelper.CanDropClipboard(currentFolder);
        if ((dde & DragDropEffects.Copy) == DragDropEffects.Copy | (dde & DragDropEffects.Move) == DragDropEffects.Move)
        {
          i = 0;
        }
      }
      ShellAPI.AppendMenu(hMenu, i, ICM_PASTE, "粘貼");
      if (currentFolder != null)
      {
        i = MF_GRAYED_DISABLED;
        if ((dde & DragDropEffects.Link) == DragDropEffects.Link)
        {
          i = 0;
        }
        ShellAPI.AppendMenu(hMenu, i, ICM_PASTESC, "粘貼快捷方式");
        ShellAPI.AppendMenu(hMenu, MF_SEPARATOR, 0, string.Empty);
        // Add New menu from registry if a folder is selected
        if (currentFolder.IsFolder & (!currentFolder.Path.StartsWith(RecentFolderPath) | object.ReferenceEquals(currentFolder, CShItem.GetDeskTop())))
        {
          int j = ShellAPI.GetMenuItemCount(hMenu.ToInt32());
          contextMenu.SetUpNewMenu(currentFolder, hMenu, j);
          ShellAPI.AppendMenu(hMenu, MF_SEPARATOR, 0, string.Empty);
        }
        ShellAPI.AppendMenu(hMenu, 0, ICM_PROPS, "屬性(&R)");
      }
      // Show the Menu
      int cmd = ShellAPI.TrackPopupMenuEx(hMenu, TPM_RETURNCMD, pt.X, pt.Y, this.Handle, IntPtr.Zero);
      if (cmd >= iCmds)
      {
        ici = default(ShellAPI.CMInvokeCommandInfoEx);
        ici.cbSize = Marshal.SizeOf(ici);
        ici.nShow = SW_SHOWNORMAL;
        ici.fMask = CMIC_MASK_PTINVOKE | CMIC_MASK_UNICODE;
        ici.ptInvoke = new Point(pt.X, pt.Y);
        bool invokeOnFolder = false;
        switch (cmd)
        {
          case ICM_TILICN:
            this.fileListView.View = View.Tile;
            break;
          case ICM_LARGICN:
            this.fileListView.View = View.LargeIcon;
            break;
          case ICM_LIST:
            this.fileListView.View = View.List;
            break;
          case ICM_DETAIL:
            this.fileListView.View = View.Details;
            break;
          case ICM_SORT:
            this.SortItems();
            break;
          case ICM_PASTE:
            if (currentFolder != null)
            {
              ici.lpVerb = Marshal.StringToHGlobalAnsi(ExpTreeLib.CClipboardHelper.CFS_PASTE);
              ici.lpVerbW = Marshal.StringToHGlobalUni(ExpTreeLib.CClipboardHelper.CFS_PASTE);
              invokeOnFolder = true;
            }
            break;
          case ICM_PASTESC:
            ici.lpVerb = Marshal.StringToHGlobalAnsi(ExpTreeLib.CClipboardHelper.CFS_PASTESC);
            ici.lpVerbW = Marshal.StringToHGlobalUni(ExpTreeLib.CClipboardHelper.CFS_PASTESC);
            invokeOnFolder = true;
            break;
          case ICM_PROPS:
            ici.lpVerb = Marshal.StringToHGlobalAnsi(ExpTreeLib.CClipboardHelper.CFS_PROPS);
            ici.lpVerbW = Marshal.StringToHGlobalUni(ExpTreeLib.CClipboardHelper.CFS_PROPS);
            invokeOnFolder = true;
            break;
          default:
            // if there is an extra menu item because of execute
            if (CShItem.IsVista)
              cmd -= 1;
            ici.lpVerb = (IntPtr)cmd;
            ici.lpVerbW = (IntPtr)cmd;
            beginEditOnNew = true;
            hr = contextMenu.newMenu.InvokeCommand(ref ici);
            break;
        }
        if (invokeOnFolder && currentFolder != null)
        {
          int fr = 0;
          IntPtr R = IntPtr.Zero;
          IShellFolder ppsf = null;
          if (object.ReferenceEquals(this.currentFolder, CShItem.GetDeskTop()))
          {
            ppsf = this.currentFolder.Folder;
          }
          else
          {
            ppsf = this.currentFolder.Parent.Folder;
          }
          IntPtr pidl = CShItem.ILFindLastID(this.currentFolder.PIDL);
          Guid IID_IContextMenu = ShellAPI.IID_IContextMenu;
          hr = ppsf.GetUIObjectOf(IntPtr.Zero, 1, new IntPtr[] { pidl }, ref IID_IContextMenu, ref fr, ref R);
          if (hr != S_OK)
            Marshal.ThrowExceptionForHR(hr);
          this.contextMenu.winMenu = (IContextMenu) Marshal.GetObjectForIUnknown(R);
          hr = this.contextMenu.winMenu.InvokeCommand(ref ici);
          this.contextMenu.ReleaseMenu();
          if (hr != S_OK)
            Marshal.ThrowExceptionForHR(hr);
        }
      }

      this.contextMenu.ReleaseNewMenu();
      ShellAPI.DestroyMenu(hMenu);
      hMenu = IntPtr.Zero;
      ShellAPI.DestroyMenu(hSubmenu);
      hSubmenu = IntPtr.Zero;
    }

    protected override void WndProc(ref Message m)
    {
      int result = 0;
      if (m.Msg == WM_INITMENUPOPUP | m.Msg == WM_MEASUREITEM | m.Msg == WM_DRAWITEM)
      {
        if ((object)this.contextMenu.winMenu2 != null)
        {
          result = this.contextMenu.winMenu2.HandleMenuMsg(m.Msg, m.WParam, m.LParam);
          if (result == S_OK)
            return;
        }
        else if (m.Msg == WM_INITMENUPOPUP & m.WParam == this.contextMenu.newMenuPtr | m.Msg == WM_MEASUREITEM | m.Msg == WM_DRAWITEM)
        {
          if ((object)this.contextMenu.newMenu2 != null)
          {
            result = this.contextMenu.newMenu2.HandleMenuMsg(m.Msg, m.WParam, m.LParam);
            if (result == S_OK)
              return;
          }
        }
      }
      else if (m.Msg == WM_MENUCHAR)
      {
        if ((object)this.contextMenu.winMenu3 != null)
        {
          result = this.contextMenu.winMenu3.HandleMenuMsg2(m.Msg, m.WParam, m.LParam, IntPtr.Zero);
          if (result == S_OK)
            return;
        }
      }
      base.WndProc(ref m);
    }

    private void FileListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Delete && (currentFolder != null) && currentFolder.IsFolder)
      {
        int hr = 0;
        int FR = 0;
        IntPtr R = IntPtr.Zero;
        var Ifol = this.currentFolder.Folder;
        IntPtr[] chil = new IntPtr[this.fileListView.SelectedItems.Count];
        for (int I = 0; I <= this.fileListView.SelectedItems.Count - 1; I++)
        {
          if (!((CShItem) this.fileListView.SelectedItems[I].Tag).CanDelete)
          {
            Interaction.MsgBox("Can't delete file: " + ((CShItem) this.fileListView.SelectedItems[I].Tag).DisplayName, MsgBoxStyle.OkOnly, "Can't Delete");
            return;
          }
          var Tag2 = (CShItem) this.fileListView.SelectedItems[I].Tag;
          chil[I] = CShItem.ILFindLastID(Tag2.PIDL);
        }
        Guid IID_IContextMenu = ShellAPI.IID_IContextMenu;
        hr = Ifol.GetUIObjectOf(IntPtr.Zero, chil.Length, chil, ref IID_IContextMenu, ref FR, ref R);
        if (hr != S_OK)
          Marshal.ThrowExceptionForHR(hr);
        this.contextMenu.winMenu = (IContextMenu) Marshal.GetObjectForIUnknown(R);
        var ici = default(ShellAPI.CMInvokeCommandInfoEx);
        ici.cbSize = Marshal.SizeOf(ici);
        ici.nShow = SW_SHOWNORMAL;
        ici.fMask = CMIC_MASK_PTINVOKE | CMIC_MASK_UNICODE;
        ici.ptInvoke = new Point(0, 0);
        ici.lpVerb = Marshal.StringToHGlobalAnsi("delete");
        ici.lpVerbW = Marshal.StringToHGlobalUni("delete");
        hr = this.contextMenu.winMenu.InvokeCommand(ref ici);
        this.contextMenu.ReleaseMenu();
      }
    }

#region   作者定義方法

    private void browseButton_Click(object sender, System.EventArgs e)
    {
      if (fileListView.SelectedItems.Count != 0)
      {
        CShItem csitem = (CShItem) (fileListView.SelectedItems[0].Tag);
        if (System.IO.Path.GetExtension(csitem.Path) != ".xz")
        {
          TBMessage.Waring("請選擇一個邊緣間距的xz文件");
        }
        else
        {
          ImportProjectFile(csitem.Path);
        }
      }
      else
      {
        TBMessage.Waring("請選擇一個.xz文件！");
      }
    }

    private void ImportProjectFile(string path)
    {
      string current = CurrentState.GetProjectDb();
      try
      {
        BELMETRO.Model.TX_ProjectDetail existing;
        CurrentState.SetProjectDb(path);
        List<BELMETRO.Model.TX_ProjectDetail> importProject = projectDetailBll.GetModelList("");
        CurrentState.SetProjectDb(current);
        if (importProject.Count == 0)
          return;
        existing = CurrentState.GetProjectList().Find(p => p.ProjectGuidId == importProject[0].ProjectGuidId);
        if (existing != null)
        {
          if (TBMessage.Confirmtion("項目“" + importProject[0].ProjectName + "”已存在，是否覆蓋？"))
          {
            if (closeProject != null)
              closeProject(this, null);
            System.IO.File.Delete(existing.FilePath);
          }
          else
          {
            return;
          }
        }
        WaitingForm.Show(this);
        //如果包不存在則創建
        if (!Directory.Exists(BELMETRO.Common.FileHelper.startupPath + "\\myProjectFile\\"))
        {
          Directory.CreateDirectory(BELMETRO.Common.FileHelper.startupPath + "\\myProjectFile\\");
        }
        System.IO.File.Copy(path, BELMETRO.Common.FileHelper.startupPath + "\\myProjectFile\\" + System.IO.Path.GetFileNameWithoutExtension(
          path) + ".tbproj", true);
        if (RebuildProjectItem != null)
        {
          RebuildProjectItem(this, null);
        }
        WaitingForm.Hide(this);
        TBMessage.Show("導入項目成功！");
        this.DialogResult = System.Windows.Forms.DialogResult.OK;
      }
      catch (Exception ex)
      {
        CurrentState.SetProjectDb(current);
        WaitingForm.Hide(this);
        TBMessage.Waring(ex.Message);
      }
    }

    private void importCancelButton_Click(object sender, System.EventArgs e)
    {
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    }

    private void LoadServerProjects(System.Windows.Forms.ListView lv)
    {
      WaitingForm.Show(this);
      lv.Items.Clear();
      string ud = "";
      if (CurrentState.cuw())
      {
        if (CurrentState.GetUserRole() == "ChangeUser")
        {
          ud = KeyHelper.GetUserName();
        }
        else
        {
          ud = KeyHelper.GetUserNameV3();
        }
      }
      else
      {
        ud = BELMETRO.Common.FileHelper.sysUserName;
      }
      BELMETRO.UI.WebReference.TX_ProjectDetail[] TXpdlis = service.getProjectDetailList(ud);
      foreach (BELMETRO.UI.WebReference.TX_ProjectDetail item in TXpdlis)
      {
        var lvi = new System.Windows.Forms.ListViewItem();
        lvi.Name = item.ProjectName;
        lvi.Text = item.ProjectName;
        lvi.ImageIndex = CurrentState.GetCurrentProject() != null && item.ProjectGuidId == CurrentState.GetCurrentProject().ProjectGuidId ? 1 : 0;
        lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, item.CreateDate.ToString()));
        lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, item.FileCount.ToString() + "個"));
        lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, item.IsEncrypt == 1 ? "是" : "否"));
        lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, item.Comment));
        lv.Items.Add(lvi);
        lvi.Tag = item;
      }
      if (lv.Items.Count > 0)
        lv.Items[0].Selected = true;
      WaitingForm.Hide(this);
    }

    private void ImportProjectForm_Load(object sender, System.EventArgs e)
    {
      try
      {
        var item2 = ExpTreeLib.CShItem.GetDeskTop();
        ShowFolder("已打開項目", item2);
        LoadLocalProjects(localProjectListView);
        if (CurrentState.IsOnline())
        {
          this.downloadButton.Enabled = true;
          this.manageCancelButton.Enabled = true;
          projectHeaderPanel.Text = projectHeaderPanel.Text + "服務器版本-時線登錄用瀏覽器";
          LoadServerProjects(serverProjectListView);
        }
        else
        {
          this.downloadButton.Enabled = false;
          projectHeaderPanel.Text = projectHeaderPanel.Text + "離線版本-時線登錄用瀏覽器";
        }
      }
      catch (Exception ex)
      {
        WaitingForm.Hide(this);
        TBMessage.Waring(ex.Message);
      }
    }

    private void LoadLocalProjects(System.Windows.Forms.ListView lv)
    {
      string current = CurrentState.GetProjectDb();
      try
      {
        localProjects = GetLocalProjects();
        lv.Items.Clear();
        foreach (BELMETRO.Model.TX_ProjectDetail item2 in localProjects)
        {
          CurrentState.SetProjectDb(item2.FilePath);
          projectDetailBll.UpdateProjectCount();
          var pd = projectDetailBll.GetModelByProject(item2.ProjectGuidId);
          if (pd == null)
            throw new System.ArgumentNullException("沒有與文件想對應的XZ文件！");
          pd.FilePath = item2.FilePath;
          var lvi = new System.Windows.Forms.ListViewItem();
          lvi.Name = pd.ProjectName;
          lvi.Text = pd.ProjectName;
          lvi.ImageIndex = CurrentState.GetCurrentProject() != null && pd.ProjectGuidId == CurrentState.GetCurrentProject().ProjectGuidId ? 1 : 0;
          lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, pd.CreateDate.ToString()));
          lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, pd.FileCount.ToString() + "個"));
          lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, pd.IsEncrypt ? "是" : "否"));
          lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, pd.Comment));
          lv.Items.Add(lvi);
          lvi.Tag = pd;
        }
        if (lv.Items.Count > 0)
          lv.Items[0].Selected = true;
      }
      catch (Exception ex)
      {
        TBMessage.Waring(ex.Message);
      }
      CurrentState.SetProjectDb(current);
    }

    private void manageCancelButton_Click(object sender, System.EventArgs e)
    {
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    }

    private void downloadButton_Click(object sender, System.EventArgs e)
    {
      if (serverProjectListView.SelectedItems.Count == 0) return;
      BELMETRO.UI.WebReference.TX_ProjectDetail selectProject = serverProjectListView.SelectedItems[0].Tag as BELMETRO.UI.WebReference.TX_ProjectDetail;
      if (selectProject != null)
      {
        BELMETRO.Model.TX_ProjectDetail existing = CurrentState.GetProjectList().Find(p => p.ProjectGuidId == selectProject.ProjectGuidId);
        if (existing != null && !TBMessage.Confirmtion("本地已存在該項目，是否覆蓋？"))
          return;
        downloadProject = ToModel(selectProject);
        this.downloadButton.Enabled = false;
        this.manageCancelButton.Enabled = false;
        DownloadProject(selectProject.ProjectGuidId, existing);
      }
    }

    private void SaveDownloadedProject(DataSet data, BELMETRO.Model.TX_ProjectDetail project, BELMETRO.Model.TX_ProjectDetail existing)
    {
      string current = CurrentState.GetProjectDb();
      try
      {
        if (existing != null)
        {
          if (closeProject != null)
            closeProject(this, null);
          System.IO.File.Delete(existing.FilePath);
        }
        if (!Directory.Exists(BELMETRO.Common.FileHelper.startupPath + "\\myProjectFile\\"))
        {
          Directory.CreateDirectory(BELMETRO.Common.FileHelper.startupPath + "\\myProjectFile\\");
        }
        string dbPath = BELMETRO.Common.FileHelper.startupPath + "\\myProjectFile\\" + project.ProjectName + ".tbproj";
        if (System.IO.File.Exists(BELMETRO.Common.FileHelper.startupPath + "\\Template\\ProjectTemplate.xzdb"))
          System.IO.File.Copy(BELMETRO.Common.FileHelper.startupPath + "\\Template\\ProjectTemplate.xzdb", dbPath, true);
        else
        {
          BELMETRO.Common.FileHelper.DeleteFile(dbPath);
          BELMETRO.DBUtility.DbHelperSQLite.CreateDatabase(dbPath);
        }
        DataTable basicInfoTable = data.Tables["TX_ProjectBasicInfo"];
        DataTable fileDetailTable = data.Tables["TX_ProjectFileDetail"];
        DataTable fileTable = data.Tables["TX_ProjectFile"];
        DataTable fileContentTable = data.Tables["TX_ProjectFileContent"];
        DataTable basicInfoExternTable = data.Tables["TX_ProjectBasicInfoExtern"];
        project.FilePath = dbPath;
        CurrentState.SetProjectDb(dbPath);
        projectDetailBll.Add(project);
        projectFileBll.AddList(fileTable);
        projectBasicInfoBll.AddList(basicInfoTable);
        projectFileDetailBll.AddList(fileDetailTable);
        projectFileContentBll.AddList(fileContentTable);
        projectBasicInfoExternBll.AddList(basicInfoExternTable);
      }
      catch (Exception ex)
      {
        TBMessage.Waring(ex.Message);
      }
      CurrentState.SetProjectDb(current);
    }

    private BELMETRO.Model.TX_ProjectDetail ToModel(BELMETRO.UI.WebReference.TX_ProjectDetail source)
    {
      BELMETRO.Model.TX_ProjectDetail project = new BELMETRO.Model.TX_ProjectDetail();
      project.AppType = source.AppType;
      project.Comment = source.Comment;
      project.CreateDate = source.CreateDate;
      project.FileCount = source.FileCount;
      project.IsDeleted = source.IsDeleted == 1;
      project.IsEncrypt = source.IsEncrypt == 1;
      project.ModifyDate = source.ModifyDate;
      project.Password = source.Password;
      project.ProjectGuidId = source.ProjectGuidId;
      project.ProjectName = source.ProjectName;
      project.AreaId = source.AreaId;
      project.ModuleId = source.ModuleId;
      project.DKey = source.DKey;
      return project;
    }

    private void openLocalButton_Click(object sender, System.EventArgs e)
    {
      if (localProjectListView.SelectedItems.Count == 0)
      {
        TBMessage.Waring("請選擇一個項目！");
        return;
      }
      BELMETRO.Model.TX_ProjectDetail pd = localProjectListView.SelectedItems[0].Tag as BELMETRO.Model.TX_ProjectDetail;
      if (pd != null)
      {
        // The open project is closed while its database is still the current one.
        if (closeProject != null)
          closeProject(this, null);
        CurrentState.SetCurrentProject(pd);
        CurrentState.SetProjectDb(pd.FilePath);
      }
      if (openProject != null)
      {
        openProject(this, e);
      }
      this.Close();
    }

    private void serverProjectListView_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      projectStatusMessage.Text = "";
    }

    private void DownloadProject(string projectGuidId, BELMETRO.Model.TX_ProjectDetail existing)
    {
      try
      {
        long length = service.GetDataLength(projectGuidId, CurrentState.cuw() ? (CurrentState.GetUserRole() == "ChangeUser" ? KeyHelper.GetUserName() : KeyHelper.GetUserNameV3()) : BELMETRO.Common.FileHelper.sysUserName);
        if (length == 0L)
          return;
        cacheProgress.Maximum = (int) Math.Min(length, int.MaxValue);
        cacheProgress.Visible = true;
        MemoryStream buffer = new MemoryStream();
        int chunkSize = 524288;
        byte[] chunk = new byte[chunkSize];
        long offset = 0L;
        int state = 1;
        while (state > 0)
        {
          offset = buffer.Length;
          chunk = service.getFile(projectGuidId, offset, chunkSize);
          if (chunk != null && chunk.Length > 0)
          {
            buffer.Seek(offset, SeekOrigin.Begin);
            chunkSize = chunk.Length;
            buffer.Write(chunk, 0, chunkSize);
          }
          else
          {
            state = -1;
          }
          cacheProgress.Value = offset > cacheProgress.Maximum ? cacheProgress.Maximum : System.Convert.ToInt32(offset.ToString());
        }
        if (cacheProgress.Value == cacheProgress.Maximum)
        {
          byte[] compressed = buffer.ToArray();
          byte[] raw = BELMETRO.Common.UnZipClass.Decompress(compressed);
          MemoryStream rawStream = new MemoryStream(raw);
          buffer.Position = 0L;
          BinaryFormatter formatter = new BinaryFormatter();
          formatter.Binder = new DataSetSurrogateBinder();
          DataSetSurrogate surrogate = formatter.Deserialize(rawStream) as DataSetSurrogate;
          if (surrogate != null)
          {
            DataSet data = surrogate.ConvertToDataSet();
            SaveDownloadedProject(data, downloadProject, existing);
          }
          LoadLocalProjects(localProjectListView);
          if (RebuildProjectItem != null)
            RebuildProjectItem(this, null);
          cacheProgress.Value = cacheProgress.Maximum;
          TBMessage.Show("下載項目成功！");
          rawStream.Flush();
          rawStream.Close();
          rawStream.Dispose();
        }
        buffer.Flush();
        buffer.Close();
        buffer.Dispose();
      }
      catch (Exception ex)
      {
        TBMessage.Show(ex.Message);
      }
      finally
      {
        this.downloadButton.Enabled = true;
        this.manageCancelButton.Enabled = true;
        cacheProgress.Visible = false;
      }
    }

    private List<BELMETRO.Model.TX_ProjectDetail> GetLocalProjects()
    {
      string tempProjectGuidId = CurrentState.GetProjectDb();

      List<BELMETRO.Model.TX_ProjectDetail> list = new List<BELMETRO.Model.TX_ProjectDetail>();
      try
      {
        if (!Directory.Exists(BELMETRO.Common.FileHelper.startupPath + "\\myProjectFile\\"))
        {
          Directory.CreateDirectory(BELMETRO.Common.FileHelper.startupPath + "\\myProjectFile\\");
        }
        DirectoryInfo di = new DirectoryInfo(BELMETRO.Common.FileHelper.startupPath + "\\myProjectFile\\");
        foreach (FileInfo tmpF in di.GetFiles("*.tbproj"))
        {
          var tempDbPath = tmpF.FullName;
          if (BELMETRO.DBUtility.DbHelperSQLite.ProjectDbIsCorrect(tempDbPath))
          {
            CurrentState.SetProjectDb(tmpF.FullName);
            var tempProject = projectDetailBll.GetModelList("");
            if (tempProject.Count > 0)
            {
              if (CurrentState.cuw())
              {
                if (CurrentState.GetUserRole() == "Admin" || CurrentState.GetUserRole() == "SuperAdmin")
                {
                  if ((CurrentState.cum().Contains(tempProject[0].AreaId.ToString())
                    && CurrentState.cup().Contains(tempProject[0].ModuleId.ToString()))
                    || tempProject[0].AreaId == 0 && tempProject[0].ModuleId == 0)
                  {
                    list.Add(tempProject[0]);
                    tempProject[0].FilePath = tempDbPath;
                  }
                }
                else
                {
                  if ((KeyHelper.GetMoudleListV3().Contains(tempProject[0].AreaId.ToString() + "-" + tempProject[0].ModuleId.ToString())) || tempProject[0].AreaId == 0 && tempProject[0].ModuleId == 0)
                  {
                    list.Add(tempProject[0]);
                    tempProject[0].FilePath = tempDbPath;
                  }
                }
              }
              else if (!(CurrentState.cuw()))
              {
                list.Add(tempProject[0]);
                tempProject[0].FilePath = tmpF.FullName;
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        TBMessage.Waring(ex.Message);
      }

      CurrentState.SetProjectList(list);
      CurrentState.SetProjectDb(tempProjectGuidId);
      return list;
    }

    private void projectHeaderPanel_Click(object sender, System.EventArgs e)
    {
      TBMessage.StartTargetFile("項目導入.doc");
    }

#endregion 

    private sealed class DataSetSurrogateBinder : SerializationBinder
    {
      public override Type BindToType(string assemblyName, string typeName)
      {
        Type type = Type.GetType(typeName + ", " + assemblyName, false);
        if (type == null || !IsAllowed(type))
          throw new SerializationException("Unexpected type in project data: " + typeName);
        return type;
      }

      private static bool IsAllowed(Type type)
      {
        while (type.IsArray)
          type = type.GetElementType();
        if (type.Assembly == typeof(DataSetSurrogate).Assembly)
          return true;
        if (typeof(Delegate).IsAssignableFrom(type) || type.FullName == "System.DelegateSerializationHolder")
          return false;
        if (type.Assembly == typeof(DataSet).Assembly)
          return type.IsEnum;
        if (type.Assembly != typeof(object).Assembly)
          return false;
        return type.Namespace == "System" || type.Namespace == "System.Collections" || type.Namespace == "System.Globalization";
      }
    }
  }
}
