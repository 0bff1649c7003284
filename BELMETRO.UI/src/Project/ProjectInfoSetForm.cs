/*
 * Edits a tree of project basic-info entries and the text content of the selected entry. On load
 * the tree is built recursively from the database; if the form was opened for an entry, that node
 * is selected and its content shown, otherwise the whole tree is expanded. Selecting, clicking and
 * cell editing keep the database in step: before selection moves, the previous node's edited text
 * is saved; a click loads the new node's text; finishing a name edit renames an existing record or
 * inserts a new one. Closing raises the subscriber events, and the opened entry's content goes out
 * through LocateBasicInfo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.AdvTree;
using BELMETRO.Model;
using BELMETRO.Common;

namespace BELMETRO.UI.Project
{
    /// <summary>
    ///标段文件——主要配置选项
    /// </summary>
    public partial class ProjectInfoSetForm : Form
    {
        #region "~~~~~~~~变量"

        private readonly BELMETRO.BLL.TX_ProjectBasicInfo bll;
        private readonly BELMETRO.BLL.TX_ProjectFileDetail bllDetail;
        /// <summary>
        /// Reassigned as the user moves through the tree, so it can point at a different entry than
        /// the one the form was opened for; saving and closing compare its Guid with
        /// basicInfoSrouce.
        /// </summary>
        private TX_ProjectBasicInfo basicInfo; //按钮传进来的
        /// <summary>
        /// Not used here except to be passed unchanged into each BasicInfoEventArgs raised through
        /// LocateBasicInfo.
        /// </summary>
        private string position; //按钮传进来的
        /// <summary>
        /// Keeps the entry passed to the constructor, so its Guid can be used to reload it after
        /// basicInfo has moved to another node.
        /// </summary>
        private TX_ProjectBasicInfo basicInfoSrouce; //插入到窗口中

        /// <summary>
        /// 菜单初始化委托
        /// </summary>
        public event ProjectEventHandler BuildMenu;

        /// <summary>
        /// 文件更新表根据设置内容委托
        /// </summary>
        public event BasicInfoEventHandler LocateBasicInfo;

        /// <summary>
        /// 根据列名更新基础信息文件  
        /// </summary>
        public event ProjectEventHandler UpdateAllBasicInfo;

        /// <summary>
        /// 更新左侧树形菜单
        /// </summary>
        public event EventHandler ReBuildContent;

        #endregion

        #region "~~~~~~~~构造"

        /// <summary>
        /// 构造
        /// </summary>
        public ProjectInfoSetForm()
        {
            // With this constructor basicInfo stays null, so load expands the whole tree and the
            // save button does nothing.
            bll = new BELMETRO.BLL.TX_ProjectBasicInfo();
            bllDetail = new BELMETRO.BLL.TX_ProjectFileDetail();
            InitializeComponent();
        }

        /// <summary>
        /// 构造      
        /// </summary>
        /// <param name="pbi">基础信息</param>
        /// <param name="position">文件夹路径</param>
        public ProjectInfoSetForm(TX_ProjectBasicInfo pbi, string position)
        {
            bll = new BELMETRO.BLL.TX_ProjectBasicInfo();
            bllDetail = new BELMETRO.BLL.TX_ProjectFileDetail();
            // Both fields start as the same object; only basicInfo changes later.
            this.basicInfo = pbi;
            this.basicInfoSrouce = pbi;
            this.position = position;
            InitializeComponent();
        }

        #endregion

        #region "~~~~~~~~初始化"

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectInfoSetFormLoad(object sender, EventArgs e)
        {
            //加载基础信息
            var projectBasicInfo = bll.GetModelList(string.Empty);
            // The full list is passed down for child lookups; the root call ignores it and queries
            // the root entries itself.
            BuildTreeNode(null, null, projectBasicInfo);

            if (basicInfo != null)
            {
                // The handler is detached while the selection is set in code and reattached at the
                // end; the button states are refreshed once after the branch.
                tree.SelectedIndexChanged -= TreeSelectedIndexChanged;
                // Searches every level by node Name, which BuildTreeNode sets to the entry's Guid.
                Node[] nodeMatches = tree.Nodes.Find(basicInfo.Guid, true);
                if (nodeMatches != null && nodeMatches.Length > 0)
                {
                    tree.SelectedNode = nodeMatches[0];
                    tree.SelectedNode.Expanded = true;
                    // The click handler is called directly with a made-up left click so basicInfo
                    // and the text box are filled for the preselected node.
                    var newEvent = new TreeNodeMouseEventArgs(nodeMatches[0], MouseButtons.Left, 0, 0, 0, 0);
                    tree_NodeClick(this, newEvent);
                }
                tree.SelectedIndexChanged += TreeSelectedIndexChanged;
            }
            else
                tree.ExpandAll();

            CollapseExpandEnabled(); //折叠和展开
        }

        /// <summary>
        ///折叠和展开
        /// </summary>
        private void CollapseExpandEnabled()
        {
            // A sibling can only be added under an existing parent, matching the check in
            // ToolStripMenuItemAddOtherOnClick, so root nodes get no sibling button.
            btnAddOther.Enabled = tree.SelectedNode != null && tree.SelectedNode.Parent != null;
            btnAddSub.Enabled = tree.SelectedNode != null;
            btnDelete.Enabled = tree.SelectedNode != null;
        }

        /// <summary>
        /// Builds the subtree depth first: each entry's children are added before the entry's own
        /// icon is chosen.
        /// </summary>
        private void BuildTreeNode(Node myNode, TX_ProjectBasicInfo myInfo,
                                   List<TX_ProjectBasicInfo> pblist)
        {
            // The root call reads this project's top entries from the database. Deeper calls only
            // filter the preloaded list by parent Guid and project id. Single quotes in the
            // project id are doubled so it stays one SQL string literal.
            List<TX_ProjectBasicInfo> infos = myInfo != null
                                                  ? pblist.FindAll(
                                                      T =>
                                                        T.ParentId == myInfo.Guid &&
                                                        T.ProjectFileId == Global.GetInstance().ProjectGuidId)
                                                  : bll.GetModelList(" ProjectFileId = '" +
                                                                     (Global.GetInstance().ProjectGuidId ?? string.Empty).Replace("'", "''") + "' and ifnull(ParentId, '') = ''");
            //添加排序
            infos.Sort(new TX_ProjectBasicInfo.CreateOrderComparer());
            // Entries are added in the order set by CreateOrderComparer.
            foreach (TX_ProjectBasicInfo pbi in infos)
            {
                // The entry object is kept in Tag; every handler reads the record back from there.
                var node = new Node {Tag = pbi, Text = pbi.Name, Name = pbi.Guid};
                if (myNode == null)
                    tree.Nodes.Add(node);
                else
                    myNode.Nodes.Add(node);

                // Must run before the icon test below so Nodes.Count already includes this node's
                // children.
                BuildTreeNode(node, pbi, pblist);

                // Image index 0 marks a node with children and index 1 a leaf; AddSub and the
                // delete handler follow the same convention.
                if (node.Nodes.Count > 0)
                    node.Image = treeIcons.Images[0];
                else
                    node.Image = treeIcons.Images[1];
            }
        }

        #endregion

        #region "~~~~~~~~关闭"

        private void ProjectInfoSetFormClosing(object sender, FormClosingEventArgs e)
        {
            // Subscribers run behind a waiting message; with no subscriber nothing is shown.
            if (BuildMenu != null)
            {
                WaitingForm.Show(this, "正在保存、稍等...");
                BuildMenu(this, e);
                WaitingForm.Hide(this);
            }

            // Subscribers receive the content of the entry the form was opened for: the object in
            // memory if basicInfo still refers to it, otherwise a fresh copy read by its Guid.
            if (basicInfo != null)
            {
                if (LocateBasicInfo != null)
                    if (basicInfo.Guid == basicInfoSrouce.Guid)
                    {
                        var newBasicInfoEventArgs = new BasicInfoEventArgs(position, basicInfo.Content, 0);
                        LocateBasicInfo(this, newBasicInfoEventArgs);
                    }
                    else
                    {
                        // This also reassigns basicInfo; if the record no longer exists, the event
                        // is not raised.
                        basicInfo = bll.GetModel(basicInfoSrouce.Guid);
                        if (basicInfo != null)
                        {
                            var newBasicInfoEventArgs = new BasicInfoEventArgs(position, basicInfo.Content, 0);
                            LocateBasicInfo(this, newBasicInfoEventArgs);
                        }
                    }
            }
            if (ReBuildContent != null)
                ReBuildContent(this, e);

            // Set on every close, including Escape and the Exit button.
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region "~~~~~~~~保存到其他列"

        /// <summary>
        /// 保存到其他列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemSaveToOtherColumns(object sender, EventArgs e)
        {
            if (!TBMessage.Confirmtion("这一操作将保存所有信息条目到相应的列中，是否继续？")) return;
            // With no subscriber, the confirmation is still asked but nothing is updated and no
            // completion message appears.
            if (UpdateAllBasicInfo != null)
            {
                WaitingForm.Show(this);
                UpdateAllBasicInfo(this, e);
                WaitingForm.Hide(this);
                TBMessage.Show("更新完成！");
            }
        }

        #endregion

        #region "~~~~~~~~添加子节点"

        /// <summary>
        /// 添加子节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemAddSubOnClick(object sender, EventArgs e)
        {
            // The new node becomes a child of the selected node.
            if (tree.SelectedNode != null) AddSub(tree.SelectedNode.Nodes);
        }

        #endregion

        #region "~~~~~~~~添加其他节点"

        /// <summary>
        ///添加其他节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemAddOtherOnClick(object sender, EventArgs e)
        {
            // The new node becomes a sibling of the selected node; a selected root node adds
            // nothing.
            if (tree.SelectedNode != null)
                if (tree.SelectedNode.Parent != null)
                    AddSub(tree.SelectedNode.Parent.Nodes);
        }

        #endregion

        #region "~~~~~~~~AddSub"

        /// <summary>
        /// AddSub
        /// </summary>
        /// <param name="nodes"></param>
        private void AddSub(NodeCollection nodes)
        {
            // The node has no Tag, which tells ListCellValidate to insert a new record once the
            // name edit ends.
            var node = new Node {Text = "未命名"};
            nodes.Add(node);
            node.Image = treeIcons.Images[1];
            // A parent that was a leaf now takes the icon for nodes with children.
            if (node.Parent != null) node.Parent.Image = treeIcons.Images[0];
            tree.SelectedNode = node;
            // The new entry has no text yet, so the previous node's text is cleared from the
            // editor.
            richContent.Clear();
            tree.SelectedNode.BeginEdit();
        }

        #endregion     

        #region "~~~~~~~~删除节点"

        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemDeleteSicOnClick(object sender, EventArgs e)
        {
            if (tree.SelectedNode == null) return;
            if (!TBMessage.Confirmtion("你确实要删除所选条目及其下级吗?")) return;
            Node parentNode = tree.SelectedNode.Parent;
            var info = tree.SelectedNode.Tag as TX_ProjectBasicInfo;
            if (parentNode != null)
            {
                // The node leaves the tree first; the record and the records listed under it as
                // children are then deleted.
                parentNode.Nodes.Remove(tree.SelectedNode);
                if (info != null)
                {
                    bll.Delete(info.Guid);
                    bll.DeleteListByParent(info.Guid);

                    // The parent's icon goes back to the leaf icon only if its record is found and
                    // it has no child nodes left.
                    TX_ProjectBasicInfo parentInfo = bll.GetModel(info.ParentId);
                    if (parentInfo != null && parentNode.Nodes.Count == 0)
                    {
                        parentNode.Image = treeIcons.Images[1];
                    }
                }
            }
            else
            {
                // A root node with no Tag was never saved, so it is only removed from the tree.
                if (info != null)
                {
                    bll.Delete(info.Guid);
                    bll.DeleteListByParent(info.Guid);
                }
                tree.Nodes.Remove(tree.SelectedNode);
            }
        }

        #endregion

        #region "~~~~~~~~保存全部"

        private void BtnSaveAllOnClick(object sender, EventArgs e)
        {
            if (basicInfo != null && LocateBasicInfo != null)
            {
                // While basicInfo is still the opened entry, the editor text is written to it and
                // announced to subscribers.
                if (basicInfo.Guid == basicInfoSrouce.Guid)
                {
                    basicInfo.Content = richContent.Text;
                    bll.Update(basicInfo);

                    var newBasicInfoEventArgs = new BasicInfoEventArgs(position, basicInfo.Content, 0);
                    LocateBasicInfo(this, newBasicInfoEventArgs);

                    TBMessage.Show("保存成功！");
                }
                else
                {
                    // Otherwise the opened entry is read again by its Guid; if it no longer
                    // exists, nothing is saved and no message is shown.
                    basicInfo = bll.GetModel(basicInfoSrouce.Guid);
                    if (basicInfo == null) return;

                    basicInfo.Content = richContent.Text;
                    bll.Update(basicInfo);

                    var newBasicInfoEventArgs = new BasicInfoEventArgs(position, basicInfo.Content, 0);
                    LocateBasicInfo(this, newBasicInfoEventArgs);
                    TBMessage.Show("保存成功！");
                }
            }
            else if (basicInfo != null)
            {
                basicInfo.Content = richContent.Text;
                bll.Update(basicInfo);
                TBMessage.Show("保存成功！");
            }
        }

        #endregion

        #region "~~~~~~~~退出"
        private void BtnExitOnClick(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it, so the closing
            // handler still runs.
            DialogResult = DialogResult.OK;
        }
        #endregion

        #region "~~~~~~~~插入特殊字符"

        private void OnInsertSpecialCharClick(object sender, EventArgs e)
        {
            var frm = new InsertSpecialCharForm();
            frm.ShowDialog();
            // Cancelling the dialog or choosing nothing leaves the text unchanged.
            if (frm.DialogResult != DialogResult.OK) return;
            string res = frm.SpecialChar;

            if (string.IsNullOrEmpty(res))
                return;

            // Insertion happens only when the focused control is a RichTextBox; otherwise the
            // chosen character is dropped.
            Control ctrl = ActiveControl;
            if (ctrl is RichTextBox)
            {
                var rich = ctrl as RichTextBox;
                int nPosition = rich.SelectionStart;

                // The whole Text is replaced with the character inserted at the caret, e.g. "ab"
                // with caret 1 and "x" gives "axb"; selected text is kept, not replaced.
                rich.Text = rich.Text.Insert(nPosition, res);
            }
        }

        #endregion

        #region "~~~~~~~~节点改变后处理"

        /// <summary>
        /// 节点改变后处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListCellValidate(object sender, CellEditEventArgs e)
        {
            Node node = tree.SelectedNode;
            TX_ProjectBasicInfo basicModel = new TX_ProjectBasicInfo();

            // A tagged node already has a record, so the edit is a rename that is saved at once.
            if (node.Tag != null)
            {
                var model = node.Tag as TX_ProjectBasicInfo;
                if (model != null)
                {
                    model.Name = tree.SelectedNode.Text;
                    bll.Update(model);

                    tree.SelectedNode.EndEdit(false);
                }

                return;
            }

            // A new node under a saved parent gets the parent's Guid and the next order number,
            // e.g. a highest order of 3 gives 4; under an unsaved parent both stay unset.
            if (node.Parent != null && node.Parent.Tag != null)
            {
                var parentNode = node.Parent.Tag as TX_ProjectBasicInfo;
                basicModel.Name = node.Text;
                // Formatting and parsing back drops the fractional seconds from the timestamp.
                basicModel.CreateDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                basicModel.ProjectFileId = Global.GetInstance().ProjectGuidId;
                if (parentNode != null)
                {
                    basicModel.ParentId = parentNode.Guid;
                    int order = bll.GetMaxOrder(parentNode.Guid, 1);
                    basicModel.OrderId = order + 1;
                }
            }

            basicModel.IsDeleted = false;
            // Only a node with no parent node is marked as a root.
            basicModel.IsRoot = (node.Parent == null);
            basicModel.ModifyDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            basicModel.Name = node.Text;
            basicModel.BasicInfoType = 1;
            basicModel.Content = "";
            basicModel.Guid = Guid.NewGuid().ToString();


            // The Tag is set only when the insert succeeds; otherwise the node stays untagged and
            // its next edit tries to insert again.
            if (bll.Add(basicModel))
                node.Tag = basicModel;

            tree.CellEdit = false;
        }

        #endregion

        #region "~~~~~~~~目录节点选择发生改变时"

        /// <summary>
        /// 目录节点选择发生改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeSelectedIndexChanged(object sender, EventArgs e)
        {
            CollapseExpandEnabled(); //折叠和展开
        }

        #endregion

        #region "~~~~~~~~重命名"

        /// <summary>
        /// 重命名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemRenameOnclick(object sender, EventArgs e)
        {
            // Finishing the edit raises AfterCellEditComplete, handled by ListCellValidate.
            if (tree.SelectedNode != null) tree.SelectedNode.BeginEdit();
        }

        #endregion

        #region "~~~~~~~~目录节点点击"

        /// <summary>
        /// 目录节点点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tree_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            Node selectNode = e.Node;
            // An untagged node sets basicInfo to null and leaves the editor text as it was.
            basicInfo = selectNode.Tag as TX_ProjectBasicInfo;
            if (basicInfo != null)
            {
                richContent.Clear();
                // Empty content shows a placeholder; TreeBeforeNodeSelect checks for that same
                // text so it is never saved as content.
                richContent.Text = string.IsNullOrEmpty(basicInfo.Content) ? "未完善，但也不要紧，等有时间再弄" : basicInfo.Content;
            }
        }

        #endregion

        #region "~~~~~~~~Tree节点改变"

        /// <summary>
        /// Tree节点改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeBeforeNodeSelect(object sender, AdvTreeNodeCancelEventArgs e)
        {
            // Runs before selection moves: the node being left is saved if its text changed and is
            // not the placeholder.
            if (tree.SelectedNode != e.Node)
            {
                if (tree.SelectedNode != null)
                {
                    // This reassigns basicInfo to the node being left; tree_NodeClick then points
                    // it at the clicked node.
                    basicInfo = tree.SelectedNode.Tag as TX_ProjectBasicInfo;
                    if (basicInfo != null)
                        if (richContent.Text != "未完善，但也不要紧，等有时间再弄"
                            && basicInfo.Content != richContent.Text)
                        {
                            basicInfo.Content = richContent.Text;
                            bll.Update(basicInfo);
                        }
                }
            }
        }

        #endregion

        #region "~~~~~~~~窗体关闭"

        private void ProjectInfoSetFormKeyDown(object sender, KeyEventArgs e)
        {
            // Close raises FormClosing, so Escape runs the same saving and events as any other
            // close.
            if (e.KeyCode == Keys.Escape)  Close(); 
        }

        #endregion

        /// <summary>
        ///折叠所有节点    
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemCollapseAllNodeOnClick(object sender, EventArgs e)
        {
            // Only the selected node's subtree is collapsed, not the whole tree; with no selection
            // nothing happens.
            if (tree.SelectedNode != null) tree.SelectedNode.CollapseAll();
        }

        /// <summary>
        ///展开所有节点    
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemExpandAllNodeOnClick(object sender, EventArgs e)
        {
            // Only the selected node's subtree is expanded; with no selection nothing happens.
            if (tree.SelectedNode != null) tree.SelectedNode.ExpandAll();
        }
    }
}
