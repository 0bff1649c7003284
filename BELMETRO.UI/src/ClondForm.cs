using System;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.DBUtility;
using BELMETRO.Model;

namespace BELMETRO.UI
{
    /// <summary>
    /// 克隆工程: copies a project of the list under a new name (a new project id), closes the open
    /// project, adds the copy to the list and opens it.
    /// </summary>
    public class ClondForm : StandardForm
    {
        readonly ComboBox cboProject = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "ProjectName", Location = new Point(90, 15), Width = 200 };
        readonly TextBox txtName = new TextBox { Location = new Point(90, 50), Width = 200 };
        readonly Button btnOk = new Button { Text = "克隆", Location = new Point(130, 90) };

        /// <summary>
        /// Raised in this order: closeProject, then resetDropItem, then openProject.
        /// </summary>
        public event ProjectEventHandler openProject;

        public event ProjectEventHandler closeProject;

        public event ProjectEventHandler resetDropItem;

        public ClondForm()
        {
            Text = "克隆工程";
            ClientSize = new Size(310, 130);
            Button btnCancel = new Button { Text = "取消", Location = new Point(215, 90), DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            // Proposes the source name with 副本 appended.
            cboProject.SelectedIndexChanged += (s, e) => txtName.Text = (cboProject.SelectedItem as TX_ProjectDetail)?.ProjectName + "副本";
            Controls.AddRange(new Control[] { new Label { Text = "源工程", Location = new Point(15, 18), AutoSize = true }, cboProject,
                new Label { Text = "新工程名称", Location = new Point(15, 53), AutoSize = true }, txtName, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Load += (s, e) =>
            {
                // The items are the project objects themselves, and DisplayMember shows their
                // ProjectName.
                cboProject.Items.AddRange(UserInfor.CurrentUserInfor.currentProjectList.ToArray());
                if (cboProject.Items.Count > 0)
                    cboProject.SelectedIndex = 0;
            };
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            TX_ProjectDetail source = cboProject.SelectedItem as TX_ProjectDetail;
            string name = txtName.Text.Trim();
            // The name becomes a file name, so empty names and characters that a file name cannot
            // hold are refused.
            if (source == null || name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                TBMessage.Waring("请选择源工程并输入新工程名称！");
                return;
            }
            // For example, the name A gives <startup>\myProjectFile\A.tbproj.
            string path = FileHelper.startupPath + @"\myProjectFile\" + name + ".tbproj";
            if (File.Exists(path))
            {
                TBMessage.Waring("已存在该工程文件,请重新命名！");
                return;
            }
            // The password is asked before anything is written, so cancelling leaves no file
            // behind.
            if (source.IsEncrypt && new InputPasswordForm(source).ShowDialog(this) != DialogResult.OK)
                return;
            // The ids are rewritten only in the copy, so the source project file is not changed.
            File.Copy(source.FilePath, path);
            string guid = CreateGUID.GetGUID();
            // Every column holding the old project id is rewritten, including the file and content
            // rows whose own Guid is the project id and the children whose ParentId points at it.
            // Other file Guids keep their values in both files. Both dates get one timestamp.
            DbHelperSQLite.ExecuteSql(path, "update TX_ProjectDetail set ProjectGuidId=@New, ProjectName=@Name, CreateDate=@Date, ModifyDate=@Date where ProjectGuidId=@Old;"
                + " update TX_ProjectFile set ProjectId=@New where ProjectId=@Old; update TX_ProjectFile set Guid=@New where Guid=@Old;"
                + " update TX_ProjectFile set ParentId=@New where ParentId=@Old; update TX_ProjectFileContent set ProjectId=@New where ProjectId=@Old;"
                + " update TX_ProjectFileContent set Guid=@New where Guid=@Old; update TX_ProjectBasicInfo set ProjectFileId=@New where ProjectFileId=@Old",
                new SQLiteParameter("@New", guid), new SQLiteParameter("@Old", source.ProjectGuidId), new SQLiteParameter("@Name", name), new SQLiteParameter("@Date", DateTime.Now));
            // Runs while ProjectDb still names the project being closed.
            closeProject?.Invoke(this, e);
            DbHelperSQLite.ProjectDb = path;
            // Must follow the ProjectDb switch, since the new guid exists only in the copied
            // database.
            TX_ProjectDetail clone = new BELMETRO.BLL.TX_ProjectDetail().GetModelByProject(guid);
            // The update leaves FilePath untouched, so the loaded row may still hold the source
            // path.
            clone.FilePath = path;
            UserInfor.CurrentUserInfor.currentProjectInfor = clone;
            resetDropItem?.Invoke(this, e);
            DialogResult = DialogResult.OK;
            // Raised last, once the current project and the list have been set.
            openProject?.Invoke(this, e);
        }
    }
}
