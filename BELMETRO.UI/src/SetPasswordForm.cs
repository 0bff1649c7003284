/*
 * Lets the user set, change or clear the password on the open project record. The old-password box
 * is enabled only when that project is already encrypted. OK then checks, in order, that a project
 * is open, that the old password matches (encrypted projects only) and that both new entries
 * agree, and it stops at the first failure with a warning. On success it writes the trimmed new
 * password and the derived IsEncrypt flag to the shared current-project object, saves that object
 * through BLL.TX_ProjectDetail.Update and closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BELMETRO.Common;
using BELMETRO.Model;

namespace BELMETRO.UI
{
    /// <summary>
    /// 工程密码: sets, changes or clears the current project's password (TX_ProjectDetail).
    /// </summary>
    public class SetPasswordForm : StandardForm
    {
        readonly TextBox txtOld = new TextBox { PasswordChar = '*', Location = new Point(100, 15), Width = 180 };
        readonly TextBox txtNew = new TextBox { PasswordChar = '*', Location = new Point(100, 50), Width = 180 };
        readonly TextBox txtVerify = new TextBox { PasswordChar = '*', Location = new Point(100, 85), Width = 180 };
        readonly Button btnOk = new Button { Text = "确定", Location = new Point(120, 125) };

        public SetPasswordForm()
        {
            Text = "工程密码";
            ClientSize = new Size(300, 165);
            // Its DialogResult closes the dialog without a click handler, and Esc reaches it
            // through CancelButton.
            Button btnCancel = new Button { Text = "取消", Location = new Point(205, 125), DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { new Label { Text = "原密码", Location = new Point(15, 18), AutoSize = true }, txtOld,
                new Label { Text = "新密码", Location = new Point(15, 53), AutoSize = true }, txtNew,
                new Label { Text = "确认新密码", Location = new Point(15, 88), AutoSize = true }, txtVerify, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            // Evaluated on each load: with no open project the ?. gives null, which is not true,
            // so the box is disabled.
            Load += (s, e) => txtOld.Enabled = UserInfor.CurrentUserInfor.currentProjectInfor?.IsEncrypt == true;
        }

        /// <summary>An empty new password clears the password.</summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            TX_ProjectDetail project = UserInfor.CurrentUserInfor.currentProjectInfor;
            if (project == null)
            {
                TBMessage.Waring("请先打开一个工程！");
                return;
            }
            // The typed old password is trimmed and the stored one is not; a project that isn't
            // encrypted skips this check whatever the box holds.
            if (project.IsEncrypt && project.Password != txtOld.Text.Trim())
            {
                TBMessage.Waring("原密码错误！");
                return;
            }
            if (txtNew.Text.Trim() != txtVerify.Text.Trim())
            {
                TBMessage.Waring("输入的2次工程密码不一致，请重新输入！");
                return;
            }
            project.Password = txtNew.Text.Trim();
            // Blank new and verify boxes give an empty password and IsEncrypt false; "ab" gives
            // length 2 and true.
            project.IsEncrypt = project.Password.Length > 0;
            new BELMETRO.BLL.TX_ProjectDetail().Update(project);
            DialogResult = DialogResult.OK;
        }
    }
}
