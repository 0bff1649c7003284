/*
 * Loads project basic-info rows into an AdvTree and lets the user rename, add, delete and edit
 * entries, with every change saved through pbiBll. ACTree_Load reads the basicInfoType=0 row into
 * xzgkModel, and toTreeView then builds the current project's entries beneath it, with each node's
 * Tag holding its row. Selection handlers copy the selected row's Content into rtb_Content.
 * pane_BeforeNodeSelect writes the editor text back to the row being left before the selection
 * moves. New nodes start untagged in AddNode and become rows in Menu_AfterCellEditComplete. The
 * form reports back through UpdateSysInfo on save, UpdateAllBasicInfo on refresh and
 * ReBuildContent on close.
 */
namespace BELMETRO.UI.Project
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using BELMETRO.Common;
    using BELMETRO.Model;
    using BELMETRO.UI;
    using BELMETRO.UI.Event;
    using BELMETRO.UI.Properties;
    using DevComponents.AdvTree;
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;

    /// <summary>
    /// This form edits the project's general-information tree. Each tree node carries its
    /// TX_ProjectBasicInfo row in Tag, and rtb_Content edits the selected row's Content.
    /// </summary>
    public class CommonInfoFrm : Form
    {
        /// <summary>
        /// Backing delegate for the BuildMenu event; the add and remove accessors below combine
        /// handlers into it.
        /// </summary>
        private ProjectEventHandler BuildMenuEvent;
        private ButtonItem collapseButton;
        private ButtonItem comToolStripMenuItem;
        private IContainer components;
        private Bar ctBar;
        private ButtonItem DbItemAdd;
        private ButtonItem DbItemAddChild;
        private ButtonItem DbItemDelete;
        private ButtonItem DbItemOk;
        private ElementStyle elementStyle2;
        private ElementStyle elementStyle3;
        private ElementStyle elementStyle4;
        private ButtonItem exitButton;
        private ButtonItem expandButton;
        private ElementStyle fileNodeStyle;
        private ElementStyle folderNodeStyle;
        private Bar infoBar;
        private ButtonItem ItemRenameNode;
        private Panel left;
        /// <summary>
        /// Backing delegate for the LocateBasicInfo event accessors.
        /// </summary>
        private BasicInfoEventHandler LocateBasicInfoEventHandler;
        private LabelX lx_info;
        private AdvTree Menu;
        private NodeConnector nodeConnector1;
        private ButtonItem nodeRef;
        private Panel pane;
        /// <summary>
        /// One data-access object serves every query, insert, update and delete this form makes.
        /// </summary>
        private readonly BELMETRO.BLL.TX_ProjectBasicInfo pbiBll = new BELMETRO.BLL.TX_ProjectBasicInfo();
        private Panel RightPanle;
        private RichTextBoxEx rtb_Content;
        private ExpandableSplitter splitter1;
        /// <summary>
        /// Null when the parameterless constructor is used, since only the other two constructors
        /// assign it.
        /// </summary>
        private string tvPosition;
        /// <summary>
        /// Starts as the entry to preselect on load. NodeClick then replaces it with the clicked
        /// node's row, or with null for an untagged node.
        /// </summary>
        private TX_ProjectBasicInfo xmgkModel;
        private TX_ProjectFile xmszModel;
        /// <summary>
        /// Holds the basicInfoType=0 row loaded in ACTree_Load. The tree's top-level entries are
        /// its children, so it must be set before toTreeView is called with a null parent.
        /// </summary>
        private TX_ProjectBasicInfo xzgkModel;

        /// <summary>
        /// Raised from FormClosing with the FormClosingEventArgs as its arguments.
        /// </summary>
        public event EventHandler ReBuildContent;

        /// <summary>
        /// Raised by the refresh button after the user confirms.
        /// </summary>
        public event ProjectEventHandler UpdateAllBasicInfo;

        /// <summary>
        /// Whether this has a subscriber decides which of the two modes the save button uses.
        /// </summary>
        public event UpdateBasicInfoEventHandler UpdateSysInfo;

        /// <summary>
        /// The accessors forward subscriptions to BuildMenuEvent.
        /// </summary>
        public event ProjectEventHandler BuildMenu
        {
            add
            {
                this.BuildMenuEvent += value;
            }
            remove
            {
                this.BuildMenuEvent -= value;
            }
        }

        public event BasicInfoEventHandler LocateBasicInfo
        {
            add
            {
                this.LocateBasicInfoEventHandler += value;
            }
            remove
            {
                this.LocateBasicInfoEventHandler -= value;
            }
        }

        /// <summary>
        /// With this constructor xmgkModel and tvPosition stay null, so ACTree_Load selects no
        /// node.
        /// </summary>
        public CommonInfoFrm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// pbi selects and expands its node on load. position is passed back unchanged in
        /// UpdateBasicInfoEventArgs.
        /// </summary>
        public CommonInfoFrm(TX_ProjectBasicInfo pbi, string position)
        {
            this.xmgkModel = pbi;
            this.tvPosition = position;
            this.InitializeComponent();
        }

        /// <summary>
        /// xmgkModel stays null here, so ACTree_Load selects no node. tvPosition is still passed
        /// back on save.
        /// </summary>
        public CommonInfoFrm(TX_ProjectFile pf, string position)
        {
            this.xmszModel = pf;
            this.tvPosition = position;
            this.InitializeComponent();
        }

        /// <summary>
        /// Wired to the form's Load event. xzgkModel is fetched before the tree is built because
        /// the top-level query in toTreeView reads its Guid.
        /// </summary>
        private void ACTree_Load(object sender, EventArgs e)
        {
            WaitingForm.Show(this);
            // "1=1" loads every row. The per-project filter is applied later in toTreeView.
            List<TX_ProjectBasicInfo> pblist = this.pbiBll.GetModelList("1=1");
            // This throws if no row has basicInfoType=0. Every top-level query depends on this
            // row.
            this.xzgkModel = this.pbiBll.GetModelList("basicInfoType=0")[0];
            // A null parent and null entry make toTreeView read the top level from the database;
            // every deeper level comes from pblist.
            this.toTreeView(null, null, pblist);
            if (this.xmgkModel != null)
            {
                // The search covers all levels, because the preselected entry may be nested.
                Node[] nodeArray = this.Menu.Nodes.Find(this.xmgkModel.Guid, true);
                if (nodeArray != null && nodeArray.Length > 0)
                {
                    this.Menu.SelectedNode = nodeArray[0];
                    this.Menu.SelectedNode.Expand();
                }
            }
            // Called after the preselection, so the buttons are enabled when a node was found and
            // selected.
            this.setButtonEable();
            WaitingForm.Hide(this);
        }

        /// <summary>
        /// Builds the tree depth first: each entry's node is attached, then a recursive call adds
        /// that entry's children beneath it. For example, take top-level entries A and B and a row
        /// A1 whose ParentId is A's Guid and whose ProjectFileId is the current project. The tree
        /// becomes A with child A1, then B.
        /// </summary>
        private void toTreeView(Node parentNode, TX_ProjectBasicInfo basicInfo, List<TX_ProjectBasicInfo> pblist)
        {
            List<TX_ProjectBasicInfo> list;
            if (basicInfo != null)
            {
                // Only children that belong to the current project are kept.
                list = pblist.FindAll(T => (T.ParentId == basicInfo.Guid) && (T.ProjectFileId == Settings.Default.ProjectGuidId));
            }
            else
            {
                // The top level is read from the database as children of the basicInfoType=0 row.
                // Deeper levels are filtered from pblist in memory. Single quotes are doubled so
                // the values stay inside the SQL string literals.
                list = this.pbiBll.GetModelList("ParentId='" + this.xzgkModel.Guid.Replace("'", "''") + "' and ProjectFileId='" + Settings.Default.ProjectGuidId.Replace("'", "''") + "'");
            }
            // Siblings are sorted with the model's comparer before they are added, so the tree
            // order follows it.
            list.Sort(new TX_ProjectBasicInfo.CreateOrderComparer());
            foreach (TX_ProjectBasicInfo info in list)
            {
                // Name holds the Guid so Nodes.Find can locate the node on load. Tag holds the
                // model that every handler reads and writes.
                Node node = new Node {
                    Tag = info,
                    Text = info.Name,
                    Name = info.Guid
                };
                Node node2 = node;
                // An extra cell with zero padding and no word wrap is added to the node's Cells,
                // in addition to the node's text.
                Cell cell = new Cell();
                DevComponents.DotNetBar.ElementStyle style = new DevComponents.DotNetBar.ElementStyle {
                    PaddingLeft = 0,
                    PaddingRight = 0,
                    PaddingBottom = 0,
                    PaddingTop = 0,
                    WordWrap = false
                };
                cell.StyleNormal = style;
                Cell item = cell;
                node2.Cells.Add(item);
                if (parentNode != null)
                {
                    parentNode.Nodes.Add(node2);
                }
                else
                {
                    this.Menu.Nodes.Add(node2);
                }
                // The recursion runs after the node is attached, so the children land under it in
                // their sorted order.
                this.toTreeView(node2, info, pblist);
            }
        }

        /// <summary>
        /// Adding a sibling, adding a child and deleting all need a selected node.
        /// </summary>
        private void setButtonEable()
        {
            this.DbItemAdd.Enabled = this.Menu.SelectedNode != null;
            this.DbItemAddChild.Enabled = this.Menu.SelectedNode != null;
            this.DbItemDelete.Enabled = this.Menu.SelectedNode != null;
        }

        /// <summary>
        /// Rebuilds the editor line by line from Content split on CRLF, dropping empty pieces. So
        /// "a\r\n\r\nb" becomes "a\r\nb\r\n", and blank lines are lost.
        /// </summary>
        private void ACTree_SeleceNode(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode node = e.Node;
            this.xmgkModel = node.Tag as TX_ProjectBasicInfo;
            if (this.xmgkModel != null)
            {
                string[] strArray = this.xmgkModel.Content.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                this.rtb_Content.Clear();
                foreach (string str in strArray)
                {
                    this.rtb_Content.AppendText(str);
                    this.rtb_Content.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Wired to Menu.NodeClick. Unlike the CRLF handler above, it puts Content into the editor
        /// unchanged.
        /// </summary>
        private void AdvT_BasicInfo_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            Node item = e.Node;
            this.xmgkModel = item.Tag as TX_ProjectBasicInfo;
            if (this.xmgkModel != null)
            {
                string[] strArray = this.xmgkModel.Content.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                this.rtb_Content.Clear();
                this.rtb_Content.Clear();
                this.rtb_Content.Text = this.xmgkModel.Content;
            }
            // Runs on every click, including clicks on untagged nodes, so the buttons track
            // whether anything is selected.
            this.setButtonEable();
        }

        /// <summary>
        /// This also runs for selections made in code, such as on load or in AddNode. For an
        /// untagged node the editor keeps its previous text.
        /// </summary>
        private void AdvT_BasicInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.Menu.SelectedNode != null)
            {
                TX_ProjectBasicInfo tag = this.Menu.SelectedNode.Tag as TX_ProjectBasicInfo;
                if (tag != null)
                {
                    this.rtb_Content.Text = tag.Content;
                    this.rtb_Content.TabIndex = 0;
                }
            }
        }

        /// <summary>
        /// Wired to the exit button. Closing raises ReBuildContent through
        /// CommonInfoFrm_FormClosing.
        /// </summary>
        private void buttonItem11_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// This has two modes. With an UpdateSysInfo subscriber, the selected entry and tvPosition
        /// are handed back and the dialog result is OK. Without one, the editor text is written to
        /// the selected entry and saved.
        /// </summary>
        private void buttonItem8_Click(object sender, EventArgs e)
        {
            if (this.UpdateSysInfo != null)
            {
                if (this.Menu.SelectedNode != null)
                {
                    TX_ProjectBasicInfo tag = this.Menu.SelectedNode.Tag as TX_ProjectBasicInfo;
                    if (tag != null)
                    {
                        string[] lineArray = tag.Content.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        if (lineArray.Length > 0)
                        {
                            string str = lineArray[0];
                        }
                        // The subscriber receives the model object held in Tag. This branch does
                        // not copy the editor text into it, so its Content is whatever
                        // pane_BeforeNodeSelect last stored or the load provided.
                        UpdateBasicInfoEventArgs args = new UpdateBasicInfoEventArgs(tag, this.tvPosition);
                        this.UpdateSysInfo(this, args);
                    }
                }
                // Setting DialogResult closes the form when it was shown modally. This happens
                // even when no node is selected.
                base.DialogResult = DialogResult.OK;
            }
            else
            {
                if (this.Menu.SelectedNode != null)
                {
                    TX_ProjectBasicInfo tag = this.Menu.SelectedNode.Tag as TX_ProjectBasicInfo;
                    if (tag != null)
                    {
                        // The text is copied into the Tag model before Update, so the stored row
                        // and the model held by the node agree.
                        tag.Content = this.rtb_Content.Text;
                        this.pbiBll.Update(tag);
                    }
                }
                // The message appears even when nothing was selected, or when the node was
                // untagged and nothing was written.
                TBMessage.Show("保存成功!");
            }
        }

        /// <summary>
        /// Runs before the selection moves, so rtb_Content still holds the text of the node being
        /// left. That text is saved to its row here, before AdvT_BasicInfo_SelectedIndexChanged
        /// loads the new node. A failed save is only shown as a warning, and the selection is not
        /// cancelled.
        /// </summary>
        private void pane_BeforeNodeSelect(object sender, AdvTreeNodeCancelEventArgs e)
        {
            try
            {
                // Skips clicks on the node that is already selected. It also skips the first
                // selection, when there is no previous node to save.
                if ((this.Menu.SelectedNode != e.Node) && (this.Menu.SelectedNode != null))
                {
                    TX_ProjectBasicInfo tag = this.Menu.SelectedNode.Tag as TX_ProjectBasicInfo;
                    if (tag != null)
                    {
                        // The row is written on every selection change, whether or not the text
                        // was edited.
                        tag.Content = this.rtb_Content.Text;
                        this.pbiBll.Update(tag);
                    }
                }
            }
            catch (Exception exception)
            {
                TBMessage.Waring(exception.Message);
            }
        }

        /// <summary>
        /// Wired to the expand button; only the selected node is expanded.
        /// </summary>
        private void buttonItem3_Click(object sender, EventArgs e)
        {
            if (this.Menu.SelectedNode != null)
            {
                this.Menu.SelectedNode.Expand();
            }
        }

        /// <summary>
        /// Wired to the collapse button; only the selected node is collapsed.
        /// </summary>
        private void buttonItem10_Click(object sender, EventArgs e)
        {
            if (this.Menu.SelectedNode != null)
            {
                this.Menu.SelectedNode.Collapse();
            }
        }

        /// <summary>
        /// ReBuildContent is raised on every close, whichever button or path closed the form.
        /// </summary>
        private void CommonInfoFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.ReBuildContent != null)
            {
                this.ReBuildContent(this, e);
            }
        }

        /// <summary>
        /// The new node becomes a sibling of the selection. Top-level selections add to Menu.Nodes.
        /// </summary>
        private void DbItemAdd_Click(object sender, EventArgs e)
        {
            if (this.Menu.SelectedNode != null && this.Menu.SelectedNode.Parent != null)
            {
                this.AddNode(this.Menu.SelectedNode.Parent.Nodes);
            }
            // After the first branch runs, SelectedNode is the new node, which has a parent. So
            // this branch cannot also run for the same click.
            if (this.Menu.SelectedNode != null && this.Menu.SelectedNode.Parent == null)
            {
                this.AddNode(this.Menu.Nodes);
            }
        }

        /// <summary>
        /// The new node's row is stored only if the selected node is tagged, because
        /// Menu_AfterCellEditComplete needs the parent's Guid.
        /// </summary>
        private void DbItemAddChild_Click(object sender, EventArgs e)
        {
            if (this.Menu.SelectedNode != null)
            {
                this.AddNode(this.Menu.SelectedNode.Nodes);
            }
        }

        /// <summary>
        /// The new node has no Tag, so nothing is stored until its edit completes in
        /// Menu_AfterCellEditComplete.
        /// </summary>
        private void AddNode(NodeCollection nodes)
        {
            Node node = new Node {
                Text = "新节点"
            };
            // The node is added before it is selected. Selecting it fires pane_BeforeNodeSelect,
            // which saves the previous node's editor text to its row.
            nodes.Add(node);
            this.Menu.SelectedNode = node;
            // Clearing after the selection change makes the new entry start blank instead of
            // showing the previous node's text.
            this.rtb_Content.Clear();
            // Opens the inline editor; finishing the edit raises AfterCellEditComplete, which
            // stores the row.
            this.Menu.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// The node's Tag tells the two cases apart. A tagged node was loaded or saved before, so
        /// only its name is updated. An untagged node comes from AddNode and is inserted here as a
        /// new row.
        /// </summary>
        private void Menu_AfterCellEditComplete(object sender, CellEditEventArgs e)
        {
            // The handler works on SelectedNode rather than the edited cell. It relies on the
            // edited node being the selected one, as AddNode and DbItemRename_Click arrange.
            Node node = this.Menu.SelectedNode;
            TX_ProjectBasicInfo info = new TX_ProjectBasicInfo();
            if (node.Tag != null)
            {
                TX_ProjectBasicInfo tag = node.Tag as TX_ProjectBasicInfo;
                if (tag != null)
                {
                    tag.Name = this.Menu.SelectedNode.Text;
                    this.pbiBll.Update(tag);
                    this.Menu.SelectedNode.EndEdit(false);
                }
                // Every tagged node returns here, so a rename never creates a second row.
                return;
            }
            if (node.Parent != null)
            {
                if (node.Parent.Tag != null)
                {
                    TX_ProjectBasicInfo parentInfo = node.Parent.Tag as TX_ProjectBasicInfo;
                    info.Name = node.Text;
                    // Formatting and parsing back keeps whole seconds only and drops the
                    // sub-second part.
                    info.CreateDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    // Setting the current project here lets toTreeView's ProjectFileId filter keep
                    // the entry on the next load.
                    info.ProjectFileId = Settings.Default.ProjectGuidId;
                    if (parentInfo != null)
                    {
                        info.ParentId = parentInfo.Guid;
                        // The 2 passed here matches the BasicInfoType of 2 given to every entry
                        // inserted below.
                        int maxOrder = this.pbiBll.GetMaxOrder(parentInfo.Guid, 2);
                        // The new entry goes after its siblings: if GetMaxOrder returns 4, OrderId
                        // becomes 5.
                        info.OrderId = maxOrder + 1;
                    }
                }
                // A child of a parent not stored yet is not stored either: it would have no
                // parent row to show under. It is stored on an edit after its parent's.
                else
                    return;
            }
            else
            {
                info.Name = node.Text;
                info.CreateDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                info.ProjectFileId = Settings.Default.ProjectGuidId;
                List<TX_ProjectBasicInfo> rootList = this.pbiBll.GetModelList("basicInfoType=0");
                // Top-level entries are parented to the basicInfoType=0 row. toTreeView reads the
                // top level from the same row, so these entries reappear at the top level on the
                // next load.
                info.ParentId = rootList[0].Guid;
                int maxOrder = this.pbiBll.GetMaxOrder(rootList[0].Guid, 2);
                info.OrderId = maxOrder + 1;
            }
            info.IsDeleted = false;
            // True only for nodes at the top of the tree.
            info.IsRoot = node.Parent == null;
            info.ModifyDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            info.Name = node.Text;
            info.BasicInfoType = 2;
            // New entries start with empty Content. The editor text is stored into them when the
            // user leaves the node or saves.
            info.Content = "";
            // Guid.NewGuid in the "D" format gives 32 hex digits in hyphen-separated groups of
            // 8-4-4-4-12.
            info.Guid = Guid.NewGuid().ToString("D");
            // Tag is set only when Add succeeds. Otherwise the node stays untagged, and its next
            // edit completion tries the insert again.
            if (this.pbiBll.Add(info))
            {
                node.Tag = info;
            }
            // Sets the tree's CellEdit to false whether or not the insert succeeded.
            this.Menu.CellEdit = false;
        }

        /// <summary>
        /// The model is read before the node is removed, while SelectedNode still points at it.
        /// Untagged nodes that were never saved are only removed from the tree.
        /// </summary>
        private void DbItemDelete_Click(object sender, EventArgs e)
        {
            if (this.Menu.SelectedNode == null)
            {
                return;
            }
            if (!TBMessage.Confirmtion("你确定要删除吗?"))
            {
                return;
            }
            // The parent is read first, so the node can be removed from the collection that holds
            // it.
            Node node = this.Menu.SelectedNode.Parent;
            TX_ProjectBasicInfo tag = this.Menu.SelectedNode.Tag as TX_ProjectBasicInfo;
            if (node != null)
            {
                node.Nodes.Remove(this.Menu.SelectedNode);
                if (tag != null)
                {
                    this.pbiBll.Delete(tag.Guid);
                    // Rows whose parent is the deleted entry are removed too.
                    this.pbiBll.DeleteListByParent(tag.Guid);
                }
            }
            else
            {
                if (tag != null)
                {
                    this.pbiBll.Delete(tag.Guid);
                    this.pbiBll.DeleteListByParent(tag.Guid);
                }
                // For a top-level node the rows are deleted before the node leaves Menu.Nodes. In
                // both branches the tree is updated in place, without a reload.
                this.Menu.Nodes.Remove(this.Menu.SelectedNode);
            }
        }

        private void DbItemRename_Click(object sender, EventArgs e)
        {
            if (this.Menu.SelectedNode != null)
            {
                // Opens inline editing on the selected node. The tagged branch of
                // Menu_AfterCellEditComplete then updates only Name.
                this.Menu.SelectedNode.BeginEdit();
            }
        }

        /// <summary>
        /// This acts only when the focused control is a RichTextBox. The character is inserted at
        /// the caret, and the text is reassigned as a whole.
        /// </summary>
        private void comToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog is modal, so ActiveControl below is read after it has closed.
            InsertSpecialCharForm form = new InsertSpecialCharForm();
            form.ShowDialog();
            if (form.DialogResult == DialogResult.OK)
            {
                string specialChar = form.SpecialChar;
                if (!string.IsNullOrEmpty(specialChar))
                {
                    Control activeControl = this.ActiveControl;
                    if (activeControl is RichTextBox)
                    {
                        RichTextBox box = activeControl as RichTextBox;
                        int selectionStart = box.SelectionStart;
                        // The character goes at the caret, and any selected text stays. With
                        // "abcdef" and the caret at 3, inserting "X" gives "abcXdef". Because the
                        // whole Text of the RichTextBox is assigned, existing character formatting
                        // is not kept.
                        box.Text = box.Text.Insert(selectionStart, specialChar);
                    }
                }
            }
        }

        /// <summary>
        /// When there is no UpdateAllBasicInfo subscriber, the confirmation is the only effect. The
        /// waiting form stays up while the handler runs synchronously.
        /// </summary>
        private void nodeRef_Click(object sender, EventArgs e)
        {
            if (!TBMessage.Confirmtion("确定要刷新吗?"))
            {
                return;
            }
            if (this.UpdateAllBasicInfo != null)
            {
                WaitingForm.Show(this);
                this.UpdateAllBasicInfo(this, e);
                WaitingForm.Hide(this);
                TBMessage.Show("刷新完成!");
            }
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            #region 控件实例化
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CommonInfoFrm));
            this.ctBar = new Bar();
            this.DbItemAdd = new ButtonItem();
            this.DbItemAddChild = new ButtonItem();
            this.ItemRenameNode = new ButtonItem();
            this.DbItemDelete = new ButtonItem();
            this.expandButton = new ButtonItem();
            this.collapseButton = new ButtonItem();
            this.nodeRef = new ButtonItem();
            this.comToolStripMenuItem = new ButtonItem();
            this.DbItemOk = new ButtonItem();
            this.exitButton = new ButtonItem();
            this.left = new Panel();
            this.Menu = new AdvTree();
            this.fileNodeStyle = new ElementStyle();
            this.nodeConnector1 = new NodeConnector();
            this.folderNodeStyle = new ElementStyle();
            this.elementStyle2 = new ElementStyle();
            this.elementStyle3 = new ElementStyle();
            this.elementStyle4 = new ElementStyle();
            this.pane = new Panel();
            this.infoBar = new Bar();
            this.lx_info = new LabelX();
            this.splitter1 = new ExpandableSplitter();
            this.RightPanle = new Panel();
            this.rtb_Content = new RichTextBoxEx();
            ((ISupportInitialize)this.ctBar).BeginInit();
            this.left.SuspendLayout();
            ((ISupportInitialize)this.Menu).BeginInit();
            this.pane.SuspendLayout();
            ((ISupportInitialize)this.infoBar).BeginInit();
            this.infoBar.SuspendLayout();
            this.RightPanle.SuspendLayout();
            this.SuspendLayout();
            #endregion

            #region  控件属性设置
            // 
            // ctBar
            // 
            this.ctBar.AntiAlias = true;
            this.ctBar.Dock = DockStyle.Top;
            this.ctBar.Font = new Font("微软雅黑", 9f);
            this.ctBar.Items.AddRange(new BaseItem[] { this.DbItemAdd, this.DbItemAddChild, this.ItemRenameNode, this.DbItemDelete, this.expandButton, this.collapseButton, this.nodeRef, this.comToolStripMenuItem, this.DbItemOk, this.exitButton });
            this.ctBar.Location = new Point(0, 0);
            this.ctBar.Name = "ctBar";
            this.ctBar.Size = new Size(0x2e9, 0x2b);
            this.ctBar.Stretch = true;
            this.ctBar.Style = eDotNetBarStyle.StyleManagerControlled;
            this.ctBar.TabIndex = 2;
            this.ctBar.TabStop = false;
            this.ctBar.Text = "bar1";
            // 
            // DbItemAdd
            // 
            this.DbItemAdd.Image = global::BELMETRO.UI.Properties.Resources.shell32_00297;
            this.DbItemAdd.ImagePosition = eImagePosition.Top;
            this.DbItemAdd.Name = "DbItemAdd";
            this.DbItemAdd.Tag = "兄弟节点";
            this.DbItemAdd.Text = "新增节点";
            this.DbItemAdd.Click += new EventHandler(this.DbItemAdd_Click);
            // 
            // DbItemAddChild
            // 
            this.DbItemAddChild.Image = global::BELMETRO.UI.Properties.Resources.shell32_00298;
            this.DbItemAddChild.ImagePosition = eImagePosition.Top;
            this.DbItemAddChild.Name = "DbItemAddChild";
            this.DbItemAddChild.Tag = "子节点";
            this.DbItemAddChild.Text = "新增子节点";
            this.DbItemAddChild.Click += new EventHandler(this.DbItemAddChild_Click);
            // 
            // ItemRenameNode
            // 
            this.ItemRenameNode.Image = global::BELMETRO.UI.Properties.Resources.toolbar_common_7_hd;
            this.ItemRenameNode.ImagePosition = eImagePosition.Top;
            this.ItemRenameNode.Name = "ItemRenameNode";
            this.ItemRenameNode.Text = "重命名节点";
            this.ItemRenameNode.Click += new EventHandler(this.DbItemRename_Click);
            // 
            // DbItemDelete
            // 
            this.DbItemDelete.Image = global::BELMETRO.UI.Properties.Resources.shell32_00132;
            this.DbItemDelete.ImagePosition = eImagePosition.Top;
            this.DbItemDelete.Name = "DbItemDelete";
            this.DbItemDelete.Text = "移除节点";
            this.DbItemDelete.Click += new EventHandler(this.DbItemDelete_Click);
            // 
            // expandButton
            // 
            this.expandButton.BeginGroup = true;
            this.expandButton.Image = global::BELMETRO.UI.Properties.Resources.Plus;
            this.expandButton.ImagePosition = eImagePosition.Top;
            this.expandButton.Name = "expandButton";
            this.expandButton.Text = "展开";
            this.expandButton.Click += new EventHandler(this.buttonItem3_Click);
            // 
            // collapseButton
            // 
            this.collapseButton.Image = global::BELMETRO.UI.Properties.Resources.Minus1;
            this.collapseButton.ImagePosition = eImagePosition.Top;
            this.collapseButton.Name = "collapseButton";
            this.collapseButton.Text = "折叠";
            this.collapseButton.Click += new EventHandler(this.buttonItem10_Click);
            // 
            // nodeRef
            // 
            this.nodeRef.BeginGroup = true;
            this.nodeRef.Image = global::BELMETRO.UI.Properties.Resources.shell32_00166;
            this.nodeRef.ImagePosition = eImagePosition.Top;
            this.nodeRef.Name = "nodeRef";
            this.nodeRef.Text = "引用节点";
            this.nodeRef.Click += new EventHandler(this.nodeRef_Click);
            // 
            // comToolStripMenuItem
            // 
            this.comToolStripMenuItem.BeginGroup = true;
            this.comToolStripMenuItem.Image = global::BELMETRO.UI.Properties.Resources._char;
            this.comToolStripMenuItem.ImagePosition = eImagePosition.Top;
            this.comToolStripMenuItem.Name = "comToolStripMenuItem";
            this.comToolStripMenuItem.Tag = "插入特殊符号";
            this.comToolStripMenuItem.Text = "插入特殊符号";
            this.comToolStripMenuItem.Click += new EventHandler(this.comToolStripMenuItem_Click);
            // 
            // DbItemOk
            // 
            this.DbItemOk.Image = global::BELMETRO.UI.Properties.Resources.Toolbar_hd3;
            this.DbItemOk.ImagePosition = eImagePosition.Top;
            this.DbItemOk.Name = "DbItemOk";
            this.DbItemOk.Text = "保 存";
            this.DbItemOk.Click += new EventHandler(this.buttonItem8_Click);
            // 
            // exitButton
            // 
            this.exitButton.BeginGroup = true;
            this.exitButton.Image = global::BELMETRO.UI.Properties.Resources.shell32_00028;
            this.exitButton.ImagePosition = eImagePosition.Top;
            this.exitButton.Name = "exitButton";
            this.exitButton.Tag = "退出";
            this.exitButton.Text = "退 出";
            this.exitButton.Click += new EventHandler(this.buttonItem11_Click);
            // 
            // left
            // 
            this.left.Controls.Add(this.Menu);
            this.left.Controls.Add(this.pane);
            this.left.Dock = DockStyle.Left;
            this.left.Location = new Point(0, 0x2b);
            this.left.Name = "left";
            this.left.Size = new Size(0x129, 0x1ff);
            this.left.TabIndex = 3;
            // 
            // MenuCT
            //
            this.Menu.AccessibleRole = AccessibleRole.Outline;
            this.Menu.AllowDrop = true;
            this.Menu.BackColor = SystemColors.Window;
            this.Menu.BackgroundStyle.Class = "";
            this.Menu.BackgroundStyle.CornerType = eCornerType.Square;
            this.Menu.CellStyleSelected = this.fileNodeStyle;
            this.Menu.Dock = DockStyle.Fill;
            this.Menu.GridRowLines = true;
            this.Menu.HideSelection = true;
            this.Menu.Location = new Point(0, 0x1a);
            this.Menu.Name = "MenuCT";
            this.Menu.NodesConnector = this.nodeConnector1;
            this.Menu.NodeStyle = this.folderNodeStyle;
            this.Menu.PathSeparator = ";";
            this.Menu.SelectionBoxStyle = eSelectionStyle.HighlightCells;
            this.Menu.SelectionPerCell = true;
            this.Menu.Size = new Size(0x129, 0x1e5);
            this.Menu.Styles.Add(this.folderNodeStyle);
            this.Menu.Styles.Add(this.elementStyle2);
            this.Menu.Styles.Add(this.elementStyle3);
            this.Menu.Styles.Add(this.elementStyle4);
            this.Menu.Styles.Add(this.fileNodeStyle);
            this.Menu.TabIndex = 1;
            this.Menu.Text = "MenuCT";
            this.Menu.AfterCellEditComplete += new CellEditEventHandler(this.Menu_AfterCellEditComplete);
            this.Menu.BeforeNodeSelect += new AdvTreeNodeCancelEventHandler(this.pane_BeforeNodeSelect);
            this.Menu.SelectedIndexChanged += new EventHandler(this.AdvT_BasicInfo_SelectedIndexChanged);
            this.Menu.NodeClick += new TreeNodeMouseEventHandler(this.AdvT_BasicInfo_NodeClick);
            //
            // fileNodeStyle
            // 
            this.fileNodeStyle.BackColor = Color.FromArgb(0xe3, 0xec, 0xf3);
            this.fileNodeStyle.BackColor2 = Color.FromArgb(0x9b, 0xbb, 210);
            this.fileNodeStyle.BackColorGradientAngle = 90;
            this.fileNodeStyle.BorderBottom = eStyleBorderType.Solid;
            this.fileNodeStyle.BorderBottomWidth = 1;
            this.fileNodeStyle.BorderColor = Color.DarkGray;
            this.fileNodeStyle.BorderLeft = eStyleBorderType.Solid;
            this.fileNodeStyle.BorderLeftWidth = 1;
            this.fileNodeStyle.BorderRight = eStyleBorderType.Solid;
            this.fileNodeStyle.BorderRightWidth = 1;
            this.fileNodeStyle.BorderTop = eStyleBorderType.Solid;
            this.fileNodeStyle.BorderTopWidth = 1;
            this.fileNodeStyle.CornerDiameter = 4;
            this.fileNodeStyle.CornerType = eCornerType.Square;
            this.fileNodeStyle.Description = "Colored Selection";
            this.fileNodeStyle.Name = "selectedNodeStyle";
            this.fileNodeStyle.PaddingBottom = 1;
            this.fileNodeStyle.PaddingLeft = 1;
            this.fileNodeStyle.PaddingRight = 1;
            this.fileNodeStyle.PaddingTop = 1;
            this.fileNodeStyle.TextColor = Color.Black;
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = SystemColors.ControlText;
            // 
            // folderNodeStyle
            // 
            this.folderNodeStyle.CornerType = eCornerType.Square;
            this.folderNodeStyle.Name = "folderNodeStyle";
            this.folderNodeStyle.TextColor = SystemColors.ControlText;
            // 
            // elementStyle2
            // 
            this.elementStyle2.BackColor = Color.FromArgb(0xe3, 0xec, 0xf3);
            this.elementStyle2.BackColor2 = Color.FromArgb(0x9b, 0xbb, 210);
            this.elementStyle2.BackColorGradientAngle = 90;
            this.elementStyle2.BorderBottom = eStyleBorderType.Solid;
            this.elementStyle2.BorderBottomWidth = 1;
            this.elementStyle2.BorderColor = Color.DarkGray;
            this.elementStyle2.BorderLeft = eStyleBorderType.Solid;
            this.elementStyle2.BorderLeftWidth = 1;
            this.elementStyle2.BorderRight = eStyleBorderType.Solid;
            this.elementStyle2.BorderRightWidth = 1;
            this.elementStyle2.BorderTop = eStyleBorderType.Solid;
            this.elementStyle2.BorderTopWidth = 1;
            this.elementStyle2.CornerDiameter = 4;
            this.elementStyle2.CornerType = eCornerType.Square;
            this.elementStyle2.Description = "Colored Selection";
            this.elementStyle2.Name = "selectedNodeStyle";
            this.elementStyle2.PaddingBottom = 1;
            this.elementStyle2.PaddingLeft = 1;
            this.elementStyle2.PaddingRight = 1;
            this.elementStyle2.PaddingTop = 1;
            this.elementStyle2.TextColor = Color.Black;
            // 
            // elementStyle3
            // 
            this.elementStyle3.BackColor = Color.FromArgb(0xf3, 0xf4, 250);
            this.elementStyle3.BackColor2 = Color.FromArgb(0x9b, 0x99, 0xb7);
            this.elementStyle3.BackColorGradientAngle = 90;
            this.elementStyle3.BorderBottom = eStyleBorderType.Solid;
            this.elementStyle3.BorderBottomWidth = 1;
            this.elementStyle3.BorderColor = Color.DarkGray;
            this.elementStyle3.BorderLeft = eStyleBorderType.Solid;
            this.elementStyle3.BorderLeftWidth = 1;
            this.elementStyle3.BorderRight = eStyleBorderType.Solid;
            this.elementStyle3.BorderRightWidth = 1;
            this.elementStyle3.BorderTop = eStyleBorderType.Solid;
            this.elementStyle3.BorderTopWidth = 1;
            this.elementStyle3.CornerDiameter = 4;
            this.elementStyle3.CornerType = eCornerType.Square;
            this.elementStyle3.Description = "Colored Selection";
            this.elementStyle3.Name = "selectedNodeStyle";
            this.elementStyle3.PaddingBottom = 1;
            this.elementStyle3.PaddingLeft = 1;
            this.elementStyle3.PaddingRight = 1;
            this.elementStyle3.PaddingTop = 1;
            this.elementStyle3.TextColor = Color.FromArgb(0x57, 0x56, 0x71);
            // 
            // elementStyle4
            // 
            this.elementStyle4.BackColor = Color.FromArgb(0xdd, 230, 0xf7);
            this.elementStyle4.BackColor2 = Color.FromArgb(0x8a, 0xa8, 0xe4);
            this.elementStyle4.BackColorGradientAngle = 90;
            this.elementStyle4.BorderBottom = eStyleBorderType.Solid;
            this.elementStyle4.BorderBottomWidth = 1;
            this.elementStyle4.BorderColor = Color.DarkGray;
            this.elementStyle4.BorderLeft = eStyleBorderType.Solid;
            this.elementStyle4.BorderLeftWidth = 1;
            this.elementStyle4.BorderRight = eStyleBorderType.Solid;
            this.elementStyle4.BorderRightWidth = 1;
            this.elementStyle4.BorderTop = eStyleBorderType.Solid;
            this.elementStyle4.BorderTopWidth = 1;
            this.elementStyle4.CornerDiameter = 4;
            this.elementStyle4.CornerType = eCornerType.Square;
            this.elementStyle4.Description = "Colored Selection";
            this.elementStyle4.Name = "selectedNodeStyle";
            this.elementStyle4.PaddingBottom = 1;
            this.elementStyle4.PaddingLeft = 1;
            this.elementStyle4.PaddingRight = 1;
            this.elementStyle4.PaddingTop = 1;
            this.elementStyle4.TextColor = Color.Black;
            // 
            // pane
            // 
            this.pane.Controls.Add(this.infoBar);
            this.pane.Dock = DockStyle.Top;
            this.pane.Location = new Point(0, 0);
            this.pane.Name = "pane";
            this.pane.Size = new Size(0x129, 0x1a);
            this.pane.TabIndex = 0;
            // 
            // infoBar
            // 
            this.infoBar.AccessibleDescription = "DotNetBar Bar (lx_info)";
            this.infoBar.AccessibleName = "DotNetBar Bar";
            this.infoBar.AccessibleRole = AccessibleRole.ToolBar;
            this.infoBar.AntiAlias = true;
            this.infoBar.Controls.Add(this.lx_info);
            this.infoBar.Dock = DockStyle.Fill;
            this.infoBar.DockSide = eDockSide.Top;
            this.infoBar.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.infoBar.Location = new Point(0, 0);
            this.infoBar.Margin = new Padding(0);
            this.infoBar.Name = "lx_info";
            this.infoBar.PaddingBottom = 0;
            this.infoBar.PaddingLeft = 0;
            this.infoBar.PaddingRight = 0;
            this.infoBar.PaddingTop = 0;
            this.infoBar.Size = new Size(0x129, 0x19);
            this.infoBar.Stretch = true;
            this.infoBar.Style = eDotNetBarStyle.Office2007;
            this.infoBar.TabIndex = 0;
            this.infoBar.TabStop = false;
            this.infoBar.Text = "lx_info";
            // 
            // lx_info
            // 
            this.lx_info.BackColor = Color.Transparent;
            this.lx_info.BackgroundStyle.CornerType = eCornerType.Square;
            this.lx_info.Location = new Point(0x52, 2);
            this.lx_info.Name = "l_info";
            this.lx_info.Size = new Size(0x37, 0x17);
            this.lx_info.TabIndex = 0;
            this.lx_info.Text = "资料库";
            // 
            // splitter1
            // 
            this.splitter1.BackColor2 = Color.FromArgb(0x65, 0x93, 0xcf);
            this.splitter1.BackColor2SchemePart = eColorSchemePart.PanelBorder;
            this.splitter1.BackColorSchemePart = eColorSchemePart.PanelBackground;
            this.splitter1.ExpandableControl = this.left;
            this.splitter1.ExpandActionDoubleClick = true;
            this.splitter1.ExpandFillColor = Color.FromArgb(0x65, 0x93, 0xcf);
            this.splitter1.ExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            this.splitter1.ExpandLineColor = Color.FromArgb(0, 0, 0);
            this.splitter1.ExpandLineColorSchemePart = eColorSchemePart.ItemText;
            this.splitter1.GripDarkColor = Color.FromArgb(0, 0, 0);
            this.splitter1.GripDarkColorSchemePart = eColorSchemePart.ItemText;
            this.splitter1.GripLightColor = Color.FromArgb(0xe3, 0xef, 0xff);
            this.splitter1.GripLightColorSchemePart = eColorSchemePart.BarBackground;
            this.splitter1.HotBackColor = Color.FromArgb(0xfc, 0x97, 0x3d);
            this.splitter1.HotBackColor2 = Color.FromArgb(0xff, 0xb8, 0x5e);
            this.splitter1.HotBackColor2SchemePart = eColorSchemePart.ItemPressedBackground2;
            this.splitter1.HotBackColorSchemePart = eColorSchemePart.ItemPressedBackground;
            this.splitter1.HotExpandFillColor = Color.FromArgb(0x65, 0x93, 0xcf);
            this.splitter1.HotExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            this.splitter1.HotExpandLineColor = Color.FromArgb(0, 0, 0);
            this.splitter1.HotExpandLineColorSchemePart = eColorSchemePart.ItemText;
            this.splitter1.HotGripDarkColor = Color.FromArgb(0x65, 0x93, 0xcf);
            this.splitter1.HotGripDarkColorSchemePart = eColorSchemePart.PanelBorder;
            this.splitter1.HotGripLightColor = Color.FromArgb(0xe3, 0xef, 0xff);
            this.splitter1.HotGripLightColorSchemePart = eColorSchemePart.BarBackground;
            this.splitter1.Location = new Point(0x129, 0x2b);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(6, 0x1ff);
            this.splitter1.Style = eSplitterStyle.Office2007;
            this.splitter1.TabIndex = 4;
            this.splitter1.TabStop = false;
            // 
            // RightPanle
            // 
            this.RightPanle.Controls.Add(this.rtb_Content);
            this.RightPanle.Dock = DockStyle.Fill;
            this.RightPanle.Location = new Point(0x12f, 0x2b);
            this.RightPanle.Name = "RightPanle";
            this.RightPanle.Size = new Size(0x1ba, 0x1ff);
            this.RightPanle.TabIndex = 5;
            // 
            // rtb_Content
            // 
            this.rtb_Content.BackgroundStyle.Class = "TextBoxBorder";
            this.rtb_Content.BackgroundStyle.CornerType = eCornerType.Square;
            this.rtb_Content.Dock = DockStyle.Fill;
            this.rtb_Content.Location = new Point(0, 0);
            this.rtb_Content.Name = "rtb_Content";
            this.rtb_Content.Size = new Size(0x1ba, 0x1ff);
            this.rtb_Content.TabIndex = 0;
            // 
            // CommonInfoFrm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(0x2e9, 0x22a);
            this.Controls.Add(this.RightPanle);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.left);
            this.Controls.Add(this.ctBar);
            this.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            base.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CommonInfoFrm";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "通用信息配置";
            base.Load += new EventHandler(this.ACTree_Load);
            base.FormClosing += new FormClosingEventHandler(this.CommonInfoFrm_FormClosing);
            #endregion

            #region 控件注册
            ((ISupportInitialize)this.ctBar).EndInit();
            this.left.ResumeLayout(false);
            ((ISupportInitialize)this.Menu).EndInit();
            this.pane.ResumeLayout(false);
            ((ISupportInitialize)this.infoBar).EndInit();
            this.infoBar.ResumeLayout(false);
            this.RightPanle.ResumeLayout(false);
            base.ResumeLayout(false);
            #endregion

        }
        #endregion

        /// <summary>
        /// components is disposed only when disposing is true. base.Dispose then disposes the form
        /// and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
