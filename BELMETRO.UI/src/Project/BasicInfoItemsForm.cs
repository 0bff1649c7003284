using System;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.Model;
using BELMETRO.UI.Event;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// Keeps one kind of the project's basic info (added, renamed in place, deleted, its content
    /// edited). Opened for a cell (a file and a position), OK hands the chosen item back through
    /// UpdateSysInfo; opened alone, OK saves.
    /// </summary>
    public class BasicInfoItemsForm : BasicInfoTreeForm
    {
        private readonly string position;

        public event UpdateBasicInfoEventHandler UpdateSysInfo;

        protected BasicInfoItemsForm(string title, int category, TX_ProjectFile projectFile, string position)
            : base(title, category)
        {
            this.position = position;
            if (projectFile != null)
                lblInfo.Text = "文件：" + projectFile.Name + "    单元格：" + position;
            tree.LabelEdit = true;
            tree.AfterLabelEdit += tree_AfterLabelEdit;
            AddButton("btnClose", "关闭", (sender, e) => Close());
            AddButton("btnOk", "确定", btnOk_Click);
            AddButton("btnDelete", "删除", btnDelete_Click);
            AddButton("btnAddChild", "添加下级", (sender, e) => AddItem(Selected));
            AddButton("btnAdd", "添加", (sender, e) => AddItem(null));
        }

        private void AddItem(TX_ProjectBasicInfo parent)
        {
            string parentId = parent == null ? string.Empty : parent.Guid;
            TX_ProjectBasicInfo info = new TX_ProjectBasicInfo
            {
                Guid = Guid.NewGuid().ToString(),
                ParentId = parentId,
                ProjectFileId = Global.GetInstance().ProjectGuidId,
                Name = "新节点",
                Content = string.Empty,
                BasicInfoType = category,
                OrderId = pbiBll.GetMaxOrder(parentId, category) + 1,
                IsRoot = parent == null,
                CreateDate = DateTime.Now,
                ModifyDate = DateTime.Now
            };
            if (!pbiBll.Add(info))
                return;
            TreeNode node = NewNode(info);
            (parent == null ? tree.Nodes : tree.SelectedNode.Nodes).Add(node);
            tree.SelectedNode = node;
            node.BeginEdit();
        }

        private void tree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            TX_ProjectBasicInfo info = e.Node.Tag as TX_ProjectBasicInfo;
            if (info == null || e.Label == null)
                return;
            if (e.Label.Trim().Length == 0)
            {
                e.CancelEdit = true;
                return;
            }
            info.Name = e.Label.Trim();
            info.ModifyDate = DateTime.Now;
            pbiBll.Update(info);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            TX_ProjectBasicInfo info = Selected;
            if (info == null || !TBMessage.Confirmtion("确定要删除“" + info.Name + "”及其下级吗？"))
                return;
            pbiBll.Delete(info.Guid);
            pbiBll.DeleteListByParent(info.Guid);
            tree.SelectedNode.Remove();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SaveSelected();
            if (UpdateSysInfo == null)
            {
                TBMessage.Show("保存成功!");
                return;
            }
            if (Selected != null)
                UpdateSysInfo(this, new UpdateBasicInfoEventArgs(Selected, position));
            DialogResult = DialogResult.OK;
        }
    }
}
