/*
 * Shows a tree of basic-info records and lets the user read and save the text of one record. On
 * load, InitializeFrm fetches every record once and finds the entry named '单位'. BuildTree then
 * queries that entry's direct children for the currently selected project file, and fills the
 * deeper levels recursively from the preloaded list. Each node carries its record in Tag and its
 * Guid in Name. Selecting a node copies the record's Content into the rich text box, and Save
 * writes the box text back into that record through the service. A record passed to the
 * constructor is selected once the tree is built, before the toolbar buttons are enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BELMETRO.BLL;
using BELMETRO.Model;
using BELMETRO.Common;
using DevComponents.DotNetBar;
using BELMETRO.UI.Properties;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 展示F2条文内容.
    /// </summary>
    public class ArticleInfoFrm : Form
    {
        /// <summary>
        /// Service used for every query and update on this form. Both constructors create it, so it
        /// is ready before the Load handler runs.
        /// </summary>
        private readonly BELMETRO.BLL.TX_ProjectBasicInfo _bISvr;
        /// <summary>
        /// ArticleInfoFrm构造函数.
        /// </summary>
        public ArticleInfoFrm()
        {
            _bISvr = new BELMETRO.BLL.TX_ProjectBasicInfo();
            InitializeComponent();
        }

        /// <summary>
        /// After load, the node for pbi is selected if it exists in the tree.
        /// </summary>
        public ArticleInfoFrm(BELMETRO.Model.TX_ProjectBasicInfo pbi,string position)
        {
            _bISvr = new BELMETRO.BLL.TX_ProjectBasicInfo();
            // pbi may be null, in which case InitializeFrm skips the selection step.
            _pbInfo = pbi;
            _position = position;
            InitializeComponent();
        }

        #region "变量"

        /// <summary>
        /// Record to select after load. It stays null when the parameterless constructor is used.
        /// </summary>
        private BELMETRO.Model.TX_ProjectBasicInfo _pbInfo;
        private string _position;
        /// <summary>
        /// Holds the '单位' record. It must be set before BuildTree runs with a null record, because
        /// the top-level query reads its Guid.
        /// </summary>
        private BELMETRO.Model.TX_ProjectBasicInfo _parentInfo = null;

        #endregion
        #region "自定义事件"

        public event ProjectEventHandler BuildMenu;
        public event BasicInfoEventHandler LocateBasicInfo;
        public event ProjectEventHandler UpdateAllBasicInfo;
        #endregion

        #region "控件"

        private System.ComponentModel.IContainer components;
        private Bar barTop;
        private ButtonItem bbtnDel;
        private ButtonItem bbtnNew;
        private ButtonItem bbtnSave;
        private ButtonItem bbtnEdit;
        private ButtonItem bbtnExpand;
        private ButtonItem bbtnCollapse;
        private ButtonItem bbtnSearch;
        private ButtonItem bbtnChar;
        private ButtonItem bbtnTable;
        private ButtonItem bbtnClose;
        private Panel panelLeft;
        private ExpandableSplitter splitterLeft;
        private Panel panelTreeTitle;
        private Bar barTreeTitle;
        private LabelX lblTitle;
        private TreeView tvTree;
        private Panel panelMain;
        private Panel panelText;
        private ExpandableSplitter splitterText;
        private Panel panelCell;
        private AxCELL50Lib.AxCell axCell;
        private DevComponents.DotNetBar.Controls.RichTextBoxEx rtbContent;

        #endregion

        #region "private method"

        /// <summary>
        /// initialize forms.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InitializeFrm(object sender, EventArgs e)
        {

            //1.绑定要建项的单位.
            WaitingForm.Show(this);
            // Loaded once with an empty filter. Every level below the top is searched in this
            // list, so records added after load appear only after the form loads again.
            List<BELMETRO.Model.TX_ProjectBasicInfo> allBasicInfo = _bISvr.GetModelList("");
            // The tree shows the entries under the one named '单位'; without it the tree stays empty.
            List<BELMETRO.Model.TX_ProjectBasicInfo> units = _bISvr.GetModelList("Name='单位'");
            // On this early return SetButtonVisiable is not called, so the buttons keep the state
            // set in InitializeComponent.
            if (units.Count == 0)
            {
                WaitingForm.Hide(this);
                return;
            }
            // If several records are named '单位', only the first one returned is used.
            _parentInfo = units[0];
            // A null node and a null record make BuildTree start at the top level and add nodes as
            // roots.
            BuildTree(null, null, allBasicInfo);
            if (_pbInfo != null)
            {
                // Searches node names, which hold Guids, at every depth.
                TreeNode[] seletedNode = tvTree.Nodes.Find(_pbInfo.Guid,true);
                // Nothing is selected if no node has that Guid, for example when the record
                // belongs to another project file or is the '单位' entry itself.
                if (seletedNode != null && seletedNode.Length > 0) tvTree.SelectedNode = seletedNode[0];
                WaitingForm.Hide(this);
            }

            // Runs after the preselection, so Delete, New and Edit reflect the preselected node.
            SetButtonVisiable();
            WaitingForm.Hide(this);
        }

        /// <summary>
        /// Adds the children of bi under parentNode and recurses depth-first, so each subtree is
        /// complete before its next sibling is added.
        /// </summary>
        private void BuildTree(TreeNode parentNode, BELMETRO.Model.TX_ProjectBasicInfo bi,List<BELMETRO.Model.TX_ProjectBasicInfo> pblist)
        {
            List<BELMETRO.Model.TX_ProjectBasicInfo> childNodes;
            // Only the top level is queried directly. Deeper levels are filtered from the list
            // loaded once in InitializeFrm, and kept to the currently selected project file.
            if (bi != null)
                childNodes = pblist.FindAll(delegate(BELMETRO.Model.TX_ProjectBasicInfo T) { return T.ParentId == bi.Guid && T.ProjectFileId == Global.SelectedProjectInfo.ProjectGuidId; });
            else
                childNodes = _bISvr.GetModelList("ParentId='" + EscapeSql(_parentInfo.Guid) + "' and ProjectFileId='" + EscapeSql(Global.SelectedProjectInfo.ProjectGuidId) + "'");

            // Sorting before insertion makes sibling order follow CreateOrderComparer rather than
            // the order the rows were returned.
            childNodes.Sort(new BELMETRO.Model.TX_ProjectBasicInfo.CreateOrderComparer());
            foreach (BELMETRO.Model.TX_ProjectBasicInfo node in childNodes)
            {
                // Name holds the Guid so that Nodes.Find(guid, true) can locate the node later.
                TreeNode tnew = new TreeNode() { Tag = node, Text = node.Name,Name=node.Guid };
                if (parentNode != null)
                    parentNode.Nodes.Add(tnew);
                else
                    tvTree.Nodes.Add(tnew);

                // Recursion goes as deep as the tree. A record whose ParentId leads back to one of
                // its own descendants would recurse without end.
                BuildTree(tnew, node, pblist);
            }
        }

        /// <summary>Stores the text shown for the selected entry.</summary>
        private void bbtnSave_Click(object sender, EventArgs e)
        {
            // With no selection, or a Tag of another type, info is null and nothing is saved.
            BELMETRO.Model.TX_ProjectBasicInfo info = tvTree.SelectedNode?.Tag as BELMETRO.Model.TX_ProjectBasicInfo;
            if (info == null)
                return;
            // Tag holds this same object, so reselecting the node shows the new text without a
            // reload. All other fields are written back as held in memory.
            info.Content = rtbContent.Text;
            _bISvr.Update(info);
        }

        private static string EscapeSql(object value)
        {
            // Doubles single quotes so a value cannot end the quoted filter literal early, e.g.
            // O'Neil becomes O''Neil. A null value becomes an empty string.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Runs once on load here. Root nodes have no Parent, so they cannot be deleted. New and
        /// edit need only a selection.
        /// </summary>
        private void SetButtonVisiable()
        {
            //1.单位不可被删除.
            bbtnDel.Enabled = tvTree.SelectedNode != null && tvTree.SelectedNode.Parent != null;
            bbtnNew.Enabled = !(tvTree.SelectedNode == null);
            bbtnEdit.Enabled = !(tvTree.SelectedNode == null);
        }

        #endregion

        /// <summary>
        /// 资源回收
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a top toolbar, a tree on the left behind a splitter, and a right panel with the
        /// ActiveX cell control above the text box. It then wires Load and the handlers. Controls
        /// are added fill-first, so the top bar and the left panel claim their edges before
        /// panelMain fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArticleInfoFrm));
            barTop = new Bar();
            bbtnDel = new ButtonItem();
            bbtnNew = new ButtonItem();
            bbtnSave = new ButtonItem();
            bbtnEdit = new ButtonItem();
            bbtnExpand = new ButtonItem();
            bbtnCollapse = new ButtonItem();
            bbtnSearch = new ButtonItem();
            bbtnChar = new ButtonItem();
            bbtnTable = new ButtonItem();
            bbtnClose = new ButtonItem();
            panelLeft = new Panel();
            tvTree = new TreeView();
            panelTreeTitle = new Panel();
            barTreeTitle = new Bar();
            lblTitle = new LabelX();
            splitterLeft = new ExpandableSplitter();
            panelMain = new Panel();
            panelText = new Panel();
            rtbContent = new DevComponents.DotNetBar.Controls.RichTextBoxEx();
            splitterText = new ExpandableSplitter();
            panelCell = new Panel();
            axCell = new AxCELL50Lib.AxCell();
            ((System.ComponentModel.ISupportInitialize)barTop).BeginInit();
            panelLeft.SuspendLayout();
            panelTreeTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)barTreeTitle).BeginInit();
            barTreeTitle.SuspendLayout();
            panelMain.SuspendLayout();
            panelText.SuspendLayout();
            panelCell.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)axCell).BeginInit();
            SuspendLayout();
            // barTop
            barTop.AntiAlias = true;
            barTop.Dock = DockStyle.Top;
            barTop.Font = new System.Drawing.Font("", 9f);
            barTop.Items.AddRange(new BaseItem[] { bbtnDel, bbtnNew, bbtnSave, bbtnEdit, bbtnExpand, bbtnCollapse, bbtnSearch, bbtnChar, bbtnTable, bbtnClose });
            barTop.Location = new System.Drawing.Point(0, 0);
            barTop.Name = "barTop";
            barTop.Size = new System.Drawing.Size(780, 43);
            barTop.Stretch = true;
            barTop.Style = eDotNetBarStyle.Metro;
            barTop.TabIndex = 3;
            barTop.TabStop = false;
            barTop.Text = "";
            // bbtnDel
            bbtnDel.Image = Resources.shell32_00297;
            bbtnDel.ImagePosition = eImagePosition.Top;
            bbtnDel.Name = "bbtnDel";
            bbtnDel.Tag = "";
            bbtnDel.Text = "删除";
            // bbtnNew
            bbtnNew.Image = Resources.shell32_00298;
            bbtnNew.ImagePosition = eImagePosition.Top;
            bbtnNew.Name = "bbtnNew";
            bbtnNew.Tag = "";
            bbtnNew.Text = "新建";
            // bbtnSave
            bbtnSave.Image = Resources.toolbar_common_7_hd;
            bbtnSave.ImagePosition = eImagePosition.Top;
            bbtnSave.Name = "bbtnSave";
            bbtnSave.Text = "保存";
            // bbtnEdit
            bbtnEdit.Image = Resources.shell32_00132;
            bbtnEdit.ImagePosition = eImagePosition.Top;
            bbtnEdit.Name = "bbtnEdit";
            bbtnEdit.Text = "编辑";
            // bbtnExpand
            bbtnExpand.BeginGroup = true;
            bbtnExpand.Image = Resources.Plus;
            bbtnExpand.ImagePosition = eImagePosition.Top;
            bbtnExpand.Name = "bbtnExpand";
            bbtnExpand.Text = "展开";
            // bbtnCollapse
            bbtnCollapse.Image = Resources.Minus1;
            bbtnCollapse.ImagePosition = eImagePosition.Top;
            bbtnCollapse.Name = "bbtnCollapse";
            bbtnCollapse.Text = "折叠";
            // bbtnSearch
            bbtnSearch.BeginGroup = true;
            bbtnSearch.Image = Resources.shell32_00166;
            bbtnSearch.ImagePosition = eImagePosition.Top;
            bbtnSearch.Name = "bbtnSearch";
            bbtnSearch.Text = "查找";
            // bbtnChar
            bbtnChar.BeginGroup = true;
            bbtnChar.Image = Resources._char;
            bbtnChar.ImagePosition = eImagePosition.Top;
            bbtnChar.Name = "bbtnChar";
            bbtnChar.Tag = "";
            bbtnChar.Text = "特殊字符";
            // bbtnTable
            bbtnTable.Image = Resources.Toolbar_hd3;
            bbtnTable.ImagePosition = eImagePosition.Top;
            bbtnTable.Name = "bbtnTable";
            bbtnTable.Text = "表格";
            // bbtnClose
            bbtnClose.BeginGroup = true;
            bbtnClose.Image = Resources.shell32_00028;
            bbtnClose.ImagePosition = eImagePosition.Top;
            bbtnClose.Name = "bbtnClose";
            bbtnClose.Tag = "";
            bbtnClose.Text = "关闭";
            // panelLeft
            panelLeft.Controls.Add(tvTree);
            panelLeft.Controls.Add(panelTreeTitle);
            panelLeft.Dock = DockStyle.Left;
            panelLeft.Location = new System.Drawing.Point(0, 43);
            panelLeft.Name = "panelLeft";
            panelLeft.Size = new System.Drawing.Size(333, 507);
            panelLeft.TabIndex = 4;
            // tvTree
            tvTree.BorderStyle = BorderStyle.None;
            tvTree.Dock = DockStyle.Fill;
            tvTree.Location = new System.Drawing.Point(0, 27);
            tvTree.Name = "tvTree";
            tvTree.Size = new System.Drawing.Size(333, 480);
            tvTree.TabIndex = 2;
            // panelTreeTitle
            panelTreeTitle.Controls.Add(barTreeTitle);
            panelTreeTitle.Dock = DockStyle.Top;
            panelTreeTitle.Location = new System.Drawing.Point(0, 0);
            panelTreeTitle.Name = "panelTreeTitle";
            panelTreeTitle.Size = new System.Drawing.Size(333, 27);
            panelTreeTitle.TabIndex = 0;
            // barTreeTitle
            barTreeTitle.AccessibleDescription = "";
            barTreeTitle.AccessibleName = "";
            barTreeTitle.AccessibleRole = AccessibleRole.ToolBar;
            barTreeTitle.AntiAlias = true;
            barTreeTitle.Controls.Add(lblTitle);
            barTreeTitle.Dock = DockStyle.Fill;
            barTreeTitle.DockSide = eDockSide.Top;
            barTreeTitle.Font = new System.Drawing.Font("", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            barTreeTitle.Location = new System.Drawing.Point(0, 0);
            barTreeTitle.Margin = new Padding(0);
            barTreeTitle.Name = "barTreeTitle";
            barTreeTitle.PaddingBottom = 0;
            barTreeTitle.PaddingLeft = 0;
            barTreeTitle.PaddingRight = 0;
            barTreeTitle.PaddingTop = 0;
            barTreeTitle.Size = new System.Drawing.Size(333, 25);
            barTreeTitle.Stretch = true;
            barTreeTitle.Style = eDotNetBarStyle.Office2007;
            barTreeTitle.TabIndex = 1;
            barTreeTitle.TabStop = false;
            barTreeTitle.Text = "";
            // lblTitle
            lblTitle.BackColor = System.Drawing.Color.Transparent;
            lblTitle.BackgroundStyle.CornerType = eCornerType.Square;
            lblTitle.Location = new System.Drawing.Point(82, 2);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new System.Drawing.Size(55, 23);
            lblTitle.TabIndex = 0;
            lblTitle.Text = "";
            // splitterLeft
            splitterLeft.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
            splitterLeft.BackColor2SchemePart = eColorSchemePart.PanelBorder;
            splitterLeft.BackColorSchemePart = eColorSchemePart.PanelBackground;
            splitterLeft.ExpandableControl = panelLeft;
            splitterLeft.ExpandActionDoubleClick = true;
            splitterLeft.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            splitterLeft.ExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            splitterLeft.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            splitterLeft.ExpandLineColorSchemePart = eColorSchemePart.ItemText;
            splitterLeft.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            splitterLeft.GripDarkColorSchemePart = eColorSchemePart.ItemText;
            splitterLeft.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            splitterLeft.GripLightColorSchemePart = eColorSchemePart.BarBackground;
            splitterLeft.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
            splitterLeft.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
            splitterLeft.HotBackColor2SchemePart = eColorSchemePart.ItemPressedBackground2;
            splitterLeft.HotBackColorSchemePart = eColorSchemePart.ItemPressedBackground;
            splitterLeft.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            splitterLeft.HotExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            splitterLeft.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            splitterLeft.HotExpandLineColorSchemePart = eColorSchemePart.ItemText;
            splitterLeft.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
            splitterLeft.HotGripDarkColorSchemePart = eColorSchemePart.PanelBorder;
            splitterLeft.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            splitterLeft.HotGripLightColorSchemePart = eColorSchemePart.BarBackground;
            splitterLeft.Location = new System.Drawing.Point(333, 43);
            splitterLeft.Name = "splitterLeft";
            splitterLeft.Size = new System.Drawing.Size(6, 507);
            splitterLeft.Style = eSplitterStyle.Office2007;
            splitterLeft.TabIndex = 5;
            splitterLeft.TabStop = false;
            // panelMain
            panelMain.Controls.Add(panelText);
            panelMain.Controls.Add(splitterText);
            panelMain.Controls.Add(panelCell);
            panelMain.Dock = DockStyle.Fill;
            panelMain.Location = new System.Drawing.Point(339, 43);
            panelMain.Name = "panelMain";
            panelMain.Size = new System.Drawing.Size(441, 507);
            panelMain.TabIndex = 6;
            // panelText
            panelText.Controls.Add(rtbContent);
            panelText.Dock = DockStyle.Fill;
            panelText.Location = new System.Drawing.Point(0, 354);
            panelText.Name = "panelText";
            panelText.Size = new System.Drawing.Size(441, 153);
            panelText.TabIndex = 2;
            // rtbContent
            rtbContent.BackgroundStyle.Class = "";
            rtbContent.BackgroundStyle.CornerType = eCornerType.Square;
            rtbContent.Dock = DockStyle.Fill;
            rtbContent.Location = new System.Drawing.Point(0, 0);
            rtbContent.Name = "rtbContent";
            rtbContent.Size = new System.Drawing.Size(441, 153);
            rtbContent.TabIndex = 2;
            // splitterText
            splitterText.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
            splitterText.BackColor2SchemePart = eColorSchemePart.PanelBorder;
            splitterText.BackColorSchemePart = eColorSchemePart.PanelBackground;
            splitterText.Dock = DockStyle.Top;
            splitterText.ExpandableControl = panelText;
            splitterText.ExpandActionDoubleClick = true;
            splitterText.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            splitterText.ExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            splitterText.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            splitterText.ExpandLineColorSchemePart = eColorSchemePart.ItemText;
            splitterText.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            splitterText.GripDarkColorSchemePart = eColorSchemePart.ItemText;
            splitterText.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            splitterText.GripLightColorSchemePart = eColorSchemePart.BarBackground;
            splitterText.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
            splitterText.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
            splitterText.HotBackColor2SchemePart = eColorSchemePart.ItemPressedBackground2;
            splitterText.HotBackColorSchemePart = eColorSchemePart.ItemPressedBackground;
            splitterText.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            splitterText.HotExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            splitterText.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            splitterText.HotExpandLineColorSchemePart = eColorSchemePart.ItemText;
            splitterText.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
            splitterText.HotGripDarkColorSchemePart = eColorSchemePart.PanelBorder;
            splitterText.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            splitterText.HotGripLightColorSchemePart = eColorSchemePart.BarBackground;
            splitterText.Location = new System.Drawing.Point(0, 348);
            splitterText.Name = "splitterText";
            splitterText.Size = new System.Drawing.Size(441, 6);
            splitterText.Style = eSplitterStyle.Office2007;
            splitterText.TabIndex = 1;
            splitterText.TabStop = false;
            // panelCell
            panelCell.Controls.Add(axCell);
            panelCell.Dock = DockStyle.Top;
            panelCell.Location = new System.Drawing.Point(0, 0);
            panelCell.Name = "panelCell";
            panelCell.Size = new System.Drawing.Size(441, 348);
            panelCell.TabIndex = 0;
            // axCell
            axCell.Dock = DockStyle.Fill;
            axCell.Enabled = true;
            axCell.Location = new System.Drawing.Point(0, 0);
            axCell.Name = "axCell";
            axCell.OcxState = (AxHost.State)resources.GetObject("axCell.OcxState");
            axCell.Size = new System.Drawing.Size(441, 348);
            axCell.TabIndex = 0;
            // ArticleInfoFrm
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(780, 550);
            Controls.Add(panelMain);
            Controls.Add(splitterLeft);
            Controls.Add(panelLeft);
            Controls.Add(barTop);
            Font = new System.Drawing.Font("", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "ArticleInfoFrm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "";
            WindowState = FormWindowState.Maximized;
            Load += new EventHandler(InitializeFrm);
            bbtnClose.Click += (s, e) => Close();
            bbtnExpand.Click += (s, e) => tvTree.ExpandAll();
            bbtnCollapse.Click += (s, e) => tvTree.CollapseAll();
            bbtnSave.Click += bbtnSave_Click;
            tvTree.AfterSelect += (s, e) => rtbContent.Text = (e.Node.Tag as BELMETRO.Model.TX_ProjectBasicInfo)?.Content;
            ((System.ComponentModel.ISupportInitialize)barTop).EndInit();
            panelLeft.ResumeLayout(false);
            panelTreeTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)barTreeTitle).EndInit();
            barTreeTitle.ResumeLayout(false);
            panelMain.ResumeLayout(false);
            panelText.ResumeLayout(false);
            panelCell.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)axCell).EndInit();
            ResumeLayout(false);
        }
    }
}
