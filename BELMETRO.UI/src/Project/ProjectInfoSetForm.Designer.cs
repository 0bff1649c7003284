using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace BELMETRO.UI.Project
{
    public partial class ProjectInfoSetForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support. Do not change the content of this method using the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =  new System.ComponentModel.ComponentResourceManager(typeof(ProjectInfoSetForm));
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemDeleteNode = new System.Windows.Forms.ToolStripMenuItem();
            this.iAddSubMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iAddOtherMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.iExpandTreeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iCollapseTreeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeIcons = new System.Windows.Forms.ImageList(this.components);
            this.barMain = new DevComponents.DotNetBar.Bar();
            this.btnAddOther = new DevComponents.DotNetBar.ButtonItem();
            this.btnAddSub = new DevComponents.DotNetBar.ButtonItem();
            this.btnReName = new DevComponents.DotNetBar.ButtonItem();
            this.btnDelete = new DevComponents.DotNetBar.ButtonItem();
            this.btnExpandTree = new DevComponents.DotNetBar.ButtonItem();
            this.btnCollapseTree = new DevComponents.DotNetBar.ButtonItem();
            this.btnSaveOther = new DevComponents.DotNetBar.ButtonItem();
            this.btnChar = new DevComponents.DotNetBar.ButtonItem();
            this.btnSaveAll = new DevComponents.DotNetBar.ButtonItem();
            this.btnExit = new DevComponents.DotNetBar.ButtonItem();
            this.columnHeader = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.textBoxGuid = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.tree = new DevComponents.AdvTree.AdvTree();
            this.nodeStyleSel4 = new DevComponents.DotNetBar.ElementStyle();
            this.nodeConnector = new DevComponents.AdvTree.NodeConnector();
            this.nodeStyleSel7 = new DevComponents.DotNetBar.ElementStyle();
            this.nodeStyleSel5 = new DevComponents.DotNetBar.ElementStyle();
            this.nodeStyleSel8 = new DevComponents.DotNetBar.ElementStyle();
            this.nodeStyleSel9 = new DevComponents.DotNetBar.ElementStyle();
            this.nodeStyleSel1 = new DevComponents.DotNetBar.ElementStyle();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.panel5 = new System.Windows.Forms.Panel();
            this.barTitle = new DevComponents.DotNetBar.Bar();
            this.labelTitle = new DevComponents.DotNetBar.LabelX();
            this.expandableSplitterX1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.panel8 = new System.Windows.Forms.Panel();
            this.richContent = new DevComponents.DotNetBar.Controls.RichTextBoxEx();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.barMain)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.tree)).BeginInit();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.barTitle)).BeginInit();
            this.barTitle.SuspendLayout();
            this.panel8.SuspendLayout();
            this.SuspendLayout();
            
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(
                new System.Windows.Forms.ToolStripItem[]
                {
                    this.toolStripMenuItemDeleteNode, this.iAddSubMenuItem, this.iAddOtherMenuItem, this.iExitMenuItem,
                    this.toolStripSeparator1, this.iExpandTreeMenuItem, this.iCollapseTreeMenuItem
                });
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(173, 142);
            // 
            // toolStripMenuItemAddSub
            // 
            this.iAddSubMenuItem.Name = "toolStripMenuItemAddSub";
            this.iAddSubMenuItem.Size = new System.Drawing.Size(172, 22);
            this.iAddSubMenuItem.Text = "添加子节点";
            // 
            // toolStripMenuItemAddByLevel
            // 
            this.iAddOtherMenuItem.Name = "toolStripMenuItemAddByLevel";
            this.iAddOtherMenuItem.Size = new System.Drawing.Size(172, 22);
            this.iAddOtherMenuItem.Text = "按目录级添加";
            // 
            // toolStripMenuItemDelete
            // 
            this.iExitMenuItem.Name = "toolStripMenuItemDelete";
            this.iExitMenuItem.Size = new System.Drawing.Size(172, 22);
            this.iExitMenuItem.Text = "退出";
            // 
            // toolStripMenuItemSave
            // 
            this.toolStripMenuItemDeleteNode.Name = "toolStripMenuItemSave";
            this.toolStripMenuItemDeleteNode.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItemDeleteNode.Text = "删除当前节点";
            // 
            // toolStripMenuItemCollapseAllNode
            // 
            this.iCollapseTreeMenuItem.Name = "toolStripMenuItemCollapseAllNode";
            this.iCollapseTreeMenuItem.Size = new System.Drawing.Size(172, 22);
            this.iCollapseTreeMenuItem.Text = "折叠所有节点";
            // 
            // toolStripMenuItemExpandAllNode
            // 
            this.iExpandTreeMenuItem.Name = "toolStripMenuItemExpandAllNode";
            this.iExpandTreeMenuItem.Size = new System.Drawing.Size(172, 22);
            this.iExpandTreeMenuItem.Text = "展开所有节点";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(169, 6);
            // 
            // treeIcons
            // 
            this.treeIcons.ImageStream =
                ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("treeIcons.ImageStream")));
            this.treeIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.treeIcons.Images.SetKeyName(0, "element.png");
            this.treeIcons.Images.SetKeyName(1, "folder_32.png");
            // 
            // barMain
            // 
            this.barMain.AntiAlias = true;
            this.barMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.barMain.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.barMain.Items.AddRange(
                new DevComponents.DotNetBar.BaseItem[]
                {
                    this.btnAddOther, this.btnAddSub, this.btnReName, this.btnDelete, this.btnExpandTree,
                    this.btnCollapseTree, this.btnSaveOther, this.btnChar, this.btnSaveAll, this.btnExit
                });
            this.barMain.Location = new System.Drawing.Point(0, 0);
            this.barMain.Name = "barMain";
            this.barMain.Size = new System.Drawing.Size(681, 43);
            this.barMain.Stretch = true;
            this.barMain.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.barMain.TabIndex = 1;
            this.barMain.TabStop = false;
            this.barMain.Text = "Office 2007 Style1";
            // 
            // btnAddOther
            // 
            this.btnAddOther.Image = global::BELMETRO.UI.Properties.Resources.shell32_00297;
            this.btnAddOther.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnAddOther.Name = "btnAddOther";
            this.btnAddOther.Tag = "others";
            this.btnAddOther.Text = "按目录级添加";
            this.btnAddOther.Click += new System.EventHandler(this.ToolStripMenuItemAddOtherOnClick);
            // 
            // btnAddSub
            // 
            this.btnAddSub.Image = global::BELMETRO.UI.Properties.Resources.shell32_00298;
            this.btnAddSub.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnAddSub.Name = "btnAddSub";
            this.btnAddSub.Tag = "sub";
            this.btnAddSub.Text = "添加子节点";
            this.btnAddSub.Click += new System.EventHandler(this.ToolStripMenuItemAddSubOnClick);
            // 
            // btnReName
            // 
            this.btnReName.Image = global::BELMETRO.UI.Properties.Resources.toolbar_common_7_hd;
            this.btnReName.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnReName.Name = "btnReName";
            this.btnReName.Text = "重命名";
            this.btnReName.Click += new System.EventHandler(this.ToolStripMenuItemRenameOnclick);
            // 
            // btnExpandTree
            // 
            this.btnExpandTree.BeginGroup = true;
            this.btnExpandTree.Image = global::BELMETRO.UI.Properties.Resources.Plus;
            this.btnExpandTree.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnExpandTree.Name = "btnExpandTree";
            this.btnExpandTree.Text = "展开";
            this.btnExpandTree.Click += new System.EventHandler(this.ToolStripMenuItemExpandAllNodeOnClick);
            // 
            // btnCollapseTree
            // 
            this.btnCollapseTree.Image = global::BELMETRO.UI.Properties.Resources.Minus1;
            this.btnCollapseTree.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnCollapseTree.Name = "btnCollapseTree";
            this.btnCollapseTree.Text = "折叠";
            this.btnCollapseTree.Click += new System.EventHandler(this.ToolStripMenuItemCollapseAllNodeOnClick);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::BELMETRO.UI.Properties.Resources.shell32_00132;
            this.btnDelete.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Text = "删除选择";
            this.btnDelete.Click += new System.EventHandler(this.ToolStripMenuItemDeleteSicOnClick);
            // 
            // btnSaveOther
            // 
            this.btnSaveOther.BeginGroup = true;
            this.btnSaveOther.Image = global::BELMETRO.UI.Properties.Resources.shell32_00166;
            this.btnSaveOther.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSaveOther.Name = "btnSaveOther";
            this.btnSaveOther.Text = "保存到其他列";
            this.btnSaveOther.Click += new System.EventHandler(this.ToolStripMenuItemSaveToOtherColumns);
            // 
            // btnChar
            // 
            this.btnChar.BeginGroup = true;
            this.btnChar.Image = global::BELMETRO.UI.Properties.Resources._char;
            this.btnChar.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnChar.Name = "btnChar";
            this.btnChar.Tag = "2";
            this.btnChar.Text = "特殊字符";
            this.btnChar.Click += new System.EventHandler(this.OnInsertSpecialCharClick);
            // 
            // btnSaveAll
            // 
            this.btnSaveAll.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd3;
            this.btnSaveAll.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnSaveAll.Name = "btnSaveAll";
            this.btnSaveAll.Text = "保存全部";
            this.btnSaveAll.Click += new System.EventHandler(this.BtnSaveAllOnClick);
            // 
            // btnExit
            // 
            this.btnExit.BeginGroup = true;
            this.btnExit.Image = global::BELMETRO.UI.Properties.Resources.shell32_00028;
            this.btnExit.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnExit.Name = "btnExit";
            this.btnExit.Tag = "4";
            this.btnExit.Text = "退出";
            this.btnExit.Click += new System.EventHandler(this.BtnExitOnClick);
            // 
            // columnHeader
            // 
            this.columnHeader.Text = "列1";
            this.columnHeader.Width = 200;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "列2";
            this.columnHeader1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader1.Width = 300;
            // 
            // textBoxGuid
            // 
            // 
            // 
            // 
            this.textBoxGuid.Border.Class = "TextBoxBorder";
            this.textBoxGuid.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.textBoxGuid.Location = new System.Drawing.Point(216, 117);
            this.textBoxGuid.Name = "textBoxGuid";
            this.textBoxGuid.Size = new System.Drawing.Size(298, 23);
            this.textBoxGuid.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel6);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 43);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(311, 481);
            this.panel1.TabIndex = 2;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.tree);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 26);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(311, 455);
            this.panel6.TabIndex = 1;
            // 
            // tree
            // 
            this.tree.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.tree.AllowDrop = true;
            this.tree.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.tree.BackgroundStyle.Class = "TreeBorderKey";
            this.tree.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tree.CellStyleSelected = this.nodeStyleSel4;
            this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree.DragDropEnabled = false;
            this.tree.DragDropNodeCopyEnabled = false;
            this.tree.GridRowLines = true;
            this.tree.HideSelection = true;
            this.tree.HScrollBarVisible = false;
            this.tree.Location = new System.Drawing.Point(0, 0);
            this.tree.Name = "tree";
            this.tree.NodesConnector = this.nodeConnector;
            this.tree.NodeStyle = this.nodeStyleSel7;
            this.tree.NodeStyleSelected = this.nodeStyleSel5;
            this.tree.PathSeparator = ";";
            this.tree.SelectionBoxStyle = DevComponents.AdvTree.eSelectionStyle.FullRowSelect;
            this.tree.SelectionPerCell = true;
            this.tree.Size = new System.Drawing.Size(311, 455);
            this.tree.Styles.Add(this.nodeStyleSel7);
            this.tree.Styles.Add(this.nodeStyleSel8);
            this.tree.Styles.Add(this.nodeStyleSel9);
            this.tree.Styles.Add(this.nodeStyleSel1);
            this.tree.Styles.Add(this.nodeStyleSel4);
            this.tree.Styles.Add(this.elementStyle1);
            this.tree.Styles.Add(this.nodeStyleSel5);
            this.tree.TabIndex = 2;
            this.tree.Text = "advTree1";
            this.tree.AfterCellEditComplete += new DevComponents.AdvTree.CellEditEventHandler(this.ListCellValidate);
            this.tree.BeforeNodeSelect +=
                new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.TreeBeforeNodeSelect);
            this.tree.SelectedIndexChanged += new System.EventHandler(this.TreeSelectedIndexChanged);
            this.tree.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.tree_NodeClick);
            // 
            // nodeStyleSel4
            // 
            this.nodeStyleSel4.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (227)))),
                                                                         ((int) (((byte) (236)))),
                                                                         ((int) (((byte) (243)))));
            this.nodeStyleSel4.BackColor2 = System.Drawing.Color.FromArgb(((int) (((byte) (155)))),
                                                                          ((int) (((byte) (187)))),
                                                                          ((int) (((byte) (210)))));
            this.nodeStyleSel4.BackColorGradientAngle = 90;
            this.nodeStyleSel4.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel4.BorderBottomWidth = 1;
            this.nodeStyleSel4.BorderColor = System.Drawing.Color.DarkGray;
            this.nodeStyleSel4.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel4.BorderLeftWidth = 1;
            this.nodeStyleSel4.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel4.BorderRightWidth = 1;
            this.nodeStyleSel4.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel4.BorderTopWidth = 1;
            this.nodeStyleSel4.CornerDiameter = 4;
            this.nodeStyleSel4.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.nodeStyleSel4.Description = "Selection";
            this.nodeStyleSel4.Name = "nodeStyleSel4";
            this.nodeStyleSel4.PaddingBottom = 1;
            this.nodeStyleSel4.PaddingLeft = 1;
            this.nodeStyleSel4.PaddingRight = 1;
            this.nodeStyleSel4.PaddingTop = 1;
            this.nodeStyleSel4.TextColor = System.Drawing.Color.Black;
            // 
            // nodeConnector
            // 
            this.nodeConnector.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // nodeStyleSel7
            // 
            this.nodeStyleSel7.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.nodeStyleSel7.Name = "nodeStyleSel7";
            this.nodeStyleSel7.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // nodeStyleSel5
            // 
            this.nodeStyleSel5.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))),
                                                                         ((int) (((byte) (255)))),
                                                                         ((int) (((byte) (255)))));
            this.nodeStyleSel5.BackColor2 = System.Drawing.Color.FromArgb(((int) (((byte) (210)))),
                                                                          ((int) (((byte) (224)))),
                                                                          ((int) (((byte) (252)))));
            this.nodeStyleSel5.BackColorGradientAngle = 90;
            this.nodeStyleSel5.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel5.BorderBottomWidth = 1;
            this.nodeStyleSel5.BorderColor = System.Drawing.Color.DarkGray;
            this.nodeStyleSel5.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel5.BorderLeftWidth = 1;
            this.nodeStyleSel5.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel5.BorderRightWidth = 1;
            this.nodeStyleSel5.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel5.BorderTopWidth = 1;
            this.nodeStyleSel5.CornerDiameter = 4;
            this.nodeStyleSel5.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.nodeStyleSel5.Description = "Selection2";
            this.nodeStyleSel5.Name = "nodeStyleSel5";
            this.nodeStyleSel5.PaddingBottom = 1;
            this.nodeStyleSel5.PaddingLeft = 1;
            this.nodeStyleSel5.PaddingRight = 1;
            this.nodeStyleSel5.PaddingTop = 1;
            this.nodeStyleSel5.TextColor = System.Drawing.Color.FromArgb(((int) (((byte) (69)))),
                                                                         ((int) (((byte) (84)))),
                                                                         ((int) (((byte) (115)))));
            // 
            // nodeStyleSel8
            // 
            this.nodeStyleSel8.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (227)))),
                                                                         ((int) (((byte) (236)))),
                                                                         ((int) (((byte) (243)))));
            this.nodeStyleSel8.BackColor2 = System.Drawing.Color.FromArgb(((int) (((byte) (155)))),
                                                                          ((int) (((byte) (187)))),
                                                                          ((int) (((byte) (210)))));
            this.nodeStyleSel8.BackColorGradientAngle = 90;
            this.nodeStyleSel8.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel8.BorderBottomWidth = 1;
            this.nodeStyleSel8.BorderColor = System.Drawing.Color.DarkGray;
            this.nodeStyleSel8.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel8.BorderLeftWidth = 1;
            this.nodeStyleSel8.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel8.BorderRightWidth = 1;
            this.nodeStyleSel8.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel8.BorderTopWidth = 1;
            this.nodeStyleSel8.CornerDiameter = 4;
            this.nodeStyleSel8.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.nodeStyleSel8.Description = "Mouse Over";
            this.nodeStyleSel8.Name = "nodeStyleSel8";
            this.nodeStyleSel8.PaddingBottom = 1;
            this.nodeStyleSel8.PaddingLeft = 1;
            this.nodeStyleSel8.PaddingRight = 1;
            this.nodeStyleSel8.PaddingTop = 1;
            this.nodeStyleSel8.TextColor = System.Drawing.Color.Black;
            // 
            // nodeStyleSel9
            // 
            this.nodeStyleSel9.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (243)))),
                                                                         ((int) (((byte) (244)))),
                                                                         ((int) (((byte) (250)))));
            this.nodeStyleSel9.BackColor2 = System.Drawing.Color.FromArgb(((int) (((byte) (155)))),
                                                                          ((int) (((byte) (153)))),
                                                                          ((int) (((byte) (183)))));
            this.nodeStyleSel9.BackColorGradientAngle = 90;
            this.nodeStyleSel9.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel9.BorderBottomWidth = 1;
            this.nodeStyleSel9.BorderColor = System.Drawing.Color.DarkGray;
            this.nodeStyleSel9.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel9.BorderLeftWidth = 1;
            this.nodeStyleSel9.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel9.BorderRightWidth = 1;
            this.nodeStyleSel9.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel9.BorderTopWidth = 1;
            this.nodeStyleSel9.CornerDiameter = 4;
            this.nodeStyleSel9.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.nodeStyleSel9.Description = "Grouping";
            this.nodeStyleSel9.Name = "nodeStyleSel9";
            this.nodeStyleSel9.PaddingBottom = 1;
            this.nodeStyleSel9.PaddingLeft = 1;
            this.nodeStyleSel9.PaddingRight = 1;
            this.nodeStyleSel9.PaddingTop = 1;
            this.nodeStyleSel9.TextColor = System.Drawing.Color.FromArgb(((int) (((byte) (87)))),
                                                                         ((int) (((byte) (86)))),
                                                                         ((int) (((byte) (113)))));
            // 
            // nodeStyleSel1
            // 
            this.nodeStyleSel1.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (221)))),
                                                                         ((int) (((byte) (230)))),
                                                                         ((int) (((byte) (247)))));
            this.nodeStyleSel1.BackColor2 = System.Drawing.Color.FromArgb(((int) (((byte) (138)))),
                                                                          ((int) (((byte) (168)))),
                                                                          ((int) (((byte) (228)))));
            this.nodeStyleSel1.BackColorGradientAngle = 90;
            this.nodeStyleSel1.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel1.BorderBottomWidth = 1;
            this.nodeStyleSel1.BorderColor = System.Drawing.Color.DarkGray;
            this.nodeStyleSel1.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel1.BorderLeftWidth = 1;
            this.nodeStyleSel1.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel1.BorderRightWidth = 1;
            this.nodeStyleSel1.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.nodeStyleSel1.BorderTopWidth = 1;
            this.nodeStyleSel1.CornerDiameter = 4;
            this.nodeStyleSel1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.nodeStyleSel1.Description = "Selection3";
            this.nodeStyleSel1.Name = "nodeStyleSel1";
            this.nodeStyleSel1.PaddingBottom = 1;
            this.nodeStyleSel1.PaddingLeft = 1;
            this.nodeStyleSel1.PaddingRight = 1;
            this.nodeStyleSel1.PaddingTop = 1;
            this.nodeStyleSel1.TextColor = System.Drawing.Color.Black;
            // 
            // elementStyle1
            // 
            this.elementStyle1.BackColor = System.Drawing.Color.White;
            this.elementStyle1.BackColor2 = System.Drawing.Color.FromArgb(((int) (((byte) (228)))),
                                                                          ((int) (((byte) (228)))),
                                                                          ((int) (((byte) (240)))));
            this.elementStyle1.BackColorGradientAngle = 90;
            this.elementStyle1.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle1.BorderBottomWidth = 1;
            this.elementStyle1.BorderColor = System.Drawing.Color.DarkGray;
            this.elementStyle1.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle1.BorderLeftWidth = 1;
            this.elementStyle1.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle1.BorderRightWidth = 1;
            this.elementStyle1.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.elementStyle1.BorderTopWidth = 1;
            this.elementStyle1.CornerDiameter = 4;
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Description = "elementStyle1";
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.PaddingBottom = 1;
            this.elementStyle1.PaddingLeft = 1;
            this.elementStyle1.PaddingRight = 1;
            this.elementStyle1.PaddingTop = 1;
            this.elementStyle1.TextColor = System.Drawing.Color.Black;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.barTitle);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(311, 26);
            this.panel5.TabIndex = 0;
            // 
            // barTitle
            // 
            this.barTitle.AccessibleDescription = "DotNetBar Bar (barTitle)";
            this.barTitle.AccessibleName = "DotNetBar Bar";
            this.barTitle.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.barTitle.AntiAlias = true;
            this.barTitle.Controls.Add(this.labelTitle);
            this.barTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.barTitle.DockSide = DevComponents.DotNetBar.eDockSide.Top;
            this.barTitle.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular,
                                                         System.Drawing.GraphicsUnit.Point, ((byte) (134)));
            this.barTitle.Location = new System.Drawing.Point(0, 0);
            this.barTitle.Margin = new System.Windows.Forms.Padding(0);
            this.barTitle.Name = "barTitle";
            this.barTitle.PaddingBottom = 0;
            this.barTitle.PaddingLeft = 0;
            this.barTitle.PaddingRight = 0;
            this.barTitle.PaddingTop = 0;
            this.barTitle.Size = new System.Drawing.Size(311, 25);
            this.barTitle.Stretch = true;
            this.barTitle.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.barTitle.TabIndex = 1;
            this.barTitle.TabStop = false;
            this.barTitle.Text = "bar1";
            // 
            // labelTitle
            // 
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.labelTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelTitle.Location = new System.Drawing.Point(123, 3);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(55, 23);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "目录结构";
            // 
            // expandableSplitterX1
            // 
            this.expandableSplitterX1.BackColor2 = System.Drawing.Color.FromArgb(((int) (((byte) (101)))),
                                                                                 ((int) (((byte) (147)))),
                                                                                 ((int) (((byte) (207)))));
            this.expandableSplitterX1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterX1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandableSplitterX1.ExpandFillColor = System.Drawing.Color.FromArgb(((int) (((byte) (101)))),
                                                                                      ((int) (((byte) (147)))),
                                                                                      ((int) (((byte) (207)))));
            this.expandableSplitterX1.ExpandFillColorSchemePart =
                DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterX1.ExpandLineColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))),
                                                                                      ((int) (((byte) (0)))),
                                                                                      ((int) (((byte) (0)))));
            this.expandableSplitterX1.ExpandLineColorSchemePart =
                DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterX1.GripDarkColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))),
                                                                                    ((int) (((byte) (0)))),
                                                                                    ((int) (((byte) (0)))));
            this.expandableSplitterX1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterX1.GripLightColor = System.Drawing.Color.FromArgb(((int) (((byte) (227)))),
                                                                                     ((int) (((byte) (239)))),
                                                                                     ((int) (((byte) (255)))));
            this.expandableSplitterX1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitterX1.HotBackColor = System.Drawing.Color.FromArgb(((int) (((byte) (252)))),
                                                                                   ((int) (((byte) (151)))),
                                                                                   ((int) (((byte) (61)))));
            this.expandableSplitterX1.HotBackColor2 = System.Drawing.Color.FromArgb(((int) (((byte) (255)))),
                                                                                    ((int) (((byte) (184)))),
                                                                                    ((int) (((byte) (94)))));
            this.expandableSplitterX1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitterX1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitterX1.HotExpandFillColor = System.Drawing.Color.FromArgb(((int) (((byte) (101)))),
                                                                                         ((int) (((byte) (147)))),
                                                                                         ((int) (((byte) (207)))));
            this.expandableSplitterX1.HotExpandFillColorSchemePart =
                DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterX1.HotExpandLineColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))),
                                                                                         ((int) (((byte) (0)))),
                                                                                         ((int) (((byte) (0)))));
            this.expandableSplitterX1.HotExpandLineColorSchemePart =
                DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterX1.HotGripDarkColor = System.Drawing.Color.FromArgb(((int) (((byte) (101)))),
                                                                                       ((int) (((byte) (147)))),
                                                                                       ((int) (((byte) (207)))));
            this.expandableSplitterX1.HotGripDarkColorSchemePart =
                DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterX1.HotGripLightColor = System.Drawing.Color.FromArgb(((int) (((byte) (227)))),
                                                                                        ((int) (((byte) (239)))),
                                                                                        ((int) (((byte) (255)))));
            this.expandableSplitterX1.HotGripLightColorSchemePart =
                DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitterX1.Location = new System.Drawing.Point(311, 43);
            this.expandableSplitterX1.Name = "expandableSplitterX1";
            this.expandableSplitterX1.Size = new System.Drawing.Size(6, 481);
            this.expandableSplitterX1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitterX1.TabIndex = 3;
            this.expandableSplitterX1.TabStop = false;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.richContent);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(317, 43);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(364, 481);
            this.panel8.TabIndex = 4;
            // 
            // richContent
            // 
            // 
            // 
            // 
            this.richContent.BackgroundStyle.Class = "RichTextBoxBorder";
            this.richContent.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.richContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richContent.Location = new System.Drawing.Point(0, 0);
            this.richContent.Name = "richContent";
            this.richContent.Size = new System.Drawing.Size(364, 481);
            this.richContent.TabIndex = 1;
            this.richContent.Text = "";
            // 
            // ProjectInfoSetForm
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(681, 524);
            this.Controls.Add(this.panel8);
            this.Controls.Add(this.expandableSplitterX1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.barMain);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular,
                                                System.Drawing.GraphicsUnit.Point, ((byte) (134)));
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "ProjectInfoSetForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ProjectInformationSetting";
            this.Load += new System.EventHandler(this.ProjectInfoSetFormLoad);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProjectInfoSetFormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProjectInfoSetFormKeyDown);
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.barMain)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.tree)).EndInit();
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.barTitle)).EndInit();
            this.barTitle.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region ~~~~~~~~~变量

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDeleteNode;
        private System.Windows.Forms.ToolStripMenuItem iAddSubMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iAddOtherMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iExitMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem iExpandTreeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iCollapseTreeMenuItem;
        private System.Windows.Forms.ImageList treeIcons;
        private Bar barMain;
        private System.Windows.Forms.ColumnHeader columnHeader;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private TextBoxX textBoxGuid;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private Bar barTitle;
        private LabelX labelTitle;
        private DevComponents.AdvTree.AdvTree tree;
        private DevComponents.AdvTree.NodeConnector nodeConnector;
        private ExpandableSplitter expandableSplitterX1;
        private System.Windows.Forms.Panel panel8;
        private RichTextBoxEx richContent;
        private DevComponents.DotNetBar.ElementStyle nodeStyleSel4;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.DotNetBar.ElementStyle nodeStyleSel7;
        private DevComponents.DotNetBar.ElementStyle nodeStyleSel5;
        private DevComponents.DotNetBar.ElementStyle nodeStyleSel8;
        private DevComponents.DotNetBar.ElementStyle nodeStyleSel9;
        private DevComponents.DotNetBar.ElementStyle nodeStyleSel1;
        private ButtonItem btnAddOther;
        private ButtonItem btnAddSub;
        private ButtonItem btnReName;
        private ButtonItem btnSaveOther;
        private ButtonItem btnCollapseTree;
        private ButtonItem btnExpandTree;
        private ButtonItem btnDelete;
        private ButtonItem btnChar;
        private ButtonItem btnSaveAll;
        private ButtonItem btnExit;
        #endregion
    }
}
