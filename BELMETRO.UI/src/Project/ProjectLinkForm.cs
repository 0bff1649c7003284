using System;
using System.Windows.Forms;
using BELMETRO.Model;
using BELMETRO.UI.Event;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 链接工程信息: links the cell at position to one of the project's basic-info items. The item's
    /// content can be edited and saved here; 链接 hands the item back (UpdateBasicInfo, FullName its
    /// path in the tree) and its content for the cell (LocateBasicInfo); 链接同名列 hands it to the
    /// work area to link every cell of that column name (UpdateAllBasicInfo).
    /// </summary>
    public class ProjectLinkForm : BasicInfoTreeForm
    {
        private readonly string position;

        private readonly Button btnSave;

        private readonly Button btnLink;

        private readonly Button btnLinkAll;

        public event BasicInfoEventHandler LocateBasicInfo;

        public event UpdateBasicInfoEventHandler UpdateBasicInfo;

        public event UpdateBasicInfoEventHandler UpdateAllBasicInfo;

        public ProjectLinkForm(TX_ProjectBasicInfo basicInfo, string position, TX_ProjectFile projectFile)
            : base("链接工程信息", -1)
        {
            this.position = position;
            selectGuid = basicInfo == null ? null : basicInfo.Guid;
            lblInfo.Text = (projectFile == null ? string.Empty : "文件：" + projectFile.Name + "    ") + "单元格：" + position;
            AddButton("btnClose", "关闭", (sender, e) => Close());
            btnLinkAll = AddButton("btnLinkAll", "链接同名列", btnLinkAll_Click);
            btnLink = AddButton("btnLink", "链接", btnLink_Click);
            btnSave = AddButton("btnSave", "保存", (sender, e) => SaveSelected());
            tree.AfterSelect += (sender, e) => EnableButtons();
            Load += (sender, e) => EnableButtons();
        }

        private void EnableButtons()
        {
            btnSave.Enabled = btnLink.Enabled = btnLinkAll.Enabled = Selected != null;
        }

        private void btnLink_Click(object sender, EventArgs e)
        {
            SaveSelected();
            if (UpdateBasicInfo != null)
                UpdateBasicInfo(this, new UpdateBasicInfoEventArgs(Selected, tree.SelectedNode.FullPath));
            if (LocateBasicInfo != null)
                LocateBasicInfo(this, new BasicInfoEventArgs(position, Selected.Content, 0));
            DialogResult = DialogResult.OK;
        }

        private void btnLinkAll_Click(object sender, EventArgs e)
        {
            SaveSelected();
            if (UpdateAllBasicInfo != null)
                UpdateAllBasicInfo(this, new UpdateBasicInfoEventArgs(Selected, tree.SelectedNode.FullPath));
            DialogResult = DialogResult.OK;
        }
    }
}
