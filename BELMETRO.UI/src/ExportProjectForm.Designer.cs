namespace BELMETRO.UI
{
    partial class ExportProjectForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportProjectForm));
            this.tcMain = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.btnClose = new DevComponents.DotNetBar.ButtonX();
            this.btnDownLoad = new DevComponents.DotNetBar.ButtonX();
            this.panelExLocal = new DevComponents.DotNetBar.PanelEx();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listviewLocal = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader("");
            this.colCreateDate = new System.Windows.Forms.ColumnHeader();
            this.colFileCount = new System.Windows.Forms.ColumnHeader();
            this.colEncrypt = new System.Windows.Forms.ColumnHeader();
            this.colComment = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tvLocalFile = new ExpTreeLib.ExpTree();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.stslblLocalFolder = new System.Windows.Forms.ToolStripStatusLabel();
            this.stsbtnLocalFilePath = new System.Windows.Forms.ToolStripStatusLabel();
            this.stslblLocalState = new System.Windows.Forms.ToolStripStatusLabel();
            this.tiLocal = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
            this.statusStrip2 = new System.Windows.Forms.StatusStrip();
            this.stslblSelectFolder = new System.Windows.Forms.ToolStripStatusLabel();
            this.stsbtnSelectFilePath = new System.Windows.Forms.ToolStripStatusLabel();
            this.stslblSelectState = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.btnUpload = new DevComponents.DotNetBar.ButtonX();
            this.btnUploadTab = new DevComponents.DotNetBar.ButtonX();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panelExSelect = new DevComponents.DotNetBar.PanelEx();
            this.listviewLocalSelect = new System.Windows.Forms.ListView();
            this.colSelectName = new System.Windows.Forms.ColumnHeader("");
            this.colSelectCreateDate = new System.Windows.Forms.ColumnHeader();
            this.colSelectFileCount = new System.Windows.Forms.ColumnHeader();
            this.colSelectEncrypt = new System.Windows.Forms.ColumnHeader();
            this.colSelectComment = new System.Windows.Forms.ColumnHeader();
            this.panelExOnline = new DevComponents.DotNetBar.PanelEx();
            this.listviewOnlineSelect = new System.Windows.Forms.ListView();
            this.colOnlineName = new System.Windows.Forms.ColumnHeader("");
            this.colOnlineCreateDate = new System.Windows.Forms.ColumnHeader();
            this.colOnlineFileCount = new System.Windows.Forms.ColumnHeader();
            this.colOnlineEncrypt = new System.Windows.Forms.ColumnHeader();
            this.colOnlineComment = new System.Windows.Forms.ColumnHeader();
            this.ctxMenuOnlineProject = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tpServer = new DevComponents.DotNetBar.PanelEx();
            this.tiServer = new DevComponents.DotNetBar.TabItem(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tcMain)).BeginInit();
            this.tcMain.SuspendLayout();
            this.tabControlPanel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabControlPanel2.SuspendLayout();
            this.tabControlPanel3.SuspendLayout();
            this.statusStrip2.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.ctxMenuOnlineProject.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcMain
            // 
            this.tcMain.CanReorderTabs = true;
            this.tcMain.Controls.Add(this.tabControlPanel2);
            this.tcMain.Controls.Add(this.tabControlPanel1);
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMain.Location = new System.Drawing.Point(0, 0);
            this.tcMain.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedTabFont = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Bold);
            this.tcMain.SelectedTabIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(795, 463);
            this.tcMain.TabIndex = 1;
            this.tcMain.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tcMain.Tabs.Add(this.tiLocal);
            this.tcMain.Tabs.Add(this.tiServer);
            this.tcMain.Text = "";
            // 
            // tabControlPanel1
            // 
            this.tabControlPanel1.Controls.Add(this.btnClose);
            this.tabControlPanel1.Controls.Add(this.btnDownLoad);
            this.tabControlPanel1.Controls.Add(this.panelExLocal);
            this.tabControlPanel1.Controls.Add(this.splitContainer1);
            this.tabControlPanel1.Controls.Add(this.statusStrip1);
            this.tabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel1.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel1.Size = new System.Drawing.Size(795, 437);
            this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.Color.FromArgb(142, 179, 231);
            this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.Color.FromArgb(223, 237, 254);
            this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(59, 97, 156);
            this.tabControlPanel1.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom;
            this.tabControlPanel1.Style.GradientAngle = 90;
            this.tabControlPanel1.TabIndex = 1;
            this.tabControlPanel1.TabItem = this.tiLocal;
            // 
            // btnClose
            // 
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.MagentaWithBackground;
            this.btnClose.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClose.Location = new System.Drawing.Point(686, 361);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(87, 33);
            this.btnClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.btnClose.TabIndex = 11;
            this.btnClose.Text = "";
            this.btnClose.Click += new System.EventHandler(this.tsbtnClose_Click);
            // 
            // btnDownLoad
            // 
            this.btnDownLoad.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDownLoad.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnDownLoad.BackColor = System.Drawing.SystemColors.Control;
            this.btnDownLoad.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnDownLoad.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDownLoad.Location = new System.Drawing.Point(592, 361);
            this.btnDownLoad.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDownLoad.Name = "btnDownLoad";
            this.btnDownLoad.Size = new System.Drawing.Size(87, 33);
            this.btnDownLoad.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.btnDownLoad.TabIndex = 10;
            this.btnDownLoad.Text = "";
            this.btnDownLoad.Click += new System.EventHandler(this.tsbtnDownLoad_Click);
            // 
            // panelExLocal
            // 
            this.panelExLocal.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExLocal.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelExLocal.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelExLocal.Location = new System.Drawing.Point(1, 1);
            this.panelExLocal.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelExLocal.Name = "panelExLocal";
            this.panelExLocal.Size = new System.Drawing.Size(793, 52);
            this.panelExLocal.Style.BackColor1.Color = System.Drawing.Color.FromArgb(95, 136, 215);
            this.panelExLocal.Style.BackColor2.Color = System.Drawing.Color.FromArgb(67, 108, 191);
            this.panelExLocal.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelExLocal.Style.GradientAngle = 90;
            this.panelExLocal.Style.MarginLeft = 8;
            this.panelExLocal.TabIndex = 9;
            this.panelExLocal.Text = "";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.splitContainer1.Location = new System.Drawing.Point(1, 54);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listviewLocal);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tvLocalFile);
            this.splitContainer1.Size = new System.Drawing.Size(790, 298);
            this.splitContainer1.SplitterDistance = 325;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 8;
            // 
            // listviewLocal
            // 
            this.listviewLocal.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colCreateDate,
            this.colFileCount,
            this.colEncrypt,
            this.colComment});
            this.listviewLocal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listviewLocal.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listviewLocal.FullRowSelect = true;
            this.listviewLocal.HideSelection = false;
            this.listviewLocal.Location = new System.Drawing.Point(0, 0);
            this.listviewLocal.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.listviewLocal.MultiSelect = false;
            this.listviewLocal.Name = "listviewLocal";
            this.listviewLocal.Size = new System.Drawing.Size(325, 298);
            this.listviewLocal.SmallImageList = this.imageList1;
            this.listviewLocal.TabIndex = 1;
            this.listviewLocal.UseCompatibleStateImageBehavior = false;
            this.listviewLocal.View = System.Windows.Forms.View.Details;
            this.listviewLocal.SelectedIndexChanged += new System.EventHandler(this.listviewLocal_SelectedIndexChanged);
            // 
            // colName
            // 
            this.colName.Text = "";
            this.colName.Width = 93;
            // 
            // colCreateDate
            // 
            this.colCreateDate.Text = "";
            this.colCreateDate.Width = 145;
            // 
            // colFileCount
            // 
            this.colFileCount.Text = "";
            this.colFileCount.Width = 72;
            // 
            // colEncrypt
            // 
            this.colEncrypt.Text = "";
            this.colEncrypt.Width = 65;
            // 
            // colComment
            // 
            this.colComment.Text = "";
            this.colComment.Width = 78;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // tvLocalFile
            // 
            this.tvLocalFile.AllowDrop = true;
            this.tvLocalFile.AllowFolderRename = true;
            this.tvLocalFile.Cursor = System.Windows.Forms.Cursors.Default;
            this.tvLocalFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvLocalFile.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tvLocalFile.Location = new System.Drawing.Point(0, 0);
            this.tvLocalFile.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tvLocalFile.Name = "tvLocalFile";
            this.tvLocalFile.ShowHiddenFolders = false;
            this.tvLocalFile.ShowRootLines = true;
            this.tvLocalFile.Size = new System.Drawing.Size(460, 298);
            this.tvLocalFile.StartUpDirectory = ExpTreeLib.ExpTree.StartDir.Desktop;
            this.tvLocalFile.TabIndex = 2;
            this.tvLocalFile.ExpTreeNodeSelected += new ExpTreeLib.ExpTree.ExpTreeNodeSelectedEventHandler(this.tvLocalFile_ExpTreeNodeSelected);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stslblLocalFolder,
            this.stsbtnLocalFilePath,
            this.stslblLocalState});
            this.statusStrip1.Location = new System.Drawing.Point(1, 414);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.statusStrip1.Size = new System.Drawing.Size(793, 22);
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "";
            // 
            // stslblLocalFolder
            // 
            this.stslblLocalFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.stslblLocalFolder.Name = "stslblLocalFolder";
            this.stslblLocalFolder.Size = new System.Drawing.Size(59, 17);
            this.stslblLocalFolder.Text = "";
            // 
            // stsbtnLocalFilePath
            // 
            this.stsbtnLocalFilePath.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.stsbtnLocalFilePath.Name = "stsbtnLocalFilePath";
            this.stsbtnLocalFilePath.Size = new System.Drawing.Size(717, 17);
            this.stsbtnLocalFilePath.Spring = true;
            // 
            // stslblLocalState
            // 
            this.stslblLocalState.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.stslblLocalState.Name = "stslblLocalState";
            this.stslblLocalState.Size = new System.Drawing.Size(0, 17);
            // 
            // tiLocal
            // 
            this.tiLocal.AttachedControl = this.tabControlPanel1;
            this.tiLocal.Name = "tiLocal";
            this.tiLocal.Text = "";
            // 
            // tabControlPanel2
            // 
            this.tabControlPanel2.Controls.Add(this.tabControlPanel3);
            this.tabControlPanel2.Controls.Add(this.tpServer);
            this.tabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel2.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel2.Size = new System.Drawing.Size(795, 437);
            this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.Color.FromArgb(142, 179, 231);
            this.tabControlPanel2.Style.BackColor2.Color = System.Drawing.Color.FromArgb(223, 237, 254);
            this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(59, 97, 156);
            this.tabControlPanel2.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom;
            this.tabControlPanel2.Style.GradientAngle = 90;
            this.tabControlPanel2.TabIndex = 2;
            this.tabControlPanel2.TabItem = this.tiServer;
            // 
            // tabControlPanel3
            // 
            this.tabControlPanel3.Controls.Add(this.statusStrip2);
            this.tabControlPanel3.Controls.Add(this.btnUpload);
            this.tabControlPanel3.Controls.Add(this.btnUploadTab);
            this.tabControlPanel3.Controls.Add(this.splitContainer2);
            this.tabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel3.Location = new System.Drawing.Point(1, 49);
            this.tabControlPanel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabControlPanel3.Name = "tabControlPanel3";
            this.tabControlPanel3.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel3.Size = new System.Drawing.Size(793, 387);
            this.tabControlPanel3.Style.BackColor1.Color = System.Drawing.Color.FromArgb(142, 179, 231);
            this.tabControlPanel3.Style.BackColor2.Color = System.Drawing.Color.FromArgb(223, 237, 254);
            this.tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel3.Style.BorderColor.Color = System.Drawing.Color.FromArgb(59, 97, 156);
            this.tabControlPanel3.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom;
            this.tabControlPanel3.Style.GradientAngle = 90;
            this.tabControlPanel3.TabIndex = 11;
            this.tabControlPanel3.TabItem = this.tiLocal;
            // 
            // statusStrip2
            // 
            this.statusStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stslblSelectFolder,
            this.stsbtnSelectFilePath,
            this.stslblSelectState,
            this.progressBar1});
            this.statusStrip2.Location = new System.Drawing.Point(1, 364);
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.statusStrip2.Size = new System.Drawing.Size(791, 22);
            this.statusStrip2.TabIndex = 12;
            this.statusStrip2.Text = "";
            // 
            // stslblSelectFolder
            // 
            this.stslblSelectFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.stslblSelectFolder.Name = "stslblSelectFolder";
            this.stslblSelectFolder.Size = new System.Drawing.Size(0, 17);
            // 
            // stsbtnSelectFilePath
            // 
            this.stsbtnSelectFilePath.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.stsbtnSelectFilePath.Name = "stsbtnSelectFilePath";
            this.stsbtnSelectFilePath.Size = new System.Drawing.Size(774, 17);
            this.stsbtnSelectFilePath.Spring = true;
            // 
            // stslblSelectState
            // 
            this.stslblSelectState.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.stslblSelectState.Name = "stslblSelectState";
            this.stslblSelectState.Size = new System.Drawing.Size(0, 17);
            // 
            // progressBar1
            // 
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(350, 23);
            this.progressBar1.Visible = false;
            // 
            // btnUpload
            // 
            this.btnUpload.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnUpload.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnUpload.ColorTable = DevComponents.DotNetBar.eButtonColor.MagentaWithBackground;
            this.btnUpload.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnUpload.Location = new System.Drawing.Point(685, 311);
            this.btnUpload.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(87, 33);
            this.btnUpload.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.btnUpload.TabIndex = 11;
            this.btnUpload.Text = "";
            this.btnUpload.Click += new System.EventHandler(this.tsbtnSave_Click);
            // 
            // btnUploadTab
            // 
            this.btnUploadTab.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnUploadTab.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnUploadTab.BackColor = System.Drawing.SystemColors.Control;
            this.btnUploadTab.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnUploadTab.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnUploadTab.Location = new System.Drawing.Point(590, 311);
            this.btnUploadTab.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnUploadTab.Name = "btnUploadTab";
            this.btnUploadTab.Size = new System.Drawing.Size(87, 33);
            this.btnUploadTab.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.btnUploadTab.TabIndex = 10;
            this.btnUploadTab.Text = "";
            this.btnUploadTab.Click += new System.EventHandler(this.tsbtnCloseTab_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.splitContainer2.Location = new System.Drawing.Point(1, 0);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.panelExSelect);
            this.splitContainer2.Panel1.Controls.Add(this.listviewLocalSelect);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panelExOnline);
            this.splitContainer2.Panel2.Controls.Add(this.listviewOnlineSelect);
            this.splitContainer2.Size = new System.Drawing.Size(789, 288);
            this.splitContainer2.SplitterDistance = 364;
            this.splitContainer2.SplitterWidth = 5;
            this.splitContainer2.TabIndex = 8;
            // 
            // panelExSelect
            // 
            this.panelExSelect.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExSelect.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelExSelect.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelExSelect.Location = new System.Drawing.Point(0, 0);
            this.panelExSelect.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelExSelect.Name = "panelExSelect";
            this.panelExSelect.Size = new System.Drawing.Size(364, 48);
            this.panelExSelect.Style.BackColor1.Color = System.Drawing.Color.FromArgb(95, 136, 215);
            this.panelExSelect.Style.BackColor2.Color = System.Drawing.Color.FromArgb(67, 108, 191);
            this.panelExSelect.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelExSelect.Style.GradientAngle = 90;
            this.panelExSelect.Style.MarginLeft = 8;
            this.panelExSelect.TabIndex = 12;
            this.panelExSelect.Text = "";
            // 
            // listviewLocalSelect
            // 
            this.listviewLocalSelect.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listviewLocalSelect.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSelectName,
            this.colSelectCreateDate,
            this.colSelectFileCount,
            this.colSelectEncrypt,
            this.colSelectComment});
            this.listviewLocalSelect.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listviewLocalSelect.FullRowSelect = true;
            this.listviewLocalSelect.HideSelection = false;
            this.listviewLocalSelect.Location = new System.Drawing.Point(0, 44);
            this.listviewLocalSelect.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.listviewLocalSelect.Name = "listviewLocalSelect";
            this.listviewLocalSelect.Size = new System.Drawing.Size(364, 240);
            this.listviewLocalSelect.SmallImageList = this.imageList1;
            this.listviewLocalSelect.TabIndex = 1;
            this.listviewLocalSelect.UseCompatibleStateImageBehavior = false;
            this.listviewLocalSelect.View = System.Windows.Forms.View.Details;
            this.listviewLocalSelect.SelectedIndexChanged += new System.EventHandler(this.listviewLocalSelect_SelectedIndexChanged);
            // 
            // colSelectName
            // 
            this.colSelectName.Text = "";
            this.colSelectName.Width = 93;
            // 
            // colSelectCreateDate
            // 
            this.colSelectCreateDate.Text = "";
            this.colSelectCreateDate.Width = 161;
            // 
            // colSelectFileCount
            // 
            this.colSelectFileCount.Text = "";
            this.colSelectFileCount.Width = 72;
            // 
            // colSelectEncrypt
            // 
            this.colSelectEncrypt.Text = "";
            this.colSelectEncrypt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colSelectEncrypt.Width = 65;
            // 
            // colSelectComment
            // 
            this.colSelectComment.Text = "";
            this.colSelectComment.Width = 78;
            // 
            // panelExOnline
            // 
            this.panelExOnline.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExOnline.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelExOnline.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelExOnline.Location = new System.Drawing.Point(0, 0);
            this.panelExOnline.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelExOnline.Name = "panelExOnline";
            this.panelExOnline.Size = new System.Drawing.Size(420, 48);
            this.panelExOnline.Style.BackColor1.Color = System.Drawing.Color.FromArgb(95, 136, 215);
            this.panelExOnline.Style.BackColor2.Color = System.Drawing.Color.FromArgb(67, 108, 191);
            this.panelExOnline.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelExOnline.Style.GradientAngle = 90;
            this.panelExOnline.Style.MarginLeft = 8;
            this.panelExOnline.TabIndex = 11;
            this.panelExOnline.Text = "";
            // 
            // listviewOnlineSelect
            // 
            this.listviewOnlineSelect.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listviewOnlineSelect.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colOnlineName,
            this.colOnlineCreateDate,
            this.colOnlineFileCount,
            this.colOnlineEncrypt,
            this.colOnlineComment});
            this.listviewOnlineSelect.ContextMenuStrip = this.ctxMenuOnlineProject;
            this.listviewOnlineSelect.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listviewOnlineSelect.FullRowSelect = true;
            this.listviewOnlineSelect.HideSelection = false;
            this.listviewOnlineSelect.Location = new System.Drawing.Point(0, 57);
            this.listviewOnlineSelect.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.listviewOnlineSelect.MultiSelect = false;
            this.listviewOnlineSelect.Name = "listviewOnlineSelect";
            this.listviewOnlineSelect.Size = new System.Drawing.Size(417, 227);
            this.listviewOnlineSelect.SmallImageList = this.imageList1;
            this.listviewOnlineSelect.TabIndex = 2;
            this.listviewOnlineSelect.UseCompatibleStateImageBehavior = false;
            this.listviewOnlineSelect.View = System.Windows.Forms.View.Details;
            // 
            // colOnlineName
            // 
            this.colOnlineName.Text = "";
            this.colOnlineName.Width = 93;
            // 
            // colOnlineCreateDate
            // 
            this.colOnlineCreateDate.Text = "";
            this.colOnlineCreateDate.Width = 161;
            // 
            // colOnlineFileCount
            // 
            this.colOnlineFileCount.Text = "";
            this.colOnlineFileCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colOnlineFileCount.Width = 72;
            // 
            // colOnlineEncrypt
            // 
            this.colOnlineEncrypt.Text = "";
            this.colOnlineEncrypt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colOnlineEncrypt.Width = 65;
            // 
            // colOnlineComment
            // 
            this.colOnlineComment.Text = "";
            this.colOnlineComment.Width = 78;
            // 
            // ctxMenuOnlineProject
            // 
            this.ctxMenuOnlineProject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeToolStripMenuItem});
            this.ctxMenuOnlineProject.Name = "ctxMenuOnlineProject";
            this.ctxMenuOnlineProject.Size = new System.Drawing.Size(125, 26);
            this.ctxMenuOnlineProject.Opening += new System.ComponentModel.CancelEventHandler(this.ctxMenuOnlineProject_Opening);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.removeToolStripMenuItem.Text = "";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // tpServer
            // 
            this.tpServer.CanvasColor = System.Drawing.SystemColors.Control;
            this.tpServer.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tpServer.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpServer.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tpServer.Location = new System.Drawing.Point(1, 1);
            this.tpServer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tpServer.Name = "tpServer";
            this.tpServer.Size = new System.Drawing.Size(793, 48);
            this.tpServer.Style.BackColor1.Color = System.Drawing.Color.FromArgb(95, 136, 215);
            this.tpServer.Style.BackColor2.Color = System.Drawing.Color.FromArgb(67, 108, 191);
            this.tpServer.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.tpServer.Style.GradientAngle = 90;
            this.tpServer.Style.MarginLeft = 8;
            this.tpServer.TabIndex = 10;
            this.tpServer.Text = "";
            this.tpServer.Click += new System.EventHandler(this.tsbtnHelp_Click);
            // 
            // tiServer
            // 
            this.tiServer.AttachedControl = this.tabControlPanel2;
            this.tiServer.Name = "tiServer";
            this.tiServer.Text = "";
            // 
            // ExportProjectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(795, 463);
            this.Controls.Add(this.tcMain);
            this.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ExportProjectForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.Load += new System.EventHandler(this.ExportProjectForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tcMain)).EndInit();
            this.tcMain.ResumeLayout(false);
            this.tabControlPanel1.ResumeLayout(false);
            this.tabControlPanel1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabControlPanel2.ResumeLayout(false);
            this.tabControlPanel3.ResumeLayout(false);
            this.tabControlPanel3.PerformLayout();
            this.statusStrip2.ResumeLayout(false);
            this.statusStrip2.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ctxMenuOnlineProject.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.TabControl tcMain;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.ButtonX btnClose;
        private DevComponents.DotNetBar.ButtonX btnDownLoad;
        private DevComponents.DotNetBar.PanelEx panelExLocal;
        private System.Windows.Forms.SplitContainer splitContainer1;
        internal System.Windows.Forms.StatusStrip statusStrip1;
        internal System.Windows.Forms.ToolStripStatusLabel stslblLocalFolder;
        internal System.Windows.Forms.ToolStripStatusLabel stsbtnLocalFilePath;
        internal System.Windows.Forms.ToolStripStatusLabel stslblLocalState;
        private DevComponents.DotNetBar.TabItem tiLocal;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem tiServer;
        private System.Windows.Forms.ListView listviewLocal;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colCreateDate;
        private System.Windows.Forms.ColumnHeader colFileCount;
        private System.Windows.Forms.ColumnHeader colEncrypt;
        private System.Windows.Forms.ColumnHeader colComment;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.ButtonX btnUpload;
        private DevComponents.DotNetBar.ButtonX btnUploadTab;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ListView listviewLocalSelect;
        private System.Windows.Forms.ColumnHeader colSelectName;
        private System.Windows.Forms.ColumnHeader colSelectCreateDate;
        private System.Windows.Forms.ColumnHeader colSelectFileCount;
        private System.Windows.Forms.ColumnHeader colSelectEncrypt;
        private System.Windows.Forms.ColumnHeader colSelectComment;
        internal System.Windows.Forms.StatusStrip statusStrip2;
        internal System.Windows.Forms.ToolStripStatusLabel stslblSelectFolder;
        internal System.Windows.Forms.ToolStripStatusLabel stsbtnSelectFilePath;
        internal System.Windows.Forms.ToolStripStatusLabel stslblSelectState;
        private System.Windows.Forms.ImageList imageList1;
        private DevComponents.DotNetBar.PanelEx panelExOnline;
        private System.Windows.Forms.ListView listviewOnlineSelect;
        private System.Windows.Forms.ColumnHeader colOnlineName;
        private System.Windows.Forms.ColumnHeader colOnlineCreateDate;
        private System.Windows.Forms.ColumnHeader colOnlineFileCount;
        private System.Windows.Forms.ColumnHeader colOnlineEncrypt;
        private System.Windows.Forms.ColumnHeader colOnlineComment;
        private DevComponents.DotNetBar.PanelEx tpServer;
        private DevComponents.DotNetBar.PanelEx panelExSelect;
        private System.Windows.Forms.ContextMenuStrip ctxMenuOnlineProject;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripProgressBar progressBar1;
        private ExpTreeLib.ExpTree tvLocalFile;
    }
}
