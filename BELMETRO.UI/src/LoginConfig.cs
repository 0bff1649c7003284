/*
 * Lists user-centre accounts with name, e-mail and registration IP, filling the list on load and
 * again on each Find. Find is the accept button, so pressing Enter in the name box reruns the
 * lookup. An empty name lists every account; a typed name shows at most the one account of that
 * name.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI
{
    /// <summary>
    /// 后台账户管理: the accounts of the user centre (MySQL pre_ucenter_members), looked up by name.
    /// </summary>
    public class LoginConfig : StandardForm
    {
        readonly TextBox txtName = new TextBox { Location = new Point(70, 12), Width = 200 };
        readonly ListView lvUsers = new ListView { View = View.Details, FullRowSelect = true, Location = new Point(10, 45), Size = new Size(460, 220) };

        public LoginConfig()
        {
            Text = "后台账户管理";
            ClientSize = new Size(480, 310);
            lvUsers.Columns.Add("用户名", 150);
            lvUsers.Columns.Add("邮箱", 180);
            lvUsers.Columns.Add("注册IP", 110);
            Button btnFind = new Button { Text = "查找", Location = new Point(280, 10) };
            Button btnClose = new Button { Text = "关闭", Location = new Point(395, 275), DialogResult = DialogResult.Cancel };
            btnFind.Click += (s, e) => BindUsers();
            Controls.AddRange(new Control[] { new Label { Text = "用户名", Location = new Point(12, 15), AutoSize = true }, txtName, btnFind, lvUsers, btnClose });
            AcceptButton = btnFind;
            CancelButton = btnClose;
            Load += (s, e) => BindUsers();
        }

        /// <summary>All accounts, or the one of the name typed.</summary>
        private void BindUsers()
        {
            // The list is cleared first, so each lookup replaces the previous results, even when
            // it then fails.
            lvUsers.Items.Clear();
            try
            {
                BELMETRO.DAL.Members members = new BELMETRO.DAL.Members();
                string name = txtName.Text.Trim();
                // With a name, only an exact lookup is made; no match leaves the list empty, and
                // the return skips listing all accounts.
                if (name.Length > 0)
                {
                    Model.pre_ucenter_members m = members.GetModelByName(name);
                    if (m != null)
                        lvUsers.Items.Add(new ListViewItem(new[] { m.username, m.email, m.regip }));
                    return;
                }
                // The empty filter asks for all rows; only the first table of the returned set is
                // read, and Convert.ToString turns a DBNull column into "".
                foreach (DataRow row in members.GetList("").Tables[0].Rows)
                    lvUsers.Items.Add(new ListViewItem(new[] { Convert.ToString(row["username"]), Convert.ToString(row["email"]), Convert.ToString(row["regip"]) }));
            }
            catch (Exception ex)
            {
                // Any failure, including a connection error, is reported; rows added before the
                // failure stay in the list.
                TBMessage.Waring("无法连接用户中心：" + ex.Message);
            }
        }
    }
}
